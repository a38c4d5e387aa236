namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of sex, full/part time and the voluntary-fund list filter; the codes and names are the
        /// program's own local copies of the same lists (static KodTablaClass tables and a SelectedIndex ComboBoxItem
        /// list).
        /// </summary>
        private static void KodtablakToltNemMunkaidoOnkentes()
        {
            // NemTipus: EditableDolgozoRecord.m_NemTipus (also EditableUjDolgozoRecord.m_NemTipus,
            // EditableT1042Record.m_NemTipus; Neme stores 0 and 1)
            m_NemTipus.Add(new KodTablaClass() { Kod = 0, Nev = "Férfi" });
            m_NemTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Nő" });

            // MunkaidoTeljesResz: EditableEgyeniBerekAdatlapRecord.m_MunkaidoTeljesResz (dolg_alk_tr 0 full, 1 part
            // time; AlkalmazasmodAlapAdatok's TeljesReszCombo has the same texts)
            m_MunkaidoTeljesResz.Add(new KodTablaClass() { Kod = 0, Nev = "Teljes munkaidő" });
            m_MunkaidoTeljesResz.Add(new KodTablaClass() { Kod = 1, Nev = "Részmunkaidő" });

            // OnkentesSzuresek: wind_onkentesfelosztas's comboOnkentesSzur (SelectedIndex = Par.OnkentesSzures;
            // kijelolButton_Click index 1 "Kijelöltek")
            m_OnkentesSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes" });
            m_OnkentesSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelöltek" });
        }
    }
}
