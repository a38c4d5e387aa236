namespace berdotnet
{
    /// <summary>
    /// Az EB ellátás igénylés (wind_ebigenyel_uj) kódjai. A kódok a NEAK nyomtatvány legördülő
    /// listáinak kódjai, mert a program őket írja ki változatlanul (DropDown_Jogv_Tipus,
    /// DropDownMenu_Ellat); a prgvar.EB_* kódtáblák ugyanezeket a kódokat kínálják.
    /// </summary>
    public static class egyebtipus
    {
        /// <summary>Ki nyújtja be a kérelmet.</summary>
        public enum EBKerelmezo : short
        {
            Foglalkoztato = 0,
            Dolgozo = 1
        }

        /// <summary>A kérelmező jogviszonya (1 = munkaviszony).</summary>
        public enum EBJogviszonyTipus : short
        {
            Munkaviszony = 1,
            Vallalkozo = 2,
            KozossegiAdoszamos = 3
        }

        /// <summary>
        /// Az igényelt ellátás. A 11 és 12 kódú ellátások a b95Gyes és c10kGyet megfelelői "_M_"
        /// előtagú mezőkkel (a program számmal hivatkozik rájuk).
        /// </summary>
        public enum EllatasTipus : short
        {
            b95Gyes = 1,
            c10kGyet = 2,
            bBaleset = 3,
            bGyedKorhaz = 4,
            cGyedK10kKorhaz = 5
        }
    }
}
