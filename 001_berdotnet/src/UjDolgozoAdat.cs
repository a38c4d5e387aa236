using berdotnet;
using System;

namespace berdotnet
{
    /// <summary>
    /// Collects everything entered for a new employee. The entity objects are created up front, so
    /// the form can fill them without null checks.
    /// </summary>
    public class UjDolgozoAdat
    {
        public Dolgozo DolgozoAdat = new Dolgozo();
        public Int16 Alkalmazas = 0;
        public Dolgalk DolgAlkAdat = new Dolgalk();
        public Besber BesorolasiBerAdat = new Besber();
        public BDolgszak SzakkepzettsegAdat = new BDolgszak();
        public DolgIskVeg IskolaivegzettsegAdat = new DolgIskVeg();
        public MunkVegHely MunkavegzesHelyeAdat = new MunkVegHely();

        public Dolgnyug NyugdijasAdat = new Dolgnyug();

        /// <summary>
        /// These Int16 flags default to 0. Callers must use the same values the code reading them
        /// compares against.
        /// </summary>
        public Int16 Szakkepzettseg = 0;
        public Int16 CsaladiKedvezmeny = 0;
        public Int16 Nyugdijas = 0;
        public Int16 IfjuHazas = 0;
        public Int16 TartosanAllasKereso = 0;
        public Int16 SulyosFogyatekos = 0;
        public Int16 VanMasikJogviszonya = 0;
        public Int16 SzochoKezdvezmenyreJogosult = 0;
        public int GyerekekSzama = 0;
        public string MunkaltatoNeve = String.Empty;
        public string MunkaltatoAdoszama = String.Empty;
        public string MunkavegzesHelye = String.Empty;

        public DateTime? NyugdijKezd = null;
        public DateTime? ElozoJogVege = null;
        public string SzulorszagNev = String.Empty;
        public string AllampolgNev = String.Empty;
        public string AlkMegnev = String.Empty;
        public string FeorNev = String.Empty;

        /// <summary>
        /// Defaults to true, so the employment mode is recorded unless a caller turns it off.
        /// </summary>
        public bool RogzitAlkmodot = true;
    }
}
