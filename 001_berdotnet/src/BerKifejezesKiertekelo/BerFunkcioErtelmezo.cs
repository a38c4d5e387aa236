/*
 * Turns a name read from an expression into a token object by checking its upper-cased form
 * against a fixed set of keywords. The single parameter object given to the constructor is stored
 * once. It is then handed, together with the name and its start position, to each token created,
 * with one exception. When no keyword matches, NevErtekeles returns null. The class also reports a
 * constant priority of 5 through the Prioritas override of NevAlapuTokenErtelmezo.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    class BerFunkcioErtelmezo : NevAlapuTokenErtelmezo
    {
        /// <summary>
        /// Set only in the constructor and never reassigned here, so every token built by one
        /// instance shares the same parameter object.
        /// </summary>
        private BerKifejezesParameter m_BerPar;
        public BerFunkcioErtelmezo(BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
        }
        /// <summary>
        /// Returns the constant 5 for every instance, whatever m_BerPar holds.
        /// </summary>
        public override int Prioritas
        {
            get
            {
                return 5;
            }
        }
        /// <summary>
        /// Matching is case-insensitive: "om30", "Om30" and "OM30" all upper-case to "OM30" and
        /// produce a BerOM30FunkcioToken. Each test is an exact whole-string equality, so a keyword
        /// that is a prefix of another ("OINT" and "OINTK", "KIES" and "KIESN") never captures the
        /// longer name. All keywords in the chain are distinct, so at most one branch can match and
        /// reordering the checks does not change the result. ToUpper() without arguments applies
        /// the current culture's casing rules. A null Nev throws a NullReferenceException at the
        /// first ToUpper call.
        /// </summary>
        public override Token NevErtekeles (string Nev, int Kezdopozicio)
        {
            // Every constructor receives the original Nev, not its upper-cased form, so the token
            // keeps the spelling written in the expression. Kezdopozicio is passed through
            // unchanged.
            if (Nev.ToUpper() == "O") return new BerOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OM30") return new BerOM30FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "AO") return new BerAOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "SO") return new BerSOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OINT") return new BerOINTFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OINTK") return new BerOINTKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OINTM30") return new BerOINTM30FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OT") return new BerOTFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OV") return new BerOVFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OKN") return new BerOKNFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OK") return new BerOKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OVSZAKK") return new BerOVSZAKKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OKSZAKK") return new BerOKSZAKKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OVSZAKK50") return new BerOVSZAKK50FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OKSZAKK50") return new BerOKSZAKK50FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OVSZAKKH") return new BerOVSZAKKHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OKSZAKKH") return new BerOKSZAKKHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "OSZAKKH") return new BerOSZAKKHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // "OH" and "H" are separate keywords: "OH" matches here and never reaches the "H" test
            // further down.
            if (Nev.ToUpper() == "OH") return new BerOHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ONN") return new BerONNFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ED") return new BerEDFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "EED") return new BerEEDFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ET") return new BerETFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "H") return new BerHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "TH") return new BerTHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "E") return new BerEFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            
            // The numbered ADO1 to ADO3 names each map to their own token class; a name such as
            // "ADO4" matches none of the checks and ends with null.
            if (Nev.ToUpper() == "ADO1") return new BerAdo1FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ADO2") return new BerAdo2FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ADO3") return new BerAdo3FunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "EHR") return new BerEHRFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // This is the only token built without m_BerPar; it receives just the name and start
            // position.
            if (Nev.ToUpper() == "FELKEREK") return new BerFelkerekFunkcioToken(Nev, Kezdopozicio);
            if (Nev.ToUpper() == "SZABO") return new BerSzaboFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "SZAB") return new BerSzabFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "LORA") return new BerLoraFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "LETSZAM") return new BerLetszamFunkcioToken(Nev, Kezdopozicio, m_BerPar);

            // LETSZAMK, LETSZAMV and LETSZAMINT are checked after LETSZAM, but equality rather
            // than prefix testing keeps them apart.
            if (Nev.ToUpper() == "LETSZAMK") return new BerLetszamKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "LETSZAMV") return new BerLetszamVFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "LETSZAMINT") return new BerLetszamINTFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KIVAHO") return new BerKIVAHOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ADOJOVHO") return new BerAdojovhoFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ALK") return new BerAlkFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // The keyword "AM" is what the expression must contain; the created class is
            // BerAlkminFunkcioToken, whose name differs from the keyword.
            if (Nev.ToUpper() == "AM") return new BerAlkminFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "DED") return new BerDEDFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "DEV") return new BerDEVFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KIES") return new BerKiesFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KIESN") return new BerKiesNFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KIESK") return new BerKiesKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "FIZTAV") return new BerFiztavFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KO") return new BerKoFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "SZE") return new BerSzeFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "DHIDO") return new BerDhidoFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "IO") return new BerIOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // "IOQ" is only matched by its full spelling; "IO" above does not consume it.
            if (Nev.ToUpper() == "IOQ") return new BerIOQFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "PO") return new BerPOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            
            
            if (Nev.ToUpper() == "PN") return new BerPNFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "EF") return new BerEFFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "EFB") return new BerEFBFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "NF") return new BerNFFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "SZOVEG") return new BerSzovegFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            
            if (Nev.ToUpper() == "ELTER") return new BerELTERFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ANYH") return new BerANYHFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // "ANYH" and "ANY" are distinct keywords; either order of these two checks gives the
            // same outcome.
            if (Nev.ToUpper() == "ANY") return new BerANYFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "AOV") return new BerAOVFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "AOK") return new BerAOKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "W") return new BerWFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "WV") return new BerWVFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "WK") return new BerWKFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "ING") return new BerINGFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "UGY") return new BerUGYFunkcioToken(Nev, Kezdopozicio, m_BerPar);  
            if (Nev.ToUpper() == "NO") return new BerNOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "NKUTO") return new BerNKUTOFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "SZOCNEMKER") return new BerSZOCNEMKERFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            // The keyword "ATFM" produces BerAtalanyadozoFoglMinFunkcioToken; the expression must
            // use the short keyword, not the class name.
            if (Nev.ToUpper() == "ATFM") return new BerAtalanyadozoFoglMinFunkcioToken(Nev, Kezdopozicio, m_BerPar);
            if (Nev.ToUpper() == "KBER") return new BerKBerFunkcioToken(Nev, Kezdopozicio, m_BerPar);

            // Reached only when the upper-cased name equals none of the keywords above, for
            // example "ADO4" or "OINTX". Null is this method's sole signal that the name is not
            // one of these functions.
            return null;
        }
    }
}
