/*
 * Menu entry: a title, an icon path and the page Type to open when the entry is chosen.
 */
using System;

namespace belvivex.Models
{
    public class MasterPageItem
    {
        public string Title { get; set; }

        public string IconSource { get; set; }

        public Type TargetType { get; set; }
    }
}
