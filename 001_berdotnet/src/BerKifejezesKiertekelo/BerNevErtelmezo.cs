/*
 * Turns identifier names found in a wage expression into tokens. NevErtekeles upper-cases the name
 * and looks it up in a fixed table of keywords. Each match is wrapped in a BerNevToken that
 * carries the original spelling, the start position, a numeric code and the BerKifejezesParameter
 * held by the interpreter. A name not in the table is tested against that parameter object in
 * three ordered steps, each with its own code. A name that is still unmatched yields null. The
 * parameter object, set once in the constructor, is the only state, so each call depends only on
 * its arguments and that object.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// Derives from NevAlapuTokenErtelmezo and overrides its priority property and its
    /// name-evaluation method. It has no access modifier, so as a top-level class it is internal
    /// and visible only inside its own assembly.
    /// </summary>
    class BerNevErtelmezo : NevAlapuTokenErtelmezo
    {
        /// <summary>
        /// Set by the constructor and never reassigned afterwards. It is forwarded into every
        /// BerNevToken built here, and only the default branch queries it, for names outside the
        /// fixed table.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Calls the parameterless base constructor and only stores the argument. Nothing else is
        /// prepared, so every later call depends on this field alone.
        /// </summary>
        public BerNevErtelmezo(BerKifejezesParameter Berpar) : base()
        {
            m_BerPar = Berpar;
        }
        
        /// <summary>
        /// Returns the constant 5 for every instance, whatever m_BerPar holds and whatever name is
        /// being evaluated. Changing it changes only this override's value, not the lookup in
        /// NevErtekeles.
        /// </summary>
        public override int Prioritas { get {return 5;} }
        
        /// <summary>
        /// Nev is the identifier text as read from the expression, and Kezdopozicio is its start
        /// position; both reach the token unchanged. Every match builds a new BerNevToken, so two
        /// calls with the same name give two distinct token objects. The result is null only when
        /// neither the table nor the parameter object recognises the name.
        /// </summary>
        public override KifejezesKiertekeloLib.Token NevErtekeles ( string Nev,int Kezdopozicio)
        {
            // Only the upper-cased copy is compared, so matching ignores case: "mnap", "Mnap" and
            // "MNAP" all reach the MNAP label and get code 1. ToUpper follows the current
            // culture's casing rules. Nev must not be null, because calling ToUpper on null throws
            // NullReferenceException.
            string NagyNev = Nev.ToUpper();
            // Every label returns at once, so at most one token is built per call. No case falls
            // through to another except the stacked OL and KH labels. All labels are written in
            // upper case, which they must be to be able to equal NagyNev.
            switch (NagyNev)
            {
                // Every case passes the same four arguments in the same order: original name,
                // start position, code, parameter object. Only the code differs, so adding a
                // keyword means adding a label here and choosing its code. The token stores Nev,
                // not NagyNev, so it keeps the spelling as it was written.
                case "UNNEP":return new BerNevToken ( Nev,Kezdopozicio, 2, m_BerPar);
                // Some codes pair with a plain keyword by adding 10000. UNNEP is 2 and FUNNEP is
                // 10002; MNAP below is 1 and FMNAP is 10001.
                case "FUNNEP":return new BerNevToken ( Nev,Kezdopozicio, 10002, m_BerPar);
                case "MNAP":return new BerNevToken ( Nev,Kezdopozicio, 1, m_BerPar);
                case "FMNAP":return new BerNevToken ( Nev,Kezdopozicio, 10001, m_BerPar);
                // DMNAP takes 10, which follows neither the +10000 pattern of FMNAP nor the code
                // of MNAP.
                case "DMNAP":return new BerNevToken ( Nev,Kezdopozicio, 10, m_BerPar);
                case "SZOMBVAS":return new BerNevToken ( Nev,Kezdopozicio, 3, m_BerPar);
                case "SZVUNNEP":return new BerNevToken ( Nev,Kezdopozicio, 4, m_BerPar);
                case "HONAP":return new BerNevToken ( Nev,Kezdopozicio, 5, m_BerPar);
                case "ZHONAP":return new BerNevToken ( Nev,Kezdopozicio, 7, m_BerPar);
                // Codes do not follow label position. NEGYEDEV gets 51, and the very next label,
                // HK, gets 8.
                case "NEGYEDEV":return new BerNevToken ( Nev,Kezdopozicio, 51, m_BerPar);
                case "HK":return new BerNevToken ( Nev,Kezdopozicio, 8, m_BerPar);
                case "EVNAP":return new BerNevToken ( Nev,Kezdopozicio, 65, m_BerPar);
                case "NNAP":return new BerNevToken ( Nev,Kezdopozicio, 6, m_BerPar);
                // NNAP1 to NNAP3 append a digit to NNAP's 6, giving 61, 62 and 63 (6 × 10 + 1 =
                // 61).
                case "NNAP1":return new BerNevToken ( Nev,Kezdopozicio, 61, m_BerPar);
                case "NNAP2":return new BerNevToken ( Nev,Kezdopozicio, 62, m_BerPar);
                case "NNAP3":return new BerNevToken ( Nev,Kezdopozicio, 63, m_BerPar);
                // HIDO through HATAROZOTT form a block with codes 100 to 109, listed out of
                // numeric order. KEPZESBER is 104 but KEPZESORA is 105, several labels further
                // down.
                case "HIDO":return new BerNevToken ( Nev,Kezdopozicio, 100, m_BerPar);
                case "KEPZESBER":return new BerNevToken ( Nev,Kezdopozicio, 104, m_BerPar);
                case "MTEREMTIG":return new BerNevToken ( Nev,Kezdopozicio, 107, m_BerPar);
                case "HOKTER":return new BerNevToken ( Nev,Kezdopozicio, 108, m_BerPar);
                case "VIZSGAHO":return new BerNevToken ( Nev,Kezdopozicio, 109, m_BerPar);
                case "KEPZESORA":return new BerNevToken ( Nev,Kezdopozicio, 105, m_BerPar);
                case "HKEPZESORA":return new BerNevToken ( Nev,Kezdopozicio, 106, m_BerPar);
                case "HAVIBER":return new BerNevToken ( Nev,Kezdopozicio, 102, m_BerPar);
                case "ORABER":return new BerNevToken ( Nev,Kezdopozicio, 103, m_BerPar);
                case "HATAROZOTT":return new BerNevToken ( Nev,Kezdopozicio, 101, m_BerPar);
                case "KIVA":return new BerNevToken ( Nev,Kezdopozicio, 22, m_BerPar);
                // ATA gets 2101 while KATA gets 21. Names that share letters therefore need not
                // have related codes.
                case "ATA":return new BerNevToken ( Nev,Kezdopozicio, 2101, m_BerPar);
                case "KATA":return new BerNevToken ( Nev,Kezdopozicio, 21, m_BerPar);
                case "EVA":return new BerNevToken ( Nev,Kezdopozicio, 23, m_BerPar);
                case "CAFE":return new BerNevToken ( Nev,Kezdopozicio, 24, m_BerPar);
                case "BSZAZ":return new BerNevToken ( Nev,Kezdopozicio, 26, m_BerPar);
                case "APASZAZ":return new BerNevToken ( Nev,Kezdopozicio, 255, m_BerPar);
                case "JOGUTOD":return new BerNevToken ( Nev,Kezdopozicio, 295, m_BerPar);
                case "TEVSZUNNAP":return new BerNevToken ( Nev,Kezdopozicio, 253, m_BerPar);
                case "ALLASSZAZ":return new BerNevToken ( Nev,Kezdopozicio, 27, m_BerPar);
                case "KORONAAG":return new BerNevToken ( Nev,Kezdopozicio, 28, m_BerPar);
                // KORONAAG2's code 29 is extended to 291 and 292 by KORONAAG22 and KORONAAG21, in
                // that order.
                case "KORONAAG2":return new BerNevToken ( Nev,Kezdopozicio, 29, m_BerPar);
                case "KORONAAG22":return new BerNevToken ( Nev,Kezdopozicio, 291, m_BerPar);
                case "KORONAAG21":return new BerNevToken ( Nev,Kezdopozicio, 292, m_BerPar);
                case "SZAKK50":return new BerNevToken ( Nev,Kezdopozicio, 30, m_BerPar);
                case "SZAKKJOGOS":return new BerNevToken ( Nev,Kezdopozicio, 31, m_BerPar);
                case "KUZTOLTO":return new BerNevToken ( Nev,Kezdopozicio, 293, m_BerPar);
                case "KKUTAS":return new BerNevToken ( Nev,Kezdopozicio, 294, m_BerPar);
                case "FOTEVKOZF":return new BerNevToken ( Nev,Kezdopozicio, 296, m_BerPar);
                case "AESZ":return new BerNevToken ( Nev,Kezdopozicio, 200, m_BerPar);
                case "ADB":return new BerNevToken ( Nev,Kezdopozicio, 210, m_BerPar);
                case "RESZV":return new BerNevToken ( Nev,Kezdopozicio, 204, m_BerPar);
                case "DNEME":return new BerNevToken ( Nev,Kezdopozicio, 297, m_BerPar);
                case "NYUGDIJ":return new BerNevToken ( Nev,Kezdopozicio, 201, m_BerPar);
                // NYUGDIJAS and NYUGSZUNET extend NYUGDIJ's 201 by one digit, to 2011 and 2012.
                // NYSTATUSZ, further down, continues the series with 2013.
                case "NYUGDIJAS":return new BerNevToken ( Nev,Kezdopozicio, 2011, m_BerPar);
                case "NYUGSZUNET":return new BerNevToken ( Nev,Kezdopozicio, 2012, m_BerPar);
                case "MT":return new BerNevToken ( Nev,Kezdopozicio, 202, m_BerPar);
                case "MTAGDIJSZ":return new BerNevToken ( Nev,Kezdopozicio, 203, m_BerPar);
                case "AKEDV":return new BerNevToken ( Nev,Kezdopozicio, 205, m_BerPar);
                // Each numbered variant appends one digit to its base code: AKEDV is 205, so
                // AKEDV1, AKEDV2 and AKEDV3 are 2051, 2052 and 2053. AIGENYBE below follows the
                // same rule from 206.
                case "AKEDV1":return new BerNevToken ( Nev,Kezdopozicio, 2051, m_BerPar);
                case "AKEDV2":return new BerNevToken ( Nev,Kezdopozicio, 2052, m_BerPar);
                case "AKEDV3":return new BerNevToken ( Nev,Kezdopozicio, 2053, m_BerPar);
                case "AIGENYBE":return new BerNevToken ( Nev,Kezdopozicio, 206, m_BerPar);
                case "AIGENYBE1":return new BerNevToken ( Nev,Kezdopozicio, 2061, m_BerPar);
                case "AIGENYBE2":return new BerNevToken ( Nev,Kezdopozicio, 2062, m_BerPar);
                case "AIGENYBE3":return new BerNevToken ( Nev,Kezdopozicio, 2063, m_BerPar);
                case "HKEDV":return new BerNevToken ( Nev,Kezdopozicio, 216, m_BerPar);
                // These variants append two digits instead of one: HKEDV is 216, so HKEDV1 is 216
                // × 100 + 1 = 21601. HIGENYBE (217) uses the same wider form. The rule for a new
                // variant therefore depends on which family it joins.
                case "HKEDV1":return new BerNevToken ( Nev,Kezdopozicio, 21601, m_BerPar);
                case "HKEDV2":return new BerNevToken ( Nev,Kezdopozicio, 21602, m_BerPar);
                case "HKEDV3":return new BerNevToken ( Nev,Kezdopozicio, 21603, m_BerPar);
                case "HIGENYBE":return new BerNevToken ( Nev,Kezdopozicio, 217, m_BerPar);
                case "HIGENYBE1":return new BerNevToken ( Nev,Kezdopozicio, 21701, m_BerPar);
                case "HIGENYBE2":return new BerNevToken ( Nev,Kezdopozicio, 21702, m_BerPar);
                case "HIGENYBE3":return new BerNevToken ( Nev,Kezdopozicio, 21703, m_BerPar);
                // NKEDV starts from 2161, and its variants append one digit, giving 21611 to
                // 21613. SFOGY below does the same from 261.
                case "NKEDV":return new BerNevToken ( Nev,Kezdopozicio, 2161, m_BerPar);
                case "NKEDV1":return new BerNevToken ( Nev,Kezdopozicio, 21611, m_BerPar);
                case "NKEDV2":return new BerNevToken ( Nev,Kezdopozicio, 21612, m_BerPar);
                case "NKEDV3":return new BerNevToken ( Nev,Kezdopozicio, 21613, m_BerPar);
                case "SFOGY":return new BerNevToken ( Nev,Kezdopozicio, 261, m_BerPar);
                case "SFOGY1":return new BerNevToken ( Nev,Kezdopozicio, 2611, m_BerPar);
                case "SFOGY2":return new BerNevToken ( Nev,Kezdopozicio, 2612, m_BerPar);
                case "SFOGY3":return new BerNevToken ( Nev,Kezdopozicio, 2613, m_BerPar);
                case "VANBANKSZ":return new BerNevToken ( Nev,Kezdopozicio, 207, m_BerPar);
                case "VANBSZUN":return new BerNevToken ( Nev,Kezdopozicio, 208, m_BerPar);
                case "KILEP":return new BerNevToken ( Nev,Kezdopozicio, 209, m_BerPar);
                // The labels from STO to MMV take consecutive codes 300 to 325. The only exception
                // to label order is the one the existing comment notes at STE.
                case "STO":return new BerNevToken ( Nev,Kezdopozicio, 300, m_BerPar);
                case "STN1":return new BerNevToken ( Nev,Kezdopozicio, 301, m_BerPar);
                case "STD1":return new BerNevToken ( Nev,Kezdopozicio, 302, m_BerPar);
                case "STN2":return new BerNevToken ( Nev,Kezdopozicio, 303, m_BerPar);
                case "STD2":return new BerNevToken ( Nev,Kezdopozicio, 304, m_BerPar);
                case "SD":return new BerNevToken ( Nev,Kezdopozicio, 305, m_BerPar);
                case "TMN":return new BerNevToken ( Nev,Kezdopozicio, 306, m_BerPar);
                case "STP":return new BerNevToken ( Nev,Kezdopozicio, 307, m_BerPar);
                // Labels do not have to appear in code order. In a switch on strings, only the
                // label text matters; their position in the list has no effect. STE (310) sits
                // before STP1 (308).
                case "STE":return new BerNevToken ( Nev,Kezdopozicio, 310, m_BerPar);
                case "STP1":return new BerNevToken ( Nev,Kezdopozicio, 308, m_BerPar);
                case "STP2":return new BerNevToken ( Nev,Kezdopozicio, 309, m_BerPar);
                case "STE1":return new BerNevToken ( Nev,Kezdopozicio, 311, m_BerPar);
                case "STE2":return new BerNevToken ( Nev,Kezdopozicio, 312, m_BerPar);
                case "STF":return new BerNevToken ( Nev,Kezdopozicio, 313, m_BerPar);
                case "STF1":return new BerNevToken ( Nev,Kezdopozicio, 314, m_BerPar);
                case "STF2":return new BerNevToken ( Nev,Kezdopozicio, 315, m_BerPar);
                case "SB":return new BerNevToken ( Nev,Kezdopozicio, 316, m_BerPar);
                case "RK":return new BerNevToken ( Nev,Kezdopozicio, 317, m_BerPar);
                case "KHP":return new BerNevToken ( Nev,Kezdopozicio, 318, m_BerPar);
                case "SO":return new BerNevToken ( Nev,Kezdopozicio, 319, m_BerPar);
                case "STM":return new BerNevToken ( Nev,Kezdopozicio, 320, m_BerPar);
                case "SM":return new BerNevToken ( Nev,Kezdopozicio, 321, m_BerPar);
                case "KA":return new BerNevToken ( Nev,Kezdopozicio, 322, m_BerPar);
                case "RM":return new BerNevToken ( Nev,Kezdopozicio, 323, m_BerPar);
                case "NMA":return new BerNevToken ( Nev,Kezdopozicio, 324, m_BerPar);
                case "MMV":return new BerNevToken ( Nev,Kezdopozicio, 325, m_BerPar);
                // MSZ, NBIG, NKTOL and NITT take 211 to 214. NTH (215), further down, continues
                // the same run.
                case "MSZ":return new BerNevToken ( Nev,Kezdopozicio, 211, m_BerPar);
                case "NBIG":return new BerNevToken ( Nev,Kezdopozicio, 212, m_BerPar);
                case "NKTOL":return new BerNevToken ( Nev,Kezdopozicio, 213, m_BerPar);
                case "NITT":return new BerNevToken ( Nev,Kezdopozicio, 214, m_BerPar);
                // NB is 9, and NBKATAD appends a digit to it to give 91.
                case "NB":return new BerNevToken ( Nev,Kezdopozicio, 9, m_BerPar);
                case "NBKATAD":return new BerNevToken ( Nev,Kezdopozicio, 91, m_BerPar);
                case "MIK":return new BerNevToken ( Nev,Kezdopozicio, 220, m_BerPar);
                case "KVEG":return new BerNevToken ( Nev,Kezdopozicio, 250, m_BerPar);
                case "KORA":return new BerNevToken ( Nev,Kezdopozicio, 221, m_BerPar);
                // BEOSZTORA takes 2210, which is KORA's 221 with a 0 appended.
                case "BEOSZTORA":return new BerNevToken ( Nev,Kezdopozicio, 2210, m_BerPar);
                case "KERETORA":return new BerNevToken ( Nev,Kezdopozicio, 222, m_BerPar);
                case "KTENYORA":return new BerNevToken ( Nev,Kezdopozicio, 251, m_BerPar);
                case "LMNAP":return new BerNevToken ( Nev,Kezdopozicio, 223, m_BerPar);
                case "NORA":return new BerNevToken ( Nev,Kezdopozicio, 224, m_BerPar);
                // DORA is NORA's 224 with a 1 appended. KIKULDORA, KIKULDNAP, HOMEORA, HOMENAP,
                // BUNNEPORA and KULFORA further down also take codes from 2242 upward in the 224x
                // range.
                case "DORA":return new BerNevToken ( Nev,Kezdopozicio, 2241, m_BerPar);
                case "POTL100":return new BerNevToken ( Nev,Kezdopozicio, 225, m_BerPar);
                case "POTL50":return new BerNevToken ( Nev,Kezdopozicio, 226, m_BerPar);
                case "TUL100":return new BerNevToken ( Nev,Kezdopozicio, 227, m_BerPar);
                case "TUL50":return new BerNevToken ( Nev,Kezdopozicio, 228, m_BerPar);
                case "ALLNORM":return new BerNevToken ( Nev,Kezdopozicio, 229, m_BerPar);
                // ALL0 and ALLEGY take 2292 and 2293, and HIANY takes 2291. All three extend
                // ALLNORM's 229.
                case "ALL0":return new BerNevToken ( Nev,Kezdopozicio, 2292, m_BerPar);
                case "ALLEGY":return new BerNevToken ( Nev,Kezdopozicio, 2293, m_BerPar);
                case "HIANY":return new BerNevToken ( Nev,Kezdopozicio, 2291, m_BerPar);
                case "TULMUNKA":return new BerNevToken ( Nev,Kezdopozicio, 230, m_BerPar);
                case "SZABNAP":return new BerNevToken ( Nev,Kezdopozicio, 231, m_BerPar);
                // APANAP1, APANAP2 and SZULNAP append 1 to 3 to SZABNAP's 231. The hour labels
                // APAORA1, APAORA2 and SZULORA do the same later from SZABORA's 252.
                case "APANAP1":return new BerNevToken ( Nev,Kezdopozicio, 2311, m_BerPar);
                case "APANAP2":return new BerNevToken ( Nev,Kezdopozicio, 2312, m_BerPar);
                case "SZULNAP":return new BerNevToken ( Nev,Kezdopozicio, 2313, m_BerPar);
                case "BNAP":return new BerNevToken ( Nev,Kezdopozicio, 232, m_BerPar);
                case "BETEGORA":return new BerNevToken ( Nev,Kezdopozicio, 2321, m_BerPar);
                case "BUNAP":return new BerNevToken ( Nev,Kezdopozicio, 248, m_BerPar);
                case "UNAP":return new BerNevToken ( Nev,Kezdopozicio, 233, m_BerPar);
                case "USZV":return new BerNevToken ( Nev,Kezdopozicio, 2331, m_BerPar);
                case "SZVDOLG":return new BerNevToken ( Nev,Kezdopozicio, 234, m_BerPar);
                // SZVDORA is 246. VDORA (2462) and SZDORA (2461) extend it and are listed in
                // reverse numeric order.
                case "SZVDORA":return new BerNevToken ( Nev,Kezdopozicio, 246, m_BerPar);
                case "VDORA":return new BerNevToken ( Nev,Kezdopozicio, 2462, m_BerPar);
                case "SZDORA":return new BerNevToken ( Nev,Kezdopozicio, 2461, m_BerPar);
                case "SZVNEMDOLG":return new BerNevToken ( Nev,Kezdopozicio, 235, m_BerPar);
                case "UNAPDOLG":return new BerNevToken ( Nev,Kezdopozicio, 236, m_BerPar);
                case "UNAPDORA":return new BerNevToken ( Nev,Kezdopozicio, 247, m_BerPar);
                case "FIZTNAP":return new BerNevToken ( Nev,Kezdopozicio, 237, m_BerPar);
                case "FIZTORA":return new BerNevToken ( Nev,Kezdopozicio, 238, m_BerPar);
                case "ORAELTER":return new BerNevToken ( Nev,Kezdopozicio, 239, m_BerPar);
                case "KORAELTER":return new BerNevToken ( Nev,Kezdopozicio, 244, m_BerPar);
                case "MNEMDOLG":return new BerNevToken ( Nev,Kezdopozicio, 240, m_BerPar);
                case "MNEMDOLGHO":return new BerNevToken ( Nev,Kezdopozicio, 2401, m_BerPar);
                case "HETKPNAP":return new BerNevToken ( Nev,Kezdopozicio, 241, m_BerPar);
                case "SZVMUNKPIH":return new BerNevToken ( Nev,Kezdopozicio, 2411, m_BerPar);
                case "SZNAP":return new BerNevToken ( Nev,Kezdopozicio, 242, m_BerPar);
                case "ISKNAP":return new BerNevToken ( Nev,Kezdopozicio, 249, m_BerPar);
                // ISKSZUNET, GYAKUNNEP and GYNAP76 take 2491 to 2493, extending ISKNAP's 249.
                case "ISKSZUNET":return new BerNevToken ( Nev,Kezdopozicio, 2491, m_BerPar);
                case "GYAKUNNEP":return new BerNevToken ( Nev,Kezdopozicio, 2492, m_BerPar);
                case "GYNAP76":return new BerNevToken ( Nev,Kezdopozicio, 2493, m_BerPar);
                case "KIESNAP":return new BerNevToken ( Nev,Kezdopozicio, 243, m_BerPar);
                case "KIESMUNK":return new BerNevToken ( Nev,Kezdopozicio, 2431, m_BerPar);
                case "KIESORA":return new BerNevToken ( Nev,Kezdopozicio, 245, m_BerPar);
                case "KIKULDNAP":return new BerNevToken ( Nev,Kezdopozicio, 2243, m_BerPar);
                case "KIKULDORA":return new BerNevToken ( Nev,Kezdopozicio, 2242, m_BerPar);
                case "KULFORA":return new BerNevToken ( Nev,Kezdopozicio, 2248, m_BerPar);
                case "HOMENAP":return new BerNevToken ( Nev,Kezdopozicio, 2245, m_BerPar);
                case "HOMEORA":return new BerNevToken ( Nev,Kezdopozicio, 2244, m_BerPar);
                case "BUNNEPORA":return new BerNevToken ( Nev,Kezdopozicio, 2246, m_BerPar);
                case "NTH":return new BerNevToken ( Nev,Kezdopozicio, 215, m_BerPar);
                case "UJBELEPO":return new BerNevToken ( Nev,Kezdopozicio, 218, m_BerPar);
                // FTAGDIJSZ, EDDIGI and EVES all produce code 1000. Their tokens differ only in
                // the Nev they store, so anything that must tell them apart has to look at the
                // name, not the code.
                case "FTAGDIJSZ":return new BerNevToken ( Nev,Kezdopozicio, 1000, m_BerPar);
                case "EDDIGI":return new BerNevToken ( Nev,Kezdopozicio, 1000, m_BerPar);
                case "EVES":return new BerNevToken ( Nev,Kezdopozicio, 1000, m_BerPar);
                // OL has no statement of its own and shares KH's return. Both names yield a token
                // with code 1001 whose Nev is whichever spelling was read.
                case "OL":
                case "KH":return new BerNevToken ( Nev,Kezdopozicio, 1001, m_BerPar);
                case "KADO":return new BerNevToken ( Nev,Kezdopozicio, 25, m_BerPar);
                case "SZABORA":return new BerNevToken ( Nev,Kezdopozicio, 252, m_BerPar);
                case "APAORA1":return new BerNevToken ( Nev,Kezdopozicio, 2521, m_BerPar);
                case "APAORA2":return new BerNevToken ( Nev,Kezdopozicio, 2522, m_BerPar);
                case "SZULORA":return new BerNevToken ( Nev,Kezdopozicio, 2523, m_BerPar);
                // SZO and DMB both return 237, the same code FIZTNAP returns above. These three
                // names give tokens with equal codes that differ only in Nev.
                case "SZO":return new BerNevToken ( Nev,Kezdopozicio, 237, m_BerPar);
                case "DMB":return new BerNevToken ( Nev,Kezdopozicio, 237, m_BerPar);
                case "F9":return new BerNevToken ( Nev,Kezdopozicio, 336, m_BerPar);
                case "K25V":return new BerNevToken ( Nev,Kezdopozicio, 326, m_BerPar);
                case "K25N":return new BerNevToken ( Nev,Kezdopozicio, 327, m_BerPar);
                case "K55":return new BerNevToken ( Nev,Kezdopozicio, 328, m_BerPar);
                // Each pair lists the N form first, and the N form appends a 1 to its partner's
                // code: TA2N is 3291 and TA2 is 329. The same holds for TA3, KSZ2, KSZ3, SZ2, SZ3,
                // GY3 and GY4.
                case "TA2N":return new BerNevToken ( Nev,Kezdopozicio, 3291, m_BerPar);
                case "TA2":return new BerNevToken ( Nev,Kezdopozicio, 329, m_BerPar);
                case "TA3N":return new BerNevToken ( Nev,Kezdopozicio, 3301, m_BerPar);
                case "TA3":return new BerNevToken ( Nev,Kezdopozicio, 330, m_BerPar);
                case "KSZ2N":return new BerNevToken ( Nev,Kezdopozicio, 3311, m_BerPar);
                case "KSZ2":return new BerNevToken ( Nev,Kezdopozicio, 331, m_BerPar);
                case "KSZ3N":return new BerNevToken ( Nev,Kezdopozicio, 3321, m_BerPar);
                case "KSZ3":return new BerNevToken ( Nev,Kezdopozicio, 332, m_BerPar);
                case "SZ2N":return new BerNevToken ( Nev,Kezdopozicio, 3331, m_BerPar);
                case "SZ2":return new BerNevToken ( Nev,Kezdopozicio, 333, m_BerPar);
                case "SZ3N":return new BerNevToken ( Nev,Kezdopozicio, 3341, m_BerPar);
                case "SZ3":return new BerNevToken ( Nev,Kezdopozicio, 334, m_BerPar);
                case "KUT":return new BerNevToken ( Nev,Kezdopozicio, 335, m_BerPar);
                case "DR":return new BerNevToken ( Nev,Kezdopozicio, 339, m_BerPar);
                case "GY3N":return new BerNevToken ( Nev,Kezdopozicio, 3371, m_BerPar);
                case "GY3":return new BerNevToken ( Nev,Kezdopozicio, 337, m_BerPar);
                case "GY4N":return new BerNevToken ( Nev,Kezdopozicio, 3381, m_BerPar);
                case "GY4":return new BerNevToken ( Nev,Kezdopozicio, 338, m_BerPar);
                case "MMK":return new BerNevToken ( Nev,Kezdopozicio, 340, m_BerPar);
                case "MPL2":return new BerNevToken ( Nev,Kezdopozicio, 346, m_BerPar);
                case "MPL3":return new BerNevToken ( Nev,Kezdopozicio, 347, m_BerPar);
                case "VEKK":return new BerNevToken ( Nev,Kezdopozicio, 352, m_BerPar);
                case "GYMPL3":return new BerNevToken ( Nev,Kezdopozicio, 348, m_BerPar);
                case "GYMPL4":return new BerNevToken ( Nev,Kezdopozicio, 349, m_BerPar);
                case "MMSZ":return new BerNevToken ( Nev,Kezdopozicio, 350, m_BerPar);
                case "KFK":return new BerNevToken ( Nev,Kezdopozicio, 351, m_BerPar);
                case "SZJAMENTES":return new BerNevToken ( Nev,Kezdopozicio, 353, m_BerPar);
                // SZJAMENTES is 353, and its variants append two digits to give 35301 to 35303, as
                // in the HKEDV family. MJOGHO and ERV25H below use the same form from 354 and 356.
                case "SZJAMENTES1":return new BerNevToken ( Nev,Kezdopozicio, 35301, m_BerPar);
                case "SZJAMENTES2":return new BerNevToken ( Nev,Kezdopozicio, 35302, m_BerPar);
                case "SZJAMENTES3":return new BerNevToken ( Nev,Kezdopozicio, 35303, m_BerPar);
                case "MJOGHO":return new BerNevToken ( Nev,Kezdopozicio, 354, m_BerPar);
                // JOGHO35 and JOGOS35 take 3581 and 3582, which extend none of the neighbouring
                // base codes.
                case "JOGHO35":return new BerNevToken ( Nev,Kezdopozicio, 3581, m_BerPar);
                case "JOGOS35":return new BerNevToken ( Nev,Kezdopozicio, 3582, m_BerPar);
                case "MJOGHO1":return new BerNevToken ( Nev,Kezdopozicio, 35401, m_BerPar);
                case "MJOGHO2":return new BerNevToken ( Nev,Kezdopozicio, 35402, m_BerPar);
                case "MJOGHO3":return new BerNevToken ( Nev,Kezdopozicio, 35403, m_BerPar);
                case "SZJA25G":return new BerNevToken ( Nev,Kezdopozicio, 355, m_BerPar);
                case "ERV25H":return new BerNevToken ( Nev,Kezdopozicio, 356, m_BerPar);
                case "ERV25H1":return new BerNevToken ( Nev,Kezdopozicio, 35601, m_BerPar);
                case "ERV25H2":return new BerNevToken ( Nev,Kezdopozicio, 35602, m_BerPar);
                case "ERV25H3":return new BerNevToken ( Nev,Kezdopozicio, 35603, m_BerPar);
                case "ERV25G":return new BerNevToken ( Nev,Kezdopozicio, 357, m_BerPar);
                // The 30-suffixed family uses four-digit base codes and appends one digit.
                // SZJAMENT30 is 3531, so SZJAMENT301 is 35311. MJOGHO30 (3541) and ERV30H (3561)
                // follow the same rule, and ERV30G takes 3571.
                case "SZJAMENT30":return new BerNevToken ( Nev,Kezdopozicio, 3531, m_BerPar);
                case "SZJAMENT301":return new BerNevToken ( Nev,Kezdopozicio, 35311, m_BerPar);
                case "SZJAMENT302":return new BerNevToken ( Nev,Kezdopozicio, 35312, m_BerPar);
                case "SZJAMENT303":return new BerNevToken ( Nev,Kezdopozicio, 35313, m_BerPar);
                case "MJOGHO30":return new BerNevToken ( Nev,Kezdopozicio, 3541, m_BerPar);
                case "MJOGHO301":return new BerNevToken ( Nev,Kezdopozicio, 35411, m_BerPar);
                case "MJOGHO302":return new BerNevToken ( Nev,Kezdopozicio, 35412, m_BerPar);
                case "MJOGHO303":return new BerNevToken ( Nev,Kezdopozicio, 35413, m_BerPar);
                case "ERV30H":return new BerNevToken ( Nev,Kezdopozicio, 3561, m_BerPar);
                case "ERV30H1":return new BerNevToken ( Nev,Kezdopozicio, 35611, m_BerPar);
                case "ERV30H2":return new BerNevToken ( Nev,Kezdopozicio, 35612, m_BerPar);
                case "ERV30H3":return new BerNevToken ( Nev,Kezdopozicio, 35613, m_BerPar);
                case "ERV30G":return new BerNevToken ( Nev,Kezdopozicio, 3571, m_BerPar);
                // AK14 gets 342 and AK27 gets 341, so the digits in these names do not appear in
                // their codes.
                case "AK14":return new BerNevToken ( Nev,Kezdopozicio, 342, m_BerPar);
                case "AK27":return new BerNevToken ( Nev,Kezdopozicio, 341, m_BerPar);
                case "AK11":return new BerNevToken ( Nev,Kezdopozicio, 343, m_BerPar);
                case "AK22":return new BerNevToken ( Nev,Kezdopozicio, 344, m_BerPar);
                case "AKJOGC":return new BerNevToken ( Nev,Kezdopozicio, 345, m_BerPar);
                // This block takes codes 500 to 504 in shuffled order. EMAILENG, much further
                // down, supplies 505.
                case "VANKIES":return new BerNevToken ( Nev,Kezdopozicio, 500, m_BerPar);
                case "VANGYEDM":return new BerNevToken ( Nev,Kezdopozicio, 503, m_BerPar);
                case "VANGYESM":return new BerNevToken ( Nev,Kezdopozicio, 502, m_BerPar);
                case "VANKORKEDV":return new BerNevToken ( Nev,Kezdopozicio, 501, m_BerPar);
                case "KIFIZKOD":return new BerNevToken ( Nev,Kezdopozicio, 504, m_BerPar);
                // LETILTDB is 600. LAP, CSAKEF, BJELLEG and KELLSZAKK below take 601 to 604, with
                // BJELLEG's 603 listed before CSAKEF's 602.
                case "LETILTDB":return new BerNevToken ( Nev,Kezdopozicio, 600, m_BerPar);
                case "EFKFNAP":return new BerNevToken ( Nev,Kezdopozicio, 260, m_BerPar);
                case "DEFKFNAP":return new BerNevToken ( Nev,Kezdopozicio, 262, m_BerPar);
                case "DEFFSKIF":return new BerNevToken ( Nev,Kezdopozicio, 263, m_BerPar);
                case "LAP":return new BerNevToken ( Nev,Kezdopozicio, 601, m_BerPar);
                case "BJELLEG":return new BerNevToken ( Nev,Kezdopozicio, 603, m_BerPar);
                case "CSAKEF":return new BerNevToken ( Nev,Kezdopozicio, 602, m_BerPar);
                case "KELLSZAKK":return new BerNevToken ( Nev,Kezdopozicio, 604, m_BerPar);
                // DCSAKEF reuses the 219 slot left between NTH's 215 and MIK's 220. DCSAKJ appends
                // a 1 to give 2191.
                case "DCSAKEF":return new BerNevToken ( Nev,Kezdopozicio, 219, m_BerPar);
                case "DCSAKJ":return new BerNevToken ( Nev,Kezdopozicio, 2191, m_BerPar);
                case "OSTERM":return new BerNevToken ( Nev,Kezdopozicio, 700, m_BerPar);
                case "EMAILENG":return new BerNevToken ( Nev,Kezdopozicio, 505, m_BerPar);
                // KATADO, KATADOV and KATADOK take 4000, 4002 and 4001. The single-letter suffix
                // does not set the order of the codes.
                case "KATADO":return new BerNevToken ( Nev,Kezdopozicio, 4000, m_BerPar);
                case "KATADOV":return new BerNevToken ( Nev,Kezdopozicio, 4002, m_BerPar);
                case "KATADOK":return new BerNevToken ( Nev,Kezdopozicio, 4001, m_BerPar);
                case "NYSTATUSZ":return new BerNevToken ( Nev,Kezdopozicio, 2013, m_BerPar);
                case "BEVETEL1":return new BerNevToken ( Nev,Kezdopozicio, 4101, m_BerPar);
                case "BEVETEL2":return new BerNevToken ( Nev,Kezdopozicio, 4102, m_BerPar);
                case "BEVETEL3":return new BerNevToken ( Nev,Kezdopozicio, 4103, m_BerPar);
                case "ATHONAP":return new BerNevToken ( Nev,Kezdopozicio, 4104, m_BerPar);
                // AFNAP1 to AFNAP3 take 41051 to 41053. AFTEVSZUN1 to AFTEVSZUN3 multiply each of
                // these by ten: 41051 × 10 = 410510, the largest code in this method.
                case "AFNAP1":return new BerNevToken ( Nev,Kezdopozicio, 41051, m_BerPar);
                case "AFNAP2":return new BerNevToken ( Nev,Kezdopozicio, 41052, m_BerPar);
                case "AFNAP3":return new BerNevToken ( Nev,Kezdopozicio, 41053, m_BerPar);
                case "AFTEVSZUN1":return new BerNevToken ( Nev,Kezdopozicio, 410510, m_BerPar);
                case "AFTEVSZUN2":return new BerNevToken ( Nev,Kezdopozicio, 410520, m_BerPar);
                case "AFTEVSZUN3":return new BerNevToken ( Nev,Kezdopozicio, 410530, m_BerPar);
                case "AMNAP1":return new BerNevToken ( Nev,Kezdopozicio, 41061, m_BerPar);
                case "AMNAP2":return new BerNevToken ( Nev,Kezdopozicio, 41062, m_BerPar);
                case "AMNAP3":return new BerNevToken ( Nev,Kezdopozicio, 41063, m_BerPar);
                case "ATNAP1":return new BerNevToken ( Nev,Kezdopozicio, 41071, m_BerPar);
                case "ATNAP2":return new BerNevToken ( Nev,Kezdopozicio, 41072, m_BerPar);
                case "ATNAP3":return new BerNevToken ( Nev,Kezdopozicio, 41073, m_BerPar);
                case "ATARSNAP1":return new BerNevToken ( Nev,Kezdopozicio, 41081, m_BerPar);
                case "ATARSNAP2":return new BerNevToken ( Nev,Kezdopozicio, 41082, m_BerPar);
                case "ATARSNAP3":return new BerNevToken ( Nev,Kezdopozicio, 41083, m_BerPar);
                // ANYUGNAP1 to ANYUGNAP3 take 41091 to 41093. The neighbouring single names use
                // nearby values: ATJVNAP 41090, ATKIESNAP 41089, AKTSGSZAZ 41095.
                case "ANYUGNAP1":return new BerNevToken ( Nev,Kezdopozicio, 41091, m_BerPar);
                case "ANYUGNAP2":return new BerNevToken ( Nev,Kezdopozicio, 41092, m_BerPar);
                case "ANYUGNAP3":return new BerNevToken ( Nev,Kezdopozicio, 41093, m_BerPar);
                case "ATJVNAP":return new BerNevToken ( Nev,Kezdopozicio, 41090, m_BerPar);
                case "ATKIESNAP":return new BerNevToken ( Nev,Kezdopozicio, 41089, m_BerPar);
                case "AKTSGSZAZ":return new BerNevToken ( Nev,Kezdopozicio, 41095, m_BerPar);
                // NORMTAN through ARF take 701 to 706, continuing from OSTERM's 700 further up.
                case "NORMTAN":return new BerNevToken ( Nev,Kezdopozicio, 701, m_BerPar);
                case "NORMSZAKK":return new BerNevToken ( Nev,Kezdopozicio, 702, m_BerPar);
                case "NAPINORMT":return new BerNevToken ( Nev,Kezdopozicio, 703, m_BerPar);
                case "NAPINORMSZ":return new BerNevToken ( Nev,Kezdopozicio, 704, m_BerPar);
                case "NYTVJARKOT":return new BerNevToken ( Nev,Kezdopozicio, 705, m_BerPar);
                case "ARF":return new BerNevToken ( Nev,Kezdopozicio, 706, m_BerPar);
                // LAKTAM is 5100, and its three variants take 5101 to 5103 by adding 1, 2 and 3.
                case "LAKTAM":return new BerNevToken ( Nev,Kezdopozicio, 5100, m_BerPar);
                case "LAKTAMKP":return new BerNevToken ( Nev,Kezdopozicio, 5101, m_BerPar);
                case "LAKTAMUT":return new BerNevToken ( Nev,Kezdopozicio, 5102, m_BerPar);
                case "LAKTAMKUL":return new BerNevToken ( Nev,Kezdopozicio, 5103, m_BerPar);
                // Because the table is checked first, a name listed there never reaches these
                // lookups, even if the parameter object also knows it; MNAP always gets 1. For
                // other names the tests run in a fixed order, and the first one that succeeds
                // decides the code. A name accepted by both IsGlobalisValtozo and IsTovabbiAdat
                // therefore gets 1002. The lookups receive the upper-cased NagyNev, while the
                // token still stores the original Nev.
                default :
                        if (m_BerPar.IsGlobalisValtozo(NagyNev))
                        return new BerNevToken ( Nev,Kezdopozicio, 1002, m_BerPar);
                        // Reached only when IsGlobalisValtozo returned false; a match here yields
                        // code 1003.
                        if (m_BerPar.IsTovabbiAdat(NagyNev))
                            return new BerNevToken ( Nev,Kezdopozicio, 1003, m_BerPar);
                        // The last lookup, reached only when both earlier tests failed; a match
                        // here yields code 1004.
                        if (m_BerPar.IsUjEgyebValtozo(NagyNev))
                            return new BerNevToken ( Nev,Kezdopozicio, 1004, m_BerPar);
                        // An unknown name produces null rather than an exception, so this
                        // interpreter does not claim it.
                        return null;
            }

        }
    }
}
