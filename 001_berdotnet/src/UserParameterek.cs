/*
 * Plain settings records that nest into each other: AltalanosParameter holds yearly
 * FizbizJogcimParam entries, CegAltParameter holds NemKellSzakkepzesiAdat periods, and
 * IdoszakParameter holds JogcimNevValt entries. Only CegAltParameter and NemKellSzakkepzesiAdat
 * raise PropertyChanged, and only from setters that are written out in full.
 */
using System;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Holds CegGuid, AccNev, an IdoKezel code and a Jelszo string; with no defaults, the strings
    /// start null.
    /// </summary>
    public class MunkarendParameter
    {
        public string CegGuid { get; set; }
        public string AccNev { get; set; }
        public Int16 IdoKezel { get; set; }
        public string Jelszo { get; set; }
    }

    /// <summary>
    /// FbJogcimParam starts null and must be assigned before items are added.
    /// </summary>
    public class AltalanosParameter
    {
        public Int16 SzamfejtIsm { get; set; }
        public List<FizbizJogcimParam> FbJogcimParam { get; set; }
    }

    /// <summary>
    /// Mail-server settings with host, port, a BiztonsagosKapcsolat flag, login, sender and reply
    /// addresses and several Int16 switches; Port starts at 0 and the strings at null.
    /// </summary>
    public class SmptBeallitas
    {
        public string Kiszolgalo { get; set; }
        public int Port { get; set; }
        public Int16 BiztonsagosKapcsolat { get; set; }
        public string Felhasznalo { get; set; }
        public string Jelszo { get; set; }
        public string KuldoNeve { get; set; }
        public string KuldoEmail { get; set; }
        public string ValaszEmail { get; set; }
        public Int16 ErtesitesKezbesitesrol { get; set; }
        public Int16 CsatoltFajlKodolt { get; set; }
        public Int16 KuldesMod { get; set; }
        public Int16 Egyedi { get; set; }
    }

    /// <summary>
    /// One Ev value with three string columns; each list starts null.
    /// </summary>
    public class FizbizJogcimParam
    {
        public int Ev { get; set; }
        public List<string> Oszlop1 { get; set; }
        public List<string> Oszlop2 { get; set; }
        public List<string> Oszlop3 { get; set; }
    }

    /// <summary>
    /// Most members are auto-properties with no change notification, so changing them at runtime
    /// does not refresh bound views.
    /// </summary>
    public class CegAltParameter : System.ComponentModel.INotifyPropertyChanged
    {
        // NAPLÓINFO_NAV paraméterek
        public Int16 MunkaszamAtvesz    { get; set; }
        public Int16 CsoportosUtalasXML  { get; set; }
        public string CsoportosUtalasXMLAlkmod  { get; set; }
        public Int16 RogzitEUOrat       { get; set; }
        public Int16 VanDevizasDolgozo  { get; set; }
        public Int16 Cafeteria          { get; set; }
        public Int16 EtkezesiIdoMunkaido  { get; set; }
        public decimal BetegSzazalek     { get; set; }
        public decimal ApaSzazalek       { get; set; }
        public Int16 CsoportosUtalasFajlba  { get; set; }
        public Int16 PotlekSorokSzama   { get; set; }
        public List<string> PotlekJogcimek { get; set; }
        /// <summary>
        /// The ObservableCollection reports its own additions and removals, but replacing the whole
        /// collection raises nothing.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> Egyebsorok { get; set; }
        public Int16 AutomatikusKuldes { get; set; }
        public List<int> CimzettIdk { get; set; }
        public int SablonId { get; set; }
        public string IdoadatKonyvtar { get; set; }
        public Int16 TervTenyUgyanaz { get; set; }
        public Int16 KoronaAgazat        { get; set; } 
        public decimal AllasSzazalek     { get; set; } 
        public Int16 Allasido            { get; set; }
        public string AgazatTipus        { get; set; }
        public Int16 KoronaAgazat2       { get; set; }
        public Int16 AgazatTipus2        { get; set; }
        public Int16 SzochoLevon { get; set; }
        public Int16 SzakkepzesiJogosult { get; set; }
        #pragma warning disable IDE1006
        public Int16 EFOAlkNyitva { get; set; }
        public Int16 EFOKulonSzamfejt { get; set; }
        #pragma warning restore IDE1006
        public string NavUserNev { get; set; }
        public string NavJelszo { get; set; }
        public string NavKulcs { get; set; }
        public string NavCsKulcs { get; set; }
        private List<NemKellSzakkepzesiAdat> m_NemkellSzakkepzesi;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even of the same list, but edits inside the
        /// list are not reported.
        /// </summary>
        public List<NemKellSzakkepzesiAdat> NemkellSzakkepzesi
        {
            get
            {
                return m_NemkellSzakkepzesi;
            }
            set
            {
                m_NemkellSzakkepzesi = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("NemkellSzakkepzesi"));
            }
        }

        public Int16 SegedSorokLatszanak { get; set; }
        #pragma warning disable IDE1006
        public Int16 SZJA25G { get; set; }
        public Int16 UzemanyagtoltoKedvezmeny { get; set; }
        public Int16 AtalanyBevetelekEgyosszegben { get; set; }
        #pragma warning restore IDE1006

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Raised only by the NemkellSzakkepzesi setter.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// One span given by optional NemSzakkepz_Tol and NemSzakkepz_Ig dates; both setters raise
    /// PropertyChanged on every assignment, so edits show up in bound views.
    /// </summary>
    public class NemKellSzakkepzesiAdat : System.ComponentModel.INotifyPropertyChanged
    {
        private DateTime? m_NemSzakkepz_Tol;

        public DateTime? NemSzakkepz_Tol
        {
            get
            {
                return m_NemSzakkepz_Tol;
            }
            set
            {
                m_NemSzakkepz_Tol = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("NemSzakkepz_Tol"));
            }
        }

        private DateTime? m_NemSzakkepz_Ig;

        public DateTime? NemSzakkepz_Ig
        {
            get
            {
                return m_NemSzakkepz_Ig;
            }
            set
            {
                m_NemSzakkepz_Ig = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("NemSzakkepz_Ig"));
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// Four nullable version dates plus the list of JogcimNevValt entries, which starts null.
    /// </summary>
    public class IdoszakParameter
    {
        public DateTime? AlapParVerzio { get; set; }
        public DateTime? BerParVerzio { get; set; }
        public DateTime? ANYKParVerzio { get; set; }
        public DateTime? ListaParVerzio { get; set; }
        public List<JogcimNevValt> ValtozottJogcimek { get; set; }
    }

    /// <summary>
    /// One JogcimKod with two name texts side by side, JogmegnevInfo and JogmegnevFelh.
    /// </summary>
    public class JogcimNevValt
    {
        public string JogcimKod { get; set; }
        public string JogmegnevInfo { get; set; }
        public string JogmegnevFelh { get; set; }
    }
}
