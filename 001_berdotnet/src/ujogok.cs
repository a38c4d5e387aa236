/*
 * Holds a fixed table of named numeric codes in six groups, and answers whether a list of UserJog
 * entries has a given code with its van flag set. The two JogaVan overloads apply the same rule,
 * one to a passed UserParams and one to the shared prgvar.Userjogok list. JogaVanV applies the
 * same rule and returns a WPF Visibility, so a result can be bound straight to a control's
 * Visibility. The lookups take the code as a short and never read the Jogok table.
 */
using System.Collections.Generic;
using System.Windows;


namespace berdotnet
{
    public class ujogok
    {
        /// <summary>
        /// Each row has four strings: a display name, a numeric code written as text, a group
        /// number from "0" to "5", and a fourth column that is "x" in every row. Rows are laid out
        /// in blocks by group, and within a block they are not in code order, so code from the
        /// table must not assume sorted codes. New rows must keep four columns, because a
        /// rectangular string[,] array rejects rows of another length at compile time.
        /// </summary>
        public static string[,] Jogok = new string[,]
        {
            { "Időszakok","600","0","x" },
            { "Munkaállomás paraméterek","601","0","x" },
            { "Általános paraméterek","602","0","x" },
            { "Munkaidőkeret időszakok","604","0","x" },
            { "Törvényes munkaidő naptár","605","0","x" },
            { "Számfejtés paraméterezése","606","0","x" },
            { "Jogcím láthatóság beállítása","607","0","x" },
            { "Utalandó adók paraméterezése","608","0","x" },
            { "Címletek paraméterezése","609","0","x" },
            { "Email küldés beállításai","610","0","x" },
            { "Email küldés sablonok","613","0","x" },
            { "Egyéni bérek és keresetek paraméterezése","694","0","x" },
            { "NAV online számla paraméterezése","696","0","x" },

            { "Cégadatok","611","1","x" },
            { "Munkaszámok","612","1","x" },
            { "Alkalmazás mód","614","1","x" },
            { "Szervezeti egység, telephely","615","1","x" },
            { "Jogcímek, számfejtés paraméterezés","616","1","x" },
            { "Hozott adat jogcímek","617","1","x" },
            { "Jogcím csoportok","638","1","x" },
            { "Jogcím megjelenés típus","639","1","x" },
            { "Szerződés típus","618","1","x" },
            { "Alkalmazás minősége","619","1","x" },
            { "Biztosítási jogviszony","620","1","x" },
            { "TEÁOR","621","1","x" },
            { "FEOR","622","1","x" },
            { "Nyugdíjpénztár","623","1","x" },
            { "Kiesőidő kódok","624","1","x" },
            { "Lista típus","625","1","x" },
            { "Szakmakódok","626","1","x" },
            { "Korkedvezményre jogosító munkakörök","627","1","x" },
            { "Közterület jellege","628","1","x" },
            { "Titulus","629","1","x" },
            { "Állampolgárság","630","1","x" },
            { "Iskolai végzettség","631","1","x" },
            { "Kilépés mód","632","1","x" },
            { "Bérezés mód","633","1","x" },
            { "Szabadság típus","634","1","x" },
            { "Önkéntes pénztár","684","1","x" },
            { "Jogcímek nevének módosítása","682","1","x" },
            { "Fizetett távollét típus","681","1","x" },

            { "Nyelvek","635","1","x" },
            { "Szakképzettség","636","1","x" },
            { "Utalás csoport","637","1","x" },
            { "Letiltás típus","680","1","x" },
            {"Munkaköri besorolás","683","1","x"},

            { "Munkaügyi adatok","640","2","x" },
            { "Időadatok","641","2","x" },
            { "Számfejtés","642","2","x" },
            { "Besorolási bér","643","2","x" },

            { "Csoportos számfejtés átszámolás","651","3","x"},
            { "Csoportos utalás","653","3","x"},
            { "Paraméter állományok előállítása","654","3","x"},
            { "Paraméterek frissítése","655","3","x"},
            { "Dolgozók áttöltése más cégből","656","3","x"},
            { "Adatok importálása XML-ből számfejtés előkészítésbe","657","3","x"},
            { "EFO adatok importálása","658","3","x"},
            { "Feladatok ütemezése","659","3","x"},

            { "Lista paraméterezés","660","4","x"},
            { "Listázás paraméterett listákkal","661","4","x"},
            { "Felhasználó által definiált listák","664","4","x"},
            { "Fizetési bizonylat","662","4","x"},
            { "Címletezés","663","4","x"},
            { "Szabadság nyilvántartás","665","4","x"},
            { "Kiesőidő nyilvántartás","666","4","x"},
            { "Egyszerűsített foglalkoztatás","669","4","x"},
            { "Kedvezményes alkalmazás","670","4","x"},
            { "Önkéntes pénztár felosztási lista","673","4","x"},
            { "Átlagos állományi létszám","672","4","x"},
            { "Távolléti díj ellenőrző lista","674","4","x"},
            { "Nyilvántartott személyes adatok","679","4","x"},
            { "Biztosítási Idő és Kereset/Jövedelem Igazolás","671","4","x"},
            { "Munkaidő beosztás lista","675","4","x"},
            { "Munkaidő elszámolás lista","676","4","x"},
            { "Jelenléti egyeztető lista","677","4","x"},
            { "Letiltás karton","678","4","x"},
            { "Munkahelyteremtő bérköltség támogatás kimutatás","667","4","x"},
            { "Munkaszámos lista","685","4","x"},
            { "Tanulószerződéses / Szakképzési munkaszerződéses normatíva ellenőrző","686","4","x"},
           
            {"ANYK Nyomtatványok paraméterezése", "690","5","x"},
            {"ANYK Nyomtatványok Bevallás gyakorisága", "691","5","x"},
            {"ANYK Nyomtatványok feladása", "692","5","x"},

            {"Könyvelés feladás paraméterezése", "697","5","x"},
            {"Feladás a könyvelés fele", "698","5","x"},

            {"Egyéni bérek és keresetek", "699","5","x"},

            {"Kisadozó vállalkozások", "695","5","x"},
            {"Átalányadozó egyéni vállalkozó", "696","5","x"},
            {"EB Ellátás igénylés ", "693","5","x"},
        };

