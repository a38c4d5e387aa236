/*
 * Exposes a FeladParam record as properties that raise change notifications. BeginEdit snapshots
 * the record's stored fields, CancelEdit copies them back and EndEdit keeps the current values.
 * Validation goes through the IDataErrorInfo indexer and reports errors only while InEditMode is
 * set: BeginEdit turns that flag on, and CancelEdit and EndEdit turn it off. Ertek and
 * MunkaszamosBontas are held beside the record rather than in it, so the snapshot never covers
 * them. When BontasNemEgyezik is set, HibaSzoveg compares Ertek with the sum of the breakdown
 * items' Ertek values. The formula check runs on the KifejezesKiertekelo passed to the
 * constructor.
 */
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableFeladParamRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the live object that every record-backed property reads and writes. m_Cache
        /// holds a copy of its fields from BeginEdit until CancelEdit or EndEdit, and is null at
        /// all other times.
        /// </summary>
        private FeladParam m_Record = null;
        private FeladParam m_Cache = null;

        private bool m_UjFeladParam = false;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Gates IsValid: while false, every property passes validation whatever its value.
        /// </summary>
        private bool m_InEditMode = false;

        private KifejezesKiertekelo m_KifKiert = null;

        private List<EditableMfelbRecord> m_MunkaszamosBontas = new List<EditableMfelbRecord>();

        /// <summary>
        /// Not stored in m_Record, so BeginEdit does not snapshot it and CancelEdit does not
        /// restore it.
        /// </summary>
        private decimal m_Ertek = 0;
        private bool m_BontasNemEgyezik = false;

        /// <summary>
        /// For a new record, the four string fields start as empty strings instead of null. The
        /// numeric fields keep their type defaults.
        /// </summary>
        public EditableFeladParamRecord(berdataprovider DBClient, KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = new FeladParam();
            m_Record.fp_K = string.Empty;
            m_Record.fp_T = string.Empty;
            m_Record.fp_megnev = string.Empty;
            m_Record.fp_keplet = string.Empty;

            m_BontasNemEgyezik = false;

            m_KifKiert = kifkiert;
        }

        /// <summary>
        /// Wraps the given instance without copying it, so edits made through the properties change
        /// the caller's FeladParam directly.
        /// </summary>
        public EditableFeladParamRecord(berdataprovider DBClient, FeladParam fparam, KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = fparam;

            m_BontasNemEgyezik = false;

            m_KifKiert = kifkiert;
        }

        public FeladParam Record { get { return m_Record; } }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }

            // Unlike the other setters, this one raises the change even when the value is the
            // same.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public KifejezesKiertekelo  KifKiert { get { return m_KifKiert; } }

        public bool UjFeladParam
        {
            get { return m_UjFeladParam; }
            set
            {
                if (m_UjFeladParam == value) return;

                m_UjFeladParam = value;
                FirePropertyChanged("UjFeladParam");
            }
        }

        public bool BontasNemEgyezik
        {
            get { return m_BontasNemEgyezik; }
            set
            {
                if (m_BontasNemEgyezik == value) return;

                m_BontasNemEgyezik = value;
                FirePropertyChanged("BontasNemEgyezik");
            }
        }

        /// <summary>
        /// Returns a one-character marker while the mismatch flag is set. The flag is only ever set
        /// from outside; nothing in this class computes it.
        /// </summary>
        public string Hibas
        {
            get
            {
                if (m_BontasNemEgyezik)
                    return "!";
                else
                    return string.Empty;
            }
        }

        public string HibaSzoveg
        {
            get
            {
                if (m_BontasNemEgyezik)
                {
                    // The difference is worked out at read time from the current values. For
                    // example, Ertek 100000 with items of 60000 and 30000 gives 10000, shown with
                    // group separators by the "#,##0" format. If the breakdown sums to more than
                    // Ertek, the result is negative.
                    decimal kulonbseg = m_Ertek - m_MunkaszamosBontas.Select(m => m.Ertek).Sum();
                    return "A munkaszámos felbontás összege nem egyezik a teljes összeggel." + Environment.NewLine +
                           "Az eltérés: " + kulonbseg.ToString("#,##0") + Environment.NewLine +
                           "Valószínűleg nem adta meg minden számfejtésnél a munkszámos felbontást!";
                }
                else
                    return string.Empty;
            }
        }

        public short Ev
        {
            get { return m_Record.ev; }

            set
            {
                if (m_Record.ev == value) return;

                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public int FeladParamTipusKod
        {
            get { return m_Record.fpt_tip; }

            set
            {
                if (m_Record.fpt_tip == value) return;

                m_Record.fpt_tip = value;
                FirePropertyChanged("FeladParamTipusKod");
            }
        }

        public int FeladParamKod
        {
            get { return m_Record.fp_kod; }

            set
            {
                if (m_Record.fp_kod == value) return;

                m_Record.fp_kod = value;
                FirePropertyChanged("FeladParamKod");
            }
        }

        public string Megnevezes
        {
            get { return m_Record.fp_megnev; }

            set
            {
                if (m_Record.fp_megnev == value) return;

                m_Record.fp_megnev = value;
                FirePropertyChanged("Megnevezes");
            }
        }

        public string Tartozik
        {
            get { return m_Record.fp_T; }

            set
            {
                if (m_Record.fp_T == value) return;

                m_Record.fp_T = value;
                FirePropertyChanged("Tartozik");
            }
        }
        public string Kovetel
        {
            get { return m_Record.fp_K; }

            set
            {
                if (m_Record.fp_K == value) return;

                m_Record.fp_K = value;
                FirePropertyChanged("Kovetel");
            }
        }

        public decimal Sorrend
        {
            get { return m_Record.fp_sorrend; }

            set
            {
                if (m_Record.fp_sorrend == value) return;

                m_Record.fp_sorrend = value;
                FirePropertyChanged("Sorrend");
            }
        }

        public string Keplet
        {
            get { return m_Record.fp_keplet; }

            set
            {
                if (m_Record.fp_keplet == value) return;

                m_Record.fp_keplet = value;
                FirePropertyChanged("Keplet");
            }
        }

        public decimal Ertek
        {
            get { return m_Ertek; }

            set
            {
                if (m_Ertek == value) return;

                m_Ertek = value;
                FirePropertyChanged("Ertek");
            }
        }

        /// <summary>
        /// Only replacing the list raises a change. Adding or removing items in the existing list
        /// raises nothing here.
        /// </summary>
        public List<EditableMfelbRecord> MunkaszamosBontas
        {
            get
            {
                return m_MunkaszamosBontas;
            }

            set
            {
                if (m_MunkaszamosBontas == value) return;
                m_MunkaszamosBontas = value;
                FirePropertyChanged("MunkaszamosBontas");
            }
        }

        /// <summary>
        /// Copies the eight stored fields into a new, separate FeladParam, so later edits to
        /// m_Record leave the snapshot unchanged. Setting InEditMode then switches validation on.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new FeladParam()
            {
                ev = m_Record.ev,
                fpt_tip = m_Record.fpt_tip,
                fp_kod = m_Record.fp_kod,
                fp_K = m_Record.fp_K,
                fp_T = m_Record.fp_T,
                fp_keplet = m_Record.fp_keplet,
                fp_megnev = m_Record.fp_megnev,
                fp_sorrend = m_Record.fp_sorrend
            };

            InEditMode = true;
        }

        /// <summary>
        /// The snapshot values are copied back into the same record instance, so anything else
        /// holding that FeladParam sees the restored values. Without a prior BeginEdit there is
        /// no snapshot and the record is left as it is.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache != null)
            {
                m_Record.ev = m_Cache.ev;
                m_Record.fpt_tip = m_Cache.fpt_tip;
                m_Record.fp_kod = m_Cache.fp_kod;
                m_Record.fp_K = m_Cache.fp_K;
                m_Record.fp_T = m_Cache.fp_T;
                m_Record.fp_keplet = m_Cache.fp_keplet;
                m_Record.fp_megnev = m_Cache.fp_megnev;
                m_Record.fp_sorrend = m_Cache.fp_sorrend;
            }
            m_Cache = null;
            InEditMode = false;

            // Every bound field is raised because the values behind the properties were restored.
            FirePropertyChanged("Ev");
            FirePropertyChanged("FeladParamTipusKod");
            FirePropertyChanged("FeladParamKod");
            FirePropertyChanged("Megnevezes");
            FirePropertyChanged("Tartozik");
            FirePropertyChanged("Kovetel");
            FirePropertyChanged("Sorrend");
            FirePropertyChanged("Keplet");
        }

        /// <summary>
        /// Keeps the edited values, discards the snapshot and switches validation off.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }

        /// <summary>
        /// Returns null when the named property is valid, and a message otherwise. Names other than
        /// Megnevezes and Keplet always give null.
        /// </summary>
        public string this[string propertyName] { get { return IsValid(propertyName); } }

        /// <summary>
        /// Outside edit mode this returns true whatever the values, because the private check gives
        /// null for every property there.
        /// </summary>
        public bool IsValid() { return string.IsNullOrEmpty(IsValid("Keplet")) && string.IsNullOrEmpty(IsValid("Megnevezes")); }

        private string IsValid(string propertyName)
        {
            string validationText = null;
            if(m_InEditMode)
            { 
                switch (propertyName)
                {
                    case "Megnevezes":
                        if(string.IsNullOrWhiteSpace(Megnevezes))
                        {
                            validationText = "A megnevezés kitöltése kötelező!";
                        }
                        break;
                    case "Keplet":
                        if(!string.IsNullOrWhiteSpace(Keplet))
                        {
                            // The evaluator is shared with the KifKiert property. After this check
                            // it holds this record's formula in Kifejezes, and its Hibauzenet
                            // supplies the text appended to the error.
                            m_KifKiert.Kifejezes = Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                validationText = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        else
                        {
                            // An empty or whitespace-only formula fails without reaching the
                            // evaluator.
                            validationText = "A képlet kitöltése kötelező";
                        }
                        break;
                }
            }

            return validationText;
        }

        /// <summary>
        /// Always null, so whole-object errors are never reported; only the indexer's per-property
        /// messages appear.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
