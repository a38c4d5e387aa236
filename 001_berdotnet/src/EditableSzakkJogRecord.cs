/*
 * Editable wrapper around the entitlement parameters of one CegIdoszak record. The constructor has
 * the berdataprovider parse the record's param value into a SzakkJogosAdat object, and twelve
 * Int16 properties read and write that object's slots. BeginEdit copies all twelve slots into a
 * cache and sets InEditMode. CancelEdit swaps the cache back in and notifies each slot; EndEdit
 * keeps the edited values; both clear InEditMode. Edited values live only in the object exposed by
 * SzakkjPar; this class does not change the CegIdoszak record itself.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    #region EditableSzakkjRecord
    /// <summary>
    /// Szerkeztheto szudelt (CegIdoszak) osztaly
    /// </summary>
    public class EditableSzakkJogRecord : ModelBase, IEditableObject
    {
        #region Private mezok
        private CegIdoszak m_Record;
        /// <summary>
        /// The parsed parameter object; every Szakkj_NN property reads and writes it.
        /// </summary>
        private SzakkJogosAdat m_SzakkjPar;
        /// <summary>
        /// Snapshot used for cancel. It is null outside an edit.
        /// </summary>
        private SzakkJogosAdat m_SzakkjParCache;



        /// <summary>
        /// Set by BeginEdit and cleared by CancelEdit and EndEdit. No validation depends on it
        /// here.
        /// </summary>
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;
        #endregion

        #region Konstruktorok
        /// <summary>
        /// 1. konstruktor - uz szudelberuu sablon
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>
        /// <param name="cegido">Szarmaztatott CegIdoszak</param>
        public EditableSzakkJogRecord(berdataprovider DBClient, CegIdoszak cegido)
        {

            dbclient = DBClient;

            m_Record = cegido;
            // cegido must not be null, because its param is dereferenced. The parse runs once, at
            // construction, so later changes to cegido.param are not picked up.
            m_SzakkjPar = dbclient.CegIdoszakParameterXmlbol(cegido.param);
        }


        #endregion

        /// <summary>
        /// Szerkesztési mód jelző property
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        /// <summary>
        /// A kezelt CegIdoszak rekord
        /// </summary>
        public CegIdoszak Record
        {
            get
            {
                return m_Record;
            }
        }

        public SzakkJogosAdat SzakkjPar
        {
            get
            {
                return m_SzakkjPar;
            }
        }


        #region Properytk

        public Int16 Szakkj_01
        {
            get
            {
                return m_SzakkjPar.Szakkj_01;
            }
            // Each of the twelve setters always writes and notifies, with no equality or range
            // check on the Int16 value.
            set
            {
                m_SzakkjPar.Szakkj_01 = value;
                FirePropertyChanged("Szakkj_01");
            }
        }

        public Int16 Szakkj_02
        {
            get
            {
                return m_SzakkjPar.Szakkj_02;
            }
            set
            {
                m_SzakkjPar.Szakkj_02 = value;
                FirePropertyChanged("Szakkj_02");
            }
        }

        public Int16 Szakkj_03
        {
            get
            {
                return m_SzakkjPar.Szakkj_03;
            }
            set
            {
                m_SzakkjPar.Szakkj_03 = value;
                FirePropertyChanged("Szakkj_03");
            }
        }

        public Int16 Szakkj_04
        {
            get
            {
                return m_SzakkjPar.Szakkj_04;
            }
            set
            {
                m_SzakkjPar.Szakkj_04 = value;
                FirePropertyChanged("Szakkj_04");
            }
        }

        public Int16 Szakkj_05
        {
            get
            {
                return m_SzakkjPar.Szakkj_05;
            }
            set
            {
                m_SzakkjPar.Szakkj_05 = value;
                FirePropertyChanged("Szakkj_05");
            }
        }

        public Int16 Szakkj_06
        {
            get
            {
                return m_SzakkjPar.Szakkj_06;
            }
            set
            {
                m_SzakkjPar.Szakkj_06 = value;
                FirePropertyChanged("Szakkj_06");
            }
        }

        public Int16 Szakkj_07
        {
            get
            {
                return m_SzakkjPar.Szakkj_07;
            }
            set
            {
                m_SzakkjPar.Szakkj_07 = value;
                FirePropertyChanged("Szakkj_07");
            }
        }

        public Int16 Szakkj_08
        {
            get
            {
                return m_SzakkjPar.Szakkj_08;
            }
            set
            {
                m_SzakkjPar.Szakkj_08 = value;
                FirePropertyChanged("Szakkj_08");
            }
        }

        public Int16 Szakkj_09
        {
            get
            {
                return m_SzakkjPar.Szakkj_09;
            }
            set
            {
                m_SzakkjPar.Szakkj_09 = value;
                FirePropertyChanged("Szakkj_09");
            }
        }

        public Int16 Szakkj_10
        {
            get
            {
                return m_SzakkjPar.Szakkj_10;
            }
            set
            {
                m_SzakkjPar.Szakkj_10 = value;
                FirePropertyChanged("Szakkj_10");
            }
        }

        public Int16 Szakkj_11
        {
            get
            {
                return m_SzakkjPar.Szakkj_11;
            }
            set
            {
                m_SzakkjPar.Szakkj_11 = value;
                FirePropertyChanged("Szakkj_11");
            }
        }

        public Int16 Szakkj_12
        {
            get
            {
                return m_SzakkjPar.Szakkj_12;
            }
            set
            {
                m_SzakkjPar.Szakkj_12 = value;
                FirePropertyChanged("Szakkj_12");
            }
        }

        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> SzakkJogosTipus
        {
            get
            {
                // Static pass-through to the code table in prgvar, so every instance returns the
                // same list.
                return prgvar.SzakkJogosTipus;
            }
        }
        #endregion

        #region IEditableObject membersNE

        public override void BeginEdit()
        {
            // A field-by-field copy, so later edits to m_SzakkjPar leave the snapshot intact.
            m_SzakkjParCache = new SzakkJogosAdat()
            {
                Szakkj_01 = m_SzakkjPar.Szakkj_01,
                Szakkj_02 = m_SzakkjPar.Szakkj_02,
                Szakkj_03 = m_SzakkjPar.Szakkj_03,
                Szakkj_04 = m_SzakkjPar.Szakkj_04,
                Szakkj_05 = m_SzakkjPar.Szakkj_05,
                Szakkj_06 = m_SzakkjPar.Szakkj_06,
                Szakkj_07 = m_SzakkjPar.Szakkj_07,
                Szakkj_08 = m_SzakkjPar.Szakkj_08,
                Szakkj_09 = m_SzakkjPar.Szakkj_09,
                Szakkj_10 = m_SzakkjPar.Szakkj_10,
                Szakkj_11 = m_SzakkjPar.Szakkj_11,
                Szakkj_12 = m_SzakkjPar.Szakkj_12
                
            };
            // Set through the property so that the InEditMode change is notified.
            InEditMode = true;
        }

        public override void CancelEdit()
        {
            // BeginEdit must have run first, or m_SzakkjPar becomes null. After a cancel,
            // SzakkjPar returns the snapshot instance.
            m_SzakkjPar = m_SzakkjParCache;
            m_SzakkjParCache = null;
            // Every slot is notified again so the view shows the restored values.
            FirePropertyChanged("Szakkj_01");
            FirePropertyChanged("Szakkj_02");
            FirePropertyChanged("Szakkj_03");
            FirePropertyChanged("Szakkj_04");
            FirePropertyChanged("Szakkj_05");
            FirePropertyChanged("Szakkj_06");
            FirePropertyChanged("Szakkj_07");
            FirePropertyChanged("Szakkj_08");
            FirePropertyChanged("Szakkj_09");
            FirePropertyChanged("Szakkj_10");
            FirePropertyChanged("Szakkj_11");
            FirePropertyChanged("Szakkj_12");
            InEditMode = false;
        }

        public override void EndEdit()
        {
            // Commit only drops the snapshot, because the values are already in m_SzakkjPar.
            m_SzakkjParCache = null;
            InEditMode = false;
        }
        #endregion      

    }
    #endregion
}
