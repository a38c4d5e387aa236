/*
 * Wraps an Idoszak_ber row so its name and identifier can be edited through notifying properties.
 * It also exposes an EvCegbenNyitva flag, which the record-taking constructor reads once from the
 * berdataprovider. BeginEdit stores a copy of six fields. CancelEdit swaps that copy in as the
 * wrapped record rather than copying values back, so Record afterwards returns a different object.
 * This type has no validation.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableIdoszakRecord : ModelBase, IEditableObject
    {
        private Idoszak_ber m_Record;
        private Idoszak_ber m_Cache;

        /// <summary>
        /// Set from CegIdoszakExists only in the constructor that takes a record; changing
        /// IdoszakAzonosito later does not refresh it.
        /// </summary>
        private bool m_EvCegbenNyitva;

        private berdataprovider dbclient = null;
        #region Constructors

        public EditableIdoszakRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Idoszak_ber();
            m_EvCegbenNyitva = false;
        }

        public EditableIdoszakRecord(berdataprovider DBClient, Idoszak_ber idoszak)
        {
            dbclient = DBClient;
            m_Record = idoszak;
            m_EvCegbenNyitva = dbclient.CegIdoszakExists(m_Record.idoszak_azonosito);
        }

        #endregion

        #region Properties

        public Idoszak_ber Record => m_Record;

        public Boolean EvCegbenNyitva
        {
            get { return m_EvCegbenNyitva; }
            set
            {
                if (m_EvCegbenNyitva == value) return;

                m_EvCegbenNyitva = value;

                FirePropertyChanged("EvCegbenNyitva");
            }
        }

        public string IdoszakNev
        {
            get { return m_Record.idoszak_nev; }
            set
            {
                if (m_Record.idoszak_nev == value) return;

                m_Record.idoszak_nev = value;

                FirePropertyChanged("IdoszakNev");
            }
        }

        public Int16 IdoszakAzonosito
        {
            get { return m_Record.idoszak_azonosito; }
            set
            {
                if (m_Record.idoszak_azonosito == value) return;

                m_Record.idoszak_azonosito = value;

                FirePropertyChanged("IdoszakAzonosito");
            }
        }
        #endregion

        #region IEditableObject Members

        public override void BeginEdit()
        {
            // There is no guard against an existing snapshot, so calling BeginEdit again replaces
            // it with the current, possibly already edited, values.
            m_Cache = new Idoszak_ber() { idoszak_azonosito = m_Record.idoszak_azonosito, idoszak_nev = m_Record.idoszak_nev,
            idoszak_kezdete = m_Record.idoszak_kezdete, idoszak_vege = m_Record.idoszak_vege, hpparam = m_Record.hpparam, 
            hasznalt = m_Record.hasznalt};
        }

        public override void CancelEdit()
        {
            // Restores the cached values and notifies the bound properties.
            if (m_Cache == null) return;
            // Record now returns the snapshot object, which carries only the six fields set in
            // BeginEdit. Callers still holding the earlier instance keep its edited values.
            m_Record = m_Cache;
            m_Cache = null;
            FirePropertyChanged("IdoszakNev");
            FirePropertyChanged("IdoszakAzonosito");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion
    }
}
