/*
 * Wraps a Jogtip record and its megjeltipus style settings as a bindable, editable row. Each
 * setter writes straight into one of the two wrapped objects and announces the change, together
 * with any display property derived from it, such as FontFamily, FontWeight or FontStyle.
 * BeginEdit copies both objects. CancelEdit copies the record values back and installs the style
 * copy, and EndEdit drops only the record copy. Validation through the IDataErrorInfo indexer
 * covers JogtipMegnev alone: it must not be blank, and the berdataprovider given to the
 * constructor must not report it through JogtipExists.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableJogtipRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record that JogtipKod, JogtipMegnev and Record read and write; no setter here
        /// touches jogtip_megjel.
        /// </summary>
        private Jogtip m_Record;
        /// <summary>
        /// Snapshot of the record taken by BeginEdit; CancelEdit and EndEdit set it back to null.
        /// </summary>
        private Jogtip m_Cache;
        /// <summary>
        /// Set only from outside; it is handed to JogtipExists along with the code, so the
        /// duplicate check can tell a new row from an existing one.
        /// </summary>
        private bool m_UjJogtip;
        /// <summary>
        /// Style object behind all the Font and color properties; the second constructor builds it
        /// with MegjelXmlbol from the record's jogtip_megjel.
        /// </summary>
        private megjeltipus m_megjel;
        /// <summary>
        /// Copy of m_megjel made by BeginEdit; CancelEdit installs this object as m_megjel itself
        /// rather than copying its fields back.
        /// </summary>
        private megjeltipus m_megjelCache;
        berdataprovider dbclient = null;

        /// <summary>
        /// Builds an empty row: code 0, empty name and a default style object. UjJogtip stays false
        /// until the caller sets it.
        /// </summary>
        public EditableJogtipRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Jogtip();
            m_megjel = new megjeltipus();
            m_Record.jogtip_kod = 0;
            m_Record.jogtip_megnev = String.Empty;
        }
        
        /// <summary>
        /// Wraps an existing record and rebuilds its style settings from the record's jogtip_megjel
        /// through the data provider.
        /// </summary>
        public EditableJogtipRecord(berdataprovider DBClient, Jogtip jogtip)
        {
            dbclient = DBClient;
            m_Record = jogtip;
            m_megjel = dbclient.MegjelXmlbol(m_Record.jogtip_megjel); 
        }

        public Jogtip Record { get { return m_Record; } }

        public bool UjJogtip
        {
            get { return m_UjJogtip; }
            set
            {
                if (m_UjJogtip == value) return;
                m_UjJogtip = value;
                FirePropertyChanged("UjJogtip");
            }
        }

        public int JogtipKod
        {
            get { return m_Record.jogtip_kod; }
            set
            {
                if (m_Record.jogtip_kod == value) return;
                m_Record.jogtip_kod = value;
                FirePropertyChanged("JogtipKod");
            }
        }

        public string JogtipMegnev
        {
            get { return m_Record.jogtip_megnev; }
            set
            {
                if (m_Record.jogtip_megnev == value) return;
                m_Record.jogtip_megnev = value;
                FirePropertyChanged("JogtipMegnev");
            }
        }

        public string FontName
        {
            get { return m_megjel.FontName; }
            set {
                if (m_megjel.FontName == value) return;
                m_megjel.FontName = value;
                FirePropertyChanged("FontName");
                // FontFamily is computed from FontName, so it is announced too and bindings to it
                // refresh.
                FirePropertyChanged("FontFamily");
            }
        }

        public FontFamily FontFamily
        {
            // A new FontFamily is built from the current name on every read.
            get { return new FontFamily(m_megjel.FontName); }
        }

        public float FontSize
        {
            get { return m_megjel.FontSize; }
            set
            {
                if (m_megjel.FontSize == value) return;
                m_megjel.FontSize = value;
                FirePropertyChanged("FontSize");
                // FontFSize is derived from FontSize, so both names are announced.
                FirePropertyChanged("FontFSize");
            }
        }

        public float FontFSize
        {
            // Converts points to WPF device-independent units (96 per inch, 72 points per inch): a
            // FontSize of 12 gives 12 * 96 / 72 = 16.
            get { return (m_megjel.FontSize) * 96 / 72; }
        }

        public bool FontBold
        {
            get { return m_megjel.FontBold; }
            set {
                if (m_megjel.FontBold == value) return;
                m_megjel.FontBold = value;
                FirePropertyChanged("FontBold");
                FirePropertyChanged("FontWeight");
            }
        }

        public System.Windows.FontWeight FontWeight
        {
            // Maps the bool flag to a WPF weight; the FontBold setter announces this property as
            // well.
            get { return m_megjel.FontBold ? FontWeights.Bold : FontWeights.Regular; }
        }

        public bool FontItalic
        {
            get { return m_megjel.FontItalic; }
            set {
                if (m_megjel.FontItalic == value) return;
                m_megjel.FontItalic = value;
                FirePropertyChanged("FontItalic");
                FirePropertyChanged("FontStyle");
            }
        }

        public System.Windows.FontStyle FontStyle
        {
            get { return m_megjel.FontItalic ? FontStyles.Italic : FontStyles.Normal; }
        }

        public System.Windows.Media.SolidColorBrush FontColor
        {
            get { return m_megjel.FontColor; }
            set {
                // Brushes are compared by reference, so assigning a different brush of the same
                // color still counts as a change.
                if (m_megjel.FontColor == value) return;
                m_megjel.FontColor = value;
                FirePropertyChanged("FontColor");
            }
        }

        public System.Windows.Media.SolidColorBrush BackColor
        {
            get { return m_megjel.BackColor; }
            set {
                if (m_megjel.BackColor == value) return;
                m_megjel.BackColor = value;
                FirePropertyChanged("BackColor");
            }
        }

        public megjeltipus Megjel
        {
            get { return m_megjel; }
        }

        public override void BeginEdit()
        {
            // The three record fields are copied one by one into a new Jogtip, so setter writes
            // made during the edit do not reach the snapshot.
            m_Cache = new Jogtip { 
                jogtip_kod = m_Record.jogtip_kod, 
                jogtip_megnev = m_Record.jogtip_megnev,
                jogtip_megjel = m_Record.jogtip_megjel
            };
            // These style fields are copied into the snapshot, so a cancel brings back the values
            // from before the edit.
            m_megjelCache = new megjeltipus
            {
                FontName = m_megjel.FontName, 
                FontSize = m_megjel.FontSize, 
                FontBold = m_megjel.FontBold, 
                FontItalic = m_megjel.FontItalic, 
                BackColor = m_megjel.BackColor, 
                FontColor = m_megjel.FontColor
            };
        }

        /// <summary>
        /// Copies the record snapshot back into the record and swaps the style snapshot back in.
        /// Every bound property is then re-announced, because no setter ran.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.jogtip_kod = m_Cache.jogtip_kod;
            m_Record.jogtip_megnev = m_Cache.jogtip_megnev;
            m_Record.jogtip_megjel = m_Cache.jogtip_megjel;
            m_megjel = m_megjelCache;
            m_Cache = null;
            FirePropertyChanged("JogtipMegnev");
            FirePropertyChanged("FontName");
            FirePropertyChanged("FontSize");
            FirePropertyChanged("FontColor");
            FirePropertyChanged("BackColor");
            FirePropertyChanged("FontBold");
            FirePropertyChanged("FontWeight");
            FirePropertyChanged("FontItalic");
            FirePropertyChanged("FontStyle");
        }

        public override void EndEdit()
        {
            // Keeps the edited values and drops only the record snapshot; m_megjelCache stays
            // until the next BeginEdit overwrites it.
            m_Cache = null;
        }
        /// <summary>
        /// IDataErrorInfo indexer that WPF binding queries for each property name; null means no
        /// error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks JogtipMegnev alone, because that is the only name IsValid(string) has a case for.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("JogtipMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string strErrorMessage = null;

            // Any other property name falls through the switch and returns null.
            switch (propertyName)
            {
                case "JogtipMegnev":
                    // A blank or whitespace-only name fails here first, so the provider lookup for
                    // duplicates runs only for a non-blank name.
                    if (string.IsNullOrWhiteSpace(JogtipMegnev))
                    {
                        strErrorMessage = "A megnevezés kitöltése kötelező!";
                    } 
                     else if (dbclient.JogtipExists(JogtipMegnev, UjJogtip, Record.jogtip_kod))
                    {
                        strErrorMessage = "Már létező jogcím megjelenés típus!";
                    }
                    break;
            }

            return strErrorMessage;
        }

        public string Error
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }

}
