/*
 * Five identifier strings that start empty and three Int16 switches, JarulekFizetes and the two
 * Bevallas flags, that start at 0, so a new instance holds no null.
 */
using System;

namespace berdotnet
{
    public class ostermelotipus
    {
        public string OstermeloIgazolvanySzam   = string.Empty;
        public string CsaladiGazdNyilvSzam      = string.Empty;
        public string RegisztraciosSzam         = string.Empty;
        public Int16 JarulekFizetes             = 0;
        public string FELIRAzonosito            = string.Empty;
        public string NEBIHAzonosito            = string.Empty;
        public Int16 BevallasOstermelokent      = 0;
        public Int16 BevallasOstermelokent8MillioAlatt  = 0;
    }
}
