/*
 * Wraps a TavolletiJogcimKijel record for editing. Properties write straight to the record and
 * raise notices. BeginEdit turns on edit mode and copies six fields into m_Cache; CancelEdit
 * copies them back, re-raises every bound property and leaves edit mode; EndEdit keeps the changes
 * and leaves edit mode. The Tavolleti value decides which Figyelem choices FigyelemTipus offers
 * and whether Modosithato is true, and FigyelemNev is looked up in that same list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// Távollét kezelési jogcím rekord szerkeszthetővé tétele
    /// </summary>
    class EditableTavolletiJogcimRecord : ModelBase, IEditableObject
    {
        TavolletiJogcimKijel m_Record; // Távollét kezelési jogcím rekord
        /// <summary>
        /// BeginEdit sets this and CancelEdit and EndEdit clear it. CancelEdit reads it without a
        /// null check, so BeginEdit must come first.
        /// </summary>
        TavolletiJogcimKijel m_Cache; // Távollét kezelési jogcím rekord mentett példánya regi értékek visszaállítására
        bool m_InEditMode = false; // Szerkesztési módban van
        berdataprovider dbclient = null; // Adatbázis kliens

        /// <summary>
        /// Szerkeszthető távollét kezelési jogcím rekord létrehozása
        /// </summary>
        public EditableTavolletiJogcimRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new TavolletiJogcimKijel();
            // A new record takes its year from prgvar.Aktidoszak_id. Tavolleti 1 with Figyelem 1
            // matches the single choice that FigyelemTipus offers for Tavolleti 1.
            m_Record.Ev = prgvar.Aktidoszak_id;
            m_Record.Jogcimkod = string.Empty;
            m_Record.Figyelem = 1;
            m_Record.JogcimMegnev = string.Empty;
            m_Record.JogSorrend = 0;
            m_Record.Tavolleti = 1;
            m_InEditMode = false;
        }

        public EditableTavolletiJogcimRecord(berdataprovider DBClient, TavolletiJogcimKijel tavolletijogc)
        {
            dbclient = DBClient;
            // Wraps the caller's record itself, so edits change that object directly.
            m_Record = tavolletijogc;
            m_InEditMode = false;
        }

        /// <summary>
        /// Használható királsztási lehetőségek KodTablaClass típusban
        /// 1: Mind-ig figyelembe veszi
        /// 0: Nem veszi figyelembe
        /// 2: TV. szerint figyelembe veszi
        /// </summary>
        public ObservableCollection<KodTablaClass> FigyelemTipus
        {
            get
            {
                // A new collection is built on every read. Tavolleti 1 allows only Kod 1, 2 allows
                // 0 and 1, 3 allows 0, 1 and 2, and any other value allows only 0.
                switch (m_Record.Tavolleti)
                {
                    case 1:
                        return new ObservableCollection<KodTablaClass>()
                        {
                            new KodTablaClass(){ Kod = 1, Nev = "Mindig figyelembe veszi"}
                        };
                    case 2:
                        return new ObservableCollection<KodTablaClass>()
                        {
                            new KodTablaClass(){ Kod = 0, Nev = "Nem veszi figyelembe"},
                            new KodTablaClass(){ Kod = 1, Nev = "Mindig figyelembe veszi"}
                        };
                    case 3:
                        return new ObservableCollection<KodTablaClass>()
                        {
                            new KodTablaClass(){ Kod = 0, Nev = "Nem veszi figyelembe"},
                            new KodTablaClass(){ Kod = 1, Nev = "Mindig figyelembe veszi"},
                            new KodTablaClass(){ Kod = 2, Nev = "Törvény szerint veszi figyelembe"},
                        };
                    default:
                        return new ObservableCollection<KodTablaClass>()
                        {
                            new KodTablaClass(){ Kod = 0, Nev = "Nem veszi figyelembe"}
                        };
                }
            }
        }

        /// <summary>
        /// Szerkesztési mód
        /// Ha igaz, akkor szerkeszthető a rekordban lévő távollét kezelési jogcím
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Notifies even when set to the same value.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Távollét kezelési jogcím rekord
        /// </summary>
        public TavolletiJogcimKijel Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Az érvényesség éve
        /// </summary>
        public short Ev
        {
            get { return m_Record.Ev; }
            set
            {
                if (m_Record.Ev == value) return;
                m_Record.Ev = value;
                FirePropertyChanged("Ev");
            }
        }

        /// <summary>
        /// A jogcímhez tartozó kód
        /// </summary>
        public string JogcimKod
        {
            get { return m_Record.Jogcimkod; }
            set
            {
                if (m_Record.Jogcimkod == value) return;
                m_Record.Jogcimkod = value;
                FirePropertyChanged("JogcimKod");
            }
        }

        /// <summary>
        /// A jogcímhez tartozó megnevezés
        /// </summary>
        public string JogMegnev
        {
            get { return m_Record.JogcimMegnev; }
            set
            {
                if (m_Record.JogcimMegnev == value) return;
                m_Record.JogcimMegnev = value;
                FirePropertyChanged("JogMegnev");
            }
        }

        //true - updatelheto (nem 1)
        // HAMIS - NEM updatelheto (=1)
        public bool Modosithato { get => m_Record.Tavolleti != 1 ; }

        /// <summary>
        /// Távollét figyelembevétele
        /// </summary>
        public short Tavolleti
        {
            get { return m_Record.Tavolleti; }
            set
            {
                // Besides Tavolleti itself, the two values derived from it are raised. Figyelem is
                // left unchanged, so it can hold a Kod missing from the new list. Example:
                // Figyelem 2 after Tavolleti goes from 3 to 2 makes FigyelemNev null.
                if (m_Record.Tavolleti  == value) return;
                m_Record.Tavolleti = value;
                FirePropertyChanged(nameof(Tavolleti));
                FirePropertyChanged(nameof(Modosithato));
                FirePropertyChanged("FigyelemTipus");
            }
        }

        /// <summary>
        /// Munkarendbe történő figyelembevétel
        /// </summary>
        public short Figyelem
        {
            get { return m_Record.Figyelem; }
            set
            {
                if (m_Record.Figyelem == value) return;
                m_Record.Figyelem = value;
                FirePropertyChanged("Figyelem");
                // FigyelemNev is computed from Figyelem, so it is raised with it.
                FirePropertyChanged("FigyelemNev");
            }
        }

        /// <summary>
        /// A munkarendbe történő figyelembevétel megnevezése
        /// </summary>
        public string FigyelemNev
        {
            get
            {
                // Searches the list that FigyelemTipus builds for the current Tavolleti;
                // FirstOrDefault gives null when the Figyelem code is not among the allowed
                // choices.
                return FigyelemTipus.Where(n => n.Kod == m_Record.Figyelem)
                                    .Select(n => n.Nev)
                                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// A lista sorrendiségét meghatározó adat
        /// </summary>
        public decimal JogSorrend
        {
            get { return m_Record.JogSorrend; }
            set
            {
                // Decimal equality ignores scale, so changing 1.0 to 1.00 counts as no change and
                // raises no notice.
                if (m_Record.JogSorrend == value) return;
                m_Record.JogSorrend = value;
                FirePropertyChanged("JogSorrend");
            }
        }

        /// <summary>
        /// A szerkesztés elkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // Turns edit mode on, with its notice, before taking the snapshot.
            InEditMode = true;
            // A separate instance, so later edits to m_Record leave the saved values intact; only
            // these six fields are kept.
            m_Cache = new TavolletiJogcimKijel()
            {
                Ev = m_Record.Ev,
                Jogcimkod = m_Record.Jogcimkod,
                JogcimMegnev = m_Record.JogcimMegnev,
                JogSorrend = m_Record.JogSorrend,
                Tavolleti = m_Record.Tavolleti,
                Figyelem = m_Record.Figyelem
            };
        }

        /// <summary>
        /// Szerkesztés visszavonása
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record, and every bound property is re-raised,
            // including the derived ones.
            m_Record.Ev = m_Cache.Ev;
            // All fields are restored first and the notices follow, so handlers that read any
            // property see the whole restored record.
            m_Record.Jogcimkod = m_Cache.Jogcimkod;
            m_Record.JogcimMegnev = m_Cache.JogcimMegnev;
            m_Record.JogSorrend = m_Cache.JogSorrend;
            m_Record.Tavolleti = m_Cache.Tavolleti;
            m_Record.Figyelem = m_Cache.Figyelem;
            m_Cache = null;
            // Leaves edit mode through the property, so InEditMode is announced as well.
            InEditMode = false;
            FirePropertyChanged("Ev");
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("JogMegnev");
            FirePropertyChanged("JogSorrend");
            FirePropertyChanged("Tavolleti");
            // Modosithato and FigyelemNev are derived values, so they are raised along with the
            // fields they depend on.
            FirePropertyChanged("Modosithato");
            FirePropertyChanged("Figyelem");
            FirePropertyChanged("FigyelemNev");
        }

        /// <summary>
        /// Szerkesztés befejezése
        /// </summary>
        public override void EndEdit()
        {
            // Keeps the changes already in m_Record and only drops the snapshot before leaving
            // edit mode.
            m_Cache = null;
            InEditMode = false;
        }
    }
}
