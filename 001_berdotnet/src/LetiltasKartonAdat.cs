/*
 * Collects one employee's DolgLetilt record, its Letiltnev, its LetiltasFelbontasAdat rows and its
 * DolgLetiltSzunet entries; the lists stay null until assigned.
 */
using System.Collections.Generic;

namespace berdotnet
{
    public class LetiltasKartonAdat
    {
        public int DolgKod;
        public int LetiltAzon;
        public string DolgNev;
        public string DolgAdoszam;
        public DolgLetilt DolgLetiltAdat;
        public string Letiltnev;
        public List<LetiltasFelbontasAdat> FelbontSorok;
        public List<DolgLetiltSzunet> Szuneteltetes; 

    }
}