        /// <summary>
        /// Row count of Jogok, not its column count, because GetLength(0) is the first dimension.
        /// It is an instance field read from the static table, so every instance gets the same
        /// value.
        /// </summary>
        public int MaxJog = Jogok.GetLength(0);

        /// <summary>
        /// Checks every entry of p.userjogok and returns true when any entry has jogkod equal to
        /// jkod and van set. The loop never stops early and b is only ever set to true, so a later
        /// matching entry with van false cannot undo an earlier true one. For example, entries
        /// {640, false} and {640, true} give true for 640. An empty list or no matching code gives
        /// false.
        /// </summary>
        public static bool JogaVan(UserParams p, short jkod)
        {
            bool b = false;
            foreach (UserJog j in p.userjogok)
            {
                // The two nested ifs act as one combined condition; a matching code with van false
                // changes nothing.
                if (j.jogkod == jkod)
                    if (j.van) b = true;   
            }
            return b;
        }
        /// <summary>
        /// Same rule as the overload above, but it reads the shared prgvar.Userjogok list, so the
        /// result follows whatever that list holds at call time.
        /// </summary>
        public static bool JogaVan(short jkod)
        {
            bool b = false;
            foreach (UserJog j in prgvar.Userjogok)
            {
                if (j.jogkod == jkod)
                    if (j.van) b = true;
            }
            return b;
        }

        /// <summary>
        /// Returns Visible only when some entry in p matches jkod with van set, and Collapsed
        /// otherwise, including for an empty list. Collapsed is used instead of Hidden, so a
        /// control bound to this takes up no layout space when the check fails.
        /// </summary>
        public static Visibility JogaVanV(List<UserJog> p, short jkod)
        {
            Visibility v = Visibility.Collapsed;
            foreach (UserJog j in p)
            {
                if (j.jogkod == jkod)
                    if (j.van) v = Visibility.Visible;
            }
            return v;
        }
    }
}
