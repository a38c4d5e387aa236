namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables whose codes and names the program's own texts state (a variable description, group headers, a
        /// validation message).
        /// </summary>
        private static void KodtablakToltSzjaNegyedevFelev()
        {
            // SZJAKedvezmeny25Alatt: the variable list of wind_valtozoValaszt (SZJA25G "0-havonta 1-göngyölve"), read
            // as EditableBcegRecord.SZJA25G beside SZJAKedvezmeny25Alatt
            m_SZJAKedvezmeny25Alatt.Add(new KodTablaClass() { Kod = 0, Nev = "havonta" });
            m_SZJAKedvezmeny25Alatt.Add(new KodTablaClass() { Kod = 1, Nev = "göngyölve" });

            // Negyedevek: wind_atalamybevetel's GroupBoxes (headers "I. negyedév" ... "IV. negyedév", three months
            // each)
            m_Negyedevek.Add(new NegyedevAdat() { Sorszam = 1, TolHo = 1, TolNap = 1, IgHo = 3, IgNap = 31, Megnevezes = "I. negyedév" });
            m_Negyedevek.Add(new NegyedevAdat() { Sorszam = 2, TolHo = 4, TolNap = 1, IgHo = 6, IgNap = 30, Megnevezes = "II. negyedév" });
            m_Negyedevek.Add(new NegyedevAdat() { Sorszam = 3, TolHo = 7, TolNap = 1, IgHo = 9, IgNap = 30, Megnevezes = "III. negyedév" });
            m_Negyedevek.Add(new NegyedevAdat() { Sorszam = 4, TolHo = 10, TolNap = 1, IgHo = 12, IgNap = 31, Megnevezes = "IV. negyedév" });

            // Felevek: the EditableJarulekUtalasIdoszakRecord constructor ("These are half-years"); no text names a
            // half-year, so Megnevezes stays unset (nothing reads it)
            m_Felevek.Add(new NegyedevAdat() { Sorszam = 1, TolHo = 1, TolNap = 1, IgHo = 6, IgNap = 30 });
            m_Felevek.Add(new NegyedevAdat() { Sorszam = 2, TolHo = 7, TolNap = 1, IgHo = 12, IgNap = 31 });

            // FelhSzabtipKodok: EditableSzabtipRecord.IsValid ("Csak a 90-99 terjedő szabadság típus kódok adhatók"),
            // two-digit codes as "04", "06"
            for (int i = 90; i <= 99; i++) FelhSzabtipKodok.Add(i.ToString());
        }
    }
}
