/*
 * Turns a named operand of an expression into a value. Each BerNevToken carries one of the numeric
 * TIPUS_ codes below and a BerKifejezesParameter. Reading Erteke switches on that code, calls the
 * matching getter or member of the parameter object, wraps the result as an integer or floating
 * Ertek, and passes it through NodeFeliratCsere. The token records its inherited kind as Konstans
 * and keeps its own code in a separate private field. Nothing is cached, so each read of Erteke
 * queries the parameter object again, and an unknown code shows up only then, as a
 * KifejezesException.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// Névként karaterlánc. A változók és függvények nevének tipizálása vizuálisan, és hogy a késõbbiekben actionként hivatkozhassunk rájuk.
    /// </summary>
    class BerNevToken : Token
    {
        /// <summary>
        /// Codes for the token's kind. The constructor stores the code in m_Tipusa and the switch
        /// in Erteke matches it. Every constant declared here appears there as a case label, so C#
        /// requires all values to be distinct, and a duplicate stops compilation. The numbers are
        /// not grouped strictly by range, so check the whole list, not just a nearby block, before
        /// adding one. Code 1 itself yields an integer from GetMunkanapokSzama.
        /// </summary>
        public const int TIPUS_MUNKANAP = 1;
        /// <summary>
        /// Equals TIPUS_MUNKANAP plus 10000 (1 + 10000 = 10001), and the same offset pairs
        /// TIPUS_UNNEPNAP (2) with 10002 below. Erteke reads it through its own getter,
        /// GetMunkanapokSzama_Fuggetlen, as an integer. The value is not derived from code 1's
        /// result.
        /// </summary>
        public const int TIPUS_MUNKANAP_FUGGETLEN = 10001;
        /// <summary>
        /// Code 2 yields an integer from GetUnnepnapokSzama. Its twin 10002 reads
        /// GetUnnepnapokSzama_Fuggetlen separately.
        /// </summary>
        public const int TIPUS_UNNEPNAP = 2;
        public const int TIPUS_UNNEPNAP_FUGGETLEN = 10002;
        /// <summary>
        /// Codes 3 and 4 both produce integers, from GetSzombatVasarnapokSzama and
        /// GetSzombvasUnnepnapokSzama respectively.
        /// </summary>
        public const int TIPUS_SZOMBATVASARNAP = 3;
        public const int TIPUS_SZVUNNEP = 4;
        /// <summary>
        /// Code 5 gives GetHonap as an integer. The next code, 51, is 5 × 10 + 1, the same
        /// digit-appending scheme that builds 61, 62, 63 and 65 from 6 and 91 from 9.
        /// </summary>
        public const int TIPUS_HONAP = 5;
        /// <summary>
        /// Code 51 yields an integer from GetNegyedev, although the name of its parent code does
        /// not match.
        /// </summary>
        public const int TIPUS_NEGYEDEV = 51;
        /// <summary>
        /// Code 6 and its children 61, 62, 63 and 65 each produce an integer from a separate
        /// getter: GetHonapNaptariNapSzam, GetHonap1NaptariNapSzam to GetHonap3NaptariNapSzam, and
        /// GetEvNaptariNapSzam. None of them is computed from another.
        /// </summary>
        public const int TIPUS_HONAP_NAPTARINAPSZAM = 6;
        public const int TIPUS_HONAP1_NAPTARINAPSZAM = 61;
        public const int TIPUS_HONAP2_NAPTARINAPSZAM = 62;
        public const int TIPUS_HONAP3_NAPTARINAPSZAM = 63;
        public const int TIPUS_EV_NAPTARINAPSZAM = 65;
        /// <summary>
        /// Codes 7 and 8 yield integers through GetZaroHonap and GetHokoziSzamfejtes.
        /// </summary>
        public const int TIPUS_ZAROHONAP = 7;
        public const int TIPUS_HOKOZI_SZAMFEJTES = 8;
        /// <summary>
        /// Codes 9 and 91 differ from most. Erteke reads the members BevallGyak and
        /// NegyedevesBerenKivuliAtad without a method call and then wraps them as integers. Code 91
        /// is 9 × 10 + 1.
        /// </summary>
        public const int TIPUS_APEH_BEVALLAS_GYAKORISAGA = 9;
        public const int TIPUS_APEH_BEVALLAS_NEGYEDEVES_BERENKIVULI_ATAD = 91;
        /// <summary>
        /// Code 10 gives an integer from GetLedolgozhatoMunkanapokSzama. It sits apart in the
        /// switch from codes 1 to 4.
        /// </summary>
        public const int TIPUS_LEDOLGOZHATO_MUNKANAP = 10;
        /// <summary>
        /// Codes 21, 22, 23 and 2101 each give an integer, from GetKATA, GetKIVA, GetEVA and
        /// GetATA. Code 2101 is 21 × 100 + 1, so it lies far from its neighbours in value.
        /// </summary>
        public const int TIPUS_ADOZAS_KATA = 21;
        public const int TIPUS_ADOZAS_KIVA = 22;
        public const int TIPUS_ADOZAS_ATA = 2101;
        public const int TIPUS_ADOZAS_EVA = 23;
        /// <summary>
        /// Code 25 gives an integer from GetKATAVallAdo and 24 an integer from GetCafeteria. Codes
        /// 26 and 255 produce floating values from GetBetegSzazalek and GetApaSzazalek.
        /// </summary>
        public const int TIPUS_KATAS_VALL_ADO = 25;
        public const int TIPUS_CAFETERIA = 24;
        public const int TIPUS_BETEG_SZAZALEK = 26;
        public const int TIPUS_APA_SZAZALEK = 255;
        /// <summary>
        /// Codes 295 and 253 produce floating values, and Erteke casts each getter result to double
        /// first. Both numbers lie inside the 2xx block used further down: 253 is one above
        /// TIPUS_KIVETT_SZABADSAGORA (252), and 295 sits between 294 and 296 defined nearby.
        /// </summary>
        public const int TIPUS_JOGUTODLAS = 295;
        public const int TIPUS_TEVSZUNNAP = 253;
        /// <summary>
        /// Code 27 gives a floating value from GetAllasSzazalek. Codes 28, 29, 291 and 292 give
        /// integers, each from the getter that has the same suffix as the constant.
        /// </summary>
        public const int TIPUS_ALLAS_SZAZALEK = 27;
        public const int TIPUS_KORONA_AGAZAT = 28;
        public const int TIPUS_KORONA_AGAZAT2 = 29;
        /// <summary>
        /// The last digit of each code does not follow the suffix of its name. Code 291 belongs to
        /// TIPUS_KORONA_AGAZAT22 and calls GetKoronaAgazat22, while 292 belongs to
        /// TIPUS_KORONA_AGAZAT21 and calls GetKoronaAgazat21. Go by the constant name, not the
        /// digit.
        /// </summary>
        public const int TIPUS_KORONA_AGAZAT22 = 291;
        public const int TIPUS_KORONA_AGAZAT21 = 292;
        /// <summary>
        /// Code 30 is served by SzochoLevonSzakk50 and 31 by SzakkepzesiJogosult. These are two of
        /// the few cases whose method is not one of the Get getters.
        /// </summary>
        public const int TIPUS_SZAKK_50 = 30;
        /// <summary>
        /// Codes 293, 294 and 296 each produce an integer, from GetCegKedvezmenyesUzemanyagTolto,
        /// GetDolgozoKedvezmenyesBenzinkutas and GetDolgAlkKozepfoku. The values between and after
        /// them are taken: 295 is TIPUS_JOGUTODLAS and 297 is TIPUS_DOLG_NEME.
        /// </summary>
        public const int TIPUS_CEG_KEDVEZMENYES_UZEMANYAGTOLTO = 293;
        public const int TIPUS_DOLGOZO_KEDVEZMENYES_BENZINKUTAS = 294;
        public const int TIPUS_DOLGALK_FOTEV_KOZEPFOKU = 296;      
        public const int TIPUS_SZAKK_JOGOS = 31;
        /// <summary>
        /// Codes 100 to 109 form one contiguous run. Codes 100 and 101 yield integers, 102 to 108
        /// yield floating values, and 109 is again an integer, from GetIsVizsgaHonap.
        /// </summary>
        public const int TIPUS_HETIMUNKAIDO_ORA = 100;
        public const int TIPUS_HATAROZOTTIDEJU_MUNKAVISZONY = 101;
        /// <summary>
        /// Codes 102 and 103 come from GetHaviber and GetOraber as floating values.
        /// </summary>
        public const int TIPUS_HAVIBER = 102;
        public const int TIPUS_ORABER = 103;
        /// <summary>
        /// Codes 104, 105 and 106 read GetKepzesBer, GetKepzesOra and GetHKepzesOra, all floating.
        /// </summary>
        public const int TIPUS_KEPZES_BER = 104;
        public const int TIPUS_KEPZES_ORA = 105;
        public const int TIPUS_HKEPZES_ORA = 106;
        public const int TIPUS_MTEREMT_IGENYELT = 107;
        public const int TIPUS_HOMEOFFICE_KOLTSEGTERITES = 108;
        public const int TIPUS_VIZSGA_HONAP = 109;        
        /// <summary>
        /// Code 200 yields a floating value from GetAdoElolegSzazalek, although several codes
        /// around it are integers.
        /// </summary>
        public const int TIPUS_ADOELOLEG_SZAZALEK = 200;
        /// <summary>
        /// Code 201 gives a floating value from GetNyugdij. Its digit-appended children 2011, 2012
        /// and 2013 (201 × 10 + 1 to 3) give integers from GetNyugdijas, GetNyugdijSzunetel and
        /// GetNyStatusz.
        /// </summary>
        public const int TIPUS_NYUGDIJ = 201;
        /// <summary>
        /// Code 202 gives an integer from GetMaganNyugdíjPenztarTag. Code 203 gives a floating
        /// value from GetMaganNyugdijMunkaVallaloiKiegSzazalek.
        /// </summary>
        public const int TIPUS_MAGANPENZTARTAG = 202;
        public const int TIPUS_MAGANPENZTAR_MUNKAVALLALOIKIEG = 203;
        public const int TIPUS_NYUGDIJAS = 2011;
        public const int TIPUS_NYUGDIJ_SZUNETEL = 2012;
        public const int TIPUS_NYSTATUSZ = 2013;
        /// <summary>
        /// Code 297 is declared here but numerically follows 296 from the 29x block above. It
        /// yields an integer from GetDolgozoNeme.
        /// </summary>
        public const int TIPUS_DOLG_NEME = 297;
        /// <summary>
        /// Code 204 gives an integer from GetReszvenyTulajdonos.
        /// </summary>
        public const int TIPUS_RESZVENY_TULAJDONOS = 204;
        /// <summary>
        /// Codes 205 and 206 each have three children built as base × 10 + suffix: 2051 to 2053 and
        /// 2061 to 2063. Each code, parent or child, has its own getter on the parameter object,
        /// and Erteke never sums or derives the numbered values from the base one.
        /// </summary>
        public const int TIPUS_CSALADI_ADOKEDVEZMENY = 205;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY1 = 2051;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY2 = 2052;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY3 = 2053;        
        public const int TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO = 206;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO1 = 2061;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO2 = 2062;
        public const int TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO3 = 2063;        
        /// <summary>
        /// Codes 207, 208 and 209 yield integers from GetVanBankSzamlaszam,
        /// GetVanBiztositasSzuneteltetes and GetKilepett.
        /// </summary>
        public const int TIPUS_VANBANKSZAMLASZAM = 207;
        public const int TIPUS_VANBIZTOSITAS_SZUNETELTETES = 208;
        public const int TIPUS_KILEPETT = 209;
        /// <summary>
        /// Codes 210 and 211 yield integers from GetDolgozohozTartozoAlkalmazasModokSzama and
        /// GetDolgozoAlkalmazasmodIdoszakbanMegszunt.
        /// </summary>
        public const int TIPUS_DOLGOZOHOZ_TARTOZO_ALKALMAZASMODOK_SZAMA = 210;
        public const int TIPUS_DOLGOZOALKALMAZASMOD_IDOSZAKBAN_MEGSZUNT = 211;
        /// <summary>
        /// Codes 212 to 214 yield integers. Erteke lists their cases in the order 214, 212, 213,
        /// which has no effect because a switch matches by value.
        /// </summary>
        public const int TIPUS_NAPOKSZAMA_EVELEJETOL_BELEPESIG = 212;
        public const int TIPUS_NAPOKSZAMA_KILEPESTOL_EVVEGEIG = 213;
        public const int TIPUS_NAPOKSZAMA_BELEPESTOL_SZAMFEJTESIG = 214;
        /// <summary>
        /// Codes 215 and 218 yield integers from GetNemTeljesHonapotDolgozott and GetUjBelepo.
        /// Codes 216 and 217, numerically between them, belong to the families defined next.
        /// </summary>
        public const int TIPUS_NEMTELJESHONAPOT_DOLGOZOTT = 215;
        public const int TIPUS_UJBELEPO = 218;
        /// <summary>
        /// Codes 216 and 217 use a two-digit suffix for their children: 216 × 100 + 1 = 21601 up to
        /// 21603, and 21701 to 21703 for 217. The 216 family produces floating values and the 217
        /// family integers.
        /// </summary>
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY = 216;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY1 = 21601;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY2 = 21602;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY3 = 21603;        
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO = 217;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO1 = 21701;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO2 = 21702;
        public const int TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO3 = 21703;
        /// <summary>
        /// Code 219 and its child 2191 (219 × 10 + 1) yield integers from
        /// GetDolgozoCsakEgyszerusitettFoglalkoztatott and GetDolgozoCsakBerletiDijas.
        /// </summary>
        public const int TIPUS_DCSAKEF = 219;
        public const int TIPUS_DCSAKJ = 2191;
        /// <summary>
        /// Code 2161 is 216 × 10 + 1, and its children append one more digit: 2161 × 10 + 1 =
        /// 21611. They do not collide with 216's two-digit children because 21611 differs from
        /// 21601. All four codes produce floating values.
        /// </summary>
        public const int TIPUS_NEGYGYEREKES_ADOKEDVEZMENY = 2161;
        public const int TIPUS_NEGYGYEREKES_ADOKEDVEZMENY1 = 21611;
        public const int TIPUS_NEGYGYEREKES_ADOKEDVEZMENY2 = 21612;
        public const int TIPUS_NEGYGYEREKES_ADOKEDVEZMENY3 = 21613;
        /// <summary>
        /// Code 220 gives an integer from GetMunkaidokeretesDolgozo. Codes 221, 2210 (221 × 10) and
        /// 222 give floating values.
        /// </summary>
        public const int TIPUS_MUNKAIDOKERTES_DOLGOZO = 220;
        public const int TIPUS_LEDOLGOZHATO_MUNKAIDOKERETES_ORAK_HONAPBAN = 221;
        public const int TIPUS_BEOSZTASSZERINTI_ORAK_HONAPBAN = 2210;
        public const int TIPUS_LEDOLGOZHATO_MUNKAIDOKERETES_ORAK_IDOKERETBEN = 222;
        /// <summary>
        /// Codes 223 and 224 give floating values. Code 2241 (224 × 10 + 1) reads
        /// GetTenyorakRogzitett, whose name differs from the constant's.
        /// </summary>
        public const int TIPUS_LEDOLGOZTOTT_MUNKANAPOK = 223;
        public const int TIPUS_LEDOLGOZOTT_NORMAL_ORAK = 224;
        public const int TIPUS_LEDOLGOZOTT_ORAK = 2241;
        /// <summary>
        /// Codes 225 to 228 each give a floating value from their own getter: GetPotlek100,
        /// GetPotlek50, GetTulora100 and GetTulora50.
        /// </summary>
        public const int TIPUS_POTLEK_100 = 225;
        public const int TIPUS_POTLEK_50 = 226;
        public const int TIPUS_TULORA_100 = 227;
        public const int TIPUS_TULORA_50 = 228;
        /// <summary>
        /// Code 229 and its children 2291, 2292 and 2293 (229 × 10 + suffix) all give floating
        /// values. The children read GetHianyzasNormal, GetAllasido0 and GetAllasidoEgy.
        /// </summary>
        public const int TIPUS_ALLASIDO_NORMAL = 229;
        public const int TIPUS_HIANYZAS_NORMAL = 2291;
        /// <summary>
        /// Codes 2242 to 2246 and 2248 extend 224 by one digit and all give floating values. Code
        /// 2246 reads GetBeosztasSzerintiUnnepOra.
        /// </summary>
        public const int TIPUS_KIKULDETES_ORAK = 2242;
        public const int TIPUS_KIKULDETES_NAPOK = 2243;        
        public const int TIPUS_HOMEOFFICE_ORAK = 2244;
        public const int TIPUS_HOMEOFFICE_NAPOK = 2245;
        public const int TIPUS_KULFOLDI_ORAK = 2248;
        public const int TIPUS_BUNNEP_ORAK = 2246;
        public const int TIPUS_ALLASIDO_0 = 2292;
        public const int TIPUS_ALLASIDO_EGY = 2293;     
        /// <summary>
        /// Code 230 gives a floating value from GetTulmunka.
        /// </summary>
        public const int TIPUS_TULMUNKA = 230;
        /// <summary>
        /// Code 231 with its children 2311 to 2313, and 232 with its child 2321, all give floating
        /// values. Code 248 gives one from GetBetegSzabadsagNapokHetkoznapiUnnepen.
        /// </summary>
        public const int TIPUS_KIVETT_SZABADSAGNAPOK = 231;
        public const int TIPUS_KIVETT_APA1SZABADSAGNAPOK = 2311;
        public const int TIPUS_KIVETT_APA2SZABADSAGNAPOK = 2312;
        public const int TIPUS_KIVETT_SZULOSZABADSAGNAPOK = 2313;
        public const int TIPUS_BETEG_SZABADSAGNAPOK = 232;
        public const int TIPUS_BETEG_SZABADSAGORAK = 2321;
        public const int TIPUS_BETEG_SZABADSAGNAPOK_HETKOZNAPI_UNNEPEN = 248;
        /// <summary>
        /// Code 233 and its child 2331 give floating values.
        /// </summary>
        public const int TIPUS_MUNKANAPRAESO_UNNEP_NEMBEOSZTOTT = 233;
        public const int TIPUS_HETVEGEREESO_UNNEP_NEMBEOSZTOTT = 2331;
        /// <summary>
        /// Codes 234 and 246, and 246's children 2461 and 2462, give floating values. Numerically,
        /// 246 lies among the later 24x codes, not next to 234.
        /// </summary>
        public const int TIPUS_SZOMBATVASARNAP_DOLGOZOTT_NAPOK = 234;
        public const int TIPUS_SZOMBATVASARNAP_DOLGOZOTT_ORAK = 246;
        public const int TIPUS_SZOMBAT_DOLGOZOTT_ORAK = 2461;
        public const int TIPUS_VASARNAP_DOLGOZOTT_ORAK = 2462;
        /// <summary>
        /// Codes 235, 236 and 247 give floating values.
        /// </summary>
        public const int TIPUS_SZOMBATVASARNAP_NEMDOLGOZOTT_NAPOK = 235;
        public const int TIPUS_UNNEPNAP_DOLGOZOTT_NAPOK = 236;
        public const int TIPUS_UNNEPNAP_DOLGOZOTT_ORAK = 247;
        /// <summary>
        /// Codes 237 and 238 give floating values from GetFizetettTavolletNapok and
        /// GetFizetettTavolletOrak.
        /// </summary>
        public const int TIPUS_FIZETETT_TAVOLLET_NAPOK = 237;
        public const int TIPUS_FIZETETT_TAVOLLET_ORAK = 238;
        /// <summary>
        /// Code 239 and its counterpart 244 give floating values from separate getters.
        /// </summary>
        public const int TIPUS_ELTERES_TORVENYES_MUNKAIDOKERETTOL = 239;        
        /// <summary>
        /// Codes 240 and 2401 give floating values.
        /// </summary>
        public const int TIPUS_MEG_MAR_NEMDOLGOZOTT_NAPOK = 240;
        public const int TIPUS_MEG_MAR_NEMDOLGOZOTT_NAPOK_HOBAN = 2401;
        /// <summary>
        /// Codes 241, 2411 and 242 give floating values.
        /// </summary>
        public const int TIPUS_HETKOZNAPI_PIHENONAP = 241;
        public const int TIPUS_SZOMBAT_VASARNAPI_MUNKANAPON_PIHENONAP = 2411;
        public const int TIPUS_SZABADNAP = 242;
        /// <summary>
        /// Code 249 and its children 2491 to 2493 give floating values. Code 2493 reads
        /// GetGyakorlatNap76.
        /// </summary>
        public const int TIPUS_ISKOLANAP = 249;
        public const int TIPUS_ISKOLASZUNET = 2491;
        public const int TIPUS_GYAKORLATUNNEP = 2492;
        public const int TIPUS_GYAKORLATNAP_76 = 2493;
        /// <summary>
        /// Codes 243, 2431 and 245 give floating values. Code 2431 reads GetKiesoidoNapMunkanapon.
        /// </summary>
        public const int TIPUS_KIESOIDONAP = 243;
        public const int TIPUS_KIESOIDONAP_MUNK = 2431;
        public const int TIPUS_KIESOIDOORA = 245;
        public const int TIPUS_ELTERES_TORVENYES_MUNKAIDOKERETTOL_IDOKERETBEN = 244;
        /// <summary>
        /// Code 250 is an integer from GetKeretVegeSzamfejtesIdoszakban. Codes 251, 252 and 2521 to
        /// 2523 give floating values.
        /// </summary>
        public const int TIPUS_KERETVEGE_SZAMFEJTESIDOSZAKBAN = 250;
        public const int TIPUS_TENYORA_IDOKERETBEN = 251;
        public const int TIPUS_KIVETT_SZABADSAGORA = 252;
        public const int TIPUS_KIVETT_APA1SZABADSAGORA = 2521;
        public const int TIPUS_KIVETT_APA2SZABADSAGORA = 2522;
        public const int TIPUS_KIVETT_SZULOSZABADSAGORA = 2523;

        /// <summary>
        /// Codes 260, 262 and 263 give floating values. Code 261, declared between them, starts a
        /// separate integer family.
        /// </summary>
        public const int TIPUS_KOZEPFOKU_EGYSZERUSITETT = 260;
        public const int TIPUS_DOLGOZO_KOZEPFOKU_EGYSZERUSITETT = 262;
        public const int TIPUS_DOLGOZO_FILMIPARI_STATISZTA_EGYSZERUSITETT = 263;
        /// <summary>
        /// Code 261 and its children 2611 to 2613 give integers, each from its own
        /// GetSulyosFogyatekos getter.
        /// </summary>
        public const int TIPUS_SULYOSFOGYATEKOS = 261;
        public const int TIPUS_SULYOSFOGYATEKOS1 = 2611;
        public const int TIPUS_SULYOSFOGYATEKOS2 = 2612;
        public const int TIPUS_SULYOSFOGYATEKOS3 = 2613;
        /// <summary>
        /// Codes 300 to 305 give integers, and each code has its own GetStartKartyas getter.
        /// </summary>
        public const int TIPUS_START_KARTYAS = 300;
        public const int TIPUS_START_ELSOEV_NEMDIPLOMAS = 301;
        public const int TIPUS_START_ELSOEV_DIPLOMAS = 302;
        public const int TIPUS_START_MASODIKEV_NEMDIPLOMAS = 303;
        public const int TIPUS_START_MASODIKEV_DIPLOMAS = 304;
        public const int TIPUS_START_DIPLOMAS = 305;
        /// <summary>
        /// Codes 306 to 312 give integers. Code 306 comes from GetTartosanAllasKereso, and the rest
        /// form base, first-year and second-year triples.
        /// </summary>
        public const int TIPUS_TARTOSAN_ALLASKERESO = 306;
        public const int TIPUS_START_PLUSZ = 307;
        public const int TIPUS_START_PLUSZ_ELSOEV = 308;
        public const int TIPUS_START_PLUSZ_MASODIKEV = 309;
        public const int TIPUS_START_EXTRA = 310;
        public const int TIPUS_START_EXTRA_ELSOEV = 311;
        public const int TIPUS_START_EXTRA_MASODIKEV = 312;
        /// <summary>
        /// Codes 313 to 315 form one more such triple, and 316 also yields an integer.
        /// </summary>
        public const int TIPUS_START_2010 = 313;
        public const int TIPUS_START_2010_ELSOEV = 314;
        public const int TIPUS_START_2010_MASODIKEV = 315;
        public const int TIPUS_START_BONUSZ = 316;
        /// <summary>
        /// Codes 317 to 325 all give integers, each from a getter with a matching name.
        /// </summary>
        public const int TIPUS_REHABILITACIOS_KARTYA = 317;
        public const int TIPUS_KARRIERHID_PROGRAM = 318;
        public const int TIPUS_JARULEKKEDVEZMENY = 319;
        public const int TIPUS_BARMELY_START = 320;
        public const int TIPUS_JARULEKKEDVEZMENY_IDOSZAKBAN_MEGSZUNT = 321;
        public const int TIPUS_KOZCELU_ALKALMAZOTT = 322;
        public const int TIPUS_RESZMUNKAIDOS_FOGLALKOZTATOTT = 323;
        public const int TIPUS_NETTOERTEK_MEGORZESETCELZO_ADOKEDVEZMENY = 324;
        public const int TIPUS_MEGVALTOZOTT_MUNKAKEPESSEGU_VALLALKOZO = 325;
        /// <summary>
        /// Codes 326 to 328 give integers from Get25EvAlattiMax180Nap, Get25EvAlattiMin180Nap and
        /// Get55EvFeletti.
        /// </summary>
        public const int TIPUS_25EVALATT_MAX180 = 326;
        public const int TIPUS_25EVALATT_MIN180 = 327;
        public const int TIPUS_55FELETT = 328;
        /// <summary>
        /// Codes 329 to 334 each have a day-count child built as base × 10 + 1 (329 becomes 3291,
        /// 334 becomes 3341). All of them, parents and children, give integers.
        /// </summary>
        public const int TIPUS_TARTOSAN_ALLASKERESO_ELSO2EV = 329;
        public const int TIPUS_TARTOSAN_ALLASKERESO_ELSO2EV_NAP = 3291;
        public const int TIPUS_TARTOSAN_ALLASKERESO_HARMADIKEV = 330;
        public const int TIPUS_TARTOSAN_ALLASKERESO_HARMADIKEV_NAP = 3301;
        public const int TIPUS_KISGYERMEKES_ELSO2EV = 331;
        public const int TIPUS_KISGYERMEKES_ELSO2EV_NAP = 3311;
        public const int TIPUS_KISGYERMEKES_HARMADIKEV = 332;
        public const int TIPUS_KISGYERMEKES_HARMADIKEV_NAP = 3321;
        public const int TIPUS_SZABADZONA_ELSO2EV = 333;
        public const int TIPUS_SZABADZONA_ELSO2EV_NAP = 3331;
        public const int TIPUS_SZABADZONA_HARMADIKEV = 334;
        public const int TIPUS_SZABADZONA_HARMADIKEV_NAP = 3341;
        /// <summary>
        /// Codes 335 and 336 give integers.
        /// </summary>
        public const int TIPUS_KUTATOK = 335;
        public const int TIPUS_SZAKKEPZETTSEGET_NEMIGENYLO = 336;
        /// <summary>
        /// Codes 337 and 338 follow the same base × 10 + 1 day-count pattern (3371, 3381), and all
        /// four give integers.
        /// </summary>
        public const int TIPUS_HAROMGYEREK_ELSOHAROMEV = 337;
        public const int TIPUS_HAROMGYEREK_ELSOHAROMEV_NAP = 3371;
        public const int TIPUS_HAROMGYEREK_NEGYOTEV = 338;
        public const int TIPUS_HAROMGYEREK_NEGYOTEV_NAP = 3381;
        
        /// <summary>
        /// Codes 339 and 340 give integers from GetDoktoriKepzes and
        /// GetMezogazdasagiMunkakorbenFoglalkoztatott.
        /// </summary>
        public const int TIPUS_DOKTORIKEPZ = 339;
        public const int TIPUS_MEZOGAZDASAGI_MUNKAKORBEN_FOGLALKOZTATOTT = 340;

        /// <summary>
        /// Codes 341 to 345 give integers. The numbers do not follow the percentages in the names:
        /// 341 is the 27 one, 342 the 14, 343 the 11 and 344 the 22.
        /// </summary>
        public const int TIPUS_27_SZAZALEKOS_KEDVEZMENY = 341;
        public const int TIPUS_14_SZAZALEKOS_KEDVEZMENY = 342;
        public const int TIPUS_11_SZAZALEKOS_KEDVEZMENY = 343;
        public const int TIPUS_22_SZAZALEKOS_KEDVEZMENY = 344;
        public const int TIPUS_ADOKEDV_JOGCIM = 345;

        /// <summary>
        /// Codes 346 to 352 give integers. Erteke handles 352 between 347 and 348, which the switch
        /// allows.
        /// </summary>
        public const int TIPUS_MUNKAEROPIACRA_LEPO_ELSOKETEV = 346;
        public const int TIPUS_MUNKAEROPIACRA_LEPO_HARMADIKEV = 347;
        public const int TIPUS_GYEREKES_MUNKAEROPIACRA_LEPO_ELSOHAROMEV = 348;
        public const int TIPUS_GYEREKES_MUNKAEROPIACRA_LEPO_NEGYOTEV = 349;
        public const int TIPUS_MEGVALTOZOTT_MUNKAKEPESSEGU_SZEMELY = 350;
        public const int TIPUS_KUTATAS_FEJLESZTES = 351;
        public const int TIPUS_VEDETTKORBAN_ELBOCSATOTT_KOZTISZTVISELO= 352;
        /// <summary>
        /// Codes 353 and 354 each have two-digit children (353 × 100 + 1 = 35301 to 35303, and
        /// 35401 to 35403), and all of them give integers. Code 354 and its children read
        /// GetJogosultsagHonap and its numbered variants.
        /// </summary>
        public const int TIPUS_SZJAMENTES = 353;
        public const int TIPUS_SZJAMENTES1 = 35301;
        public const int TIPUS_SZJAMENTES2 = 35302;
        public const int TIPUS_SZJAMENTES3 = 35303;
        public const int TIPUS_MJOGHO = 354;
        public const int TIPUS_MJOGHO1 = 35401;
        public const int TIPUS_MJOGHO2 = 35402;
        public const int TIPUS_MJOGHO3 = 35403;
        /// <summary>
        /// Codes 3581 and 3582 have no parent code 358 here. Both give integers from
        /// GetJogosultsag35Honap and GetJogosultsag35.
        /// </summary>
        public const int TIPUS_JOGHO35 = 3581;
        public const int TIPUS_JOGOS35 = 3582;
        /// <summary>
        /// Codes 356 and 357 use the same two-digit child scheme (35601 to 35603, 35701 to 35703)
        /// and give integers throughout.
        /// </summary>
        public const int TIPUS_SZJA25_ERV_HAVI = 356;
        public const int TIPUS_SZJA25_ERV_HAVI1 = 35601;
        public const int TIPUS_SZJA25_ERV_HAVI2 = 35602;
        public const int TIPUS_SZJA25_ERV_HAVI3 = 35603;
        public const int TIPUS_SZJA25_ERV_GONGYOLT = 357;        
        public const int TIPUS_SZJA25_ERV_GONGYOLT1 = 35701;
        public const int TIPUS_SZJA25_ERV_GONGYOLT2 = 35702;
        public const int TIPUS_SZJA25_ERV_GONGYOLT3 = 35703;

        //30%os OGY jogi változáshoz
        public const int TIPUS_SZJAMENTES30 = 3531;
        /// <summary>
        /// The 30 variants append one digit to the base they copy (353 to 3531, 354 to 3541, 356 to
        /// 3561, 357 to 3571) and then a further digit for their children (3531 × 10 + 1 = 35311).
        /// They cannot collide with the 25 variants' children, since 35311 differs from 35301. All
        /// of them give integers.
        /// </summary>
        public const int TIPUS_SZJAMENTES301 = 35311;
        public const int TIPUS_SZJAMENTES302 = 35312;
        public const int TIPUS_SZJAMENTES303 = 35313;
        public const int TIPUS_MJOGHO30 = 3541;
        public const int TIPUS_MJOGHO301 = 35411;
        public const int TIPUS_MJOGHO302 = 35412;
        public const int TIPUS_MJOGHO303 = 35413;
        public const int TIPUS_SZJA30_ERV_HAVI = 3561;
        public const int TIPUS_SZJA30_ERV_HAVI1 = 35611;
        public const int TIPUS_SZJA30_ERV_HAVI2 = 35612;
        public const int TIPUS_SZJA30_ERV_HAVI3 = 35613;
        public const int TIPUS_SZJA30_ERV_GONGYOLT = 3571;
        public const int TIPUS_SZJA30_ERV_GONGYOLT1 = 35711;
        public const int TIPUS_SZJA30_ERV_GONGYOLT2 = 35712;
        public const int TIPUS_SZJA30_ERV_GONGYOLT3 = 35713;

        /// <summary>
        /// Code 355 gives an integer from GetSZJA25Gongyolt, a getter distinct from those of the
        /// 357 family.
        /// </summary>
        public const int TIPUS_SZJA25G = 355;



        /// <summary>
        /// Codes 500 to 505 give integers from GetVanKiesoido, GetVanKorkedv, GetVanGyes,
        /// GetVanGyed, GetKifizkod and GetEmailEng.
        /// </summary>
        public const int TIPUS_VAN_KIES = 500;
        public const int TIPUS_VAN_KORKEDV = 501;
        public const int TIPUS_VAN_GYESM = 502;
        public const int TIPUS_VAN_GYEDM = 503;
        public const int TIPUS_KIFIZKOD = 504;
        public const int TIPUS_EMAIL_ENG = 505;

        /// <summary>
        /// Codes 600 and 601 give integers. Code 601 comes from the Lapsz member, read without a
        /// call.
        /// </summary>
        public const int TIPUS_LETILT_DB = 600;
        public const int TIPUS_LAPSORSZAM = 601;

        /// <summary>
        /// Code 602 gives an integer from GetCsakEgyszerusitettFoglalkoztatott, while 219 reads the
        /// similarly named GetDolgozoCsakEgyszerusitettFoglalkoztatott.
        /// </summary>
        public const int TIPUS_CSAKEF = 602;

        /// <summary>
        /// Code 603 gives an integer from the BevallJelleg member, read without a call.
        /// </summary>
        public const int TIPUS_BEVALL_JELLEG = 603;

        /// <summary>
        /// Code 604 gives an integer from GetKellSzakkepzesitFizetni.
        /// </summary>
        public const int TIPUS_KELL_SZAKKEPZESI = 604;

        /// <summary>
        /// Code 700 gives an integer from GetOstermelo. Codes 701 to 706 follow further down.
        /// </summary>
        public const int TIPUS_OSTERMELO = 700;

        // Regiszterek
        public const int TIPUS_GLOBALIS_VALTOZO = 1002;

        /// <summary>
        /// Codes 1002 to 1004 are the only codes whose value depends on the token text. Erteke
        /// passes m_Szoveg to GetGlobalisValtozo, GetTovabbiAdat or GetUjEgyebValtozo, so two
        /// tokens with the same code but different text can read different entries. All three are
        /// wrapped as floating values.
        /// </summary>
        public const int TIPUS_TOVABBI_ADAT = 1003;

        public const int TIPUS_UJEGYEB_VALTOZO = 1004;

        /// <summary>
        /// Codes 1000 and 1001 always evaluate to the integer 0. They are the only codes whose case
        /// reads nothing from m_BerPar.
        /// </summary>
        public const int TIPUS_MEGSZUNT_VALTOZO = 1000;
        public const int TIPUS_MEGVALOSITASRAVARO_VALTOZO = 1001;

        /// <summary>
        /// Codes 4000 to 4002 give floating values from GetKATAAdo, GetKATAAdoK and GetKATAAdoV.
        /// </summary>
        public const int TIPUS_KATAADO = 4000;
        public const int TIPUS_KATAADO_K = 4001;
        public const int TIPUS_KATAADO_V = 4002;

        /// <summary>
        /// Codes 4101 to 4103 give floating values, each from its own GetBevetel getter.
        /// </summary>
        public const int TIPUS_BEVETEL1 = 4101;
        public const int TIPUS_BEVETEL2 = 4102;
        public const int TIPUS_BEVETEL3 = 4103;

        /// <summary>
        /// Code 4104 gives a floating value from GetAtalanyHoNegyedevben, cast to double. The day
        /// codes below have five digits (41051 to 41053), and the pause codes append a zero to
        /// those: 41051 × 10 = 410510.
        /// </summary>
        public const int TIPUS_ATALANYHO = 4104;        
        public const int TIPUS_ATALANY_FOALL_NAP1 = 41051;
        public const int TIPUS_ATALANY_FOALL_NAP2 = 41052;
        public const int TIPUS_ATALANY_FOALL_NAP3 = 41053;
        public const int TIPUS_ATALANY_FOALL_SZUNET1 = 410510;
        public const int TIPUS_ATALANY_FOALL_SZUNET2 = 410520;
        public const int TIPUS_ATALANY_FOALL_SZUNET3 = 410530;

        /// <summary>
        /// Codes 41061 to 41063, like the other Atalany day codes, are cast to double and returned
        /// as floating values.
        /// </summary>
        public const int TIPUS_ATALANY_MELLEKALL_NAP1 = 41061;
        public const int TIPUS_ATALANY_MELLEKALL_NAP2 = 41062;
        public const int TIPUS_ATALANY_MELLEKALL_NAP3 = 41063;

        /// <summary>
        /// Codes 41071 to 41073 follow the same pattern, one getter per numbered day count.
        /// </summary>
        public const int TIPUS_ATALANY_TANULO_NAP1 = 41071;
        public const int TIPUS_ATALANY_TANULO_NAP2 = 41072;
        public const int TIPUS_ATALANY_TANULO_NAP3 = 41073;

        /// <summary>
        /// Codes 41081 to 41083 follow the same pattern.
        /// </summary>
        public const int TIPUS_ATALANY_TARSAS_NAP1 = 41081;
        public const int TIPUS_ATALANY_TARSAS_NAP2 = 41082;
        public const int TIPUS_ATALANY_TARSAS_NAP3 = 41083;

        /// <summary>
        /// Codes 41091 to 41093 follow the same pattern.
        /// </summary>
        public const int TIPUS_ATALANY_NYUGDIJAS_NAP1 = 41091;
        public const int TIPUS_ATALANY_NYUGDIJAS_NAP2 = 41092;
        public const int TIPUS_ATALANY_NYUGDIJAS_NAP3 = 41093;

        /// <summary>
        /// Codes 41090 and 41089 sit next to the 4108x and 4109x families in value (41090 is just
        /// below 41091) but have no children. Both are cast to double.
        /// </summary>
        public const int TIPUS_ATALANY_JOGVISZONY_NAP = 41090;
        public const int TIPUS_ATALANY_KIES_NAP = 41089;

        /// <summary>
        /// Unlike every other Atalany code, 41095 passes the result of GetAtalanyKoltsegSzaz to
        /// UjLebegopontosErtek without a cast.
        /// </summary>
        public const int TIPUS_ATALANY_KOLTSEGSZAZ = 41095;

        /// <summary>
        /// Codes 701 and 702 give floating values. Erteke lists 702 before 701.
        /// </summary>
        public const int TIPUS_NORMATIVA_TANULO = 701;
        public const int TIPUS_NORMATIVA_SZAKKEPZES = 702;

        /// <summary>
        /// Codes 703 and 704 give floating values from GetNapiNormativaTanulo and
        /// GetNapiNormativaSzakkepzesi.
        /// </summary>
        public const int TIPUS_NAPI_NORMATIVA_TANULO = 703;
        public const int TIPUS_NAPI_NORMATIVA_SZAKKEPZES = 704;

        /// <summary>
        /// Code 705 gives an integer, unlike the floating codes around it.
        /// </summary>
        public const int TIPUS_MINBER_JARKOT_TARSASVALLALKOZOKENT = 705;

        /// <summary>
        /// Code 706 gives a floating value from GetArfolyam.
        /// </summary>
        public const int TIPUS_ARFOLYAM = 706;

        /// <summary>
        /// Codes 5100 to 5103 give floating values, each from its own GetLakhatasiTamogatas getter.
        /// </summary>
        public const int TIPUS_LAKHATASI_TAMOGATAS = 5100;

        public const int TIPUS_LAKHATASI_TAMOGATAS_KP = 5101;

        public const int TIPUS_LAKHATASI_TAMOGATAS_UT = 5102;

        public const int TIPUS_LAKHATASI_TAMOGATAS_KULON = 5103;

        /// <summary>
        /// Holds the code chosen at construction, which Erteke switches on. It is assigned only in
        /// the constructor, so a token's code stays fixed after creation. It is separate from the
        /// inherited m_TokenTipusa, which is set to Konstans.
        /// </summary>
        private int m_Tipusa;
        /// <summary>
        /// Parameter object that supplies the value for every code except 1000 and 1001. Each read
        /// of Erteke calls into it again.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Builds a token for one named operand. Nothing here checks that TokenTipusa is one of the
        /// TIPUS_ constants: an unknown number, such as 64, which no constant uses, constructs
        /// without error and fails only when Erteke is read. Berpar is stored as given without a
        /// null check, and TokenSzoveg affects the value only for codes 1002 to 1004.
        /// </summary>
        public BerNevToken(string TokenSzoveg, int TokenKezdoPozicio, int TokenTipusa, BerKifejezesParameter Berpar)
        {
            // The inherited token kind is Konstans whatever TokenTipusa is. The TIPUS_ code goes
            // to m_Tipusa instead, so the two fields must not be confused.
            m_TokenTipusa = TokenTipus.Konstans;
            // The text is stored in the inherited field. For codes 1002 to 1004, Erteke later
            // passes it to the parameter object as a key.
            m_Szoveg = TokenSzoveg;
            m_KezdoPozicio = TokenKezdoPozicio;
            // The code is the only thing Erteke switches on, so a wrong value here means the wrong
            // getter or the default error later.
            m_Tipusa = TokenTipusa;
            m_BerPar = Berpar;
        }

        /// <summary>
        /// Az ertek attributum teljesen virtualis. Mindig a tipus függvényében számolódik.
        /// </summary>
        public override Ertek Erteke
        {
            // Every read runs the switch again, and no result is cached. If the data behind
            // m_BerPar changes between two reads, the second read sees the change.
            get
            {
                // The try covers the whole switch, including the default throw. A bad code
                // therefore comes back out through the catch below with its message extended.
                try
                {
                    // Matching is by value only, so the grouping and order of the cases below
                    // carry no meaning. Every returning case wraps either an integer through
                    // UjEgeszErtek or a floating value through UjLebegopontosErtek, and passes it
                    // through NodeFeliratCsere before returning.
                    switch (m_Tipusa)
                    {
                        // Codes 1 and 10001 call different getters, so the independent twin is not
                        // derived from the base result.
                        case BerNevToken.TIPUS_MUNKANAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMunkanapokSzama()));
                        case TIPUS_MUNKANAP_FUGGETLEN:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMunkanapokSzama_Fuggetlen()));
                        case TIPUS_LEDOLGOZHATO_MUNKANAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetLedolgozhatoMunkanapokSzama()));
                        case BerNevToken.TIPUS_SZOMBATVASARNAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzombatVasarnapokSzama()));
                        case BerNevToken.TIPUS_UNNEPNAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetUnnepnapokSzama()));
                        case TIPUS_UNNEPNAP_FUGGETLEN:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetUnnepnapokSzama_Fuggetlen()));
                        case BerNevToken.TIPUS_SZVUNNEP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzombvasUnnepnapokSzama()));
                        case BerNevToken.TIPUS_HONAP:
                            // Month-related codes 5, 7 and 51 come back as integers.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHonap()));
                        case BerNevToken.TIPUS_ZAROHONAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetZaroHonap()));
                        case TIPUS_NEGYEDEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNegyedev()));
                        // Calendar day counts: 6 for the month, 65 for the year, and 61 to 63 for
                        // three numbered months, each from its own getter.
                        case TIPUS_HONAP_NAPTARINAPSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHonapNaptariNapSzam()));
                        case TIPUS_EV_NAPTARINAPSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetEvNaptariNapSzam()));
                        case TIPUS_HONAP1_NAPTARINAPSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHonap1NaptariNapSzam()));
                        case TIPUS_HONAP2_NAPTARINAPSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHonap2NaptariNapSzam()));
                        case TIPUS_HONAP3_NAPTARINAPSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHonap3NaptariNapSzam()));
                        case BerNevToken.TIPUS_HETIMUNKAIDO_ORA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHetiMunkaIdoOra()));
                        case TIPUS_HATAROZOTTIDEJU_MUNKAVISZONY:
                            // The getters here and below return int, which UjEgeszErtek takes as it
                            // is.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHatarozottIdeju()));
                        // From here to the 106 case, amounts and hours go through
                        // UjLebegopontosErtek.
                        case BerNevToken.TIPUS_HAVIBER:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHaviber()));
                        case BerNevToken.TIPUS_ORABER:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetOraber()));
                        case BerNevToken.TIPUS_MTEREMT_IGENYELT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetMteremtIgenyelt()));
                        case BerNevToken.TIPUS_HOMEOFFICE_KOLTSEGTERITES:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHomeOfficeKter()));
                        // Code 109 is the single integer case inside this otherwise floating run.
                        case BerNevToken.TIPUS_VIZSGA_HONAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetIsVizsgaHonap()));                            
                        case BerNevToken.TIPUS_KEPZES_BER:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKepzesBer()));
                        case BerNevToken.TIPUS_KEPZES_ORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKepzesOra()));
                        case BerNevToken.TIPUS_HKEPZES_ORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHKepzesOra()));
                        // Code 200 is floating, even though the codes 204 and 297 handled next to
                        // it are integers.
                        case BerNevToken.TIPUS_ADOELOLEG_SZAZALEK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAdoElolegSzazalek()));
                        case TIPUS_RESZVENY_TULAJDONOS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetReszvenyTulajdonos()));
                        case TIPUS_DOLG_NEME:
                            // Status-like values are delivered as integer values.
                            // Formulas compare them as numbers.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozoNeme()));
                        // Code 201 itself is floating, while its children 2011 to 2013 that follow
                        // are integers.
                        case BerNevToken.TIPUS_NYUGDIJ:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNyugdij()));
                        case BerNevToken.TIPUS_NYUGDIJAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNyugdijas()));
                        case BerNevToken.TIPUS_NYSTATUSZ:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNyStatusz()));
                        case BerNevToken.TIPUS_NYUGDIJ_SZUNETEL:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNyugdijSzunetel()));
                        case BerNevToken.TIPUS_MAGANPENZTARTAG:
                            // Membership flag delivered as an integer, like the
                            // other status values.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMaganNyugdíjPenztarTag()));
                        // Suffixes 1 to 3 each have their own getter. Nothing here sums them or
                        // derives them from the base value.
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetCsaladiAdoKedvezmeny()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetCsaladiAdoKedvezmeny1()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetCsaladiAdoKedvezmeny2()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetCsaladiAdoKedvezmeny3()));                           
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO:
                            // Claimant values for each family and suffix are integers, unlike
                            // the amounts above, which stay floating.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCsaladiAdoKedvezmenyIgenybevevo()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCsaladiAdoKedvezmenyIgenybevevo1()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCsaladiAdoKedvezmenyIgenybevevo2()));
                        case BerNevToken.TIPUS_CSALADI_ADOKEDVEZMENY_IGENYBEVEVO3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCsaladiAdoKedvezmenyIgenybevevo3()));                            
                        
                        // The 216 family is floating.
                        case BerNevToken.TIPUS_IFJUHAZAS_ADOKEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIfjuHazasAdoKedvezmeny()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIfjuHazasAdoKedvezmeny1()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIfjuHazasAdoKedvezmeny2()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIfjuHazasAdoKedvezmeny3()));


                        // The 2161 family has the same shape as 216 and is also floating.
                        case TIPUS_NEGYGYEREKES_ADOKEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNegygyerekesAdoKedvezmeny()));
                        case TIPUS_NEGYGYEREKES_ADOKEDVEZMENY1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNegygyerekesAdoKedvezmeny1()));
                        case TIPUS_NEGYGYEREKES_ADOKEDVEZMENY2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNegygyerekesAdoKedvezmeny2()));
                        case TIPUS_NEGYGYEREKES_ADOKEDVEZMENY3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNegygyerekesAdoKedvezmeny3()));


                        // The 217 family is integer, matching 206 rather than 216.
                        case BerNevToken.TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetIfjuHazasAdoKedvezmenyIgenybevevo()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetIfjuHazasAdoKedvezmenyIgenybevevo1()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetIfjuHazasAdoKedvezmenyIgenybevevo2()));
                        case TIPUS_IFJUHAZAS_ADOKEDVEZMENY_IGENYBEVEVO3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetIfjuHazasAdoKedvezmenyIgenybevevo3()));

                        // The 261 family is integer.
                        case TIPUS_SULYOSFOGYATEKOS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSulyosFogyatekos()));
                        case TIPUS_SULYOSFOGYATEKOS1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSulyosFogyatekos1()));
                        case TIPUS_SULYOSFOGYATEKOS2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSulyosFogyatekos2()));
                        case TIPUS_SULYOSFOGYATEKOS3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSulyosFogyatekos3()));

                        // Codes 207 to 209 come back as integers. Code 203 after them is the
                        // floating one.
                        case BerNevToken.TIPUS_VANBANKSZAMLASZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanBankSzamlaszam()));
                        case BerNevToken.TIPUS_VANBIZTOSITAS_SZUNETELTETES:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanBiztositasSzuneteltetes()));
                        case BerNevToken.TIPUS_KILEPETT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKilepett()));
                        case BerNevToken.TIPUS_MAGANPENZTAR_MUNKAVALLALOIKIEG:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetMaganNyugdijMunkaVallaloiKiegSzazalek()));

                        // Every case from code 300 through 353 wraps an integer.
                        case BerNevToken.TIPUS_START_KARTYAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyas()));
                        case BerNevToken.TIPUS_START_ELSOEV_NEMDIPLOMAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyasElsoEvNemDiplomas()));
                        case BerNevToken.TIPUS_START_ELSOEV_DIPLOMAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyasElsoEvDiplomas()));
                        case BerNevToken.TIPUS_START_MASODIKEV_NEMDIPLOMAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyasMasodikEvNemDiplomas()));
                        case BerNevToken.TIPUS_START_MASODIKEV_DIPLOMAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyasMasodikEvDiplomas()));
                        case BerNevToken.TIPUS_START_DIPLOMAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartKartyasDiplomas()));

                        // Code 306 stands alone between the 30x and 307 to 309 triples.
                        case BerNevToken.TIPUS_TARTOSAN_ALLASKERESO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetTartosanAllasKereso()));

                        case BerNevToken.TIPUS_START_PLUSZ:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartPlusz()));
                        case BerNevToken.TIPUS_START_PLUSZ_ELSOEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartPluszElsoEv()));
                        case BerNevToken.TIPUS_START_PLUSZ_MASODIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartPluszMasodikEv()));

                        case BerNevToken.TIPUS_START_EXTRA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartExtra()));
                        case BerNevToken.TIPUS_START_EXTRA_ELSOEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartExtraElsoEv()));
                        case BerNevToken.TIPUS_START_EXTRA_MASODIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartExtraMasodikEv()));

                        case BerNevToken.TIPUS_START_2010:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStart2010()));
                        case BerNevToken.TIPUS_START_2010_ELSOEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStart2010ElsoEv()));
                        case BerNevToken.TIPUS_START_2010_MASODIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStart2010MasodikEv()));
                            
                        case BerNevToken.TIPUS_START_BONUSZ:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetStartBonusz()));

                        case BerNevToken.TIPUS_REHABILITACIOS_KARTYA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetRehabilitáciosKartya()));

                        case BerNevToken.TIPUS_KARRIERHID_PROGRAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKarrierHidProgram()));

                        case BerNevToken.TIPUS_JARULEKKEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJarulekKedvezmeny()));
                        case BerNevToken.TIPUS_BARMELY_START:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetBarmelyStart()));
                        case BerNevToken.TIPUS_JARULEKKEDVEZMENY_IDOSZAKBAN_MEGSZUNT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJarulekKedvezmenyIdoszakbanMegszunt()));

                        case BerNevToken.TIPUS_KOZCELU_ALKALMAZOTT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKozceluAlkalmazott()));
                        case BerNevToken.TIPUS_RESZMUNKAIDOS_FOGLALKOZTATOTT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetReszmunkaidos()));
                        case BerNevToken.TIPUS_NETTOERTEK_MEGORZESETCELZO_ADOKEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNettoMegorzestCelzoAdokedvezmeny()));

                        case BerNevToken.TIPUS_MEGVALTOZOTT_MUNKAKEPESSEGU_VALLALKOZO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMegvaltozottMunkakepesseguVallalkozo()));

                        // Codes 326 and 327 read two separate getters rather than one value split
                        // by a threshold here.
                        case TIPUS_25EVALATT_MAX180:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get25EvAlattiMax180Nap()));
                        case TIPUS_25EVALATT_MIN180:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get25EvAlattiMin180Nap()));

                        case TIPUS_55FELETT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get55EvFeletti()));
                        case TIPUS_TARTOSAN_ALLASKERESO_ELSO2EV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetTartosanAllaskeresoElso2Ev()));
                        // The day-count children (3291, 3301, 3311, 3331 and so on) are integers
                        // like their parents.
                        case TIPUS_TARTOSAN_ALLASKERESO_ELSO2EV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetTartosanAllaskeresoElso2EvNap()));
                        case TIPUS_TARTOSAN_ALLASKERESO_HARMADIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetTartosanAllasKeresoHarmadikEv()));
                        case TIPUS_TARTOSAN_ALLASKERESO_HARMADIKEV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetTartosanAllasKeresoHarmadikEvNap()));
                        case TIPUS_KISGYERMEKES_ELSO2EV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKisgyermekesElso2Ev()));
                        case TIPUS_KISGYERMEKES_ELSO2EV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKisgyermekesElso2EvNap()));
                        case TIPUS_KISGYERMEKES_HARMADIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKisgyermekesHarmadikEv()));
                        case TIPUS_KISGYERMEKES_HARMADIKEV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKisgyermekesHarmadikEvNap()));
                        case TIPUS_SZABADZONA_ELSO2EV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzabadZonaElso2Ev()));
                        case TIPUS_SZABADZONA_ELSO2EV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzabadZonaElso2EvNap()));
                        case TIPUS_SZABADZONA_HARMADIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzabadZonaHarmadikEv()));
                        case TIPUS_SZABADZONA_HARMADIKEV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzabadZonaHarmadikEvNap()));

                        case TIPUS_KUTATOK:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKutatok()));

                        case TIPUS_SZAKKEPZETTSEGET_NEMIGENYLO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzakkepzettsegetNemIgenylo()));

                        case TIPUS_HAROMGYEREK_ELSOHAROMEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHaromGyerekElsoHaromEv()));
                        case TIPUS_HAROMGYEREK_ELSOHAROMEV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHaromGyerekElsoHaromEvNap()));
                        case TIPUS_HAROMGYEREK_NEGYOTEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHaromGyerekNegyOtEv()));
                        case TIPUS_HAROMGYEREK_NEGYOTEV_NAP:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHaromGyerekNegyOtEvNap()));

                        case TIPUS_DOKTORIKEPZ:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDoktoriKepzes()));

                        case TIPUS_MEZOGAZDASAGI_MUNKAKORBEN_FOGLALKOZTATOTT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMezogazdasagiMunkakorbenFoglalkoztatott()));

                        case TIPUS_MUNKAEROPIACRA_LEPO_ELSOKETEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMunkaeropiacraLepoElsoKetEv()));
                        case TIPUS_MUNKAEROPIACRA_LEPO_HARMADIKEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMunkaeropiacraLepoHarmadikEv()));
                        case TIPUS_VEDETTKORBAN_ELBOCSATOTT_KOZTISZTVISELO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVedettKorbanElbocsatottKoztisztviselo()));
                        case TIPUS_GYEREKES_MUNKAEROPIACRA_LEPO_ELSOHAROMEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetGyerekesMunkaeropiacraLepoElsoHaromEv()));
                        case TIPUS_GYEREKES_MUNKAEROPIACRA_LEPO_NEGYOTEV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetGyerekesMunkaeropiacraLepoNegyOtEv()));
                        case TIPUS_MEGVALTOZOTT_MUNKAKEPESSEGU_SZEMELY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMegvaltozottMunkakepesseguSzemely()));
                        case BerNevToken.TIPUS_KUTATAS_FEJLESZTES:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKutatasFejlesztes()));
                        // The 353 family reads GetSzjaMentes and its numbered variants.
                        case TIPUS_SZJAMENTES:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzjaMentes()));
                        case TIPUS_SZJAMENTES1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzjaMentes1()));
                        case TIPUS_SZJAMENTES2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzjaMentes2()));
                        case TIPUS_SZJAMENTES3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzjaMentes3()));

                        // The 354 family and the standalone 3581 and 3582 are all integers.
                        case TIPUS_MJOGHO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsagHonap()));
                        case TIPUS_MJOGHO1:                            
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsagHonap1()));
                        case TIPUS_MJOGHO2:                            
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsagHonap2()));
                        case TIPUS_MJOGHO3:                            
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsagHonap3()));
                        case TIPUS_JOGHO35:                            
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag35Honap()));
                        case TIPUS_JOGOS35:                            
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag35()));

                        // The 356 family reads GetSZJA25ErvenyesithetoHavi and its numbered
                        // variants.
                        case TIPUS_SZJA25_ERV_HAVI:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoHavi()));
                        case TIPUS_SZJA25_ERV_HAVI1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoHavi1()));
                        case TIPUS_SZJA25_ERV_HAVI2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoHavi2()));
                        case TIPUS_SZJA25_ERV_HAVI3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoHavi3()));

                        // The 357 family reads GetSZJA25ErvenyesithetoGongyolt and its numbered
                        // variants.
                        case TIPUS_SZJA25_ERV_GONGYOLT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoGongyolt()));
                        case TIPUS_SZJA25_ERV_GONGYOLT1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoGongyolt1()));
                        case TIPUS_SZJA25_ERV_GONGYOLT2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoGongyolt2()));
                        case TIPUS_SZJA25_ERV_GONGYOLT3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25ErvenyesithetoGongyolt3()));


                        //30%os OGY jogi változáshoz
                        case TIPUS_SZJAMENTES30:
                            // The 30 variants mirror the 25 variants case for case, each with its
                            // own getter that has 30 in its name.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzja30Mentes()));

                        case TIPUS_SZJAMENTES301:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzja30Mentes1()));
                        case TIPUS_SZJAMENTES302:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzja30Mentes2()));
                        case TIPUS_SZJAMENTES303:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSzja30Mentes3()));


                        case TIPUS_MJOGHO30:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag30Honap()));
                        case TIPUS_MJOGHO301:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag30Honap1()));
                        case TIPUS_MJOGHO302:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag30Honap2()));
                        case TIPUS_MJOGHO303:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetJogosultsag30Honap3()));



                        case TIPUS_SZJA30_ERV_HAVI:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoHavi()));
                        case TIPUS_SZJA30_ERV_HAVI1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoHavi1()));
                        case TIPUS_SZJA30_ERV_HAVI2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoHavi2()));
                        case TIPUS_SZJA30_ERV_HAVI3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoHavi3()));

                        case TIPUS_SZJA30_ERV_GONGYOLT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoGongyolt()));
                        case TIPUS_SZJA30_ERV_GONGYOLT1:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoGongyolt1()));
                        case TIPUS_SZJA30_ERV_GONGYOLT2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoGongyolt2()));
                        case TIPUS_SZJA30_ERV_GONGYOLT3:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA30ErvenyesithetoGongyolt3()));

                        // Codes 341 to 345 appear here in a different order from their
                        // declarations, and all are integers.
                        case TIPUS_14_SZAZALEKOS_KEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get14SzazalekosKedvezmeny()));

                        case TIPUS_27_SZAZALEKOS_KEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get27SzazalekosKedvezmeny()));
                    
                        case TIPUS_22_SZAZALEKOS_KEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get22SzazalekosKedvezmeny()));

                        case TIPUS_11_SZAZALEKOS_KEDVEZMENY:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Get11SzazalekosKedvezmeny()));

                        case TIPUS_ADOKEDV_JOGCIM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetAdokedvezmenyJogcim()));

                        // Codes 8, 210 and 211 are integers.
                        case BerNevToken.TIPUS_HOKOZI_SZAMFEJTES:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetHokoziSzamfejtes()));
                        case BerNevToken.TIPUS_DOLGOZOHOZ_TARTOZO_ALKALMAZASMODOK_SZAMA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozohozTartozoAlkalmazasModokSzama()));
                        case BerNevToken.TIPUS_DOLGOZOALKALMAZASMOD_IDOSZAKBAN_MEGSZUNT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozoAlkalmazasmodIdoszakbanMegszunt()));
                        
                        // Codes 9 and 91 read members rather than calling a getter.
                        case BerNevToken.TIPUS_APEH_BEVALLAS_GYAKORISAGA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.BevallGyak));

                        case BerNevToken.TIPUS_APEH_BEVALLAS_NEGYEDEVES_BERENKIVULI_ATAD:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.NegyedevesBerenKivuliAtad));

                        // Codes 212 to 214 are integers.
                        case BerNevToken.TIPUS_NAPOKSZAMA_BELEPESTOL_SZAMFEJTESIG:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNapokSzamaBelepestolSzamfejtesig()));
                        case BerNevToken.TIPUS_NAPOKSZAMA_EVELEJETOL_BELEPESIG:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNapokSzamaEvelejetolBelepesig()));
                        case BerNevToken.TIPUS_NAPOKSZAMA_KILEPESTOL_EVVEGEIG:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNapokSzamaKilepestolEvvegeig()));
                        
                        // Codes 21, 22, 2101, 23, 25 and 24 are integers.
                        case BerNevToken.TIPUS_ADOZAS_KATA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKATA()));
                        case BerNevToken.TIPUS_ADOZAS_KIVA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKIVA()));
                        case TIPUS_ADOZAS_ATA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetATA()));
                        case BerNevToken.TIPUS_ADOZAS_EVA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetEVA()));
                        case BerNevToken.TIPUS_KATAS_VALL_ADO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKATAVallAdo()));
                        case BerNevToken.TIPUS_CAFETERIA:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCafeteria()));
                        // Codes 26 and 255 are floating.
                        case BerNevToken.TIPUS_BETEG_SZAZALEK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBetegSzazalek()));
                        case BerNevToken.TIPUS_APA_SZAZALEK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetApaSzazalek()));
                        // Codes 295 and 253 cast the getter result to double before wrapping. The
                        // floating cases around them pass the result without a cast.
                        case TIPUS_JOGUTODLAS:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetJogutodlas()));
                        case TIPUS_TEVSZUNNAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetTevSzunNap()));
                        // Code 27 is floating. Codes 28, 29, 291 and 292 that follow are integers.
                        case BerNevToken.TIPUS_ALLAS_SZAZALEK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAllasSzazalek()));
                        case BerNevToken.TIPUS_KORONA_AGAZAT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKoronaAgazat()));
                        case BerNevToken.TIPUS_KORONA_AGAZAT2:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKoronaAgazat2()));
                        // Case 291 calls GetKoronaAgazat22 and case 292 calls GetKoronaAgazat21.
                        // The getter follows the constant name.
                        case TIPUS_KORONA_AGAZAT22:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKoronaAgazat22()));
                        case TIPUS_KORONA_AGAZAT21:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKoronaAgazat21()));
                        case BerNevToken.TIPUS_SZAKK_50:
                            // This and the next case call methods whose names do not start with
                            // Get; their results are integers.
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.SzochoLevonSzakk50()));
                        case BerNevToken.TIPUS_SZAKK_JOGOS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.SzakkepzesiJogosult()));
                        // Code 355 stands apart from the 357 family and reads GetSZJA25Gongyolt.
                        case TIPUS_SZJA25G:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetSZJA25Gongyolt()));
                        // Codes 293, 294 and 296 are integers.
                        case TIPUS_CEG_KEDVEZMENYES_UZEMANYAGTOLTO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCegKedvezmenyesUzemanyagTolto()));
                        case TIPUS_DOLGOZO_KEDVEZMENYES_BENZINKUTAS:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozoKedvezmenyesBenzinkutas()));
                        case TIPUS_DOLGALK_FOTEV_KOZEPFOKU:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgAlkKozepfoku()));

                        // Codes 250 and 220 are integers. The hour codes 221, 2210, 251 and 222,
                        // and every case down to 2246, are floating.
                        case BerNevToken.TIPUS_KERETVEGE_SZAMFEJTESIDOSZAKBAN:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKeretVegeSzamfejtesIdoszakban()));
                        case BerNevToken.TIPUS_MUNKAIDOKERTES_DOLGOZO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMunkaidokeretesDolgozo()));
                        case TIPUS_LEDOLGOZHATO_MUNKAIDOKERETES_ORAK_HONAPBAN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLedolgozhatoMunkaidoKeretesOrakHonapban()));
                        case TIPUS_BEOSZTASSZERINTI_ORAK_HONAPBAN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBeosztasSzerintiOrakHonapban()));
                        case TIPUS_TENYORA_IDOKERETBEN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTenyorakIdokeretben()));                        
                        case TIPUS_LEDOLGOZHATO_MUNKAIDOKERETES_ORAK_IDOKERETBEN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLedolgozhatoMunkaidoKetretesOrakIdokeretben()));                        
                        case BerNevToken.TIPUS_LEDOLGOZTOTT_MUNKANAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLedolgozottMunkanapok()));
                        case BerNevToken.TIPUS_LEDOLGOZOTT_NORMAL_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLedolgozottNormalOrak()));
                        // Code 2241 reads GetTenyorakRogzitett.
                        case TIPUS_LEDOLGOZOTT_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTenyorakRogzitett()));
                        case TIPUS_POTLEK_100:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetPotlek100()));
                        case TIPUS_POTLEK_50:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetPotlek50()));
                        case TIPUS_TULORA_100:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTulora100()));
                        case TIPUS_TULORA_50:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTulora50()));
                        case TIPUS_ALLASIDO_NORMAL:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAllasidoNormal()));
                        case TIPUS_ALLASIDO_0:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAllasido0()));
                        case TIPUS_ALLASIDO_EGY:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAllasidoEgy()));
                        case TIPUS_HIANYZAS_NORMAL:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHianyzasNormal()));
                        case TIPUS_TULMUNKA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTulmunka()));
                        // The leave families 231 and 252 each have a base getter plus three
                        // numbered children, all floating.
                        case TIPUS_KIVETT_SZABADSAGNAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettSzabadsagNapok()));
                        case TIPUS_KIVETT_APA1SZABADSAGNAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettApa1SzabadsagNapok()));
                        case TIPUS_KIVETT_APA2SZABADSAGNAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettApa2SzabadsagNapok()));
                        case TIPUS_KIVETT_SZULOSZABADSAGNAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettSzuloSzabadsagNapok()));                        
                        case TIPUS_BETEG_SZABADSAGNAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBetegSzabadsagNapok()));                        
                        case TIPUS_BETEG_SZABADSAGORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettBetegSzabadsagOra()));                        
                        case TIPUS_BETEG_SZABADSAGNAPOK_HETKOZNAPI_UNNEPEN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBetegSzabadsagNapokHetkoznapiUnnepen()));                        
                        case TIPUS_MUNKANAPRAESO_UNNEP_NEMBEOSZTOTT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetMunkanapraesoUnnepNemBeosztott()));
                        case TIPUS_HETVEGEREESO_UNNEP_NEMBEOSZTOTT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHetvegereesoUnnepNemBeosztott()));
                        case TIPUS_SZOMBATVASARNAP_DOLGOZOTT_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzombatVasarnapDolgozottNapok()));                        
                        case TIPUS_SZOMBATVASARNAP_DOLGOZOTT_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzombatVasarnapDolgozottOrak()));
                        case TIPUS_SZOMBAT_DOLGOZOTT_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzombatDolgozottOrak()));
                        case TIPUS_VASARNAP_DOLGOZOTT_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetVasarnapDolgozottOrak()));
                        case TIPUS_SZOMBATVASARNAP_NEMDOLGOZOTT_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzombatVasarnapNemDolgozottNapok()));
                        case TIPUS_UNNEPNAP_DOLGOZOTT_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetUnnepNapDolgozottNapok()));
                        case TIPUS_UNNEPNAP_DOLGOZOTT_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetUnnepNapDolgozottOrak()));                        
                        case TIPUS_FIZETETT_TAVOLLET_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetFizetettTavolletNapok()));                        
                        case TIPUS_KIVETT_SZABADSAGORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettSzabadsagOra()));                        
                        case TIPUS_KIVETT_APA1SZABADSAGORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettApa1SzabadsagOra()));
                        case TIPUS_KIVETT_APA2SZABADSAGORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettApa2SzabadsagOra()));
                        case TIPUS_KIVETT_SZULOSZABADSAGORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKivettSzuloSzabadsagOra()));

                        case TIPUS_FIZETETT_TAVOLLET_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetFizetettTavolletOrak()));                        
                        case TIPUS_ELTERES_TORVENYES_MUNKAIDOKERETTOL:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetElteresTorvenyesMunkaidoKerettol()));                        
                        case TIPUS_ELTERES_TORVENYES_MUNKAIDOKERETTOL_IDOKERETBEN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetElteresTorvenyesMunkaidoKerettolIdokeretben()));
                        case TIPUS_MEG_MAR_NEMDOLGOZOTT_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetMegMarNemDolgozottNapok()));
                        case TIPUS_MEG_MAR_NEMDOLGOZOTT_NAPOK_HOBAN:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetMegMarNemDolgozottNapokHoban()));
                        case TIPUS_HETKOZNAPI_PIHENONAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHetkoznapiPihenonap()));
                        case TIPUS_SZOMBAT_VASARNAPI_MUNKANAPON_PIHENONAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzombatVasarnapiMunkanaponPihenonap()));
                        case TIPUS_SZABADNAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetSzabadnap()));
                        case TIPUS_ISKOLANAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIskolanap()));
                        case TIPUS_ISKOLASZUNET:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetIskolaSzunet()));
                        case TIPUS_GYAKORLATUNNEP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetGyakorlatraEsoUnnep()));
                        case TIPUS_GYAKORLATNAP_76:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetGyakorlatNap76()));
                        // Codes 243, 2431 and 245 read separate getters for days, workdays and
                        // hours.
                        case TIPUS_KIESOIDONAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKiesoidoNap()));
                        case TIPUS_KIESOIDONAP_MUNK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKiesoidoNapMunkanapon()));
                        case TIPUS_KIESOIDOORA:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKiesoidoOra()));
                        case TIPUS_KIKULDETES_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKikuldetesNap()));
                        case TIPUS_KIKULDETES_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKikuldetesOra()));
                        case TIPUS_KULFOLDI_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKulfoldiOra()));
                        case TIPUS_HOMEOFFICE_NAPOK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHomeOfficeNap()));
                        case TIPUS_HOMEOFFICE_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetHomeOfficeOra()));
                        case TIPUS_BUNNEP_ORAK:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBeosztasSzerintiUnnepOra()));                        
                        // Codes 215 and 218 are integers.
                        case BerNevToken.TIPUS_NEMTELJESHONAPOT_DOLGOZOTT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetNemTeljesHonapotDolgozott()));
                        case BerNevToken.TIPUS_UJBELEPO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetUjBelepo()));
                        // Codes 1002, 1004 and 1003 look up the token text m_Szoveg, and the
                        // result is always wrapped as floating.
                        case TIPUS_GLOBALIS_VALTOZO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetGlobalisValtozo(m_Szoveg)));
                        case TIPUS_UJEGYEB_VALTOZO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetUjEgyebValtozo(m_Szoveg)));
                        case TIPUS_TOVABBI_ADAT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetTovabbiAdat(m_Szoveg)));
                        // Codes 1000 and 1001 return the constant 0 and read nothing from
                        // m_BerPar, so formulas that use these names evaluate to zero.
                        case TIPUS_MEGSZUNT_VALTOZO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(0));
                        case TIPUS_MEGVALOSITASRAVARO_VALTOZO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(0));
                        // Codes 500 to 505 and 600 to 604 are integers. Codes 601 and 603 come
                        // from the members Lapsz and BevallJelleg.
                        case BerNevToken.TIPUS_VAN_KIES:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanKiesoido()));
                        case BerNevToken.TIPUS_VAN_KORKEDV:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanKorkedv()));
                        case BerNevToken.TIPUS_VAN_GYESM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanGyes()));
                        case BerNevToken.TIPUS_VAN_GYEDM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetVanGyed()));
                        case BerNevToken.TIPUS_KIFIZKOD:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKifizkod()));
                        case BerNevToken.TIPUS_LETILT_DB:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetLetiltDb()));
                        case BerNevToken.TIPUS_LAPSORSZAM:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.Lapsz));
                        case TIPUS_BEVALL_JELLEG:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.BevallJelleg));
                        case TIPUS_CSAKEF:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetCsakEgyszerusitettFoglalkoztatott()));
                        case TIPUS_KELL_SZAKKEPZESI:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetKellSzakkepzesitFizetni()));
                        // Codes 260, 262 and 263 are floating. Codes 219, 2191, 700 and 505,
                        // handled right after them, are integers.
                        case TIPUS_KOZEPFOKU_EGYSZERUSITETT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKozepfokuEgyszerusitettNap()));
                        case TIPUS_DOLGOZO_KOZEPFOKU_EGYSZERUSITETT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetDolgozoKozepfokuEgyszerusitettNap()));
                        case TIPUS_DOLGOZO_FILMIPARI_STATISZTA_EGYSZERUSITETT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetDolgozoFilmipariStatisztaEgyszerusitettOsszeg()));
                        case TIPUS_DCSAKEF:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozoCsakEgyszerusitettFoglalkoztatott()));
                        case TIPUS_DCSAKJ:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetDolgozoCsakBerletiDijas()));
                        case TIPUS_OSTERMELO:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetOstermelo()));
                        case TIPUS_EMAIL_ENG:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetEmailEng()));
                        // Codes 4000 to 4002 and 4101 to 4103 are floating.
                        case TIPUS_KATAADO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKATAAdo()));
                        case TIPUS_KATAADO_K:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKATAAdoK()));
                        case TIPUS_KATAADO_V:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetKATAAdoV()));
                        case TIPUS_BEVETEL1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBevetel1()));
                        case TIPUS_BEVETEL2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBevetel2()));
                        case TIPUS_BEVETEL3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetBevetel3()));
                        // Every Atalany case from 4104 to 41093 casts to double. Code 41095 below
                        // does not.
                        case TIPUS_ATALANYHO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyHoNegyedevben()));
                        case TIPUS_ATALANY_FOALL_NAP1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallNap1()));
                        case TIPUS_ATALANY_FOALL_NAP2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallNap2()));
                        case TIPUS_ATALANY_FOALL_NAP3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallNap3()));
                        case TIPUS_ATALANY_FOALL_SZUNET1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallSzunet1()));
                        case TIPUS_ATALANY_FOALL_SZUNET2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallSzunet2()));
                        case TIPUS_ATALANY_FOALL_SZUNET3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyFoallSzunet3()));
                        case TIPUS_ATALANY_MELLEKALL_NAP1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyMellekallNap1()));
                        case TIPUS_ATALANY_MELLEKALL_NAP2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyMellekallNap2()));
                        case TIPUS_ATALANY_MELLEKALL_NAP3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyMellekallNap3()));
                        case TIPUS_ATALANY_TANULO_NAP1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTanuloNap1()));
                        case TIPUS_ATALANY_TANULO_NAP2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTanuloNap2()));
                        case TIPUS_ATALANY_TANULO_NAP3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTanuloNap3()));
                        case TIPUS_ATALANY_TARSAS_NAP1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTarsasNap1()));
                        case TIPUS_ATALANY_TARSAS_NAP2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTarsasNap2()));
                        case TIPUS_ATALANY_TARSAS_NAP3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyTarsasNap3()));
                        case TIPUS_ATALANY_JOGVISZONY_NAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyJogviszonyNap()));
                        case TIPUS_ATALANY_KIES_NAP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyKiesNap()));
                        case TIPUS_ATALANY_NYUGDIJAS_NAP1:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyNyugdijasNap1()));
                        case TIPUS_ATALANY_NYUGDIJAS_NAP2:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyNyugdijasNap2()));
                        case TIPUS_ATALANY_NYUGDIJAS_NAP3:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek((double)m_BerPar.GetAtalanyNyugdijasNap3()));
                        // Code 41095 passes the getter result straight through.
                        case TIPUS_ATALANY_KOLTSEGSZAZ:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetAtalanyKoltsegSzaz()));
                        // Codes 702, 701, 704 and 703 are floating, 705 is an integer, and 706 is
                        // floating.
                        case TIPUS_NORMATIVA_SZAKKEPZES:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNormativaSzakkepzesi()));
                        case TIPUS_NORMATIVA_TANULO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNormativaTanulo()));
                        case TIPUS_NAPI_NORMATIVA_SZAKKEPZES:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNapiNormativaSzakkepzesi()));
                        case TIPUS_NAPI_NORMATIVA_TANULO:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetNapiNormativaTanulo()));
                        case TIPUS_MINBER_JARKOT_TARSASVALLALKOZOKENT:
                            return NodeFeliratCsere(Ertek.UjEgeszErtek(m_BerPar.GetMinberJarkotTarsasvall()));
                        case TIPUS_ARFOLYAM:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetArfolyam()));
                        // Codes 5100 to 5103 are floating.
                        case TIPUS_LAKHATASI_TAMOGATAS:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLakhatasiTamogatas()));
                        case TIPUS_LAKHATASI_TAMOGATAS_KP:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLakhatasiTamogatasKp()));
                        case TIPUS_LAKHATASI_TAMOGATAS_UT:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLakhatasiTamogatasUt()));
                        case TIPUS_LAKHATASI_TAMOGATAS_KULON:
                            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(m_BerPar.GetLakhatasiTamogatasKulon()));
                            // Any number that is not among the constants ends here. The exception
                            // is raised inside the try and is then caught and rethrown by the
                            // catch below.
                            default:
                            throw new KifejezesException(this, "Hibás a típus");
                    }
                }
                catch (KifejezesException ex)
                {
                    // Only KifejezesException is caught, so any other exception from a getter
                    // propagates unchanged. The new exception names this token and joins the
                    // original Message and Uzenet with a space. For example, a getter throwing
                    // with Message M and Uzenet U surfaces as a new exception given the text "M
                    // U", and the default case's error is rethrown once the same way.
                    throw new KifejezesException(this, ex.Message + " " + ex.Uzenet);
                }
            }
        }



    }
}
