/*
 * Plain record for one employment: employee code and employment id, an AlkAzon code, a name, a
 * required BelepDat and a KilepDat that may be null.
 */
using System;

namespace berdotnet
{
    public class AlkmodAdatForKedvezList
    {
        public int DolgKod;
        public int DolgAlkId;
        public string AlkAzon;
        public string AlkMegnev;
        public DateTime BelepDat;
        public DateTime? KilepDat;
    }
}
