using System.Windows.Controls;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// A kifejezésfa megjelenítése WPF TreeView-ban. Külön fájlban áll, hogy a kiértékelő
    /// (KifejezesKiertekeloLib/*.cs) WPF nélkül is fordítható és futtatható legyen.
    /// </summary>
    public static class TokenFaMegjelenites
    {
        /// <summary>
        /// A csomópontba teszi a tokent (Tag, Header = ReszfaSzoveg), és gyermek csomópontokat
        /// vesz fel a token gyermekeinek (operandusok, függvényparaméterek), rekurzívan.
        /// </summary>
        public static void TreeViewFeltoltes(this Token Gyoker, TreeViewItem Csomopont)
        {
            Csomopont.Tag = Gyoker;
            Csomopont.Header = Gyoker.ReszfaSzoveg;
            foreach (Token t in Gyoker.Gyermekek)
            {
                TreeViewItem uj = new TreeViewItem();
                Csomopont.Items.Add(uj);
                t.TreeViewFeltoltes(uj);
            }
        }
    }
}
