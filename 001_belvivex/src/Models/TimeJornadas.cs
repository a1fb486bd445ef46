/*
 * JSON root holding the timeJornadas list of TimeJornada entries.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class TimeJornadas
    {
        public List<TimeJornada> timeJornadas { get; set; }
    }
}
