namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of the list-parameter employee and létszám filters; the codes and names are the windows'
        /// ComboBoxItem lists (Tag = code) for the same ListaParameter fields.
        /// </summary>
        private static void KodtablakToltDolgozoSzuresek()
        {
            // DolgozoSzuresek: the comboDolgozoSzur lists of wind_letiltkarton and wind_cimletezes
            // (Par.DolgozoSzures, Tag 0-2; EditableListaParameter.OsszesDolgozo 0 all, KijeloltDolgozok 1 selected;
            // wind_munkaszamoskarton's comboDolgozoSzur binds this table to Par.DolgozoSzures)
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozók" });
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });

            // LetszamAlkmodSzuresek: wind_letszam's comboAlkmodszur (Par.AlkmodSzures, Tag 1-2;
            // EditableListaParameter.LetszamAlkmodraSzur is code 2)
            m_LetszamAlkmodSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt alkalmazás módok" });
            m_LetszamAlkmodSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Alapértelmezett szűrés" });
        }
    }
}
