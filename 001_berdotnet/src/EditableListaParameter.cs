/*
 * Adapts a ListaParameter record for data binding and validation on list-parameter forms. Each
 * instance property reads from or writes to the wrapped record. Setters raise change notifications
 * for the property itself and for every property whose value or error text depends on it. They
 * also turn the record's short 0/1 flags into bools. Read-only bool properties derive display
 * switches from selector codes, and static properties pass through lookup collections taken from
 * prgvar. Validation goes through IDataErrorInfo: the indexer and IsValid() both call one private
 * switch whose extra rules depend on the list code given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet {
    /// <summary>
    /// ModelBase supplies FirePropertyChanged and the BeginEdit/CancelEdit/EndEdit members
    /// overridden below. IDataErrorInfo lets bindings ask for per-property error text through the
    /// string indexer and for object-level text through Error.
    /// </summary>
    public class EditableListaParameter : ModelBase, IDataErrorInfo {
        /// <summary>
        /// The record behind every instance property. Getters read its fields directly and this
        /// class keeps no copies, so Record always reflects what the setters have written.
        /// </summary>
        private ListaParameter m_Record;
        /// <summary>
        /// List code that selects the extra validation rules in IsValid(string). The parameterless
        /// constructor sets 0, which matches none of the codes tested there, so only the rules that
        /// ignore the list code apply.
        /// </summary>
        private int m_ListaKod;

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public EditableListaParameter(int ListaKod, ListaParameter par) {
            this.m_Record = par;
            m_ListaKod = ListaKod;
        }
        /// <summary>
        /// Starts from a fresh ListaParameter and list code 0. The list-specific date, KonyvelDat,
        /// KeszitDat, Formatum and TavolletiDatum checks therefore never fire for this instance.
        /// </summary>
        public EditableListaParameter() {
            this.m_Record = new ListaParameter();
            m_ListaKod = 0;
        }
        /// <summary>
        /// Besides itself, raises Datumig, KonyvelDat and Ev so that bindings re-read them and
        /// re-query their error text. The Datumig check compares against Datumtol, so a changed
        /// start date can make an end-date error appear or vanish.
        /// </summary>
        public DateTime? Datumtol {
            get { return m_Record.Datumtol; }
            set {
                // Nullable equality is true when both sides are null or both hold the same value.
                // Returning early keeps a repeated write from firing four notifications.
                if (m_Record.Datumtol == value) return;
                m_Record.Datumtol = value;
                FirePropertyChanged("Datumtol");
                FirePropertyChanged("Datumig");
                FirePropertyChanged("KonyvelDat");
                FirePropertyChanged("Ev");
            }
        }
        public DateTime? Datumig {
            get { return m_Record.Datumig; }
            set {
                // Same guard as the start date. A repeated value also skips the quarter-flag
                // recomputation below.
                if (m_Record.Datumig == value) return;
                m_Record.Datumig = value;
                FirePropertyChanged("Datumtol");
                FirePropertyChanged("Datumig");
                FirePropertyChanged("KonyvelDat");
                FirePropertyChanged("Ev");
                // The quarter flag is only recomputed when an end date is set. Clearing Datumig to
                // null leaves NegyedEvesBerenKivuliAtad at its previous value.
                if (m_Record.Datumig.HasValue) {
                    // Marks months that close a quarter. An end date in month 6 gives 6 % 3 == 0,
                    // so 1; month 5 gives 2, so 0. This overwrites any value set earlier through
                    // NegyedEvesBerenKivuliAtad, so a manual choice must be made after Datumig to
                    // stick. The cast is needed because the conditional expression yields int.
                    m_Record.NegyedEvesBerenKivuliAtad = (short)(m_Record.Datumig.Value.Month % 3 == 0 ? 1 : 0);
                    FirePropertyChanged("NegyedEvesBerenKivuliAtad");
                }
            }
        }
        /// <summary>
        /// Static pass-through to a prgvar lookup collection, like the other static
        /// ObservableCollection properties in this class. Being static, they can be bound
        /// independently of which record is loaded.
        /// </summary>
        public static ObservableCollection<KodTablaClass> AlkmodSzuresek {
            get { return prgvar.AlkmodSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> LetszamAlkmodSzuresek {
            get { return prgvar.LetszamAlkmodSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> EgyszerusitetFoglListaTipusok {
            get { return prgvar.EgyszerusitetFoglListaTipusok; }
        }
        public static ObservableCollection<KodTablaClass> SzabadsagListaTipusok {
            get { return prgvar.SzabadsagListaTipusok; }
        }
        public static ObservableCollection<KodTablaClass> FizbizListaTipusok {
            get { return prgvar.FizbizListaTipusok; }
        }
        public static ObservableCollection<KodTablaClass> FizbizJogcimForrasok {
            get { return prgvar.FizbizJogcimForrasok; }
        }
        public static ObservableCollection<KodTablaClass> DolgozoSzuresek {
            get { return prgvar.DolgozoSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> TanuloSzuresek {
            get { return prgvar.TanuloSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> JarasSzuresek {
            get { return prgvar.JarasSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> MteremtTipusok {
            get { return prgvar.MteremtTipusok; }
        }
        public static ObservableCollection<KodTablaClass> FigyelembevettDatumok {
            get { return prgvar.FigyelembevettDatumok; }
        }
        public static ObservableCollection<KodTablaClass> DolgozoIdokeretSzuresek {
            get { return prgvar.DolgozoIdokeretSzuresek; }
        }

        public static ObservableCollection<KodTablaClass> DolgAlkSzuresek {
            get { return prgvar.DolgAlkSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> KiesoidoSzuresek {
            get { return prgvar.KiesoidoSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> KedvezSzuresek {
            get { return prgvar.KedvezSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> KedvezSorrendek {
            get { return prgvar.KedvezSorrendek; }
        }
        public static ObservableCollection<KodTablaClass> SzabtipSzuresek {
            get { return prgvar.SzabtipSzuresek; }
        }
        public static ObservableCollection<KodTablaClass> TermSzemelySzuresek {
            get { return prgvar.TermSzemelySzuresek; }
        }
        public static ObservableCollection<KodTablaClass> FogadoProgramok {
            get { return prgvar.FogadoProgramok; }
        }
        public static ObservableCollection<KodTablaClass> KonyvelesFeladasSzervSzures {
            get { return prgvar.KonyvelesFeladasSzervSzures; }
        }
        public static ObservableCollection<KodTablaClass> Honapok {
            get { return prgvar.Honapok; }
        }
        public static ObservableCollection<KodTablaClass> DolgAlkSzuresekTavolletihez {
            get { return prgvar.DolgAlkSzuresekTavolletihez; }
        }
        public static ObservableCollection<KodTablaClass> DolgAlkSzuresekIdoadatImporthoz { 
            get { return prgvar.DolgAlkSzuresekIdoadatImporthoz; }
        }
        public static ObservableCollection<KodTablaClass> TavolletiListaSorrendek {
            get { return prgvar.TavolletiListaSorrendek; }
        }
        /// <summary>
        /// Gives callers the record that all setters have written into. The values are the same
        /// ones the properties of this class show.
        /// </summary>
        public ListaParameter Record {
            get { return m_Record; }
        }
        public static ObservableCollection<KodTablaClass> OnkentesSzuresek {
            get { return prgvar.OnkentesSzuresek; }
        }
        /// <summary>
        /// Flag pattern shared by the bool properties below: the record holds a short, and only 1
        /// reads as true. The setter returns early only for stored 1 with true or stored 0 with
        /// false. So a stored 2 reads false, and setting false still writes 0 and notifies.
        /// </summary>
        public bool IdoszakbanAktiv {
            get { return m_Record.IdoszakbanAktiv == 1; }
            set {
                if ((m_Record.IdoszakbanAktiv == 1 && value)
                    || (m_Record.IdoszakbanAktiv == 0 && !value))
                    return;
                // The conditional yields int, hence the cast back to the record's short field.
                m_Record.IdoszakbanAktiv = (short)(value ? 1 : 0);
                FirePropertyChanged("IdoszakbanAktiv");
            }
        }

        public bool BerSzamfejtett {
            get { return m_Record.BerSzamfejtett == 1; }
            set {
                if ((m_Record.BerSzamfejtett == 1 && value)
                    || (m_Record.BerSzamfejtett == 0 && !value))
                    return;
                m_Record.BerSzamfejtett = (short)(value ? 1 : 0);
                FirePropertyChanged("BerSzamfejtett");
            }
        }
        /// <summary>
        /// No equality guard here, so every assignment notifies even when the value is unchanged;
        /// the same holds for the next few setters.
        /// </summary>
        public short BevallasJellege {
            get { return m_Record.BevallasJellege; }
            set { 
                m_Record.BevallasJellege =  value;
                FirePropertyChanged("BevallasJellege");
            }
        }
        public short BevallasGyakorisaga {
            get { return m_Record.BevallasGyakorisaga; }
            set {
                m_Record.BevallasGyakorisaga = value;
                FirePropertyChanged("BevallasGyakorisaga");
            }
        }
        /// <summary>
        /// Also written by the Datumig setter, which derives it from the end month. A value set
        /// here lasts until Datumig next receives a non-null date.
        /// </summary>
        public short NegyedEvesBerenKivuliAtad {
            get { return m_Record.NegyedEvesBerenKivuliAtad; }
            set {
                m_Record.NegyedEvesBerenKivuliAtad = value;
                FirePropertyChanged("NegyedEvesBerenKivuliAtad");
            }
        }
        public string DevrovNev {
            get { return m_Record.DevrovNev; }
            set {
                m_Record.DevrovNev = value;
                FirePropertyChanged("DevrovNev");
            }
        }
        /// <summary>
        /// Raises RogzitDevizat too, because that flag is computed from this code.
        /// </summary>
        public short DevizaLista {
            get { return m_Record.DevizaLista; }
            set {
                m_Record.DevizaLista = value;
                FirePropertyChanged("DevizaLista");
                FirePropertyChanged("RogzitDevizat");
            }
        }
        /// <summary>
        /// True only for code 1; every other value, including 0, reads false. It is read-only, so
        /// it changes only through DevizaLista.
        /// </summary>
        public bool RogzitDevizat {
            get { return m_Record.DevizaLista == 1; }
        }

        /// <summary>
        /// For some list codes the date and KonyvelDat checks require the date's year to equal Ev.
        /// Changing the year therefore re-raises those properties to refresh their errors. For
        /// example, under list 698 a start date in the year before Ev fails until one of the two is
        /// changed.
        /// </summary>
        public short Ev {
            get { return m_Record.Ev; }
            set {
                if (m_Record.Ev == value) return;
                m_Record.Ev = value;
                FirePropertyChanged("Ev");
                FirePropertyChanged("Datumtol");
                FirePropertyChanged("Datumig");
                FirePropertyChanged("KonyvelDat");
            }
        }
        public short Honap {
            get { return m_Record.Honap; }
            set {
                if (m_Record.Honap == value) return;
                m_Record.Honap = value;
                FirePropertyChanged("Honap");
            }
        }
        /// <summary>
        /// AlkmodraSzur is true for 1 or 2 and LetszamAlkmodraSzur only for 2, so both are
        /// re-raised. Alkmodok is re-raised because its error depends on this code.
        /// </summary>
        public short AlkmodSzures {
            get { return m_Record.AlkmodSzures; }
            set {
                if (m_Record.AlkmodSzures == value) return;
                m_Record.AlkmodSzures = value;
                FirePropertyChanged("AlkmodSzures");
                FirePropertyChanged("AlkmodraSzur");
                FirePropertyChanged("Alkmodok");
                FirePropertyChanged("LetszamAlkmodraSzur");
            }
        }
        public bool AlkmodraSzur {
            // Codes 1 and 2 both turn on filtering by application mode; any other value, including
            // 0, turns it off.
            get { return m_Record.AlkmodSzures == 1 || m_Record.AlkmodSzures == 2; }
        }
        public bool LetszamAlkmodraSzur {
            // Only code 2. Code 1 sets AlkmodraSzur but not this flag.
            get { return m_Record.AlkmodSzures == 2; }
        }
        public string Alkmodok {
            get { return m_Record.Alkmodok; }
            set {
                // String comparison is by value, so setting the same text again does nothing.
                if (m_Record.Alkmodok == value) return;
                m_Record.Alkmodok = value;
                FirePropertyChanged("Alkmodok");
                // Re-raises AlkmodSzures because IsValid reports the empty-selection error under
                // both names.
                FirePropertyChanged("AlkmodSzures");
            }
        }
        public bool KiesoIs {
            get { return m_Record.KiesoIs == 1; }
            set {
                if ((m_Record.KiesoIs == 1 && value)
                    || (m_Record.KiesoIs == 0 && !value))
                    return;
                m_Record.KiesoIs = (short)(value ? 1 : 0);
                FirePropertyChanged("KiesoIs");
            }
        }
        /// <summary>
        /// Szellemi and Fizikai share one rule: at least one must be set. Each setter therefore
        /// re-raises its partner so the partner's error text refreshes. No/Ferfi and
        /// Magyar/Kulfoldi are paired the same way.
        /// </summary>
        public bool Szellemi {
            get { return m_Record.Szellemi == 1; }
            set {
                if ((m_Record.Szellemi == 1 && value)
                    || (m_Record.Szellemi == 0 && !value))
                    return;
                m_Record.Szellemi = (short)(value ? 1 : 0);
                FirePropertyChanged("Szellemi");
                FirePropertyChanged("Fizikai");
            }
        }
        public bool Fizikai {
            get { return m_Record.Fizikai == 1; }
            set {
                if ((m_Record.Fizikai == 1 && value)
                    || (m_Record.Fizikai == 0 && !value))
                    return;
                m_Record.Fizikai = (short)(value ? 1 : 0);
                FirePropertyChanged("Fizikai");
                FirePropertyChanged("Szellemi");
            }
        }
        /// <summary>
        /// Paired with Ferfi under the at-least-one rule, so Ferfi is re-raised as well.
        /// </summary>
        public bool No {
            get { return m_Record.No == 1; }
            set {
                if ((m_Record.No == 1 && value)
                    || (m_Record.No == 0 && !value))
                    return;
                m_Record.No = (short)(value ? 1 : 0);
                FirePropertyChanged("No");
                FirePropertyChanged("Ferfi");
            }
        }
        public bool Ferfi {
            get { return m_Record.Ferfi == 1; }
            set {
                if ((m_Record.Ferfi == 1 && value)
                    || (m_Record.Ferfi == 0 && !value))
                    return;
                m_Record.Ferfi = (short)(value ? 1 : 0);
                FirePropertyChanged("Ferfi");
                FirePropertyChanged("No");
            }
        }
        /// <summary>
        /// Paired with Kulfoldi under the at-least-one rule; each setter re-raises the other.
        /// </summary>
        public bool Magyar {
            get { return m_Record.Magyar == 1; }
            set {
                if ((m_Record.Magyar == 1 && value)
                    || (m_Record.Magyar == 0 && !value))
                    return;
                m_Record.Magyar = (short)(value ? 1 : 0);
                FirePropertyChanged("Magyar");
                FirePropertyChanged("Kulfoldi");
            }
        }
        public bool Kulfoldi {
            get { return m_Record.Kulfoldi == 1; }
            set {
                if ((m_Record.Kulfoldi == 1 && value)
                    || (m_Record.Kulfoldi == 0 && !value))
                    return;
                m_Record.Kulfoldi = (short)(value ? 1 : 0);
                FirePropertyChanged("Kulfoldi");
                FirePropertyChanged("Magyar");
            }
        }
        /// <summary>
        /// The three working-time flags share one rule requiring at least one of them. Each of the
        /// three setters re-raises the other two.
        /// </summary>
        public bool TeljesMunkaidos {
            get { return m_Record.TeljesMunkaidos == 1; }
            set {
                if ((m_Record.TeljesMunkaidos == 1 && value)
                    || (m_Record.TeljesMunkaidos == 0 && !value))
                    return;
                m_Record.TeljesMunkaidos = (short)(value ? 1 : 0);
                FirePropertyChanged("TeljesMunkaidos");
                FirePropertyChanged("Reszmunkaidos");
                FirePropertyChanged("Reszmunkaidos15alatt");
            }
        }
        public bool Reszmunkaidos {
            get { return m_Record.Reszmunkaidos == 1; }
            set {
                if ((m_Record.Reszmunkaidos == 1 && value)
                    || (m_Record.Reszmunkaidos == 0 && !value))
                    return;
                m_Record.Reszmunkaidos = (short)(value ? 1 : 0);
                FirePropertyChanged("Reszmunkaidos");
                FirePropertyChanged("TeljesMunkaidos");
                FirePropertyChanged("Reszmunkaidos15alatt");
            }
        }
        /// <summary>
        /// Third member of the working-time rule. Clearing it while the other two are 0 produces
        /// the error on all three.
        /// </summary>
        public bool Reszmunkaidos15alatt {
            get { return m_Record.Reszmunkaidos15alatt == 1; }
            set {
                if ((m_Record.Reszmunkaidos15alatt == 1 && value)
                    || (m_Record.Reszmunkaidos15alatt == 0 && !value))
                    return;
                m_Record.Reszmunkaidos15alatt = (short)(value ? 1 : 0);
                FirePropertyChanged("Reszmunkaidos15alatt");
                FirePropertyChanged("Reszmunkaidos");
                FirePropertyChanged("TeljesMunkaidos");
            }
        }
        /// <summary>
        /// No equality guard; every assignment notifies.
        /// </summary>
        public DateTime? FizBizDatum {
            get { return m_Record.FizBizDatum; }
            set {
                m_Record.FizBizDatum = value;
                FirePropertyChanged("FizBizDatum");
            }
        }
        /// <summary>
        /// Nullable code from which OsszesDolgozo and KijeloltDolgozok are derived, so both are
        /// re-raised. A null value matches neither enum member, so both read false.
        /// </summary>
        public short? DolgozoSzures {
            get { return m_Record.DolgozoSzures; }
            set {
                if (m_Record.DolgozoSzures == value) return;
                m_Record.DolgozoSzures = value;
                FirePropertyChanged("DolgozoSzures");
                FirePropertyChanged("OsszesDolgozo");
                FirePropertyChanged("KijeloltDolgozok");
            }
        }
        /// <summary>
        /// OsszesJaras is true only for 0; null and any other code read false.
        /// </summary>
        public short? JarasSzures {
            get { return m_Record.JarasSzures; }
            set {
                if (m_Record.JarasSzures == value) return;
                m_Record.JarasSzures = value;
                FirePropertyChanged("JarasSzures");
                FirePropertyChanged("OsszesJaras");
            }
        }
        /// <summary>
        /// ReszletesKell depends on this type, so it is re-raised alongside.
        /// </summary>
        public short MteremtTipus {
            get { return m_Record.MteremtTipus; }
            set {
                if (m_Record.MteremtTipus == value) return;
                m_Record.MteremtTipus = value;
                FirePropertyChanged("MteremtTipus");
                FirePropertyChanged("ReszletesKell");
                
            }
        }
        /// <summary>
        /// True for exactly four MunkahelyMegtartasTipus members. The short is compared with each
        /// enum value cast to int, and any other type reads false.
        /// </summary>
        public bool ReszletesKell {
            get { return (m_Record.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusBert || m_Record.MteremtTipus == (int)MunkahelyMegtartasTipus.eIfiPlusLakas || 
                m_Record.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusUt || m_Record.MteremtTipus == (int)MunkahelyMegtartasTipus.eIftPlusKepz); }
        }

        public short Reszletes {
            get { return m_Record.Reszletes; }
            set {
                if (m_Record.Reszletes == value) return;
                m_Record.Reszletes = value;
                FirePropertyChanged("Reszletes");
            }
        }
        public short FigyelembevettDatum {
            get { return m_Record.FigyelembevettDatum; }
            set {
                if (m_Record.FigyelembevettDatum == value) return;
                m_Record.FigyelembevettDatum = value;
                FirePropertyChanged("FigyelembevettDatum");
            }
        }
        /// <summary>
        /// KellKijelol treats 1, 2 or 3 as needing a selection and is re-raised here. Null, 0 and
        /// other codes read false.
        /// </summary>
        public short? DolgAlkSzures {
            get { return m_Record.DolgAlkSzures; }
            set {
                if (m_Record.DolgAlkSzures == value) return;
                m_Record.DolgAlkSzures = value;
                FirePropertyChanged("DolgAlkSzures");
                FirePropertyChanged("KellKijelol");
            }

        }
        public short? TermSzemelySzures {
            get { return m_Record.TermSzemelySzures; }
            set {
                if (m_Record.TermSzemelySzures == value) return;
                m_Record.TermSzemelySzures = value;
                FirePropertyChanged("TermSzemelySzures");
            }
        }
        public bool OsszesDolgozo {
            // Compares with the DolgozoSzuresTipus.osszes value cast to short. A null filter never
            // equals it, so the result is false.
            get { return m_Record.DolgozoSzures == (short)DolgozoSzuresTipus.osszes; }
        }
        public bool KijeloltDolgozok {
            // Same comparison against DolgozoSzuresTipus.dolgozo. At most one of the two derived
            // flags can be true.
            get { return m_Record.DolgozoSzures == (short)DolgozoSzuresTipus.dolgozo; }
        }
        public bool OsszesJaras {
            get { return m_Record.JarasSzures == 0; }
        }
        public bool KellKijelol {
            get { return m_Record.DolgAlkSzures == 1 || m_Record.DolgAlkSzures == 2 || m_Record.DolgAlkSzures == 3; }
        }
        public string FizbizSzoveg {
            get { return m_Record.FizbizSzoveg; }
            set {
                if (m_Record.FizbizSzoveg == value) return;
                m_Record.FizbizSzoveg = value;
                FirePropertyChanged("FizbizSzoveg");
            }
        }
        public bool OpcionalisKell {
            get { return m_Record.OpcionalisKell == 1; }
            set {
                if ((m_Record.OpcionalisKell == 1 && value)
                    || (m_Record.OpcionalisKell == 0 && !value))
                    return;
                m_Record.OpcionalisKell = (short)(value ? 1 : 0);
                FirePropertyChanged("OpcionalisKell");
            }
        }
        public bool Jarasonkent {
            get { return m_Record.Jarasonkent == 1; }
            set {
                if ((m_Record.Jarasonkent == 1 && value)
                    || (m_Record.Jarasonkent == 0 && !value))
                    return;
                m_Record.Jarasonkent = (short)(value ? 1 : 0);
                FirePropertyChanged("Jarasonkent");
            }
        }
        public bool Szervezetiegysegenkent {
            get { return m_Record.Szervezetiegysegenkent == 1; }
            set {
                if ((m_Record.Szervezetiegysegenkent == 1 && value)
                    || (m_Record.Szervezetiegysegenkent == 0 && !value))
                    return;
                m_Record.Szervezetiegysegenkent = (short)(value ? 1 : 0);
                FirePropertyChanged("Szervezetiegysegenkent");
            }
        }
        public bool CsakNullaNemKell {
            get { return m_Record.CsakNullaNemKell == 1; }
            set {
                if ((m_Record.CsakNullaNemKell == 1 && value)
                    || (m_Record.CsakNullaNemKell == 0 && !value))
                    return;
                m_Record.CsakNullaNemKell = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakNullaNemKell");
            }
        }
        public bool HatterNemKell {
            get { return m_Record.HatterNemKell == 1; }
            set {
                if ((m_Record.HatterNemKell == 1 && value)
                    || (m_Record.HatterNemKell == 0 && !value))
                    return;
                m_Record.HatterNemKell = (short)(value ? 1 : 0);
                FirePropertyChanged("HatterNemKell");
            }
        }
        public bool Sorszamoz {
            get { return m_Record.Sorszamoz == 1; }
            set {
                if ((m_Record.Sorszamoz == 1 && value)
                    || (m_Record.Sorszamoz == 0 && !value))
                    return;
                m_Record.Sorszamoz = (short)(value ? 1 : 0);
                FirePropertyChanged("Sorszamoz");
            }
        }
        /// <summary>
        /// Re-raises the date fields and Ev. For list 698 its own check compares against Datumig
        /// and Ev, so the Datumig and Ev setters re-raise it in turn.
        /// </summary>
        public DateTime? KonyvelDat {
            get { return m_Record.KonyvelDat; }
            set {
                if (m_Record.KonyvelDat == value) return;
                m_Record.KonyvelDat = value;
                FirePropertyChanged("KonyvelDat");
                FirePropertyChanged("Datumtol");
                FirePropertyChanged("Datumig");
                FirePropertyChanged("Ev");
            }
        }
        /// <summary>
        /// SzervreSzur is true only for code 1 and is re-raised with it.
        /// </summary>
        public short SzervSzures {
            get { return m_Record.SzervSzures; }
            set {
                if (m_Record.SzervSzures == value) return;
                m_Record.SzervSzures = value;
                FirePropertyChanged("SzervSzures");
                FirePropertyChanged("SzervreSzur");
            }
        }
        public bool SzervreSzur {
            get { return m_Record.SzervSzures == 1; }
        }
        public short SzervezetKell {
            get { return m_Record.SzervezetKell; }
            set {
                if (m_Record.SzervezetKell == value) return;
                m_Record.SzervezetKell = value;
                FirePropertyChanged("SzervezetKell");
            }
        }
        public short MunkaszamKell {
            get { return m_Record.MunkaszamKell; }
            set {
                if (m_Record.MunkaszamKell == value) return;
                m_Record.MunkaszamKell = value;
                FirePropertyChanged("MunkaszamKell");
            }
        }
        /// <summary>
        /// UjEgyke reads codes 2 and 3, and Novitax reads code 5. Both are re-raised here because
        /// they are computed from this code.
        /// </summary>
        public short FogadoProgram {
            get { return m_Record.FogadoProgram; }
            set {
                if (m_Record.FogadoProgram == value) return;
                m_Record.FogadoProgram = value;
                FirePropertyChanged("FogadoProgram");
                FirePropertyChanged("UjEgyke");
                FirePropertyChanged("Novitax");
            }
        }
        public bool NemKellMunkaszamBontas {
            get { return m_Record.NemKellMunkaszamBontas == 1; }
            set {
                if ((m_Record.NemKellMunkaszamBontas == 1 && value)
                    || (m_Record.NemKellMunkaszamBontas == 0 && !value))
                    return;
                m_Record.NemKellMunkaszamBontas = (short)(value ? 1 : 0);
                FirePropertyChanged("NemKellMunkaszamBontas");
            }
        }
        public bool MunkaszamKoltseghelybe {
            get { return m_Record.MunkaszamKoltseghelybe == 1; }
            set {
                if ((m_Record.MunkaszamKoltseghelybe == 1 && value)
                    || (m_Record.MunkaszamKoltseghelybe == 0 && !value))
                    return;
                m_Record.MunkaszamKoltseghelybe = (short)(value ? 1 : 0);
                FirePropertyChanged("MunkaszamKoltseghelybe");
            }
        }
        /// <summary>
        /// Guarded flag; the stored short is 1 when true and 0 when false.
        /// </summary>
        public bool UjEgykeGyujtve {
            get { return m_Record.UjEgykeGyujtve == 1; }
            set {
                if ((m_Record.UjEgykeGyujtve == 1 && value)
                    || (m_Record.UjEgykeGyujtve == 0 && !value))
                    return;
                m_Record.UjEgykeGyujtve = (short)(value ? 1 : 0);
                FirePropertyChanged("UjEgykeGyujtve");
            }
        }
        /// <summary>
        /// Plain text pass-through with a by-value guard, like the other string properties that
        /// follow.
        /// </summary>
        public string UjEgykeNaplo {
            get { return m_Record.UjEgykeNaplo; }
            set {
                if (m_Record.UjEgykeNaplo == value) return;
                m_Record.UjEgykeNaplo = value;
                FirePropertyChanged("UjEgykeNaplo");
            }
        }
        public string UjEgykeUtvonal {
            get { return m_Record.UjEgykeUtvonal; }
            set {
                if (m_Record.UjEgykeUtvonal == value) return;
                m_Record.UjEgykeUtvonal = value;
                FirePropertyChanged("UjEgykeUtvonal");
            }
        }
        public string Utalas_Ber {
            get { return m_Record.Utalas_Ber; }
            set {
                if (m_Record.Utalas_Ber == value) return;
                m_Record.Utalas_Ber = value;
                FirePropertyChanged("Utalas_Ber");
            }
        }
        public string Utalas_Letiltas {
            get { return m_Record.Utalas_Letiltas; }
            set {
                if (m_Record.Utalas_Letiltas == value) return;
                m_Record.Utalas_Letiltas = value;
                FirePropertyChanged("Utalas_Letiltas");
            }
        }
        public string Utalas_Jarulek {
            get { return m_Record.Utalas_Jarulek; }
            set {
                if (m_Record.Utalas_Jarulek == value) return;
                m_Record.Utalas_Jarulek = value;
                FirePropertyChanged("Utalas_Jarulek");
            }
        }
        public string Utalas_SzepKartya {
            get { return m_Record.Utalas_SzepKartya; }
            set {
                if (m_Record.Utalas_SzepKartya == value) return;
                m_Record.Utalas_SzepKartya = value;
                FirePropertyChanged("Utalas_SzepKartya");
            }
        }
        public string Utalas_Lakhatasi {
            get { return m_Record.Utalas_Lakhatasi; }
            set {
                if (m_Record.Utalas_Lakhatasi == value) return;
                m_Record.Utalas_Lakhatasi = value;
                FirePropertyChanged("Utalas_Lakhatasi");
            }
        }
        public string UjEgykeCegSorsz {
            get { return m_Record.UjEgykeCegSorsz; }
            set {
                if (m_Record.UjEgykeCegSorsz == value) return;
                m_Record.UjEgykeCegSorsz = value;
                FirePropertyChanged("UjEgykeCegSorsz");
            }
        }
        public bool UjEgyke {
            // Read-only; it changes only through FogadoProgram, which raises its notification.
            get { return m_Record.FogadoProgram == 2 || m_Record.FogadoProgram == 3; }
        }
        public bool Novitax {
            get { return m_Record.FogadoProgram == 5; }
        }
        /// <summary>
        /// Unlike most codes here, this one is an int in the record.
        /// </summary>
        public int FeladParamTipus {
            get { return m_Record.FeladParamTipus; }
            set {
                if (m_Record.FeladParamTipus == value) return;
                m_Record.FeladParamTipus = value;
                FirePropertyChanged("FeladParamTipus");
            }
        }
        /// <summary>
        /// Compared by reference. Assigning the same list instance returns early, and adding or
        /// removing items raises nothing. Bound views therefore see content changes only after a
        /// new list is assigned.
        /// </summary>
        public List<string> KivalJogcimek {
            get { return m_Record.KivalJogcimek; }
            set {
                if (m_Record.KivalJogcimek == value) return;
                m_Record.KivalJogcimek = value;
                FirePropertyChanged("KivalJogcimek");
            }
        }
        /// <summary>
        /// Same reference semantics as KivalJogcimek.
        /// </summary>
        public List<string> KivalMunkaszamok {
            get { return m_Record.KivalMunkaszamok; }
            set {
                if (m_Record.KivalMunkaszamok == value) return;
                m_Record.KivalMunkaszamok = value;
                FirePropertyChanged("KivalMunkaszamok");
            }
        }
        public static ObservableCollection<KodTablaClass> OutputFormatumok {
            get { return prgvar.Outputformatumok; }
        }
        public static ObservableCollection<KodTablaClass> OutputFormatumokBovebb {
            get { return prgvar.OutputformatumokBovebb; }
        }
        public static ObservableCollection<KodTablaClass> OutputFormatumokSzukebb {
            get { return prgvar.OutputformatumokSzukebb; }
        }
        public static ObservableCollection<KodTablaClass> ListaFormatumok {
            get { return prgvar.ListaFormatumok; }
        }
        public static ObservableCollection<KodTablaClass> MunkaszamKartonBontasok {
            get { return prgvar.MunkaszamKartonBontasok; }
        }
        /// <summary>
        /// Formatum and FizbizListaFajta share the list-662 rule, so each re-raises the other. The
        /// EgyszerusitettFoglalkoztatasListaFajta setter also writes this field directly.
        /// </summary>
        public short Formatum {
            get { return m_Record.Formatum; }
            set {
                if (m_Record.Formatum == value) return;
                m_Record.Formatum = value;
                FirePropertyChanged("Formatum");
                FirePropertyChanged("FizbizListaFajta");
            }
        }
        public short MunkaszamKartonBontas {
            get { return m_Record.MunkaszamKartonBontas; }
            set {
                if (m_Record.MunkaszamKartonBontas == value) return;
                m_Record.MunkaszamKartonBontas = value;
                FirePropertyChanged("MunkaszamKartonBontas");
            }
        }
        /// <summary>
        /// KiesreSzur is true only for code 1.
        /// </summary>
        public short KiesSzures {
            get { return m_Record.KiesSzures; }
            set {
                if (m_Record.KiesSzures == value) return;
                m_Record.KiesSzures = value;
                FirePropertyChanged("KiesSzures");
                FirePropertyChanged("KiesreSzur");
            }
        }
        public bool KiesreSzur {
            get { return m_Record.KiesSzures == 1; }
        }
        public short KedvezSorrend {
            get { return m_Record.KedvezSorrend; }
            set {
                if (m_Record.KedvezSorrend == value) return;
                m_Record.KedvezSorrend = value;
                FirePropertyChanged("KedvezSorrend");
            }
        }
        /// <summary>
        /// KedvezreSzur is true only for code 1 and is re-raised with it.
        /// </summary>
        public short KedvezSzures {
            get { return m_Record.KedvezSzures; }
            set {
                if (m_Record.KedvezSzures == value) return;
                m_Record.KedvezSzures = value;
                FirePropertyChanged("KedvezSzures");
                FirePropertyChanged("KedvezreSzur");
            }
        }
        public bool KedvezreSzur {
            get { return m_Record.KedvezSzures == 1; }
        }
        /// <summary>
        /// SzabadsagTipusSzur is true only for code 1.
        /// </summary>
        public short SzabadsagTipusSzures {
            get { return m_Record.SzabadsagTipusSzures; }
            set {
                if (m_Record.SzabadsagTipusSzures == value) return;
                m_Record.SzabadsagTipusSzures = value;
                FirePropertyChanged("SzabadsagTipusSzures");
                FirePropertyChanged("SzabadsagTipusSzur");
            }
        }
        public bool SzabadsagTipusSzur {
            get { return m_Record.SzabadsagTipusSzures == 1; }
        }
        /// <summary>
        /// Unlike the guarded flags, this setter always writes 1 or 0 and notifies, even when
        /// nothing changed.
        /// </summary>
        public bool SzabadsagOsszevonas {
            get { return m_Record.SzabadsagOsszevonas == 1; }
            set {
                m_Record.SzabadsagOsszevonas = (short)(value ? 1 : 0);
                FirePropertyChanged("SzabadsagOsszevonas");
            }
        }

        /// <summary>
        /// Any non-zero kind forces the record's Formatum to Pdf. It is written straight into the
        /// record, so the Formatum setter's guard and notifications are bypassed, and Formatum is
        /// raised by hand below. Going back to 0 keeps Pdf rather than restoring the earlier
        /// format.
        /// </summary>
        public short EgyszerusitettFoglalkoztatasListaFajta {
            get { return m_Record.EgyszerusitettFoglalkoztatasListaFajta; }
            set {
                if (m_Record.EgyszerusitettFoglalkoztatasListaFajta == value) return;
                m_Record.EgyszerusitettFoglalkoztatasListaFajta = value;
                if (m_Record.EgyszerusitettFoglalkoztatasListaFajta != 0) { 
                    m_Record.Formatum = (short)ListaFormatumTipus.Pdf;
                }
                FirePropertyChanged("EgyszerusitettFoglalkoztatasListaFajta");
                FirePropertyChanged("EgyszerusitettListaFormatumElerheto");
                FirePropertyChanged("Formatum");
            }
        }
        /// <summary>
        /// Unguarded like SzabadsagOsszevonas: always writes and notifies.
        /// </summary>
        public bool EgyszerusitettNapokOsszevonva {
            get { return m_Record.EgyszerusitettNapokOsszevonva == 1; }
            set {
                m_Record.EgyszerusitettNapokOsszevonva = (short)(value ? 1 : 0);
                FirePropertyChanged("EgyszerusitettNapokOsszevonva");
            }
        }
        
        public bool EgyszerusitettListaFormatumElerheto {
            // True only while EgyszerusitettFoglalkoztatasListaFajta is 0, which is exactly when
            // that setter leaves Formatum alone.
            get { return m_Record.EgyszerusitettFoglalkoztatasListaFajta == 0; }
        }
        public short SzabadsagListaFajta {
            get { return m_Record.SzabadsagListaFajta; }
            set {
                if (m_Record.SzabadsagListaFajta == value) return;
                m_Record.SzabadsagListaFajta = value;
                FirePropertyChanged("SzabadsagListaFajta");
                FirePropertyChanged("KellOraNapBeker");
            }
        }
        public bool KellOraNapBeker {
            // True only for kind 0; the SzabadsagListaFajta setter re-raises it.
            get { return m_Record.SzabadsagListaFajta == 0; }
        }
        /// <summary>
        /// Re-raises Formatum because the list-662 rule reports the same combination under both
        /// names.
        /// </summary>
        public short FizbizListaFajta {
            get { return m_Record.FizbizListaFajta; }
            set {
                if (m_Record.FizbizListaFajta == value) return;
                m_Record.FizbizListaFajta = value;
                FirePropertyChanged("FizbizListaFajta");
                FirePropertyChanged("Formatum");
            }
        }
        public short FizbizJogcimFrom {
            get { return m_Record.FizbizJogcimFrom; }
            set {
                if (m_Record.FizbizJogcimFrom == value) return;
                m_Record.FizbizJogcimFrom = value;
                FirePropertyChanged("FizbizJogcimFrom");
            }
        }

        public string KozteherJogcim {
            get { return m_Record.KozteherJogcim; }
            set {
                if (m_Record.KozteherJogcim == value) return;
                m_Record.KozteherJogcim = value;
            }
        }

        public string KifizNettoJogcim {
            get { return m_Record.KifizNettoJogcim; }
            set {
                if (m_Record.KifizNettoJogcim == value) return;
                m_Record.KifizNettoJogcim = value;
                FirePropertyChanged("KifizNettoJogcim");
            }
        }
        /// <summary>
        /// Required for list codes 675, 676, 677 and 686; other lists accept null.
        /// </summary>
        public DateTime? KeszitDat {
            get { return m_Record.KeszitDat; }
            set {
                if (m_Record.KeszitDat == value) return;
                m_Record.KeszitDat = value;
                FirePropertyChanged("KeszitDat");
            }
        }
        public bool OrakListan {
            get { return m_Record.OrakListan == 1; }
            set {
                if ((m_Record.OrakListan == 1 && value)
                    || (m_Record.OrakListan == 0 && !value))
                    return;
                m_Record.OrakListan = (short)(value ? 1 : 0);
                FirePropertyChanged("OrakListan");
            }
        }
        public bool NapokListan {
            get { return m_Record.NapokListan == 1; }
            set {
                if ((m_Record.NapokListan == 1 && value)
                    || (m_Record.NapokListan == 0 && !value))
                    return;
                m_Record.NapokListan = (short)(value ? 1 : 0);
                FirePropertyChanged("NapokListan");
            }
        }
        public bool Rovidit {
            get { return m_Record.Rovidit == 1; }
            set {
                if ((m_Record.Rovidit == 1 && value)
                    || (m_Record.Rovidit == 0 && !value))
                    return;
                m_Record.Rovidit = (short)(value ? 1 : 0);
                FirePropertyChanged("Rovidit");
            }
        }
        public short Fekvo {
            get { return m_Record.Fekvo; }
            set {
                if (m_Record.Fekvo == value) return;
                m_Record.Fekvo = value;
                FirePropertyChanged("Fekvo");
            }
        }
        public bool CsakIdokeretes {
            get { return m_Record.CsakIdokeretes == 1; }
            set {
                if ((m_Record.CsakIdokeretes == 1 && value)
                    || (m_Record.CsakIdokeretes == 0 && !value))
                    return;
                m_Record.CsakIdokeretes = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakIdokeretes");
            }
        }
        public bool CsakAktivLetiltas {
            get { return m_Record.CsakAktivLetiltas == 1; }
            set {
                if ((m_Record.CsakAktivLetiltas == 1 && value)
                    || (m_Record.CsakAktivLetiltas == 0 && !value))
                    return;
                m_Record.CsakAktivLetiltas = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakAktivLetiltas");
            }
        }
        public bool ElozoOsszesitve {
            get { return m_Record.ElozoOsszesitve == 1; }
            set {
                if ((m_Record.ElozoOsszesitve == 1 && value)
                    || (m_Record.ElozoOsszesitve == 0 && !value))
                    return;
                m_Record.ElozoOsszesitve = (short)(value ? 1 : 0);
                FirePropertyChanged("ElozoOsszesitve");
            }
        }
        public bool MunkaIdoKeretOsszesen {
            get { return m_Record.MunkaIdoKeretOsszesen == 1; }
            set {
                if ((m_Record.MunkaIdoKeretOsszesen == 1 && value)
                    || (m_Record.MunkaIdoKeretOsszesen == 0 && !value))
                    return;
                m_Record.MunkaIdoKeretOsszesen = (short)(value ? 1 : 0);
                FirePropertyChanged("MunkaIdoKeretOsszesen");
            }
        }

        public bool CsakTenyadatok {
            get { return m_Record.CsakTenyAdatok == 1; }
            set {
                if ((m_Record.CsakTenyAdatok == 1 && value)
                    || (m_Record.CsakTenyAdatok == 0 && !value))
                    return;
                m_Record.CsakTenyAdatok = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakTenyadatok");
            }
        }
        public bool CsakOsszesitve {
            get { return m_Record.CsakOsszesitve == 1; }
            set {
                if ((m_Record.CsakOsszesitve == 1 && value)
                    || (m_Record.CsakOsszesitve == 0 && !value))
                    return;
                m_Record.CsakOsszesitve = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakOsszesitve");
            }
        }
        /// <summary>
        /// No equality guard. For list code 674 a null value fails validation.
        /// </summary>
        public DateTime? TavolletiDatum {
            get { return m_Record.TavolletiDatum; }
            set {
                m_Record.TavolletiDatum = value;
                FirePropertyChanged("TavolletiDatum");
            }
        }
        public bool CsakKipipaltTavolleti {
            get { return m_Record.CsakKipipaltTavolleti == 1; }
            set {
                if ((m_Record.CsakKipipaltTavolleti == 1 && value) 
                    || (m_Record.CsakKipipaltTavolleti == 0 && !value)) 
                    return;
                m_Record.CsakKipipaltTavolleti = (short)(value ? 1 : 0);
                FirePropertyChanged("CsakKipipaltTavolleti");
            }
        }
        public bool DolgAlkUjLap {
            get { return m_Record.DolgAlkUjLap == 1; }
            set {
                if ((m_Record.DolgAlkUjLap == 1 && value) || (m_Record.DolgAlkUjLap == 0 && !value)) return;
                m_Record.DolgAlkUjLap = (short)(value ? 1 : 0);
                FirePropertyChanged("DolgAlkUjLap");
            }
        }
        /// <summary>
        /// 0 means OsszesTavolletiDolgozo, and 1 to 3 mean KellTavolletiKijelol. Null or any other
        /// code leaves both false, and both are re-raised here.
        /// </summary>
        public short? DolgAlkSzuresTavolletihez {
            get { return m_Record.DolgAlkSzuresTavolletihez; }
            set {
                if (m_Record.DolgAlkSzuresTavolletihez == value) return;
                m_Record.DolgAlkSzuresTavolletihez = value;
                FirePropertyChanged("DolgAlkSzuresTavolletihez");
                FirePropertyChanged("KellTavolletiKijelol");
                FirePropertyChanged("OsszesTavolletiDolgozo");
            }
        }

        public bool OsszesTavolletiDolgozo {
            get { return m_Record.DolgAlkSzuresTavolletihez == 0; }
        }
        public bool KellTavolletiKijelol {
            get { return m_Record.DolgAlkSzuresTavolletihez == 1 || 
                    m_Record.DolgAlkSzuresTavolletihez == 2 || m_Record.DolgAlkSzuresTavolletihez == 3; }
        }

        public short TavolletiListaSorrend {
            get { return m_Record.TavolletiListaSorrend; }
            set {
                if (m_Record.TavolletiListaSorrend == value) return;
                m_Record.TavolletiListaSorrend = value;
                FirePropertyChanged("TavolletiListaSorrend");
            }
        }
        /// <summary>
        /// OsszesOnkentes is true only for 0; null reads false.
        /// </summary>
        public short? OnkentesSzures { 
            get { return m_Record.OnkentesSzures; }
            set {
                if (m_Record.OnkentesSzures == value) return;
                m_Record.OnkentesSzures = value;
                FirePropertyChanged("OnkentesSzures");
                FirePropertyChanged("OsszesOnkentes");

            } 
        }

        public bool OsszesOnkentes {
            get { return m_Record.OnkentesSzures == 0; }
        }

        #region ModelBase Members

        /// <summary>
        /// The edit-transaction members are empty. Setters change the record immediately, and
        /// CancelEdit restores nothing.
        /// </summary>
        public override void BeginEdit() {
        }

        public override void CancelEdit() {
        }

        public override void EndEdit() {
        }

        #endregion
        /// <summary>
        /// IDataErrorInfo indexer. It returns the message from IsValid(string), or null when the
        /// rule passes or the name has no rule.
        /// </summary>
        public string this[string propertyName] {
            get { return IsValid(propertyName); }
        }
        /// <summary>
        /// Whole-object check over the listed property names. The &amp;&amp; chain stops at the
        /// first name that yields a message, so it returns false as soon as one rule fails. The
        /// messages themselves are only available through the indexer.
        /// </summary>
        public bool IsValid() {
            return string.IsNullOrEmpty(IsValid("AlkmodSzures"))
                && string.IsNullOrEmpty(IsValid("Alkmodok"))
                && string.IsNullOrEmpty(IsValid("Fizikai"))
                && string.IsNullOrEmpty(IsValid("Szellemi"))
                && string.IsNullOrEmpty(IsValid("Ferfi"))
                && string.IsNullOrEmpty(IsValid("No"))
                && string.IsNullOrEmpty(IsValid("Magyar"))
                && string.IsNullOrEmpty(IsValid("Kulfoldi"))
                && string.IsNullOrEmpty(IsValid("TeljesMunkaidos"))
                && string.IsNullOrEmpty(IsValid("Reszmunkaidos"))
                && string.IsNullOrEmpty(IsValid("Reszmunkaidos15alatt"))
                && string.IsNullOrEmpty(IsValid("Datumtol"))
                && string.IsNullOrEmpty(IsValid("Datumig"))
                && string.IsNullOrEmpty(IsValid("KonyvelDat"))
                && string.IsNullOrEmpty(IsValid("FogadoProgram"))
                && string.IsNullOrEmpty(IsValid("SzervSzures"))
                && string.IsNullOrEmpty(IsValid("SzervezetKell"))
                && string.IsNullOrEmpty(IsValid("MunkaszamKell"))
                && string.IsNullOrEmpty(IsValid("FeladParamTipus"))
                && string.IsNullOrEmpty(IsValid("Formatum"))
                && string.IsNullOrEmpty(IsValid("FizbizListaFajta"))
                && string.IsNullOrEmpty(IsValid("TavolletiDatum"))
                && string.IsNullOrEmpty(IsValid("KeszitDat"));
        }
        /// <summary>
        /// A case can assign result more than once, and later assignments overwrite earlier ones,
        /// so only the last failing rule's message is returned. For example, under list 698 a
        /// Datumtol that lies after Datumig and in a year other than Ev returns the year message,
        /// not the interval message.
        /// </summary>
        private string IsValid(string propertyName) {
            string result = null;
            switch (propertyName) {
                case "Datumtol": {
                        // Lifted comparison that only runs when both ends exist, so a missing date
                        // never counts as a bad interval here.
                        if (Datumtol != null && Datumig != null && Datumtol > Datumig) {
                            result = "Hibás dátum intervallum!";
                        }
                        // List 698 requires a start date whose year equals Ev. A missing date gets
                        // the mandatory message instead of the year message.
                        if (m_ListaKod == 698 /* Feladások */) {
                            if (Datumtol != null) {
                                if (Datumtol.Value.Year != Ev) {
                                    result = "A feladás kezdő dátumának bele kell esnie a kiválasztott évbe!";
                                }
                            }
                            else {
                                result = "A feladás kezdő dátumának kitöltése kötelező!";
                            }
                        }
                        // List 671 applies the same presence and year rules as 698, with its own
                        // wording.
                        if (m_ListaKod == 671) /* Listázás beállítás */ {
                            if (Datumtol != null) {
                                if (Datumtol.Value.Year != Ev) {
                                    result = "A listázás kezdő dátumának bele kell esnie a kiválasztott évbe!";
                                }
                            }
                            else {
                                result = "A listázás kezdő dátumának kitöltése kötelező!";
                            }
                        }
                        // These codes only require a start date to be present; its year is not
                        // compared with Ev.
                        if (m_ListaKod == 669 /* Dolgozói óra, nap listák */ ||
                            m_ListaKod == 666 /* Jelenlét ív */ ||
                            m_ListaKod == 670 /* Idokeretek */ ||
                            m_ListaKod == 666 /* Jelenlét ív lista */ ||
                            m_ListaKod == 675 /* Egyszerűsített foglalkoztatás havi bontásban */ ||
                            m_ListaKod == 663 /* Munkaidő adatok importálása */ ||
                            m_ListaKod == 673 /* Egyéni óra és napfeldolgozás */) {
                            if (Datumtol == null) {
                                result = "Listázás kezdő dátumának kitöltése kötelező!";
                            }
                        }
                        break;
                    }
                // Mirrors the Datumtol case for the end date, so an inverted interval shows the
                // same error on both fields.
                case "Datumig": {
                        if (Datumtol != null && Datumig != null && Datumtol > Datumig) {
                            result = "Hibás dátum intervallum!";
                        }
                        // List 698 requires an end date in the year Ev, matching the start-date
                        // rule.
                        if (m_ListaKod == 698 /* Feladások */) {
                            if (Datumig != null) {
                                if (Datumig.Value.Year != Ev) {
                                    result = "A feladás befejező dátumának bele kell esnie a kiválasztott évbe!";
                                }
                            } else {
                                result = "A feladás befejező dátumának kitöltése kötelező!";
                            }
                        }
                        if (m_ListaKod == 671) /* Listázás beállítás */ {
                            if (Datumig != null) {
                                if (Datumig.Value.Year != Ev) {
                                    result = "A listázás befejező dátumának bele kell esnie a kiválasztott évbe!";
                                }
                            } else {
                                result = "A listázás befejező dátumának kitöltése kötelező!";
                            }
                        }
                        // Presence-only rule for the end date under the same list codes as the
                        // start date.
                        if (m_ListaKod == 669 /* Dolgozói óra/nap lista */ ||
                            m_ListaKod == 666 /* Jelenlét ív */ ||
                            m_ListaKod == 670 /* Idokeretek */ ||
                            m_ListaKod == 666 /* Jelenlét ív lista */ ||
                            m_ListaKod == 675 /* Egyszerűsített foglalkoztatás havi bontásban */ ||
                            m_ListaKod == 663 /* Munkaidő adatok importálása */ ||
                            m_ListaKod == 673 /* Egyéni óra és napfeldolgozás */) {
                            if (Datumig == null) {
                                result = "Listázás befejező dátumának kitöltése kötelező!";
                            }
                        }
                        break;
                    }
                case "KonyvelDat": {
                        if (m_ListaKod == 698 /* Feladások */) {
                            // For list 698 the posting date may equal the end date but not precede
                            // it. A null KonyvelDat passes, because no rule requires it.
                            if (KonyvelDat != null && Datumig != null && KonyvelDat < Datumig) {
                                result = "A könyvelés dátuma nem lehet korrábbi, mint a feladás intervallum befejező dátuma";
                            }
                            // The year check runs second, so its message replaces the ordering
                            // message when both fail.
                            if (KonyvelDat != null) {
                                if (KonyvelDat.Value.Year != Ev) {
                                    result = "A könyvelés feladás dátumának bele kell esnie a kiválasztott évbe!";
                                }
                            }
                        }
                        break;
                    }
                case "KeszitDat": {
                        // Only presence is checked for these codes; any date value passes.
                        if (m_ListaKod == 676 || m_ListaKod == 675 || m_ListaKod == 677 /* Listakészítés dátuma a kötelező */ ||
                            m_ListaKod == 686 /* Elektronikus nyomtatvány kitöltése */
                           ) {
                            if (KeszitDat == null) {
                                result = "Lista készítés dátumának kitöltése kötelező!";
                            }
                        }
                        break;
                    }
                case "AlkmodSzures": 
                case "Alkmodok": {
                        // Only code 1 demands a non-empty Alkmodok. Code 2, which also enables
                        // AlkmodraSzur, is not checked here. Null and an empty string both count
                        // as empty.
                        if (AlkmodSzures == 1 && string.IsNullOrEmpty(Alkmodok)) {
                            result = "Nincs egyetlen alkalmazás mód sem kijelölve!";
                        }
                        break;
                    }
                case "Ferfi":
                case "No": {
                        // Reads the raw shorts, not the bool properties. The rule fails only when
                        // both are exactly 0, so a stored 2 counts as selected here even though
                        // Ferfi or No would read false. This rule and the next three apply
                        // whatever the list code.
                        if (m_Record.Ferfi == 0 && m_Record.No == 0)
                            result = "A Férfi/Nő közül legalább az egyiket kötelező kijelölni";
                        break;
                    }
                case "Szellemi":
                case "Fizikai": {
                        if (m_Record.Szellemi == 0 && m_Record.Fizikai == 0)
                            result = "A Szellemi/Fizikai közül legalább az egyiket kötelező kijelölni";
                        break;
                    }
                case "Magyar":
                case "Kulfoldi": {
                        if (m_Record.Magyar == 0 && m_Record.Kulfoldi == 0)
                            result = "A Magyar/Külföldi közül legalább az egyiket kötelező kijelölni";
                        break;
                    }
                case "TeljesMunkaidos":
                case "Reszmunkaidos":
                case "Reszmunkaidos15alatt": {
                        // All three must be 0 to fail; for example, 0, 0, 1 passes.
                        if (m_Record.TeljesMunkaidos == 0 && m_Record.Reszmunkaidos == 0 && m_Record.Reszmunkaidos15alatt == 0)
                            result = "A Teljes munkaidős/Részmunkaidős/Részmunkaidős 15 óránál kevesebb közül legalább az egyiket kötelező kijelölni";
                        break;
                    }
                case "FizbizListaFajta":
                case "Formatum": {
                        if (m_ListaKod == 662 /* Fizetési bizonylat listák */) {
                            // For list 662 the one rejected combination is Formatum 1 with
                            // FizbizListaFajta 2; any other pair passes.
                            if (m_Record.Formatum == 1 && m_Record.FizbizListaFajta == 2)
                            {
                                result = "Önrevíziós fizetési bizonylat csak Pdf formátumban készülhet!";
                            }
                        }
                        break;
                    }
                case "TavolletiDatum": {
                        // List 674 requires TavolletiDatum; other lists ignore it.
                        if (m_ListaKod == 674) {
                            if (m_Record.TavolletiDatum == null) {
                                result = "A távolléti díj számolás dátumát kötelező megadni!";
                            }
                        }
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Always null, so there is no object-level message. Callers use IsValid() for the overall
        /// state.
        /// </summary>
        public string Error {
            get { return null; }
        }
    }
}
