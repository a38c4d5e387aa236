namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>Code tables of the list-parameter employee and létszám filters; the codes and names are the windows' ComboBoxItem lists (Tag = code) for the same ListaParameter fields.</summary>
        private static void KodtablakTolt1()
        {
            // DolgozoSzuresek: wind_letiltkarton.xaml:15-17 and wind_cimletezes.xaml:34-36 (Par.DolgozoSzures, Tag 0-2; EditableListaParameter.cs:455-458 0 all, 1 selected; wind_munkaszamoskarton.xaml:33 binds this table to Par.DolgozoSzures)
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozók" });
            m_DolgozoSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });

            // LetszamAlkmodSzuresek: wind_letszam.xaml:12-13 (Par.AlkmodSzures, Tag 1-2; EditableListaParameter.cs:252 LetszamAlkmodraSzur is code 2)
            m_LetszamAlkmodSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt alkalmazás módok" });
            m_LetszamAlkmodSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Alapértelmezett szűrés" });
        }
    }
}
