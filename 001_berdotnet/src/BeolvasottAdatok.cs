using System;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Result of reading a declaration file: the period, the company, and the employees read from
    /// it.
    /// </summary>
    public class BeolvasottAdatok
    {
        public DateTime? BevallTol = null;
        public DateTime? BevallIg = null;
        public Bceg cegadat = new Bceg();
        public List<BeolvasottDolgozoAdat> dolgozok = new List<BeolvasottDolgozoAdat>();
    }

    public class BeolvasottDolgozoAdat
    {
        /// <summary>
        /// Name parts start as empty strings rather than null, so later concatenation and
        /// comparison need no null handling.
        /// </summary>
        public Dolgozo dolgadat = new Dolgozo() { titulus = String.Empty, vezeteknev = String.Empty, utonev1 = String.Empty, utonev2 = String.Empty, szvezeteknev = String.Empty, szutonev1 = String.Empty, szutonev2 = String.Empty, avezeteknev = String.Empty, autonev1 = String.Empty, autonev2 = String.Empty };        
        /// <summary>
        /// Fixed-size arrays: at most 5 employments, and 12 slots for children and allowances.
        /// Writing past these limits throws IndexOutOfRangeException. The elements start null.
        /// </summary>
        public Dolgalk[] dolgalkok = new Dolgalk[5];
        public string[] i_ujkod = new string[5];
        public string[] i_tbjment = new string[5];
        public Kedvez kedvezmeny = new Kedvez();
        public Adokedv adokev = new Adokedv();
        public AnyaKedv anyakedv = new AnyaKedv();
        public string[] kedveztipus = new string[12];
        public Hazkedv hazkedv = new Hazkedv();
        public Hozzat[] gyerekek = new Hozzat[12];
        public Bakhmin[] csaladikedv = new Bakhmin[12];
        public Hozzat hazastars = new Hozzat();

        /// <summary>
        /// Every imported employee starts selected.
        /// </summary>
        public bool Kijelol = true;
        public bool VanNegyGyerek = false;
        public bool VanCsaladiKedv = false;
        public bool VanElsohazas = false;
        public bool VanKedvFogl = false;
    }
}
