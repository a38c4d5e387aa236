namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of the day types: the time data (Idoadat.tenyfajta/tervfajta), the work schedule
        /// (BeosztasNaptar.naptipus) and the statutory calendar (Naptar.naptipus); the codes are those the code
        /// branches on, the names the program's own texts for them.
        /// </summary>
        private static void KodtablakToltNapTipusok()
        {
            // IdoadatNapTipusok: the day types wind_idoadatnormal.xaml.cs counts (MunkaNapok 0/11/12, PihenoNapok 1,
            // SzabadNapok 2, MunkaszunetiNapok 3, SzabadsagNapok 4, FizetettTavolletNapok 5, KiesoNapok 6,
            // NemDolgozikNapok 7, KikuldetesNapok 11, HomeOfficeNapok 12; 4/5/6 ask a leave type / paid absence /
            // time code, EditableIdoadatRecord.TenyFajta); names: the legend of the time-data export sheet,
            // IdoAdatImportKiir.CreateDolgList_Egyszeru
            string[] idoadatnevek = { "Munkanap", "Pihenőnap", "Szabadnap", "Munkaszüneti nap", "Szabadság", "Fizetett távollét", "Kieső idő", "Már/még nem dolgozik" };
            // IdoadatNapTipusokRovid: the short names of the same sheet (column AQ and the legend of
            // IdoAdatImportKiir.CreateDolgList_Egyszeru), written and read back by code (IdoAdatImportKiir's
            // CreateDolgList_Egyszeru and CreateDolgList, IdoadatKozosRogzitPopup's IdoadatBetolt and
            // EgyediIdoadatBetolt)
            string[] idoadatrovidnevek = { "M", "P", "Szn", "Msz", "Sz", "Ftáv", "K", "Nemd" };
            for (short i = 0; i < idoadatnevek.Length; i++)
            {
                m_IdoadatNapTipus.Add(new KodTablaClass() { Kod = i, Nev = idoadatnevek[i] });
                m_IdoadatNapTipusX.Add(new KodTablaClass() { Kod = i, Nev = idoadatnevek[i] });
                m_IdoadatNapTipusRovid.Add(new KodTablaClass() { Kod = i, Nev = idoadatrovidnevek[i] });
                m_IdoadatNapTipusRovidX.Add(new KodTablaClass() { Kod = i, Nev = idoadatrovidnevek[i] });
                m_IdoadatNapTipusRovid_Import.Add(new KodTablaClass() { Kod = i, Nev = idoadatrovidnevek[i] });
            }
            // IdoadatNapTipusokX: the list of the "X" (student) employments (IdoadatNaptipusPopup.NapTipusok,
            // EditableIdoadatRecord.TenyFajtaNev) adds the school days that wind_idoadatnormal counts only for them
            // (KellIskola: IskolaNapok 8, IskolaSzunetNapok 9, GyakorlatUnnepNapok 10); names: the variables ISKNAP,
            // ISKSZUNET, GYAKUNNEP that count them (the variable list of wind_valtozoValaszt;
            // BerKifejezesParameter.GetIskolanap, GetIskolaSzunet, GetGyakorlatraEsoUnnep); no short name of theirs
            // is written anywhere
            m_IdoadatNapTipusX.Add(new KodTablaClass() { Kod = 8, Nev = "Iskolában" });
            m_IdoadatNapTipusX.Add(new KodTablaClass() { Kod = 9, Nev = "Tanítás nélküli iskolanap" });
            m_IdoadatNapTipusX.Add(new KodTablaClass() { Kod = 10, Nev = "Gyakorlati napra eső ünnep" });
            // 11 business trip and 12 home office (wind_idoadatnormal.xaml.cs KikuldetesNapok/HomeOfficeNapok; legend
            // and short names IdoAdatImportKiir.CreateDolgList_Egyszeru)
            foreach (var t in new System.Collections.ObjectModel.ObservableCollection<KodTablaClass>[] { m_IdoadatNapTipus, m_IdoadatNapTipusX })
            {
                t.Add(new KodTablaClass() { Kod = 11, Nev = "Kiküldetés" });
                t.Add(new KodTablaClass() { Kod = 12, Nev = "Home office" });
            }
            foreach (var t in new System.Collections.ObjectModel.ObservableCollection<KodTablaClass>[] { m_IdoadatNapTipusRovid, m_IdoadatNapTipusRovidX, m_IdoadatNapTipusRovid_Import })
            {
                t.Add(new KodTablaClass() { Kod = 11, Nev = "Kik" });
                t.Add(new KodTablaClass() { Kod = 12, Nev = "HO" });
            }
            // IdoadatNapTipusokRovid_Import: the import (IdoadatKozosRogzitPopup.IdoadatBetolt_Egyszeru) also takes
            // the sheet's B (Beteg) as 100 (sick leave "04" while it lasts, then time code "11"), BGy (Beteg gyerek)
            // as 101 (time code "I1") and E (Egyéb hiányzás) as 102 (reported as an undetermined absence)
            m_IdoadatNapTipusRovid_Import.Add(new KodTablaClass() { Kod = 100, Nev = "B" });
            m_IdoadatNapTipusRovid_Import.Add(new KodTablaClass() { Kod = 101, Nev = "BGy" });
            m_IdoadatNapTipusRovid_Import.Add(new KodTablaClass() { Kod = 102, Nev = "E" });

            // NapTipusok / NapTipusokRovid: the statutory calendar (Naptar.naptipus) counted by wind_naptar's
            // MunkaNapok, PihenoNapok, MunkaszunetiNapok (0 workday, 1 rest day, 2 holiday; NaptipusClass); names:
            // wind_naptar.xaml's counters "Munkanapok", "Pihenőnapok", "Munkaszüneti napok"; short names: the first
            // three of the comment on EditableNaptarRecord.NapTipusRovidNev ("D, H, Ü")
            m_NapTipus.Add(new KodTablaClass() { Kod = 0, Nev = "Munkanap" });
            m_NapTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Pihenőnap" });
            m_NapTipus.Add(new KodTablaClass() { Kod = 2, Nev = "Munkaszüneti nap" });
            m_NapTipusRovid.Add(new KodTablaClass() { Kod = 0, Nev = "D" });
            m_NapTipusRovid.Add(new KodTablaClass() { Kod = 1, Nev = "H" });
            m_NapTipusRovid.Add(new KodTablaClass() { Kod = 2, Nev = "Ü" });

            // IdoadatNapTipusokBeosztas: the work-schedule day types (BeosztasNaptar.naptipus); the time-data import
            // copies them into the time data's types (IdoadatKozosRogzitPopup.IdoadatBetolt_Egyszeru), so they bear
            // the time-data names: the hour-taking 0, 11, 12 (BeosztasNaptarPopup's NaptarRajzol and
            // PopupNapTipus_Closed), 3 the holiday "Munkaszüneti napok is" lets through
            // (BeosztasNaptarPopup.KijeloltButton_Click), 1 the statutory rest day (BeosztasFromTorvenyesNaptar);
            // IdoadatNapTipusokRovidBeosztas: their time-data short names
            m_IdoadatNapTipusBeosztas.Add(new KodTablaClass() { Kod = 0, Nev = "Munkanap" });
            m_IdoadatNapTipusBeosztas.Add(new KodTablaClass() { Kod = 1, Nev = "Pihenőnap" });
            m_IdoadatNapTipusBeosztas.Add(new KodTablaClass() { Kod = 3, Nev = "Munkaszüneti nap" });
            m_IdoadatNapTipusBeosztas.Add(new KodTablaClass() { Kod = 11, Nev = "Kiküldetés" });
            m_IdoadatNapTipusBeosztas.Add(new KodTablaClass() { Kod = 12, Nev = "Home office" });
            foreach (KodTablaClass b in m_IdoadatNapTipusBeosztas)
                foreach (KodTablaClass r in m_IdoadatNapTipusRovid)
                    if (r.Kod == b.Kod) m_IdoadatNapTipusRovidBeosztas.Add(new KodTablaClass() { Kod = r.Kod, Nev = r.Nev });
        }
    }
}
