using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet {
    /// <summary>
    /// EditableKiVanBekeres osztály kimásolva EditablePersonel példából.
    /// </summary>
    public class EditableKexfejRecord : ModelBase, IEditableObject, IDataErrorInfo {
        private Bexfej m_Record;
        private Bexfej m_Cache;
        private bool m_UjKexfej;
        private KexfejParameter m_FejParam;
        private KexfejParameter m_FejParam_Cache;
        /// <summary>
        /// Selection and favourite flags are UI state only; they are not part of the record and are
        /// not restored by CancelEdit.
        /// </summary>
        private bool m_Kijelolt = false;
        private berdataprovider dbclient = null;
        private bool m_Kedvenc = false;
        private string m_DoktipNev = String.Empty;
        private string m_DoktipNev_Cache = String.Empty;
        /// <summary>
        /// Output format 0 is PDF and 1 is Excel; it is set from the PDF/Excel flags when loaded
        /// but never written back to them.
        /// </summary>
        private short m_Formatum = 0;
        private short m_FelhasznaloiLista = 0;

        /// <summary>
        /// Konstruktor üres kezdeti értékekkel.
        /// </summary>
        public EditableKexfejRecord(berdataprovider DBClient) {
            dbclient = DBClient;
            m_Record = new Bexfej();
            // Defaults a new record to PDF-only output with every other option off and empty
            // strings for the text options, so wrappers that upper-case or compare them never
            // start from null.
            m_FejParam = new KexfejParameter {
                Pdf = 1,
                Excel = 0,
                Osszesit = 0,
                ListaFajta = 0,
                JogcimBeker = 0,
                Szamfejtdat = 0,
                NemPublikus = 0,
                EgyoldalasLista = 0,
                ANYKLista = 0,
                NyomtipAzon = String.Empty
            };
            m_Formatum = 0;
            m_FejParam.NullaMegjelFeltetelOszlop = String.Empty;
            m_FejParam.SorMegjelFeltetelOszlop = String.Empty;
            m_FejParam.Kapcsolva = 0;
            m_FelhasznaloiLista = 0;
            m_FejParam.SablonEleresiUt = String.Empty;
            m_FejParam.NegyedevKerdesKell = 0;
            m_FejParam.Devizanem = 0;
        }
        /// <summary>
        /// Konstruktor Bexfej adatok alapján.
        /// </summary>
        /// <param name="bexfejrec">Bért kéréshez használt exceles listák fejrekordjai.</param>
        public EditableKexfejRecord(berdataprovider DBClient, Bexfej bexfejrec) {
            m_FelhasznaloiLista = 0;
            dbclient = DBClient;
            m_Record = bexfejrec;
            // Parameters are held as XML on the record and parsed here into a separate object, so
            // edits to FejParam do not change kexfej_param until the caller writes them back.
            m_FejParam = dbclient.KexfejParameterXmlbol(m_Record.kexfej_param);
            // doktip.Value throws if the stored record has no document type.
            m_DoktipNev = dbclient.DoktipNev(m_Record.doktip.Value);
            //Formátum beállítás alapján
            if ((m_FejParam.Pdf == 1) && (m_FejParam.Excel == 0)) {
                m_Formatum = 0;
            } else if ((m_FejParam.Pdf == 0) && (m_FejParam.Excel == 1)) {
                m_Formatum = 1;
            } else {
                m_Formatum = 0;
            }

        }


        /// <summary>
        /// Konstruktor Felhasználói Bexfej adatok alapján.
        /// </summary>
        /// <param name="bexfejrec">Bért kéréshez használt exceles listák fejrekordjai.</param>
        public EditableKexfejRecord(berdataprovider DBClient, Felh_Bexfej bexfejrec) {
            //Muszáj létrehozni egy saját Bexfej-et mert különben Naviská lapban a lista megkapná feltöltésre
            //a felhasználói listákat is, mivel a Bexfej osztály le van képezve a navisionban már létező objektumra.
            dbclient = DBClient;
            // Copies the user-list fields into a new Bexfej instead of using the Felh_Bexfej
            // directly, so user lists never share the mapped Bexfej type's objects with the
            // standard list.
            m_Record = new Bexfej { doktip = bexfejrec.doktip, exc_ev = bexfejrec.exc_ev, exc_sablonnev = bexfejrec.exc_sablonnev, exc_verzio = bexfejrec.exc_verzio,
                kexfejid = bexfejrec.kexfejid, kexfejkod = bexfejrec.kexfejkod, kexfej_param = bexfejrec.kexfej_param, megnevezes = bexfejrec.megnevezes };

            
            // Marks the record as a user list; validation then checks code uniqueness per year and
            // skips the template name check.
            m_FelhasznaloiLista = 1;
            m_FejParam = dbclient.KexfejParameterXmlbol(m_Record.kexfej_param);
            m_DoktipNev = dbclient.DoktipNev(m_Record.doktip.Value);
            //Formátum beállítás alapján
            if ((m_FejParam.Pdf == 1) && (m_FejParam.Excel == 0)) {
                m_Formatum = 0;
            } else if ((m_FejParam.Pdf == 0) && (m_FejParam.Excel == 1)) {
                m_Formatum = 1;
            } else {
                m_Formatum = 0;
            }
        }

        public Bexfej Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Ha a bérkéréshez létrehozott exceles lista fejrecrodja  mentéskor létrejött vagy módosult rekord adataival,
        /// ez a bool típusú paraméter lesz igazra állítva.
        /// </summary>
        public bool UjKexfej
        {
            get { return m_UjKexfej; }
            set {
                if (m_UjKexfej == value)
                    return;
                m_UjKexfej = value;
                FirePropertyChanged("UjKexfej");
            }
        }

        /// <summary>
        /// Ha a bérkéréshez létrehozott exceles listából egy jelölt elem a kedvencekhez kerül hozzáadásra.
        /// </summary>
        public bool Kedvenc
        {
            get { return m_Kedvenc; }
            set {
                if (m_Kedvenc == value)
                    return;
                m_Kedvenc = value;
                FirePropertyChanged("Kedvenc");
            }
        }

        /// <summary>
        /// Kimeneti formátum: 0 - pdf, 1 - excel.
        /// </summary>
        public short Formatum
        {
            get { return m_Formatum; }
            set {
                if (m_Formatum == value)
                    return;
                m_Formatum = value;
                FirePropertyChanged("Formatum");
            }
        }

        //----------------------------------------------------
        //tagbexfej mezők

        /// <summary>
        /// Exceles lista kijelölt elemét segíti, akkor true, ha az adott sor exceles lista.
        /// </summary>
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set {
                if (m_Kijelolt == value)
                    return;
                m_Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }

        public KexfejParameter FejParam
        {
            get { return m_FejParam; }
        }  
        
        public int KexFejId
        {
            get { return m_Record.kexfejid; }
            set {
                if (m_Record.kexfejid == value)
                    return;
                m_Record.kexfejid = value;
                FirePropertyChanged("KexFejId");
            }
        }

        /// <summary>
        /// Ha a mezőértéke 0, akkor olyan exceles lista, ahol a felhasználók hozzáadhatnak oszlopokat.
        /// Ha a mezőértéke 1, akkor olyan exceles lista, ahol a felhasználók előre elkészített listát is rendelhetnek.
        /// </summary>
        public short FelhasznaloiLista
        {
            get { return m_FelhasznaloiLista; }
            set {
                if (m_FelhasznaloiLista == value)
                    return;
                m_FelhasznaloiLista = value;
                FirePropertyChanged("FelhasznaloiLista");
            }
        }

        public string KexFejKod
        {
            get { return m_Record.kexfejkod; }
            set {
                if (m_Record.kexfejkod == value)
                    return;
                m_Record.kexfejkod = value;
                FirePropertyChanged("KexFejKod");
                FirePropertyChanged("KivalMegnevezes");
            }
        }

        public string Megnevezes {
            get { return m_Record.megnevezes; }
            set {
                if (m_Record.megnevezes == value)
                    return;
                m_Record.megnevezes = value;
                FirePropertyChanged("Megnevezes");
                FirePropertyChanged("KivalMegnevezes");
            }
        }

        /// <summary>
        /// A saját listáknál a cégek újonnan létrehozott listáinál a user felületen várt formájú megnevezés.
        /// </summary>
        public string KivalMegnevezes
        {
            // Throws if the code or name is null; both must be set before this is bound.
            get { return m_Record.kexfejkod.Trim() + " - " + m_Record.megnevezes.Trim(); }
        }

        public string Sablonnev {
            get { return m_Record.exc_sablonnev; }
            set {
                if (m_Record.exc_sablonnev == value)
                    return;
                m_Record.exc_sablonnev = value;
                FirePropertyChanged("Sablonnev");
                FirePropertyChanged("SablonNevEleresiUttal");
            }
        }

        /// <summary>
        /// Sablonnev mezéből és KexfejParameter osztály SablonEleresiUt változójából
        /// előálló teljes elérési út, ahol a bérkéréshez használt xls sablon elérhető.
        /// </summary>
        public string SablonNevEleresiUttal
        {
            get {
                if (!String.IsNullOrWhiteSpace(SablonEleresiUt)) {
                    // Relies on Teljesutvonal to end the directory part correctly; the template
                    // name is appended with no separator of its own.
                    return strproc.Teljesutvonal(SablonEleresiUt) + m_Record.exc_sablonnev;
                } else {
                    return m_Record.exc_sablonnev;
                }                 
            }
        }

        public Nullable<short> Ev {
            get { return m_Record.exc_ev; }
            set {
                if (m_Record.exc_ev == value)
                    return;
                m_Record.exc_ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public Nullable<DateTime> Verzio {
            get { return m_Record.exc_verzio; }
            set {
                if (m_Record.exc_verzio == value)
                    return;
                m_Record.exc_verzio = value;
                FirePropertyChanged("Verzio");
            }
        }

        public int DoktipAzon {
            // Throws when doktip is null, as on a freshly constructed empty record.
            get { return m_Record.doktip.Value; }
            set {
                if (m_Record.doktip == value)
                    return;
                m_Record.doktip = value;
                // The display name is looked up again through the data provider on every change,
                // so this setter needs the provider passed to the constructor.
                m_DoktipNev = dbclient.DoktipNev(m_Record.doktip.Value);
                FirePropertyChanged("DoktipAzon");
                FirePropertyChanged("DoktipNev");
            }
        }

        
        public string DoktipNev { get { return m_DoktipNev; } }

        /// <summary>
        /// KexfejParameter.AlCsoport property wrappere.
        /// </summary>
        public string AlCsoport {
            get { return m_FejParam.AlCsoport; }
            set {
                if (m_FejParam.AlCsoport == value)
                    return;
                m_FejParam.AlCsoport = value;
                FirePropertyChanged("AlCsoport");
            }
        }

        /// <summary>
        /// KexfejParameter.NullaMegjelFeltetelOszlop property wrappere.
        /// </summary>
        public string NullaMegjelFeltetelOszlop {
            get { return m_FejParam.NullaMegjelFeltetelOszlop; }
            set {
                if (m_FejParam.NullaMegjelFeltetelOszlop == value)
                    return;
                // Stored upper-cased; the equality check compares against the stored value, so
                // setting a lower-case form of the same text writes and notifies again. A null
                // value throws here.
                m_FejParam.NullaMegjelFeltetelOszlop = value.ToUpper();
                FirePropertyChanged("NullaMegjelFeltetelOszlop");
            }
        }

        /// <summary>
        /// KexfejParameter.SorMegjelFeltetelOszlop property wrappere.
        /// </summary>
        public string SorMegjelFeltetelOszlop {
            get { return m_FejParam.SorMegjelFeltetelOszlop; }
            set {
                if (m_FejParam.SorMegjelFeltetelOszlop == value)
                    return;
                m_FejParam.SorMegjelFeltetelOszlop = value.ToUpper();
                FirePropertyChanged("SorMegjelFeltetelOszlop");
            }
        }

        /// <summary>
        /// KexfejParameter.SablonEleresiUt property wrappere.
        /// </summary>
        public string SablonEleresiUt {
            get { return m_FejParam.SablonEleresiUt; }
            set {
                if (m_FejParam.SablonEleresiUt == value)
                    return;
                // Upper-cased like the column names; SablonNevEleresiUttal is also notified
                // because it is built from this path.
                m_FejParam.SablonEleresiUt = value.ToUpper();
                FirePropertyChanged("SablonEleresiUt");
                FirePropertyChanged("SablonNevEleresiUttal");
            }
        }
       
        /// <summary> 
        /// KexfejParameter.Osszesit property wrappere 
        /// 0 : nincs
        /// 1 : összesen oszlop
        /// 2 : III. és IV. negyedév nyomtatvány létrehozása
        /// </summary>
        public short Osszesit {
            get { return m_FejParam.Osszesit; }
            set {
                if (m_FejParam.Osszesit == value)
                    return;
                m_FejParam.Osszesit = value;
                // The linked III.+IV. quarter option only applies when Osszesit is 2, so any other
                // value clears Kapcsolva, but no Kapcsolva change is raised; KellKapcsolvaBekeres
                // is raised so the form can hide or show that input.
                if (m_FejParam.Osszesit != 2)
                    m_FejParam.Kapcsolva = 0;
                FirePropertyChanged("Osszesit");
                FirePropertyChanged("KellKapcsolvaBekeres");
            }
        }

        /// <summary>
        /// KexfejParameter.Kapcsolva property wrappere
        /// 0: nem kapcsolt III.+IV. negyedév
        /// 1: kapcsolt III.+IV. negyedév
        /// </summary>
        public short Kapcsolva {
            get { return m_FejParam.Kapcsolva; }
            set {
                if (m_FejParam.Kapcsolva == value)
                    return;
                m_FejParam.Kapcsolva = value;
                FirePropertyChanged("Kapcsolva");
            }
        }

        /// <summary>
        /// 0, ha nincs jogcím bekérés.
        /// 1, ha a listára kell dolkozni.
        /// 2, ha jogcímek az oszlopokba kerülnek.
        /// </summary>
        public short JogcimBeker {
            get { return m_FejParam.JogcimBeker; }
            set {
                if (m_FejParam.JogcimBeker == value)
                    return;
                m_FejParam.JogcimBeker = value;
                FirePropertyChanged("JogcimBeker");
            }
        }

        /// <summary>
        /// 0, ha nem kell negyedév kérdés
        /// 1, ha kell negyedév kérdés
        /// </summary>        
        public short NegyedevKerdesKell
        {
            get { return m_FejParam.NegyedevKerdesKell; }
            set
            {
                if (m_FejParam.NegyedevKerdesKell == value)
                    return;
                m_FejParam.NegyedevKerdesKell = value;
                FirePropertyChanged("NegyedevKerdesKell");             
            }
        }

        /// <summary>
        /// KexfejParameter.Devizanem property wrappere.
        /// </summary>        
        public short Devizanem
        {
            get { return m_FejParam.Devizanem; }
            set
            {
                if (m_FejParam.Devizanem == value)
                    return;
                m_FejParam.Devizanem = value;
                FirePropertyChanged("Devizanem");
            }
        }

        /// <summary>
        /// 0, ha nem kell nem publikus dolgozókat kikötni.
        /// 1, ha kell nem publikus dolgozókat kikötni.
        /// </summary>
        public short NemPublikus {
            get { return m_FejParam.NemPublikus; }
            set {
                if (m_FejParam.NemPublikus == value)
                    return;
                m_FejParam.NemPublikus = value;
                FirePropertyChanged("NemPublikus");
                FirePropertyChanged("NemPublikusSzoveg");
            }
        }       

        /// <summary>
        /// 0, ha nem kell egyoldalas listát létrehozni.
        /// 1, ha kell egyoldalas listát létrehozni.
        /// </summary>
        public short EgyoldalasLista {
            get { return m_FejParam.EgyoldalasLista; }
            set {
                if (m_FejParam.EgyoldalasLista == value)
                    return;
                m_FejParam.EgyoldalasLista = value;
                FirePropertyChanged("EgyoldalasLista");
            }
        }
        
        /// <summary>
        /// 0, ha nem ANYK lista.
        /// 1, ha ANYK lista.
        /// </summary>
        public short ANYKLista {
            get { return m_FejParam.ANYKLista; }
            set {
                if (m_FejParam.ANYKLista == value)
                    return;
                m_FejParam.ANYKLista = value;
                // ha nem ANYK, akkor a kitöltött Nyomtatvány azonosító mezőt kiürítjük
                if (m_FejParam.ANYKLista == 0) {
                    m_FejParam.NyomtipAzon = String.Empty;
                }
                FirePropertyChanged("ANYKLista");
                FirePropertyChanged("NyomtipAzon");
            }
        }

        /// <summary>
        /// Nyomtatvány azonosító, ANYK lista esetén.
        /// </summary>
        public string NyomtipAzon {
            get { return m_FejParam.NyomtipAzon; }
            set {
                if (m_FejParam.NyomtipAzon == value)
                    return;
                m_FejParam.NyomtipAzon = value;
                FirePropertyChanged("NyomtipAzon");
            }
        }

        /// <summary>
        /// Ha NemPublikus = 1, akkor "X", egyébként "".
        /// </summary>
        public string NemPublikusSzoveg {
            get { return m_FejParam.NemPublikus == 1 ? "X" : String.Empty; }
        }

        /// <summary>
        /// KexfejParameter.ListaFajta property wrappere.
        /// </summary>
        public short ListaFajta {
            get { return m_FejParam.ListaFajta; }
            set {
                if (m_FejParam.ListaFajta == value)
                    return;
                m_FejParam.ListaFajta = value;
                FirePropertyChanged("ListaFajta");
            }
        }

        /// <summary>
        /// Bért kéréshez létrehozott excelek összesítés attribútumához szükséges
        /// az elérhetőség bérkérés tervezőből.
        /// </summary>
        public static ObservableCollection<KodTablaClass> ListaOsszesit
        {
            get { return prgvar.ListaOsszesit; }
        }
        
        /// <summary>
        /// Bért kéréshez létrehozott excelek LISTAFAJTA attribútumához szükséges
        /// az elérhetőség bérkérés tervezőből.
        /// </summary>
        public static ObservableCollection<KodTablaClass> ListaFajtak
        {
            get { return prgvar.ListaFajtak; }
        }

        /// <summary>
        /// 1, ha excelbe ír.
        /// 0, ha nem ír excelbe.
        /// </summary>
        public short ExcelbeIr {
            get { return m_FejParam.Excel; }
            set {
                if (m_FejParam.Excel == value)
                    return;
                m_FejParam.Excel = value;
                FirePropertyChanged("ExcelbeIr");
            }
        }

        /// <summary>
        /// 1, ha pdfbe ír.
        /// 0, ha nem ír pdfbe.
        /// </summary>
        public short PdfbeIr {
            get { return m_FejParam.Pdf; }
            set {
                if (m_FejParam.Pdf == value)
                    return;
                m_FejParam.Pdf = value;
                FirePropertyChanged("PdfbeIr");
            }
        }

        /// <summary>
        /// 1, ha bérkérés futtatásakor bekéri a számfejtés dátumát.
        /// 0, ha nem kéri be bérkérés futtatásakor a számfejtés dátumát.
        /// </summary>
        public short Szamfejtdat {
            get { return m_FejParam.Szamfejtdat; }
            set {
                if (m_FejParam.Szamfejtdat == value)
                    return;
                m_FejParam.Szamfejtdat = value;
                FirePropertyChanged("Szamfejtdat");
            }
        }

        /// <summary>
        /// Fix érték. 
        /// Akkor true, ha a Pdf és az Excel mező értéke is 1.
        /// </summary>
        public bool KellFormatumBekeres {
            // Format selection is only asked for when both PDF and Excel output are on; Formatum
            // then picks between them.
            get { return (m_FejParam.Pdf == 1 && m_FejParam.Excel == 1); }
        }

        /// <summary>
        /// Fix érték. Ha Osszesit értéke 2, akkor lesz true.
        /// </summary>
        public bool KellKapcsolvaBekeres {
            // True only for Osszesit 2, the same condition under which Kapcsolva is kept.
            get { return (m_FejParam.Osszesit == 2); }
        }

        /// <summary>
        /// Legördülő listához szükséges.
        /// </summary>
        public static ObservableCollection<KodTablaClass> OutputFormatumok
        {
            get { return prgvar.Outputformatumok; }
        }


        /// <summary>
        /// Snapshots the record and the parameter object as new copies, so edits made through the
        /// wrappers can be undone by CancelEdit; every KexfejParameter field that has a wrapper
        /// needs to be copied here or its cancel is lost.
        /// </summary>
        public override void BeginEdit() {
            m_Cache = new Bexfej {
                kexfejid = m_Record.kexfejid,
                kexfejkod = m_Record.kexfejkod,
                exc_ev = m_Record.exc_ev,
                exc_sablonnev = m_Record.exc_sablonnev,
                exc_verzio = m_Record.exc_verzio,
                megnevezes = m_Record.megnevezes,
                doktip = m_Record.doktip
            };
            m_DoktipNev_Cache = m_DoktipNev;
            m_FejParam_Cache = new KexfejParameter{
                Excel = m_FejParam.Excel,
                Pdf = m_FejParam.Pdf,
                ListaFajta = m_FejParam.ListaFajta,
                Osszesit = m_FejParam.Osszesit,
                AlCsoport = m_FejParam.AlCsoport,
                JogcimBeker = m_FejParam.JogcimBeker,
                Szamfejtdat = m_FejParam.Szamfejtdat,
                NemPublikus = m_FejParam.NemPublikus,
                EgyoldalasLista = m_FejParam.EgyoldalasLista,
                ANYKLista = m_FejParam.ANYKLista,
                NyomtipAzon = m_FejParam.NyomtipAzon,
                NullaMegjelFeltetelOszlop = m_FejParam.NullaMegjelFeltetelOszlop,
                SorMegjelFeltetelOszlop = m_FejParam.SorMegjelFeltetelOszlop,
                Kapcsolva = m_FejParam.Kapcsolva,
                SablonEleresiUt = m_FejParam.SablonEleresiUt,
                NegyedevKerdesKell = m_FejParam.NegyedevKerdesKell,
                Devizanem = m_FejParam.Devizanem
            };
        }

        /// <summary>
        /// Swaps in the snapshot objects instead of copying values back, so m_Record and m_FejParam
        /// become new instances and code holding the old Record or FejParam references keeps the
        /// edited values. Calling it without a BeginEdit first sets both to null.
        /// </summary>
        public override void CancelEdit() {
            m_Record = m_Cache;
            m_FejParam = m_FejParam_Cache;
            m_DoktipNev = m_DoktipNev_Cache;
            m_Cache = null;
            m_FejParam_Cache = null;
            // The record fields and the parameter-backed properties (Osszesit, ANYKLista and the
            // others) are restored and announced to the bindings.
            FirePropertyChanged("KexFejId");
            FirePropertyChanged("KivalMegnevezes");
            FirePropertyChanged("SablonNevEleresiUttal");
            FirePropertyChanged("DoktipNev");
            FirePropertyChanged("AlCsoport");
            FirePropertyChanged("NullaMegjelFeltetelOszlop");
            FirePropertyChanged("SorMegjelFeltetelOszlop");
            FirePropertyChanged("SablonEleresiUt");
            FirePropertyChanged("Osszesit");
            FirePropertyChanged("Kapcsolva");
            FirePropertyChanged("KellKapcsolvaBekeres");
            FirePropertyChanged("JogcimBeker");
            FirePropertyChanged("NegyedevKerdesKell");
            FirePropertyChanged("Devizanem");
            FirePropertyChanged("NemPublikus");
            FirePropertyChanged("NemPublikusSzoveg");
            FirePropertyChanged("EgyoldalasLista");
            FirePropertyChanged("ANYKLista");
            FirePropertyChanged("NyomtipAzon");
            FirePropertyChanged("ListaFajta");
            FirePropertyChanged("ExcelbeIr");
            FirePropertyChanged("PdfbeIr");
            FirePropertyChanged("Szamfejtdat");
            FirePropertyChanged("KellFormatumBekeres");
            FirePropertyChanged("KexFejKod");
            FirePropertyChanged("Megnevezes");
            FirePropertyChanged("Sablonnev");
            FirePropertyChanged("Ev");
            FirePropertyChanged("Verzio");
            FirePropertyChanged("DoktipAzon");           
        }

        /// <summary>
        /// Keeps the edited objects and drops the snapshots; a later CancelEdit without a new
        /// BeginEdit would null both backing objects.
        /// </summary>
        public override void EndEdit() {
            m_Cache = null;
            m_FejParam_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo entry point: a null or empty result means the property is valid;
        /// properties not listed in IsValid always pass.
        /// </summary>
        public string this[string propertyName] {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Validálás eredményét visszaadó metódus.
        /// True - valid, false - invalid.
        /// Feltöltés és módosításnál használt metódusa az osztálynak.
        /// </summary>
        /// <returns></returns>
        public bool IsValid() {
            // Full check used for upload and modify; the name and template directory are not part
            // of it and are only checked through the indexer.
            return String.IsNullOrEmpty(IsValid("KexFejKod")) && String.IsNullOrEmpty(IsValid("Sablonnev")) &&
                String.IsNullOrEmpty(IsValid("Verzio"));
        }

        /// <summary>
        /// Validálás eredményét visszaadó metódus.
        /// True - valid, false - invalid.
        /// Metódus, mely csak 2 mezőt vet össze. Különálló lista létrehozásnál meghívott metódusa.        
        /// </summary>
        /// <returns></returns>
        public bool IsValid1() {
            // Reduced check for separate list creation, which has no version date to check.
            return String.IsNullOrEmpty(IsValid("KexFejKod")) && String.IsNullOrEmpty(IsValid("Sablonnev"));
        }

        private string IsValid(string propertyName) {
            string error = null;

            switch (propertyName) {
                case "Megnevezes":
                    if (String.IsNullOrWhiteSpace(Megnevezes))
                        error = "Lista nevének megadása kötelező!";
                    break;
                case "Sablonnev":
                    // The template name is only required, and limited to 40 characters, for
                    // standard lists; user lists skip both checks.
                    if (m_FelhasznaloiLista == 0) {
                        if (String.IsNullOrWhiteSpace(Sablonnev)) {
                            error = "A sablon kiválasztása kötelező!";
                        } else if (Sablonnev.Length > 40) {
                            error = "A sablon neve maximum 40 karakter lehet!";
                        }                        
                    }

                    break;
                case "KexFejKod":
                    if (String.IsNullOrWhiteSpace(KexFejKod)) {
                        error = "A kód kitöltése kötelező!";
                    } else {
                        // Uniqueness is checked only while UjKexfej is set, so an existing record
                        // being edited is not reported as a duplicate of itself.
                        if (UjKexfej) {
                            if (m_FelhasznaloiLista == 0) {
                                if (dbclient.KexfejKodExists(KexFejKod)) {
                                    error = "Már létező kód!";
                                }
                            } else {
                                // User list codes are unique per year; this throws if the year is
                                // not set.
                                if (dbclient.Felh_KexfejKodExists(m_Record.exc_ev.Value, KexFejKod)) {
                                    error = "Már létező kód!";
                                }
                            }
                        }
                    }
                    break;
                case "SablonEleresiUt":
                    // The template directory must exist only for user lists; the check runs
                    // against the local file system when the field is validated.
                    if (m_FelhasznaloiLista == 1) {
                        if (!System.IO.Directory.Exists(SablonEleresiUt)) {
                            error = "Nem létező könyvtár!";
                        }
                    }
                    break;
                case "Verzio":
                    if (Verzio == null) {
                        error = "A verzió dátum megadása kötelező!";
                    } else {
                        // Only the date is compared with today, so a version dated today is
                        // accepted whatever its time of day.
                        if (Verzio.Value.Date > DateTime.Today) {
                            error = "A verzió dátuma nem lehet későbbi az aktuális napi dátumnál!";
                        }
                    }
                    break;

                default:
                    break;
            }

            return error;
        }

        public string Error {
            // Object-level errors are never reported; all messages come from the indexer.
            get { return null; }
        }
    }
}
