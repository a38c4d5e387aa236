namespace berdotnet
{
    public partial class prgvar
    {
        /// <summary>
        /// Code tables of the payroll, the employments and their records; the codes are those the code branches on or
        /// writes, the names the program's own texts for them (else what the branch does).
        /// </summary>
        private static void KodtablakToltSzamfejtes()
        {
            // SzfejModTipusok: Szfej.fej_szamfejt, EditableSzfejRecord.ElszIdoszakAllit ("hónapi, vagy naptári évi"
            // 0/2, quarterly 4, IsValid "negyedévente számfejtendő"); it is BerKifejezesParameter.HokoziSzamfejtes
            // (HK "Hóközi számfejtés (1,0)"), and EditableLakhatasBontasRecord.HokoziSzoveg names
            // 1/0 "Hóközi"/"Hóvégi számfejtésben"
            m_SzfejModTipus.Add(new KodTablaClass() { Kod = 0, Nev = "Hóvégi számfejtés" });
            m_SzfejModTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Hóközi számfejtés" });
            m_SzfejModTipus.Add(new KodTablaClass() { Kod = 2, Nev = "Naptári évi számfejtés" });
            m_SzfejModTipus.Add(new KodTablaClass() { Kod = 4, Nev = "Negyedéves számfejtés" });

            // SzfejHibaTipusok: the Szfej.fej_hibasszamfejt codes the code sets when a change makes a payroll to be
            // recalculated (0 is a correct payroll and has no text): 1 time data (wind_idoadatnormal,
            // KeretesIdoadatokWindow, IdoadatKozosRogzitPopup SzfejSetHibas), 2 long absence (wind_tartosallas),
            // 3 item rows saved by hand (wind_szamfejtessorok), 4 employment data (AlkalmazasmodAlapAdatok
            // "Módosítva"), 5 simplified employment days (e_szfejoldal), 6 deductions (DolgLetiltKorlatRogzitPopup,
            // SzamfejtesWindow), 7 EU hours (EUOraBekerPopup), 8 classification wage (wind_besber), 9 calendar
            // deviation (wind_naptarelter, PopupNaptarElter), 10 the company's suspended activity (wind_bcegtevszunet),
            // 12 cost ratio (wind_koltseghanyad), 13 daily normative
            // (wind_normativa), 14 flat-rate income (wind_atalamybevetel), 15 housing support split
            // (LakhatasBontasRogzitPopup), 16 mothers under 30 (SzamfejtHibalist._30Kedv)
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Módosultak az időadatok" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 2, Nev = "Módosult a tartós távollét" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 3, Nev = "Kézzel módosított számfejtési tételek" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 4, Nev = "Módosultak az alkalmazás adatai" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 5, Nev = "Módosult az egyszerűsített foglalkoztatás" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 6, Nev = "Módosultak a letiltások" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 7, Nev = "Módosultak az EU órák" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 8, Nev = "Módosult a besorolási bér" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 9, Nev = "Módosult a naptár" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 10, Nev = "Módosult a cég tevékenységének szüneteltetése" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 12, Nev = "Módosult a költséghányad" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 13, Nev = "Módosult a normatíva" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 14, Nev = "Módosultak az átalányadó bevételek" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 15, Nev = "Módosult a lakhatási támogatás bontása" });
            m_SzfejHibaTipus.Add(new KodTablaClass() { Kod = 16, Nev = "Módosult a 30 év alatti anyák kedvezménye" });

            // JogcimSzuresek / JogcimSzuresekBovitett: the payroll window's item filter (wind_szamfejtessorok.xaml.cs
            // SzurtFilterRecords: 0 every row, 1 visible items, 2 items with a yearly or current value, 3 items with
            // a value, headers kept); without helper rows 0 is not offered (SzamfejtesWindow's constructor and
            // SzamfejtesWindow.JogcimSzuresek)
            m_JogcimSzuresekBovitett.Add(new KodTablaClass() { Kod = 0, Nev = "Összes jogcím" });
            m_JogcimSzuresekBovitett.Add(new KodTablaClass() { Kod = 1, Nev = "Látható jogcímek" });
            m_JogcimSzuresekBovitett.Add(new KodTablaClass() { Kod = 2, Nev = "Éves vagy havi értékkel rendelkező jogcímek" });
            m_JogcimSzuresekBovitett.Add(new KodTablaClass() { Kod = 3, Nev = "Értékkel rendelkező jogcímek" });
            for (int i = 1; i < m_JogcimSzuresekBovitett.Count; i++)
                m_JogcimSzuresek.Add(new KodTablaClass() { Kod = m_JogcimSzuresekBovitett[i].Kod, Nev = m_JogcimSzuresekBovitett[i].Nev });

            // CsoportosSzamfejtesTipusok: SzamfejtClass.CsoportMod (SzamfejtClass.CsoportSzamfejt: 1 opens each
            // successful payroll in SzamfejtesWindow and may stop the batch; 0 does not)
            m_CsoportosSzamfejtesTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Számfejtés megnyitás nélkül" });
            m_CsoportosSzamfejtesTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Számfejtések egyenkénti megnyitása" });

            // IdoadatLetrehozFajtak: IdoAdatLetrehozPopup.LetrehozFajta
            // (wind_idoadatnormal.IdoAdatLetrehozPopup_Closed: 0 this employment's month, otherwise every employee
            // without the month)
            m_IdoadatLetrehozFajtak.Add(new KodTablaClass() { Kod = 0, Nev = "A dolgozó időadatainak létrehozása" });
            m_IdoadatLetrehozFajtak.Add(new KodTablaClass() { Kod = 1, Nev = "Minden dolgozó időadatainak létrehozása" });

            // Gyakorisagok: FeladatPopup.Gyakorisag (1 asks the month, FeladatPopup.HonapBeker; FeladatLetrehoz:
            // 2 every month, 3 the quarter ends 3, 6, 9, 12)
            m_Gyakorisagok.Add(new KodTablaClass() { Kod = 1, Nev = "Egyszeri" });
            m_Gyakorisagok.Add(new KodTablaClass() { Kod = 2, Nev = "Havonta" });
            m_Gyakorisagok.Add(new KodTablaClass() { Kod = 3, Nev = "Negyedévente" });

            // BesorolasiberTipusok: Besber.tipus (BesorolasiBerPopup.MinberButton_Click: 0 monthly base wage scaled
            // by the weekly hours, 1 hourly rate); names: wind_egyeniberek_2019.xaml "Havibér" and the "Órabér" texts
            // of the wage windows
            m_BesorolasiBerTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Havibér" });
            m_BesorolasiBerTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Órabér" });

            // FoglalkoztatasFormaja: Dolgalk.foglforma (EditableDolgAlkRecord.FoglForma and IsValid: the odd codes 1,
            // 3, 5, 7 are full time, the even codes 2, 4, 6, 8 part time; the messages' words "Teljes munkaidős" /
            // "Részmunkaidős foglalkoztatás"); nothing tells the codes of one kind apart, so the code is part of the
            // name
            for (short i = 1; i <= 8; i++)
                m_FoglalkoztatasFormaja.Add(new KodTablaClass() { Kod = i, Nev = (i % 2 == 1 ? "Teljes munkaidős foglalkoztatás (" : "Részmunkaidős foglalkoztatás (") + i.ToString() + ")" });

            // UtalGyakok: the EditableJarulekUtalasIdoszakRecord constructor (0 the month, 1 the quarter, 2 the
            // half-year, 3 the calendar year of the posting date)
            m_UtalGyakok.Add(new KodTablaClass() { Kod = 0, Nev = "Havonta" });
            m_UtalGyakok.Add(new KodTablaClass() { Kod = 1, Nev = "Negyedévente" });
            m_UtalGyakok.Add(new KodTablaClass() { Kod = 2, Nev = "Félévente" });
            m_UtalGyakok.Add(new KodTablaClass() { Kod = 3, Nev = "Évente" });

            // LetiltasFixSzaz: DolgLetiltFelbont.dlfelbont_fixszaz (EditableDolgLetiltFelbontRecord.Szazalekos is 1;
            // 0 is the new split's fixed amount)
            m_LetiltasFixSzaz.Add(new KodTablaClass() { Kod = 0, Nev = "Fix összeg" });
            m_LetiltasFixSzaz.Add(new KodTablaClass() { Kod = 1, Nev = "Százalékos" });
            // LetiltasIdoszakos: dlfelbont_idoszakos (EditableDolgLetiltFelbontRecord.Idoszakos is 1; OsszegLabel:
            // 1 "Havonta levonandó összeg", 0 "Letiltás teljes összege")
            m_LetiltasIdoszakos.Add(new KodTablaClass() { Kod = 0, Nev = "Letiltás teljes összege" });
            m_LetiltasIdoszakos.Add(new KodTablaClass() { Kod = 1, Nev = "Havonta levonandó összeg" });

            // SzamoltRogzitendoTipusok: Jogcim.jogszamrog (EditableJogcimRecord.BeviendoAdat "Beviendő adat" 0,
            // LathatosagModosithato 0/3; EditableSzamsorRecord: Szamolt 1 with manual recalculation, formula
            // breakdown for 1 and 2, read-only 1/3/4, FejlecJogcim 5 with no item code)
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Beviendő adat" });
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Számolt" });
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Számolt, módosítható" });
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 3, Nev = "Számolt, láthatósága módosítható" });
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 4, Nev = "Számolt, csak olvasható" });
            m_SzamoltRogzitendoTipusok.Add(new KodTablaClass() { Kod = 5, Nev = "Fejléc" });

            // MteremtTipusok: Mteremt.mt_tipus, named by the comments of EditableMteremtRecord.MteremtNaptol;
            // 12-15 share one comment (EditableListaParameter.ReszletesKell); 5 (eDiak10_200Munkanap, DiakMunka_Keplet in
            // BerPdf.MunkahelyTeremtoBertamogatasListaIr) by the text wind_berkoltselszamoloparam gives its formula
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 0, Nev = "Bértámogatás 12-03 intenzív dra képzés" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Bértámogatás 03-03 idős" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 2, Nev = "Bértámogatás 12-05 gyakornok" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 3, Nev = "Bértámogatás 07-10 gyakornok" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 4, Nev = "Bértámogatás 20-24 gyakornok" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 5, Nev = "Nyári diákmunka" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 6, Nev = "Bértámogatás 25 év feletti szakképzetlen" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 7, Nev = "Bértámogatás Gysz 12-29 év kö szakképzetlen állásbabocsátás" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 8, Nev = "Bértámogatás Gysz cigány szakképzetlen" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 9, Nev = "Bértámogatás Gysz közmunkás elhelyezkedés" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 10, Nev = "Bértámogatás Gysz cigány diplomás" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 11, Nev = "Bértámogatás 12-24 év ált ism, szakmunkásképző elhelyező" });
            for (short i = 12; i <= 15; i++)
                m_MteremtTipusok.Add(new KodTablaClass() { Kod = i, Nev = "Bértámogatás 15 év alatti ifjúsági lakhatás utazás képzés (" + i.ToString() + ")" });
            m_MteremtTipusok.Add(new KodTablaClass() { Kod = 16, Nev = "Bértámogatás 15 igfj lakh alapján" });

            // EgyszeruFoglJelleg: Dolgalk.egyszeru_jelleg as the simplified-employment import writes it
            // (EgyszeruFoglKozosPopup's buttonbeolvas_Click and LetarolButton_Click; "07" BerPdf.EfoglalkListaIr)
            m_EgyszeruFoglJelleg.Add(new KodTablaStringClass() { Kod = "03", Nev = "Mezőgazdasági idénymunka" });
            m_EgyszeruFoglJelleg.Add(new KodTablaStringClass() { Kod = "05", Nev = "Turisztikai idénymunka" });
            m_EgyszeruFoglJelleg.Add(new KodTablaStringClass() { Kod = "06", Nev = "Alkalmi munka" });
            m_EgyszeruFoglJelleg.Add(new KodTablaStringClass() { Kod = "07", Nev = "Filmipari statiszta" });
            // EFOJelleg: the T1042 form's Efogl is the same code, EgyszeruFoglKozosPopup's buttonbeolvas_Click and
            // LetarolButton_Click (it must equal the employment's egyszeru_jelleg)
            foreach (KodTablaStringClass j in m_EgyszeruFoglJelleg) m_EFOJelleg.Add(new KodTablaStringClass() { Kod = j.Kod, Nev = j.Nev });

            // CegAdozTipusok: Bcegadoz.adoz_tipus (EditableBcegAdozRecord.KATAS is 1, the sick-pay option only for 1;
            // a new row stays 0; KatasCeg); name of 1: treeevdevio's
            // "Kisadózó vállalkozás tételes adójáról szóló nyilatkozat"
            m_CegAdozTipus.Add(new KodTablaClass() { Kod = 0, Nev = "Nem KATA" });
            m_CegAdozTipus.Add(new KodTablaClass() { Kod = 1, Nev = "Kisadózó vállalkozás tételes adója (KATA)" });

            // LakhatasTipusok: Lakhatas.lakhatas_tipus (EditableLakhatasRecord.LakhatasTipus "1-Bankszámla",
            // BankotRogzit)
            m_LakhatasTipusok.Add(new KodTablaClass() { Kod = 1, Nev = "Bankszámla" });

            // BelepoSzochoKedv: the new-employee sheet's SzochoKezdvezmenyreJogosult, recorded as the allowance of
            // FelveteliAdatlapPopup.TarolButton_Click (1 kedvez_tipus 25, 2 kedvez_tipus 27)
            m_BelepoSzochoKedv.Add(new KodTablaClass() { Kod = 1, Nev = "3 vagy több gyermekes, munkaerőpiacra lépő" });
            m_BelepoSzochoKedv.Add(new KodTablaClass() { Kod = 2, Nev = "Megváltozott munkaképességű" });

            // Szulo30Igenybeveheto: Szulo30Kedv.szkedv_teljes (EditableSzulo30KedvRecord.SzuloKedvNyilatkErtekStr:
            // 1 "Törvény által meghatározott összeg", 0 asks the declared value, NyilatkErtekBeker)
            m_Szulo30Igenybeveheto.Add(new KodTablaClass() { Kod = 0, Nev = "Nyilatkozatban megadott összeg" });
            m_Szulo30Igenybeveheto.Add(new KodTablaClass() { Kod = 1, Nev = "Törvény által meghatározott összeg" });

            // EB_KerelmezoTipusok / EB_JogviszonyTipusok: the codes wind_ebigenyel_uj.xaml.cs writes to the claim
            // form and branches on (egyebtipus.EBKerelmezo, EBJogviszonyTipus)
            m_EB_KerelmezoTipusok.Add(new KodTablaClass() { Kod = (short)egyebtipus.EBKerelmezo.Foglalkoztato, Nev = "Foglalkoztató" });
            m_EB_KerelmezoTipusok.Add(new KodTablaClass() { Kod = (short)egyebtipus.EBKerelmezo.Dolgozo, Nev = "Dolgozó" });
            m_EB_JogviszonyTipusok.Add(new KodTablaClass() { Kod = (short)egyebtipus.EBJogviszonyTipus.Munkaviszony, Nev = "Munkaviszony" });
            m_EB_JogviszonyTipusok.Add(new KodTablaClass() { Kod = (short)egyebtipus.EBJogviszonyTipus.Vallalkozo, Nev = "Vállalkozó" });
            m_EB_JogviszonyTipusok.Add(new KodTablaClass() { Kod = (short)egyebtipus.EBJogviszonyTipus.KozossegiAdoszamos, Nev = "Közösségi adószámos" });

            // Allasidok: Bceg Allasido (CegAltPar.Allasido), where the idle hours go: 0 allasidonormal, 1 allasido0,
            // 2 allasidoegy (EditableIdoadatRecord.OraChange, IdoadatKozosRogzitPopup.IdoadatBetolt_Egyszeru); the
            // names are the variables ALLNORM, ALL0, ALLEGY of those fields (the variable list of
            // wind_valtozoValaszt)
            m_Allasidok.Add(new KodTablaClass() { Kod = 0, Nev = "Állásidő normál" });
            m_Allasidok.Add(new KodTablaClass() { Kod = 1, Nev = "Állásidő bérezés nélkül" });
            m_Allasidok.Add(new KodTablaClass() { Kod = 2, Nev = "Állásidő megegyezés szerinti bérezéssel" });
        }
    }
}
