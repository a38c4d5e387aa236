namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>Code tables of the list parameters (ListaParameter and KexfejParameter fields); the codes and names are the windows' ComboBoxItem lists (code = SelectedIndex) and code comments.</summary>
        private static void KodtablakTolt2()
        {
            // DolgAlkSzuresek: wind_parameterezettlista.xaml:118-122 (Par.DolgAlkSzures, switch 0-4 in wind_parameterezettlista.xaml.cs:792)
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozó - alkalmazás módok" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 3, Nev = "Számfejtett dolgozók a kijelölt szervezeti egységekből" });
            m_DolgAlkSzuresek.Add(new KodTablaClass() { Kod = 4, Nev = "Számfejtett dolgozók" });

            // DolgAlkSzuresekIdoadatImporthoz: IdoAdatImportKiir.xaml:41-43 (Par.DolgAlkSzures of the time-data export)
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 0, Nev = "Összes dolgozó" });
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt dolgozó - alkalmazás módok" });
            m_DolgAlkSzuresekIdoadatImporthoz.Add(new KodTablaClass() { Kod = 2, Nev = "Kijelölt szervezeti egységek" });

            // TavolletiListaSorrendek: wind_tavolleti.xaml:22-27 (Par.TavolletiListaSorrend, switch 0-5 in wind_tavolleti.xaml.cs:327)
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 0, Nev = "Dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 1, Nev = "Törzsszám szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 2, Nev = "Alkalmazás mód és dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 3, Nev = "Alkalmazás mód és törzsszám szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 4, Nev = "Szervezet és dolgozó név szerint" });
            m_TavolletiListaSorrendek.Add(new KodTablaClass() { Kod = 5, Nev = "Szervezet és törzsszám szerint" });

            // KiesoidoSzuresek: wind_kiesoido.xaml:42-43 (Par.KiesSzures; wind_kiesoido.xaml.cs:253 "0 all codes, 1 selected codes")
            m_KiesoidoSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes kiesőidő kód" });
            m_KiesoidoSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt kiesőidő kódok" });

            // KedvezSzuresek: wind_kedvezfogl.xaml:27-28 (Par.KedvezSzures)
            m_KedvezSzuresek.Add(new KodTablaClass() { Kod = 0, Nev = "Összes kedvezmény" });
            m_KedvezSzuresek.Add(new KodTablaClass() { Kod = 1, Nev = "Kijelölt kedvezmények" });

            // KedvezSorrendek: wind_kedvezfogl.xaml:9-10 (Par.KedvezSorrend; BerPdf.4.cs:80-81 "Ha kedvezmény szerint kell a lista" for 1)
            m_KedvezSorrendek.Add(new KodTablaClass() { Kod = 0, Nev = "Egyéni kedvezmények száma szerint" });
            m_KedvezSorrendek.Add(new KodTablaClass() { Kod = 1, Nev = "Kedvezmények szerint" });

            // OutputFormatumok: wind_efoglalklista.xaml:57-58 (Par.Formatum); EditableKexfejRecord.cs:24 "0 is PDF and 1 is Excel", outputbeker.xaml.cs:13
            m_OutputFormatumok.Add(new KodTablaClass() { Kod = 0, Nev = "PDF" });
            m_OutputFormatumok.Add(new KodTablaClass() { Kod = 1, Nev = "Excel" });

            // EgyszerusitetFoglListaTipusok: wind_efoglalklista.xaml:45-47 (Par.EgyszerusitettFoglalkoztatasListaFajta)
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Összesítő lista" });
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Részletes lista" });
            m_EgyszerusitetFoglListaTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Igazolás" });

            // FizbizListaTipusok: wind_fizbiz.xaml:24-26 (Par.FizbizListaFajta)
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Fizetési bizonylat" });
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Fizetési bizonylat (részletes)" });
            m_FizbizListaTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Önrevízió" });

            // FizbizJogcimForrasok: wind_fizbiz.xaml:48-49 (Par.FizbizJogcimFrom)
            m_FizbizJogcimForrasok.Add(new KodTablaClass() { Kod = 0, Nev = "Alapértelmezett jogcímek" });
            m_FizbizJogcimForrasok.Add(new KodTablaClass() { Kod = 1, Nev = "Hozzárendelt jogcímek" });

            // ListaOsszesit: EditableKexfejRecord.cs:369-371 (summary of KexfejParameter.Osszesit)
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 0, Nev = "nincs" });
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 1, Nev = "összesen oszlop" });
            m_ListaOsszesit.Add(new KodTablaClass() { Kod = 2, Nev = "III. és IV. negyedév nyomtatvány létrehozása" });

            // MunkaszamKartonBontasok: wind_munkaszamoskarton.xaml:51-52 (Par.MunkaszamKartonBontas)
            m_MunkaszamKartonBontasok.Add(new KodTablaClass() { Kod = 0, Nev = "Dolgozónként" });
            m_MunkaszamKartonBontasok.Add(new KodTablaClass() { Kod = 1, Nev = "Összesítve" });
        }
    }
}
