/*
 * Plain column record: name and type strings with two integer values, swift and rowswift.
 */
using System.Windows.Forms;

namespace berdotnet
{
    public class excelxmlcol
    {
        public string name;
        public string type;
        public int swift;
        public int rowswift;
    }

}
