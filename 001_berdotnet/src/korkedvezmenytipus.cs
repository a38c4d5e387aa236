/*
 * A KorkedvKod code, four optional dates and two Hataroz texts; the dates start null and the
 * strings empty.
 */
using System;

namespace berdotnet
{
    public class korkedvezmenytipus
    {
        public string KorkedvKod = string.Empty;
        public DateTime? KorkedvDatum = null;
        public DateTime? KorkedvVege = null;
        public DateTime? MentesKezd = null;
        public string MentesHataroz = string.Empty;
        public DateTime? MentesVissza = null;
        public string MentesVHataroz = string.Empty;
    }
}
