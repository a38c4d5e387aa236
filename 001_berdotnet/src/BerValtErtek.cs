/*
 * Resolves placeholder variables in a text template for one employee and one employment. The
 * constructor loads the $-variable and @-data name lists from berdataprovider. ValtozoKivalt first
 * unlocks or removes conditional $(...) and @(...) prefixes, then swaps each $NAME and @NAME for
 * the value from ValtErtek or TovabbiErtek. The records behind those values sit in private fields,
 * loaded lazily by the *Tolt methods, most of them only when both Datumtol and Datumig are set.
 * Setting DolgKod, DolgAlkId, AlkKapcs or Sql empties those caches, but changing the dates does
 * not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// Változók értékének meghatározása
    /// </summary>
    public partial class BerValtErtek
    {
        private int m_DolgKod = 0;
        private int m_DolgAlkId = 0;
        private int m_AlkKapcs = 0;
        private short m_Sql = 0;
        private short m_ListaOpcio = 0;
        private string m_ListaSzervSzoveg = string.Empty;
        private short m_STOldal = 0;
        private short m_Apehfelad = 0;
        private int m_Szervkod = 0;
        private short m_BevallJelleg = 0;
        private short m_BevallGyak = 0;
        /// <summary>
        /// Created in the constructor and used for every record lookup; also exposed read-only
        /// through DBClient.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Variable names for the $ prefix, filled in the constructor. Matching is done against the
        /// uppercased template, so only uppercase entries can ever be found.
        /// </summary>
        private List<string> ValtNevek = new List<string>();
        /// <summary>
        /// Names for the @ prefix, matched the same way as ValtNevek.
        /// </summary>
        private List<string> TovabbiAdatNevek = new List<string>();
        private short? NavAtadasElsoKapcsolt = null;
        private Dolgozo m_DolgozoAdat = null;
        private Dolgalk m_DolgAlkAdat = null;
        private Dolgozo m_VallalkozoDolgAdat = null;
        private Dolgalk m_VallalkozoDolgAlkAdat = null;
        private Bceg m_CegAdat = null;
        private Szfej m_SzfejAdat = null;
        private Efoglalk m_EfoglalkRecord = null;
        private DateTime? m_Datumtol = null;
        private DateTime? m_Datumig = null;
        private DateTime? m_FizbizDatum = null;
        /// <summary>
        /// Defaults to prgvar.Aktidoszak_id when the instance is created; ValtozoUrit does not
        /// reset it.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;
        private Hozzat m_HozzatartozoAdat = null;
        private KiesoIdoAdat m_KiesoIdoRecord = null;
        private KiesoIdoAdat m_BetegSzabadsagRecord = null;
        private decimal m_OsszBetegSzabnap = 0;
        private GyedIdo m_GyedIdoRecord = null;
        private Kedvez m_KedvezmenyesFoglRecord = null;
        private NemRendszeresAdat m_NemRendszeresRecord = null;
        private DolgAlkValtozasAdat m_AlkmodValtozasRecord = null;
        private DateTime? m_NemRendszeresLevalKezd = null;
        private BDolgszak m_SzakkepzettsegRecord = null;
        private Zalkdat m_ZalkRecord = null;
        private DolgAlkIdoszak m_DolgIdoszakAdat = null;
        private AtalanyadozoIdoszakAdat m_AtalanyadozoIdoszakRecord = null;
        private Nyptag m_NyptagRecord = null;
        private Nyug m_NyugRecord = null;
        private bnyilatk m_NyilatkRecord = null;
        private CsaladikedvEltartottak m_CsaladikedvRecord = null;
        /// <summary>
        /// Address parsed from the dependant's HozzatCim whenever CsaladiKedvRecord is set.
        /// </summary>
        private cimtipus m_EltartottCim = null;
        private KerelemAdatok m_KerelemRecord = null;
        private KATAAdatok m_KATARecord = null;
        private SulyosFogy m_SulyosFogyRecord = null;
        private int m_Sorsz = 0;
        private int m_ApehSorsz = 0;
        /// <summary>
        /// Cleared whenever FizbizDatum or one of the key properties changes.
        /// </summary>
        private Szfej m_SzamfejtFej = null;
        private string m_NyomtipAzon = string.Empty;
        private string errormess = string.Empty;
        private string m_DevrovNev = string.Empty;
        /// <summary>
        /// Both name lists are fetched once here, so names added to the database later are seen
        /// only by a new instance.
        /// </summary>
        public BerValtErtek()
        {
            dbclient = new berdataprovider();
            ValtNevek = dbclient.GetAllBvaltNevToUpper();
            TovabbiAdatNevek = dbclient.GetAllBpvaltNevToUpper();
        }
        public berdataprovider DBClient
        {
            get { return dbclient; }            
        }
        
        /// <summary>
        /// Changing the employee key drops all cached records so the next lookup loads them for the
        /// new key; assigning the same value again also clears them.
        /// </summary>
        public int DolgKod 
        { 
            get { return m_DolgKod; } 
            set 
            { 
                m_DolgKod = value;
                ValtozoUrit();
            } 
        }

        /// <summary>
        /// Like DolgKod, any assignment clears the cached records.
        /// </summary>
        public int DolgAlkId 
        { 
            get { return m_DolgAlkId; } 
            set 
            { 
                m_DolgAlkId = value;
                ValtozoUrit();
            } 
        }

        /// <summary>
        /// Loads the employment record by DolgAlkId on first read and keeps it until ValtozoUrit
        /// clears it. If the lookup returns null, every later read queries again.
        /// </summary>
        public Dolgalk DolgAlkAdat
        {
            get 
            {
                if (m_DolgAlkAdat == null)
                    DolgAlkAdatTolt();
                return m_DolgAlkAdat; 
            }
        }

        /// <summary>
        /// Any assignment clears the cached records, as with DolgKod.
        /// </summary>
        public int AlkKapcs 
        { 
            get { return m_AlkKapcs; } 
            set 
            { 
                m_AlkKapcs = value;
                ValtozoUrit();         
            } 
        }

        /// <summary>
        /// Any assignment clears the cached records, as with DolgKod.
        /// </summary>
        public short Sql  
        {
            get { return m_Sql; }
            set 
            { 
                m_Sql = value;
                ValtozoUrit();
            } 
        }

        /// <summary>
        /// Most loaders read this range, but setting it clears nothing, so records already loaded
        /// keep the earlier range until a key property is set.
        /// </summary>
        public DateTime? Datumtol { get => m_Datumtol; set => m_Datumtol = value; }
        public DateTime? Datumig { get => m_Datumig; set => m_Datumig = value; }
        public DateTime? FizbizDatum 
        { 
            get 
            { 
                return m_FizbizDatum; 
            } 
            set 
            { 
                // A new payment document date invalidates the cached Szfej header in
                // m_SzamfejtFej.
                m_FizbizDatum = value;
                m_SzamfejtFej = null;
            }
        }
        public string DevrovNev { get => m_DevrovNev; set => m_DevrovNev = value; }
        public DateTime? NemRendszeresLevalKezd { get => m_NemRendszeresLevalKezd; set => m_NemRendszeresLevalKezd = value; }
        public short Ev { get => m_Ev; set => m_Ev = value; }
        public int Sorsz { get => m_Sorsz; set => m_Sorsz = value; }
        public short BevallJelleg { get => m_BevallJelleg; set => m_BevallJelleg = value; }
        public short BevallGyak { get => m_BevallGyak; set => m_BevallGyak = value; }
        public short ListaOpcio { get => m_ListaOpcio; set => m_ListaOpcio = value; }
        public string ListaSzervSzoveg { get => m_ListaSzervSzoveg; set => m_ListaSzervSzoveg = value; }
        public short ApehFelad { get => m_Apehfelad; set => m_Apehfelad = value; }
        public int SzervKod { get => m_Szervkod; set => m_Szervkod = value; }
        public short STOldal { get => m_STOldal; set => m_STOldal = value; }
        public Hozzat HozzatartozoAdat { get => m_HozzatartozoAdat; set => m_HozzatartozoAdat = value; }
        public KiesoIdoAdat KiesoIdoRecord { get => m_KiesoIdoRecord; set => m_KiesoIdoRecord = value; }
        /// <summary>
        /// Setting a record also parses its HozzatCim address through CimXmlbol; assigning null
        /// leaves m_EltartottCim as it was.
        /// </summary>
        public CsaladikedvEltartottak CsaladiKedvRecord 
        { 
            get => m_CsaladikedvRecord; 
            set
            {
                m_CsaladikedvRecord = value;
                if(m_CsaladikedvRecord != null)
                {
                    m_EltartottCim = dbclient.CimXmlbol(m_CsaladikedvRecord.HozzatCim);
                }                
            }
        }

        public KerelemAdatok KerelemRecord { get => m_KerelemRecord; set => m_KerelemRecord = value; }
        public KATAAdatok KATARecord { get => m_KATARecord; set => m_KATARecord = value; }
        public KiesoIdoAdat BetegSzabadsagRecord { get => m_BetegSzabadsagRecord; set => m_BetegSzabadsagRecord = value; }
        public BDolgszak SzakkepzettsegRecord { get => m_SzakkepzettsegRecord; set => m_SzakkepzettsegRecord = value; }
        public decimal OsszBetegSzabnap { get => m_OsszBetegSzabnap; set => m_OsszBetegSzabnap = value; }
        public Efoglalk EfoglalkRecord { get => m_EfoglalkRecord; set => m_EfoglalkRecord = value; }
        public Zalkdat ZalkRecord { get => m_ZalkRecord; set => m_ZalkRecord = value; }
        public DolgAlkValtozasAdat AlkmodValtozasRecord { get => m_AlkmodValtozasRecord; set => m_AlkmodValtozasRecord = value; }
        public DolgAlkIdoszak DolgIdoszakAdat { get => m_DolgIdoszakAdat; set => m_DolgIdoszakAdat = value; }
        public AtalanyadozoIdoszakAdat AtalanyadozoIdoszakRecord { get => m_AtalanyadozoIdoszakRecord; set => m_AtalanyadozoIdoszakRecord = value; }
        public NemRendszeresAdat NemRendszeresRecord { get => m_NemRendszeresRecord; set => m_NemRendszeresRecord = value; }
        public GyedIdo GyedIdoRecord { get => m_GyedIdoRecord; set => m_GyedIdoRecord = value; }
        public Kedvez KedvezmenyesFoglRecord { get => m_KedvezmenyesFoglRecord; set => m_KedvezmenyesFoglRecord = value; }
        public Szfej SzfejAdat { get => m_SzfejAdat; set => m_SzfejAdat = value; }
        public int ApehSorsz { get => m_ApehSorsz; set => m_ApehSorsz = value; }
        public string NyomtipAzon { get => m_NyomtipAzon; set => m_NyomtipAzon = value; }

        /// <summary>
        /// Empties every record cache that depends on the employee or employment key. Records
        /// assigned only through plain setters, such as SzfejAdat or KiesoIdoRecord, are kept.
        /// GyedIdoRecord and KedvezmenyesFoglRecord are cleared even though they also have public
        /// setters.
        /// </summary>
        private void ValtozoUrit()
        {
            m_DolgAlkAdat = null;
            m_DolgozoAdat = null;
            m_CegAdat = null;
            m_VallalkozoDolgAdat = null;
            m_VallalkozoDolgAlkAdat = null;
            m_NyptagRecord = null;
            m_NyugRecord = null;
            m_NyilatkRecord = null;
            m_SulyosFogyRecord = null;
            m_KedvezmenyesFoglRecord = null;
            m_SzamfejtFej = null;
            m_GyedIdoRecord = null;
        }

        #region Rekordok beolvasása
        /// <summary>
        /// Each loader below fills its field only while the field is null. Repeated calls therefore
        /// hit the database once per key change, unless the lookup itself returns null.
        /// </summary>
        private void DolgozoAdatTolt()
        {
            if (m_DolgozoAdat == null)
            {
                m_DolgozoAdat = dbclient.GetDolgozo(m_DolgKod);
            }
        }

        private void DolgAlkAdatTolt()
        {
            if (m_DolgAlkAdat == null)
            {

                m_DolgAlkAdat = dbclient.GetDolgAlk(m_DolgAlkId);
            }
        }

        /// <summary>
        /// Loads the Vallalkozo employee and employment records. The employee is found by the
        /// company's ceg_adojel within Datumtol..Datumig, and its dolg_kod then selects the
        /// employment record, so the two calls must run in this order.
        /// </summary>
        private void VallakozoAdatTolt()
        {
            CegAdatTolt();
            // A blank ceg_adojel clears both records instead of loading them.
            if (!string.IsNullOrWhiteSpace(m_CegAdat.ceg_adojel))
            {
                if (m_VallalkozoDolgAlkAdat == null || m_VallalkozoDolgAdat == null)
                {
                    // Without both dates nothing is loaded and the fields keep their current
                    // values.
                    if (m_Datumtol.HasValue && m_Datumig.HasValue)
                    {
                        m_VallalkozoDolgAdat = dbclient.GetVallakozoDolgAdat(m_Datumtol.Value, m_Datumig.Value, m_CegAdat.ceg_adojel);
                        m_VallalkozoDolgAlkAdat = dbclient.GetVallalkozoDolgAlkAdat(m_Datumtol.Value, m_Datumig.Value, m_VallalkozoDolgAdat.dolg_kod);
                    }
                }
            }
            else
            {
                m_VallalkozoDolgAdat = null;
                m_VallalkozoDolgAlkAdat = null;
            }
        }

        /// <summary>
        /// The Nyug record is fetched by the nyug_hivkod of the Nyptag found; when no Nyptag
        /// matches, m_NyugRecord is left unchanged.
        /// </summary>
        private void NyptagAdatTolt()
        {
            if(m_NyptagRecord == null)
            {
                if(m_Datumtol.HasValue && m_Datumig.HasValue)
                {
                    m_NyptagRecord = dbclient.GetAktNypTagForDolg(m_DolgKod,m_Datumtol.Value,m_Datumig.Value);
                    if(m_NyptagRecord != null)
                    {
                        m_NyugRecord = dbclient.GetNyugByHivkod(m_NyptagRecord.nyug_hivkod);
                    }
                }
            }
        }

        private void SulyosFogyAdatTolt()
        {
            if (m_SulyosFogyRecord == null)
            {
                if (m_Datumtol.HasValue && m_Datumig.HasValue)
                {
                    m_SulyosFogyRecord = dbclient.GetAktSulyosForDolg(m_DolgKod, m_Datumtol.Value, m_Datumig.Value);
                }
            }
        }
        private void KedvezmenyesFoglAdatTolt()
        {
            if (m_KedvezmenyesFoglRecord == null)
            {
                if (m_Datumtol.HasValue && m_Datumig.HasValue)
                {
                    m_KedvezmenyesFoglRecord = dbclient.DolgozoUtolsoKedvezmenyesFoglalkoztatasIdoszakban(m_DolgKod,m_Datumtol.Value,m_Datumig.Value);

                }
            }
        }

        private void GyedIdoAdatTolt()
        {
            if (m_GyedIdoRecord == null)
            {
                if (m_Datumtol.HasValue && m_Datumig.HasValue)
                {
                    m_GyedIdoRecord = dbclient.DolgozoUtolsoGyedIdoIdoszakban(m_DolgKod, m_Datumtol.Value, m_Datumig.Value);

                }
            }
        }

        /// <summary>
        /// Unlike the other date-based loaders, this one needs only the end date and falls back to
        /// today when Datumig is null.
        /// </summary>
        private void NyilatkAdatTolt()
        {
            if(m_NyilatkRecord == null)
            {
                m_NyilatkRecord = dbclient.GetAktBnyilatkForDolg(m_DolgKod,m_Datumig == null ? DateTime.Today : m_Datumig.Value);
            }
        }

        /// <summary>
        /// Takes no key, yet ValtozoUrit still clears it, so it is reloaded after every key change.
        /// </summary>
        private void CegAdatTolt()
        {
            if(m_CegAdat == null)
            {
                m_CegAdat = dbclient.GetBcegAdatForList();
            }
        }
        #endregion
        #region Csere metódusok
        /// <summary>
        /// Sets the three keys through their properties, which clears the cached records, then
        /// rewrites eredetiszoveg in four passes and returns the result. When dolgalkid is 0,
        /// Datumtol and Datumig must be set, because the employee-level check reads their Value.
        /// </summary>
        public string ValtozoKivalt(string eredetiszoveg,int dolgkod,int dolgalkid,short sql,bool kellstringcsere = false)
        {
            DolgKod = dolgkod;
            DolgAlkId = dolgalkid;
            Sql = sql;
            string szoveg = eredetiszoveg;
            // The conditional form is $(codes)NAME. Depending on the codes, either the
            // parenthesized part is dropped to unlock $NAME, or the whole guarded reference is
            // deleted.
            int eleje = szoveg.ToUpper().IndexOf("$(");
            while(eleje >= 0)
            {
                string alkodszov = string.Empty;
                // Collects characters up to the first ')' or to the end of the text.
                for (int i = eleje + 2;i < szoveg.Length;i++)
                {
                    if (szoveg[i] == ')')
                        break;
                    alkodszov += szoveg[i].ToString();
                }
                if(!string.IsNullOrWhiteSpace(alkodszov))
                {
                    bool vanalkmod = false;
                    // With an employment id, the codes only need to contain its alk_azon as a
                    // case-sensitive substring. Otherwise the database decides whether the
                    // employee had any listed code in the period.
                    if (dolgalkid != 0)
                    {
                        DolgAlkAdatTolt();
                        vanalkmod = alkodszov.Contains(m_DolgAlkAdat.alk_azon);
                    }
                    else
                    {
                        vanalkmod = dbclient.DolgozonakIdoszakbanVanFelsoroltAlkmodja(dolgkod, m_Datumtol.Value, m_Datumig.Value, alkodszov);
                    }
                    if (vanalkmod)
                    {
                        // Example: for $(A1,B2)NEV with alk_azon A1, every (A1,B2) is removed,
                        // leaving $NEV for the substitution pass. An @(A1,B2) elsewhere is
                        // unlocked by the same Replace.
                        szoveg = szoveg.Replace("(" + alkodszov + ")", "");
                    }
                    else
                    {
                        // On no match, each known name is tried after the prefix. The occurrence
                        // found fixes the casing, and all exact copies of it are deleted from the
                        // text.
                        bool tovabbikeres = false;
                        foreach (string valtnev in ValtNevek)
                        {
                            string keresve = "$(" + alkodszov.ToUpper() + ")" + valtnev;
                            int vanbenne = szoveg.ToUpper().IndexOf(keresve);
                            if (vanbenne >= 0)
                            {
                                tovabbikeres = true;
                                string kicserelni = szoveg.Substring(vanbenne, keresve.Length);
                                szoveg = szoveg.Replace(kicserelni, "");
                            }
                        }
                        // If no known name follows the prefix, the loop stops here and any later
                        // $( blocks stay as written.
                        if (!tovabbikeres)
                            break;
                    }
                }
                // Searching again from the start works because each handled block has already been
                // removed from the text.
                eleje = szoveg.ToUpper().IndexOf("$(");
            }
            // The @( pass repeats the same logic against TovabbiAdatNevek.
            eleje = szoveg.ToUpper().IndexOf("@(");
            while (eleje >= 0)
            {
                string alkodszov = string.Empty;
                for (int i = eleje + 2; i < szoveg.Length; i++)
                {
                    if (szoveg[i] == ')')
                        break;
                    alkodszov += szoveg[i].ToString();
                }
                if (!string.IsNullOrWhiteSpace(alkodszov))
                {
                    bool vanalkmod = false;
                    if (dolgalkid != 0)
                    {
                        DolgAlkAdatTolt();
                        vanalkmod = alkodszov.Contains(m_DolgAlkAdat.alk_azon);
                    }
                    else
                    {
                        vanalkmod = dbclient.DolgozonakIdoszakbanVanFelsoroltAlkmodja(dolgkod, m_Datumtol.Value, m_Datumig.Value, alkodszov);
                    }
                    if (vanalkmod)
                    {
                        szoveg = szoveg.Replace("(" + alkodszov + ")", "");
                    }
                    else
                    {
                        bool tovabbikeres = false;
                        foreach (string tovertnev in TovabbiAdatNevek)
                        {
                            string keresve = "@(" + alkodszov.ToUpper() + ")" + tovertnev;
                            int vanbenne = szoveg.ToUpper().IndexOf(keresve);
                            if (vanbenne >= 0)
                            {
                                tovabbikeres = true;
                                string kicserelni = szoveg.Substring(vanbenne, keresve.Length);
                                szoveg = szoveg.Replace(kicserelni, "");
                            }
                        }
                        if (!tovabbikeres)
                            break;
                    }
                }
                eleje = szoveg.ToUpper().IndexOf("@(");
            }
            // Each known name is searched as $NAME, in list order. The value is computed once
            // through ValtErtek and replaces every occurrence spelled like the first one found;
            // other casings of the same name stay.
            foreach (string valtnev in ValtNevek)
            {
                // Example: with NEV in ValtNevek and the text "Név: $nev", the substring $nev is
                // taken from the original text and replaced by the result of ValtErtek("NEV").
                int vanbenne = szoveg.ToUpper().IndexOf("$" + valtnev);
                if(vanbenne >= 0)
                {
                    string cserernev = ValtErtek(valtnev);
                    // When kellstringcsere is true, the value passes through XmlKarCsere before
                    // insertion.
                    if (kellstringcsere) cserernev = cserernev.XmlKarCsere();
                    string kicserelni = szoveg.Substring(vanbenne, valtnev.Length + 1);                    
                    szoveg = szoveg.Replace(kicserelni, cserernev);
                }
            }
            // Same substitution for @NAME, with values from TovabbiErtek.
            foreach (string valtnev in TovabbiAdatNevek)
            {
                int vanbenne = szoveg.ToUpper().IndexOf("@" + valtnev);
                if (vanbenne >= 0)
                {
                    string cserernev = TovabbiErtek(valtnev);
                    if (kellstringcsere) cserernev = cserernev.XmlKarCsere();
                    string kicserelni = szoveg.Substring(vanbenne, valtnev.Length + 1);
                    szoveg = szoveg.Replace(kicserelni, cserernev);
                }
            }
            return szoveg;
        }
        #endregion
        
    }
}
