/*
 * One match-day timing row: idJornada_id is an int, while the id and the three dates are strings.
 */
namespace belvivex.Models
{
    public class TimeJornada
    {
        public string idTimeJornada { get; set; }
        public int idJornada_id { get; set; }
        public string dateJornada { get; set; }
        public string dateJornadaFQ { get; set; }
        public string dateJornadaR { get; set; }
    }
}
