/*
 * League table rows, one per team, with every figure (position, points, rounds played, wins,
 * draws, losses) held as text. TablePositions wraps the positions array.
 */
using System.Collections.Generic;

namespace belvivex.Models
{
    public class TablePosition
    {
        public string number { get; set; }
        public string team { get; set; }
        public string images { get; set; }
        public string points { get; set; }
        public string rounds { get; set; }
        public string wins { get; set; }
        public string draws { get; set; }
        public string losses { get; set; }
    }

    public class TablePositions
    {
        public List<TablePosition> positions { get; set; }
    }
}
