using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// A további adat leíró szerkesztését megvalósító osztály.
    /// </summary>
    public class EditableTovabbiAdatLeiroRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        // A további adat leírója
        private BPValt m_Record = null;
        // ElőzőÉrték
        private BPValt m_Cache = null;
        // Igaz, ha nem létező BPVault
        private bool m_UjBPValt = false;
        // A berdataclient -re szükség van az azonsító ellenőrzéséhez
        berdataprovider dbclient = null;

        #region Konstruktorok

        /// <summary>
        /// Az osztály konstruktora, új további adat leíró felvételéhez.
        /// </summary>
        /// <param name="DBClient">A berdataclient</param>
        public EditableTovabbiAdatLeiroRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // Defaults for a new descriptor: empty identifier and name, character type "C", scope
            // 0 (employee). Hossz, nulla and the year limits stay null, so the getters below
            // report 0 and "Nincs korlátozva".
            m_Record = new BPValt { valt_nev = string.Empty, valt_megnev = string.Empty, valt_tipus = "C", valt_dolgalk = 0 };
            // The year list is a shared static that is filled once, by the first instance. Later
            // instances reuse it, so every open dialog binds to the same collection.
            if (m_Idokorlatok == null)
                IdokorlatTolt();
        }

        /// <summary>
        /// Az osztály konstruktora, létező BPVault szerkesztéséhez.
        /// </summary>
        /// <param name="DBClient">A berdataclient</param>
        /// <param name="bpvalt">A szerkesztendő további adat leíró</param>
        public EditableTovabbiAdatLeiroRecord(berdataprovider DBClient, BPValt bpvalt)
        {
            dbclient = DBClient;
            // The caller's object is edited in place, so setters change it directly. CancelEdit
            // later copies the cached values back into this instance.
            m_Record = bpvalt;
            if (m_Idokorlatok == null)
                IdokorlatTolt();
        }

        #endregion Konstruktorok

        /// <summary>
        /// A rögzített értékek beolvasása
        /// </summary>
        private void IdokorlatTolt()
        {
            // The first entry has a null Kod and stands for "no limit". The next 50 entries run
            // from 2000 to 2049, since the loop's upper bound is exclusive.
            m_Idokorlatok = new ObservableCollection<KodTablaClass>();
            m_Idokorlatok.Add(new KodTablaClass { Kod = null, Nev = "Nincs korlátozva" });
            for (short i = 2000; i < 2050; i++)
            {
                m_Idokorlatok.Add(new KodTablaClass { Kod = i, Nev = i.ToString() });
            }
        }

        #region Public properties

        /// <summary>
        /// A további adat leírója
        /// </summary>
        public BPValt Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// A további adat vonatkozási típusok
        /// </summary>
        public static ObservableCollection<KodTablaClass> VonatkTipusok
        {
            get { return m_VonatkTipus; }
        }

        /// <summary>
        /// A további adat típusok
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> Tipusok
        {
            get { return m_Tipusok; }
        }

        /// <summary>
        /// Igaz, ha nem létező további adat a szerkesztett.
        /// </summary>
        public bool UjBPValt
        {
            get { return m_UjBPValt; }
            set
            {
                // Returning early when nothing changed keeps FirePropertyChanged quiet, so
                // bindings do not refresh for a repeated set.
                if (m_UjBPValt == value)
                    return;

                m_UjBPValt = value;
                this.FirePropertyChanged("UjBPValt");
            }
        }

        /// <summary>
        /// A további adat azonosító
        /// </summary>
        public string ValtNev
        {
            get
            {
                return m_Record.valt_nev;
            }
            set
            {
                if (m_Record.valt_nev == value)
                    return;

                m_Record.valt_nev = value;

                this.FirePropertyChanged("ValtNev");
            }
        }

        /// <summary>
        /// A vonatkozás típusa
        /// </summary>
        public short ValtDolgAlk
        {
            get
            {
                return m_Record.valt_dolgalk;
            }
            set
            {
                if (m_Record.valt_dolgalk == value)
                    return;

                m_Record.valt_dolgalk = value;

                this.FirePropertyChanged("ValtDolgAlk");
            }
        }

        /// <summary>
        /// A további adat megnevezés
        /// </summary>
        public string ValtMegnev
        {
            get
            {
                return m_Record.valt_megnev;
            }
            set
            {
                if (m_Record.valt_megnev == value)
                    return;

                m_Record.valt_megnev = value;

                this.FirePropertyChanged("ValtMegnev");
            }
        }

        /// <summary>
        /// A további adatok megjegyzése
        /// </summary>
        public string ValtMegjegyzes
        {
            get
            {
                return m_Record.valt_megjegyzes;
            }
            set
            {
                if (m_Record.valt_megjegyzes == value)
                    return;

                m_Record.valt_megjegyzes = value;

                this.FirePropertyChanged("ValtMegjegyzes");
            }
        }

        /// <summary>
        /// A további adat értékének típusa (C/N/D)
        /// </summary>
        public string ValtTipus
        {
            get
            {
                return m_Record.valt_tipus;
            }
            set
            {
                if (m_Record.valt_tipus == value)
                    return;

                m_Record.valt_tipus = value;

                this.FirePropertyChanged("ValtTipus");
            }
        }

        /// <summary>
        /// A további adat értékének hossza
        /// </summary>
        public int ValtHossz
        {
            get
            {
                // A null length reads as 0, so the UI cannot tell an unset length from a zero one.
                return m_Record.valt_hossz.HasValue ? m_Record.valt_hossz.Value : 0;
            }
            set
            {
                // The int is lifted to int? here, so a null stored length never equals the value.
                // Setting 0 on a null length writes 0 and fires the event.
                if (m_Record.valt_hossz == value)
                    return;

                m_Record.valt_hossz = value;

                this.FirePropertyChanged("ValtHossz");
            }
        }

        /// <summary>
        /// A további adat megjelenítési formátuma
        /// </summary>
        public string ValtFormatum
        {
            get
            {
                return m_Record.valt_formatum;
            }
            set
            {
                if (m_Record.valt_formatum == value)
                    return;

                m_Record.valt_formatum = value;

                this.FirePropertyChanged("ValtFormatum");
            }
        }

        /// <summary>
        /// Az érték vezető nullák száma
        /// </summary>
        public short ValtNulla
        {
            get
            {
                // A null count reads as 0. The cast is needed because both branches of the
                // conditional must be short.
                return m_Record.valt_nulla.HasValue ? m_Record.valt_nulla.Value : (short)0;
            }
            set
            {
                if (m_Record.valt_nulla == value)
                    return;

                m_Record.valt_nulla = value;

                this.FirePropertyChanged("ValtNulla");
            }
        }

        /// <summary>
        /// A további adat érvényességének kezdete, null - ha nem korlátozott
        /// </summary>
        public short? ValtEvtol
        {
            get
            {
                return m_Record.valt_evtol;
            }
            set
            {
                // There is no equality check, so every set fires. Both year properties are raised
                // because each one's IDataErrorInfo result depends on the other, and the display
                // string must follow too.
                m_Record.valt_evtol = value;

                this.FirePropertyChanged("ValtEvtol");
                this.FirePropertyChanged("ValtEvig");
                this.FirePropertyChanged("KezdEvString");
            }
        }

        /// <summary>
        /// A további adat érvényességének vége, null - ha nem korlátozott
        /// </summary>
        public short? ValtEvig
        {
            get
            {
                return m_Record.valt_evig;
            }
            set
            {
                // Mirrors ValtEvtol. Raising ValtEvtol re-runs its range check, so an error shown
                // on the start year clears once the end year is corrected.
                m_Record.valt_evig = value;

                this.FirePropertyChanged("ValtEvig");
                this.FirePropertyChanged("ValtEvtol");
                this.FirePropertyChanged("VegEvString");
            }
        }

        /// <summary>
        /// A további adat érvényességének kezdete karakteresen, null - ha nem korlátozott
        /// </summary>
        public string KezdEvString
        {
            get
            {
                // A null year shows as "Nincs korlátozva", the same text as the null entry in
                // Idokorlatok.
                return !m_Record.valt_evtol.HasValue ? "Nincs korlátozva" : m_Record.valt_evtol.ToString();
            }
        }

        /// <summary>
        /// A további adat érvényességének vége karakteresen, null - ha nem korlátozott
        /// </summary>
        public string VegEvString
        {
            get
            {
                return !m_Record.valt_evig.HasValue ? "Nincs korlátozva" : m_Record.valt_evig.ToString();
            }
        }

        /// <summary>
        /// A további adat adatlapon belüli sorrendiszáma
        /// </summary>
        public decimal ValtSorrend
        {
            get
            {
                return m_Record.valt_sorrend;
            }
            set
            {
                if (m_Record.valt_sorrend == value)
                    return;

                m_Record.valt_sorrend = value;

                this.FirePropertyChanged("ValtSorrend");
            }
        }

        #endregion Public properties

        /// <summary>
        /// A további adat érvényességének kezdetének és végének (akár null)
        /// rögzített értékei
        /// </summary>
        public static ObservableCollection<KodTablaClass> Idokorlatok
        {
            get { return m_Idokorlatok; }
        }

        #region IEditableObject Members

        /// <summary>
        /// Elindul a szerkesztése
        /// </summary>
        public override void BeginEdit()
        {
            // The snapshot is a new object holding field-by-field copies of every property this
            // class exposes. BPValt members not listed here are not carried into the cache.
            m_Cache = new BPValt
            {
                valt_nev = m_Record.valt_nev,
                valt_dolgalk = m_Record.valt_dolgalk,
                valt_megnev = m_Record.valt_megnev,
                valt_megjegyzes = m_Record.valt_megjegyzes,
                valt_tipus = m_Record.valt_tipus,
                valt_hossz = m_Record.valt_hossz,
                valt_formatum = m_Record.valt_formatum,
                valt_nulla = m_Record.valt_nulla,
                valt_evtol = m_Record.valt_evtol,
                valt_evig = m_Record.valt_evig,
                valt_sorrend = m_Record.valt_sorrend
            };
        }

        /// <summary>
        /// Megszakítja a szerkesztését
        /// </summary>
        public override void CancelEdit()
        {
            // The cached values are copied back into the live record, so a caller holding Record
            // sees the original values again. If BeginEdit was not called first, m_Cache is null
            // and this throws.
            m_Record.valt_nev = m_Cache.valt_nev;
            m_Record.valt_dolgalk = m_Cache.valt_dolgalk;
            m_Record.valt_megnev = m_Cache.valt_megnev;
            m_Record.valt_megjegyzes = m_Cache.valt_megjegyzes;
            m_Record.valt_tipus = m_Cache.valt_tipus;
            m_Record.valt_hossz = m_Cache.valt_hossz;
            m_Record.valt_formatum = m_Cache.valt_formatum;
            m_Record.valt_nulla = m_Cache.valt_nulla;
            m_Record.valt_evtol = m_Cache.valt_evtol;
            m_Record.valt_evig = m_Cache.valt_evig;
            m_Record.valt_sorrend = m_Cache.valt_sorrend;
            m_Cache = null;

            // Every bound property is raised, because all fields of the record were restored at
            // once.
            this.FirePropertyChanged("ValtNev");
            this.FirePropertyChanged("ValtEvig");
            this.FirePropertyChanged("ValtEvtol");
            this.FirePropertyChanged("VegEvString");
            this.FirePropertyChanged("KezdEvString");
            this.FirePropertyChanged("ValtDolgAlk");
            this.FirePropertyChanged("ValtMegnev");
            this.FirePropertyChanged("ValtMegjegyzes");
            this.FirePropertyChanged("ValtTipus");
            this.FirePropertyChanged("ValtHossz");
            this.FirePropertyChanged("ValtFormatum");
            this.FirePropertyChanged("ValtNulla");
            this.FirePropertyChanged("ValtSorrend");
        }

        /// <summary>
        /// Lezárja a szerkesztését
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        #endregion IEditableObject Members

        #region IDataErrorInfo Members

        /// <summary>
        /// Hibaellenőrzés, ha nem ok, akkor hibaszöveg, ha ok, akkor nincs stringje
        /// </summary>
        /// <param name="propertyName"></param>
        public string this[string propertyName]
        {
            get
            {
                return this.IsValid(propertyName);
            }
        }

        /// <summary>
        /// Ellenőrzi, hogy a dialógusablak okésan kitöltött-e, azaz lehet-e Ok-t nyomni
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Only the identifier and the year range decide whether the dialog can be confirmed.
            // ValtMegnev is still checked through the indexer for display, but it does not block
            // OK.
            return (string.IsNullOrEmpty(this.IsValid("ValtNev")) &&
                    string.IsNullOrEmpty(this.IsValid("ValtEvtol")) &&
                    string.IsNullOrEmpty(this.IsValid("ValtEvig")));
        }

        /// <summary>
        /// Ellenőrzi, hogy a megadott mező jól van kitöltve
        /// </summary>
        /// <param name="propertyName">Melyik mező ellenőrzése</param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string ret = null;
            // Azonosító ellenőrzése - kötelező, A további adat azonosító már létezik?
            switch (propertyName)
            {
                case "ValtNev":
                    // This rule applies to every record: an empty or whitespace-only identifier is
                    // rejected whether the record is new or existing.
                    if (string.IsNullOrWhiteSpace(this.ValtNev))
                        ret = "A további adat azonosítójának megadása kötelező!";
                    
                    else if (UjBPValt)
                    {
                        // új további adat esetén ellenőrizzük, h nem azonos-e valamely léteővel.
                        if (dbclient.BPValtExists(this.ValtNev))
                            ret = "Már létező további adat azonosító!";
                    
                        else
                        {
                            // In IsMinovels mode identifiers must start with "i_". For example,
                            // "i_x" passes, while "ix" and "ab" fail.
                            if (prgvar.IsMinovels)
                            {
                                // Infotéka esetén i_ -al kezdődhet
                                if (this.ValtNev.Length < 3)
                                    ret = "Az Infotékás további adat azonosító legelább 3 karakter!";
                                else
                                {
                                    // The length check uses the untrimmed text but the prefix
                                    // check trims it first. A trimmed text shorter than 2
                                    // characters fails the prefix check.
                                    if (!this.ValtNev.ToLower().Trim().StartsWith("i_", StringComparison.Ordinal))
                                        ret = "Az Infotékás további adat azonosító i_ -al kell kezdődjön!";
                                }
                            }
                            else
                            {
                                // nem Infotéka esetén i_ -al nem kezdődhet
                                if (this.ValtNev.Length > 2)
                                {
                                    if (this.ValtNev.ToLower().Trim().StartsWith("i_", StringComparison.Ordinal))
                                        ret = "A i_ kezdetű azonosító az Infotéka számára fenntartott.";
                                }
                            }
                        }
                    }
                    break;
                case "ValtMegnev": // kötelező a megnevezés
                    if (string.IsNullOrWhiteSpace(this.ValtMegnev))
                        ret = "A további adat megnevezésének megadása kötelező!";
                    break;
                case "ValtEvtol":
                    // A range with only one end set, or with neither, is always valid. An equal
                    // start and end year is also allowed.
                    if (this.ValtEvtol.HasValue && this.ValtEvig.HasValue)
                    {
                        // Az érvényesség időszak kezdete nem lehet későbbi a vége dátumánál sem
                        if (this.ValtEvig < this.ValtEvtol)
                            ret = "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                    }
                    break;
                case "ValtEvig":
                    // Both ends report the same message, so the error appears on both year fields
                    // at once.
                    if (this.ValtEvig.HasValue && this.ValtEvtol.HasValue)
                    {
                        // Az érvényesség vége nem lehet korábbi, mint a kezdete
                        if (this.ValtEvig < this.ValtEvtol)
                            ret = "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                    }
                    break;
            }
            return ret;
        }

        #endregion IDataErrorInfo Members

        public string Error
        {
            // There is no whole-object error text; errors are reported per property only.
            get { return null; }
        }

        #region Private

        // Az időkorlát rögzített értékei
        static ObservableCollection<KodTablaClass> m_Idokorlatok = null;

        // A rögzített értékek
        static ObservableCollection<KodTablaClass> m_VonatkTipus = new ObservableCollection<KodTablaClass>
            {
                new KodTablaClass{ Kod=(short)0,Nev="Dolgozóra vonatkozik"},
                new KodTablaClass{ Kod=(short)1,Nev="Dolgozó-alkalmazás módra vonatkozik"},
                new KodTablaClass{ Kod=(short)2,Nev="Cégre vonatkozik"},
                new KodTablaClass{ Kod=(short)3,Nev="Általános"}
            };

        // A rögzített értékek
        static ObservableCollection<KodTablaStringClass> m_Tipusok = new ObservableCollection<KodTablaStringClass>
            {
                new KodTablaStringClass{ Kod="C",Nev="Karakteres"},
                new KodTablaStringClass{ Kod="N",Nev="Numerikus"},
                new KodTablaStringClass{ Kod="D",Nev="Dátum"}
            };

        #endregion Private

    }
}
