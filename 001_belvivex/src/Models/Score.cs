/*
 * Shapes for the coin machine pools: which rounds already hold machine pools, the user's machine
 * entries, their per-match results with a coins field, and a name record. All are plain JSON
 * targets except getCoins, which reads back its text with "Kini" after it.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    /// <summary>
    /// One int per round, named as in Jornada so values can be copied field by field.
    /// </summary>
    public class ExistPoolsMachine
    {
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
        public int jornada18 { get; set; }
        public int jornada19 { get; set; }
        public int jornada20 { get; set; }
    }
    /// <summary>
    /// Wrapper whose existPoolsMachines property must match the JSON key of the array.
    /// </summary>
    public class ExistPoolsMachines
    {
        public List<ExistPoolsMachine> existPoolsMachines { get; set; }
    }

    /// <summary>
    /// A single machine entry; its ids stay as text.
    /// </summary>
    public class ListPoolsMachine
    {
        public string idMachine { get; set; }
        public string idUsuario_id { get; set; }
        public string idJornada_id { get; set; }

        private string gc = "getCoins";
        /// <summary>
        /// Each read returns the stored text with "Kini" after it; the stored text stays as set. The setter
        /// replaces the stored text, so a value set from JSON reads back with that suffix.
        /// </summary>
        public string getCoins
        {
            get
            {
                return gc + "Kini";
            }
            set
            {
                gc = value;
            }
        }
        public string numero { get; set; }
        public string numberPools { get; set; }
    }

    public class ListPoolsMachines
    {
        public List<ListPoolsMachine> listPoolsMachine { get; set; }
    }

    /// <summary>
    /// Same fields as Resultado plus coins; all are strings, so any sum needs parsing.
    /// </summary>
    public class ResultPoolsMachine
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
        public string coins { get; set; }
        public string existe { get; set; }
    }
    public class LoadResultPoolsMachines
    {
        public List<ResultPoolsMachine> result { get; set; }
    }

    /// <summary>
    /// Spells the machine id idMaquina, unlike idMachine in ListPoolsMachine, so each type binds
    /// only its own JSON key.
    /// </summary>
    public class LoadNamePoolsMachine 
    {
        public string idMaquina { get; set; }
        public string idUsuario_id { get; set; }
        public string idJornada_id { get; set; }
        public string getCoins { get; set; }
        public string numero { get; set; }
        public string numeroQuiniela { get; set; }
    }
}
