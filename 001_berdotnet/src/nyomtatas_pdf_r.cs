/*
 * Defines three plain data holders with public fields and no logic beyond defaults. The first is a
 * font setting. The second is a table layout of up to 50 columns, with per-column alignment,
 * widths, header texts, cell texts and font overrides. The third is a header record holding a
 * timestamp, the two strings passed to its constructor, and a list of filter strings. Callers fill
 * the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace berdotnet
{

    public class TMFont
    {
        public String Font_nev;
        public int Font_meret = 0;
        public int Font_stilus = 0;
        public Color Font_color = new Color();

        /// <summary>
        /// Replaces the field initializers with usable defaults: Times New Roman, size 10, style 0,
        /// black.
        /// </summary>
        public TMFont()
        {
            Font_nev = "Times New Roman";
            Font_meret = 10;
            Font_stilus = 0;
            Font_color = System.Drawing.Color.Black;
        }
    }

    public class TPdfRowDef
    {
        /// <summary>
        /// Every per-column array has a fixed 50 slots, so any column index above 49 throws
        /// IndexOutOfRangeException; oszlopokszama is never checked against that limit.
        /// </summary>
        public double[] sz = new double[50];// oszlopok százalékos aránya a táblázatban
        public double tsz = 0;

        public int oszlopokszama = 0;
        public double tablaszelesseg = 0; // a tábla szélessége
        public bool fejlecujoldalon = false;
        public bool fejlecalavonal = false;
        public double balmargo = 0;
        public int[] igazitas = new int[50]; // 0 left, 1 center, 2 right
        public double[] szelesseg = new double[50]; // az oszlopok százalékos ússzeértek 100 % kell legyen
        public String[] fejlecadat = new string[50];
        public String[] fejlecadat2 = new string[50];
        public String[] fejlecadat3 = new string[50];
        public bool vanfejlec2 = false;
        public bool vanfejlec3 = false;
        public String[] adat = new string[50];
        public int[] cfontsize = new int[50];
        public int[] cfontsstyle = new int[50];

        public int fontsize = 0;
        public int fontstyle = 0;
        public int fejfontsize = 0;
        public int fejfontstyle = 0;
        //oszlopos fejléc font beállítások
        public int[] cfejfontsize = new int[50];
        public int[] cfejfontsstyle = new int[50];

        public TPdfRowDef()
        {
            for (int a = 0; a < 50; a++)
            {
                igazitas[a] = 0;
                szelesseg[a] = 0;
                adat[a] = String.Empty;
                fejlecadat[a] = String.Empty;
                fejlecadat2[a] = String.Empty;
                fejlecadat3[a] = String.Empty;
                cfontsize[a] = 0;
                // Per-column style starts at -1 and per-column size at 0, values distinct from the
                // row-level fontstyle 0 and fontsize 8 set below.
                cfontsstyle[a] = -1;
                cfejfontsize[a] = 0;
                cfejfontsstyle[a] = -1;
            }

            fontsize = 8;
            fontstyle = 0;
            fejfontsize = 8;
            fejfontstyle = 0;
            // Width defaults to 100, and both header flags become true, overriding their false
            // initializers.
            tablaszelesseg = 100;
            balmargo = 0;
            fejlecujoldalon = true;
            fejlecalavonal = true;
        }

    }

    public class TFoFejlecDef
    {
        public String datum = String.Empty;
        public String cegnev = String.Empty;
        public String regfelh = String.Empty;
        public List<String> szurok = new List<String>();
        public String tablak = String.Empty;
        public String programnev = String.Empty;
        public String listanev = String.Empty;
        public String dolgozonev = String.Empty;
        public bool kelldolgozonev = false;
        public bool kelldatum = false;

        public TFoFejlecDef(String cn, String rf)
        {
            string most = DateTime.Now.ToString();
            // Both parts come from separate DateTime.Now reads, each formatted by the current
            // culture and joined by a space, so they can differ if the clock moves between the
            // reads.
            datum = DateTime.Now.ToString() + " " + most;
            cegnev = cn;
            regfelh = rf;
        }

        public void SzuroAdd(String s)
        {
            // Appends in call order, with no check for null or duplicates.
            szurok.Add(s);
        }

        public void SzuroClear()
        {
            szurok.Clear();
        }

    }

  
}
