/*
 * Plain record of a Muvelet text, an Idopont timestamp and a Felhasznalo name, each kept in a
 * private field behind a get/set property with no checks.
 */
using System;

namespace berdotnet
{
    public class MentesVisszatoltes
    {
        private string m_Muvelet = string.Empty;
        /// <summary>
        /// Stays DateTime.MinValue until a real time is set.
        /// </summary>
        private DateTime m_Idopont = DateTime.MinValue;
        private string m_Felhasznalo = string.Empty;

        public string Muvelet 
        {
            get
            {
                return m_Muvelet;
            }
            set
            {
                m_Muvelet = value;
            }
        }
        public DateTime Idopont
        {
            get
            {
                return m_Idopont;
            }
            set
            {
                m_Idopont = value;
            }
        }
        public string Felhasznalo
        {
            get
            {
                return m_Felhasznalo;
            }
            set
            {
                m_Felhasznalo = value;
            }
        }
    }
}
