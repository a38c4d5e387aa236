/*
 * Fills header row 1 of the shared m_PdfReport with ten columns, each given a caption, a width and
 * an alignment code: two label columns, six month columns taken in order from tavho, a total
 * column and an untitled trailing column.
 */
using System;
using System.Windows;

namespace berdotnet
{
    public partial class BerPdf
    {
        /// <summary>
        /// Only indexes 0 to 9 of row 1 are written, and their widths add up to 100 (5 + 20 + six
        /// times 10 + 10 + 5).
        /// </summary>
        public void TavolletiEllenorzoFejlecIr(TavolletiHonapok tavho)
        {
            //Fejléc
            m_PdfReport.r[1].fejlecadat[0] = "Jogcím";
            m_PdfReport.r[1].szelesseg[0] = 5;
            m_PdfReport.r[1].igazitas[0] = 0;

            m_PdfReport.r[1].fejlecadat[1] = "Megnevezés";
            m_PdfReport.r[1].szelesseg[1] = 20;
            m_PdfReport.r[1].igazitas[1] = 0;

            // Each month caption is the year padded to at least four digits, then ". ", then the
            // lowercased month name; a year of 987 gives "0987. ".
            m_PdfReport.r[1].fejlecadat[2] = tavho.Ev1.ToString("0000") + ". " + tavho.HoNev1.ToLower();
            m_PdfReport.r[1].szelesseg[2] = 10;
            m_PdfReport.r[1].igazitas[2] = 2;

            m_PdfReport.r[1].fejlecadat[3] = tavho.Ev2.ToString("0000") + ". " + tavho.HoNev2.ToLower();
            m_PdfReport.r[1].szelesseg[3] = 10;
            m_PdfReport.r[1].igazitas[3] = 2;

            m_PdfReport.r[1].fejlecadat[4] = tavho.Ev3.ToString("0000") + ". " + tavho.HoNev3.ToLower();
            m_PdfReport.r[1].szelesseg[4] = 10;
            m_PdfReport.r[1].igazitas[4] = 2;

            m_PdfReport.r[1].fejlecadat[5] = tavho.Ev4.ToString("0000") + ". " + tavho.HoNev4.ToLower();
            m_PdfReport.r[1].szelesseg[5] = 10;
            m_PdfReport.r[1].igazitas[5] = 2;

            m_PdfReport.r[1].fejlecadat[6] = tavho.Ev5.ToString("0000") + ". " + tavho.HoNev5.ToLower();
            m_PdfReport.r[1].szelesseg[6] = 10;
            m_PdfReport.r[1].igazitas[6] = 2;

            m_PdfReport.r[1].fejlecadat[7] = tavho.Ev6.ToString("0000") + ". " + tavho.HoNev6.ToLower();
            m_PdfReport.r[1].szelesseg[7] = 10;
            m_PdfReport.r[1].igazitas[7] = 2;

            m_PdfReport.r[1].fejlecadat[8] = "Összesen";
            m_PdfReport.r[1].szelesseg[8] = 10;
            m_PdfReport.r[1].igazitas[8] = 2;

            // The caption is empty, but the column still takes 5 of the width.
            m_PdfReport.r[1].fejlecadat[9] = "";
            m_PdfReport.r[1].szelesseg[9] = 5;
            m_PdfReport.r[1].igazitas[9] = 2;
        }
    }
}
