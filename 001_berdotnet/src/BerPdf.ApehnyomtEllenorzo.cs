/*
 * Builds a PDF check list for one form type: it prints a header with the processing period and
 * creation time, then walks the ListaLeiro entries in order and, by each entry's Tipus, prints a
 * text heading, per-employee lines with a total, a single summed line, or formula results
 * evaluated per employee or for a selected set of employees. Rows come from NyomtatvanyFeladott,
 * filtered by form type and code lists. Formula entries run m_KifKiert, whose interpreters are
 * built around m_BerPar, so the needed m_BerPar fields are written before each evaluation. Three
 * row layouts in m_PdfReport.r are set up once and reused, and the report is finalised and saved
 * only after every entry is drawn.
 */
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class BerPdf
    {

    #region Saját metódusok

    /// <summary>
    /// Returns false only when saving the PDF fails; an evaluation failure only leaves a message in
    /// _errormess and the report is still saved, so callers need to check both. ListaLeiro is
    /// always enumerated, while each other list is queried only when an entry of a matching Tipus
    /// appears, so a null list throws at that point.
    /// </summary>
    public bool ApehnyomtEllenorzoLista(
      string NyomtipAzon,
      List<ApehNyomtListaLeiro> ListaLeiro,
      List<ApehNyomtListaAdat> NyomtatvanyFeladott,
      DateTime datumtol, DateTime datumig,
      string Megnev,
      List<ApehNyomtListaDolgozo> DolgozokNyomtatvanyon,
      List<ApehNyomtListaDolgozo> DolgozokSzuloNyomtatvanyon,
      short negyedevesberenkivuliatad,
      ref string _errormess)
    {
      bool rval = true;
      // Cleared first so that no message from the caller survives; later steps only overwrite it,
      // and a failed save replaces any evaluation message.
      _errormess = "";

      // The listanev and the two SzuroAdd lines are set before FoFejlecPrint is called, so they
      // are already in place when the header is printed.
      m_PdfReport.Oldaltipus = 0;
      m_PdfReport.Oldalszamkell = true;
      m_PdfReport.Oldalszampos = 1;
      m_PdfReport.FoFejlec.listanev = Megnev + " ellenőrző lista ";
      m_PdfReport.FoFejlec.SzuroAdd("Feldolgozás időszaka: " + datumtol.ToString("yyyy.MM.dd") + " - " + datumig.ToString("yyyy.MM.dd"));
      m_PdfReport.FoFejlec.SzuroAdd("Lista készítés dátuma: " + DateTime.Now.ToString("yyyy.MM.dd HH:mm"));
      m_PdfReport.FoFejlecPrint(true);

      //Fejléc
      m_PdfReport.r[1].tablaszelesseg = 100;
      // r[1] is the detail row, filled with Adoazon, DolgNev and two values; its widths
      // 25+45+15+15 add up to the table width of 100, and the two value columns get igazitas 2
      // like the value columns of r[3].
      m_PdfReport.r[1].oszlopokszama = 4;
      m_PdfReport.r[1].fontsize = 9;
      m_PdfReport.r[1].fontstyle = 0;
      m_PdfReport.r[1].fejfontstyle = 2;
      m_PdfReport.r[1].fejfontsize = 9;
      m_PdfReport.r[1].szelesseg[0] = 25;
      m_PdfReport.r[1].szelesseg[1] = 45;

      m_PdfReport.r[1].szelesseg[2] = 15;
      m_PdfReport.r[1].igazitas[2] = 2;
      m_PdfReport.r[1].szelesseg[3] = 15;
      m_PdfReport.r[1].igazitas[3] = 2;

      //Csoport címsor
      m_PdfReport.r[2].tablaszelesseg = 100;
      // r[2] has one full-width column and is used only for Tipus 0 text rows.
      m_PdfReport.r[2].oszlopokszama = 1;
      m_PdfReport.r[2].fontsize = 11;
      m_PdfReport.r[2].fontstyle = 2;
      m_PdfReport.r[2].fejfontstyle = 2;
      m_PdfReport.r[2].fejfontsize = 8;
      m_PdfReport.r[2].szelesseg[0] = 100;
      m_PdfReport.r[2].igazitas[0] = 1;

      //Csoport fejléc/lezáró
      m_PdfReport.r[3].tablaszelesseg = 100;
      // r[3] holds entry titles and total lines: Szoveg in a 70 wide column plus two 15 wide value
      // columns.
      m_PdfReport.r[3].oszlopokszama = 3;
      m_PdfReport.r[3].fontsize = 9;
      m_PdfReport.r[3].fontstyle = 2;
      m_PdfReport.r[3].fejfontstyle = 2;
      m_PdfReport.r[3].fejfontsize = 9;
      m_PdfReport.r[3].szelesseg[0] = 70;
      m_PdfReport.r[3].szelesseg[1] = 15;
      m_PdfReport.r[3].igazitas[1] = 2;
      m_PdfReport.r[3].szelesseg[2] = 15;
      m_PdfReport.r[3].igazitas[2] = 2;

      // A new evaluator is built on each call with the three interpreters registered on m_BerPar;
      // the KepletTipus, period and NegyedevesBerenKivuliAtad set here stay in force for every
      // formula evaluated in this run.
      m_KifKiert = new KifejezesKiertekelo(true);
      m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
      m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
      m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));
      m_BerPar.KepletTipus = 1;
      m_BerPar.Datumtol = datumtol;
      m_BerPar.Datumig = datumig;
      m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;

      //Adat
      foreach (var ll in ListaLeiro)
      {
        // Each comma-separated list defaults to an empty array, so an empty or null string selects
        // no rows for that list. Split does not trim, so "A, B" yields " B", which matches only a
        // Kod with that leading space.
        string[] KodList = new string[] { };
        if (!string.IsNullOrEmpty(ll.Kodok))
          KodList = ll.Kodok.Split(',');
        string[] CsKodList = new string[] { };
        if (!string.IsNullOrEmpty(ll.CsKodok))
          CsKodList = ll.CsKodok.Split(',');
        string[] KoronaKodList = new string[] { };
        if (!string.IsNullOrEmpty(ll.KoronaKodok))
          KoronaKodList = ll.KoronaKodok.Split(',');
        string[] KoronaCsKodList = new string[] { };
        if (!string.IsNullOrEmpty(ll.KoronaCsKodok))
          KoronaCsKodList = ll.KoronaCsKodok.Split(',');
        string[] KedvList = new string[] { };
        // An empty Kedvezkodok switches the KedvezKod filter off rather than matching nothing.
        bool kedvszur = false;
        if (!string.IsNullOrEmpty(ll.Kedvezkodok))
        {
          kedvszur = true;
          KedvList = ll.Kedvezkodok.Split(',');
        }

        // Tipus values outside 0 to 7 match no case and print nothing.
        switch (ll.Tipus)
        {
          case 0: // szöveg
            m_PdfReport.r[2].adat[0] = ll.Szoveg;
            m_PdfReport.TablazatSorRajzol(2, false);
            break;
          case 1: // lista
            decimal sumErt2 = 0;
            decimal sumKoronaErt2 = 0;
            // The title row is drawn with empty value columns; the totals follow in a second r[3]
            // row after the details.
            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = "";
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            // Because && binds tighter than ||, a row matches if its form type equals the entry's,
            // or if the entry has none and the row's equals the method's NyomtipAzon. Rows are
            // sorted by name before grouping, and LINQ GroupBy keeps the order in which keys first
            // appear, so the groups come out by name. Lapsorszam is part of the key, so one
            // employee on two sheets gives two lines. A Kod that appears in two lists is counted
            // in both sums.
            var alist = NyomtatvanyFeladott.Where(ny => (ny.NyomtipAzon == ll.NyomtipAzon ||
                           (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && ny.NyomtipAzon == NyomtipAzon) &&
                          (KodList.Contains(ny.Kod) || CsKodList.Contains(ny.Kod) ||
                                KoronaCsKodList.Contains(ny.Kod) || KoronaKodList.Contains(ny.Kod)) &&
                           (!kedvszur || KedvList.Contains(ny.KedvezKod))).OrderBy(ny => ny.DolgNevTitulusNelkul)
                       .GroupBy(ny => new { ny.DolgKod, ny.Adoazon, ny.DolgNev, ny.DolgNevTitulusNelkul, ny.Lapsorszam })
                       .Select(dolg => new ApehNyomtListaAdat()
                       {
                           DolgNev = dolg.Key.DolgNev,
                           DolgNevTitulusNelkul = dolg.Key.DolgNevTitulusNelkul,
                           Adoazon = dolg.Key.Adoazon,
                           DolgKod = dolg.Key.DolgKod,
                           Ertek = dolg.Sum(g => (KodList.Contains(g.Kod) ? g.Ertek : 0)),
                           CsErtek = dolg.Sum(g => (CsKodList.Contains(g.Kod) ? g.Ertek : 0)),
                           KoronaErtek = dolg.Sum(g => (KoronaKodList.Contains(g.Kod) ? g.Ertek : 0)),
                           KoronaCsErtek =
                         dolg.Sum(g => (KoronaCsKodList.Contains(g.Kod) ? g.Ertek : 0)),
                           Lapsorszam = dolg.Key.Lapsorszam
                       }).ToList();

            foreach (var nya in alist)
            {
              m_PdfReport.r[1].adat[0] = nya.Adoazon;
              // A nonzero Lapsorszam is appended, e.g. 3 gives "name / 3.lap".
              m_PdfReport.r[1].adat[1] = nya.DolgNev + (nya.Lapsorszam != 0 ? " / " + nya.Lapsorszam.ToString() + ".lap" : string.Empty);
              // Prints the value net of the Cs codes: Ertek 1000 and CsErtek 200 show as 800.
              // "#,##0" rounds to a whole number and uses the current culture's group separator.
              m_PdfReport.r[1].adat[2] = (nya.Ertek - nya.CsErtek).ToString("#,##0");

              // The last column is filled only when the entry has Korona codes; otherwise it stays
              // blank.
              if (!string.IsNullOrEmpty(ll.KoronaCsKodok) || !string.IsNullOrEmpty(ll.KoronaKodok))
              {
                // When both Korona sums are zero, a recount tells rows that exist with zero value
                // (printed "0") apart from having no Korona rows at all (blank). The recount
                // matches only on form type, codes, DolgKod and Lapsorszam and ignores the
                // KedvezKod filter.
                if (nya.KoronaErtek == 0 && nya.KoronaCsErtek == 0)
                {
                  int koronaSorokSzama = NyomtatvanyFeladott.Where(ny => (ny.NyomtipAzon == ll.NyomtipAzon ||
                           (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && ny.NyomtipAzon == NyomtipAzon) &&
                        (KoronaCsKodList.Contains(ny.Kod) || KoronaKodList.Contains(ny.Kod)) && ny.DolgKod == nya.DolgKod && ny.Lapsorszam == nya.Lapsorszam).Count();

                  if (koronaSorokSzama > 0)
                    m_PdfReport.r[1].adat[3] = "0";
                  else
                    m_PdfReport.r[1].adat[3] = "";
                }
                else
                  m_PdfReport.r[1].adat[3] = (nya.KoronaErtek - nya.KoronaCsErtek).ToString("#,##0");
              }
              else
                m_PdfReport.r[1].adat[3] = "";
              m_PdfReport.TablazatSorRajzol(1, false);

              // The sums add the unrounded net values, so the footer can differ from the printed
              // lines: two lines of 0.4 each print 0, but their total 0.8 prints 1.
              sumErt2 += (nya.Ertek - nya.CsErtek);
              sumKoronaErt2 += (nya.KoronaErtek - nya.KoronaCsErtek);
            }
            // A rule closes the detail lines, and the footer row then puts the totals in the value
            // columns and leaves the first column empty.
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].adat[0] = "";
            m_PdfReport.r[3].adat[1] = sumErt2.ToString("#,##0");
            if (!string.IsNullOrEmpty(ll.KoronaCsKodok) || !string.IsNullOrEmpty(ll.KoronaKodok))
              m_PdfReport.r[3].adat[2] = sumKoronaErt2.ToString("#,##0");
            else
              m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            m_PdfReport.Soremeles(3);

            break;
          case 2: // összegzés
            // Tipus 2 sums all matching rows of every employee at once, with no grouping and no
            // KedvezKod filter; e.g. Kod rows of 5000 and 3000 with a Cs row of 1000 print 7000.
            decimal sumErt = NyomtatvanyFeladott.Where(e => (e.NyomtipAzon == ll.NyomtipAzon || (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && e.NyomtipAzon == NyomtipAzon) && KodList.Contains(e.Kod)).Select(e => e.Ertek).Sum();
            decimal sumErtCs = NyomtatvanyFeladott.Where(e => (e.NyomtipAzon == ll.NyomtipAzon || (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && e.NyomtipAzon == NyomtipAzon) && CsKodList.Contains(e.Kod)).Select(e => e.Ertek).Sum();

            decimal sumKoronaErt = NyomtatvanyFeladott.Where(e => (e.NyomtipAzon == ll.NyomtipAzon || (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && e.NyomtipAzon == NyomtipAzon) && KoronaKodList.Contains(e.Kod)).Select(e => e.Ertek).Sum();
            decimal sumKoronaErtCs = NyomtatvanyFeladott.Where(e => (e.NyomtipAzon == ll.NyomtipAzon || (string.IsNullOrWhiteSpace(ll.NyomtipAzon)) && e.NyomtipAzon == NyomtipAzon) && KoronaCsKodList.Contains(e.Kod)).Select(e => e.Ertek).Sum();

            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = (sumErt - sumErtCs).ToString("#,##0");
            if (!string.IsNullOrEmpty(ll.KoronaCsKodok) || !string.IsNullOrEmpty(ll.KoronaKodok))
              m_PdfReport.r[3].adat[2] = (sumKoronaErt - sumKoronaErtCs).ToString("#,##0");
            else
              m_PdfReport.r[3].adat[2] = "";

            m_PdfReport.TablazatSorRajzol(3, false);
            m_PdfReport.Soremeles(3);
            break;
          case 3: // Kiértékelős szűrő (szondaszám!!!)
            decimal sumErt3 = 0;
            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = "";
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            foreach (var nya in DolgozokNyomtatvanyon)
            {
              // Tipus 3 evaluates KiszamolandoKeplet once for each employee in
              // DolgozokNyomtatvanyon. m_BerPar is shared by all employees and entries, so its
              // fields are reset on each pass, and DolgSzamsorListakhoz is called only after
              // DolgKod and the others are in place.
              m_BerPar.DolgKod = nya.DolgKod;
              m_BerPar.KijeloltDolgozok = false;
              m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
              m_BerPar.DolgAlkId = 0;
              m_BerPar.AlkKapcs = 0;
              m_BerPar.IdoszakosAdat = 0;
              m_BerPar.ElszKezd = null;
              m_BerPar.ElszVeg = null;
              m_BerPar.ElteroIdoszak = 0;
              m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;
              m_BerPar.DolgSzamsorListakhoz();

              decimal ertek = 0;
              m_KifKiert.Kifejezes = ll.KiszamolandoKeplet;
              // A null result means the evaluation failed; ertek stays 0, so the employee is skipped
              // and only the last failure message is kept. Only integer (2) and floating (3)
              // results are used; any other type also counts as 0.
              var eredmeny = m_KifKiert.Kiertekeles();
              if (eredmeny != null)
              {
                // Convert.ToDecimal throws OverflowException for a NaN or out-of-range floating
                // result, which stops the whole list.
                if (eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                  ertek = Convert.ToDecimal(eredmeny.EgeszErtek);
                else if (eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                  ertek = Convert.ToDecimal(eredmeny.LebegopontosErtek);
              }
              else
                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;

              // A result of 0 is left out of both the list and the sum, so an employee whose
              // formula yields 0 does not appear.
              if (ertek != 0)
              {
                m_PdfReport.r[1].adat[0] = nya.Adoazon;
                m_PdfReport.r[1].adat[1] = nya.DolgNev;
                m_PdfReport.r[1].adat[2] = ertek.ToString("#,##0");
                m_PdfReport.r[1].adat[3] = "";
                m_PdfReport.TablazatSorRajzol(1, false);

                sumErt3 += ertek;
              }
            }
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].adat[0] = "";
            m_PdfReport.r[3].adat[1] = sumErt3.ToString("#,##0");
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            m_PdfReport.Soremeles(3);
            break;
          case 4: // Nem CP2 [1] JAR övözetes/övözet nélküli összeg számítása
            // Tipus 4 evaluates the formula once for all employees of DolgozokNyomtatvanyon:
            // DolgKod is 0, and KijeloltDolgozok with KijeloltDolgozoKodok names the set.
            // IdoszakosAdat, ElszKezd, ElszVeg, ElteroIdoszak and ZaroHonapDat are not set here,
            // so they keep whatever an earlier entry left in m_BerPar. KijeloltDolgozoKodok also
            // stays set afterwards; the per-employee cases only set KijeloltDolgozok back to
            // false.
            m_BerPar.DolgKod = 0;
            m_BerPar.DolgAlkId = 0;
            m_BerPar.AlkKapcs = 0;
            m_BerPar.KijeloltDolgozok = true;
            m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
            m_BerPar.KijeloltDolgozoKodok = DolgozokNyomtatvanyon.Select(dny => dny.DolgKod).ToList();
            m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;

            decimal kijeloltErtek = 0;
            m_KifKiert.Kifejezes = ll.KiszamolandoKeplet;
            var kijeloltEredmeny = m_KifKiert.Kiertekeles();
            if (kijeloltEredmeny != null)
            {
              if (kijeloltEredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                kijeloltErtek = Convert.ToDecimal(kijeloltEredmeny.EgeszErtek);
              else if (kijeloltEredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                kijeloltErtek = Convert.ToDecimal(kijeloltEredmeny.LebegopontosErtek);
            }
            else
              _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;

            // Exactly one total row is printed, even for zero, and a failed evaluation prints 0.
            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = kijeloltErtek.ToString("#,##0");
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);
            m_PdfReport.Soremeles(3);

            break;
          case 5: // Szülő CP2 dolgozói ([1] 4 számjegy év)
            decimal sumErt4 = 0;
            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = "";
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            foreach (var nya in DolgozokSzuloNyomtatvanyon)
            {
              // Does the same per-employee pass as Tipus 3, but over DolgozokSzuloNyomtatvanyon
              // and with ZaroHonapDat set to datumig; Tipus 3 does not reset ZaroHonapDat, so this
              // value carries over to later entries.
              m_BerPar.DolgKod = nya.DolgKod;
              m_BerPar.KijeloltDolgozok = false;
              m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
              m_BerPar.DolgAlkId = 0;
              m_BerPar.AlkKapcs = 0;
              m_BerPar.IdoszakosAdat = 0;
              m_BerPar.ElszKezd = null;
              m_BerPar.ElszVeg = null;
              m_BerPar.ElteroIdoszak = 0;
              m_BerPar.ZaroHonapDat = datumig;
              m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;
              m_BerPar.DolgSzamsorListakhoz();

              decimal ertek = 0;
              m_KifKiert.Kifejezes = ll.KiszamolandoKeplet;
              var eredmeny = m_KifKiert.Kiertekeles();
              if (eredmeny != null)
              {
                if (eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                  ertek = Convert.ToDecimal(eredmeny.EgeszErtek);
                else if (eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                  ertek = Convert.ToDecimal(eredmeny.LebegopontosErtek);
              }
              else
                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;

              if (ertek != 0)
              {
                m_PdfReport.r[1].adat[0] = nya.Adoazon;
                m_PdfReport.r[1].adat[1] = nya.DolgNev;
                m_PdfReport.r[1].adat[2] = ertek.ToString("#,##0");
                m_PdfReport.r[1].adat[3] = "";
                m_PdfReport.TablazatSorRajzol(1, false);

                sumErt4 += ertek;
              }
            }
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].adat[0] = "";
            m_PdfReport.r[3].adat[1] = sumErt4.ToString("#,##0");
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            m_PdfReport.Soremeles(3);
            break;
          case 6: // Nem CP2 Szülő [1] JAR övözetes/övözet nélküli összeg számítása
            // Tipus 6 works like Tipus 4, with the DolgozokSzuloNyomtatvanyon codes as the
            // selected set.
            m_BerPar.DolgKod = 0;
            m_BerPar.DolgAlkId = 0;
            m_BerPar.AlkKapcs = 0;
            m_BerPar.KijeloltDolgozok = true;
            m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
            m_BerPar.KijeloltDolgozoKodok = DolgozokSzuloNyomtatvanyon.Select(dny => dny.DolgKod).ToList();
            m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;

            decimal szuloKijeloltErtek = 0;
            m_KifKiert.Kifejezes = ll.KiszamolandoKeplet;
            var szuloKijeloltEredmeny = m_KifKiert.Kiertekeles();
            if (szuloKijeloltEredmeny != null)
            {
              if (szuloKijeloltEredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                szuloKijeloltErtek = Convert.ToDecimal(szuloKijeloltEredmeny.EgeszErtek);
              else if (szuloKijeloltEredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                szuloKijeloltErtek = Convert.ToDecimal(szuloKijeloltEredmeny.LebegopontosErtek);
            }
            else
              _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;

            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = szuloKijeloltErtek.ToString("#,##0");
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);
            m_PdfReport.Soremeles(3);

            break;
          case 7: // Szülő CP2 dolgozói vizsgált időszak végén ([1] 4 számjegy év)
            decimal sumErt5 = 0;
            m_PdfReport.r[3].adat[0] = ll.Szoveg;
            m_PdfReport.r[3].adat[1] = "";
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            // Tipus 7 gets its employees from the database instead of the arguments: the bracketed
            // names in the formula are passed with datumig to GetDolgKodForJogcimekNegyedevben.
            var jarc = JogcimekKepletbol(ll.KiszamolandoKeplet);
            List<ApehNyomtListaDolgozo> dolgozokalist = dbclient.GetDolgKodForJogcimekNegyedevben(jarc, datumig);

            foreach (var nya in dolgozokalist)
            {
              m_BerPar.DolgKod = nya.DolgKod;
              m_BerPar.KijeloltDolgozok = false;
              m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
              m_BerPar.DolgAlkId = 0;
              m_BerPar.AlkKapcs = 0;
              m_BerPar.IdoszakosAdat = 0;
              m_BerPar.ElszKezd = null;
              m_BerPar.ElszVeg = null;
              m_BerPar.ElteroIdoszak = 0;
              m_BerPar.ZaroHonapDat = datumig;
              m_BerPar.NegyedevesBerenKivuliAtad = negyedevesberenkivuliatad;
              m_BerPar.DolgSzamsorListakhoz();

              decimal ertek = 0;
              m_KifKiert.Kifejezes = ll.KiszamolandoKeplet;
              var eredmeny = m_KifKiert.Kiertekeles();
              if (eredmeny != null)
              {
                if (eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                  ertek = Convert.ToDecimal(eredmeny.EgeszErtek);
                else if (eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                  ertek = Convert.ToDecimal(eredmeny.LebegopontosErtek);
              }
              else
                _errormess = "Hiba történt a kiértékelés közben " + m_KifKiert.Hibauzenet;

              if (ertek != 0)
              {
                m_PdfReport.r[1].adat[0] = nya.Adoazon;
                m_PdfReport.r[1].adat[1] = nya.DolgNev;
                m_PdfReport.r[1].adat[2] = ertek.ToString("#,##0");
                m_PdfReport.r[1].adat[3] = "";
                m_PdfReport.TablazatSorRajzol(1, false);

                sumErt5 += ertek;
              }
            }
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].adat[0] = "";
            m_PdfReport.r[3].adat[1] = sumErt5.ToString("#,##0");
            m_PdfReport.r[3].adat[2] = "";
            m_PdfReport.TablazatSorRajzol(3, false);

            m_PdfReport.Soremeles(3);
            break;
        }
      }

      // Veglegesit runs only after the last entry, so every row is drawn before the save.
      m_PdfReport.Veglegesit();
      m_PdfReport.kellsave = true;
      // pdfSave receives a one-byte array by ref; the bytes are not passed back to the caller, and
      // a failed save is the only thing that makes the method return false.
      byte[] PdfData = new byte[1];
      if (!m_PdfReport.pdfSave(ref PdfData))
      {
        rval = false;
        _errormess = "Hiba történt a Pdf mentése közben.";
      }

      return rval;
    }
    #endregion

    /// <summary>
    /// Collects the text between each '[' and the next ']' in order, keeping duplicates:
    /// "[A]*2+[B]" gives A and B, and "[]" gives an empty string. Nesting is not handled, so "[[x]"
    /// gives "[x". Scanning stops at a '[' with no closing ']', and a null input throws.
    /// </summary>
    public List<string> JogcimekKepletbol(string input)
    {
      List<string> jogcimok = new List<string>();
      int startIndex = input.IndexOf('[');

      while (startIndex != -1)
      {
        int endIndex = input.IndexOf(']', startIndex);

        if (endIndex != -1)
        {
          string jogcim = input.Substring(startIndex + 1, endIndex - startIndex - 1);
          jogcimok.Add(jogcim);
        }
        else
        {
          break;
        }

        // The next search starts at the ']' just found, so text inside a finished pair is never
        // scanned again.
        startIndex = input.IndexOf('[', endIndex);
      }

      return jogcimok;
    }
  }
}
