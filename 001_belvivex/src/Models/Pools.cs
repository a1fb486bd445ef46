/*
 * Internal match summary and its wrapper; unlike Partido, idPartido is a string here and no team
 * images are carried.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    class Pools
    {
        public string Local { get; set; }
        public string Visitante { get; set; }
        public string idPartido { get; set; }
    }
    class LoadMatch
    {
        public List<Pools> partidos { get; set; }
    }
}
