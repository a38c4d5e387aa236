/*
 * Wraps one DolgLetiltFelbont record for editing in a data grid. It exposes the record's columns
 * as change-notifying properties and keeps the beneficiary's address as a separate cimtipus
 * object. The first constructor builds a new row with default values; the second wraps an existing
 * record by reference and has the data provider decode its address from dlfelbont_cim. BeginEdit
 * snapshots both the record and the address, CancelEdit copies the snapshot back and re-announces
 * the properties, and EndEdit discards the snapshot. IDataErrorInfo validation reports errors only
 * between BeginEdit and the following EndEdit or CancelEdit.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// BeginEdit, CancelEdit and EndEdit override base-class members, and every change notice goes
    /// through the inherited FirePropertyChanged.
    /// </summary>
    public class EditableDolgLetiltFelbontRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// True from BeginEdit until EndEdit or CancelEdit. While it is false the private IsValid
        /// returns no error, so the grid sees every field as valid outside an edit.
        /// </summary>
        bool m_InEditMode = false;
        /// <summary>
        /// Data provider that decodes the stored address in the second constructor and formats the
        /// address for JogosultSzoveg.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// The wrapped record; the data properties read and write its fields directly. The class
        /// assigns null to a DolgLetiltFelbont field, so the type is a reference type, and the
        /// second constructor's record is the caller's own object.
        /// </summary>
        DolgLetiltFelbont m_Record;
        /// <summary>
        /// Field-by-field snapshot taken by BeginEdit. Null means no edit is open, which is how
        /// CancelEdit knows there is nothing to restore.
        /// </summary>
        DolgLetiltFelbont m_Cache;
        /// <summary>
        /// Backs UjDolgLetiltFelbont; neither constructor sets it, so it starts false until a
        /// caller sets it.
        /// </summary>
        bool m_UjDolgLetiltFelbont;

        /// <summary>
        /// Beneficiary address, changed in place by the address properties. No code in this class
        /// writes it back into dlfelbont_cim, so its edited state is reachable only through
        /// JogosultCim.
        /// </summary>
        cimtipus m_JogosultCim;
        /// <summary>
        /// Copy of the address taken by BeginEdit. It is a new object, so in-place edits of
        /// m_JogosultCim after BeginEdit do not reach it.
        /// </summary>
        cimtipus m_JogosultCimCache;

        //Konstruktor uj hozzaadasakor
        public EditableDolgLetiltFelbontRecord(berdataprovider DBClient, int dolgkod, int letiltazon)
        {
            // New row: the two keys come from the caller, text fields start as empty strings
            // rather than null, flags and amounts start at 0, and the end date stays null.
            // dlfelbont_azon is not set and keeps the value DolgLetiltFelbont gives it.
            this.dbclient = DBClient;
            m_Record = new DolgLetiltFelbont();
            m_Record.dletilt_azon = letiltazon;
            m_Record.dolg_kod = dolgkod;
            // The fee flag starts as BehajtasiJutalek.None, so KellBehajtasiJutalek reads false
            // for a new row.
            m_Record.dlfelbont_bejut = (short)BehajtasiJutalek.None;
            m_Record.dlfelbont_cim = string.Empty;
            m_Record.dlfelbont_fixszaz = 0;
            m_Record.dlfelbont_fokovet = 0;
            m_Record.dlfelbont_idoszakos = 0;
            m_Record.dlfelbont_idoszakosvege = null;
            m_Record.dlfelbont_jogosult = string.Empty;
            m_Record.dlfelbont_jogszamla = string.Empty;
            m_Record.dlfelbont_kozl = string.Empty;
            m_Record.dlfelbont_minosszeg = 0;
            m_Record.dlfelbont_nev = string.Empty;
            m_Record.dlfelbont_osszeg = 0;
            m_Record.dlfelbont_szaz = 0;
            m_Record.dlfelbont_utalando = 0;
            m_Record.dlfelbont_sorrend = 0;

            // A fresh address object is used rather than a decoded one, since dlfelbont_cim is
            // empty here; only the country is preset and the other parts keep cimtipus defaults.
            m_JogosultCim = new cimtipus();

            m_JogosultCim.Orszag = "Magyarország";
        }

        //Konstruktor riport listabol
        public EditableDolgLetiltFelbontRecord(berdataprovider DBClient, DolgLetiltFelbont dletiltfelb)
        {
            // Existing row: the record is kept by reference, not copied, so setter changes show up
            // in the caller's object at once.
            this.dbclient = DBClient;
            m_Record = dletiltfelb;

            // The address is decoded only here; later edits through the address properties act on
            // this object, not on the stored text.
            m_JogosultCim = dbclient.CimXmlbol(m_Record.dlfelbont_cim);
        }

        //uj letiltas-e
        public bool UjDolgLetiltFelbont
        {
            get { return m_UjDolgLetiltFelbont; }
            set
            {
                // Same guard as in the setters below: an unchanged value returns before any
                // notice, so a binding that writes back the same value raises no PropertyChanged.
                if (m_UjDolgLetiltFelbont == value)
                    return;

                m_UjDolgLetiltFelbont = value;
                this.FirePropertyChanged("UjDolgLetiltFelbont");
            }
        }

        //DolgLetiltFelbont hozza valo referencia
        public DolgLetiltFelbont Record
        {
            // Returns the live record, not a copy. Changes made through it raise no notices, and a
            // CancelEdit overwrites them with the snapshot like any other change.
            get { return m_Record; }
        }

        #region adatmezok kezelese

        public int DolgKod
        {
            get { return m_Record.dolg_kod; }
            set
            {
                if (m_Record.dolg_kod == value)
                    return;

                m_Record.dolg_kod = value;
                this.FirePropertyChanged("DolgKod");
            }
        }

        public int DolgLetiltAzon
        {
            get { return m_Record.dletilt_azon; }
            set
            {
                if (m_Record.dletilt_azon == value)
                    return;

                m_Record.dletilt_azon = value;
                this.FirePropertyChanged("DolgLetiltAzon");
            }
        }

        public int FelbontAzon
        {
            get { return m_Record.dlfelbont_azon; }
            set
            {
                if (m_Record.dlfelbont_azon == value)
                    return;

                m_Record.dlfelbont_azon = value;
                this.FirePropertyChanged("FelbontAzon");
            }
        }

        public string FelbontNev
        {
            get { return m_Record.dlfelbont_nev; }
            set
            {
                if (m_Record.dlfelbont_nev == value)
                    return;

                m_Record.dlfelbont_nev = value;
                this.FirePropertyChanged("FelbontNev");
            }
        }

        public bool Fokoveteles
        {
            // Only the stored value 1 reads as true; 0 or any other value reads as false, and the
            // setter writes only 1 or 0.
            get { return m_Record.dlfelbont_fokovet == 1 ? true : false; }
            set
            {
                if (value)
                {
                    if (m_Record.dlfelbont_fokovet == 1)
                        return;

                    // FokovetelesSzoveg derives from the same field, so it is re-announced
                    // whenever the flag changes.
                    m_Record.dlfelbont_fokovet = 1;
                    this.FirePropertyChanged("Fokoveteles");
                    this.FirePropertyChanged("FokovetelesSzoveg");
                }
                else
                {
                    if (m_Record.dlfelbont_fokovet == 0)
                        return;

                    m_Record.dlfelbont_fokovet = 0;
                    this.FirePropertyChanged("FokovetelesSzoveg");
                }
            }

        }

        public string JogosultSzoveg
        {
            // Built on each read from the name, the provider's text for m_JogosultCim and the
            // account number. It has no backing field, so every setter that changes one of those
            // parts also fires JogosultSzoveg.
            get { return "Jogosult: " + m_Record.dlfelbont_jogosult + ", cím:" + dbclient.CimtipusToString(m_JogosultCim) + ", szsz: " + m_Record.dlfelbont_jogszamla; }
        }

        public string FokovetelesSzoveg
        {
            get
            {
                // Gives an empty string rather than null when the flag is not 1, so a bound text
                // cell shows nothing.
                return m_Record.dlfelbont_fokovet == 1 ? "Főkövetelés" : "";
            }
        }

        public decimal FelbontSorrend
        {
            get { return m_Record.dlfelbont_sorrend; }
            set
            {
                if (m_Record.dlfelbont_sorrend == value)
                    return;

                m_Record.dlfelbont_sorrend = value;
                this.FirePropertyChanged("FelbontSorrend");
            }
        }

        public short FixSzaz
        {
            get
            {
                // A null stored value reads as 0, which lets validation compare plain numbers. The
                // setter still stores whatever short it is given.
                if (m_Record.dlfelbont_fixszaz == null)
                    return 0;
                else
                    return (short)m_Record.dlfelbont_fixszaz;
            }

            set
            {
                // The field is nullable, so a null field differs from every short. Example:
                // setting 0 on a null field stores 0 and fires all the notices.
                if (m_Record.dlfelbont_fixszaz == value)
                    return;

                m_Record.dlfelbont_fixszaz = value;
                // FixSzaz and DlFelbIdoszakos share one validation rule, so changing one
                // re-announces the other's properties as well, and the grid re-reads both error
                // texts. Example: with DlFelbIdoszakos 0, setting FixSzaz to 1 makes both cells
                // show the error.
                this.FirePropertyChanged("FixSzaz");
                this.FirePropertyChanged("Szazalekos");
                this.FirePropertyChanged("FixSzazalekosSzoveg");
                this.FirePropertyChanged("DlFelbIdoszakos");
                this.FirePropertyChanged("Idoszakos");
                this.FirePropertyChanged("IdoszakosSzoveg");
            }
        }

        public bool Szazalekos
        {
            // True only for stored 1; null or any other value reads as false.
            get { return m_Record.dlfelbont_fixszaz == 1 ? true : false; }
        }

        public string FixSzazalekosSzoveg
        {
            get
            {
                // Linear search of the shared code table, where the first entry whose Kod equals
                // the stored value supplies the name. A null field or a value with no entry gives
                // an empty string. Example: a stored 1 and an entry with Kod 1 returns that
                // entry's Nev.
                var ret = "";

                foreach (KodTablaClass kt in prgvar.LetiltasFixSzaz)
                {
                    if (kt.Kod == m_Record.dlfelbont_fixszaz)
                    {
                        ret = kt.Nev;
                        break;
                    }
                }

                return ret;
            }
        }

        public bool Idoszakos
        {
            get
            {
                // True only for stored 1; null or any other value reads as false.
                return m_Record.dlfelbont_idoszakos == 1 ? true : false;
            }
        }

        //bool-ból lekérdezni nem lehet
        public short DlFelbIdoszakos
        {
            get
            {
                if (m_Record.dlfelbont_idoszakos == null)
                    return 0;
                else
                    return (short)m_Record.dlfelbont_idoszakos;
            }
            set
            {
                if (m_Record.dlfelbont_idoszakos == value)
                    return;

                m_Record.dlfelbont_idoszakos = value;
                // Announces the same set as the FixSzaz setter, because of the shared rule, plus
                // OsszegLabel, whose text depends on this field.
                this.FirePropertyChanged("DlFelbIdoszakos");
                this.FirePropertyChanged("Idoszakos");
                this.FirePropertyChanged("IdoszakosSzoveg");
                this.FirePropertyChanged("FixSzaz");
                this.FirePropertyChanged("Szazalekos");
                this.FirePropertyChanged("FixSzazalekosSzoveg");
                this.FirePropertyChanged("OsszegLabel");
            }
        }

        public string OsszegLabel
        {
            get
            {
                // The amount caption depends on the same field: 1 selects the first text, and any
                // other value, null included, selects the second.
                return m_Record.dlfelbont_idoszakos == 1 ? "Havonta levonandó összeg" : "Letiltás teljes összege";
            }
        }

        public string IdoszakosSzoveg
        {
            get
            {
                var ret = "";

                // Same lookup as FixSzazalekosSzoveg, but against LetiltasIdoszakos; no match
                // gives an empty string.
                foreach (KodTablaClass kt in prgvar.LetiltasIdoszakos)
                {
                    if (kt.Kod == m_Record.dlfelbont_idoszakos)
                    {
                        ret = kt.Nev;
                        break;
                    }
                }

                return ret;
            }
        }

        public DateTime? IdoszakosVege
        {
            get { return m_Record.dlfelbont_idoszakosvege; }
            set
            {
                // Compares nullable dates, so null against null counts as equal and raises no
                // notice.
                if (m_Record.dlfelbont_idoszakosvege == value)
                    return;

                m_Record.dlfelbont_idoszakosvege = value;
                this.FirePropertyChanged("IdoszakosVege");
            }
        }

        public decimal? Osszeg
        {
            // Nullable pass-through with no range rule in IsValid; a new row starts at 0, not
            // null.
            get { return m_Record.dlfelbont_osszeg; }
            set
            {
                if (m_Record.dlfelbont_osszeg == value)
                    return;

                m_Record.dlfelbont_osszeg = value;
                this.FirePropertyChanged("Osszeg");
            }
        }

        public decimal? Szazalek
        {
            // Stored without checks. The range 0..100 is enforced only by IsValid and only during
            // an edit.
            get { return m_Record.dlfelbont_szaz; }
            set
            {
                if (m_Record.dlfelbont_szaz == value)
                    return;

                m_Record.dlfelbont_szaz = value;
                this.FirePropertyChanged("Szazalek");
            }
        }

        public decimal? MinimumOssszeg
        {
            get { return m_Record.dlfelbont_minosszeg; }
            set
            {
                if (m_Record.dlfelbont_minosszeg == value)
                    return;

                m_Record.dlfelbont_minosszeg = value;
                // The notice name must match the property name exactly, because bindings look
                // properties up by this string.
                this.FirePropertyChanged("MinimumOssszeg");
            }
        }

        public string Jogosult
        {
            get { return m_Record.dlfelbont_jogosult; }
            set
            {
                if (m_Record.dlfelbont_jogosult == value)
                    return;

                m_Record.dlfelbont_jogosult = value;
                this.FirePropertyChanged("Jogosult");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultSzamlaszama
        {
            get { return m_Record.dlfelbont_jogszamla; }
            set
            {
                if (m_Record.dlfelbont_jogszamla == value)
                    return;

                m_Record.dlfelbont_jogszamla = value;
                this.FirePropertyChanged("JogosultSzamlaszama");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public bool Utalando
        {
            get
            {
                // Only 1 reads as true. The setter writes 1 or 0 and fires only when the stored
                // value actually changes.
                if (m_Record.dlfelbont_utalando == 1)
                    return true;
                else
                    return false;
            }

            set
            {
                if (value)
                {
                    if (m_Record.dlfelbont_utalando == 1)
                        return;
                    else
                        m_Record.dlfelbont_utalando = 1;

                    this.FirePropertyChanged("Utalando");
                }
                else
                {
                    if (m_Record.dlfelbont_utalando == 0)
                        return;
                    else
                        m_Record.dlfelbont_utalando = 0;

                    this.FirePropertyChanged("Utalando");
                }
            }
        }

        public string Kozlemeny
        {
            get { return m_Record.dlfelbont_kozl; }
            set
            {
                if (m_Record.dlfelbont_kozl == value)
                    return;

                m_Record.dlfelbont_kozl = value;
                this.FirePropertyChanged("Kozlemeny");
            }
        }

        public bool KellBehajtasiJutalek
        {
            get
            {
                // True only for BehajtasiJutalek.Van. Setting false writes None unless None is
                // already stored, so any other stored value reads as false.
                if (m_Record.dlfelbont_bejut == (short)BehajtasiJutalek.Van)
                    return true;
                else
                    return false;
            }

            set
            {
                if (value)
                {
                    if (m_Record.dlfelbont_bejut == (short)BehajtasiJutalek.Van)
                        return;
                    else
                        m_Record.dlfelbont_bejut = (short)BehajtasiJutalek.Van;

                    this.FirePropertyChanged("KellBehajtasiJutalek");
                }
                else
                {
                    if (m_Record.dlfelbont_bejut == (short)BehajtasiJutalek.None)
                        return;
                    else
                        m_Record.dlfelbont_bejut = (short)BehajtasiJutalek.None;

                    this.FirePropertyChanged("KellBehajtasiJutalek");
                }
            }
        }

        public cimtipus JogosultCim
        {
            get { return m_JogosultCim; }
            set
            {
                // No equality guard. The whole address object is replaced, so every address part
                // and JogosultSzoveg is announced, since all of them now read from the new object.
                m_JogosultCim = value;

                this.FirePropertyChanged("JogosultCim");
                this.FirePropertyChanged("JogosultOrszag");
                this.FirePropertyChanged("JogosultIrszam");
                this.FirePropertyChanged("JogosultTelepules");
                this.FirePropertyChanged("JogosultKozterulet");
                this.FirePropertyChanged("JogosultKozteruletJelleg");
                this.FirePropertyChanged("JogosultHazszam");
                this.FirePropertyChanged("JogosultEpulet");
                this.FirePropertyChanged("JogosultLepcsohaz");
                this.FirePropertyChanged("JogosultEmelet");
                this.FirePropertyChanged("JogosultAjto");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultOrszag
        {
            get { return m_JogosultCim.Orszag; }
            set
            {
                // Each address setter changes one part of m_JogosultCim in place and re-announces
                // JogosultSzoveg, which formats the whole address.
                if (m_JogosultCim.Orszag == value)
                    return;

                m_JogosultCim.Orszag = value;
                this.FirePropertyChanged("JogosultOrszag");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultIrszam
        {
            get { return m_JogosultCim.Irszam; }
            set
            {
                if (m_JogosultCim.Irszam == value)
                    return;

                m_JogosultCim.Irszam = value;
                this.FirePropertyChanged("JogosultIrszam");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultTelepules
        {
            get { return m_JogosultCim.Telepules; }
            set
            {
                if (m_JogosultCim.Telepules == value)
                    return;

                m_JogosultCim.Telepules = value;
                this.FirePropertyChanged("JogosultSzoveg");
                this.FirePropertyChanged("JogosultTelepules");
            }
        }

        public string JogosultKozterulet
        {
            get { return m_JogosultCim.Kozterulet; }
            set
            {
                if (m_JogosultCim.Kozterulet == value)
                    return;

                m_JogosultCim.Kozterulet = value;
                this.FirePropertyChanged("JogosultKozterulet");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultKozteruletJelleg
        {
            get { return m_JogosultCim.KozteruletJelleg; }
            set
            {
                if (m_JogosultCim.KozteruletJelleg == value)
                    return;

                m_JogosultCim.KozteruletJelleg = value;
                this.FirePropertyChanged("JogosultKozteruletJelleg");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultHazszam
        {
            get { return m_JogosultCim.Hazszam; }
            set
            {
                if (m_JogosultCim.Hazszam == value)
                    return;

                m_JogosultCim.Hazszam = value;
                this.FirePropertyChanged("JogosultHazszam");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultEpulet
        {
            get { return m_JogosultCim.Epulet; }
            set
            {
                if (m_JogosultCim.Epulet == value)
                    return;

                m_JogosultCim.Epulet = value;
                this.FirePropertyChanged("JogosultEpulet");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultLepcsohaz
        {
            get { return m_JogosultCim.Lepcsohaz; }
            set
            {
                if (m_JogosultCim.Lepcsohaz == value)
                    return;

                m_JogosultCim.Lepcsohaz = value;
                this.FirePropertyChanged("JogosultLepcsohaz");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultEmelet
        {
            get { return m_JogosultCim.Emelet; }
            set
            {
                if (m_JogosultCim.Emelet == value)
                    return;

                m_JogosultCim.Emelet = value;
                this.FirePropertyChanged("JogosultEmelet");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }

        public string JogosultAjto
        {
            get { return m_JogosultCim.Ajto; }
            set
            {
                if (m_JogosultCim.Ajto == value)
                    return;

                m_JogosultCim.Ajto = value;
                this.FirePropertyChanged("JogosultAjto");
                this.FirePropertyChanged("JogosultSzoveg");
            }
        }
        #endregion

        #region Belso tarolok


        
        public static ObservableCollection<KodTablaClass> LetiltasIdoszakos
        {
            // Pass the shared code tables from prgvar through, so FixSzazalekosSzoveg,
            // IdoszakosSzoveg and anything bound to these properties use the same lists.
            get { return prgvar.LetiltasIdoszakos; }
        }

        public static ObservableCollection<KodTablaClass> LetiltasFixSzaz
        {
            get { return prgvar.LetiltasFixSzaz; }
        }
        #endregion

        public override void BeginEdit()
        {
            // Copies every stored field into a new record, so later setter calls on m_Record leave
            // the snapshot untouched. Calling BeginEdit again mid-edit retakes the snapshot from
            // the current values, so a later CancelEdit returns only to that point.
            m_Cache = new DolgLetiltFelbont()
            {
                dolg_kod = m_Record.dolg_kod,
                dletilt_azon = m_Record.dletilt_azon,
                dlfelbont_azon = m_Record.dlfelbont_azon,
                dlfelbont_nev = m_Record.dlfelbont_nev,
                dlfelbont_fokovet = m_Record.dlfelbont_fokovet,
                dlfelbont_sorrend = m_Record.dlfelbont_sorrend,
                dlfelbont_fixszaz = m_Record.dlfelbont_fixszaz,
                dlfelbont_idoszakos = m_Record.dlfelbont_idoszakos,
                dlfelbont_idoszakosvege = m_Record.dlfelbont_idoszakosvege,
                dlfelbont_osszeg = m_Record.dlfelbont_osszeg,
                dlfelbont_szaz = m_Record.dlfelbont_szaz,
                dlfelbont_minosszeg = m_Record.dlfelbont_minosszeg,
                dlfelbont_jogosult = m_Record.dlfelbont_jogosult,
                dlfelbont_cim = m_Record.dlfelbont_cim,
                dlfelbont_jogszamla = m_Record.dlfelbont_jogszamla,
                dlfelbont_utalando = m_Record.dlfelbont_utalando,
                dlfelbont_kozl = m_Record.dlfelbont_kozl,
                dlfelbont_bejut = m_Record.dlfelbont_bejut
            };

            // The address is copied part by part into a new object because the address setters
            // change m_JogosultCim in place.
            m_JogosultCimCache = new cimtipus()
            {
                Orszag = m_JogosultCim.Orszag,
                Irszam = m_JogosultCim.Irszam,
                Telepules = m_JogosultCim.Telepules,
                Kozterulet = m_JogosultCim.Kozterulet,
                KozteruletJelleg = m_JogosultCim.KozteruletJelleg,
                Hazszam = m_JogosultCim.Hazszam,
                Epulet = m_JogosultCim.Epulet,
                Lepcsohaz = m_JogosultCim.Lepcsohaz,
                Emelet = m_JogosultCim.Emelet,
                Ajto = m_JogosultCim.Ajto
            };

            // From here on the private IsValid reports errors.
            this.m_InEditMode = true;
        }

        //DataGrid Esc lenyomasra lefutó visszalepes
        public override void CancelEdit()
        {
            // Restores the snapshot taken in BeginEdit by copying it back into the record, so the
            // grid sees every field as it was. Without a prior BeginEdit there is nothing to restore.
            if (m_Cache == null)
                return;

            // This copy mirrors the one in BeginEdit; a field added to the record must be added in
            // both places, or a cancel leaves its edited value in place.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.dletilt_azon = m_Cache.dletilt_azon;
            m_Record.dlfelbont_azon = m_Cache.dlfelbont_azon;
            m_Record.dlfelbont_nev = m_Cache.dlfelbont_nev;
            m_Record.dlfelbont_fokovet = m_Cache.dlfelbont_fokovet;
            m_Record.dlfelbont_sorrend = m_Cache.dlfelbont_sorrend;
            m_Record.dlfelbont_fixszaz = m_Cache.dlfelbont_fixszaz;
            m_Record.dlfelbont_idoszakos = m_Cache.dlfelbont_idoszakos;
            m_Record.dlfelbont_idoszakosvege = m_Cache.dlfelbont_idoszakosvege;
            m_Record.dlfelbont_osszeg = m_Cache.dlfelbont_osszeg;
            m_Record.dlfelbont_szaz = m_Cache.dlfelbont_szaz;
            m_Record.dlfelbont_minosszeg = m_Cache.dlfelbont_minosszeg;
            m_Record.dlfelbont_jogosult = m_Cache.dlfelbont_jogosult;
            m_Record.dlfelbont_cim = m_Cache.dlfelbont_cim;
            m_Record.dlfelbont_jogszamla = m_Cache.dlfelbont_jogszamla;
            m_Record.dlfelbont_utalando = m_Cache.dlfelbont_utalando;
            m_Record.dlfelbont_kozl = m_Cache.dlfelbont_kozl;
            m_Record.dlfelbont_bejut = m_Cache.dlfelbont_bejut;
            // Dropping the snapshot makes a second CancelEdit return at the guard above.
            m_Cache = null;
            m_InEditMode = false;

            // The snapshot object itself becomes the current address; no copy is needed because
            // the cache reference is cleared next.
            m_JogosultCim = m_JogosultCimCache;
            m_JogosultCimCache = null;

            // After the restore every bound property may have changed, so change notices go out for
            // all of them, derived texts included, or the grid keeps showing the edited values.
            this.FirePropertyChanged("DolgKod");
            this.FirePropertyChanged("FelbontAzon");
            this.FirePropertyChanged("FelbontNev");
            this.FirePropertyChanged("Fokoveteles");
            this.FirePropertyChanged("FelbontSorrend");
            this.FirePropertyChanged("Szazalekos");
            this.FirePropertyChanged("Idoszakos");
            this.FirePropertyChanged("IdoszakosVege");
            this.FirePropertyChanged("Osszeg");
            this.FirePropertyChanged("Szazalek");
            this.FirePropertyChanged("MinimumOssszeg");
            this.FirePropertyChanged("Jogosult");
            this.FirePropertyChanged("JogosultSzamlaszama");
            this.FirePropertyChanged("Utalando");
            this.FirePropertyChanged("Kozlemeny");
            this.FirePropertyChanged("KellBehajtasiJutalek");
            this.FirePropertyChanged("FixSzaz");
            this.FirePropertyChanged("FixSzazalekosSzoveg");
            this.FirePropertyChanged("DlFelbIdoszakos");
            this.FirePropertyChanged("IdoszakosSzoveg");
            this.FirePropertyChanged("JogosultCim");
            this.FirePropertyChanged("JogosultOrszag");
            this.FirePropertyChanged("JogosultIrszam");
            this.FirePropertyChanged("JogosultTelepules");
            this.FirePropertyChanged("JogosultKozterulet");
            this.FirePropertyChanged("JogosultKozteruletJelleg");
            this.FirePropertyChanged("JogosultHazszam");
            this.FirePropertyChanged("JogosultEpulet");
            this.FirePropertyChanged("JogosultLepcsohaz");
            this.FirePropertyChanged("JogosultEmelet");
            this.FirePropertyChanged("JogosultAjto");

            this.m_InEditMode = false;
        }

        public override void EndEdit()
        {
            // Keeps the edited values and drops only the snapshots. With m_Cache null a later
            // CancelEdit does nothing, and with m_InEditMode false validation stops reporting
            // errors.
            m_Cache = null;
            m_InEditMode = false;
            m_JogosultCimCache = null;

        }

        public string this[string propertyName]
        {
            get
            {
                // Called by IDataErrorInfo for each bound property; a null result means the cell
                // is valid.
                return this.IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // True when none of the five checked properties has an error. Outside an edit every
            // check returns null, so this is true whatever the content. Example: during an edit
            // with an empty FelbontNev it returns false.
            return
                string.IsNullOrEmpty(this.IsValid("FelbontNev")) &&
                string.IsNullOrEmpty(this.IsValid("Szazalek")) &&
                string.IsNullOrEmpty(this.IsValid("JogosultSzamlaszama")) &&
                string.IsNullOrEmpty(this.IsValid("FixSzaz")) &&
                string.IsNullOrEmpty(this.IsValid("DlFelbIdoszakos"));
        }

        private string IsValid(string propertyName)
        {
            // Inclusive upper bound: 0 and 100 pass, while 100.5 fails.
            var maxszaz = 100;
            string ret = null;

            if (this.m_InEditMode)
            {
                switch (propertyName)
                {
                    case "FelbontNev":
                        if (string.IsNullOrWhiteSpace(this.FelbontNev))
                        {
                            ret = "A megnevezést kötelező kitölteni!";
                        }

                        break;
                    case "Szazalek":
                        // Szazalek is nullable. A null value makes both lifted comparisons false,
                        // so an empty percentage passes. Example: 150 fails the upper bound and -1
                        // fails the lower one.
                        if (this.Szazalek < 0 || this.Szazalek > maxszaz)
                        {
                            ret = "A százaléknak 0 és 100 közé kell esnie!";
                        }
                        break;
                    case "JogosultSzamlaszama":
                        // An empty or whitespace account number is accepted without calling
                        // GiroEll. Only text that is present is checked, and a false result gives
                        // the error.
                        if (!string.IsNullOrWhiteSpace(this.JogosultSzamlaszama))
                        {
                            if (!SzamellClass.GiroEll(this.JogosultSzamlaszama))
                            {
                                ret = "Hibás bankszámlaszám!";
                            }
                        }

                        break;
                    case "FixSzaz":
                    case "DlFelbIdoszakos":
                        // Both property names share this check, so the message appears on both
                        // columns. The getters turn null into 0, so a null period flag together
                        // with FixSzaz 1 also fails.
                        if (this.DlFelbIdoszakos == 0 && this.FixSzaz == 1)
                        {
                            ret = "Az adott összeg erejéig tartó letiltás nem lehet százalékos!";
                        }

                        break;
                    // Any other property name has no rule and gets null.
                    default:
                        break;
                }
            }

            return ret;
        }

        public string Error
        {
            get
            {
                // No object-level message; errors are reported only per property through the
                // indexer.
                return null;
            }
        }
    }
}
