/*
 * Builds four PDF listings on the shared m_PdfReport object: employee benefits, numbers with their
 * text forms, denomination totals, and absence periods. Each method follows the same steps. It
 * sets page options, prints the main header where one is used, and fills numbered row formats in
 * r[] with widths, fonts and alignments. It then fills adat[] and calls TablazatSorRajzol once per
 * printed row, detecting group changes by comparing each record with remembered keys. At the end
 * it calls Veglegesit, sets kellsave and calls pdfSave, returning false with a fixed message if
 * saving fails.
 */
using BerKifejezesKiertekelo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Prints benefits grouped either by benefit type (par.KedvezSorrend == 1) or by employee.
        /// Grouping only compares each record with the previous one, so listaadatok must already be
        /// sorted by KedvezAzon, or by DolgKod and then Adhato, for each group to appear once.
        /// par.Datumtol and par.Datumig must both have values, because .Value throws
        /// InvalidOperationException on an empty nullable.
        /// </summary>
        public bool KedvezListaIr(List<KedvezListaAdat> listaadatok, List<AlkmodAdatForKedvezList> alkmodok, ListaParameter par, ref string _errormess)
        {
            byte[] pdfbyte;

            bool rsz = true;
            _errormess = string.Empty;
            // Page settings come before FoFejlecPrint so the main header is printed with them.
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;

            m_PdfReport.FoFejlec.listanev = "Kedvezményes alkalmazás ";
            m_PdfReport.FoFejlec.tablak = "dolgozo,kedvez";
            // The filter line shows the period, e.g. 2024.01.01-2024.03.31, using the fixed
            // yyyy.MM.dd pattern.
            m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + par.Datumig.Value.ToString("yyyy.MM.dd"));

            m_PdfReport.FoFejlecPrint(true);

            // Format 1 is a single full-width column used for group headings in both modes.
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].oszlopokszama = 1;
            m_PdfReport.r[1].fontsize = 11;
            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].szelesseg[0] = 100;

            // Format 2 uses a 10-unit left margin, and its column widths 50+20+10+10 add up to its
            // table width of 90. The earlier write of 100 to szelesseg[0] is replaced on the next
            // line.
            m_PdfReport.r[2].tablaszelesseg = 90.0;
            m_PdfReport.r[2].oszlopokszama = 4;
            m_PdfReport.r[2].fontsize = 9;
            m_PdfReport.r[2].fontstyle = 0;
            m_PdfReport.r[2].fejfontstyle = 2;
            m_PdfReport.r[2].fejfontsize = 9;
            m_PdfReport.r[2].balmargo = 10;
            m_PdfReport.r[2].szelesseg[0] = 100;
            m_PdfReport.r[2].szelesseg[0] = 50;
            m_PdfReport.r[2].szelesseg[1] = 20;
            m_PdfReport.r[2].szelesseg[2] = 10;
            m_PdfReport.r[2].szelesseg[3] = 10;

            m_PdfReport.r[2].fejlecadat[0] = "Kedvezményezett neve";
            m_PdfReport.r[2].fejlecadat[1] = "Adó azonosító jele";
            m_PdfReport.r[2].fejlecadat[2] = "Kezdete";
            m_PdfReport.r[2].fejlecadat[3] = "Vége";
            m_PdfReport.r[2].fejlecalavonal = true;

            // Format 3 holds sub-headings and format 4 holds detail lines. Both are used only in
            // employee mode, where column 0 of format 4 is always left empty as an indent.
            m_PdfReport.r[3].tablaszelesseg = 100.0;
            m_PdfReport.r[3].oszlopokszama = 3;
            m_PdfReport.r[3].fontsize = 9;
            m_PdfReport.r[3].fontstyle = 1;
            m_PdfReport.r[3].fejfontstyle = 2;
            m_PdfReport.r[3].fejfontsize = 10;
            m_PdfReport.r[3].szelesseg[0] = 80;
            m_PdfReport.r[3].szelesseg[1] = 10;
            m_PdfReport.r[3].szelesseg[2] = 10;

            m_PdfReport.r[4].tablaszelesseg = 100.0;
            m_PdfReport.r[4].oszlopokszama = 4;
            m_PdfReport.r[4].fontsize = 9;
            m_PdfReport.r[4].fontstyle = 0;
            m_PdfReport.r[4].fejfontstyle = 2;
            m_PdfReport.r[4].fejfontsize = 10;
            m_PdfReport.r[4].szelesseg[0] = 5;
            m_PdfReport.r[4].szelesseg[1] = 75;
            m_PdfReport.r[4].szelesseg[2] = 10;
            m_PdfReport.r[4].szelesseg[3] = 10;


            // Ha kedvezmény szerint kell a lista
            if (par.KedvezSorrend == 1)
            {
                // ekedv starts at 0, so the first record with a nonzero KedvezAzon opens a
                // heading. _elso is true only until the first detail row of each group is drawn.
                int ekedv = 0;
                bool _elso = true;
                foreach (KedvezListaAdat kla in listaadatok)
                {
                    if (kla.KedvezAzon != ekedv)
                    {
                        // A 10-unit gap comes before every type heading except the first one.
                        if (!_elso)
                        {
                            m_PdfReport.Soremeles(10);
                        }
                        // The heading is the Nev of the first KedvezTipusok entry whose Kod
                        // matches. If none matches, FirstOrDefault gives null.
                        m_PdfReport.r[1].adat[0] =
                            prgvar.KedvezTipusok.Where(k => k.Kod == kla.KedvezAzon).Select(k => k.Nev).FirstOrDefault();
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.Soremeles(5);
                        ekedv = kla.KedvezAzon;
                        _elso = true;
                    }
                    m_PdfReport.r[2].adat[0] = kla.DolgNev;
                    m_PdfReport.r[2].adat[1] = kla.DolgAdoszam;
                    m_PdfReport.r[2].adat[2] = kla.KedvTol == null ? "" : kla.KedvTol.Value.ToString("yyyy.MM.dd");
                    m_PdfReport.r[2].adat[3] = kla.KedvIg == null ? "" : kla.KedvIg.Value.ToString("yyyy.MM.dd");
                    // The flag passed here is true only for the first row under each type heading.
                    m_PdfReport.TablazatSorRajzol(2, _elso);
                    _elso = false;
                }
            }
            // Ha dolgozó szerint kell a lista
            else
            {
                // edolg tracks the current employee, and ahato tracks the Adhato value of the
                // current sub-heading, with -1 meaning none printed yet.
                int edolg = 0;
                bool _elso = true;
                m_PdfReport.r[1].fontsize = 11;
                short ahato = -1;
                foreach (KedvezListaAdat kla in listaadatok)
                {
                    if (kla.DolgKod != edolg)
                    {
                        if (!_elso)
                        {
                            // A full-width line and a 10-unit gap close the previous employee
                            // block. This does not happen before the first block.
                            m_PdfReport.Vonalrajzol(0, 100);
                            m_PdfReport.Soremeles(10);
                        }

                        m_PdfReport.r[1].adat[0] = "Név: " + kla.DolgNev + "    Adóazónosító jel: " +
                            kla.DolgAdoszam + "     Születési dátum: " + kla.DolgSzuldat.ToString("yyyy.MM.dd");
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.Soremeles(5);
                        edolg = kla.DolgKod;
                        _elso = true;
                        m_PdfReport.r[3].adat[0] = "A megadott időintervallumban aktív alkalmazásmódjai";
                        m_PdfReport.r[3].adat[1] = "-tól";
                        m_PdfReport.r[3].adat[2] = "-ig";
                        m_PdfReport.TablazatSorRajzol(3);

                        // Only this employee's employment modes are listed, oldest BelepDat first.
                        // A missing KilepDat is printed as an empty cell.
                        List<AlkmodAdatForKedvezList> alkmodlist = alkmodok.Where(a => a.DolgKod == kla.DolgKod).OrderBy(a => a.BelepDat).ToList();
                        foreach(AlkmodAdatForKedvezList am in alkmodlist)
                        {
                            m_PdfReport.r[4].adat[0] = "";
                            m_PdfReport.r[4].adat[1] = am.AlkMegnev;
                            m_PdfReport.r[4].adat[2] = am.BelepDat.ToString("yyyy.MM.dd");
                            m_PdfReport.r[4].adat[3] = am.KilepDat == null ? "" : am.KilepDat.Value.ToString("yyyy.MM.dd");
                            m_PdfReport.TablazatSorRajzol(4);
                        }

                        // Resetting to -1 makes the next check print the Adhato sub-heading again
                        // for the new employee, even when the value matches the previous
                        // employee's last one.
                        ahato = -1;
                    }

                    // Sub-headings exist only for Adhato 0 and 1. Other values update ahato
                    // without printing a heading, so their rows follow under whatever heading came
                    // before.
                    if (ahato != kla.Adhato)
                    {
                        if (kla.Adhato == 0)
                        {
                            m_PdfReport.r[3].adat[0] = "Dolgozóhoz rendelt kedvezmények";
                            m_PdfReport.r[3].adat[1] = "";
                            m_PdfReport.r[3].adat[2] = "";
                            m_PdfReport.TablazatSorRajzol(3);
                        }
                        if (kla.Adhato == 1)
                        {
                            m_PdfReport.r[3].adat[0] = "Dolgozóhoz rendelhető kedvezmények";
                            m_PdfReport.r[3].adat[1] = "";
                            m_PdfReport.r[3].adat[2] = "";
                            m_PdfReport.TablazatSorRajzol(3);
                        }
                        ahato = kla.Adhato;
                    }

                    // Each benefit row shows the type name found through KedvezTipusok and the
                    // from/to dates, with empty text for a missing date.
                    m_PdfReport.r[4].adat[0] = "";
                    m_PdfReport.r[4].adat[1] =
                            prgvar.KedvezTipusok.Where(k => k.Kod == kla.KedvezAzon).Select(k => k.Nev).FirstOrDefault();
                    m_PdfReport.r[4].adat[2] = kla.KedvTol == null ? "" : kla.KedvTol.Value.ToString("yyyy.MM.dd");
                    m_PdfReport.r[4].adat[3] = kla.KedvIg == null ? "" : kla.KedvIg.Value.ToString("yyyy.MM.dd");
                    m_PdfReport.TablazatSorRajzol(4);

                    _elso = false;
                }
            }
            // Veglegesit runs before saving. pdfbyte is passed by reference to pdfSave, but only
            // the success flag reaches the caller.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            pdfbyte = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdfbyte)) {
                rsz = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rsz;
        }
        /// <summary>
        /// Prints a long table without calling FoFejlecPrint. Each row holds a number and the text
        /// m_BerPar.SzamToSzoveg returns for it.
        /// </summary>
        public bool SegedListaIr(ref string _errormess) {
            byte[] pdfbyte;

            bool rsz = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].oszlopokszama = 2;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 9;
            m_PdfReport.r[1].balmargo = 0;
            // The value 100 is replaced by 20 on the next line, so the columns are 20+80 = 100.
            // The first column uses alignment code 2 and the second uses 0.
            m_PdfReport.r[1].szelesseg[0] = 100;
            m_PdfReport.r[1].szelesseg[0] = 20;
            m_PdfReport.r[1].szelesseg[1] = 80;
            m_PdfReport.r[1].igazitas[0] = 2;
            m_PdfReport.r[1].igazitas[1] = 0;
            m_PdfReport.r[1].fejlecalavonal = true;

            // The loop runs for i from 1 to 999,999, which gives 999,999 rows. The "#,##0" format
            // adds group separators of the current culture, so 1234 shows as 1,234 with a comma
            // separator.
            for (int i = 1; i<1000000; i++)
            {
                m_PdfReport.r[1].adat[0] = i.ToString("#,##0");
                m_PdfReport.r[1].adat[1] = m_BerPar.SzamToSzoveg(i);
                m_PdfReport.TablazatSorRajzol(1);
            }
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            pdfbyte = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdfbyte))
            {
                rsz = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rsz;
        }

    /// <summary>
    /// Prints denomination rows and a grand total. par.Datumtol and par.Datumig must have values,
    /// and kijeloltszervnevek is read only when par.DolgozoSzures is 2.
    /// </summary>
    public bool CimletListaIr(List<CimletListaAdat> listaadatok, ListaParameter par, List<string> kijeloltszervnevek,
            ref string _errormess)
        {
            byte[] pdfbyte;

            bool rsz = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;

            m_PdfReport.FoFejlec.listanev = "Címletezés";
            m_PdfReport.FoFejlec.tablak = "szamsor,cimlet";
            m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" +
                par.Datumig.Value.ToString("yyyy.MM.dd"));

            // DolgozoSzures 1 adds a fixed filter line. Other values besides 1 and 2 add no filter
            // line.
            if (par.DolgozoSzures == 1)
                m_PdfReport.FoFejlec.SzuroAdd("Kijelölt dolgozók");
            if (par.DolgozoSzures == 2)
            {
                // Joins the unit names with ", " between them, so ["A","B"] gives "A, B". An empty
                // list gives an empty name part after the label.
                string szervnevekstr = string.Empty;
                bool elso = true;
                foreach (string nev in kijeloltszervnevek)
                {
                    if (!elso)
                        szervnevekstr += ", ";
                    szervnevekstr += nev;
                    elso = false;
                }
                m_PdfReport.FoFejlec.SzuroAdd("Kijelölt szervezeti egységek: " + szervnevekstr);
            }

            m_PdfReport.FoFejlecPrint(true);

            // Four columns of widths 20+40+20+20 = 100. The caption and amount columns use
            // alignment code 2, and the name column uses 0.
            m_PdfReport.r[1].tablaszelesseg = 100;
            m_PdfReport.r[1].oszlopokszama = 4;

            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 9;
            m_PdfReport.r[1].balmargo = 0;
            m_PdfReport.r[1].szelesseg[0] = 100;
            m_PdfReport.r[1].szelesseg[0] = 20;
            m_PdfReport.r[1].szelesseg[1] = 40;
            m_PdfReport.r[1].szelesseg[2] = 20;
            m_PdfReport.r[1].szelesseg[3] = 20;
            m_PdfReport.r[1].fejlecadat[0] = "Címlet";
            m_PdfReport.r[1].fejlecadat[1] = "Megnevezés";
            m_PdfReport.r[1].fejlecadat[2] = "Darab";
            m_PdfReport.r[1].fejlecadat[3] = "Értek";
            m_PdfReport.r[1].igazitas[0] = 2;
            m_PdfReport.r[1].igazitas[1] = 0;
            m_PdfReport.r[1].igazitas[2] = 2;
            m_PdfReport.r[1].igazitas[3] = 2;
            m_PdfReport.r[1].fejlecalavonal = true;

            bool elsosor = true;

            // The totals are decimal, so adding every Darab and Ertek row by row keeps
            // whole-number sums without rounding.
            decimal osszdarab = 0;
            decimal osszerteket = 0;
            foreach (CimletListaAdat sor in listaadatok)
            {

                m_PdfReport.r[1].adat[0] = sor.CimletErtek.ToString("#,##0");
                m_PdfReport.r[1].adat[1] = sor.CimletMegnev;
                m_PdfReport.r[1].adat[2] = sor.Darab.ToString("#,##0");
                m_PdfReport.r[1].adat[3] = sor.Ertek.ToString("#,##0");
                // elsosor is true only for the first denomination row.
                m_PdfReport.TablazatSorRajzol(1, elsosor);

                osszdarab += sor.Darab;
                osszerteket += sor.Ertek;
                elsosor = false;

            }

            m_PdfReport.Vonalrajzol(0, 100);

            // The total row changes format 1 in place to style 2 and alignment 0 for column 0.
            // These settings stay on r[1] after this method.
            m_PdfReport.r[1].fontstyle = 2;
            m_PdfReport.r[1].igazitas[0] = 0;
            m_PdfReport.r[1].adat[0] = "Összesen:";
            m_PdfReport.r[1].adat[1] = "";
            m_PdfReport.r[1].adat[2] = osszdarab.ToString("#,##0");
            m_PdfReport.r[1].adat[3] = osszerteket.ToString("#,##0");
            // elsosor is still true here only when listaadatok was empty. In that case the total
            // row, with 0 and 0, is drawn with the flag set.
            m_PdfReport.TablazatSorRajzol(1, elsosor);

            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            pdfbyte = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdfbyte))
            {
                rsz = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rsz;

        }

        /// <summary>
        /// Prints absence periods grouped by employee. Within each employee, a line with the
        /// AlkmodNev is printed whenever AlkKapcs changes, and a day total is printed per absence
        /// code. Records must arrive sorted by DolgKod and then IdoKod, since a change in either
        /// key closes the running total.
        /// </summary>
        public bool KiesListaIr(List<KiesListaAdat> listaadatok, ListaParameter par, ref string _errormess)
        {
            byte[] pdfbyte;
            
            bool rsz = true;
            _errormess = string.Empty;
            m_PdfReport.Oldaltipus = 0;
            m_PdfReport.Oldalszamkell = true;
            m_PdfReport.Oldalszampos = 1;

            m_PdfReport.FoFejlec.listanev = "Kieső idő nyilvántartás ";
            m_PdfReport.FoFejlec.tablak = "dolgozo,idoadat";
            m_PdfReport.FoFejlec.SzuroAdd(par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + par.Datumig.Value.ToString("yyyy.MM.dd"));

            m_PdfReport.FoFejlecPrint(true);

            // Format 1 is the detail row with a name, two dates and a day count. Only the day
            // column is set to alignment code 2.
            m_PdfReport.r[1].tablaszelesseg = 100.0;
            m_PdfReport.r[1].oszlopokszama = 4;
            m_PdfReport.r[1].fontsize = 9;
            m_PdfReport.r[1].fontstyle = 0;
            m_PdfReport.r[1].fejfontstyle = 2;
            m_PdfReport.r[1].fejfontsize = 10;
            m_PdfReport.r[1].szelesseg[0] = 40;
            m_PdfReport.r[1].szelesseg[1] = 15;
            m_PdfReport.r[1].szelesseg[2] = 15;
            m_PdfReport.r[1].szelesseg[3] = 15;
            m_PdfReport.r[1].igazitas[3] = 2;

            m_PdfReport.r[1].fejlecadat[0] = "Megnevezés";
            m_PdfReport.r[1].fejlecadat[1] = "-tól";
            m_PdfReport.r[1].fejlecadat[2] = "-ig";
            m_PdfReport.r[1].fejlecadat[3] = "nap";
            m_PdfReport.r[1].fejlecalavonal = false;

            // Format 2 is the employee line of label/value pairs, with widths 10+30+12+20+10+18 =
            // 100.
            m_PdfReport.r[2].tablaszelesseg = 100.0;
            m_PdfReport.r[2].oszlopokszama = 6;
            m_PdfReport.r[2].fontsize = 9;
            m_PdfReport.r[2].fontstyle = 2;
            m_PdfReport.r[2].szelesseg[0] = 10;
            m_PdfReport.r[2].szelesseg[1] = 30;
            m_PdfReport.r[2].szelesseg[2] = 12;
            m_PdfReport.r[2].szelesseg[3] = 20;
            m_PdfReport.r[2].szelesseg[4] = 10;
            m_PdfReport.r[2].szelesseg[5] = 18;


            m_PdfReport.r[3].tablaszelesseg = 100.0;
            m_PdfReport.r[3].oszlopokszama = 1;
            m_PdfReport.r[3].fontsize = 9;
            m_PdfReport.r[3].fontstyle = 2;
            m_PdfReport.r[3].szelesseg[0] = 100;

            bool elso = true;
            // The keys start at 0 and at an empty code, so the first record counts as a change for
            // any nonzero DolgKod or non-empty IdoKod.
            int elsoadk = 0;
            int elsoalk = 0;
            double osszesnap = 0.0;
            string elsoidokod = String.Empty;
            // An empty format-1 row is drawn once with the flag set, before any record and even
            // for an empty list.
            m_PdfReport.r[1].adat[0] = String.Empty;
            m_PdfReport.r[1].adat[1] = String.Empty;
            m_PdfReport.r[1].adat[2] = String.Empty;
            m_PdfReport.r[1].adat[3] = String.Empty;
            m_PdfReport.TablazatSorRajzol(1, true);

            foreach (KiesListaAdat koad in listaadatok)
            {
                // A change of absence code or employee closes the previous group with a line, a
                // bold total and a 10-unit gap. The running day sum then restarts at 0.
                if (elsoidokod != koad.IdoKod || elsoadk != koad.DolgKod)
                {
                    if (!elso)
                    {
                        m_PdfReport.Vonalrajzol(0, 100);
                        m_PdfReport.r[1].fontstyle = 2;
                        m_PdfReport.r[1].adat[0] = "Összesen:";
                        m_PdfReport.r[1].adat[1] = String.Empty;
                        m_PdfReport.r[1].adat[2] = String.Empty;
                        m_PdfReport.r[1].adat[3] = osszesnap.ToString("#0.0");
                        m_PdfReport.TablazatSorRajzol(1);
                        m_PdfReport.Soremeles(10);
                    }
                    elsoidokod = koad.IdoKod;
                    osszesnap = 0.0;
                }
                // A new employee gets an extra 20-unit gap, except for the first one, followed by
                // the identity line and the current AlkmodNev.
                if (elsoadk != koad.DolgKod)
                {
                    if (!elso)
                        m_PdfReport.Soremeles(20);
                    elsoadk = koad.DolgKod;
                    m_PdfReport.r[2].adat[0] = "Név:";
                    m_PdfReport.r[2].adat[1] = koad.DolgNev;
                    m_PdfReport.r[2].adat[2] = "Adóazonosító:";
                    m_PdfReport.r[2].adat[3] = koad.DolgAdoszam;
                    m_PdfReport.r[2].adat[4] = "Törzsszám:";
                    m_PdfReport.r[2].adat[5] = koad.DolgTorzsszam;
                    m_PdfReport.TablazatSorRajzol(2);

                    m_PdfReport.r[3].adat[0] = koad.AlkmodNev;
                    m_PdfReport.TablazatSorRajzol(3);

                    elsoalk = koad.AlkKapcs;
                }
                else
                {
                    // For the same employee, the employment-mode line is printed again only when
                    // AlkKapcs differs from the previous record's value.
                    if (elsoalk != koad.AlkKapcs)
                    {
                        m_PdfReport.r[3].adat[0] = koad.AlkmodNev;
                        m_PdfReport.TablazatSorRajzol(3);
                        elsoalk = koad.AlkKapcs;
                    }
                }

                // The style is set back to 0 on every detail row, because the total rows change
                // r[1].fontstyle to 2.
                m_PdfReport.r[1].fontstyle = 0;
                m_PdfReport.r[1].adat[0] = koad.IdoMegnev;
                m_PdfReport.r[1].adat[1] = koad.KiesTol.ToString("yyyy.MM.dd");
                m_PdfReport.r[1].adat[2] = koad.KiesIg.ToString("yyyy.MM.dd");
                m_PdfReport.r[1].adat[3] = koad.KiesNap.ToString("#0.0");
                m_PdfReport.TablazatSorRajzol(1);
                // The sum collects KiesNap for the current group. For example, 2.5 and 3 give 5.5,
                // printed with "#0.0" as 5.5.
                osszesnap += koad.KiesNap;

                elso = false;
            }
            // The last group has no following change to close it, so its total is printed here.
            // The elso check skips this when no record was read.
            if (!elso)
            {
                m_PdfReport.Vonalrajzol(0, 100);
                m_PdfReport.r[1].fontstyle = 2;
                m_PdfReport.r[1].adat[0] = "Összesen:";
                m_PdfReport.r[1].adat[1] = String.Empty;
                m_PdfReport.r[1].adat[2] = String.Empty;
                m_PdfReport.r[1].adat[3] = osszesnap.ToString("#0.0");
                m_PdfReport.TablazatSorRajzol(1);
            }
            // Saving follows the same pattern as the other listings: false and the fixed message
            // when pdfSave fails.
            m_PdfReport.Veglegesit();
            m_PdfReport.kellsave = true;
            pdfbyte = new byte[1];
            if (!m_PdfReport.pdfSave(ref pdfbyte))
            {
                rsz = false;
                _errormess = "Hiba történt a Pdf mentése közben.";
            }
            return rsz;
        }

    }
}
