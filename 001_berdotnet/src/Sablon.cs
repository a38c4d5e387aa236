/*
 * Plain record of a display name, a file name and a verzio timestamp; with no defaults, the
 * strings start null.
 */
using System;

namespace berdotnet
{
    public  class sablon
    {
        public string displnev { get; set; }
        public string filenev { get; set; }
        public DateTime verzio { get; set; }
    }
}
