namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of the list parameters (ListaParameter and KexfejParameter fields); the codes and names are
        /// the windows' ComboBoxItem lists (code = SelectedIndex) and code comments.
        /// </summary>
        private static void KodtablakToltListaParameter()
        {
            // DolgAlkSzuresek: wind_parameterezettlista's comboDolgozoSzur (Par.DolgAlkSzures, switch 0-4 in
            // ListaButton_Click)
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozó - alkalmazás módok" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 3, Nev = "Számfejtett dolgozók a kijelölt szervezeti egységekből" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 4, Nev = "Számfejtett dolgozók" });

            // DolgAlkSzuresekIdoadatImporthoz: IdoAdatImportKiir's comboDolgozoSzur (Par.DolgAlkSzures of the
            // time-data export)
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozó - alkalmazás módok" });
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });

            // TavolletiListaSorrendek: wind_tavolleti's comboListaSorrend (Par.TavolletiListaSorrend, switch 0-5 in
            // PdfListaIr)
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 0, Nev = "Dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 1, Nev = "Törzsszám szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 2, Nev = "Alkalmazás mód és dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 3, Nev = "Alkalmazás mód és törzsszám szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 4, Nev = "Szervezet és dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 5, Nev = "Szervezet és törzsszám szerint" });

            // KiesoidoSzuresek: wind_kiesoido's comboKiesSzur (Par.KiesSzures; kieskijelolButton_Click
            // "0 all codes, 1 selected codes")
            m_KiesoidoSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes kiesőidő kód" });
            m_KiesoidoSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt kiesőidő kódok" });

            // KedvezSzuresek: wind_kedvezfogl's comboKedvezSzur (Par.KedvezSzures)
            m_KedvezSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes kedvezmény" });
            m_KedvezSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt kedvezmények" });

            // KedvezSorrendek: wind_kedvezfogl's comboKedvezSorrend (Par.KedvezSorrend; BerPdf.KedvezListaIr
            // "Ha kedvezmény szerint kell a lista" for 1)
            m_KedvezSorrendek.Add(new KodTablaClass() { Kod = 0, Nev = "Egyéni kedvezmények száma szerint" });
            m_KedvezSorrendek.Add(new KodTablaClass() { Kod = 1, Nev = "Kedvezmények szerint" });

            // OutputFormatumok: wind_efoglalklista's format combo (Par.Formatum); EditableKexfejRecord.m_Formatum
            // "0 is PDF and 1 is Excel", OutputBeker
            m_OutputFormatumok.Add(new KodTablaClass() { Kod = 0, Nev = "PDF" });
            m_OutputFormatumok.Add(new KodTablaClass() { Kod = 1, Nev = "Excel" });

            // EgyszerusitetFoglListaTipusok: wind_efoglalklista's comboListaTipusSzur
            // (Par.EgyszerusitettFoglalkoztatasListaFajta)
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Összesítő lista" });
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Részletes lista" });
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Igazolás" });

            // FizbizListaTipusok: wind_fizbiz's comboListaTipusSzur (Par.FizbizListaFajta)
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Fizetési bizonylat" });
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Fizetési bizonylat (részletes)" });
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Önrevízió" });

            // FizbizJogcimForrasok: wind_fizbiz's comboJogcimFrom (Par.FizbizJogcimFrom)
            m_FizbizJogcimForrasok.Add(new KodTablaClass() { Kod = 0, Nev = "Alapértelmezett jogcímek" });
            m_FizbizJogcimForrasok.Add(new KodTablaClass() { Kod = 1, Nev = "Hozzárendelt jogcímek" });

            // ListaOsszesit: EditableKexfejRecord.Osszesit (summary of KexfejParameter.Osszesit)
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 0, Nev = "nincs" });
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 1, Nev = "összesen oszlop" });
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 2, Nev = "III. és IV. negyedév nyomtatvány létrehozása" });

            // MunkaszamKartonBontasok: wind_munkaszamoskarton's comboosszesitett (Par.MunkaszamKartonBontas)
            m_MunkaszamKartonBontasok.Add(new KodTablaClass() { Kod = 0, Nev = "Dolgozónként" });
            m_MunkaszamKartonBontasok.Add(new KodTablaClass() { Kod = 1, Nev = "Összesítve" });
        }
    }
}
