/*
 * A KellStart flag and a nested startkartyaadattipus created up front, holding Diplomas,
 * Kartyaszam and an optional DiplomaDatuma.
 */
using System;

namespace berdotnet
{
    public class startkartyaadattipus
    {
        public Int16 Diplomas = 0;
        public string Kartyaszam = string.Empty;
        public DateTime? DiplomaDatuma = null;
    }

    public class kedvezmenyegyebtipus
    {
        public bool KellStart = false;
        #pragma warning disable IDE1006
        public startkartyaadattipus StartKartyaAdat = new startkartyaadattipus();
        #pragma warning restore IDE1006
    }
}
