namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of the list parameters (ListaParameter, KexsorParameter) and of the posting export; the codes
        /// are those the lists branch on, the names the program's own texts for them (else what the branch does).
        /// </summary>
        private static void KodtablakToltKexsorKonyveles()
        {
            // KartonBontasok: KexsorParameter.KartonBontas (ParameterezettListaClass.EgyNyomtKitolt, both
            // KartonBontas switches: 1 a month, 2 three months, 3 six months, 4 the year a column)
            m_KartonBontasok.Add(new KodTablaClass() { Kod = 1, Nev = "Havonta" });
            m_KartonBontasok.Add(new KodTablaClass() { Kod = 2, Nev = "Negyedévente" });
            m_KartonBontasok.Add(new KodTablaClass() { Kod = 3, Nev = "Félévente" });
            m_KartonBontasok.Add(new KodTablaClass() { Kod = 4, Nev = "Évente" });

            // TablazatBontasok: KexsorParameter.TablazatBontas (ParameterezettListaClass.EgyNyomtKitolt and
            // GetSzamfejtekForIsmtablazat: 1 one repetition per organisational unit, 2 per employee, 3 per employment
            // (linked employments together when Kapcsolva), 4 per payroll of the period)
            m_TablazatBontasok.Add(new KodTablaClass() { Kod = 1, Nev = "Szervezeti egységenként" });
            m_TablazatBontasok.Add(new KodTablaClass() { Kod = 2, Nev = "Dolgozónként" });
            m_TablazatBontasok.Add(new KodTablaClass() { Kod = 3, Nev = "Alkalmazásonként" });
            m_TablazatBontasok.Add(new KodTablaClass() { Kod = 4, Nev = "Számfejtésenként" });

            // DolgAlkSzuresekTavolletihez: Par.DolgAlkSzuresTavolletihez (wind_tavolleti.kijelolButton_Click
            // "dolgozó-alkalmazásmód", "szervezeti egység", "alkalmazásmód kijelölés"; 0 OsszesTavolletiDolgozo);
            // names as DolgAlkSzuresek's
            m_DolgAlkSzuresekTavolletihez.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgAlkSzuresekTavolletihez.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozó - alkalmazás módok" });
            m_DolgAlkSzuresekTavolletihez.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });
            m_DolgAlkSzuresekTavolletihez.Add(new KodTablaClass() { Kod = 3, Nev = "Kijelölt alkalmazás módok" });

            // TermSzemelySzuresek: FelhListaListazPopup's comboTermSzurSzur (Par.TermSzemelySzures, SelectedIndex
            // 0-2)
            m_TermSzemelySzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Mindenki" });
            m_TermSzemelySzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Csak természetes személyek" });
            m_TermSzemelySzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Csak nem természetes személyek" });

            // ListaFormatumok: FelhListaListazPopup's format combo (Par.Formatum, SelectedIndex 0-2;
            // ListaKodok.ListaFormatumTipus "0 pdf, 1 Excel, 2 email")
            m_ListaFormatumok.Add(new KodTablaClass() { Kod = 0, Nev = "PDF" });
            m_ListaFormatumok.Add(new KodTablaClass() { Kod = 1, Nev = "Excel" });
            m_ListaFormatumok.Add(new KodTablaClass() { Kod = 2, Nev = "Email (PDF)" });

            // SzabtipSzuresek: Par.SzabadsagTipusSzures (wind_szabadsag.ListaButton_Click 1 the ticked leave types,
            // "Nincs egyetlen szabadság típus sem kijelölve"; 0 all)
            m_SzabtipSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes szabadság típus" });
            m_SzabtipSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt szabadság típusok" });

            // SzabadsagListaTipusok: Par.SzabadsagListaFajta (wind_szabadsag.PdfListaIr 0 SzabadsagListaIr, otherwise
            // SzabadsagOraListaIr; their titles are set in BerPdf.SzabadsagListaIr and BerPdf.SzabadsagOraListaIr)
            m_SzabadsagListaTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Szabadság nyilvántartás" });
            m_SzabadsagListaTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Szabadság óra nyilvántartás" });

            // TanuloSzuresek: Par.DolgozoSzures of the student check list (wind_tanuloellenor's kijelolButton_Click
            // and ListaButton_Click "csak dolgozó kijelölés esetén" 1; any other value lists all)
            m_TanuloSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_TanuloSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozók" });

            // AlkmodSzuresek: Par.AlkmodSzures (EditableListaParameter.AlkmodraSzur, the Alkmodok check for 1; 2 is
            // the head-count list's own, LetszamAlkmodSzuresek)
            m_AlkmodSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes alkalmazás mód" });
            m_AlkmodSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt alkalmazás módok" });

            // JarasSzuresek: Par.JarasSzures (EditableListaParameter.OsszesJaras is 0; no other value is read)
            m_JarasSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes járás" });

            // FigyelembevettDatumok: Par.FigyelembevettDatum (BerPdf.KeresetIgazolasIr 0 DolgSzamsorListakhoz, by the
            // payroll date; otherwise DolgSzamsorListakhozVonatkozIdoszakAlapjan, by the accounting period)
            m_FigyelembevettDatumok.Add(new KodTablaClass() { Kod = 0, Nev = "Számfejtés dátuma szerint" });
            m_FigyelembevettDatumok.Add(new KodTablaClass() { Kod = 1, Nev = "Vonatkozási időszak szerint" });

            // FogadoProgramok: Par.FogadoProgram of the posting export (wind_felad.FilebeIr and the ZIP writer it
            // calls for 2 and 3: 1 an .xml file, 2 and 3 the FSU.ZIP / FSWU.ZIP files, 4 an .rvf file, 5 a .txt
            // file); named by what each writes
            m_FogadoProgramok.Add(new KodTablaClass() { Kod = 1, Nev = "XML fájl" });
            m_FogadoProgramok.Add(new KodTablaClass() { Kod = 2, Nev = "FSU.ZIP fájlok" });
            m_FogadoProgramok.Add(new KodTablaClass() { Kod = 3, Nev = "FSWU.ZIP fájlok" });
            m_FogadoProgramok.Add(new KodTablaClass() { Kod = 4, Nev = "RVF fájl" });
            m_FogadoProgramok.Add(new KodTablaClass() { Kod = 5, Nev = "TXT fájl" });

            // KonyvelesFeladasSzervSzures: Par.SzervSzures of the posting export (wind_felad.InditButton_Click:
            // 1 "Kijelölt szervezeti egység(ek)", 2 "Szervezeti egységhez nem tartozók"; 0 no filter)
            m_KonyvelesFeladasSzervSzures.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_KonyvelesFeladasSzervSzures.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt szervezeti egységek" });
            m_KonyvelesFeladasSzervSzures.Add(new KodTablaClass() { Kod = 2, Nev = "Szervezeti egységhez nem tartozók" });

            // KedvezTipusok: Kedvez.kedvez_tipus, only the start cards (EditableKedvezRecord.m_startosok): the import's
            // "start" tipus 0-3 gives the first period 100-103 and the second 104-107 (xmlimport), 04 is the card
            // without periods; named by the variables that read them (wind_valtozovalaszt STN1..STF2, SB). The other
            // codes stay out, as FelveteliAdatlapPopup and wind_08Betolt give them conflicting meanings
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 4, Nev = "Start-kártya Bónusz" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 100, Nev = "Start-kártya 1. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 101, Nev = "Start-kártya Plusz 1. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 102, Nev = "Start-kártya Extra 1. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 103, Nev = "Start-kártya 2010 1. időszak" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 104, Nev = "Start-kártya 2. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 105, Nev = "Start-kártya Plusz 2. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 106, Nev = "Start-kártya Extra 2. év" });
            m_KedvezTipus.Add(new KedvezKodTablaClass() { Kod = 107, Nev = "Start-kártya 2010 2. időszak" });
        }
    }
}
