/*
 * JSON root holding the advertisements list of Advertisement entries.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class Advertisements
    {
        public List<Advertisement> advertisements { get; set; }
    }
}
