/*
 * Wraps an EvdeVioParam row of tipus 2 for editing, together with the SzepKartyaParameter parsed
 * from its parameter XML. The three formula properties read and write only that parsed object, not
 * m_Record.parameter. BeginEdit snapshots both the record and the parsed object and turns on edit
 * mode. CancelEdit restores both from those snapshots, and EndEdit drops them. Validation through
 * IDataErrorInfo runs only while edit mode is on.
 */
using System;
using System.Windows;
using System.ComponentModel;
using berdotnet;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    public class EditableSzepKartyaParameterRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The database row; CancelEdit replaces this reference with m_Cache.
        /// </summary>
        private EvdeVioParam m_Record;
        private EvdeVioParam m_Cache;
        private SzepKartyaParameter m_SzepKartyaPar;

        /// <summary>
        /// Snapshot of the formula object taken by BeginEdit. It is kept apart from m_Cache because
        /// the formulas are held in the parsed object, not in the record.
        /// </summary>
        private SzepKartyaParameter m_SzepKartyaParCache;

        private berdataprovider dbclient = null;

        private bool m_InEditMode = false;


        // ÚJ, de nincs XML-ből behívva
        public EditableSzepKartyaParameterRecord(berdataprovider DBClient, KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = new EvdeVioParam();
            m_Record.ev = prgvar.Aktidoszak_id;
            // A new row starts in the current period with tipus 2.
            m_Record.tipus = 2;
            m_SzepKartyaPar = new SzepKartyaParameter();
        }

        // Megnyitása a meglevőnek

        public EditableSzepKartyaParameterRecord(berdataprovider DBClient, EvdeVioParam adatszpar, KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;
            m_Record = adatszpar;
            // The formulas come from parsing the row's parameter XML through the data provider.
            m_SzepKartyaPar = dbclient.SzepKartyaParamXmlbol(m_Record.parameter);
        }


        #region Public Properties

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Every assignment sets the field and raises the notification, with no equality
                // check.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public EvdeVioParam Record
        {
            get => m_Record;
        }

        public SzepKartyaParameter SzepKartyaPar
        {
            get => m_SzepKartyaPar;
        }

        public string SzallasKeplet
        {
            get => m_SzepKartyaPar.SzallasKeplet;
            set
            {
                if (m_SzepKartyaPar.SzallasKeplet == value) return;
                m_SzepKartyaPar.SzallasKeplet = value;
                FirePropertyChanged("SzallasKeplet");
            }
        }

        public string SzabadidoKeplet
        {
            get => m_SzepKartyaPar.SzabadidoKeplet;
            set
            {
                if (m_SzepKartyaPar.SzabadidoKeplet == value) return;
                m_SzepKartyaPar.SzabadidoKeplet = value;
                FirePropertyChanged("SzabadidoKeplet");
            }
        }

        public string VendeglatasKeplet
        {
            get => m_SzepKartyaPar.VendeglatasKeplet;
            set
            {
                if (m_SzepKartyaPar.VendeglatasKeplet == value) return;
                m_SzepKartyaPar.VendeglatasKeplet = value;
                FirePropertyChanged("VendeglatasKeplet");
            }
        }


        #endregion
        #region Framework Overrides

        public override void BeginEdit()
        {
            // Sets the field directly, so no InEditMode change event is raised here.
            m_InEditMode = true;
            m_Cache = new EvdeVioParam()
            {
                ev = m_Record.ev,
                tipus = m_Record.tipus,
                parameter = m_Record.parameter
            };
            // Only the three formula strings are copied into the snapshot.
            m_SzepKartyaParCache = new SzepKartyaParameter()
            {
                SzallasKeplet = m_SzepKartyaPar.SzallasKeplet,
                SzabadidoKeplet = m_SzepKartyaPar.SzabadidoKeplet,
                VendeglatasKeplet = m_SzepKartyaPar.VendeglatasKeplet
            };
        }

        /// <summary>
        /// Restores both the record and the formula object from the snapshots, then raises events
        /// for the formula properties so views reread them. It depends on BeginEdit having run
        /// first.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record = m_Cache;
            m_SzepKartyaPar = m_SzepKartyaParCache;
            m_SzepKartyaParCache = null;
            m_Cache = null;
            FirePropertyChanged("SzallasKeplet");
            FirePropertyChanged("SzabadidoKeplet");
            FirePropertyChanged("VendeglatasKeplet");
            m_InEditMode = false;
        }

        public override void EndEdit()
        {
            m_Cache = null;
            m_SzepKartyaParCache = null;
            m_InEditMode = false;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// True only when all three formula properties report no error.
        /// </summary>
        public bool IsValid()
        {
            return String.IsNullOrEmpty(IsValid("SzallasKeplet")) && String.IsNullOrEmpty(IsValid("SzabadidoKeplet"))
                && String.IsNullOrEmpty(IsValid("VendeglatasKeplet"));
        }
        #endregion

        #region Helpers

        private string IsValid(string propertyName)
        {
            string error = null;
            // Outside edit mode, every property reports no error.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzallasKeplet":
                        break;

                    case "SzabadidoKeplet":
                        break;

                    case "VendeglatasKeplet":
                        break;
                }
            }

            return error;
        }
        #endregion

        /// <summary>
        /// No object-level error is reported; per-property errors come from the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }

}
