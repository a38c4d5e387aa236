namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>Code tables of sex, full/part time and the voluntary-fund list filter; the codes and names are the program's own local copies of the same lists (static KodTablaClass tables and a SelectedIndex ComboBoxItem list).</summary>
        private static void KodtablakTolt3()
        {
            // NemTipus: EditableDolgozoRecord.cs:157-161 (also EditableUjDolgozoRecord.cs:313-317, EditableT1042Record.cs:36-47; Neme stores 0 and 1)
            m_NemTipus.Add(new KodTablaClass() { Kod = 0, Nev = "Férfi" });
            m_NemTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Nő" });

            // MunkaidoTeljesResz: MuveletekEgyeniEditableMezok.cs:19-23 (dolg_alk_tr 0 full, 1 part time; dolgozok/AlkalmazasmodAlapAdatok.xaml:99-100 same texts)
            m_MunkaidoTeljesResz.Add(new KodTablaClass() { Kod = 0, Nev = "Teljes munkaidő" });
            m_MunkaidoTeljesResz.Add(new KodTablaClass() { Kod = 1, Nev = "Részmunkaidő" });

            // OnkentesSzuresek: wind_onkentesfelosztas.xaml:26-30 (SelectedIndex = Par.OnkentesSzures; wind_onkentesfelosztas.xaml.cs:81-84 index 1 "Kijelöltek")
            m_OnkentesSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes" });
            m_OnkentesSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelöltek" });
        }
    }
}
