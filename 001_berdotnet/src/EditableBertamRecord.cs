/*
 * Wraps one Bertam row for editing in a bound view. It exposes the row's fields as
 * change-notifying properties, reports validation messages through IDataErrorInfo, and computes
 * FejlBrutto from KiesoOra. Each constructor asks dbclient for m_AlkKapcs and, from it, three
 * reference values at the fixed forddat; these feed BruttoSzamol, KotelezoKepzesOra,
 * AllamTamogatOra and the KiesoOra range check. Setting KiesoOra or KepzesKotelezo reruns
 * BruttoSzamol, which writes FejlBrutto through its setter. BeginEdit snapshots the row into
 * m_Cache and turns validation on, CancelEdit copies the snapshot back into the same object, and
 * EndEdit keeps the edits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public class EditableBertamRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped row. Every property reads and writes it directly, and Record hands out this
        /// same instance, so holders of it see edits at once.
        /// </summary>
        private Bertam m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null before the first edit and after CancelEdit or
        /// EndEdit.
        /// </summary>
        private Bertam m_Cache;
        /// <summary>
        /// True for a row built by the DolgAlkId constructor and false for one wrapping an existing
        /// Bertam.
        /// </summary>
        private bool m_UjBertam;
        /// <summary>
        /// Gates validation: IsValid(string) returns messages only while this is true, and
        /// BeginEdit and CancelEdit switch it.
        /// </summary>
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Fixed date passed to every reference lookup, so the reference values never follow the
        /// row's own start and end dates.
        /// </summary>
        private DateTime forddat = new DateTime(2020, 03, 11);
        /// <summary>
        /// Reference values loaded once per instance. m_oraford is the GetHetiOraForAlkkapcs value
        /// divided by 5, so 40 gives 8. Which of m_bruttoford and m_oraberford is nonzero chooses
        /// the formula in BruttoSzamol, and both zero forces FejlBrutto to 0.
        /// </summary>
        decimal m_oraford = 0, m_bruttoford = 0, m_oraberford = 0;
        /// <summary>
        /// Key returned by GetAlkKapcsForDolgAlk; it is used only for the three reference lookups.
        /// </summary>
        private int m_AlkKapcs = 0;


        /// <summary>
        /// Builds a new row for DolgAlkId with today as start and zero FejlBrutto. The database
        /// lookups run here, so DBClient must already be usable.
        /// </summary>
        public EditableBertamRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Bertam();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.btam_naptol = DateTime.Today;
            // Default end is three months after the start, the same gap the BertamNaptol setter
            // applies.
            m_Record.btam_napig = DateTime.Today.AddMonths(3);
            m_Record.fejl_brutto = 0;
            m_InEditMode = false;
            m_UjBertam = true;
            m_AlkKapcs = dbclient.GetAlkKapcsForDolgAlk(m_Record.dolg_alk_id);
            // The cast comes before the division, so it is decimal division: 38 gives 7.6, not 7.
            m_oraford = (decimal)dbclient.GetHetiOraForAlkkapcs(m_AlkKapcs, forddat) / 5;
            m_bruttoford = dbclient.GetHaviberForAlkkapcs(m_AlkKapcs, forddat);
            m_oraberford = dbclient.GetOraberForAlkkapcs(m_AlkKapcs, forddat);
        }

        /// <summary>
        /// Wraps an existing row as it is. Its stored fejl_brutto stays until KiesoOra or
        /// KepzesKotelezo changes and BruttoSzamol runs.
        /// </summary>
        public EditableBertamRecord(berdataprovider DBClient, Bertam btam)
        {
            dbclient = DBClient;
            m_Record = btam;
            m_InEditMode = false;
            m_UjBertam = false;
            m_AlkKapcs = dbclient.GetAlkKapcsForDolgAlk(m_Record.dolg_alk_id);
            m_oraford = (decimal)dbclient.GetHetiOraForAlkkapcs(m_AlkKapcs, forddat) / 5;
            m_bruttoford = dbclient.GetHaviberForAlkkapcs(m_AlkKapcs, forddat);
            m_oraberford = dbclient.GetOraberForAlkkapcs(m_AlkKapcs, forddat);
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                // Notifies on every set, even when the value is unchanged.
                FirePropertyChanged("InEditMode");
            }
        }
        public Bertam Record
        {
            get
            {
                return m_Record;
            }
        }
        public int BertamId
        {
            get
            {
                return m_Record.btam_id;
            }
        }
        public Bertam Cache
        {
            get
            {
                return m_Cache;
            }
        }
        public bool UjBertam
        {
            get
            {
                return m_UjBertam;
            }
            set
            {
                if (m_UjBertam == value)
                    return;
                m_UjBertam = value;
                FirePropertyChanged("UjBertam");
            }
        }
        public DateTime BertamNaptol
        {
            get { return m_Record.btam_naptol; }
            set
            {
                // There is no equality check, so every set resets the end date and notifies.
                m_Record.btam_naptol = value;
                // Each new start replaces any end chosen before with start plus three months, e.g.
                // a start of 15 January gives 15 April. The BertamNapig setter raises its own
                // notifications.
                BertamNapig = m_Record.btam_naptol.AddMonths(3);
                FirePropertyChanged("BertamNaptol");
                // The derived hour values depend on the date range, so bindings must re-read them.
                FirePropertyChanged("KotelezoKepzesOra");
                FirePropertyChanged("AllamTamogatOra");
            }
        }

        public DateTime? BertamNapig
        {
            get { return m_Record.btam_napig; }
            set
            {
                if (m_Record.btam_napig == value)
                    return;
                m_Record.btam_napig = value;
                FirePropertyChanged("BertamNapig");
                FirePropertyChanged("KotelezoKepzesOra");
                FirePropertyChanged("AllamTamogatOra");
            }
        }

        public string BertamMegj
        {
            get { return m_Record.btam_megj; }
            set
            {
                if (m_Record.btam_megj == value)
                    return;
                m_Record.btam_megj = value;
                FirePropertyChanged("BertamMegj");
            }
        }

        public bool KepzesKotelezo
        {
            get { return m_Record.kepzes_kot == 1; }
            set
            {
                // Only a stored 0 or 1 counts as unchanged; any other stored value is rewritten to
                // 0 or 1.
                if ((m_Record.kepzes_kot == 1 && value) |
                    (m_Record.kepzes_kot == 0 && !value) )
                    return;
                if (value)
                    m_Record.kepzes_kot = 1;
                else
                    m_Record.kepzes_kot = 0;

                FirePropertyChanged("KepzesKotelezo");
                FirePropertyChanged("KotelezoKepzesOra");
                FirePropertyChanged("AllamTamogatOra");

                // FejlBrutto depends on the flag, and BruttoSzamol sets it to 0 when the flag is
                // off.
                BruttoSzamol();
            }
        }

        public decimal? KiesoOra
        {
            get { return m_Record.kieso_ora; }
            set
            {
                if (m_Record.kieso_ora == value)
                    return;
                m_Record.kieso_ora = value;
                // Below half of m_oraford the flag is forced on. With m_oraford 8, a value of 3
                // sets it and 4 does not, and a null value compares false and leaves it alone.
                // Forcing the flag runs BruttoSzamol once through KepzesKotelezo and again below.
                if (KiesoOra < m_oraford/2)
                {
                    KepzesKotelezo = true;
                }
                FirePropertyChanged("KiesoOra");
                FirePropertyChanged("KotelezoKepzesOra");
                FirePropertyChanged("KotelezoKepzesElerheto");
                FirePropertyChanged("AllamTamogatOra");
                FirePropertyChanged("KepzesKotelezo");
                // Recomputes FejlBrutto even when the flag did not change.
                BruttoSzamol();
            }
        }

        public decimal? FejlBrutto
        {
            get { return m_Record.fejl_brutto; }
            set
            {
                if (m_Record.fejl_brutto == value)
                    return;
                // BruttoSzamol also writes through this setter, so a recomputed value notifies
                // bindings.
                m_Record.fejl_brutto = value;
                FirePropertyChanged("FejlBrutto");
            }
        }

        /// <summary>
        /// Working days from start to end, times KiesoOra, times 0.3, and only while the flag is
        /// set; otherwise 0. For example, 60 days and 4 hours give 72. Nothing is cached, so each
        /// read calls dbclient.
        /// </summary>
        public decimal KotelezoKepzesOra
        {
            get 
            {
                if (m_Record.btam_naptol == null) {
                    return 0;
                }

                if (m_Record.btam_napig == null) {
                    return 0;
                }

                if (m_Record.kieso_ora == null) {
                    return 0;
                }

                if (m_Record.kepzes_kot == 1) {
                    int munkanapok = dbclient.NaptarGetMunkanapokSzama(m_Record.btam_naptol, (DateTime)m_Record.btam_napig);

                    // When m_bruttoford is zero and m_oraberford is not, the
                    // NaptarGetHetkoznapiUnnepSzama count is added to the days before multiplying.
                    if (m_bruttoford == 0 && m_oraberford != 0)
                    {
                        int unnap = dbclient.NaptarGetHetkoznapiUnnepSzama(m_Record.btam_naptol, (DateTime)m_Record.btam_napig);
                        munkanapok = munkanapok + unnap;
                    }

                    return munkanapok * (decimal)m_Record.kieso_ora * 0.3M;
                }
                else { 
                    return 0;
                }
            }
        }

        /// <summary>
        /// True once KiesoOra reaches half of m_oraford; a null KiesoOra gives false.
        /// </summary>
        public bool KotelezoKepzesElerheto
        {
            get
            {
                return (KiesoOra >= (m_oraford / 2));
            }
        }

        /// <summary>
        /// Uses the same day count as KotelezoKepzesOra with factor 0.7, ignoring the flag and the
        /// added days; 60 days and 4 hours give 168.
        /// </summary>
        public decimal AllamTamogatOra
        {
            get
            {
                if (m_Record.btam_naptol == null)
                {
                    return 0;
                }

                if (m_Record.btam_napig == null)
                {
                    return 0;
                }

                if (m_Record.kieso_ora == null)
                {
                    return 0;
                }

                int munkanapok = dbclient.NaptarGetMunkanapokSzama(m_Record.btam_naptol, (DateTime)m_Record.btam_napig);

                return munkanapok * (decimal)m_Record.kieso_ora * 0.7M;
                
            }
        }

        /// <summary>
        /// Recomputes FejlBrutto, returning 0 when the flag is off, KiesoOra is null, or a
        /// reference value is missing. fbber comes from m_bruttoford, or else from m_oraberford
        /// times 174. ttamasz is computed the same way from 214130, 0.7 of the smaller of the two
        /// is subtracted from fbber, and the difference is divided by 0.665. Each step rounds to 2
        /// places away from zero.
        /// </summary>
        private void BruttoSzamol()
        {
            if (!KepzesKotelezo)
            {
                FejlBrutto = 0;
                return;
            }

            if (KiesoOra == null)
            {
                FejlBrutto = 0;
                return;
            }

            // Guards the divisions by m_oraford below.
            if (m_oraford == 0)
            {
                FejlBrutto = 0;
                return;
            }

            if (m_bruttoford == 0 && m_oraberford == 0)
            {
                FejlBrutto = 0;
                return;
            }

            decimal fbber = 0;
            decimal ttamasz;
            // m_bruttoford takes precedence; m_oraberford is used only when m_bruttoford is zero.
            if (m_bruttoford != 0)
            {
                fbber = Math.Round((m_bruttoford * 0.665M) * ((decimal)KiesoOra) / m_oraford, 2, MidpointRounding.AwayFromZero);
            }
            else if (m_oraberford != 0)
            {
                fbber = Math.Round(m_oraberford * 174 * 0.665M * ((decimal)KiesoOra) / m_oraford, 2, MidpointRounding.AwayFromZero);
            }

            ttamasz = Math.Round(214130M * ((decimal)KiesoOra) / m_oraford, 2, MidpointRounding.AwayFromZero);
            // Example: m_bruttoford 300000, m_oraford 8 and KiesoOra 4 give fbber 99750 and
            // ttamasz 107065, so allkolts is 69825 and FejlBrutto is (99750 − 69825) / 0.665 =
            // 45000.
            decimal allkolts = Math.Round(Math.Min(fbber, ttamasz) * 0.7M, 2, MidpointRounding.AwayFromZero);
            FejlBrutto = Math.Round((fbber - allkolts) / 0.665M,2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A second call while editing keeps the first snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            if (m_InEditMode)
                return;
            // Field-by-field snapshot so that CancelEdit can copy it back. Any field added to
            // Bertam must be added here too, or its edits are kept on cancel.
            m_Cache = new Bertam()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                btam_id = m_Record.btam_id,
                btam_megj = m_Record.btam_megj,
                btam_napig = m_Record.btam_napig,
                btam_naptol = m_Record.btam_naptol,
                kieso_ora = m_Record.kieso_ora,
                kepzes_kot = m_Record.kepzes_kot,
                fejl_brutto = m_Record.fejl_brutto
            };

            // Turns validation on and notifies bindings of the mode change.
            InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Copies the snapshot values back into the wrapped object itself, so anyone holding
            // the Record reference sees the restored values.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.btam_id = m_Cache.btam_id;
            m_Record.btam_megj = m_Cache.btam_megj;
            m_Record.btam_napig = m_Cache.btam_napig;
            m_Record.btam_naptol = m_Cache.btam_naptol;
            m_Record.kieso_ora = m_Cache.kieso_ora;
            m_Record.kepzes_kot = m_Cache.kepzes_kot;
            m_Record.fejl_brutto = m_Cache.fejl_brutto;
            m_Cache = null;
            // Edit mode is cleared before the notifications below, so the indexer that bindings
            // re-read returns no messages.
            InEditMode = false;
            // Derived values are notified because they are computed from the restored fields;
            // FejlBrutto itself is restored from the snapshot rather than recomputed.
            FirePropertyChanged("BertamNaptol");
            FirePropertyChanged("BertamNapig");
            FirePropertyChanged("BertamMegj");
            FirePropertyChanged("KepzesKotelezo");
            FirePropertyChanged("KiesoOra");
            FirePropertyChanged("KotelezoKepzesOra");
            FirePropertyChanged("AllamTamogatOra");
            FirePropertyChanged("FejlBrutto");
        }

        /// <summary>
        /// Keeps the edited values in m_Record and only drops the snapshot; nothing is written to
        /// the database here.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }


        /// <summary>
        /// IDataErrorInfo lookup that bindings query per property; null means no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// The &amp;&amp; stops at the first failing check, so later checks and their dbclient
        /// calls are skipped. On failure, re-notifying makes bindings re-read the indexer and show
        /// the messages. Outside edit mode every check passes.
        /// </summary>
        public new bool IsValid()
        {
            bool ret = (
                        String.IsNullOrEmpty(IsValid("BertamNaptol")) &&
                        String.IsNullOrEmpty(IsValid("BertamNapig")) &&
                        String.IsNullOrEmpty(IsValid("KiesoOra"))
                        );
            if (!ret)
            {
                FirePropertyChanged("BertamNaptol");
                FirePropertyChanged("BertamNapig");
                FirePropertyChanged("BertamMegj");
                FirePropertyChanged("KiesoOra");
            }
            return ret;
        }

        /// <summary>
        /// Returns a message, or null outside edit mode or for property names not listed.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string ret = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "BertamNaptol":
                        if (BertamNaptol == null)
                        {
                            ret = "A bértámogatás kezdetét kötelező kitölteni!";
                        }
                        else {
                            if (BertamNapig != null)
                            {
                                if (BertamNapig < BertamNaptol)
                                {
                                    ret = "A bértámogatás kezdete nem lehet későbbi, mint a bértámogatás vége!";
                                }
                            }

                            // This runs after the order check, so when both apply this message
                            // replaces the earlier one. The row's own btam_id is passed along with
                            // the date.
                            if (dbclient.BertamIntben(m_Record.dolg_alk_id,m_Record.btam_id, BertamNaptol))
                            {
                                ret = "Az bértémogatás kezdete beleesik egy korábbi intervallumba";
                            }
                        }
                        break;
                    case "BertamNapig":
                        if (BertamNapig == null)
                        {
                            ret = "A bértámogatás véget kötelező kitölteni!";
                        }
                        else
                        {
                            if (BertamNaptol != null)
                            {
                                if (BertamNapig < BertamNaptol)
                                {
                                    ret = "A bértámogatás vége nem lehet korábbi, mint a bértámogatás kezdete!";
                                }

                                // As with the start, the overlap message replaces the order
                                // message when both apply.
                                if (dbclient.BertamIntben(m_Record.dolg_alk_id, m_Record.btam_id, (DateTime) BertamNapig))
                                {
                                    ret = "A bértámogatás vége beleesik egy korábbi intervallumba";
                                }
                            }
                        }
                        break;
                    case "KiesoOra":
                        // Null passes; any other value must be above 0 and at most m_oraford, e.g.
                        // up to 8 when m_oraford is 8.
                        if (KiesoOra != null && (KiesoOra <= 0 || KiesoOra > m_oraford) )
                        {
                            ret = "Hibás a munkaidő csökkentés óra!";
                        }
                        break;
                }
            }
            return (ret);
        }

        public string Error
        {
            get { throw new NotImplementedException(); }
        }


    }
}
