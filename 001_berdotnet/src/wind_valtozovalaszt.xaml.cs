/*
 * Shows a fixed, sortable list of named variables, each with a description, and lets the user type
 * text to jump to the first row that starts with it. The static constructor builds the variable
 * list and the two-entry sort code table once, and both are shared by every instance. Each
 * instance makes itself its own binding source and wraps the shared list in its default collection
 * view, then applies the sort for the current Sorrend value. The Sorrend value decides two things:
 * which field the sort uses, and which field the typed text is matched against. The combo
 * selection handler re-applies the sort, and the text-changed handler moves the view's current
 * item to the first match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Net.Mail;

namespace berdotnet
{
  /// <summary>
  /// Változók listából kiválasztása
  /// </summary>
  public partial class wind_valtozoValaszt : UserControl, INotifyPropertyChanged
  {
    #region Változók
    /// <summary>
    /// Static list of name/description pairs, filled once in the static constructor and shared by
    /// every instance. ValtozoRecords is a view over this collection, so anything added to or
    /// removed from it shows up in every grid bound through that view.
    /// </summary>
    private static ObservableCollection<ValtozokClass> m_Valtozok;
    /// <summary>
    /// Holds the view the grid binds to. It stays null until the constructor assigns it, so
    /// SetOrder and the search handler must not run before that assignment.
    /// </summary>
    private ICollectionView m_ValtozosView = null;
    /// <summary>
    /// Static code table for the sort choice. Its Kod values 0 and 1 are the cases that SetOrder,
    /// KeresSzoveg and the search handler test against m_Sorrend.
    /// </summary>
    private static ObservableCollection<KodTablaClass> m_Sorrendek;
    /// <summary>
    /// Current sort and search mode: 0 means by variable name, 1 means by description. It starts at
    /// 0, so a new control sorts and searches by name until Sorrend changes.
    /// </summary>
    private short m_Sorrend = 0;
    /// <summary>
    /// Backing field for Keresett. It starts as an empty string rather than null, so a binding
    /// reads an empty string before anything is typed.
    /// </summary>
    private string m_Keresett = string.Empty;
    #endregion
    #region Konstruktorok
    /// <summary>
    /// Runs once per AppDomain, before the first instance or static member is used. It fills both
    /// static collections, so every instance sees the same, already populated lists.
    /// </summary>
    static wind_valtozoValaszt()
    {
      // The entries are written in a grouped, unsorted order. The order seen on screen comes
      // entirely from the SortDescription that SetOrder puts on the view, not from the order in
      // this initializer.
      m_Valtozok = new ObservableCollection<ValtozokClass> { 
            new ValtozokClass() { ValtozoNev = "MNAP", ValtozoLeir = "Munkanapok száma" },
            new ValtozokClass() { ValtozoNev = "FMNAP", ValtozoLeir = "Munkanapok száma felmondási időhöz" },
            new ValtozokClass() { ValtozoNev = "EVNAP", ValtozoLeir = "Év naptári napjainak száma" },
            new ValtozokClass() { ValtozoNev = "NNAP", ValtozoLeir = "Hónap naptári napjainak száma" },
            new ValtozokClass() { ValtozoNev = "NNAP1", ValtozoLeir = "Negyedév első hónap naptári napjainak száma" },
            new ValtozokClass() { ValtozoNev = "NNAP2", ValtozoLeir = "Negyedév második hónap naptári napjainak száma" },
            new ValtozokClass() { ValtozoNev = "NNAP3", ValtozoLeir = "Negyedév harmadik hónap naptári napjainak száma" },
            new ValtozokClass() { ValtozoNev = "HIDO", ValtozoLeir = "Heti munkaidő" },
            new ValtozokClass() { ValtozoNev = "DMB", ValtozoLeir = "Minimálbéres (1,0)" },
            new ValtozokClass() { ValtozoNev = "HAVIBER", ValtozoLeir = "Besorolási havibér" },
            new ValtozokClass() { ValtozoNev = "ORABER", ValtozoLeir = "Besorolási órabér" },
            new ValtozokClass() { ValtozoNev = "DNEME", ValtozoLeir = "Dolgozó neme (1 -férfi, 2-nő)" },
            new ValtozokClass() { ValtozoNev = "NYUGDIJ", ValtozoLeir = "Éves nyugdíj összege" },
            new ValtozokClass() { ValtozoNev = "NYUGDIJAS", ValtozoLeir = "Dolgozó nyugdíjas" },
            new ValtozokClass() { ValtozoNev = "NYUGSZUNET", ValtozoLeir = "Nyugdíj folyósítás szünetel" },
            new ValtozokClass() { ValtozoNev = "NYSTATUSZ", ValtozoLeir = "Nyugdíjas státusz" },
            new ValtozokClass() { ValtozoNev = "EDDIGI", ValtozoLeir = "E hónapban számfejtett érték az aktuális nélkül" },
            new ValtozokClass() { ValtozoNev = "EVES", ValtozoLeir = "Ez évben számfejtett érték az aktuális hó nélkül" },
            new ValtozokClass() { ValtozoNev = "SZOMBVAS", ValtozoLeir = "Szombat-vasárnapok száma" },
            new ValtozokClass() { ValtozoNev = "UNNEP", ValtozoLeir = "Ünnepnapok száma" },
            new ValtozokClass() { ValtozoNev = "FUNNEP", ValtozoLeir = "Ünnepnapok száma (H-P) egész hónapban" },
            new ValtozokClass() { ValtozoNev = "SZVUNNEP", ValtozoLeir = "Szombat-vasárnapra eső ünnepnapok száma" },
            new ValtozokClass() { ValtozoNev = "MTAGDIJSZ", ValtozoLeir = "Munkavállalói tagdíj kiegészítés %" },
            new ValtozokClass() { ValtozoNev = "FTAGDIJSZ", ValtozoLeir = "Foglalkoztatói tagdíj kiegészítés %" },
            new ValtozokClass() { ValtozoNev = "HONAP", ValtozoLeir = "Számfejtés hónap/időszak kezdő hónap" },
            new ValtozokClass() { ValtozoNev = "ZHONAP", ValtozoLeir = "Időszak befejező hónap" },
            new ValtozokClass() { ValtozoNev = "NEGYEDEV", ValtozoLeir = "Negyedév, negyedéves kartonbontás mezőknél" },
            new ValtozokClass() { ValtozoNev = "AESZ", ValtozoLeir = "Adóelőleg százalék" },
            new ValtozokClass() { ValtozoNev = "STO", ValtozoLeir = "Start-kártyás (Apeh) (1:start-kártyás, 0: nem start-kártyás)" },
            new ValtozokClass() { ValtozoNev = "STN1", ValtozoLeir = "Start-kártya 1. év nem diplomás (1,0)" },
            new ValtozokClass() { ValtozoNev = "STD1", ValtozoLeir = "Start-kártya 1. év diplomás (1,0)" },
            new ValtozokClass() { ValtozoNev = "STN2", ValtozoLeir = "Start kártya 2. év nem diplomás (1,0)" },
            new ValtozokClass() { ValtozoNev = "STD2", ValtozoLeir = "Start kártya 2. év diplomás (1,0)" },
            new ValtozokClass() { ValtozoNev = "NB", ValtozoLeir = "Negyedéves bevalló (nem áfa) (0:havi,1:negyedéves)" },
            new ValtozokClass() { ValtozoNev = "NBKATAD", ValtozoLeir = "Negyedévente bevallandó bérenkívüli jutattások átadása (0:nem,1:igen)(csak a 08 nyomtatványon hasznáható)" },
            new ValtozokClass() { ValtozoNev = "SD", ValtozoLeir = "Diplomás startkártyás (1: diplomás, 0: nem diplomás)" },
            new ValtozokClass() { ValtozoNev = "OL", ValtozoLeir = "Startkártyásnál apeh nyomtatvány oldalszám (1,2)" },
            new ValtozokClass() { ValtozoNev = "TMN", ValtozoLeir = "Tartósan álláskereső munkavállaló (1: tart.állásk, 0: nem tart.állásk )" },
            new ValtozokClass() { ValtozoNev = "STP", ValtozoLeir = "Start-kártya Plusz (Apeh) (1:start-kártya plusz, 0: nem start-kártyás plusz )" },
            new ValtozokClass() { ValtozoNev = "STE", ValtozoLeir = "Start-kártya Extra (Apeh) (1:start-kártya extra, 0: nem start-kártyás extra )" },
            new ValtozokClass() { ValtozoNev = "STP1", ValtozoLeir = "Start-kártya Plusz 1. év (1,0 )" },
            new ValtozokClass() { ValtozoNev = "STP2", ValtozoLeir = "Start-kártya Plusz 2. év (1,0 )" },
            new ValtozokClass() { ValtozoNev = "STE1", ValtozoLeir = "Start-kártya Extra 1. év (1,0)" },
            new ValtozokClass() { ValtozoNev = "STE2", ValtozoLeir = "Start-kártya Extra 2. év (1,0)" },
            new ValtozokClass() { ValtozoNev = "STF", ValtozoLeir = "Start-kártya 2010(Apeh) (1:start-kártya 2010, 0: nem start-kártyás 2010 )" },
            new ValtozokClass() { ValtozoNev = "STF1", ValtozoLeir = "Start-kártya 2010 1. időszak(1,0 )" },
            new ValtozokClass() { ValtozoNev = "STF2", ValtozoLeir = "Start-kártya 2010 2. időszak (1,0 )" },
            new ValtozokClass() { ValtozoNev = "SB", ValtozoLeir = "Start-kártya Bónusz (1,0 )" },
            new ValtozokClass() { ValtozoNev = "RK", ValtozoLeir = "Rehabilitációs Kártya (1,0 )" },
            new ValtozokClass() { ValtozoNev = "MMV", ValtozoLeir = "Megváltozott munkaképességű vállalkozó(1,0 )" },
            new ValtozokClass() { ValtozoNev = "KHP", ValtozoLeir = "Karrier Híd Program (1,0 )" },
            new ValtozokClass() { ValtozoNev = "F9", ValtozoLeir = "Szakképzettséget nem igénylő munkakör (1,0 )" },
            new ValtozokClass() { ValtozoNev = "K25V", ValtozoLeir = "25 év alatti max. 180 nap biztosítási kötelezettséggel járó jogviszonnyal rendelkező munkavállaló(1,0 )" },
            new ValtozokClass() { ValtozoNev = "K25N", ValtozoLeir = "25 év alatti több mint 180 nap biztosítási kötelezettséggel járó jogviszonnyal rendelkező munkavállaló(1,0 )" },
            new ValtozokClass() { ValtozoNev = "K55", ValtozoLeir = "55 év feletti munkavállaló (1,0 )" },
            new ValtozokClass() { ValtozoNev = "TA2", ValtozoLeir = "Tartósan álláskereső munkavállaló után első két évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "TA2N", ValtozoLeir = "Tartósan álláskereső munkavállaló után első két évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "TA3", ValtozoLeir = "Tartósan álláskereső munkavállaló után harmadik évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "TA3N", ValtozoLeir = "Tartósan álláskereső munkavállaló után harmadik évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "KSZ2", ValtozoLeir = "Kisgyermekes szülő foglalkoztatása után első két évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "KSZ2N", ValtozoLeir = "Kisgyermekes szülő foglalkoztatása után első két évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "KSZ3", ValtozoLeir = "Kisgyermekes szülő foglalkoztatása után harmadik évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "KSZ3N", ValtozoLeir = "Kisgyermekes szülő foglalkoztatása után harmadik évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "SZ2", ValtozoLeir = "Szabad zónában működő vállalkozások után első két évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "SZ2N", ValtozoLeir = "Szabad zónában működő vállalkozások után első két évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "SZ3", ValtozoLeir = "Szabad zónában működő vállalkozások után harmadik évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "SZ3N", ValtozoLeir = "Szabad zónában működő vállalkozások után harmadik évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "KUT", ValtozoLeir = "Kutatók foglalkoztatása után járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "GY3", ValtozoLeir = "Három vagy több gyermeket nevelő munkavállaló után első három évben járó kedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "GY3N", ValtozoLeir = "Három vagy több gyermeket nevelő munkavállaló után első három évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "GY4", ValtozoLeir = "Három vagy több gyermeket nevelő munkavállaló után utolsó két évben járó kedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "GY4N", ValtozoLeir = "Három vagy több gyermeket nevelő munkavállaló után utolsó két évben járó kedvezmény napok száma" },
            new ValtozokClass() { ValtozoNev = "DR", ValtozoLeir = "Doktori képzésben résztvevő hallgató után járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "MMK", ValtozoLeir = "Mezőgazdasági munkakörben foglalkoztatott 25-55 év közötti munkavállaló (1,0 )" },
            new ValtozokClass() { ValtozoNev = "MPL2", ValtozoLeir = "Munkaerőpiacra lépők után első két évben járó kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "MPL3", ValtozoLeir = "Munkaerőpiacra lépők után harmadik évben járó kedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "GYMPL3", ValtozoLeir = "Három, vagy több gyermeket nevelő munkaerőpiacra lépő munkavállaló után első három évben járó kedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "GYMPL4", ValtozoLeir = "Három, vagy több gyermeket nevelő munkaerőpiacra lépő munkavállaló után utolsó két évben járó kedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "MMSZ", ValtozoLeir = "Megváltozott munkaképességű személy után érvényesíthető adókedvezmény(1,0 )" },
            new ValtozokClass() { ValtozoNev = "KFK", ValtozoLeir = "K+F tevékenység utáni kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "VEKK", ValtozoLeir = "Védett korban elbocsátott köztisztviselők kedvezménye (1,0 )" },
            new ValtozokClass() { ValtozoNev = "AK27", ValtozoLeir = "27 %-os  kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "AK14", ValtozoLeir = "14.5%-os kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "AK22", ValtozoLeir = "22 %-os  kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "AK11", ValtozoLeir = "11 %-os kedvezmény (1,0 )" },
            new ValtozokClass() { ValtozoNev = "AKJOGC", ValtozoLeir = "Adókedvezmény jogcíme (1708M besorolás szerint)" },
            new ValtozokClass() { ValtozoNev = "NMA", ValtozoLeir = "Munkabér nettó érték megőrzését célzó adókedv. (1,0 )" },
            new ValtozokClass() { ValtozoNev = "HK", ValtozoLeir = "Hóközi számfejtés (1,0)" },
            new ValtozokClass() { ValtozoNev = "SO", ValtozoLeir = "Járulék kedvezménnyel foglalkoztatott(1,0)" },
            new ValtozokClass() { ValtozoNev = "STM", ValtozoLeir = "Bármely fajta start kártyával foglalkoztatott(1,0)" },
            new ValtozokClass() { ValtozoNev = "SM", ValtozoLeir = "Járulék kedvezmény az időszakban szűnt meg(1,0)" },
            new ValtozokClass() { ValtozoNev = "KA", ValtozoLeir = "Közcélú alkalmazott(1,0)" },
            new ValtozokClass() { ValtozoNev = "MT", ValtozoLeir = "Magánnyugdíjpénztár tag (1:igen, 0:nem)" },
            new ValtozokClass() { ValtozoNev = "RM", ValtozoLeir = "Részmunkaidős foglalkoztatott(1,0)" },
            new ValtozokClass() { ValtozoNev = "AKEDV", ValtozoLeir = "Családi adókedvezmény" },
            new ValtozokClass() { ValtozoNev = "AKEDV1", ValtozoLeir = "Családi adókedvezmény(1,0) negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "AKEDV2", ValtozoLeir = "Családi adókedvezmény(1,0) negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "AKEDV3", ValtozoLeir = "Családi adókedvezmény(1,0) negyedév harmadik hónap" },
            new ValtozokClass() { ValtozoNev = "AIGENYBE", ValtozoLeir = "Családi adókedvezmény igénybevevő(0-más,1-Ő,2-megosztva)" },
            new ValtozokClass() { ValtozoNev = "AIGENYBE1", ValtozoLeir = "Családi adókedvezmény igénybevevő(0-más,1-Ő,2-megosztva) negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "AIGENYBE2", ValtozoLeir = "Családi adókedvezmény igénybevevő(0-más,1-Ő,2-megosztva) negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "AIGENYBE3", ValtozoLeir = "Családi adókedvezmény igénybevevő(0-más,1-Ő,2-megosztva) negyedév harmadik hónap" },
            new ValtozokClass() { ValtozoNev = "HIGENYBE", ValtozoLeir = "Első házasok kedvezmény igénybevevő(0-más,1-Ő,2-megosztva)" },
            new ValtozokClass() { ValtozoNev = "HIGENYBE1", ValtozoLeir = "Első házasok kedvezmény igénybevevő negyedév első hónap(0-más,1-Ő,2-megosztva)" },
            new ValtozokClass() { ValtozoNev = "HIGENYBE2", ValtozoLeir = "Első házasok kedvezmény igénybevevő negyedév második hónap(0-más,1-Ő,2-megosztva)" },
            new ValtozokClass() { ValtozoNev = "HIGENYBE3", ValtozoLeir = "Első házasok kedvezmény igénybevevő negyedév harmadik hónap(0-más,1-Ő,2-megosztva)" },
            new ValtozokClass() { ValtozoNev = "MIK", ValtozoLeir = "Munkaidőkeretes (1,0)" },
            new ValtozokClass() { ValtozoNev = "KORA", ValtozoLeir = "Munkaidőkeretes órákszáma hónapban" },
            new ValtozokClass() { ValtozoNev = "BEOSZTORA", ValtozoLeir = "Beosztás szerinti órák száma hónapban" },
            new ValtozokClass() { ValtozoNev = "KERETORA", ValtozoLeir = "Munkaidőkeretes órákszáma időkeretben" },
            new ValtozokClass() { ValtozoNev = "DMNAP", ValtozoLeir = "Ledolgozható munkanapok száma" },
            new ValtozokClass() { ValtozoNev = "LMNAP", ValtozoLeir = "Ledolgozott munkanapok száma" },
            new ValtozokClass() { ValtozoNev = "NORA", ValtozoLeir = "Ledolgozott normál óra" },
            new ValtozokClass() { ValtozoNev = "DORA", ValtozoLeir = "Ténylegesen ledolgozott órák száma" },
            new ValtozokClass() { ValtozoNev = "KIKULDNAP", ValtozoLeir = "Kiküldetés napok szám (A ledolgozott munkanapokba bele van számolva)" },
            new ValtozokClass() { ValtozoNev = "KIKULDORA", ValtozoLeir = "Kiküldetésben ledolgozott órák száma (A ledolgozott órákba bele van számolva)" },
            new ValtozokClass() { ValtozoNev = "KULFORA", ValtozoLeir = "Külföldi minimál órabérrel elszámolt órák" },
            new ValtozokClass() { ValtozoNev = "HOMENAP", ValtozoLeir = "Home office napok szám (A ledolgozott munkanapokba bele van számolva)" },
            new ValtozokClass() { ValtozoNev = "HOMEORA", ValtozoLeir = "Home officeban ledolgozott órák száma (A ledolgozott órákba bele van számolva)" },
            new ValtozokClass() { ValtozoNev = "BUNNEPORA", ValtozoLeir = "Ünnep napra megadott beosztás órák száma" },
            new ValtozokClass() { ValtozoNev = "POTL100", ValtozoLeir = "100%os pótlékos órák" },
            new ValtozokClass() { ValtozoNev = "POTL50", ValtozoLeir = "50 %os pótlékos órák" },
            new ValtozokClass() { ValtozoNev = "TUL100", ValtozoLeir = "100%os túlórák" },
            new ValtozokClass() { ValtozoNev = "TUL50", ValtozoLeir = "50 %os  túlórák" },
            new ValtozokClass() { ValtozoNev = "ALLNORM", ValtozoLeir = "Állásidő normál" },
            new ValtozokClass() { ValtozoNev = "ALL0", ValtozoLeir = "Állásidő bérezés nélkül" },
            new ValtozokClass() { ValtozoNev = "ALLEGY", ValtozoLeir = "Állásidő megegyezés szerinti bérezéssel" },
            new ValtozokClass() { ValtozoNev = "HIANY", ValtozoLeir = "Hiányzás" },
            new ValtozokClass() { ValtozoNev = "TULMUNKA", ValtozoLeir = "Túlmunka" },
            new ValtozokClass() { ValtozoNev = "SZABNAP", ValtozoLeir = "Kivett szabadság napok" },
            new ValtozokClass() { ValtozoNev = "SZABORA", ValtozoLeir = "Kivett szabadság órák" },
            new ValtozokClass() { ValtozoNev = "APANAP1", ValtozoLeir = "Kivett apaszabadság napok (első 5 nap) " },
            new ValtozokClass() { ValtozoNev = "APAORA1", ValtozoLeir = "Kivett apaszabadság órák (első 5 nap)" },
            new ValtozokClass() { ValtozoNev = "APANAP2", ValtozoLeir = "Kivett apaszabadság napok (második 5 nap)" },
            new ValtozokClass() { ValtozoNev = "APAORA2", ValtozoLeir = "Kivett apaszabadság órák (második 5 nap)" },
            new ValtozokClass() { ValtozoNev = "SZULNAP", ValtozoLeir = "Kivett szülőszabadság napok" },
            new ValtozokClass() { ValtozoNev = "SZULORA", ValtozoLeir = "Kivett szülőszabadság órák" },
            new ValtozokClass() { ValtozoNev = "BNAP", ValtozoLeir = "Beteg szabadság napok" },
            new ValtozokClass() { ValtozoNev = "BETEGORA", ValtozoLeir = "Kivett beteg szabadság órák" },
            new ValtozokClass() { ValtozoNev = "BUNAP", ValtozoLeir = "Ünnepnapra (nem szombat/vas) eső beteg szabadság napok" },
            new ValtozokClass() { ValtozoNev = "UNAP", ValtozoLeir = "Munkanapra eső ünnep, amin nem volt beosztva" },
            new ValtozokClass() { ValtozoNev = "USZV", ValtozoLeir = "Szombat/vasárnapra eső ünnep, amin nem volt beosztva" },
            new ValtozokClass() { ValtozoNev = "SZVDOLG", ValtozoLeir = "Szombat/vasárnap dolgozott napok" },
            new ValtozokClass() { ValtozoNev = "SZVDORA", ValtozoLeir = "Szombat/vasárnap dolgozott órák, túlórák nélkül" },
            new ValtozokClass() { ValtozoNev = "VDORA", ValtozoLeir = "Vasárnap dolgozott órák, túlórák nélkül" },
            new ValtozokClass() { ValtozoNev = "SZDORA", ValtozoLeir = "Szombat dolgozott órák, túlórák nélkül" },
            new ValtozokClass() { ValtozoNev = "SZVNEMDOLG", ValtozoLeir = "Szombat/vasárnap nem dolgozott napok" },
            new ValtozokClass() { ValtozoNev = "UNAPDOLG", ValtozoLeir = "Ünnepnap dolgozott napok" },
            new ValtozokClass() { ValtozoNev = "UNAPDORA", ValtozoLeir = "Ünnepnap dolgozott órák, túlórák nélkül " },
            new ValtozokClass() { ValtozoNev = "FIZTNAP", ValtozoLeir = "Fizetett távollét napok" },
            new ValtozokClass() { ValtozoNev = "FIZTORA", ValtozoLeir = "Fizetett távollét órák" },
            new ValtozokClass() { ValtozoNev = "ORAELTER", ValtozoLeir = "Eltérés a törvényes munkaidőkerettől" },
            new ValtozokClass() { ValtozoNev = "KORAELTER", ValtozoLeir = "Eltérés a törvényes munkaidőkerettől időkeretben" },
            new ValtozokClass() { ValtozoNev = "MNEMDOLG", ValtozoLeir = "Még/már nem dolgozik" },
            new ValtozokClass() { ValtozoNev = "MNEMDOLGHO", ValtozoLeir = "Még/már nem dolgozik egész hónapra vonatkozóan" },
            new ValtozokClass() { ValtozoNev = "UJBELEPO", ValtozoLeir = "Adott időszakban lépett be (1,0)" },
            new ValtozokClass() { ValtozoNev = "HETKPNAP", ValtozoLeir = "Hétköznapi pihenőnap" },
            new ValtozokClass() { ValtozoNev = "SZVMUNKPIH", ValtozoLeir = "Szombat/vasárnapi munkanapon pihenőnap" },
            new ValtozokClass() { ValtozoNev = "SZNAP", ValtozoLeir = "Szabadnap" },
            new ValtozokClass() { ValtozoNev = "ISKNAP", ValtozoLeir = "Iskolában" },
            new ValtozokClass() { ValtozoNev = "ISKSZUNET", ValtozoLeir = "Tanítás nélküli iskolanap" },
            new ValtozokClass() { ValtozoNev = "GYAKUNNEP", ValtozoLeir = "Gyakorlati napra eső ünnep" },
            new ValtozokClass() { ValtozoNev = "GYNAP76", ValtozoLeir = "Gyakorlati nap 2023.07.01-2023.07.06 időszakban" },
            new ValtozokClass() { ValtozoNev = "KIESNAP", ValtozoLeir = "Kiesőidő nap" },
            new ValtozokClass() { ValtozoNev = "KIESMUNK", ValtozoLeir = "Kiesőidő nap törvényes munkaidő naptár szerinti munkanapon" },
            new ValtozokClass() { ValtozoNev = "KIESORA", ValtozoLeir = "Kiesőidő óra" },
            new ValtozokClass() { ValtozoNev = "VANBANKSZ", ValtozoLeir = "Van bankszámlaszáma" },
            new ValtozokClass() { ValtozoNev = "VANBSZUN", ValtozoLeir = "Van biztosítás szüneteltetés" },
            new ValtozokClass() { ValtozoNev = "ADB", ValtozoLeir = "Dolgozóhoz tartozó alkalmazás módok száma" },
            new ValtozokClass() { ValtozoNev = "NTH", ValtozoLeir = "Nem teljes hónapban foglalkoztatott(1,0)" },
            new ValtozokClass() { ValtozoNev = "NBIG", ValtozoLeir = "Év elejétől belépésig eltelt napok száma" },
            new ValtozokClass() { ValtozoNev = "NKTOL", ValtozoLeir = "Kilépéstől év végéig eltelt napok száma" },
            new ValtozokClass() { ValtozoNev = "NITT", ValtozoLeir = "Belépéstől számfejtés dátumáig eltelt napok száma" },
            new ValtozokClass() { ValtozoNev = "KIVA", ValtozoLeir = "KIVA-s vállalkozó" },
            new ValtozokClass() { ValtozoNev = "KATA", ValtozoLeir = "KATA-s vállalkozó" },
            new ValtozokClass() { ValtozoNev = "EVA", ValtozoLeir = "EVA-s cég" },
            new ValtozokClass() { ValtozoNev = "ATA", ValtozoLeir = "Átalányadozó egyéni vállalkozó" },
            new ValtozokClass() { ValtozoNev = "SZO", ValtozoLeir = "Szabadság számolásnál figyelembeveendő óra 174(0)/TB naptár óra(1)" },
            new ValtozokClass() { ValtozoNev = "KADO", ValtozoLeir = "KATA-s vállalkozó adókötelezettség" },
            new ValtozokClass() { ValtozoNev = "KIFIZKOD", ValtozoLeir = "Társadalombiztosítási/családtámogatási kifizetőhely" },
            new ValtozokClass() { ValtozoNev = "VANKIES", ValtozoLeir = "Van Kieső idő" },
            new ValtozokClass() { ValtozoNev = "VANKORKEDV", ValtozoLeir = "Van korkedvezményes foglalkoztatás" },
            new ValtozokClass() { ValtozoNev = "VANGYEDM", ValtozoLeir = "Van GYED melleti foglalkoztatás" },
            new ValtozokClass() { ValtozoNev = "VANGYESM", ValtozoLeir = "Van GYES melleti foglalkoztatás" },
            new ValtozokClass() { ValtozoNev = "HKEDV", ValtozoLeir = "Ifjú házasok kedvezménye(1,0)" },
            new ValtozokClass() { ValtozoNev = "HKEDV1", ValtozoLeir = "Ifjú házasok kedvezménye negyedév első hónap(1,0)" },
            new ValtozokClass() { ValtozoNev = "HKEDV2", ValtozoLeir = "Ifjú házasok kedvezménye negyedév második hónap(1,0)" },
            new ValtozokClass() { ValtozoNev = "HKEDV3", ValtozoLeir = "Ifjú házasok kedvezménye negyedév harmadik hónap (1,0)" },
            new ValtozokClass() { ValtozoNev = "NKEDV", ValtozoLeir = "Négygyermekes anyák kedvezménye(1,0)" },
            new ValtozokClass() { ValtozoNev = "NKEDV1", ValtozoLeir = "Négygyermekes anyák kedvezménye negyedév első hónap(1,0)" },
            new ValtozokClass() { ValtozoNev = "NKEDV2", ValtozoLeir = "Négygyermekes anyák kedvezménye negyedév második hónap(1,0)" },
            new ValtozokClass() { ValtozoNev = "NKEDV3", ValtozoLeir = "Négygyermekes anyák kedvezménye negyedév harmadik hónap(1,0)" },
            new ValtozokClass() { ValtozoNev = "EFKFNAP", ValtozoLeir = "Középfokú szakképzettséget igénylő egysz.fogl. napok száma" },
            new ValtozokClass() { ValtozoNev = "DEFKFNAP", ValtozoLeir = "Dolgozó középfokú szakképzettséget igénylő egysz.fogl. napjainak száma" },
            new ValtozokClass() { ValtozoNev = "DEFFSKIF", ValtozoLeir = "Egyszerűsített foglalkoztatott részére filmipari statisztaként kifizetett bevétel" },
            new ValtozokClass() { ValtozoNev = "LETILTDB", ValtozoLeir = "Letiltások száma" },
            new ValtozokClass() { ValtozoNev = "LAP", ValtozoLeir = "Apeh nyomtatványon dinamikus lap sorszáma" },
            new ValtozokClass() { ValtozoNev = "HATAROZOTT", ValtozoLeir = "Határozott idejű munkaviszony" },
            new ValtozokClass() { ValtozoNev = "CSAKEF", ValtozoLeir = "Csak egyszerűsített foglalkoztatottakat tartalmaz a bevallás" },
            new ValtozokClass() { ValtozoNev = "DCSAKEF", ValtozoLeir = "Dolgozó csak egyszerűsített foglalkoztatott" },
            new ValtozokClass() { ValtozoNev = "DCSAKJ", ValtozoLeir = "Dolgozónak csak J Bérleti díj / cégautó adó / telefon / társasház alkalmazás módja van" },
            new ValtozokClass() { ValtozoNev = "SFOGY", ValtozoLeir = "Súlyos fogyatékos munkavállaló" },
            new ValtozokClass() { ValtozoNev = "SFOGY1", ValtozoLeir = "Súlyos fogyatékos munkavállaló negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "SFOGY2", ValtozoLeir = "Súlyos fogyatékos munkavállaló negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "SFOGY3", ValtozoLeir = "Súlyos fogyatékos munkavállaló negyedév harmadik ónap" },
            new ValtozokClass() { ValtozoNev = "EMAILENG", ValtozoLeir = "Email küldés engedélyezve" },
            new ValtozokClass() { ValtozoNev = "BSZAZ", ValtozoLeir = "Betegszabadság %" },
            new ValtozokClass() { ValtozoNev = "APASZAZ", ValtozoLeir = "Apaszabadság második 5 nap jövedelem %" },
            new ValtozokClass() { ValtozoNev = "BJELLEG", ValtozoLeir = "Bevallás jellege: 0-normál/1-helyesbítés/2-önellenőrzés" },
            new ValtozokClass() { ValtozoNev = "RESZV", ValtozoLeir = "Részvény tulajdonos" },
            new ValtozokClass() { ValtozoNev = "ALLASSZAZ", ValtozoLeir = "Koronavírus kormányrendelet hatálya alatt kifizetett állás idő %" },
            new ValtozokClass() { ValtozoNev = "KORONAAG", ValtozoLeir = "Koronavírus Kormány rendelet hatálya alá tartozó ágazat" },
            new ValtozokClass() { ValtozoNev = "KORONAAG2", ValtozoLeir = "485/2020. (XI. 10.) Koronavírus Kormány rendelet hatálya alá tartozó ágazat" },
            new ValtozokClass() { ValtozoNev = "KORONAAG22", ValtozoLeir = "485/2020. (XI. 10.) Koronavírus Kormány rendelet hatálya alá tartozó ágazat, márciusi kiterjesztés (26-)" },
            new ValtozokClass() { ValtozoNev = "KORONAAG21", ValtozoLeir = "485/2020. (XI. 10.) Koronavírus Kormány rendelet hatálya alá tartozó ágazat (1-25)" },
            new ValtozokClass() { ValtozoNev = "KEPZESBER", ValtozoLeir = "Egyéni fejlesztési idő havi bruttó összege" },
            new ValtozokClass() { ValtozoNev = "KEPZESORA", ValtozoLeir = "Egyéni fejlesztési idő órák száma " },
            new ValtozokClass() { ValtozoNev = "HKEPZESORA", ValtozoLeir = "Egyéni fejlesztési idő órák száma hónapban " },
            new ValtozokClass() { ValtozoNev = "MTEREMTIG", ValtozoLeir = "Munkahelyteremtési bértámogatás havi igényelt összege" },
            new ValtozokClass() { ValtozoNev = "HOKTER", ValtozoLeir = "Home office költségtérítés havi összege" },
            new ValtozokClass() { ValtozoNev = "KATADO", ValtozoLeir = "KATA adó" },
            new ValtozokClass() { ValtozoNev = "KATADOV", ValtozoLeir = "KATA adó év elejétől intervallum végéig" },
            new ValtozokClass() { ValtozoNev = "KATADOK", ValtozoLeir = "KATA adó év elejétől intervallum kezdetéig" },
            new ValtozokClass() { ValtozoNev = "KELLSZAKK", ValtozoLeir = "Kell a cégnek szakképzési hozzájárulást fizetni" },
            new ValtozokClass() { ValtozoNev = "SZAKK50", ValtozoLeir = "Kéri, hogy a szakképzési hozzájárulás alapjának számításánál az 50%-os szocho kedvezmény is levonásra kerüljön a jövedelemből" },
            new ValtozokClass() { ValtozoNev = "SZAKKJOGOS", ValtozoLeir = "Jogosult vagyok az Szkt. 107.§ (3b) és (4) bekezdés alapján igénybe venni a szakképzési hozzájárulás alapjából a szochó kedvezményeket" },
            new ValtozokClass() { ValtozoNev = "VIZSGAHO", ValtozoLeir = "A számfejtés hónapjában a tanuló sikeres viszgát tett." },
            new ValtozokClass() { ValtozoNev = "SZJAMENTES", ValtozoLeir = "25 év alatti SZJA mentes az adott hónapban" },
            new ValtozokClass() { ValtozoNev = "SZJAMENTES1", ValtozoLeir = "25 év alatti SZJA mentes negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "SZJAMENTES2", ValtozoLeir = "25 év alatti SZJA mentes negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "SZJAMENTES3", ValtozoLeir = "25 év alatti SZJA mentes az adott negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "MJOGHO", ValtozoLeir = "25 év alatti SZJA mentes jogosultság hónapok száma számfejtés időpontjáig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO1", ValtozoLeir = "25 év alatti SZJA mentes jogosultság hónapok száma negyedév első hónap végéig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO2", ValtozoLeir = "25 év alatti SZJA mentes jogosultság hónapok száma negyedév  második végéig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO3", ValtozoLeir = "25 év alatti SZJA mentes jogosultság hónapok száma negyedév harmadik hónap végéig" },
            new ValtozokClass() { ValtozoNev = "SZJA25G", ValtozoLeir = "25 év alatti SZJA mentesség számolása 0-havonta 1-göngyölve" },
            new ValtozokClass() { ValtozoNev = "ERV25H", ValtozoLeir = "25 év alatti SZJA mentesség érvényesíthető összeg havi" },
            new ValtozokClass() { ValtozoNev = "ERV25H1", ValtozoLeir = "25 év alatti SZJA mentesség érvényesíthető összeg negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "ERV25H2", ValtozoLeir = "25 év alatti SZJA mentesség érvényesíthető összeg negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "ERV25H3", ValtozoLeir = "25 év alatti SZJA mentesség érvényesíthető összeg negyedév harmadik" },
            new ValtozokClass() { ValtozoNev = "ERV25G", ValtozoLeir = "25 év alatti/ 30 év alatti anya SZJA mentesség érvényesíthető összeg göngyölt" },
            new ValtozokClass() { ValtozoNev = "SZJAMENT30", ValtozoLeir = "30 év alatti anya SZJA mentes az adott hónapban" },
            new ValtozokClass() { ValtozoNev = "SZJAMENT301", ValtozoLeir = "30 év alatti anya SZJA mentes negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "SZJAMENT302", ValtozoLeir = "30 év alatti anya SZJA mentes negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "SZJAMENT303", ValtozoLeir = "30 év alatti anya SZJA mentes negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "MJOGHO30", ValtozoLeir = "30 év alatti anya SZJA mentes jogosultság hónapok száma számfejtés időpontjáig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO301", ValtozoLeir = "30 év alatti anya SZJA mentes jogosultság hónapok száma negyedév első hónap végéig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO302", ValtozoLeir = "30 év alatti anya SZJA mentes jogosultság hónapok száma negyedév második hónap végéig" },
            new ValtozokClass() { ValtozoNev = "MJOGHO303", ValtozoLeir = "30 év alatti anya SZJA mentes jogosultság hónapok száma negyedév második hónap végéig" },
            new ValtozokClass() { ValtozoNev = "JOGHO35", ValtozoLeir = "35 év alatti lakhatási támogatás jogosultság hónapok száma az adott évben" },
            new ValtozokClass() { ValtozoNev = "JOGOS35", ValtozoLeir = "Az adott alkalmazás módban és évben van 35 év alatti lakhatási támogatás jogosultság hónapja" },
            new ValtozokClass() { ValtozoNev = "ERV30H", ValtozoLeir = "30 év alatti anya SZJA mentesség érvényesíthető összeg havi" },
            new ValtozokClass() { ValtozoNev = "ERV30H1", ValtozoLeir = "30 év alatti anya SZJA mentesség érvényesíthető összeg havi negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "ERV30H2", ValtozoLeir = "30 év alatti anya SZJA mentesség érvényesíthető összeg havi negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "ERV30H3", ValtozoLeir = "30 év alatti anya SZJA mentesség érvényesíthető összeg havi negyedév harmadik hónap" },
            new ValtozokClass() { ValtozoNev = "ERV30G", ValtozoLeir = "30 év alatti anya SZJA mentesség érvényesíthető összeg göngyölt" },
            new ValtozokClass() { ValtozoNev = "KUZTOLTO", ValtozoLeir = "A 84/2022. (III.5.) Korm. rendelet 2.§(1) bekezdésében foglalt adófizetési kedvezmény feltételeinek valamint az 5. §(3)-(5) bekezdéseiben foglalt feltételeknek megfelel a vállalkozás" },
            new ValtozokClass() { ValtozoNev = "KKUTAS", ValtozoLeir = "A 84/2022. (III.5.) Korm. rendelet 2.§(4) bekezdésében foglalt feltételek a munkavállaló vonatkozásában teljesülnek" },
            new ValtozokClass() { ValtozoNev = "JOGUTOD", ValtozoLeir = "Új jogviszonyra vonatkozó 13. lapot jogutódlás miatt nyújtja be" },
            new ValtozokClass() { ValtozoNev = "TEVSZUNNAP", ValtozoLeir = "Tevékenység szüneteltetése napok száma" },
            new ValtozokClass() { ValtozoNev = "BEVETEL1", ValtozoLeir = "Átalányadozó bevétele negyedév első hónap" },
            new ValtozokClass() { ValtozoNev = "BEVETEL2", ValtozoLeir = "Átalányadozó bevétele negyedév második hónap" },
            new ValtozokClass() { ValtozoNev = "BEVETEL3", ValtozoLeir = "Átalányadozó bevétele negyedév harmadik hónap" },
            new ValtozokClass() { ValtozoNev = "ATHONAP", ValtozoLeir = "Átalányadozó hónapok száma negyedévben" },
            new ValtozokClass() { ValtozoNev = "FOTEVKOZF", ValtozoLeir = "Főtevékenység középfokú végzettséget igényel" },
            new ValtozokClass() { ValtozoNev = "AFNAP1", ValtozoLeir = "Átalányadozó főfoglalkozású napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "AFNAP2", ValtozoLeir = "Átalányadozó főfoglalkozású napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "AFNAP3", ValtozoLeir = "Átalányadozó főfoglalkozású napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "AFTEVSZUN1", ValtozoLeir = "Átalányadozó főfoglalkozású tevékenység szüneteltetés napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "AFTEVSZUN2", ValtozoLeir = "Átalányadozó főfoglalkozású tevékenység szüneteltetés napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "AFTEVSZUN3", ValtozoLeir = "Átalányadozó főfoglalkozású tevékenység szüneteltetés napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "AMNAP1", ValtozoLeir = "Átalányadozó 36 órás munkaviszony melletti napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "AMNAP2", ValtozoLeir = "Átalányadozó 36 órás munkaviszony melletti napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "AMNAP3", ValtozoLeir = "Átalányadozó 36 órás munkaviszony melletti napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATNAP1", ValtozoLeir = "Átalányadozó közép vagy felsőfokú intézményben nappali oktatás keretében folytatott tanulmányok mellett napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATNAP2", ValtozoLeir = "Átalányadozó közép vagy felsőfokú intézményben nappali oktatás keretében folytatott tanulmányok mellett napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATNAP3", ValtozoLeir = "Átalányadozó közép vagy felsőfokú intézményben nappali oktatás keretébenfolytatott tanulmányok mellett napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATARSNAP1", ValtozoLeir = "Átalányadozó társas vállalkozási tagság mellett napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATARSNAP2", ValtozoLeir = "Átalányadozó társas vállalkozási tagság mellett napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATARSNAP3", ValtozoLeir = "Átalányadozó társas vállalkozási tagság mellett napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "ANYUGNAP1", ValtozoLeir = "Átalányadozó nyugdíj mellett napok száma negyedév első hónapjában" },
            new ValtozokClass() { ValtozoNev = "ANYUGNAP2", ValtozoLeir = "Átalányadozó nyugdíj mellett napok száma negyedév második hónapjában" },
            new ValtozokClass() { ValtozoNev = "ANYUGNAP3", ValtozoLeir = "Átalányadozó nyugdíj mellett napok száma negyedév harmadik hónapjában" },
            new ValtozokClass() { ValtozoNev = "ATJVNAP", ValtozoLeir = "Átalányadozó napok száma az adott időszakban (58-as nyomtatvány)" },
            new ValtozokClass() { ValtozoNev = "ATKIESNAP", ValtozoLeir = "Átalányadozó kieső idő napok száma az adott időszakban (58-as nyomtatvány)" },
            new ValtozokClass() { ValtozoNev = "AKTSGSZAZ", ValtozoLeir = "Átalányadozó költséghányad" },
            new ValtozokClass() { ValtozoNev = "NORMTAN", ValtozoLeir = "Tanulószerződés alapján igénybe vehető havi normatíva" },
            new ValtozokClass() { ValtozoNev = "NORMSZAKK", ValtozoLeir = "Szakképzési munkaszerződés havi normatíva" },
            new ValtozokClass() { ValtozoNev = "NAPINORMT", ValtozoLeir = "Tanulószerződés alapján igénybe vehető napi normatíva" },
            new ValtozokClass() { ValtozoNev = "NAPINORMSZ", ValtozoLeir = "Szakképzési munkaszerződés napi normatíva" },
            new ValtozokClass() { ValtozoNev = "NYTVJARKOT", ValtozoLeir = "Nyilatkozat alapján a minimálbér utáni járulékkötelezettségét társas vállalkozóként teljesíti" },
            new ValtozokClass() { ValtozoNev = "ARF", ValtozoLeir = "Számfejtés dátumához tartozó devizaárfolyam" },
            new ValtozokClass() { ValtozoNev = "LAKTAM", ValtozoLeir = "Lakhatási támogatás teljes összege" },
            new ValtozokClass() { ValtozoNev = "LAKTAMKP", ValtozoLeir = "Lakhatási támogatás dolgozónak készpénzben kifizetendő összeg" },
            new ValtozokClass() { ValtozoNev = "LAKTAMUT", ValtozoLeir = "Lakhatási támogatás dolgozónak munkabérrel együtt utalandó összeg" },
            new ValtozokClass() { ValtozoNev = "LAKTAMKUL", ValtozoLeir = "Lakhatási támogatás külön, lakhatási támogatásnál megadott számlaszámra utalandó összeg" }};
      // The Kod values here must stay in step with the switch cases in SetOrder, KeresSzoveg and
      // KeresTextBox_TextChanged. A new entry with Kod 2 would appear in the combo, but no code
      // would sort by it, label it or search by it.
      m_Sorrendek = new ObservableCollection<KodTablaClass> { 
            new KodTablaClass() { Kod=0, Nev="Változó név"},
            new KodTablaClass() { Kod=1, Nev="Változó leírás"}};
    }

    /// <summary>
    /// Builds the visual tree, then wires the data. ValtozoRecords has to be assigned before
    /// SetOrder runs, because SetOrder calls SortDescriptions on it directly and would throw on a
    /// null view.
    /// </summary>
    public wind_valtozoValaszt()
    {
      // Loads the XAML-defined elements, including ValtozoListDataGrid, which the search handler
      // uses later.
      InitializeComponent();
      // Makes the control its own binding source. Bindings in its XAML therefore resolve against
      // ValtozoRecords, Sorrendek, Sorrend, Keresett and KeresSzoveg on this instance.
      DataContext = this;
      // GetDefaultView returns the same default view for the same source collection. Because
      // m_Valtozok is static, every instance of this control gets the same view object, and the
      // sort order and current item set here apply to all of them.
      ValtozoRecords = CollectionViewSource.GetDefaultView(m_Valtozok);
      // Applies the starting sort. m_Sorrend is 0 at this point, so the list is sorted by
      // ValtozoNev ascending.
      SetOrder();
    }
    #endregion
    #region Publikus események és metódusok
    /// <summary>
    /// The view that the grid binds to. Sorting is done by changing its SortDescriptions, and the
    /// search result is shown by moving its current item, so the underlying list is never
    /// reordered.
    /// </summary>
    public ICollectionView ValtozoRecords
    {
      // Returns the stored view, which is null until the constructor assigns it.
      get { return m_ValtozosView; }
      set
      {
        // Stores the view first, so that listeners reading ValtozoRecords during the change
        // notification already get the new value.
        m_ValtozosView = value;
        // PropertyChanged is null while no binding or other handler has subscribed. Without this
        // check, the assignment in the constructor would throw whenever nothing is listening yet.
        if (null != PropertyChanged)
        {
          // Tells bindings to fetch the view again. The name string must match the property name
          // exactly, or the grid will not refresh.
          PropertyChanged(this, new PropertyChangedEventArgs("ValtozoRecords"));
        }
      }
    }

    /// <summary>
    /// A listába kert adatok sorrendje. A switch case értékei KodTablaClass alapján lesznek
    /// </summary>
    public short Sorrend
    {
      // Returns the raw mode code. Only 0 and 1 have an effect anywhere else in this class.
      get { return m_Sorrend; }
      set
      {
        // The setter stores any short value without checking it. With a value other than 0 or 1,
        // SetOrder keeps the previous sort, KeresSzoveg returns an empty string and typing no
        // longer searches.
        m_Sorrend = value;
        // The same null check as in ValtozoRecords: nothing is raised while there are no
        // subscribers.
        if (null != PropertyChanged)
        {
          // Notifies listeners of the new mode. The setter does not re-sort by itself; the sort
          // changes only when sorrendCombo_SelectionChanged calls SetOrder.
          PropertyChanged(this,new PropertyChangedEventArgs("Sorrend"));
          // KeresSzoveg has no setter and is computed from m_Sorrend. Raising its change here is
          // the only way a bound label learns that the search caption changed. For example,
          // setting Sorrend to 1 makes the label re-read it and show the description-search text.
          PropertyChanged(this,new PropertyChangedEventArgs("KeresSzoveg"));
        }
      }
    }

    /// <summary>
    /// A rendezéshez használt kódtábla
    /// </summary>
    public ObservableCollection<KodTablaClass> Sorrendek
    {
      // Returns the shared static table, so every instance offers the same two choices and the
      // same list object.
      get { return m_Sorrendek; }
    }

    /// <summary>
    /// A keresett stringet tartalmazza
    /// </summary>
    public string Keresett
    {
      // Returns the stored search text. The text-changed handler reads the TextBox text from its
      // sender, not this property.
      get { return m_Keresett; }
      set
      {
        // Stores the value as given, with no trimming or null check.
        m_Keresett = value;
        if (null != PropertyChanged)
        {
          // Raises the change even when the new value equals the old one, so bound targets re-read
          // it on every assignment.
          PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
        }
      }
    }

    /// <summary>
    /// A keresési stringhez tartozó megnevezés
    /// </summary>
    public string KeresSzoveg
    {
      get
      {
        // Picks the caption from the current mode, so it always matches the field that
        // KeresTextBox_TextChanged compares against.
        switch (m_Sorrend)
        {
          // Mode 0 matches against ValtozoNev, so the caption names the variable name.
          case 0:
            return "Keresés a változó nevére";
          case 1:
            return "Keresés a változó leírásra";
          // Any other mode gives an empty caption, the same way the other switches do nothing for
          // unknown codes.
          default:
            return "";
        }
      }
    }
    #endregion
    #region Privát események és metódusok
    /// <summary>
    /// Rendezési feltétel változását jelzi
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Re-applies the sort from whatever m_Sorrend holds when this handler runs. The sender and
      // the event data are not read.
      SetOrder();
    }
    
    /// <summary>
    /// A rendezés szempontjait állítja
    /// </summary>
    private void SetOrder()
    {
      // Only modes 0 and 1 change the sort. For any other value neither case matches, so the
      // previous SortDescriptions stay and the list keeps its current order.
      switch (m_Sorrend)
      {
        case 0:
          // The existing descriptions must be cleared first. Otherwise the new key would be added
          // as a secondary sort after the old one. For example, switching from name to description
          // would keep sorting by name first.
          ValtozoRecords.SortDescriptions.Clear();
          // Sorts by the ValtozoNev property, given by name as a string. Renaming that property in
          // ValtozokClass would silently stop the sort from working. Changing SortDescriptions
          // makes the view refresh its order.
          ValtozoRecords.SortDescriptions.Add(new SortDescription("ValtozoNev", ListSortDirection.Ascending));
          break;
        case 1:
          // Cleared for the same reason as in case 0, so the description becomes the only sort
          // key.
          ValtozoRecords.SortDescriptions.Clear();
          // Sorts by description text. ValtozoLeir is named by string here, just as ValtozoNev is
          // in case 0.
          ValtozoRecords.SortDescriptions.Add(new SortDescription("ValtozoLeir", ListSortDirection.Ascending));
          break;
      }
    }
    /// <summary>
    /// Ahogyan beírunk a kereső mezőbe, a rekordok között ugrálni kezd
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      // Reads the text straight from the TextBox that raised the event. This is the text as it
      // stands after the current keystroke.
      string s = (sender as System.Windows.Controls.TextBox).Text;
      // An empty box, for example after deleting every character, starts no search. The current
      // item and the scroll position stay where they were.
      if (s != "")
      {
        // The typed text is compared against the same field the list is sorted by. The first match
        // in view order is therefore also the first row, going down, that starts with the text.
        switch (m_Sorrend)
        {
          case 0:
            // Enumerating the view yields items in its sorted order, not the order of the static
            // list. For example, with the name sort, typing "NNAP" reaches "NNAP" before "NNAP1",
            // "NNAP2" and "NNAP3".
            foreach (ValtozokClass vc in ValtozoRecords)
            {
              // This is a case-insensitive prefix test. The name is cut to the length of the typed
              // text, or to its own length if shorter, and both sides are upper-cased before
              // comparing. For example, "nn" against "NNAP" compares "NN" with "NN" and matches.
              // "MNAPX" against "MNAP" compares "MNAP" with "MNAPX" and does not match, so text
              // longer than a name never matches it.
              if (vc.ValtozoNev.Substring(0, Math.Min(s.Length, vc.ValtozoNev.Length)).ToUpper() == s.ToUpper())
              {
                // Makes the matching item the view's current item. This is how the match is
                // signalled to the grid; it does not change the filter or the sort.
                ValtozoRecords.MoveCurrentTo(vc);
                // Scrolls to the grid's SelectedItem, not to vc. The scroll therefore lands on the
                // match only when the grid's selection follows the view's current item.
                ValtozoListDataGrid.ScrollIntoView(ValtozoListDataGrid.SelectedItem);
                // Stops at the first match, so later rows with the same prefix are never visited.
                // If nothing matches, the loop ends without moving the current item, and the
                // previous position stays.
                break;
              }
            }
            // Leaves the switch after the name search, whether or not a match was found.
            break;

          case 1:
            // The description search walks the same sorted view, so the first row whose
            // description starts with the text wins.
            foreach (ValtozokClass vc in ValtozoRecords)
            {
              // The same case-insensitive prefix test as for names, applied to ValtozoLeir. For
              // example, typing "hav" against "Besorolási havibér" compares "BES" with "HAV" and
              // fails, because only the start of the description is tested.
              if (vc.ValtozoLeir.Substring(0, Math.Min(s.Length, vc.ValtozoLeir.Length)).ToUpper() == s.ToUpper())
              {
                ValtozoRecords.MoveCurrentTo(vc);
                // As in the name branch, the scroll follows the grid's SelectedItem after the
                // current item has moved.
                ValtozoListDataGrid.ScrollIntoView(ValtozoListDataGrid.SelectedItem);
                break;
              }
            }
            break;

        }
      }
    }
    /// <summary>
    /// Raised by the ValtozoRecords, Sorrend and Keresett setters. The WPF binding engine
    /// subscribes to it through INotifyPropertyChanged once DataContext points at this instance.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion
  }
}
