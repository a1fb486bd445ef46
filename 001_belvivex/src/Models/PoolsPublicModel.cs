/*
 * Holds the data shapes for public pools. Two static classes keep form values in app-wide fields,
 * and plain classes with get/set properties carry rows from the web service. Each list wrapper has
 * one List property, which matches a JSON object whose single key holds an array; this is the same
 * shape JsonConvert fills in MyfriendsModel.cs. The pool classes share a core of creator id, pool
 * name, prize as int and string, coins and room, plus seventeen ints jornada1 through jornada17.
 * That lets a row be copied field by field into another shape. The static fields outlive any page,
 * so whatever code wrote them last is what the next reader sees.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    //POOLS COM PU
    public static class CreatePPuRequest
    {
        /// <summary>
        /// Static fields mean one set of values for the whole app process. Creating a second pool
        /// writes over the first, and nothing here resets them to these defaults, so a caller
        /// starting a new request must assign every field it relies on.
        /// </summary>
        public static int coinsPPu = 0;
        /// <summary>
        /// The fields from here down follow DateCreate, which has no success field: creator id,
        /// name, email, pool name, prize as int and string, room and jornadas. This lets the two be
        /// copied field by field.
        /// </summary>
        public static int idUsuario_crearPPu = 0;
        public static string nameCreatePPu = "";
        public static string emailCreatePPu = "";
        public static string namePPu = "";
        /// <summary>
        /// The prize is kept twice, as an int here and as a string in prizeSPPu. This is the same
        /// split as prize and prizeS in the model classes below, and the two are not tied together,
        /// so each must be set on its own.
        /// </summary>
        public static int prizePPu = 0;
        public static string prizeSPPu = "";
        public static int roomPPu = 0;
        /// <summary>
        /// There are seventeen separate ints rather than an array, one per jornada, so code that
        /// walks them must name each field. Every one starts at 0.
        /// </summary>
        public static int jornada1PPu = 0;
        public static int jornada2PPu = 0;
        public static int jornada3PPu = 0;
        public static int jornada4PPu = 0;
        public static int jornada5PPu = 0;
        public static int jornada6PPu = 0;
        public static int jornada7PPu = 0;
        public static int jornada8PPu = 0;
        public static int jornada9PPu = 0;
        public static int jornada10PPu = 0;
        public static int jornada11PPu = 0;
        public static int jornada12PPu = 0;
        public static int jornada13PPu = 0;
        public static int jornada14PPu = 0;
        public static int jornada15PPu = 0;
        public static int jornada16PPu = 0;
        public static int jornada17PPu = 0;

    }

    /// <summary>
    /// A second static store, separate from CreatePPuRequest. Its prize is only a string, and it
    /// adds buyPPu and totalCoinsPPu. Writing one store never touches the other.
    /// </summary>
    public static class CreatePPu
    {
        public static int buyPPu = 0;
        public static int coinsPPu = 0;
        public static int totalCoinsPPu = 0;
        public static string namePPu = "";
        public static string prizePPu = "";
        public static int jornada1PPu = 0;
        public static int jornada2PPu = 0;
        public static int jornada3PPu = 0;
        public static int jornada4PPu = 0;
        public static int jornada5PPu = 0;
        public static int jornada6PPu = 0;
        public static int jornada7PPu = 0;
        public static int jornada8PPu = 0;
        public static int jornada9PPu = 0;
        public static int jornada10PPu = 0;
        public static int jornada11PPu = 0;
        public static int jornada12PPu = 0;
        public static int jornada13PPu = 0;
        public static int jornada14PPu = 0;
        public static int jornada15PPu = 0;
        public static int jornada16PPu = 0;
        public static int jornada17PPu = 0;
    }

    /// <summary>
    /// A number paired with text, the same two forms a prize takes as prize and prizeS in the pool
    /// rows.
    /// </summary>
    public class LoadPrizePublic
    {
        public int numPrize { get; set; }
        public string Prize { get; set; }
    }

    /// <summary>
    /// The only shape here with a success field. It carries the creator's email, which
    /// LoadMyPoolsPublic and Request lack.
    /// </summary>
    public class DateCreate
    {
        /// <summary>
        /// An int rather than a bool. If the JSON key is missing, Newtonsoft leaves it at 0.
        /// </summary>
        public int success { get; set; }
        public int idUsuario_crear { get; set; }
        public string nameCreate { get; set; }
        public string emailCreate { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
    }

    /// <summary>
    /// In place of a single coins value it has coinsForPools and totalCoins, and it has no creator
    /// name or email.
    /// </summary>
    public class LoadMyPoolsPublic
    {
        public int idUsuario_crear { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int room { get; set; }
        public int coinsForPools { get; set; }
        public int totalCoins { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
    }

    /// <summary>
    /// If the JSON key is absent, Newtonsoft leaves loadMyPoolsPublic null rather than an empty
    /// list. The same holds for every wrapper in this file, so callers must check before looping.
    /// </summary>
    public class LoadMyPoolsPublics
    {
        public List<LoadMyPoolsPublic> loadMyPoolsPublic { get; set; }
    }

    /// <summary>
    /// The widest pool row: idLOPublic plus the creator's name, email and image, on top of the
    /// shared pool fields and all seventeen jornadas.
    /// </summary>
    public class LoadListOfPublic
    {
        public int idLOPublic { get; set; }
        public int idUsuario_crear { get; set; }
        public string nameCreate { get; set; }
        public string emailCreate { get; set; }
        public string imageCreate { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
    }

    public class LoadListOfPublics
    {
        public List<LoadListOfPublic> loadListOfPublic { get; set; }
    }

    /// <summary>
    /// One ranking line. rank is kept exactly as the service sends it; nothing here sorts or
    /// numbers the list.
    /// </summary>
    public class PublicPeoplePoints
    {
        public int rank { get; set; }
        public string name { get; set; }
        public int points { get; set; }
    }

    public class PublicPeoplePointss
    {
        public List<PublicPeoplePoints> publicPeoplePoints { get; set; }
    }

    /// <summary>
    /// Holds only points. The wrapper below is still a list, so a caller reading one score takes it
    /// from that list, and an empty list means there is none to read.
    /// </summary>
    public class PublicUserPoints
    {
        public int points { get; set; }
    }

    public class PublicUserPointss
    {
        public List<PublicUserPoints> publicUserPoints { get; set; }
    }

    /// <summary>
    /// One match: idPartido, the descripcionJornada text, and a name and an image string for each
    /// side.
    /// </summary>
    public class PublicJornadaMatch
    {
        public int idPartido { get; set; }
        public string descripcionJornada { get; set; }
        public string Local { get; set; }
        public string LocalImagen { get; set; }
        public string Visitante { get; set; }
        public string VisitanteImagen { get; set; }

    }

    /// <summary>
    /// The list property is named matches, not after its item class, so that is the key the JSON
    /// must use.
    /// </summary>
    public class LoadPublicJornadasMatches
    {
        public List<PublicJornadaMatch> matches { get; set; }
    }

    /// <summary>
    /// Adds idIPublico and idUsuario_invitado to the pool fields, so each row ties one pool to two
    /// user ids, idUsuario_crear and idUsuario_invitado.
    /// </summary>
    public class Request
    {
        public int idIPublico { get; set; }
        public int idUsuario_crear { get; set; }
        public string nameCreate { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int idUsuario_invitado { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
    }

    public class Requests
    {
        public List<Request> request { get; set; }
    }

    /// <summary>
    /// Keeps the text and the number of a jornada side by side. Nothing links numberJornada to the
    /// jornada1 to jornada17 fields.
    /// </summary>
    public class PublicJornadas
    {
        public string jornada { get; set; }
        public int numberJornada { get; set; }
    }

    public static class GoHomePoolsPublic
    {
        /// <summary>
        /// A single app-wide flag, false until some code sets it. Because it is static, it stays
        /// set across pages until code clears it.
        /// </summary>
        public static bool goHPP = false;
    }

    public class RequestPuAndPr
    {
        /// <summary>
        /// Apart from its key name idIPuAndPr, modo is the only field that sets these rows apart
        /// from Request. It is a free string, and nothing here limits which values it may hold.
        /// </summary>
        public string modo { get; set; }
        public int idIPuAndPr { get; set; }
        public int idUsuario_crear { get; set; }
        public string nameCreate { get; set; }
        public string namePools { get; set; }
        public int prize { get; set; }
        public string prizeS { get; set; }
        public int coins { get; set; }
        public int room { get; set; }
        public int idUsuario_invitado { get; set; }
        public int jornada1 { get; set; }
        public int jornada2 { get; set; }
        public int jornada3 { get; set; }
        public int jornada4 { get; set; }
        public int jornada5 { get; set; }
        public int jornada6 { get; set; }
        public int jornada7 { get; set; }
        public int jornada8 { get; set; }
        public int jornada9 { get; set; }
        public int jornada10 { get; set; }
        public int jornada11 { get; set; }
        public int jornada12 { get; set; }
        public int jornada13 { get; set; }
        public int jornada14 { get; set; }
        public int jornada15 { get; set; }
        public int jornada16 { get; set; }
        public int jornada17 { get; set; }
    }

    public class RequestsPuAndPr
    {
        public List<RequestPuAndPr> requestPuAndPr { get; set; }
    }
    //FIN PU

}
