/*
 * Wraps one Dolgalk row and its dolgalkegyebtipus side data as an editable, validating object for
 * data binding. A row is either built blank, with a fresh GUID and zeroed flags, or wrapped as
 * loaded, after which each code field gets a cached display name fetched through berdataprovider.
 * Code setters refresh the matching name, name setters look the code back up, and each change
 * passes the names of dependent properties to FirePropertyChanged. BeginEdit snapshots both
 * objects, CancelEdit swaps the snapshot back in and rebuilds every cached name, and EndEdit
 * discards it. Validation through the IDataErrorInfo indexer only reports errors while InEditMode
 * is true.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Holds three kinds of members: pass-through properties over m_Record, pass-through properties
    /// over m_dolgalkegyeb, and read-only flags computed from alk_azon, alkmin_kod, the entry date
    /// and edit mode that tell the view which inputs apply. Code and name properties come in pairs
    /// that keep each other in step through dbclient lookups.
    /// </summary>
    public class EditableDolgAlkRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The row being edited. Nearly every property reads and writes it directly, so edits land
        /// in it at once; only CancelEdit undoes them, by replacing this reference with m_Cache.
        /// </summary>
        Dolgalk m_Record;
        /// <summary>
        /// Copy of m_Record taken by BeginEdit; it is null before the first BeginEdit and again
        /// after EndEdit or CancelEdit.
        /// </summary>
        Dolgalk m_Cache;

        /// <summary>
        /// Side data for the record, decoded by DolgalkEgyedAdatXmlbol from dolg_alk_egyeb in the
        /// loading constructor or created empty for a new record. The side-data properties read and
        /// write this object, not m_Record.
        /// </summary>
        dolgalkegyebtipus m_dolgalkegyeb;
        /// <summary>
        /// Snapshot of m_dolgalkegyeb taken by BeginEdit and swapped back in by CancelEdit.
        /// </summary>
        dolgalkegyebtipus m_dolgalkegyebCache;

        /// <summary>
        /// The earlier employment this one continues, or null. The loading constructor and
        /// CancelEdit fill it from DolgAlkElozo, the ElozoDolgAlkId setter replaces it, and the
        /// AlkUjJogvisz setter clears it; ElozoAlkInfo and the ElozoDolgAlkId getter read it.
        /// </summary>
        Dolgalk m_ElozoDolgalk = null;

        /// <summary>
        /// Set only through UjDolgAlk; neither constructor assigns it, so it starts false. While
        /// true, choosing an earlier employment copies that row's details into this one.
        /// </summary>
        Boolean m_UjDolgAlk;
        /// <summary>
        /// True while this employment continues an earlier one. The loading constructor and
        /// CancelEdit derive it from whether DolgAlkElozo returned a row; the AlkFolytat and
        /// AlkUjJogvisz setters switch it on and off.
        /// </summary>
        Boolean m_AlkFolytat = false;
        /// <summary>
        /// Gates validation and the ...NevBeker flags: while false the indexer returns null for
        /// every property and each ...NevBeker flag is false.
        /// </summary>
        Boolean m_InEditMode = false;
        /// <summary>
        /// These two defaults are passed by ref into IdokeretIdoszakban by the loading constructor;
        /// a blank record never calls it and keeps true and false.
        /// </summary>
        Boolean m_VanNemIdokeretEvben = true;
        Boolean m_VanIdokeretEvben = false;

        /// <summary>
        /// Source of every code-to-name and name-to-code lookup and of the related-record queries;
        /// each constructor stores the client it is given and nothing replaces it afterwards.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Display names cached beside the codes held in m_Record, with an empty string meaning no
        /// code. Getters return these fields without a lookup; the constructors and CancelEdit fill
        /// them and the matching code and name setters refresh them.
        /// </summary>
        String m_SzervNev = "";
        String m_KilepNev = "";
        String m_BerezNev = "";
        String m_AlkminNev = "";
        String m_BjogviszNev = "";
        String m_FeorNev = "";
        String m_Feor93Nev = "";
        String m_SzakmakodNev = "";
        String m_TeaorNev = "";
        String m_SzakmakodNev25 = "";
        String m_TeaorNev25 = "";
        /// <summary>
        /// Names for alk_azon and hozott_alk_azon, both looked up with AlkmodNev and reversed with
        /// AlkmodKod.
        /// </summary>
        String m_AlkMegnev = "";
        String m_HozottAlkMegnev = "";

        /// <summary>
        /// Builds a blank record without touching the database. The nullable shorts and the decimal
        /// get 0 instead of null, so the Boolean wrappers read false and the FoglForma and
        /// TeljesResz pairing starts from known values. UjDolgAlk and the Idokeret flags keep their
        /// field defaults.
        /// </summary>
        public EditableDolgAlkRecord(berdataprovider DBClient)
		{
            dbclient = DBClient;

            m_Record = new Dolgalk();

            // ToString("B") gives the braced form with hyphens, 38 characters long, stored as
            // daGuid.
            Guid cGuid = System.Guid.NewGuid();
            m_Record.daGuid = cGuid.ToString("B");

            // dolg_alk_tr 0 is the value the FoglForma setter writes for codes 1, 3, 5 and 7, and
            // the value the Hetiora validation groups with those codes.
            m_Record.dolg_alk_tr = System.Convert.ToInt16(0);
            m_Record.egyszeru_jelleg = "";
            m_Record.dolg_alk_adoe = (decimal)(0);

            m_SzervNev = "";
            m_KilepNev = "";
            m_BerezNev = "";
            m_AlkminNev = "";
            m_BjogviszNev = "";
            m_FeorNev = "";
            m_Feor93Nev = "";
            m_SzakmakodNev = "";
            m_TeaorNev = "";
            m_SzakmakodNev25 = "";
            m_TeaorNev25 = "";

            m_AlkMegnev = "";
            m_HozottAlkMegnev = "";

            m_ElozoDolgalk = null;
            m_AlkFolytat = false;

            // alk_kapcs 0 means no link to an earlier employment; the AlkUjJogvisz setter writes
            // the same value when a link is removed.
            m_Record.alk_kapcs = 0;

            // Zero rather than null so the Boolean wrappers and the code-name searches start from
            // a defined value; ?? 0 in the getters would also read null as false.
            m_Record.nem_csoportos = System.Convert.ToInt16(0);
            m_Record.foglforma = System.Convert.ToInt16(0);
            m_Record.mszerztip = System.Convert.ToInt16(0);
            m_Record.reszvenyes = System.Convert.ToInt16(0);

            // An empty side-data object so the pass-through properties have something to read;
            // BeginEdit also reads its KorkedvAdat.
            m_dolgalkegyeb = new dolgalkegyebtipus();
        }

        /// <summary>
        /// Wraps an existing row by reference, so changes made through this object show in the
        /// caller's Dolgalk as well. It fills each cached name with one lookup per non-blank code,
        /// finds the earlier employment, asks for the time-frame flags of the current year,
        /// replaces null mszerztip, foglforma and reszvenyes with 0 and decodes the side data.
        /// </summary>
        public EditableDolgAlkRecord(berdataprovider DBClient, Dolgalk dolgalk)
        {
            dbclient = DBClient;
            m_Record = dolgalk;

            // The three integer codes are nullable and use a null test; the string codes use
            // IsNullOrWhiteSpace, so a code of only spaces also gives an empty name with no
            // lookup.
            m_SzervNev = m_Record.szerv_kod == null ? "" : dbclient.SzervNev((Int32)m_Record.szerv_kod);
            m_KilepNev = m_Record.kilep_kod == null ? "" : dbclient.KilepNev((Int32)m_Record.kilep_kod );
            m_BerezNev = m_Record.berez_kod == null ? "" : dbclient.BerezNev((Int32)m_Record.berez_kod );
            m_AlkminNev = String.IsNullOrWhiteSpace(m_Record.alkmin_kod) ? "" : dbclient.AlkminNev(m_Record.alkmin_kod);
            m_BjogviszNev = String.IsNullOrWhiteSpace(m_Record.bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.bjogvisz_kod);
            m_FeorNev = String.IsNullOrWhiteSpace(m_Record.feor08_kod) ? "" : dbclient.FeorNev(m_Record.feor08_kod);
            m_Feor93Nev = String.IsNullOrWhiteSpace(m_Record.feor_kod) ? "" : dbclient.Feor93Nev(m_Record.feor_kod);
            m_SzakmakodNev = String.IsNullOrWhiteSpace(m_Record.szakmakod08) ? "" : dbclient.SzakmaNev(m_Record.szakmakod08);
            m_TeaorNev = String.IsNullOrWhiteSpace(m_Record.teaor_kod) ? "" : dbclient.TeaorNev(m_Record.teaor_kod);
            m_SzakmakodNev25 = String.IsNullOrWhiteSpace(m_Record.szakmakod25) ? "" : dbclient.Szakma25Nev(m_Record.szakmakod25);
            m_TeaorNev25 = String.IsNullOrWhiteSpace(m_Record.teaor25_kod) ? "" : dbclient.Teaor25Nev(m_Record.teaor25_kod);

            m_AlkMegnev = String.IsNullOrWhiteSpace(m_Record.alk_azon) ? "" : dbclient.AlkmodNev(m_Record.alk_azon);

            // DolgAlkElozo gets the row's own id and its alk_kapcs link; a non-null result both
            // stores the earlier row and marks this employment as continuing.
            m_ElozoDolgalk = dbclient.DolgAlkElozo(m_Record.dolg_alk_id, m_Record.alk_kapcs);
            m_AlkFolytat = m_ElozoDolgalk != null;

            m_HozottAlkMegnev = String.IsNullOrWhiteSpace(m_Record.hozott_alk_azon) ? "" : dbclient.AlkmodNev(m_Record.hozott_alk_azon);

            // prgvar.Aktidoszak_id is used as a year to build a whole-year window: for 2023 the
            // call covers 2023-01-01 to 2023-12-31. Both flags go in by ref holding their field
            // defaults and keep whatever values the client leaves in them.
            dbclient.IdokeretIdoszakban(m_Record.dolg_alk_id, new System.DateTime(prgvar.Aktidoszak_id, 1, 1), new System.DateTime(prgvar.Aktidoszak_id, 12, 31), ref m_VanIdokeretEvben, ref m_VanNemIdokeretEvben);

            // These nulls become 0 in the wrapped record itself, so the caller's object changes
            // too, and the Reszvenyes getter and the code-name searches see 0.
            if (m_Record.mszerztip == null)
            {
                m_Record.mszerztip = System.Convert.ToInt16(0);
            }
            if (m_Record.foglforma == null)
            {
                m_Record.foglforma = System.Convert.ToInt16(0);
            }
            if (m_Record.reszvenyes == null)
            {
                m_Record.reszvenyes = System.Convert.ToInt16(0);
            }

            // Decodes the side data from the row's text field; the result is the object BeginEdit
            // later copies.
            m_dolgalkegyeb = dbclient.DolgalkEgyedAdatXmlbol(m_Record.dolg_alk_egyeb);
        }

        /// <summary>
        /// Returns the live side-data object, not a copy. After CancelEdit a different instance is
        /// current, so a reference taken earlier points to the edited values, not the restored
        /// ones.
        /// </summary>
        public dolgalkegyebtipus DolgAlkEgyeb
        {
            get
            {
                return m_dolgalkegyeb;
            }
        }

        /// <summary>
        /// Pass-through to the side data. Like every side-data setter here, an equal value returns
        /// before any notification, so setting the same date twice raises nothing.
        /// </summary>
        public DateTime? SikeresVizsga
        {
            get
            {
                return m_dolgalkegyeb.SikeresVizsga;
            }
            set
            {
                if (m_dolgalkegyeb.SikeresVizsga == value) return;
                m_dolgalkegyeb.SikeresVizsga = value;
                FirePropertyChanged("SikeresVizsga");
            }
        }

        /// <summary>
        /// The AlkminKod setter sets this to 0 whenever alkmin_kod becomes anything other than
        /// "120"; it pairs with SzakkepzesiMunkaszerzodesTipusBeker, which needs that alkmin_kod
        /// and alk_azon "X".
        /// </summary>
        public Int16? SzakkepzesiMunkaszerzodesTipus
        {
            get
            {
                return m_dolgalkegyeb.SzakkepzesiMunkaszerzodesTipus;
            }
            set
            {
                if (m_dolgalkegyeb.SzakkepzesiMunkaszerzodesTipus == value) return;
                m_dolgalkegyeb.SzakkepzesiMunkaszerzodesTipus = value;
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipus");
            }
        }



        /// <summary>
        /// Non-nullable, unlike the other side-data values, and copied from the earlier employment
        /// for every mode in the ElozoDolgAlkId setter; Benzinkut tells whether it applies.
        /// </summary>
        public Int16 KedvezmenyesBenzinkutas
        {
            get
            {
                return m_dolgalkegyeb.KedvezmenyesBenzinkutas;
            }
            set
            {
                if (m_dolgalkegyeb.KedvezmenyesBenzinkutas == value) return;
                m_dolgalkegyeb.KedvezmenyesBenzinkutas = value;
                FirePropertyChanged("KedvezmenyesBenzinkutas");
            }
        }


        /// <summary>
        /// Static, so every instance returns the same prgvar collection; changes to that collection
        /// show in all bound views at once.
        /// </summary>
        public static ObservableCollection<KodTablaClass> EkhoErtekhatarok
        {
            get
            {
                return prgvar.EkhoErtekhatarok;
            }
        }


        /// <summary>
        /// True for alk_azon "D", "P", "V" or "G"; null or any other string gives false. The
        /// ElozoDolgAlkId setter copies FotevekenysegKozepfoku only for this same set, and the
        /// AlkAzon and AlkMegnev setters re-raise this flag.
        /// </summary>
        public Boolean FotevBeker
        {
            get
            {
                if (m_Record.alk_azon == "D") return true;
                if (m_Record.alk_azon == "P") return true;
                if (m_Record.alk_azon == "V") return true;
                if (m_Record.alk_azon == "G") return true;
                return false;
            }
        }


        /// <summary>
        /// The same set as FotevBeker without "G"; it guards BevallastEgyeniVallalkozokentAdjabe
        /// the same way.
        /// </summary>
        public Boolean BevallEgyeni
        {
            get
            {
                if (m_Record.alk_azon == "D") return true;
                if (m_Record.alk_azon == "P") return true;
                if (m_Record.alk_azon == "V") return true;
                return false;
            }
        }


        /// <summary>
        /// The codes compared are the strings "1", "2" and "4", not numbers; this set guards
        /// EkhoAlaEsoBevetelErtekHatara.
        /// </summary>
        public Boolean EkhoBeker
        {
            get
            {
                if (m_Record.alk_azon == "1") return true;
                if (m_Record.alk_azon == "2") return true;
                if (m_Record.alk_azon == "4") return true;
                return false;
            }
        }

        /// <summary>
        /// Both conditions must hold; the AlkAzon, AlkMegnev, AlkminKod and AlkminNev setters each
        /// raise this flag because any of them can change the result.
        /// </summary>
        public Boolean SzakkepzesiMunkaszerzodesTipusBeker
        {
            get
            {
                if (m_Record.alk_azon == "X" && m_Record.alkmin_kod == "120") return true;
                return false;
            }
        }

        /// <summary>
        /// Pass-through to the side data; copied from the earlier employment only when the new mode
        /// is in the FotevBeker set.
        /// </summary>
        public Int16? FotevekenysegKozepfoku
        {
            get
            {
                return m_dolgalkegyeb.FotevekenysegKozepfoku;
            }
            set
            {
                if (m_dolgalkegyeb.FotevekenysegKozepfoku == value) return;
                m_dolgalkegyeb.FotevekenysegKozepfoku = value;
                FirePropertyChanged("FotevekenysegKozepfoku");
            }
        }

        /// <summary>
        /// Pass-through to the side data; copied from the earlier employment only for modes in the
        /// BevallEgyeni set.
        /// </summary>
        public Int16? BevallastEgyeniVallalkozokentAdjabe
        {
            get
            {
                return m_dolgalkegyeb.BevallastEgyeniVallalkozokentAdjabe;
            }
            set
            {
                if (m_dolgalkegyeb.BevallastEgyeniVallalkozokentAdjabe == value) return;
                m_dolgalkegyeb.BevallastEgyeniVallalkozokentAdjabe = value;
                FirePropertyChanged("BevallastEgyeniVallalkozokentAdjabe");
            }
        }

        /// <summary>
        /// Pass-through to the side data; its choices come from EkhoErtekhatarok and it is copied
        /// only for modes in the EkhoBeker set.
        /// </summary>
        public Int16? EkhoAlaEsoBevetelErtekHatara
        {
            get
            {
                return m_dolgalkegyeb.EkhoAlaEsoBevetelErtekHatara;
            }
            set
            {
                if (m_dolgalkegyeb.EkhoAlaEsoBevetelErtekHatara == value) return;
                m_dolgalkegyeb.EkhoAlaEsoBevetelErtekHatara = value;
                FirePropertyChanged("EkhoAlaEsoBevetelErtekHatara");
            }
        }


        /// <summary>
        /// Pass-through to the side data; copied from the earlier employment only when the new mode
        /// is "Z", the value KellEfoglJelleg tests.
        /// </summary>
        public Int16? EfoglKulfBizt
        {
            get
            {
                return m_dolgalkegyeb.EfoglKulfBizt;
            }
            set
            {
                if (m_dolgalkegyeb.EfoglKulfBizt == value) return;
                m_dolgalkegyeb.EfoglKulfBizt = value;
                FirePropertyChanged("EfoglKulfBizt");
            }
        }




        /// <summary>
        /// True while this employment continues an earlier one; AlkUjJogvisz always reads as its
        /// opposite.
        /// </summary>
        public Boolean AlkFolytat
        {
            get
            {
                return m_AlkFolytat;
            }
            // The assigned value is not read: while not continuing, any assignment switches
            // continuation on; while continuing, it does nothing. Switching off goes through the
            // AlkUjJogvisz setter. m_ElozoDolgalk is left as it is, so ElozoAlkInfo stays empty
            // until ElozoDolgAlkId picks a row.
            set
            {
                if (m_AlkFolytat) return;
                m_AlkFolytat = true;
                FirePropertyChanged("AlkFolytat");
                FirePropertyChanged("AlkUjJogvisz");
                FirePropertyChanged("ElozoAlkInfo");
            }
        }

        /// <summary>
        /// Id of the earlier employment, or 0 when none is linked.
        /// </summary>
        public int ElozoDolgAlkId
        {
            get
            {
                if (m_ElozoDolgalk == null) return 0;
                return m_ElozoDolgalk.dolg_alk_id;
            }
            // Choosing the id already linked returns at once. Otherwise the row is fetched by id;
            // if nothing comes back, m_ElozoDolgalk becomes null, the getter then reads 0 and
            // nothing is copied.
            set
            {
                if (m_ElozoDolgalk != null)
                {
                    if (m_ElozoDolgalk.dolg_alk_id == value) return;
                }

                m_ElozoDolgalk = dbclient.GetDolgAlk(value);

                // A found row always hands over its alk_kapcs. The field is written directly, so
                // no AlkKapcs notification is raised here.
                if (m_ElozoDolgalk != null)
                {
                    m_Record.alk_kapcs = m_ElozoDolgalk.alk_kapcs;

                    // Details are copied only for a new employment, through the public setters so
                    // each cached name is refreshed and its notifications raised. AlkAzon is set
                    // first because the mode tests below read the copied mode.
                    if (m_UjDolgAlk)
                    {
                        this.AlkAzon = m_ElozoDolgalk.alk_azon;
                        // The entry date is the day after the earlier exit: exit 2023-06-30 gives
                        // entry 2023-07-01, and exit 2023-12-31 rolls into 2024-01-01. The earlier
                        // row needs an exit date here, since Value on an empty DateTime? throws
                        // InvalidOperationException.
                        this.DolgAlkBelep = m_ElozoDolgalk.dolg_alk_kilep.Value.AddDays(1);
                        this.SzervKod = m_ElozoDolgalk.szerv_kod;

                        Muszakszam = m_ElozoDolgalk.dolg_alk_musz;
                        Hetiora = m_ElozoDolgalk.dolg_alk_ora;
                        BerezKod = m_ElozoDolgalk.berez_kod;
                        Munkakor = m_ElozoDolgalk.dolg_alk_munk;

                        HokoziAdoe = m_ElozoDolgalk.dolg_alk_adoe;
                        AlkminKod = m_ElozoDolgalk.alkmin_kod;
                        BjogviszKod = m_ElozoDolgalk.bjogvisz_kod;
                        TeljesResz = m_ElozoDolgalk.dolg_alk_tr;
                        HatarDatum = m_ElozoDolgalk.hatar_datum;
                        EgyszeruJelleg = m_ElozoDolgalk.egyszeru_jelleg;
                        FeorKod = m_ElozoDolgalk.feor08_kod;
                        Feor93Kod = m_ElozoDolgalk.feor_kod;
                        SzakmaKod = m_ElozoDolgalk.szakmakod08;
                        TeaorKod = m_ElozoDolgalk.teaor_kod;

                        // The stored shorts become Booleans with null counted as 0, so only a
                        // stored 1 is copied as true.
                        Minimalberes = (m_ElozoDolgalk.dolg_alk_minber ?? 0) == 1;
                        Vallalkozo = (m_ElozoDolgalk.dolg_alk_vall ?? 0) == 1;
                        VallTevKezd = m_ElozoDolgalk.dolg_alk_tevkezd;
                        VallTevVeg = m_ElozoDolgalk.dolg_alk_tevveg;
                        // The FoglForma setter also rewrites dolg_alk_tr, overriding the
                        // TeljesResz copied above. The exception is an unchanged code: a blank
                        // record holds 0, so copying foglforma 0 returns early and the copied
                        // TeljesResz stands.
                        FoglForma = m_ElozoDolgalk.foglforma;
                        MunkszerzTipus = m_ElozoDolgalk.mszerztip;
                        NemCsoportos = (m_ElozoDolgalk.nem_csoportos ?? 0) == 1;
                        Reszvenyes = (m_ElozoDolgalk.reszvenyes ?? 0) == 1;
                        SzakmaKod25 = m_ElozoDolgalk.szakmakod25;
                        TeaorKod25 = m_ElozoDolgalk.teaor25_kod;

                        // The earlier side data is decoded into a separate object, and only the
                        // fields whose group matches the new mode are copied; the tests mirror
                        // FotevBeker, BevallEgyeni, EkhoBeker and KellEfoglJelleg.
                        dolgalkegyebtipus de = dbclient.DolgalkEgyedAdatXmlbol(m_ElozoDolgalk.dolg_alk_egyeb);

                        if (this.AlkAzon == "D" || this.AlkAzon == "P" || this.AlkAzon == "V" || this.AlkAzon == "G")
                        {
                            this.FotevekenysegKozepfoku = de.FotevekenysegKozepfoku;
                        }
                        if (this.AlkAzon == "D" || this.AlkAzon == "P" || this.AlkAzon == "V")
                        {
                            this.BevallastEgyeniVallalkozokentAdjabe = de.BevallastEgyeniVallalkozokentAdjabe;
                        }
                        if (this.AlkAzon == "1" || this.AlkAzon == "2" || this.AlkAzon == "4")
                        {
                            this.EkhoAlaEsoBevetelErtekHatara = de.EkhoAlaEsoBevetelErtekHatara;
                        }
                        this.KedvezmenyesBenzinkutas = de.KedvezmenyesBenzinkutas;
                        if (this.AlkAzon == "Z")
                        {
                            this.EfoglKulfBizt = de.EfoglKulfBizt;
                        }

                    }
                }

                // Raised whether or not a row was found, so bound views refresh even when the id
                // matched nothing.
                FirePropertyChanged("ElozoDolgAlkId");
                FirePropertyChanged("ElozoAlkInfo");
            }
        }

        /// <summary>
        /// Opposite of AlkFolytat. Its setter is the only way to switch continuation off.
        /// </summary>
        public Boolean AlkUjJogvisz
        {
            get
            {
                return !m_AlkFolytat;
            }
            // Acts only while continuing. It drops the earlier row and resets AlkKapcs to 0
            // through its setter, which raises its own notification, then raises both views of the
            // flag and ElozoAlkInfo.
            set
            {
                if (!m_AlkFolytat) return;
                m_AlkFolytat = false;
                m_ElozoDolgalk = null;
                this.AlkKapcs = 0;
                FirePropertyChanged("AlkFolytat");
                FirePropertyChanged("AlkUjJogvisz");
                FirePropertyChanged("ElozoAlkInfo");
            }
        }

        /// <summary>
        /// True only while editing and while feor08_kod is blank, so outside edit mode it is false
        /// whatever the code holds. The other ...NevBeker flags follow the same rule for their own
        /// codes, and the InEditMode setter raises each of them.
        /// </summary>
        public Boolean FeorNevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.feor08_kod) && m_InEditMode);
            }
        }
        public Boolean Feor93NevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.feor_kod) && m_InEditMode);
            }
        }
        /// <summary>
        /// Compares the entry date with 2016-01-01: 2015-12-31 gives true, 2016-01-01 gives false,
        /// and a null entry compares false. The DolgAlkBelep setter re-raises it.
        /// </summary>
        public Boolean KellFeor93
        {
            get
            {
                return m_Record.dolg_alk_belep < new System.DateTime(2016,1,1);
            }
        }

        /// <summary>
        /// True only for alk_azon "Z"; the same code guards copying EfoglKulfBizt.
        /// </summary>
        public Boolean KellEfoglJelleg
        {
            get
            {
                return m_Record.alk_azon == "Z"; 
            }
        }


        /// <summary>
        /// True only for alk_azon "X", one of the two conditions in
        /// SzakkepzesiMunkaszerzodesTipusBeker.
        /// </summary>
        public Boolean KellVizsgaDatum
        {
            get
            {
                return m_Record.alk_azon == "X";
            }
        }


        /// <summary>
        /// The set here is "D", "V", "Y" and "P": it adds "Y" and leaves out "G" compared with
        /// FotevBeker.
        /// </summary>
        public Boolean KellVallakozoAttributum
        {
            get
            {
                if (m_Record.alk_azon == "D") return true;
                if (m_Record.alk_azon == "V") return true;
                if (m_Record.alk_azon == "Y") return true;
                if (m_Record.alk_azon == "P") return true;
                return false;
            }
        }


        /// <summary>
        /// True only for alk_azon "P", which is also in the FotevBeker, BevallEgyeni and
        /// KellVallakozoAttributum sets.
        /// </summary>
        public Boolean Atalanyadozo
        {
            get
            {
                return m_Record.alk_azon == "P";
            }
        }


        public Boolean SzakmaNevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.szakmakod08) && m_InEditMode);
            }
        }
        public Boolean SzakmaNev25Beker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.szakmakod25) && m_InEditMode);
            }
        }
        public Boolean TeaorNevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.teaor_kod) && m_InEditMode);
            }
        }
        public Boolean TeaorNev25Beker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.teaor25_kod) && m_InEditMode);
            }
        }
        public Boolean AlkminNevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.alkmin_kod) && m_InEditMode);
            }
        }
        public Boolean BjogviszNevBeker
        {
            get
            {
                return (String.IsNullOrWhiteSpace(m_Record.bjogvisz_kod) && m_InEditMode);
            }
        }
        /// <summary>
        /// True while continuing and not editing. The InEditMode setter raises it, and so does the
        /// AlkFolytat setter indirectly through AlkFolytat.
        /// </summary>
        public Boolean FolytAlkLathato
        {
            get
            {
                return (m_AlkFolytat && !m_InEditMode);
            }
        }

        /// <summary>
        /// Empty unless continuing with a loaded earlier row; otherwise the mode name, a space and
        /// both dates, for example "&lt;mode name&gt; 2023.01.01-2023.06.30". A missing date leaves
        /// its side of the hyphen empty; the dots in the format are literal.
        /// </summary>
        public String ElozoAlkInfo
        {
            get
            {
                if (!m_AlkFolytat) return "";
                if (m_ElozoDolgalk == null) return "";
                return dbclient.AlkmodNev(m_ElozoDolgalk.alk_azon) + " " + (m_ElozoDolgalk.dolg_alk_belep == null ? "" : m_ElozoDolgalk.dolg_alk_belep.Value.ToString("yyyy.MM.dd")) + "-" + (m_ElozoDolgalk.dolg_alk_kilep == null ? "" : m_ElozoDolgalk.dolg_alk_kilep.Value.ToString("yyyy.MM.dd"));
            }
        }

        /// <summary>
        /// Read-only results of the IdokeretIdoszakban call in the loading constructor; nothing
        /// else updates them.
        /// </summary>
        public Boolean VanIdokeretEvben
        {
            get
            {
                return m_VanIdokeretEvben;
            }
        }
        public Boolean VanNemIdokeretEvben
        {
            get
            {
                return m_VanNemIdokeretEvben;
            }
        }
        /// <summary>
        /// The object currently being edited; after CancelEdit this is the former m_Cache instance,
        /// not the one the constructor was given.
        /// </summary>
        public Dolgalk Record
        {
            get
            {
                return m_Record;
            }
        }
        /// <summary>
        /// Non-null only between BeginEdit and the following EndEdit or CancelEdit.
        /// </summary>
        public Dolgalk Cache
        {
            get
            {
                return m_Cache;
            }
        }
        /// <summary>
        /// Has no equality check, so every assignment raises its notifications. It does not take a
        /// snapshot; BeginEdit has to be called separately.
        /// </summary>
        public Boolean InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            // Raises FolytAlkLathato and every ...NevBeker flag, since all of them include
            // m_InEditMode in their result.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("FolytAlkLathato");
                FirePropertyChanged("FolytComboLathato");
 
                FirePropertyChanged("FeorNevBeker");
                FirePropertyChanged("Feor93NevBeker");
                FirePropertyChanged("SzakmaNevBeker");
                FirePropertyChanged("TeaorNevBeker");
                FirePropertyChanged("AlkminNevBeker");
                FirePropertyChanged("BjogviszNevBeker");
                FirePropertyChanged("SzakmaNev25Beker");
                FirePropertyChanged("TeaorNev25Beker");
            }
        }

        /// <summary>
        /// Static lookup lists taken from prgvar; the ...Nev getters search these same collections
        /// to turn a stored code into its name.
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> EgyszerusitettFoglalkoztatasKodok
        {
            get
            {
                return prgvar.EgyszeruFoglJelleg;
            }
        }
        public static ObservableCollection<KodTablaClass> MunkaidoTeljesResz
        {
            get
            {
                return prgvar.MunkaidoTeljesResz;
            }
        }
        public static ObservableCollection<KodTablaClass> MunkaszerzodesTipusok
        {
            get
            {
                return prgvar.MunkaszerzodesTipusa;
            }
        }
        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormak
        {
            get
            {
                return prgvar.FoglalkoztatasFormaja;
            }
        }
        public static ObservableCollection<KodTablaClass> SzakkepzesiMunkaszerzodesTipusok
        {
            get
            {
                return prgvar.SzakkepzesiMunkaszerzodesTipusok;
            }
        }



        /// <summary>
        /// Both conditions must hold: the company flag equal to 1 and a current year of at least
        /// 2022. With the flag at 1 and year 2021 it is false.
        /// </summary>
        public Boolean Benzinkut
        {
            get
            {
                if (prgvar.CegAltPar.UzemanyagtoltoKedvezmeny == 1 && prgvar.Aktidoszak_id >= 2022) return true;
                return false;
            }
        }


        /// <summary>
        /// Decides whether the ElozoDolgAlkId setter copies the earlier row's details; set it
        /// before picking the earlier employment.
        /// </summary>
        public Boolean UjDolgAlk
        {
            get
            {
                return m_UjDolgAlk;
            }
            set
            {
                if (m_UjDolgAlk == value) return;
                m_UjDolgAlk = value;
                FirePropertyChanged("UjDolgAlk");
            }
        }


        /// <summary>
        /// 0 for a blank record, as int defaults; the HozottDatum validation skips its database
        /// check while this is 0.
        /// </summary>
        public Int32 DolgAlkId
        {
            get
            {
                return m_Record.dolg_alk_id;
            }
            set
            {
                if (m_Record.dolg_alk_id == value) return;
                m_Record.dolg_alk_id = value;
                FirePropertyChanged("DolgAlkId");
            }
        }
        /// <summary>
        /// Link shared by employments in one chain; the ElozoDolgAlkId setter copies it from the
        /// earlier row and AlkUjJogvisz resets it to 0.
        /// </summary>
        public Int32 AlkKapcs
        {
            get
            {
                return m_Record.alk_kapcs;
            }
            set
            {
                if (m_Record.alk_kapcs == value) return;
                m_Record.alk_kapcs = value;
                FirePropertyChanged("AlkKapcs");
            }
        }
        public Int32 DolgKod
        {
            get
            {
                return m_Record.dolg_kod;
            }
            set
            {
                if (m_Record.dolg_kod == value) return;
                m_Record.dolg_kod = value;
                FirePropertyChanged("DolgKod");
            }
        }
        /// <summary>
        /// Refreshes the cached mode name, with a blank code giving "", then raises the
        /// mode-derived flags and Hetiora, whose validation asks AlkmodKellHetiora about this mode.
        /// </summary>
        public String AlkAzon
        {
            get
            {
                return m_Record.alk_azon;
            }
            set
            {
                if (m_Record.alk_azon == value) return;
                m_Record.alk_azon = value;
                m_AlkMegnev = String.IsNullOrWhiteSpace(m_Record.alk_azon) ? "" : dbclient.AlkmodNev(m_Record.alk_azon);
                FirePropertyChanged("AlkAzon");
                FirePropertyChanged("AlkMegnev");
                FirePropertyChanged("ComboKivalasztAdat");
                FirePropertyChanged("Hetiora");
                FirePropertyChanged("KellEfoglJelleg");
                FirePropertyChanged("KellVallakozoAttributum");
                FirePropertyChanged("Atalanyadozo");
                FirePropertyChanged("KellVizsgaDatum");
                FirePropertyChanged("FotevBeker");
                FirePropertyChanged("BevallEgyeni");
                FirePropertyChanged("EkhoBeker");
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipusBeker");
            }
        }
        /// <summary>
        /// Reverse of AlkAzon: a non-blank name is looked up with AlkmodKod, while a blank name
        /// stores "" in alk_azon rather than null. It raises the same set of notifications as
        /// AlkAzon.
        /// </summary>
        public String AlkMegnev
        {
            get
            {
                return m_AlkMegnev;
            }
            set
            {
                if (m_AlkMegnev == value) return;
                m_AlkMegnev = value;
                m_Record.alk_azon = String.IsNullOrWhiteSpace(m_AlkMegnev) ? "" : dbclient.AlkmodKod(m_AlkMegnev);

                FirePropertyChanged("AlkAzon");
                FirePropertyChanged("AlkMegnev");
                FirePropertyChanged("ComboKivalasztAdat");
                FirePropertyChanged("Hetiora");
                FirePropertyChanged("KellEfoglJelleg");
                FirePropertyChanged("KellVallakozoAttributum");
                FirePropertyChanged("Atalanyadozo");
                FirePropertyChanged("KellVizsgaDatum");
                FirePropertyChanged("FotevBeker");
                FirePropertyChanged("BevallEgyeni");
                FirePropertyChanged("EkhoBeker");
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipusBeker");
            }
        }
        /// <summary>
        /// Also raises DolgAlkKilep, because each date's validation compares it with the other, and
        /// KellFeor93, which tests this date.
        /// </summary>
        public DateTime? DolgAlkBelep
        {
            get
            {
                return m_Record.dolg_alk_belep;
            }
            set
            {
                if (m_Record.dolg_alk_belep == value) return;
                m_Record.dolg_alk_belep = value;
                FirePropertyChanged("DolgAlkBelep");
                FirePropertyChanged("DolgAlkKilep");
                FirePropertyChanged("ComboKivalasztAdat");
                FirePropertyChanged("KellFeor93");
            }
        }

        /// <summary>
        /// Mode name, two spaces, then the dates as in ElozoAlkInfo, for example "&lt;mode name&gt;
        /// 2023.01.01-" when no exit date is set.
        /// </summary>
        public String ComboKivalasztAdat
        {
            get
            {
                return this.AlkMegnev + "  " + (DolgAlkBelep == null ? "" : DolgAlkBelep.Value.ToString("yyyy.MM.dd")) + "-" + (DolgAlkKilep == null ? "" : DolgAlkKilep.Value.ToString("yyyy.MM.dd"));
            }
        }
        public DateTime? HatarDatum
        {
            get
            {
                return m_Record.hatar_datum;
            }
            set
            {
                if (m_Record.hatar_datum == value) return;
                m_Record.hatar_datum = value;
                FirePropertyChanged("HatarDatum");
            }
        }
        /// <summary>
        /// Raises DolgAlkBelep as well so both date errors are re-evaluated after either date
        /// changes.
        /// </summary>
        public DateTime? DolgAlkKilep
        {
            get
            {
                return m_Record.dolg_alk_kilep;
            }
            set
            {
                if (m_Record.dolg_alk_kilep == value) return;
                m_Record.dolg_alk_kilep = value;
                FirePropertyChanged("DolgAlkKilep");
                FirePropertyChanged("ComboKivalasztAdat");
                FirePropertyChanged("DolgAlkBelep");
            }
        }
        /// <summary>
        /// A null code clears the cached name without a lookup; any other value is looked up with
        /// SzervNev.
        /// </summary>
        public Int32? SzervKod
        {
            get
            {
                return m_Record.szerv_kod;
            }
            set
            {
                if (m_Record.szerv_kod == value) return;
                m_Record.szerv_kod = value;
                m_SzervNev = m_Record.szerv_kod == null ? "" : dbclient.SzervNev((Int32)m_Record.szerv_kod);
                FirePropertyChanged("SzervKod");
                FirePropertyChanged("SzervNev");
            }
        }
        /// <summary>
        /// A blank name leaves szerv_kod unchanged; only a non-blank name is looked up with
        /// SzervKod. Both notifications are raised either way.
        /// </summary>
        public String SzervNev
        {
            get
            {
                return m_SzervNev;
            }
            set
            {
                if (m_SzervNev == value) return;
                m_SzervNev = value;
                if (!String.IsNullOrWhiteSpace(m_SzervNev)) m_Record.szerv_kod = dbclient.SzervKod(m_SzervNev);
                FirePropertyChanged("SzervKod");
                FirePropertyChanged("SzervNev");
            }
        }
        public Int32? KilepKod
        {
            get
            {
                return m_Record.kilep_kod;
            }
            set
            {
                if (m_Record.kilep_kod == value) return;
                m_Record.kilep_kod = value;
                m_KilepNev = m_Record.kilep_kod == null ? "" : dbclient.KilepNev((Int32)m_Record.kilep_kod);
                FirePropertyChanged("KilepKod");
                FirePropertyChanged("KilepNev");
            }
        }
        /// <summary>
        /// Unlike the other name setters, a blank name here clears kilep_kod to null.
        /// </summary>
        public String KilepNev
        {
            get
            {
                return m_KilepNev;
            }
            set
            {
                if (m_KilepNev == value) return;
                m_KilepNev = value;
                if (!String.IsNullOrWhiteSpace(m_KilepNev))
                    m_Record.kilep_kod = dbclient.KilepKod(m_KilepNev);
                else
                    m_Record.kilep_kod = null;
                FirePropertyChanged("KilepKod");
                FirePropertyChanged("KilepNev");
            }
        }
        public String Muszakszam
        {
            get
            {
                return m_Record.dolg_alk_musz;
            }
            set
            {
                if (m_Record.dolg_alk_musz == value) return;
                m_Record.dolg_alk_musz = value;
                FirePropertyChanged("Muszakszam");
            }
        }
        public String Munkakor
        {
            get
            {
                return m_Record.dolg_alk_munk;
            }
            set
            {
                if (m_Record.dolg_alk_munk == value) return;
                m_Record.dolg_alk_munk = value;
                FirePropertyChanged("Munkakor");
            }
        }
        /// <summary>
        /// Raises TeljesResz and FoglForma along with their names because the validation of both
        /// depends on the hours.
        /// </summary>
        public Int16? Hetiora
        {
            get
            {
                return m_Record.dolg_alk_ora;
            }
            set
            {
                if (m_Record.dolg_alk_ora == value) return;
                m_Record.dolg_alk_ora = value;
                FirePropertyChanged("Hetiora");
                FirePropertyChanged("TeljesResz");
                FirePropertyChanged("TeljesReszNev");
                FirePropertyChanged("FoglForma");
                FirePropertyChanged("FoglFormaNev");
                FirePropertyChanged("HetiOra");
            }
        }
        public Int32? BerezKod
        {
            get
            {
                return m_Record.berez_kod;
            }
            set
            {
                if (m_Record.berez_kod == value) return;
                m_Record.berez_kod = value;
                m_BerezNev = m_Record.berez_kod == null ? "" : dbclient.BerezNev((Int32)m_Record.berez_kod);
                FirePropertyChanged("BerezKod");
                FirePropertyChanged("BerezNev");
            }
        }
        /// <summary>
        /// As with SzervNev, a blank name leaves berez_kod unchanged; only a non-blank name is
        /// looked up.
        /// </summary>
        public String BerezNev
        {
            get
            {
                return m_BerezNev;
            }
            set
            {
                if (m_BerezNev == value) return;
                m_BerezNev = value;
                if (!String.IsNullOrWhiteSpace(m_BerezNev)) m_Record.berez_kod = dbclient.BerezKod(m_BerezNev);
                FirePropertyChanged("BerezKod");
                FirePropertyChanged("BerezNev");
            }
        }
        /// <summary>
        /// Any code other than "120", null included, resets SzakkepzesiMunkaszerzodesTipus to 0
        /// through its setter, which raises its own notification when the value changes.
        /// </summary>
        public String AlkminKod
        {
            get
            {
                return m_Record.alkmin_kod;
            }
            set
            {
                if (m_Record.alkmin_kod == value) return;
                m_Record.alkmin_kod = value;
                m_AlkminNev = String.IsNullOrWhiteSpace(m_Record.alkmin_kod) ? "" : dbclient.AlkminNev(m_Record.alkmin_kod);
                if (m_Record.alkmin_kod != "120")
                {
                    this.SzakkepzesiMunkaszerzodesTipus = 0; 
                }
                FirePropertyChanged("AlkminKod");
                FirePropertyChanged("AlkminNev");
                FirePropertyChanged("AlkminNevBeker");
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipusBeker");
            }
        }
        /// <summary>
        /// Writes alkmin_kod straight from the AlkminKod lookup, so the reset done by the AlkminKod
        /// setter does not run on this path.
        /// </summary>
        public String AlkminNev
        {
            get
            {
                return m_AlkminNev;
            }
            set
            {
                if (m_AlkminNev == value) return;
                m_AlkminNev = value;
                if (!String.IsNullOrWhiteSpace(m_AlkminNev)) m_Record.alkmin_kod = dbclient.AlkminKod(m_AlkminNev);
                FirePropertyChanged("AlkminKod");
                FirePropertyChanged("AlkminNev");
                FirePropertyChanged("SzakkepzesiMunkaszerzodesTipusBeker");
            }
        }
        public String BjogviszKod
        {
            get
            {
                return m_Record.bjogvisz_kod;
            }
            set
            {
                if (m_Record.bjogvisz_kod == value) return;
                m_Record.bjogvisz_kod = value;
                m_BjogviszNev = String.IsNullOrWhiteSpace(m_Record.bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.bjogvisz_kod);
                FirePropertyChanged("BjogviszKod");
                FirePropertyChanged("BjogviszNev");
                FirePropertyChanged("BjogviszNevBeker");
            }
        }
        /// <summary>
        /// A blank name leaves bjogvisz_kod unchanged; a non-blank one is looked up with
        /// BjogviszKod.
        /// </summary>
        public String BjogviszNev
        {
            get
            {
                return m_BjogviszNev;
            }
            set
            {
                if (m_BjogviszNev == value) return;
                m_BjogviszNev = value;
                if (!String.IsNullOrWhiteSpace(m_BjogviszNev)) m_Record.bjogvisz_kod = dbclient.BjogviszKod(m_BjogviszNev);
                FirePropertyChanged("BjogviszKod");
                FirePropertyChanged("BjogviszNev");
            }
        }
        /// <summary>
        /// Reads the stored short as a Boolean with null counted as 0; only 1 reads as true.
        /// </summary>
        public Boolean Minimalberes
        {
            get
            {
                int dolgMinber = m_Record.dolg_alk_minber ?? 0;
                return dolgMinber == 1;
            }
            // Setting true stores 1 unless 1 is already there; setting false stores 0 unless the
            // value already reads as 0. A stored 2 reads false, and setting false then writes 0
            // and notifies.
            set
            {
                int dolgMinber;
                if (value)
                {
                    dolgMinber = m_Record.dolg_alk_minber ?? 0;
                    if (dolgMinber == 1) return;
                    m_Record.dolg_alk_minber = System.Convert.ToInt16(1);
                    FirePropertyChanged("Minimalberes");
                    return;
                }
                dolgMinber = m_Record.dolg_alk_minber ?? 0;
                if (dolgMinber == 0) return;
                m_Record.dolg_alk_minber = System.Convert.ToInt16(0);
                FirePropertyChanged("Minimalberes");
            }
        }
        /// <summary>
        /// Raises EgyszeruJellegNev so the displayed name follows the code.
        /// </summary>
        public String EgyszeruJelleg
        {
            get
            {
                return m_Record.egyszeru_jelleg;
            }
            set
            {
                if (m_Record.egyszeru_jelleg == value) return;
                m_Record.egyszeru_jelleg = value;
                FirePropertyChanged("EgyszeruJelleg");
                FirePropertyChanged("EgyszeruJellegNev");
            }
        }
        /// <summary>
        /// Linear search of the prgvar list; the first entry whose Kod equals the stored code gives
        /// the name, and no match gives "".
        /// </summary>
        public String EgyszeruJellegNev
        {
            get
            {
                String marre = "";
                foreach (KodTablaStringClass i in prgvar.EgyszeruFoglJelleg)
                {
                    if (i.Kod == m_Record.egyszeru_jelleg)
                    {
                        marre = i.Nev;
                        break;
                    }
                }
                return marre;
            }
        }

        /// <summary>
        /// Besides storing the code, it derives dolg_alk_tr: 1, 3, 5 or 7 give 0, and every other
        /// value, null included, gives 1. For example 2 gives 1 and 7 gives 0. The derived value is
        /// written to the field, so the TeljesResz setter's notifications are replaced by the two
        /// raised below.
        /// </summary>
        public Int16? FoglForma
        {
            get
            {
                return m_Record.foglforma;
            }
            set
            {
                if (m_Record.foglforma == value) return;
                m_Record.foglforma = value;
                FirePropertyChanged("FoglForma");
                FirePropertyChanged("FoglFormaNev");

                if (m_Record.foglforma == 1 || m_Record.foglforma == 3 || m_Record.foglforma == 5 || m_Record.foglforma == 7)
                {
                    this.m_Record.dolg_alk_tr = 0;
                }
                else
                {
                    this.m_Record.dolg_alk_tr = 1;
                }
                FirePropertyChanged("TeljesResz");
                FirePropertyChanged("Hetiora");
            }
        }
        /// <summary>
        /// Same first-match search as EgyszeruJellegNev over FoglalkoztatasFormaja; no match gives
        /// "".
        /// </summary>
        public String FoglFormaNev
        {
            get
            {
                String marre = "";
                foreach (KodTablaClass i in prgvar.FoglalkoztatasFormaja)
                {
                    if (i.Kod == m_Record.foglforma)
                    {
                        marre = i.Nev;
                        break;
                    }
                }
                return marre;
            }
        }
        /// <summary>
        /// Nullable code; the loading constructor replaces null with 0.
        /// </summary>
        public Int16? MunkszerzTipus
        {
            get
            {
                return m_Record.mszerztip;
            }
            set
            {
                if (m_Record.mszerztip == value) return;
                m_Record.mszerztip = value;
                FirePropertyChanged("MunkszerzTipus");
                FirePropertyChanged("MunkszerzTipusNev");
            }
        }
        /// <summary>
        /// First-match search over MunkaszerzodesTipusa, "" when nothing matches.
        /// </summary>
        public String MunkszerzTipusNev
        {
            get
            {
                String marre = "";
                foreach (KodTablaClass i in prgvar.MunkaszerzodesTipusa)
                {
                    if (i.Kod == m_Record.mszerztip)
                    {
                        marre = i.Nev;
                        break;
                    }
                }
                return marre;
            }
        }

        /// <summary>
        /// Changing this does not touch FoglForma; it only raises FoglForma so the pairing check in
        /// validation runs again.
        /// </summary>
        public Int16? TeljesResz
        {
            get
            {
                return m_Record.dolg_alk_tr;
            }
            set
            {
                if (m_Record.dolg_alk_tr == value) return;
                m_Record.dolg_alk_tr = value;
                FirePropertyChanged("TeljesResz");
                FirePropertyChanged("TeljesReszNev");
                FirePropertyChanged("FoglForma");
                FirePropertyChanged("FoglFormaNev");
                FirePropertyChanged("HetiOra");
            }
        }
        /// <summary>
        /// Searches through the static MunkaidoTeljesResz property, which returns the same prgvar
        /// list the view binds to.
        /// </summary>
        public String TeljesReszNev
        {
            get
            {
                String marre = "";
                foreach (KodTablaClass i in MunkaidoTeljesResz)
                {
                    if (i.Kod == m_Record.dolg_alk_tr)
                    {
                        marre = i.Nev;
                        break;
                    }
                }
                return marre;
            }
        }
        /// <summary>
        /// Refreshes FeorNev and raises FeorNevBeker, which depends on whether this code is blank.
        /// </summary>
        public String FeorKod
        {
            get
            {
                return m_Record.feor08_kod;
            }
            set
            {
                if (m_Record.feor08_kod == value) return;
                m_Record.feor08_kod = value;
                m_FeorNev = String.IsNullOrWhiteSpace(m_Record.feor08_kod) ? "" : dbclient.FeorNev(m_Record.feor08_kod);
                FirePropertyChanged("FeorKod");
                FirePropertyChanged("FeorNev");
                FirePropertyChanged("FeorNevBeker");
            }
        }
        /// <summary>
        /// A blank name leaves feor08_kod unchanged; a non-blank one is looked up with FeorKod.
        /// </summary>
        public String FeorNev
        {
            get
            {
                return m_FeorNev;
            }
            set
            {
                if (m_FeorNev == value) return;
                m_FeorNev = value;
                if (!String.IsNullOrWhiteSpace(m_FeorNev)) m_Record.feor08_kod = dbclient.FeorKod(m_FeorNev);
                FirePropertyChanged("FeorKod");
                FirePropertyChanged("FeorNev");
            }
        }
        /// <summary>
        /// Same pattern as FeorKod for feor_kod; KellFeor93 tells when this code is needed.
        /// </summary>
        public String Feor93Kod
        {
            get
            {
                return m_Record.feor_kod;
            }
            set
            {
                if (m_Record.feor_kod == value) return;
                m_Record.feor_kod = value;
                m_Feor93Nev = String.IsNullOrWhiteSpace(m_Record.feor_kod) ? "" : dbclient.Feor93Nev(m_Record.feor_kod);
                FirePropertyChanged("Feor93Kod");
                FirePropertyChanged("Feor93Nev");
                FirePropertyChanged("Feor93NevBeker");
            }
        }
        public String Feor93Nev
        {
            get
            {
                return m_Feor93Nev;
            }
            set
            {
                if (m_Feor93Nev == value) return;
                m_Feor93Nev = value;
                if (!String.IsNullOrWhiteSpace(m_Feor93Nev)) m_Record.feor_kod = dbclient.Feor93Kod(m_Feor93Nev);
                FirePropertyChanged("Feor93Kod");
                FirePropertyChanged("Feor93Nev");
            }
        }
        /// <summary>
        /// Refreshes SzakmaNev through SzakmaNev and raises SzakmaNevBeker.
        /// </summary>
        public String SzakmaKod
        {
            get
            {
                return m_Record.szakmakod08;
            }
            set
            {
                if (m_Record.szakmakod08 == value) return;
                m_Record.szakmakod08 = value;
                m_SzakmakodNev = String.IsNullOrWhiteSpace(m_Record.szakmakod08) ? "" : dbclient.SzakmaNev(m_Record.szakmakod08);
                FirePropertyChanged("SzakmaKod");
                FirePropertyChanged("SzakmaNev");
                FirePropertyChanged("SzakmaNevBeker");
            }
        }
        /// <summary>
        /// A blank name leaves szakmakod08 unchanged.
        /// </summary>
        public String SzakmaNev
        {
            get
            {
                return m_SzakmakodNev;
            }
            set
            {
                if (m_SzakmakodNev == value) return;
                m_SzakmakodNev = value;
                if (!String.IsNullOrWhiteSpace(m_SzakmakodNev)) m_Record.szakmakod08 = dbclient.SzakmaKod(m_SzakmakodNev);
                FirePropertyChanged("SzakmaKod");
                FirePropertyChanged("SzakmaNev");
            }
        }
        /// <summary>
        /// Same pattern for szakmakod25, using the Szakma25Nev lookup.
        /// </summary>
        public String SzakmaKod25
        {
            get
            {
                return m_Record.szakmakod25;
            }
            set
            {
                if (m_Record.szakmakod25 == value) return;
                m_Record.szakmakod25 = value;
                m_SzakmakodNev25 = String.IsNullOrWhiteSpace(m_Record.szakmakod25) ? "" : dbclient.Szakma25Nev(m_Record.szakmakod25);
                FirePropertyChanged("SzakmaKod25");
                FirePropertyChanged("SzakmaNev25");
                FirePropertyChanged("SzakmaNev25Beker");
            }
        }
        public String SzakmaNev25
        {
            get
            {
                return m_SzakmakodNev25;
            }
            set
            {
                if (m_SzakmakodNev25 == value) return;
                m_SzakmakodNev25 = value;
                if (!String.IsNullOrWhiteSpace(m_SzakmakodNev25)) m_Record.szakmakod25 = dbclient.SzakmaKod25(m_SzakmakodNev25);
                FirePropertyChanged("SzakmaKod25");
                FirePropertyChanged("SzakmaNev25");
            }
        }
        /// <summary>
        /// Same pattern for teaor_kod, raising TeaorNevBeker.
        /// </summary>
        public String TeaorKod
        {
            get
            {
                return m_Record.teaor_kod;
            }
            set
            {
                if (m_Record.teaor_kod == value) return;
                m_Record.teaor_kod = value;
                m_TeaorNev = String.IsNullOrWhiteSpace(m_Record.teaor_kod) ? "" : dbclient.TeaorNev(m_Record.teaor_kod);
                FirePropertyChanged("TeaorKod");
                FirePropertyChanged("TeaorNev");
                FirePropertyChanged("TeaorNevBeker");
            }
        }
        public String TeaorNev
        {
            get
            {
                return m_TeaorNev;
            }
            set
            {
                if (m_TeaorNev == value) return;
                m_TeaorNev = value;
                if (!String.IsNullOrWhiteSpace(m_TeaorNev)) m_Record.teaor_kod = dbclient.TeaorKod(m_TeaorNev);
                FirePropertyChanged("TeaorKod");
                FirePropertyChanged("TeaorNev");
            }
        }
        /// <summary>
        /// Same pattern for teaor25_kod, using the Teaor25Nev lookup.
        /// </summary>
        public String TeaorKod25
        {
            get
            {
                return m_Record.teaor25_kod;
            }
            set
            {
                if (m_Record.teaor25_kod == value) return;
                m_Record.teaor25_kod = value;
                m_TeaorNev25 = String.IsNullOrWhiteSpace(m_Record.teaor25_kod) ? "" : dbclient.Teaor25Nev(m_Record.teaor25_kod);
                FirePropertyChanged("TeaorKod25");
                FirePropertyChanged("TeaorNev25");
                FirePropertyChanged("TeaorNev25Beker");
            }
        }
        public String TeaorNev25
        {
            get
            {
                return m_TeaorNev25;
            }
            set
            {
                if (m_TeaorNev25 == value) return;
                m_TeaorNev25 = value;
                if (!String.IsNullOrWhiteSpace(m_TeaorNev25)) m_Record.teaor25_kod = dbclient.Teaor25Kod(m_TeaorNev25);
                FirePropertyChanged("TeaorKod25");
                FirePropertyChanged("TeaorNev25");
            }
        }
        /// <summary>
        /// A blank record starts this at 0; it is copied from the earlier employment when one is
        /// chosen for a new record.
        /// </summary>
        public Decimal? HokoziAdoe
        {
            get
            {
                return m_Record.dolg_alk_adoe;
            }
            set
            {
                if (m_Record.dolg_alk_adoe == value) return;
                m_Record.dolg_alk_adoe = value;
                FirePropertyChanged("HokoziAdoe");
            }
        }
        /// <summary>
        /// Same short-as-Boolean rule as Minimalberes, with null read as false.
        /// </summary>
        public Boolean Vallalkozo
        {
            get
            {
                int dolgVall = m_Record.dolg_alk_vall ?? 0;
                return dolgVall == 1;
            }
            set
            {
                int dolgVall;
                if (value)
                {
                    dolgVall = m_Record.dolg_alk_vall ?? 0;
                    if (dolgVall == 1) return;
                    m_Record.dolg_alk_vall = System.Convert.ToInt16(1);
                    FirePropertyChanged("Vallalkozo");
                    return;
                }
                // Switching off also clears both activity dates through their setters, which raise
                // their own notifications; switching on leaves the dates alone.
                dolgVall = m_Record.dolg_alk_vall ?? 0;
                if (dolgVall == 0) return;
                m_Record.dolg_alk_vall = System.Convert.ToInt16(0);
                FirePropertyChanged("Vallalkozo");
                VallTevKezd = null;
                VallTevVeg = null;
            }
        }
        /// <summary>
        /// Raises VallTevVeg too, because both dates share one validation case that compares them.
        /// </summary>
        public DateTime? VallTevKezd
        {
            get
            {
                return m_Record.dolg_alk_tevkezd;
            }
            set
            {
                if (m_Record.dolg_alk_tevkezd == value) return;
                m_Record.dolg_alk_tevkezd = value;
                FirePropertyChanged("VallTevKezd");
                FirePropertyChanged("VallTevVeg");
            }
        }
        public DateTime? VallTevVeg
        {
            get
            {
                return m_Record.dolg_alk_tevveg;
            }
            set
            {
                if (m_Record.dolg_alk_tevveg == value) return;
                m_Record.dolg_alk_tevveg = value;
                FirePropertyChanged("VallTevVeg");
                FirePropertyChanged("VallTevKezd");
            }
        }
        /// <summary>
        /// Same short-as-Boolean rule as Minimalberes.
        /// </summary>
        public Boolean NemCsoportos
        {
            get
            {
                int dolgNemCs = m_Record.nem_csoportos ?? 0;
                return dolgNemCs == 1;
            }
            set
            {
                int dolgNemCs;
                if (value)
                {
                    dolgNemCs = m_Record.nem_csoportos ?? 0;
                    if (dolgNemCs == 1) return;
                    m_Record.nem_csoportos = System.Convert.ToInt16(1);
                    FirePropertyChanged("NemCsoportos");
                    return;
                }
                dolgNemCs = m_Record.nem_csoportos ?? 0;
                if (dolgNemCs == 0) return;
                m_Record.nem_csoportos = System.Convert.ToInt16(0);
                FirePropertyChanged("NemCsoportos");
            }
        }
        /// <summary>
        /// Same short-as-Boolean rule; the loading constructor has already turned a null stored
        /// value into 0.
        /// </summary>
        public Boolean Reszvenyes
        {
            get
            {
                int dolgRes = m_Record.reszvenyes ?? 0;
                return dolgRes == 1;
            }
            set
            {
                int dolgRes;
                if (value)
                {
                    dolgRes = m_Record.reszvenyes ?? 0;
                    if (dolgRes == 1) return;
                    m_Record.reszvenyes = System.Convert.ToInt16(1);
                    FirePropertyChanged("Reszvenyes");
                    return;
                }
                dolgRes = m_Record.reszvenyes ?? 0;
                if (dolgRes == 0) return;
                m_Record.reszvenyes = System.Convert.ToInt16(0);
                FirePropertyChanged("Reszvenyes");
            }
        }
        /// <summary>
        /// Raises HozottAlkazon and HozottAlkMegnev because their validation depends on whether
        /// this date is set.
        /// </summary>
        public DateTime? HozottDatum
        {
            get
            {
                return m_Record.dolg_alk_hozdat;
            }
            set
            {
                if (m_Record.dolg_alk_hozdat == value) return;
                m_Record.dolg_alk_hozdat = value;
                FirePropertyChanged("HozottDatum");
                FirePropertyChanged("HozottAlkazon");
                FirePropertyChanged("HozottAlkMegnev");
            }
        }
        /// <summary>
        /// A blank code gives an empty cached name without a lookup; the date is raised again for
        /// the shared validation.
        /// </summary>
        public String HozottAlkazon
        {
            get
            {
                return m_Record.hozott_alk_azon;
            }
            set
            {
                if (m_Record.hozott_alk_azon == value) return;
                m_Record.hozott_alk_azon = value;
                m_HozottAlkMegnev = String.IsNullOrWhiteSpace(m_Record.hozott_alk_azon) ? "" : dbclient.AlkmodNev(m_Record.hozott_alk_azon);
                FirePropertyChanged("HozottAlkazon");
                FirePropertyChanged("HozottAlkMegnev");
                FirePropertyChanged("HozottDatum");
            }
        }
        /// <summary>
        /// A blank name stores "" in hozott_alk_azon; a non-blank one is looked up with AlkmodKod.
        /// </summary>
        public String HozottAlkMegnev
        {
            get
            {
                return m_HozottAlkMegnev;
            }
            set
            {
                if (m_HozottAlkMegnev == value) return;
                m_HozottAlkMegnev = value;
                m_Record.hozott_alk_azon = String.IsNullOrWhiteSpace(m_HozottAlkMegnev) ? "" : dbclient.AlkmodKod(m_HozottAlkMegnev);
                FirePropertyChanged("HozottAlkazon");
                FirePropertyChanged("HozottAlkMegnev");
                FirePropertyChanged("HozottDatum");
            }
        }

        /// <summary>
        /// True when alk_nem_szuntmeg equals 0.
        /// </summary>
        public Boolean NincsFolytatolagosDolgAlk
        {
            get
            {
                return m_Record.alk_nem_szuntmeg == 0;
            }
        }


        // cache, begin, end, cancel

        public override void BeginEdit()
        {
            // Copies the record field by field into a new object while edits keep going to
            // m_Record. A Dolgalk field left out of this list comes back at its default after
            // CancelEdit, so a field added to Dolgalk must also be added here.
            m_Cache = new Dolgalk
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                dolg_kod = m_Record.dolg_kod,
                dolg_alk_kezddat = m_Record.dolg_alk_kezddat,
                alk_azon = m_Record.alk_azon,
                daGuid = m_Record.daGuid,
                szerv_kod = m_Record.szerv_kod,
                dolg_alk_belep = m_Record.dolg_alk_belep,
                dolg_alk_kilep = m_Record.dolg_alk_kilep,
                kilep_kod = m_Record.kilep_kod,
                dolg_alk_musz = m_Record.dolg_alk_musz,
                dolg_alk_ora = m_Record.dolg_alk_ora,
                berez_kod = m_Record.berez_kod,
                dolg_alk_munk = m_Record.dolg_alk_munk,
                dolg_alk_megj = m_Record.dolg_alk_megj,
                hozott_alk_azon = m_Record.hozott_alk_azon,
                dolg_alk_adoe = m_Record.dolg_alk_adoe,
                netto_adokedv = m_Record.netto_adokedv,
                dolg_alk_vall = m_Record.dolg_alk_vall,
                alkmin_kod = m_Record.alkmin_kod,
                bjogvisz_kod = m_Record.bjogvisz_kod,
                dolg_alk_tevkezd = m_Record.dolg_alk_tevkezd,
                dolg_alk_tevveg = m_Record.dolg_alk_tevveg,
                dolg_alk_hozdat = m_Record.dolg_alk_hozdat,
                dolg_alk_tr = m_Record.dolg_alk_tr,
                hatar_datum = m_Record.hatar_datum,
                alk_sorszam = m_Record.alk_sorszam,
                egyszeru_jelleg = m_Record.egyszeru_jelleg,
                feor08_kod = m_Record.feor08_kod,
                szakmakod08 = m_Record.szakmakod08,
                teaor_kod = m_Record.teaor_kod,
                dolg_alk_tovabbi = m_Record.dolg_alk_tovabbi,
                alk_nem_szuntmeg = m_Record.alk_nem_szuntmeg,
                alk_kapcs = m_Record.alk_kapcs,
                dolg_alk_minber = m_Record.dolg_alk_minber,
                dolg_alk_egyeb = m_Record.dolg_alk_egyeb,
                feor_kod = m_Record.feor_kod,
                nem_csoportos = m_Record.nem_csoportos,

                foglforma = m_Record.foglforma,
                mszerztip = m_Record.mszerztip,
                reszvenyes = m_Record.reszvenyes,
                teaor25_kod = m_Record.teaor25_kod,
                szakmakod25 = m_Record.szakmakod25
            };

            // The nested KorkedvAdat is copied into a new object as well, so edits to it do not
            // reach the snapshot. The current side data must have a non-null KorkedvAdat when this
            // runs.
            m_dolgalkegyebCache = new dolgalkegyebtipus
            {
                SikeresVizsga = m_dolgalkegyeb.SikeresVizsga,
                Korkedv = m_dolgalkegyeb.Korkedv,

                KorkedvAdat = new korkedvezmenytipus
                {
                    KorkedvDatum = m_dolgalkegyeb.KorkedvAdat.KorkedvDatum,
                    KorkedvKod = m_dolgalkegyeb.KorkedvAdat.KorkedvKod,
                    KorkedvVege = m_dolgalkegyeb.KorkedvAdat.KorkedvVege,
                    MentesKezd = m_dolgalkegyeb.KorkedvAdat.MentesKezd,
                    MentesHataroz = m_dolgalkegyeb.KorkedvAdat.MentesHataroz,
                    MentesVHataroz = m_dolgalkegyeb.KorkedvAdat.MentesVHataroz,
                    MentesVissza = m_dolgalkegyeb.KorkedvAdat.MentesVissza
                },
                KedvezmenyesBenzinkutas = m_dolgalkegyeb.KedvezmenyesBenzinkutas,
                BevallastEgyeniVallalkozokentAdjabe = m_dolgalkegyeb.BevallastEgyeniVallalkozokentAdjabe,
                FotevekenysegKozepfoku = m_dolgalkegyeb.FotevekenysegKozepfoku,
                EkhoAlaEsoBevetelErtekHatara = m_dolgalkegyeb.EkhoAlaEsoBevetelErtekHatara,
                EfoglKulfBizt = m_dolgalkegyeb.EfoglKulfBizt,

                SzakkepzesiMunkaszerzodesTipus = m_dolgalkegyeb.SzakkepzesiMunkaszerzodesTipus
            };
        }

        /// <summary>
        /// Must follow BeginEdit, since it installs m_Cache as the record. The cached names and the
        /// earlier-employment link are not in the snapshot, so they are rebuilt from the restored
        /// codes; then every bound property is raised.
        /// </summary>
        public override void CancelEdit()
        {
            // Swaps references rather than copying values back, so the object edited so far stays
            // changed for anyone still holding it.
            m_Record = m_Cache;
            m_Cache = null;

            m_dolgalkegyeb = m_dolgalkegyebCache;
            m_dolgalkegyebCache = null;

            // The field is written directly, so no InEditMode notification is raised.
            m_InEditMode = false;

            // Same lookups as the loading constructor, now against the restored codes.
            m_SzervNev = m_Record.szerv_kod == null ? "" : dbclient.SzervNev((Int32)m_Record.szerv_kod);
            m_KilepNev = m_Record.kilep_kod == null ? "" : dbclient.KilepNev((Int32)m_Record.kilep_kod);
            m_BerezNev = m_Record.berez_kod == null ? "" : dbclient.BerezNev((Int32)m_Record.berez_kod);
            m_AlkminNev = String.IsNullOrWhiteSpace(m_Record.alkmin_kod) ? "" : dbclient.AlkminNev(m_Record.alkmin_kod);
            m_BjogviszNev = String.IsNullOrWhiteSpace(m_Record.bjogvisz_kod) ? "" : dbclient.BJogviszNev(m_Record.bjogvisz_kod);
            m_FeorNev = String.IsNullOrWhiteSpace(m_Record.feor08_kod) ? "" : dbclient.FeorNev(m_Record.feor08_kod);
            m_Feor93Nev = String.IsNullOrWhiteSpace(m_Record.feor_kod) ? "" : dbclient.Feor93Nev(m_Record.feor_kod);
            m_SzakmakodNev = String.IsNullOrWhiteSpace(m_Record.szakmakod08) ? "" : dbclient.SzakmaNev(m_Record.szakmakod08);
            m_TeaorNev = String.IsNullOrWhiteSpace(m_Record.teaor_kod) ? "" : dbclient.TeaorNev(m_Record.teaor_kod);
            m_SzakmakodNev25 = String.IsNullOrWhiteSpace(m_Record.szakmakod25) ? "" : dbclient.Szakma25Nev(m_Record.szakmakod25);
            m_TeaorNev25 = String.IsNullOrWhiteSpace(m_Record.teaor25_kod) ? "" : dbclient.Teaor25Nev(m_Record.teaor25_kod);

            m_AlkMegnev = String.IsNullOrWhiteSpace(m_Record.alk_azon) ? "" : dbclient.AlkmodNev(m_Record.alk_azon);
            m_HozottAlkMegnev = String.IsNullOrWhiteSpace(m_Record.hozott_alk_azon) ? "" : dbclient.AlkmodNev(m_Record.hozott_alk_azon);

            // The link is looked up again from the restored alk_kapcs, so an earlier employment
            // chosen during the edit is dropped unless the restored link still leads to it.
            m_ElozoDolgalk = dbclient.DolgAlkElozo(m_Record.dolg_alk_id, m_Record.alk_kapcs);
            m_AlkFolytat = m_ElozoDolgalk != null;

            FirePropertyChanged("DolgAlkId");
            FirePropertyChanged("AlkKapcs");
            FirePropertyChanged("AlkMegnev");
            FirePropertyChanged("DolgAlkBelep");
            FirePropertyChanged("AlkFolytat");
            FirePropertyChanged("AlkUjJogvisz");
            FirePropertyChanged("ElozoAlkInfo");

            FirePropertyChanged("DolgKod");
            FirePropertyChanged("AlkAzon");
            FirePropertyChanged("HatarDatum");
            FirePropertyChanged("DolgAlkKilep");
            FirePropertyChanged("SzervKod");
            FirePropertyChanged("SzervNev");
            FirePropertyChanged("KilepKod");
            FirePropertyChanged("KilepNev");
            FirePropertyChanged("Muszakszam");
            FirePropertyChanged("Munkakor");
            FirePropertyChanged("Hetiora");
            FirePropertyChanged("BerezKod");
            FirePropertyChanged("BerezNev");
            FirePropertyChanged("AlkminKod");
            FirePropertyChanged("AlkminNev");
            FirePropertyChanged("BjogviszKod");
            FirePropertyChanged("BjogviszNev");
            FirePropertyChanged("Minimalberes");
            FirePropertyChanged("EgyszeruJelleg");
            FirePropertyChanged("EgyszeruJellegNev");
            FirePropertyChanged("TeljesResz");
            FirePropertyChanged("TeljesReszNev");
            FirePropertyChanged("FeorKod");
            FirePropertyChanged("FeorNev");
            FirePropertyChanged("Feor93Kod");
            FirePropertyChanged("Feor93Nev");
            FirePropertyChanged("SzakmaKod");
            FirePropertyChanged("SzakmaNev");
            FirePropertyChanged("TeaorKod");
            FirePropertyChanged("TeaorNev");
            FirePropertyChanged("SzakmaKod25");
            FirePropertyChanged("SzakmaNev25");
            FirePropertyChanged("TeaorKod25");
            FirePropertyChanged("TeaorNev25");
            FirePropertyChanged("HokoziAdoe");
            FirePropertyChanged("Vallalkozo");
            FirePropertyChanged("VallTevKezd");
            FirePropertyChanged("VallTevVeg");
            FirePropertyChanged("HozottDatum");
            FirePropertyChanged("HozottAlkazon");
            FirePropertyChanged("HozottAlkMegnev");

            FirePropertyChanged("KellFeor93");

            FirePropertyChanged("FoglForma");
            FirePropertyChanged("FoglFormaNev");
            FirePropertyChanged("MunkszerzTipus");
            FirePropertyChanged("MunkszerzTipusNev");
            FirePropertyChanged("SikeresVizsga");
            FirePropertyChanged("EkhoAlaEsoBevetelErtekHatara");

        }

        /// <summary>
        /// Keeps the edits already in m_Record and discards both snapshots; it saves nothing and
        /// raises no notification for InEditMode.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;

            m_dolgalkegyebCache = null;
        }

        // IDataErrorInfo

        #region IDataErrorInfo Members

        public String this[String propertyName]
        {
            // Returns the first error for the named property, or null when there is none or when
            // not in edit mode.
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// True when none of the listed checks reports an error; outside edit mode every check
        /// returns null, so this is always true there. Property names not listed, such as
        /// VallTevKezd's pair HozottAlkMegnev, are checked only through the indexer.
        /// </summary>
        public Boolean IsValid()
        {
            return ((String.IsNullOrEmpty(IsValid("AlkMegnev"))) &&
                (String.IsNullOrEmpty(IsValid("DolgAlkBelep"))) &&
                (String.IsNullOrEmpty(IsValid("Hetiora"))) &&
                (String.IsNullOrEmpty(IsValid("DolgAlkKilep"))) &&
                (String.IsNullOrEmpty(IsValid("VallTevKezd"))) &&
                (String.IsNullOrEmpty(IsValid("VallTevVeg"))) &&
                (String.IsNullOrEmpty(IsValid("HozottDatum"))) &&
                (String.IsNullOrEmpty(IsValid("HozottAlkAzon"))) &&
                (String.IsNullOrEmpty(IsValid("TeljesResz"))) &&
                (String.IsNullOrEmpty(IsValid("FoglForma"))) &&
                true);
        }

        /// <summary>
        /// Each case stops at its first failure, so a property reports at most one message; unknown
        /// names fall through and give null.
        /// </summary>
        private String IsValid(String propertyName)
        {
            String marre = null;

            // Outside edit mode no rule runs.
            if (m_InEditMode)
            {
                DateTime d;

                switch (propertyName)
                {
                    case "AlkMegnev":
                        if (String.IsNullOrWhiteSpace(AlkMegnev))
                        {
                            marre = "Az alkalmazás mód kitöltése kötelező!";
                            break;
                        }
                        break;
                    // The entry date is required, its year may not exceed the largest opened
                    // period, and it may not be later than the exit date.
                    case "DolgAlkBelep":
                        if (DolgAlkBelep == null)
                        {
                            marre = "A belépés dátumának kitöltése kötelező!";
                            break;
                        }
                        d = DolgAlkBelep.Value;
                        // With 2024 as the highest idoszak_azonosito, an entry in 2025 fails while
                        // any date in 2024 or earlier passes.
                        if (d.Year > (from i in prgvar.idoszakok select i.idoszak_azonosito).Max())
                        {
                            marre = "A belépés dátumának megnyitott évbe kell esnie!";
                            break;
                        }
                        if (DolgAlkKilep != null)
                        {
                            if (DolgAlkBelep > DolgAlkKilep)
                            {
                                marre = "A belépés dátuma nem lehet későbbi, mint a kilépés dátuma!";
                                break;
                            }
                        }
                        break;
                    // Checked only when both dates are set; the order rule comes first, then the
                    // exit year gets the same opened-period limit.
                    case "DolgAlkKilep":
                        if (DolgAlkBelep != null && DolgAlkKilep != null)
                        {
                            if (DolgAlkBelep > DolgAlkKilep)
                            {
                                marre = "A kilépés dátuma nem lehet korábbi, mint a belépés dátuma!";
                                break;
                            }
                            d = DolgAlkKilep.Value;
                            if (d.Year > (from i in prgvar.idoszakok select i.idoszak_azonosito).Max())
                            {
                                marre = "A kilépés dátumának megnyitott évbe kell esnie!";
                                break;
                            }
                        }
                        break;
                    // Both activity dates share one rule, so either field shows the message when
                    // the start is after the end.
                    case "VallTevKezd":
                    case "VallTevVeg":
                        if (VallTevKezd != null && VallTevVeg != null)
                        {
                            if (VallTevKezd > VallTevVeg)
                            {
                                marre = "A tevékenység vége nem lehet korábbi, mint a tevékenység kezedete!";
                                break;
                            }
                        }
                        break;
                    // Empty or zero hours fail only if AlkmodKellHetiora says the mode needs them.
                    // Otherwise odd FoglForma or TeljesResz 0 needs at least 36 hours, and even
                    // FoglForma or TeljesResz 1 needs fewer: 20 hours with TeljesResz 0 fails, and
                    // so does 40 with FoglForma 2.
                    case "Hetiora":

                        if (Hetiora == null || ((Int32)Hetiora) == 0)
                        {
                            if (dbclient.AlkmodKellHetiora(AlkAzon))
                            {
                                marre = "A heti munkaidő órák kitöltése kötelező!";
                                break;
                            }
                        }
                        else
                        {

                            if (FoglForma == 1 || FoglForma == 3 || FoglForma == 5 || FoglForma == 7 || TeljesResz == 0)
                            {
                                if (((Int32)Hetiora) < 36)
                                {
                                    marre = "Teljes munkaidős foglalkoztatás esetén a heti munkaidőnek legalább 36 órának kell lenni";
                                    break;
                                }
                            }
                            if (FoglForma == 2 || FoglForma == 4 || FoglForma == 6 || FoglForma == 8 || TeljesResz == 1)
                            {
                                if (((Int32)Hetiora) >= 36)
                                {
                                    marre = "Részmunkaidős foglalkoztatás esetén a heti munkaidő kevesebb mint 36 óra lehet";
                                    break;
                                }
                            }
                        }
                        break;
                    // Skipped while the hours are empty or 0. Otherwise the same 36-hour split as
                    // the Hetiora case is checked from the FoglForma side, followed by the code
                    // pairing.
                    case "FoglForma":
                        if (Hetiora == null || ((Int32)Hetiora) == 0)
                        {
                            break;
                        }
                        if (FoglForma == 1 || FoglForma == 3 || FoglForma == 5 || FoglForma == 7)
                        {
                            if (((Int32)Hetiora) < 36)
                            {
                                marre = "Ha a heti munkidő kevesebb, mint 36 óra, nem lehet teljes munkaidőben foglalkoztatott";
                                break;
                            }
                        }
                        if (FoglForma == 2 || FoglForma == 4 || FoglForma == 6 || FoglForma == 8)
                        {
                            if (((Int32)Hetiora) >= 36)
                            {
                                marre = "Ha a heti munkaidő óra 36 vagy több, nem lehet részmunkaidőben foglalkoztatott";
                                break;
                            }
                        }
                        // This runs only after both hour checks have passed. An odd (full-time)
                        // FoglForma goes with TeljesResz 0 and an even (part-time) one with
                        // TeljesResz 1, as the FoglForma setter sets them; the other pairs differ.
                        if ((FoglForma == 1 || FoglForma == 3 || FoglForma == 5 || FoglForma == 7) && TeljesResz == 1)
                        {
                            marre = "A foglalkoztatás formája nincs összhangban a munkaidő típusával";
                            break;
                        }
                        if ((FoglForma == 2 || FoglForma == 4 || FoglForma == 6 || FoglForma == 8) && TeljesResz == 0)
                        {
                            marre = "A foglalkoztatás formája nincs összhangban a munkaidő típusával";
                            break;
                        }
                        break;
                    case "TeljesResz":
                        // The same pairing as the FoglForma case, but without the hour guard, so it
                        // applies even when Hetiora is empty.
                        if ((FoglForma == 1 || FoglForma == 3 || FoglForma == 5 || FoglForma == 7) && TeljesResz == 1)
                        {
                            marre = "A foglalkoztatás formája nincs összhangban a munkaidő típusával";
                            break;
                        }
                        if ((FoglForma == 2 || FoglForma == 4 || FoglForma == 6 || FoglForma == 8) && TeljesResz == 0)
                        {
                            marre = "A foglalkoztatás formája nincs összhangban a munkaidő típusával";
                            break;
                        }
                        break;
                    // Clearing the date is refused when the employment already has stored values
                    // for it, which needs a saved id. That message survives the next test, because
                    // a null date compared with d1 gives false.
                    case "HozottDatum":
                        if (HozottDatum == null && DolgAlkId!=0)
                        {
                            if (dbclient.VanHozottDolgAlkhoz(DolgAlkId)) marre = "A dolgozó alkalmazáshoz már rögzített hozott adatokat, ezért a hozott adatok dátuma nem törölhető!";
                        } 
                        DateTime d1;
                        // The earliest entry date in the chain sharing this alk_kapcs; it is
                        // fetched even when HozottDatum is null.
                        d1 = dbclient.GetElsoBelepForAlkKapcs(m_Record.alk_kapcs);
                        // A date after that entry fails: entry 2023-03-01 with HozottDatum
                        // 2023-03-02 fails, and the same day passes.
                        if (HozottDatum > d1)
                        {
                            marre = "A hozott adatok dátuma nem lehet késöbbi, mint a belépés dátuma!";
                            break;
                        }
                        break;
                    // A mode may only be filled in once the date is set; an empty mode always
                    // passes.
                    case "HozottAlkAzon":
                    case "HozottAlkMegnev":
                        if (HozottDatum == null)
                        {
                            if (!String.IsNullOrWhiteSpace(HozottAlkazon))
                            {
                                marre = "Ha nincs kitöltve a hozott adat dátuma, akkor az alkalmazás mód sem kitölthető!";
                                break;
                            }
                        }
                        break;
                }
            }
            return marre;
        }

        /// <summary>
        /// No object-level error is reported; every message comes from the per-property indexer.
        /// </summary>
        public String Error
        {
            get { return null; }
        }

        #endregion
    }
}
