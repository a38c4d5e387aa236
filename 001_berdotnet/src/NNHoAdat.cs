/*
 * Pairs a Datum with a short JarfizNap count.
 */
using System;

namespace berdotnet
{
    public class NNHoAdat
    {
        public DateTime Datum;
        public short JarfizNap;
    }
}
