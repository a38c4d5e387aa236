/*
 * Read-only view model over one SzabadsagSeged row. Its getters pass through the row's values, and
 * two derived members compare the prorated and recorded amounts to flag a mismatch. No property
 * has a setter and the IEditableObject methods are empty, so there is no snapshot, no undo and no
 * change notification from this class.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    #region EditableSzabadsagSegedRecord
    /// <summary>
    /// Szerkeztheto szudelt (SzabadsagSegedRecord) osztaly
    /// </summary>
    public class EditableSzabadsagSegedRecord : ModelBase, IEditableObject
    {
        #region Private mezok
        private SzabadsagSeged m_Record;



        #endregion

        #region Konstruktorok
        /// <summary>
        /// 1. konstruktor - uz szudelberuu sablon
        /// </summary>
        public EditableSzabadsagSegedRecord()
        {
            // The parameterless constructor wraps a fresh, empty row.
            m_Record = new SzabadsagSeged();
        }
        /// <summary>
        /// 2. konstruktor -
        /// </summary>
        /// <param name="dszab">Szabadsag erteke</param>
        public EditableSzabadsagSegedRecord(SzabadsagSeged dszab)
        {
            // The given row is wrapped by reference, so later changes to it show through the
            // getters.
            m_Record = dszab;
        }
        #endregion



        /// <summary>
        /// SzabadsagSegedRecord a SzabadsagSegedRecord rekord kezelésére
        /// </summary>
        public SzabadsagSeged Record
        {
            get
            {
                return m_Record;
            }
        }


        #region Properytk

        /// <summary>
        /// SzabtipKod
        /// </summary>
        public string SzabtipKod
        {
            get
            {
                return m_Record.SzabtipKod;
            }
        }

        /// <summary>
        /// SzabtipNev
        /// </summary>
        public string SzabtipNev
        {
            get
            {
                return m_Record.SzabtipNev;
            }
        }


        /// <summary>
        /// Rogzitett
        /// </summary>
        public int Rogzitett
        {
            get
            {
                return m_Record.Rogzitett;
            }
        }

        /// <summary>
        /// KapcsolodoAlkokban
        /// </summary>
        public int KapcsolodoAlkokban
        {
            get
            {
                return m_Record.KapcsolodoAlkokban;
            }
        }

        /// <summary>
        /// Eves
        /// </summary>
        public int Eves
        {
            get
            {
                return m_Record.Eves;
            }
        }

        /// <summary>
        /// Aranyos
        /// </summary>
        public int Aranyos
        {
            get
            {
                return m_Record.Aranyos;
            }
        }

        /// <summary>
        /// Elter
        /// </summary>
        public Boolean Elter
        {
            get
            {
                // True when Aranyos differs from Rogzitett. For example, Aranyos 20 with Rogzitett
                // 18 gives true; equal values give false.
                return !(m_Record.Aranyos == m_Record.Rogzitett);
            }
        }

        /// <summary>
        /// Eltérés esetén a figyelmeztető kép útvonala
        /// </summary>
        public string HibaFajtaJel
        {
            get
            {
                // Uses the same comparison as Elter. On a mismatch it returns a pack URI to the
                // warning image in this assembly; otherwise it returns an empty string, so no
                // image is shown.
                if (!(m_Record.Aranyos == m_Record.Rogzitett))
                {
                    return "/berdotnet;component/Images/ListaWarning.png";
                }
                else
                {
                    return string.Empty;
                }
            }
        }



        #endregion



        #region IEditableObject members

        /// <summary>
        /// Left empty because nothing here can be changed, so there is nothing to snapshot or
        /// restore.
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
        #endregion

    }
    #endregion
}
