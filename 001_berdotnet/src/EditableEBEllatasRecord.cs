/*
 * Holds the state of one benefit claim form as plain fields rather than wrapping an entity.
 * Choosing an employee through DolgKod reloads their relatives from dbclient and clears the claim
 * fields. In continuing mode it then refills those fields from the employee's stored extra data.
 * Setting AlkAzon derives JogviszonyTipus. The Kell and KH properties are read-only flags computed
 * from the benefit code, the mode and the relatives, and the setters they depend on re-announce
 * them. Code lists for the selections come from static prgvar tables, and the edit transaction
 * methods are empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableEBEllatasRecord : ModelBase, IEditableObject
    {

        /// <summary>
        /// Identity of the selected employee. KijeloltDolgNev combines these four fields.
        /// </summary>
        private int m_DolgKod;
        private int m_DolgAlkId;
        private string m_DolgNev;
        private string m_AlkAzon;

        private short m_IgenyeltEllatas;
        private int m_GyerekAzon;
        private string m_GyerekNev;
        private DateTime? m_KeresokeptelensegKezd;
        private DateTime? m_KeresokeptelensegTol;
        private DateTime? m_KeresokeptelensegIg;
        private short m_KeresoKeptelensegKod;
        private short m_BalesetTipus;
        private DateTime? m_BalesetIdopontja;
        private string m_FileNev;
        private short m_BekuldesMod;
        private short m_KerelmezoTipus;
        private short m_JogviszonyTipus;

        private berdataprovider dbclient = null;

        /// <summary>
        /// A new record starts with bank transfer on and, through m_Igenybejelentes below, in
        /// new-claim mode.
        /// </summary>
        private bool m_BankiUtalas = true;

        /// <summary>
        /// Stays null until DolgKod is set to a non-zero value. Setting 0 on a fresh record returns
        /// early and loads nothing.
        /// </summary>
        private List< EditableHozzatartozoRecord > m_Hozzatartozok = null;

        private bool m_TovabbraIsKeresoKeptelen = false;
        private bool m_Igenybejelentes = true;

        private string m_KormanyHivatal = string.Empty;
        private string m_UgyAzonosito = string.Empty;

        /// <summary>
        /// Only the provider and the zero ids are set; everything else keeps its field default.
        /// </summary>
        public EditableEBEllatasRecord( berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_DolgKod = 0;
            m_DolgAlkId = 0;

        }


        /// <summary>
        /// Igenybejelentes and Folyamatos are two faces of one flag, meant for a radio-button pair.
        /// Igenybejelentes stores the value it is given, so the false that its binding writes when
        /// the other button is checked switches to Folyamatos. The Folyamatos setter only switches
        /// to its own state.
        /// </summary>
        public bool Igenybejelentes
        {
            get { return m_Igenybejelentes; }
            set {
                if (m_Igenybejelentes == value)
                    return;
                m_Igenybejelentes = value;
                FirePropertyChanged("Igenybejelentes");
                FirePropertyChanged("Folyamatos");
                FirePropertyChanged("KellGyerekadat");
                FirePropertyChanged("KellBalesetTipus");
                FirePropertyChanged("KH1Kell");
                FirePropertyChanged("KH2Kell");
            }
        }

        public bool Folyamatos
        {
            get { return !m_Igenybejelentes; }
            set
            {
                if (!m_Igenybejelentes)
                    return;
                m_Igenybejelentes = false;
                // Raises the same six notifications as Igenybejelentes, because both properties
                // come from one field.
                FirePropertyChanged("Igenybejelentes");
                FirePropertyChanged("Folyamatos");
                FirePropertyChanged("KellGyerekadat");
                FirePropertyChanged("KellBalesetTipus");
                FirePropertyChanged("KH1Kell");
                FirePropertyChanged("KH2Kell");
            }
        }

        public short JogviszonyTipus
        {
            get { return m_JogviszonyTipus; }
            set {
                if (m_JogviszonyTipus == value)
                    return;
                m_JogviszonyTipus = value;
                FirePropertyChanged("JogviszonyTipus");

            }
        }

        public short BekuldesMod
        {
            get { return m_BekuldesMod; }
            set {
                if (m_BekuldesMod == value)
                    return;
                m_BekuldesMod = value;
                FirePropertyChanged("BekuldesMod");
            }
        }

        /// <summary>
        /// Setting a new employee does several things. It reloads the relatives and resets the
        /// claim fields. In continuing mode it also prefills them from the employee's data. Setting
        /// the same value again does nothing.
        /// </summary>
        public int DolgKod
        {
            get{ return m_DolgKod; }
            set{
                if (m_DolgKod == value)
                    return;
                m_DolgKod = value;
                FirePropertyChanged("DolgKod");
                FirePropertyChanged("KijeloltDolgNev");
                // A fresh list is built for each employee and announced, so bindings pick up the
                // new instance.
                m_Hozzatartozok = new List<EditableHozzatartozoRecord>();
                List<Hozzat> parajHozzatartozok = dbclient.GetHozzatartozoForDolg(m_DolgKod);
                foreach( Hozzat hozzat in parajHozzatartozok )
                {
                    m_Hozzatartozok.Add( new EditableHozzatartozoRecord( dbclient, hozzat ));
                }
                FirePropertyChanged("KellGyerekadat");
                FirePropertyChanged("Hozzatartozok");
                // The resets go through the setters, so each changed value is announced.
                // GyerekAzon, GyerekNev, BalesetTipus and the remaining fields keep their values.
                UgyAzonosito = string.Empty;
                KormanyHivatal = string.Empty;
                IgenyeltEllatas = 0;
                KeresoKeptelensegKod = 0;
                KeresokeptelensegKezd = null;
                KeresokeptelensegTol = null;
                KeresokeptelensegIg = null;

                // The prefill happens only in continuing mode, so the mode must be chosen before
                // the employee. Switching the mode later does not reload anything.
                if (!Igenybejelentes)
                {

                    Dolgozo dolgozo = dbclient.GetDolgozo(m_DolgKod);

                    // The claim data comes from the employee's extra-data XML. Each part with a
                    // value is applied; otherwise the reset value stays. KormanyHivatal and
                    // UgyAzonosito are copied without a check.
                    dolgegyebtipus egyebtip = dbclient.DolgEgyedAdatXmlbol ( dolgozo.dolg_egyeb);
                    if ( egyebtip.EBIgenyles.IgenyeltEllatas != null )
                    {
                        IgenyeltEllatas = Convert.ToInt16(egyebtip.EBIgenyles.IgenyeltEllatas);
                    }
                    KormanyHivatal = egyebtip.EBIgenyles.KormanyHivatal;
                    UgyAzonosito = egyebtip.EBIgenyles.UgyiratSzam;
                    if( egyebtip.EBIgenyles.KezdoDatum != null )
                    {
                        KeresokeptelensegKezd = Convert.ToDateTime(egyebtip.EBIgenyles.KezdoDatum);
                    }
                    if (egyebtip.EBIgenyles.KerkeptelenIg != null)
                    {
                        // The new period starts the day after the stored end. For example, a
                        // stored end on the 10th gives a start on the 11th.
                        KeresokeptelensegTol = Convert.ToDateTime(egyebtip.EBIgenyles.KerkeptelenIg).AddDays(1);
                    }
                    if (egyebtip.EBIgenyles.KerkeptelenKod != null)
                    {
                        KeresoKeptelensegKod = Convert.ToInt16(egyebtip.EBIgenyles.KerkeptelenKod);
                    }


                }




            }  
        }

        /// <summary>
        /// Replaced as a whole on each employee change, not updated in place.
        /// </summary>
        public List<EditableHozzatartozoRecord> Hozzatartozok
        {
            get { return m_Hozzatartozok; }
        }

        public int DolgAlkId
        {
            get{ return m_DolgAlkId; }
            set{
                if (m_DolgAlkId == value)
                    return;
                m_DolgAlkId = value;
                FirePropertyChanged("DolgAlkId");
                FirePropertyChanged("KijeloltDolgNev");
            }
        }

        public string DolgNev
        {
            get { return m_DolgNev; }
            set {
                if (m_DolgNev == value)
                    return;
                m_DolgNev = value;
                FirePropertyChanged("DolgNev");
                FirePropertyChanged("KijeloltDolgNev");
            }
        }

        public string AlkAzon
        {
            get { return m_AlkAzon; }
            set{
                if (m_AlkAzon == value)
                    return;
                m_AlkAzon = value;
                FirePropertyChanged("AlkAzon");
                FirePropertyChanged("KijeloltDolgNev");

                // Maps the employment code to JogviszonyTipus. That setter announces a change only
                // when the mapped value differs from the current one.
                switch (m_AlkAzon)
                {
                    case "A":
                    case "B":
                    case "C":
                        JogviszonyTipus = 1;
                        break;
                    case "D":
                        JogviszonyTipus = 2;
                        // For "D" the result depends on a company check for today: 4 if it holds,
                        // otherwise 2.
                        if ( dbclient.KatasCeg( System.DateTime.Today ) )
                        {
                            JogviszonyTipus = 4;
                        }
                        break;
                    case "G":
                        JogviszonyTipus = 5;
                        break;
                    case "H":
                        JogviszonyTipus = 6;
                        break;
                    case "Z":
                        JogviszonyTipus = 8;
                        break;
                    case "P":
                        // For "P" the lookup uses m_DolgAlkId, so DolgAlkId should be set before
                        // AlkAzon. A result of "1341" gives 2, and any other result gives 3.
                        string bjogviszkod = dbclient.JogviszMinBjogviszKod(m_DolgAlkId, System.DateTime.Today);

                        if ( bjogviszkod == "1341")  // AMIKOR MUNKAKÖRÖK 1341-ből 1331-be változnak tejes beteg ebedeztet folyamatosba kerül be. 2024.01.04.
                        {
                            JogviszonyTipus = 2;
                        }
                        else
                        {
                            JogviszonyTipus = 3;
                        }
                        break;
                    case "V":
                        JogviszonyTipus = 3;
                        break;
                    // Any code not listed, null included, maps to 1.
                    default:
                        JogviszonyTipus = 1;
                        break;
                }

            }
        }

        /// <summary>
        /// Empty until both ids are non-zero. For example, DolgNev "X" with AlkAzon "A" gives "X
        /// A".
        /// </summary>
        public string KijeloltDolgNev
        {
            get {
                if ( DolgKod != 0 && DolgAlkId != 0 )
                {
                    return DolgNev + " " + AlkAzon;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Announces every flag computed from the benefit code.
        /// </summary>
        public short IgenyeltEllatas
        {
            get{ return m_IgenyeltEllatas; }
            set{
                if (m_IgenyeltEllatas == value)
                    return;
                m_IgenyeltEllatas = value;
                FirePropertyChanged("IgenyeltEllatas");
                FirePropertyChanged("KellGyerekadat");
                FirePropertyChanged("KellKeresokeptelensegKod");
                FirePropertyChanged("KellBalesetTipus");
                FirePropertyChanged("KH1Kell");
                FirePropertyChanged("KH2Kell");
            }
        }

        /// <summary>
        /// KH1Kell and KH2Kell split the continuing-mode benefit codes into two groups, 1 to 3 and
        /// 4 to 5. Both are false in new-claim mode and for any other code.
        /// </summary>
        public bool KH1Kell
        {
            get { return ( m_IgenyeltEllatas == 1 || m_IgenyeltEllatas == 2 || m_IgenyeltEllatas == 3 ) && !m_Igenybejelentes; }
        }

        public bool KH2Kell
        {
            get { return ( m_IgenyeltEllatas == 4 || m_IgenyeltEllatas == 5 ) && !m_Igenybejelentes; }
        }
        public int GyerekAzon
        {
            get{ return m_GyerekAzon; }
            set{
                if (m_GyerekAzon == value)
                    return;
                m_GyerekAzon = value;
                FirePropertyChanged("GyerekAzon");
            }
        }

        public string GyerekNev
        {
            get{ return m_GyerekNev; }
            set{
                if (m_GyerekNev == value)
                    return;
                m_GyerekNev = value;
                FirePropertyChanged("GyerekNev");
            }
        }

        public DateTime? KeresokeptelensegKezd
        {
            get{ return m_KeresokeptelensegKezd; }
            set{
                if (m_KeresokeptelensegKezd == value)
                    return;
                m_KeresokeptelensegKezd = value;
                FirePropertyChanged("KeresokeptelensegKezd");
            }
        }

        public DateTime? BalesetIdopontja
        {
            get { return m_BalesetIdopontja; }
            set
            {
                if (m_BalesetIdopontja == value)
                    return;
                m_BalesetIdopontja = value;
                FirePropertyChanged("BalesetIdopontja");
            }

        }

        public DateTime? KeresokeptelensegTol
        {
            get{ return m_KeresokeptelensegTol; }
            set{
                if (m_KeresokeptelensegTol == value)
                    return;
                m_KeresokeptelensegTol = value;
                FirePropertyChanged("KeresokeptelensegTol");
            }
        }

        public DateTime? KeresokeptelensegIg
        {
            get { return m_KeresokeptelensegIg; }
            set{
                if (m_KeresokeptelensegIg == value)
                    return;
                m_KeresokeptelensegIg = value;
                FirePropertyChanged("KeresokeptelensegIg");
            }

        }

        public short KeresoKeptelensegKod
        {
            get{ return m_KeresoKeptelensegKod; }
            set{
                if (m_KeresoKeptelensegKod == value)
                    return;
                m_KeresoKeptelensegKod = value;
                FirePropertyChanged("KeresoKeptelensegKod");
            }
        }

        public short BalesetTipus
        {
            get{ return m_BalesetTipus; }
            set{
                if (m_BalesetTipus == value)
                    return;
                m_BalesetTipus = value;
                FirePropertyChanged("BalesetTipus");
            }
        }


        public bool BankiUtalas
        {
            get { return m_BankiUtalas; }
            set {
                if (m_BankiUtalas == value)
                    return;
                m_BankiUtalas = value;
                FirePropertyChanged("BankiUtalas");
            }
        }


        public bool TovabbraIsKeresoKeptelen
        {
            get { return m_TovabbraIsKeresoKeptelen; }
            set
            {
                if (m_TovabbraIsKeresoKeptelen == value)
                    return;
                m_TovabbraIsKeresoKeptelen = value;
                FirePropertyChanged("TovabbraIsKeresoKeptelen");
            }
        }

        public string FileNev
        {
            get { return m_FileNev; }
            set{
                if (m_FileNev == value)
                    return;
                m_FileNev = value;
                FirePropertyChanged("FileNev");
            }
        }

        public short KerelmezoTipus
        {
            get { return m_KerelmezoTipus; }
            set {
                    if (m_KerelmezoTipus == value)
                        return;
                    m_KerelmezoTipus = value;
                    FirePropertyChanged("KerelmezoTipus");
            }
        }

        public string KormanyHivatal
        {
            get { return m_KormanyHivatal; }
            set
            {
                if (m_KormanyHivatal == value)
                    return;
                m_KormanyHivatal = value;
                FirePropertyChanged("KormanyHivatal");
            }
        }


        public string UgyAzonosito
        {
            get { return m_UgyAzonosito; }
            set {
                if (m_UgyAzonosito == value)
                    return;
                m_UgyAzonosito = value;
                FirePropertyChanged("UgyAzonosito");
            }
        }



        /// <summary>
        /// These static lists read through to the shared prgvar tables, so every record sees the
        /// same instances.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> KerelmezoTipusok
        {
            get { return prgvar.EB_KerelmezoTipusok; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> JogviszonyTipusok
        {
            get
            {
                return prgvar.EB_JogviszonyTipusok;
            }
        }



        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> IgenyeltEllatasok
        {
            get{ return prgvar.EB_Igenyelt_Ellatasok; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> IgenyeltEllatasokFolyamatos
        {
            get { return prgvar.EB_Igenyelt_Ellatasok_Folyamatos; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> KeresokeptelensegKodok
        {
            get { return prgvar.EB_Keresokeptelenseg_Kodok; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> BalesetTipusok
        {
            get { return prgvar.EB_BalesetTipusok; }
        }


        public static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> EB_KormanyHivatalok1
        {
            get { return prgvar.EB_KormanyHivatalok1; }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> EB_KormanyHivatalok2
        {
            get { return prgvar.EB_KormanyHivatalok2; }
        }


        /// <summary>
        /// Child data is needed only in a new claim for benefit 2 or 12, and only when the employee
        /// has relatives to choose from. Before an employee is set it is false, because the
        /// list is still null.
        /// </summary>
        public bool KellGyerekadat
        {
            get { return ( m_IgenyeltEllatas == 2 || m_IgenyeltEllatas == 12 ) && m_Hozzatartozok != null && m_Hozzatartozok.Count > 0 && m_Igenybejelentes; }
        }
        /// <summary>
        /// Unlike the other flags, this one does not depend on the mode, so the mode setters do not
        /// raise it.
        /// </summary>
        public bool KellKeresokeptelensegKod
        {
            get { return m_IgenyeltEllatas == 1  || m_IgenyeltEllatas == 2 || m_IgenyeltEllatas == 11 || m_IgenyeltEllatas == 12; }
        }

        /// <summary>
        /// The accident type is needed only for benefit 3 in new-claim mode.
        /// </summary>
        public bool KellBalesetTipus
        {
            get { return m_IgenyeltEllatas == 3 && m_Igenybejelentes ; }
        }


        /// <summary>
        /// The edit transaction methods are empty. Setters change the fields directly, so
        /// CancelEdit restores nothing.
        /// </summary>
        public override void BeginEdit()
        {

        }

        public override void CancelEdit()
        {

        }

        public override void EndEdit()
        {

        }
    }
}
