/*
 * Shapes the JSON the web service returns for one round's matches, a user's picks, five-number
 * sets and per-entry results. Each Load class wraps a single list, and its property name has to
 * match the JSON key that holds the array. If the names differ, the list stays null and no error
 * is raised.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class Partido
    {
        public int idPartido { get; set; }
        public string descripcionJornada { get; set; }
        public string Local { get; set; }
        public string LocalImagen { get; set; }
        public string Visitante { get; set; }
        public string VisitanteImagen { get; set; }
    }
    /// <summary>
    /// Deserialization target for a payload of matches; partidos stays null when the JSON has no
    /// matching key.
    /// </summary>
    public class LoadMatches
    {
        public List<Partido> partidos { get; set; }
    }

    /// <summary>
    /// One pick: valor is text for the match named by idPartido. idJornada_id is a string here,
    /// while idPartido is an int.
    /// </summary>
    public class Quiniela
    {
        public string idJornada_id { get; set; }
        public int idPartido { get; set; }
        public string valor { get; set; }
    }
    public class LoadPools
    {
        public List<Quiniela> quiniela { get; set; }
    }

    public class Numero
    {
        public int numero1 { get; set; }
        public int numero2 { get; set; }
        public int numero3 { get; set; }
        public int numero4 { get; set; }
        public int numero5 { get; set; }
    }
    public class LoadExists
    {
        public List<Numero> numeros { get; set; }
    }

    /// <summary>
    /// Every counter and all nine per-match fields are strings, so any arithmetic on acierto,
    /// noacierto or puntos has to parse them first.
    /// </summary>
    public class Resultado
    {
        public string idIndividualQuinielaResultados { get; set; }
        public string idUsuario_id { get; set; }
        public string idJornada_id { get; set; }
        public string numero { get; set; }
        public string partido1 { get; set; }
        public string partido2 { get; set; }
        public string partido3 { get; set; }
        public string partido4 { get; set; }
        public string partido5 { get; set; }
        public string partido6 { get; set; }
        public string partido7 { get; set; }
        public string partido8 { get; set; }
        public string partido9 { get; set; }
        public string acierto { get; set; }
        public string noacierto { get; set; }
        public string puntos { get; set; }
        public string existe { get; set; }
    }
    public class LoadResults
    {
        public List<Resultado> resultado { get; set; }
    }

    
}
