using System;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// One employment's row for the normative calculation. The daily values are listed in
    /// NapiAdatok, which starts null.
    /// </summary>
    public class NormativaListaAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public int? SzervKod;
        public string SzervNev;
        public string DolgAdoszam;
        public DateTime? DolgAlkBelep;
        public DateTime? DolgAlkKilep;
        public string AlkAzon;
        public string AlkMegnev;
        public string AlkminKod;
        public string AlkminNev;
        public DateTime? Szuldat;
        public decimal Hetiora;
        public double? ElteresBetegszabadsagMiatt;

        public List<NormativaNapiAdat> NapiAdatok;
    }

    /// <summary>
    /// One calendar day's values. The nullable fields stay null when a day has no data.
    /// </summary>
    public class NormativaNapiAdat
    {
        public DateTime Datum;
        public Int16? TenyFajta;
        public double? TenyOra;
        public double? AranyositasMerteke;
        public double? NapiNormativa;
        public double? AranyositottNapiNormativa;
    }
}
