/*
 * Adds three report builders to BerPdf, and each one lays out a PDF through the shared m_PdfReport
 * object and saves it. Each method sets the page options, fills the header, and configures the
 * numbered r entries as column layouts. It then pushes rows through TablazatSorRajzol, and finally
 * sets kellsave and calls pdfSave, returning false with an error text only when saving fails.
 * OnkentesListaIr splits its rows into one section per OnkentesKod, each with totals, leavers and
 * a signature footer. KataListaIr prints either a monthly breakdown per business or one row per
 * business for a single month.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;

namespace berdotnet
{
   public partial class BerPdf
   {
      /// <summary>
      /// Lists the FeladParam rows in four columns under a title, with feladtipusnev added as a
      /// filter line. _errormess is cleared on entry and set only if saving fails. An empty list
      /// still produces a saved document that holds the header and no rows.
      /// </summary>
      public bool KonyvelesParameterezesLista(List<FeladParam> listasorok, string feladtipusnev, ref string _errormess)
      {
         bool eredmeny = true;
         _errormess = string.Empty;
         m_PdfReport.Oldaltipus = 0;
         m_PdfReport.Oldalszamkell = true;
         m_PdfReport.Oldalszampos = 1;
         m_PdfReport.FoFejlec.listanev = $"Könyvelés fele történő feladás paraméterezése ";
         // The filter line has to be added before FoFejlecPrint, because the header is printed
         // from whatever listanev and filter text are set at that moment.
         m_PdfReport.FoFejlec.SzuroAdd(feladtipusnev);
         m_PdfReport.FoFejlecPrint(true);

         // The four column widths, 30+10+10+50, add up to the table width of 100.
         m_PdfReport.r[1].tablaszelesseg = 100;
         m_PdfReport.r[1].oszlopokszama = 4;
         m_PdfReport.r[1].fejlecalavonal = true;
         m_PdfReport.r[1].fontsize = 9;
         m_PdfReport.r[1].fontstyle = 0;
         m_PdfReport.r[1].fejfontstyle = 2;
         m_PdfReport.r[1].fejfontsize = 9;
         m_PdfReport.r[1].fejlecujoldalon = true;

         m_PdfReport.r[1].szelesseg[0] = 30;
         m_PdfReport.r[1].szelesseg[1] = 10;
         m_PdfReport.r[1].szelesseg[2] = 10;
         m_PdfReport.r[1].szelesseg[3] = 50;
         
         m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
         m_PdfReport.r[1].fejlecadat[1] = "Tartozik";
         m_PdfReport.r[1].fejlecadat[2] = "Követel";
         m_PdfReport.r[1].fejlecadat[3] = "Képlet";
         
         // The flag passed to TablazatSorRajzol is true only for the first data row of the table.
         bool first = true;

         foreach (FeladParam item in listasorok)
         {
            // The same adat slots are overwritten for every item and drawn at once, so nothing
            // carries over from the previous row.
            m_PdfReport.r[1].adat[0] = item.fp_megnev;
            m_PdfReport.r[1].adat[1] = item.fp_T;
            m_PdfReport.r[1].adat[2] = item.fp_K;
            m_PdfReport.r[1].adat[3] = item.fp_keplet;

            m_PdfReport.TablazatSorRajzol(1, first);
            first = false;
         }
         // Veglegesit runs after the last row and before the save.
         m_PdfReport.Veglegesit();
         
         // kellsave is set before pdfSave. The pdfBytes array goes in by ref, but the method
         // reports only success or failure to its caller.
         m_PdfReport.kellsave = true;
         byte[] pdfBytes = new byte[1];
         if (!m_PdfReport.pdfSave(ref pdfBytes))
         {
            eredmeny = false;
            _errormess = "Hiba történt a Pdf mentése közben.";
         }

         return eredmeny;
      }

      /// <summary>
      /// Builds one section per volunteer fund, each holding a header block, numbered member rows,
      /// a totals row, the fund's leavers and a signature footer. A section opens whenever
      /// OnkentesKod differs from the previous item's, so feloszt must keep rows of the same fund
      /// adjacent, or that fund gets split into several sections. par.Datumtol and par.Datumig must
      /// have values.
      /// </summary>
      public bool OnkentesListaIr(List<OnkentesListaAdat> feloszt, List<OnkentesListaKilepoAdat> kilepolistaadatok, ListaParameter par, Bceg ceg, ref string _errormess)
      {
         bool eredmeny = true;
         _errormess = string.Empty;
         // The company address is converted to text once and reused in every section header.
         cimtipus partnercim = dbclient.CimXmlbol(ceg.ceg_telephely);
         string partnerccm = dbclient.CimtipusToString(partnercim);

         m_PdfReport.Oldaltipus = 0;
         m_PdfReport.Oldalszamkell = false;
         m_PdfReport.Oldalszampos = 1;

         m_PdfReport.FoFejlec.listanev = "Felosztási lista";

         // r[1] serves both the label/value header lines and the signature footer. Its widths,
         // 20+20+20+40, total 100.
         m_PdfReport.r[1].tablaszelesseg = 100;
         m_PdfReport.r[1].oszlopokszama = 4;
         m_PdfReport.r[1].fontsize = 10;
         m_PdfReport.r[1].fontstyle = 0;
         m_PdfReport.r[1].fejfontstyle = 2;
         m_PdfReport.r[1].fejfontsize = 10;
         m_PdfReport.r[1].fejlecadat[0] = "";
         m_PdfReport.r[1].fejlecadat[1] = "";
         m_PdfReport.r[1].fejlecadat[2] = "";
         m_PdfReport.r[1].fejlecadat[3] = "";

         m_PdfReport.r[1].igazitas[0] = 0;
         m_PdfReport.r[1].igazitas[1] = 0;
         m_PdfReport.r[1].igazitas[2] = 0;
         m_PdfReport.r[1].igazitas[3] = 0;

         m_PdfReport.r[1].szelesseg[0] = 20;
         m_PdfReport.r[1].szelesseg[1] = 20;
         m_PdfReport.r[1].szelesseg[2] = 20;
         m_PdfReport.r[1].szelesseg[3] = 40;

         // Columns 0 and 2 get cfontsstyle 2. These are the columns that hold labels such as
         // "Munkáltató neve:" and "Adószáma:".
         m_PdfReport.r[1].cfontsstyle[0] = 2;
         m_PdfReport.r[1].cfontsstyle[2] = 2;

         // r[4] has two columns, 20+80, and pairs a label with a long value such as the employer
         // code or address.
         m_PdfReport.r[4].tablaszelesseg = 100;
         m_PdfReport.r[4].oszlopokszama = 2;
         m_PdfReport.r[4].fontsize = 10;
         m_PdfReport.r[4].fontstyle = 0;
         m_PdfReport.r[4].fejfontstyle = 2;
         m_PdfReport.r[4].fejfontsize = 10;
         m_PdfReport.r[4].fejlecadat[0] = "";
         m_PdfReport.r[4].fejlecadat[1] = "";

         m_PdfReport.r[4].igazitas[0] = 0;
         m_PdfReport.r[4].igazitas[1] = 0;
         m_PdfReport.r[4].cfontsstyle[0] = 2;

         m_PdfReport.r[4].szelesseg[0] = 20;
         m_PdfReport.r[4].szelesseg[1] = 80;

         // r[2] is a single full-width column for section titles. Its igazitas[0] is switched
         // between 1 and 0 inside the loop, so each use sets it explicitly.
         m_PdfReport.r[2].tablaszelesseg = 100;
         m_PdfReport.r[2].oszlopokszama = 1;
         m_PdfReport.r[2].fontsize = 10;
         m_PdfReport.r[2].fontstyle = 2;
         m_PdfReport.r[2].fejlecadat[0] = "";

         m_PdfReport.r[2].igazitas[0] = 1;
         m_PdfReport.r[2].szelesseg[0] = 100;

         // r[3] holds the member rows and the totals rows. Its widths, 5+15+20+20+20+20, total
         // 100.
         m_PdfReport.r[3].tablaszelesseg = 100;
         m_PdfReport.r[3].oszlopokszama = 6;
         m_PdfReport.r[3].fontsize = 10;
         m_PdfReport.r[3].fontstyle = 0;
         m_PdfReport.r[3].fejfontstyle = 2;
         m_PdfReport.r[3].fejfontsize = 10;
         m_PdfReport.r[3].fejlecadat[0] = "Fő";
         m_PdfReport.r[3].fejlecadat[1] = "Adóazonosító";
         m_PdfReport.r[3].fejlecadat[2] = "Pénztártag neve";
         m_PdfReport.r[3].fejlecadat[3] = "Munkáltatói tagdíjrész (Ft)";
         m_PdfReport.r[3].fejlecadat[4] = "Egyéni tagdíjrész (Ft)";
         m_PdfReport.r[3].fejlecadat[5] = "Összesen (Ft)";

         m_PdfReport.r[3].igazitas[0] = 2;
         m_PdfReport.r[3].igazitas[1] = 0;
         m_PdfReport.r[3].igazitas[2] = 0;
         m_PdfReport.r[3].igazitas[3] = 2;
         m_PdfReport.r[3].igazitas[4] = 2;
         m_PdfReport.r[3].igazitas[5] = 2;
         m_PdfReport.r[3].szelesseg[0] = 5;
         m_PdfReport.r[3].szelesseg[1] = 15;
         m_PdfReport.r[3].szelesseg[2] = 20;
         m_PdfReport.r[3].szelesseg[3] = 20;
         m_PdfReport.r[3].szelesseg[4] = 20;
         m_PdfReport.r[3].szelesseg[5] = 20;

         // r[5] is for leaver rows, with blank first and last columns. Its widths, 5+15+30+15+35,
         // total 100.
         m_PdfReport.r[5].tablaszelesseg = 100;
         m_PdfReport.r[5].oszlopokszama = 5;
         m_PdfReport.r[5].fontsize = 10;
         m_PdfReport.r[5].fontstyle = 0;
         m_PdfReport.r[5].fejfontstyle = 2;
         m_PdfReport.r[5].fejfontsize = 10;
         m_PdfReport.r[5].fejlecadat[0] = "";
         m_PdfReport.r[5].fejlecadat[1] = "Adóazonosító";
         m_PdfReport.r[5].fejlecadat[2] = "Név";
         m_PdfReport.r[5].fejlecadat[3] = "Kilépés kelte";
         m_PdfReport.r[5].fejlecadat[4] = "";

         m_PdfReport.r[5].szelesseg[0] = 5;
         m_PdfReport.r[5].szelesseg[1] = 15;
         m_PdfReport.r[5].szelesseg[2] = 30;
         m_PdfReport.r[5].szelesseg[3] = 15;
         m_PdfReport.r[5].szelesseg[4] = 35;

         // first stays true until an item has been processed. otablazattest marks the first member
         // row of each section. The two sums collect per fund, and aktpenztar holds the fund code
         // of the open section.
         bool first = true;
         bool otablazattest = true;
         decimal sumMunkaltatoTagdij = 0;
         decimal sumTagdij = 0;
         int aktpenztar = 0;

         int sorszam = 1;
         foreach (var item in feloszt)
         {
            // A change of fund code closes the open section, if there is one, and then prints the
            // header for the new fund.
            if (aktpenztar != item.OnkentesKod)
            {
               // The closing step is skipped for the very first fund, because no section is open
               // yet.
               if (!first)
               {
                  m_PdfReport.Vonalrajzol(0,100);
                  // The totals row is drawn with fontstyle 2, which is then put back to 0 so later
                  // member rows are unaffected.
                  m_PdfReport.r[3].fontstyle = 2;
                  m_PdfReport.r[3].adat[0] = string.Empty;
                  m_PdfReport.r[3].adat[1] = "Összesen";
                  m_PdfReport.r[3].adat[2] = string.Empty;
                  // The sums are formatted with "#,##0", which uses the current culture's group
                  // separator. For example, 12000 and 3000 give totals of 12,000, 3,000 and 15,000
                  // under an English culture.
                  m_PdfReport.r[3].adat[3] = sumMunkaltatoTagdij.ToString("#,##0");
                  m_PdfReport.r[3].adat[4] = sumTagdij.ToString("#,##0");
                  m_PdfReport.r[3].adat[5] = (sumMunkaltatoTagdij + sumTagdij).ToString("#,##0");
                  m_PdfReport.TablazatSorRajzol(3, false);
                  m_PdfReport.r[3].fontstyle = 0;

                  // aktpenztar still holds the closing fund's code here, because it is updated
                  // only later in the new-header block. That makes the leavers listed here belong
                  // to the section being closed.
                  List<OnkentesListaKilepoAdat> kilepolistaadat = kilepolistaadatok.Where(ko => ko.OnkentesKod == aktpenztar).ToList();
                  if (kilepolistaadat.Count>0)
                  {
                     m_PdfReport.Soremeles(5);
                     // The leavers heading uses igazitas 0. The new section's titles set it back
                     // to 1.
                     m_PdfReport.r[2].igazitas[0] = 0;
                     m_PdfReport.r[2].adat[0] = "Munkáltatótól kilépő tagok";
                     m_PdfReport.TablazatSorRajzol(2, false);
                     bool elsoKilepoSor = true;
                     foreach (var kilepoitem in kilepolistaadat)
                     {  
                        m_PdfReport.r[5].adat[0] = string.Empty;
                        m_PdfReport.r[5].adat[1] = kilepoitem.Adoazon;
                        m_PdfReport.r[5].adat[2] = kilepoitem.DolgNev;
                        // KilepDat.Value throws if a leaver has no exit date, so every leaver row
                        // needs one.
                        m_PdfReport.r[5].adat[3] = kilepoitem.KilepDat.Value.ToString("yyyy.MM.dd");
                        m_PdfReport.r[5].adat[4] = string.Empty;
                        m_PdfReport.TablazatSorRajzol(5, elsoKilepoSor);
                        elsoKilepoSor = false;
                     }
                  }

                  // Lábrészt kiírom
                  m_PdfReport.r[1].adat[0] = string.Empty;
                  m_PdfReport.r[1].adat[1] = string.Empty;
                  m_PdfReport.r[1].adat[2] = string.Empty;
                  // The footer puts the stamp and signature lines in column 3 with igazitas 1,
                  // after a 30-unit gap. The header code sets igazitas[3] back to 0 before reusing
                  // r[1].
                  m_PdfReport.r[1].igazitas[3] = 1;
                  m_PdfReport.Soremeles(30);
                  m_PdfReport.r[1].adat[3] = "P.H. ___________________________________";
                  m_PdfReport.TablazatSorRajzol(1, false);
                  m_PdfReport.r[1].adat[3] = "Aláírás";
                  m_PdfReport.TablazatSorRajzol(1, false);
                  // Each finished section ends with a page break, so every fund starts on a new
                  // page.
                  m_PdfReport.Ujoldal();

                  // The sums are zeroed so the next fund's totals start from nothing.
                  sumMunkaltatoTagdij = 0;
                  sumTagdij = 0;
               }
               first = false;
               // Row numbering restarts at 1 for every fund.
               sorszam = 1;

               m_PdfReport.r[2].igazitas[0] = 1;
               m_PdfReport.r[2].adat[0] = "Felosztási lista";
               m_PdfReport.TablazatSorRajzol(2, false);
               m_PdfReport.r[2].adat[0] = item.OnkentesNev;
               m_PdfReport.TablazatSorRajzol(2, false);
               m_PdfReport.r[2].adat[0] = "Bankszámlaszám:" + item.OnkentesBankszam;
               m_PdfReport.TablazatSorRajzol(2, false);
               m_PdfReport.Soremeles(5);
               aktpenztar = item.OnkentesKod;
               m_PdfReport.r[4].adat[0] = "Munkáltató kód:";
               // The employer code is looked up separately for each fund code.
               m_PdfReport.r[4].adat[1] = dbclient.GetCegOnkentesMunkId(item.OnkentesKod);
               m_PdfReport.TablazatSorRajzol(4, false);

               m_PdfReport.r[1].igazitas[3] = 0;
               m_PdfReport.r[1].adat[0] = "Munkáltató neve:";
               m_PdfReport.r[1].adat[1] = ceg.ceg_nev;
               m_PdfReport.r[1].adat[2] = "Adószáma:";
               m_PdfReport.r[1].adat[3] = ceg.ceg_adoszam;
               m_PdfReport.TablazatSorRajzol(1, false);

               m_PdfReport.r[4].adat[0] = "Munkáltató címe:";
               m_PdfReport.r[4].adat[1] = partnerccm;
               m_PdfReport.TablazatSorRajzol(4, false);

               m_PdfReport.r[1].adat[0] = "Kapcsolattartó neve:";
               m_PdfReport.r[1].adat[1] = (ceg.kapcstart_titulus + " ").Trim() + ceg.kapcstart_vezeteknev +" "+ ceg.kapcstart_utonev1 +" "+ ceg.kapcstart_utonev2;
               m_PdfReport.r[1].adat[2] = "Telefon:";
               m_PdfReport.r[1].adat[3] = ceg.kapcstart_telefon;
               m_PdfReport.TablazatSorRajzol(1, false);

               m_PdfReport.r[1].adat[0] = "Elszámolási időszak:";
               // The period is written as two yyyy.MM.dd dates joined by a hyphen. Both dates must
               // be non-null.
               m_PdfReport.r[1].adat[1] = par.Datumtol.Value.ToString("yyyy.MM.dd")+"-"+par.Datumig.Value.ToString("yyyy.MM.dd");
               m_PdfReport.r[1].adat[2] = "Email:";
               m_PdfReport.r[1].adat[3] = ceg.kapcstart_email;
               m_PdfReport.TablazatSorRajzol(1, false);

               // Resetting the flag makes the first member row under this new header draw with
               // true.
               otablazattest = true;

               m_PdfReport.Soremeles(5);
            }

            // The total column is the employer part plus the individual part. For example, 8000
            // and 2000 give "10,000".
            m_PdfReport.r[3].adat[0] = sorszam.ToString();
            m_PdfReport.r[3].adat[1] = item.Adoazon;
            m_PdfReport.r[3].adat[2] = item.DolgNev;
            m_PdfReport.r[3].adat[3] = item.MunkaltatoiTagdij.ToString("#,##0");
            m_PdfReport.r[3].adat[4] = item.EgyeniTagdij.ToString("#,##0");
            m_PdfReport.r[3].adat[5] = (item.MunkaltatoiTagdij + item.EgyeniTagdij).ToString("#,##0");

            m_PdfReport.TablazatSorRajzol(3, otablazattest);
            // The sums are updated after the row is drawn. They feed the totals row written when
            // the section closes.
            sumMunkaltatoTagdij += item.MunkaltatoiTagdij;
            sumTagdij += item.EgyeniTagdij;

            first = false;
            otablazattest = false;
            sorszam++;
         }

         // Legutolsó oldal, amit még nem írt ki a végig lépésen
         if (!first)
         {
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].fontstyle = 2;
            m_PdfReport.r[3].adat[0] = string.Empty;
            m_PdfReport.r[3].adat[1] = "Összesen";
            m_PdfReport.r[3].adat[2] = string.Empty;
            m_PdfReport.r[3].adat[3] = sumMunkaltatoTagdij.ToString("#,##0");
            m_PdfReport.r[3].adat[4] = sumTagdij.ToString("#,##0");
            m_PdfReport.r[3].adat[5] = (sumMunkaltatoTagdij + sumTagdij).ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(3, false);
            m_PdfReport.r[3].fontstyle = 0;

            sumMunkaltatoTagdij = 0;
            sumTagdij = 0;

            List<OnkentesListaKilepoAdat> kilepolistaadat = kilepolistaadatok.Where(ko => ko.OnkentesKod == aktpenztar).ToList();
            if (kilepolistaadat.Count > 0)
            {
               m_PdfReport.Soremeles(5);
               bool elsoKilepoSor = true;
               m_PdfReport.r[2].igazitas[0] = 0;
               m_PdfReport.r[2].adat[0] = "Munkáltatótól kilépő tagok";
               m_PdfReport.TablazatSorRajzol(2, false);
               foreach (var kilepoitem in kilepolistaadat)
               {
                  m_PdfReport.r[5].adat[0] = string.Empty;
                  m_PdfReport.r[5].adat[1] = kilepoitem.Adoazon;
                  m_PdfReport.r[5].adat[2] = kilepoitem.DolgNev;
                  m_PdfReport.r[5].adat[3] = kilepoitem.KilepDat.Value.ToString("yyyy.MM.dd");
                  m_PdfReport.r[5].adat[4] = string.Empty;
                  m_PdfReport.TablazatSorRajzol(5, elsoKilepoSor);
                  elsoKilepoSor = false;
               }
            }
            // Lábrészt kiírom
            m_PdfReport.r[1].adat[0] = string.Empty;
            m_PdfReport.r[1].adat[1] = string.Empty;
            m_PdfReport.r[1].adat[2] = string.Empty;
            m_PdfReport.r[1].igazitas[3] = 1;
            m_PdfReport.Soremeles(30);
            m_PdfReport.r[1].adat[3] = "P.H. ___________________________________";
            m_PdfReport.TablazatSorRajzol(1,false);
            m_PdfReport.r[1].adat[3] = "Aláírás";
            m_PdfReport.TablazatSorRajzol(1, false);
         }



         // Saving follows the same pattern as the other lists: the result is false and _errormess
         // is set only when pdfSave fails.
         m_PdfReport.kellsave = true;
         byte[] pdfBytes = new byte[1];
         if (!m_PdfReport.pdfSave(ref pdfBytes))
         {
            eredmeny = false;
            _errormess = "Hiba történt a Pdf mentése közben.";
         }
         return eredmeny;
      }


      /// <summary>
      /// When listafajta is 1, each business gets a block with its name line, every monthly value
      /// and its own totals. For any other value, each business gets one row for the month honap,
      /// and a grand total is added only when listafajta is 0. When kijeloltvallok is 1, an extra
      /// filter line is printed.
      /// </summary>
      public bool KataListaIr(List<KATAListaAdat> listaadatok, short ev, short honap, short listafajta, short kijeloltvallok, ref string _errormess)
      {
         bool eredmeny = true;
         _errormess = string.Empty;
         // These totals are reset for each business when listafajta is 1. Otherwise they
         // accumulate across all businesses and feed the grand total.
         decimal oszAdó = 0;
         decimal oszAdóAlap = 0;
         decimal oszSzamlazottNetto = 0;

            m_PdfReport.Oldaltipus = 0;
         m_PdfReport.Oldalszamkell = true;
         m_PdfReport.Oldalszampos = 1;

         // r[1] shows name, tax number and seat as label/value pairs. Its widths, 4+26+8+12+10+40,
         // total 100.
         m_PdfReport.r[1].fontsize = 8;
         m_PdfReport.r[1].fejfontstyle = 2;
         m_PdfReport.r[1].fejfontsize = 8;
         m_PdfReport.r[1].fejlecalavonal = false;
         m_PdfReport.r[1].fejlecujoldalon = false;
         m_PdfReport.r[1].oszlopokszama = 6;
         m_PdfReport.r[1].tablaszelesseg = 100;
         
         m_PdfReport.r[1].balmargo = 0;

         m_PdfReport.r[1].cfontsstyle[0] = 2;
         m_PdfReport.r[1].cfontsstyle[2] = 2;
         m_PdfReport.r[1].cfontsstyle[4] = 2;
         // The labels in columns 0, 2 and 4 are set once here. The loop writes only columns 1, 3
         // and 5, so the labels stay for every business.
         m_PdfReport.r[1].adat[0] = "Név:";
         m_PdfReport.r[1].adat[2] = "Adószám:";
         m_PdfReport.r[1].adat[4] = "Székhely:";
         m_PdfReport.r[1].szelesseg[0] = 4;
         m_PdfReport.r[1].szelesseg[1] = 26;
         m_PdfReport.r[1].szelesseg[2] = 8;
         m_PdfReport.r[1].szelesseg[3] = 12;
         m_PdfReport.r[1].szelesseg[4] = 10;
         m_PdfReport.r[1].szelesseg[5] = 40;

         // r[2] holds the monthly rows of a business. Its widths, 10 plus six times 15, total 100.
         m_PdfReport.r[2].fontsize = 8;
         m_PdfReport.r[2].fejfontstyle = 2;
         m_PdfReport.r[2].fejfontsize = 8;
         m_PdfReport.r[2].fejlecalavonal = true;
         m_PdfReport.r[2].fejlecujoldalon = true;
         m_PdfReport.r[2].oszlopokszama = 7;
         m_PdfReport.r[2].tablaszelesseg = 100;
         m_PdfReport.r[2].balmargo = 0;

         m_PdfReport.r[2].igazitas[1] = 2;
         m_PdfReport.r[2].igazitas[2] = 2;
         m_PdfReport.r[2].igazitas[3] = 2;
         m_PdfReport.r[2].igazitas[4] = 2;
         m_PdfReport.r[2].igazitas[5] = 2;
         m_PdfReport.r[2].igazitas[6] = 2;
         m_PdfReport.r[2].szelesseg[0] = 10;
         m_PdfReport.r[2].szelesseg[1] = 15;
         m_PdfReport.r[2].szelesseg[2] = 15;
         m_PdfReport.r[2].szelesseg[3] = 15;
         m_PdfReport.r[2].szelesseg[4] = 15;
         m_PdfReport.r[2].szelesseg[5] = 15;
         m_PdfReport.r[2].szelesseg[6] = 15;
         m_PdfReport.r[2].fejlecadat[0] = "Hónap";
         m_PdfReport.r[2].fejlecadat[1] = "Számlázott nettó";
         m_PdfReport.r[2].fejlecadat[2] = "Kapcsolt vállalkozásnak fizetett nettó";
         m_PdfReport.r[2].fejlecadat[3] = "Nem kapcsolt vállalkozásnak fizetett nettó";
         m_PdfReport.r[2].fejlecadat[4] = "Hónap végiég összesen kifizetett";
         m_PdfReport.r[2].fejlecadat[5] = "Fizetendő adó alapja";
         m_PdfReport.r[2].fejlecadat[6] = "Adó összege";

        // r[3] holds one row per business. Its widths, 10+30 plus six times 10, total 100.
        m_PdfReport.r[3].fontsize = 8;
         m_PdfReport.r[3].fejfontstyle = 2;
         m_PdfReport.r[3].fejfontsize = 8;
         m_PdfReport.r[3].fejlecalavonal = true;
         m_PdfReport.r[3].fejlecujoldalon = true;
         m_PdfReport.r[3].oszlopokszama = 8;
         m_PdfReport.r[2].tablaszelesseg = 100;
         m_PdfReport.r[3].balmargo = 0;

         m_PdfReport.r[3].igazitas[2] = 2;
         m_PdfReport.r[3].igazitas[3] = 2;
         m_PdfReport.r[3].igazitas[4] = 2;
         m_PdfReport.r[3].igazitas[5] = 2;
         m_PdfReport.r[3].igazitas[6] = 2;
         m_PdfReport.r[3].igazitas[7] = 2;
         m_PdfReport.r[3].szelesseg[0] = 10;
         m_PdfReport.r[3].szelesseg[1] = 30;
         m_PdfReport.r[3].szelesseg[2] = 10;
         m_PdfReport.r[3].szelesseg[3] = 10;
         m_PdfReport.r[3].szelesseg[4] = 10;
         m_PdfReport.r[3].szelesseg[5] = 10;
         m_PdfReport.r[3].szelesseg[6] = 10;
         m_PdfReport.r[3].szelesseg[7] = 10;
         m_PdfReport.r[3].fejlecadat[0] = "Adószám";
         m_PdfReport.r[3].fejlecadat[1] = "Név";
         m_PdfReport.r[3].fejlecadat[2] = "Számlázott nettó";
         m_PdfReport.r[3].fejlecadat[3] = "Kapcsolt vállalkozásnak fizetett nettó";
         m_PdfReport.r[3].fejlecadat[4] = "Nem kapcsolt vállalkozásnak fizetett nettó";
         m_PdfReport.r[3].fejlecadat[5] = "Hónap végiég összesen kifizetett";
         m_PdfReport.r[3].fejlecadat[6] = "Fizetendő adó alapja";
         m_PdfReport.r[3].fejlecadat[7] = "Adó összege";



         m_PdfReport.FoFejlec.listanev = "Kisadózó vállalkozások";

         if (listafajta == 0)
         {
            string honapnev = string.Empty;
            // The month name is looked up by Kod in prgvar.Honapok. If no entry matches,
            // FirstOrDefault gives null, which string concatenation treats as empty, so the line
            // then shows only the year.
            honapnev = prgvar.Honapok.Where(h => h.Kod == honap).Select(h => h.Nev).FirstOrDefault();
            m_PdfReport.FoFejlec.SzuroAdd("Vonatkozási időszak:" + ev.ToString() + " " + honapnev);

         }
         else
         {
            m_PdfReport.FoFejlec.SzuroAdd("Vonatkozási időszak:"+ev.ToString()+".év ");
         }
         if (kijeloltvallok == 1)
            {
               m_PdfReport.FoFejlec.SzuroAdd("Kijelölt vállalkozások");
            }
         // The list date is today's date in yyyy.MM.dd format.
         m_PdfReport.FoFejlec.SzuroAdd("Lista készítés dátuma:"+DateTime.Today.ToString("yyyy.MM.dd"));

         // The header is printed only after all filter lines have been added.
         m_PdfReport.FoFejlecPrint(true);

         bool first = true;
         foreach (KATAListaAdat item in listaadatok)
         {
            // Saját fejléc nyomtatás
            if (listafajta == 1)
            {
               // Every business block except the first is separated from the previous one by a
               // line and a 10-unit gap.
               if (!first)
               {
                  m_PdfReport.Vonalrajzol(0, 100);
                  m_PdfReport.Soremeles(10);
               }
               m_PdfReport.r[1].adat[1] = item.KATANev;
               m_PdfReport.r[1].adat[3] = item.KATAAdosz;
               m_PdfReport.r[1].adat[5] = item.KATASzekhely;
               m_PdfReport.TablazatSorRajzol(1, false);
               first = false;
         
               // oh is true only for the first monthly row of each business block.
               bool oh = true;
         
               // Zeroing the totals here makes the totals row that follows each block cover only
               // that business.
               oszAdóAlap = 0;
               oszAdó = 0;
               oszSzamlazottNetto = 0;
         
               foreach (var ertek in item.KATAErteks)
               {
                  m_PdfReport.r[2].adat[0] = ertek.HonapNev;
                  m_PdfReport.r[2].adat[1] = ertek.SzamlazottNetto.ToString("#,##0");
                  m_PdfReport.r[2].adat[2] = ertek.AdottHaviKapcsolt.ToString("#,##0");
                  m_PdfReport.r[2].adat[3] = ertek.AdottHaviNemKapcsolt.ToString("#,##0");
                  m_PdfReport.r[2].adat[4] = ertek.HonapVegeigOsszesen.ToString("#,##0");
                  m_PdfReport.r[2].adat[5] = ertek.AdoAlap.ToString("#,##0");
                  m_PdfReport.r[2].adat[6] = ertek.Ado.ToString("#,##0");
                  // Only the invoiced net amount, the tax base and the tax are summed. The totals
                  // row below leaves the other three columns empty.
                  oszAdó += ertek.Ado;
                  oszAdóAlap += ertek.AdoAlap;
                  oszSzamlazottNetto += ertek.SzamlazottNetto;
                  m_PdfReport.TablazatSorRajzol(2, oh);
                  oh = false;
               }
               m_PdfReport.Soremeles(10);
               m_PdfReport.Vonalrajzol(0, 100);
               m_PdfReport.r[2].adat[0] = "Összesen:";
               m_PdfReport.r[2].adat[1] = oszSzamlazottNetto.ToString("#,##0");
               m_PdfReport.r[2].adat[2] = string.Empty;
               m_PdfReport.r[2].adat[3] = string.Empty;
               m_PdfReport.r[2].adat[4] = string.Empty;
               m_PdfReport.r[2].adat[5] = oszAdóAlap.ToString("#,##0");
               m_PdfReport.r[2].adat[6] = oszAdó.ToString("#,##0");
               m_PdfReport.TablazatSorRajzol(2, false);
         
            }
            else
            {
               m_PdfReport.r[3].adat[1] = item.KATANev;
               // The tax number goes in column 0 and the name in column 1, which matches the
               // header order set for r[3].
               m_PdfReport.r[3].adat[0] = item.KATAAdosz;
               // This branch expects each business to have a KATAErtek whose Honap equals honap.
               // Without one, FirstOrDefault returns null and the next line throws
               // NullReferenceException.
               KATAErtek ertek = item.KATAErteks.Where(k => k.Honap == honap).FirstOrDefault();
               m_PdfReport.r[3].adat[2] = ertek.SzamlazottNetto.ToString("#,##0");
               m_PdfReport.r[3].adat[3] = ertek.AdottHaviKapcsolt.ToString("#,##0");
               m_PdfReport.r[3].adat[4] = ertek.AdottHaviNemKapcsolt.ToString("#,##0");
               m_PdfReport.r[3].adat[5] = ertek.HonapVegeigOsszesen.ToString("#,##0");
               m_PdfReport.r[3].adat[6] = ertek.AdoAlap.ToString("#,##0");
               m_PdfReport.r[3].adat[7] = ertek.Ado.ToString("#,##0");
               oszAdó += ertek.Ado;
               oszAdóAlap += ertek.AdoAlap;
               oszSzamlazottNetto += ertek.SzamlazottNetto;
               // first is true only for the first business row here.
               m_PdfReport.TablazatSorRajzol(3, first);
               first = false;
            }
         }

         // The grand total row is written only when listafajta is 0. Its flag, first, is still
         // true only if listaadatok was empty.
         if (listafajta == 0)
         {
            m_PdfReport.Soremeles(10);
            m_PdfReport.Vonalrajzol(0, 100);
            m_PdfReport.r[3].adat[1] = "Összesen:";
            m_PdfReport.r[3].adat[0] = string.Empty;
            m_PdfReport.r[3].adat[2] = oszSzamlazottNetto.ToString("#,##0");
            m_PdfReport.r[3].adat[3] = string.Empty;
            m_PdfReport.r[3].adat[4] = string.Empty;
            m_PdfReport.r[3].adat[5] = string.Empty;
            m_PdfReport.r[3].adat[6] = oszAdóAlap.ToString("#,##0");
            m_PdfReport.r[3].adat[7] = oszAdó.ToString("#,##0");
            m_PdfReport.TablazatSorRajzol(3, first);

         }


         // Veglegesit runs before kellsave and pdfSave, in the same order as in the first list.
         m_PdfReport.Veglegesit();
         m_PdfReport.kellsave = true;
         byte[] pdfBytes = new byte[1];
         if (!m_PdfReport.pdfSave(ref pdfBytes))
         {
            eredmeny = false;
            _errormess = "Hiba történt a Pdf mentése közben.";
         }
         return eredmeny;
      }

   }
}
