/*
 * Two plain data classes; dolgegyebtipus nests ostermelotipus, szepkartyatipus and ebigenylestipus
 * objects created at construction, so those members are never null on a new instance.
 */
using System;

namespace berdotnet
{
    /// <summary>
    /// Every field starts null or empty, so an unset IgenyeltEllatas or KerkeptelenKod can be told
    /// apart from a zero code.
    /// </summary>
    public class ebigenylestipus
    {
        public Int16? IgenyeltEllatas = null;
        public string KormanyHivatal = string.Empty;
        public string UgyiratSzam = string.Empty;
        public DateTime? KezdoDatum = null;
        public DateTime? KerkeptelenTol = null;
        public DateTime? KerkeptelenIg = null;
        public Int16? KerkeptelenKod = null;
    }

    /// <summary>
    /// Int16 and Int16? fields start at 0, strings start empty, and Ostermelo starts false.
    /// </summary>
    public class dolgegyebtipus
    {
#pragma warning disable IDE1006
        public bool Ostermelo = false;
        public ostermelotipus OstermeloAdat = new ostermelotipus();
        public string TermAdoszam = string.Empty;
        public Int16 ListakMailben = 0;
        public string MailKod = string.Empty;
        public szepkartyatipus SzepkartyaAdat = new szepkartyatipus();
        public string UtalasKozlemeny = string.Empty;
        public Int16 KulfoldiIlletosegu = 0;
        public string KulfoldiAllam = string.Empty;
        public Int16? KoltsOnallo = 0;
        public Int16? KoltsNemOnallo = 0;
        public Int16? KoltsKulfoldi = 0;
        public ebigenylestipus EBIgenyles = new ebigenylestipus();
#pragma warning restore IDE1006
    }
}
