using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Groups one employment's absences, position periods and wage entries so they can be processed
    /// together for an employee.
    /// </summary>
    public class CsoportosTavolletAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string Adoazonosito = String.Empty;
        public string Nev = String.Empty;
        /// <summary>
        /// Collections start empty rather than null, so callers can add to them or loop over them
        /// without checking.
        /// </summary>
        public List<Tartostav> Tavolletek = new List<Tartostav>();
        public DateTime? BelepDat;
        public int Hetiora;
        public string Alkazon;
        public List<Tartosalla> Allasidok = new List<Tartosalla>();
        public List<Bertam> Bertamok = new List<Bertam>();
        public DateTime? UtolsoSzdat;
    }

    public class SzakkepzesiMunkaszerzodesAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string Adoazonosito = String.Empty;
        public string Nev = String.Empty;
        public DateTime? BelepDat;
        public string EgyebAdat = String.Empty;
    }

    /// <summary>
    /// Helper row for the time-record import. Unlike the constructor-filled holders, its lists
    /// start null and must be assigned before use.
    /// </summary>
    public class IdoadatImportSeged
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DaGuid;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string Adoazon;
        public int AlkKapcs;
        public string AlkAzon;
        public string AlkMegnev;
        public Int16 Hetiora;
        public Int16 Keretes;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
        public int? SzervKod;
        public int? Berezkod;
        public List<Idoadat> Idoadatok;
        public List<SzabadsagAdatKivalasztashoz> KivehetosSzabadsagok;
        public List<Idopotlek> PotlekokBeosztasbol; 
    }

    public class DolgAlkGuid
    {
        public int DolgAlkId;
        public string DaGuid;
        public Int16? Hetiora;
        public string DolgNev;
        public int AlkKapcs;
        public string AlkKar;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
    }

    /// <summary>
    /// Bindable row for the import selection list. Only Kijelol raises PropertyChanged, so the
    /// other members do not refresh a bound view after the first read.
    /// </summary>
    public class DolgAlkImportSeged : INotifyPropertyChanged
    {
        public string DolgNev { get; set; }
        public int DolgAlkId;
        public int AlkKapcs;
        public string AlkKar { get; set; }
        /// <summary>
        /// Public fields, not properties, so WPF data binding cannot reach these members.
        /// </summary>
        public Int16? Hetiora;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
        public bool VanIdoadat { get; set; }
        private bool m_Kijelol = false;
        public bool Kijelol
        {
            get
            {
                return m_Kijelol;
            }
            set
            {
                m_Kijelol = value;
                // The name passed must match the property name exactly, or bound check boxes will
                // not refresh.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kijelol"));
            }
        }
        public string Megjegyzes = String.Empty;
        public List<Idoadat> Idoadatok;
        public List<Idopotlek> Potlekok;
        public string InfoSzoveg { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class EgyediIdoadatImportSeged
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string Adoazon;
        public int AlkKapcs;
        public string AlkAzon;
        public Int16 Hetiora;
        public Int16 Keretes;
        public DateTime? BelepDat;
        public DateTime? KilepDat;
    }

    public class KeresetIgazolasSeged
    {
        public int Bsorsz;
        public int DolgKod;
        public int DolgAlkId;
        public int AlkKapcs;
        public DateTime BiztKezd;
        public DateTime BiztVeg;
        public string TeaorKod;
        public string TeaorNev;
        public string FeorKod;
        public string FeorNev;
        public Int16? Hetiora;
        public Int16? TeljesResz;

    }

    /// <summary>
    /// One leave type's day counts for an employment, shown in a leave summary row.
    /// </summary>
    public class SzabadsagSeged
    {
        public string SzabtipKod;
        public string SzabtipNev;
        public int Rogzitett;
        public int KapcsolodoAlkokban;
        public int Eves;
        public int Aranyos;

    }

    public class DolgAlkSzabadsag
    {
        public int DolgKod;
        public int DolgAlkId;
        public int AlkKapcs;
        public string DolgNev;
        public string AlkAzon;
        public DateTime? DolgAlkBelep;
        public DateTime? DolgAlkKilep;
        public bool Kijelol;
        /// <summary>
        /// Starts empty, so an employment with no leave types gives an empty list instead of null.
        /// </summary>
        public List<SzabadsagSeged> Szabadsagok = new List<SzabadsagSeged>();
        public Int16 FigyelembevettNapok;
        public Int16 FizetesNelkuliNapok;
    }

    /// <summary>
    /// One month's row in the KATA list. Properties are used so the row can be bound in grids or
    /// reports.
    /// </summary>
    public class KATAErtek
    {
        public int Honap { get; set; }
        public string HonapNev { get; set; }
        public decimal AdottHaviKapcsolt { get; set; }
        public decimal AdottHaviNemKapcsolt { get; set; }
        public decimal HonapVegeigOsszesen { get; set; }
        public decimal AdoAlap { get; set; }
        public decimal Ado { get; set; }
        public decimal SzamlazottNetto { get; set; }

    }
    public class KATAListaAdat
    {
        public int Vallid;
        public string KATAAdosz;
        public string KATANev;
        public string KATASzekhely;
        public List<KATAErtek> KATAErteks = new List<KATAErtek>();

    }
    public class AtalanyListaAdat
    {
        public Int16 NegyedevSorszam { get; set; }
        public Int16 NegyedevhonapSorszam { get; set; }
        public string Szamlaszam { get; set; }
        public DateTime SzamlaKiallDat { get; set; }
        public DateTime KiegyDat { get; set; }
        public DateTime FizHatarido { get; set; }
        public decimal Brutto { get; set; }
        public decimal Netto { get; set; }
        public string VevoNev { get; set; }
        public string VevoAdoszam { get; set; }
        public decimal KiegyBrutto { get; set; }
        public decimal KiegyNetto { get; set; }
    }

    /// <summary>
    /// Bindable invoice row. Selection and stored state raise change notifications so the list
    /// updates when a row is ticked or saved.
    /// </summary>
    public class OnlineSzamlaAdatok : INotifyPropertyChanged
    {
        public string Adoszam { get; set; }
        public string CegNev { get; set; }
        public string CustumerAdoszam { get; set; }
        public string CustumerCegNev { get; set; }
        public string Szamlaszam { get; set; }
        public DateTime SzamlaKiallDat { get; set; }
        public DateTime FizHatarido { get; set; }
        public decimal Brutto { get; set; }
        public decimal Netto { get; set; }
        public bool Keszpenzes { get; set; }
        public bool BankKartyas { get; set; }
        public bool EgyebFizetesiMod { get; set; }
        public bool EgyszerusitettSzamla { get; set; }
        private bool m_Kijelolt = false;
        public bool Kijelolt
        {
            get
            {
                return m_Kijelolt;
            }
            set
            {
                m_Kijelolt = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kijelolt"));
            }
        }
        private bool m_Tarolva = false;
        public bool Tarolva
        {
            get
            {
                return m_Tarolva;
            }
            set
            {
                m_Tarolva = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolva"));
            }
        }
        /// <summary>
        /// Starts as an empty address, so CimString can read its parts without a null check on
        /// first display.
        /// </summary>
        private cimtipus m_Cim = new cimtipus();
        public cimtipus Cim
        {
            get
            {
                return m_Cim;
            }
            // Setting null here makes the next CimString read throw.
            set
            {
                m_Cim = value;
                if (PropertyChanged != null)
                {
                    // CimString is derived from Cim, so its change is raised too and bound address
                    // text refreshes.
                    PropertyChanged(this, new PropertyChangedEventArgs("Cim"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CimString"));
                }
            }
        }

        public string CimString
        {
            get
            {
                // Each non-empty part is added with a leading space, so a non-empty result always
                // starts with a space. For example, Irszam "1234" and Telepules "Pécs" give " 1234
                // Pécs". Building, stairway, floor and door parts get their unit suffixes.
                string szoveg = String.IsNullOrEmpty(m_Cim.Irszam) ? "" : " " + m_Cim.Irszam;
                szoveg += String.IsNullOrEmpty(m_Cim.Telepules) ? "" : " " + m_Cim.Telepules;
                szoveg += String.IsNullOrEmpty(m_Cim.Kozterulet) ? "" : " " + m_Cim.Kozterulet;
                szoveg += String.IsNullOrEmpty(m_Cim.KozteruletJelleg) ? "" : " " + m_Cim.KozteruletJelleg;
                szoveg += String.IsNullOrEmpty(m_Cim.Hazszam) ? "" : " " + m_Cim.Hazszam;
                szoveg += String.IsNullOrEmpty(m_Cim.Epulet) ? "" : " " + m_Cim.Epulet + " ép.";
                szoveg += String.IsNullOrEmpty(m_Cim.Lepcsohaz) ? "" : " " + m_Cim.Lepcsohaz + " lp.";
                szoveg += String.IsNullOrEmpty(m_Cim.Emelet) ? "" : " " + m_Cim.Emelet + " em.";
                szoveg += String.IsNullOrEmpty(m_Cim.Ajto) ? "" : " " + m_Cim.Ajto + " ajtó";
                return szoveg;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class PdfFormFieldAdat
    {
        public int Tipus { get; set; }
        public string Nev { get; set; }
        public string Ertek { get; set; }
    }
}
