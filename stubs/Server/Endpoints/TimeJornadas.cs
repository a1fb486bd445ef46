// Stand-in for timeJornadas.php (GET): every round's start / picks-close (FQ) / results (R) dates.
// Round 0 (the administrative row) comes first: MainProgessBar records only rounds listed after it.
namespace Server.Endpoints
{
    [Php("timeJornadas.php")]
    static class TimeJornadas
    {
        public static void Map(PhpRoute r) => r.Otherwise(q => new
        {
            timeJornadas = q.Store.Rounds.OrderBy(x => x.Id).Select(x => new
            {
                idTimeJornada = (x.Id + 1).ToString(),
                idJornada_id = x.Id,
                dateJornada = Store.AppDate(x.StartAt),
                dateJornadaFQ = Store.AppDate(x.CloseAt),
                dateJornadaR = Store.AppDate(x.ResultAt),
            }).ToList(),
        });
    }
}
