/*
 * Two plain records: one joins an employee code and name to an employment id, and the other
 * describes an employment with nullable start and end dates.
 */
using System;

namespace berdotnet
{
    public class DolgAlkNevvel
    {
        public int DolgKod;
        public string DolgNev;
        public int DolgALkId;
    }

    public class DolgAlkGyerekSzabhoz
    {
        public int DolgAlkId;
        public string Alkkar;
        public string AlkMegnev;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
    }
}
