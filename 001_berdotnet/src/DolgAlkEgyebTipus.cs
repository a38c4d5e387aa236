/*
 * Plain holder of extra settings with a nested korkedvezmenytipus created up front, so it is never
 * null on a new instance; the Int16 fields start at 0 except EkhoAlaEsoBevetelErtekHatara, which
 * starts at 1.
 */
using System;

namespace berdotnet
{
    public class dolgalkegyebtipus
    {
#pragma warning disable IDE1006
        public bool Korkedv = false;
        public korkedvezmenytipus KorkedvAdat = new korkedvezmenytipus();
        public DateTime? SikeresVizsga = null;
        public Int16 KedvezmenyesBenzinkutas = 0;
        public Int16? SzakkepzesiMunkaszerzodesTipus = 0;
        public Int16? FotevekenysegKozepfoku = 0;
        public Int16? BevallastEgyeniVallalkozokentAdjabe = 0;
        public Int16? EkhoAlaEsoBevetelErtekHatara = 1;
        public Int16? EfoglKulfBizt = 0;
#pragma warning restore IDE1006
    }
}
