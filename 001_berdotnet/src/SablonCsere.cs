/*
 * Holds one pair of strings, RegiSablon and UjSablon, for a single replacement.
 */
namespace berdotnet
{
    public class SablonCsere
    {
        public string RegiSablon;
        public string UjSablon;
    }
}
