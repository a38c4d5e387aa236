/*
 * Wraps a Szulo30Gyerek row so a WPF form can edit it. The constructors set it up either as a new
 * row for a given employee and allowance, or around a row already loaded. Property setters write
 * straight into m_Record and raise change notifications, including for the derived name
 * properties. BeginEdit snapshots the fields into m_Cache, CancelEdit copies them back, and
 * EndEdit keeps the edits. Validation covers only HozzatAzon: it must be set and, through
 * berdataprovider, must not duplicate a child already recorded for the same employee and
 * allowance.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using berdotnet;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Security.RightsManagement;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Contexts;

namespace berdotnet
{
    public class EditableSzulo30GyerekRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live row that the form edits; every property reads and writes this object directly.
        /// </summary>
        private Szulo30Gyerek m_Record;
        /// <summary>
        /// Holds the field values from BeginEdit; it is null before BeginEdit and again after
        /// EndEdit or CancelEdit.
        /// </summary>
        private Szulo30Gyerek m_Cache;
        private bool m_UjSzulo30Gyerek;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        private DateTime? m_szulokedvtol = null;
        private DateTime? m_szulokedvig = null;
        /// <summary>
        /// The child id the row had when it was loaded, or 0 for a new row, so the duplicate check
        /// can skip a child that has not changed.
        /// </summary>
        private Int32 m_EredetiHozzatAzon = 0;
        /// <summary>
        /// Builds a new row, so UjSzulo30Gyerek starts true and HozzatAzon stays 0 until the user
        /// picks a child.
        /// </summary>
        public EditableSzulo30GyerekRecord(berdataprovider DBClient, int DolgKod, Int32 SzkedvAzon,DateTime? szkedvtol ,DateTime? szkedvig)
        {
            dbclient = DBClient;
            m_Record = new Szulo30Gyerek();
            m_Record.dolg_kod = DolgKod;
            m_Record.szkedv_azon = SzkedvAzon;                        
            m_InEditMode = false;
            m_UjSzulo30Gyerek = true;
            m_szulokedvtol = szkedvtol;
            m_szulokedvig = szkedvig;

            // A new row defaults to code 1, the first entry of m_JogosultsagJogcimek.
            m_Record.szkedv_jogcim = 1;
        }
        /// <summary>
        /// Wraps an existing row without copying it, so edits land in the caller's object.
        /// </summary>
        public EditableSzulo30GyerekRecord(berdataprovider DBClient, Szulo30Gyerek szulogyerek, DateTime? szkedvtol, DateTime? szkedvig)
        {
            dbclient = DBClient;
            m_Record = szulogyerek;
            m_EredetiHozzatAzon = szulogyerek.hozzat_azon;
            m_InEditMode = false;
            m_UjSzulo30Gyerek = false;
            m_szulokedvtol = szkedvtol;
            m_szulokedvig = szkedvig;
        }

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
        public Szulo30Gyerek Record
        {
            get 
            {
                return m_Record;
            }
        }
        public static ObservableCollection<KodTablaClass> JogosultsagJogcimek
        {
            get
            {
                return m_JogosultsagJogcimek;
            }
        }
        public bool  UjSzulo30Gyerek
        {
            get
            {
                return m_UjSzulo30Gyerek;
            }
            set
            {
                if (m_UjSzulo30Gyerek == value)
                    return;
                m_UjSzulo30Gyerek = value;
                FirePropertyChanged("UjSzulo30Gyerek");
            }
        }
        public Int32 HozzatAzon
        {
            get
            {
                return m_Record.hozzat_azon;
            }
            set
            {
                if (m_Record.hozzat_azon == value)
                    return;

                m_Record.hozzat_azon = value;
                FirePropertyChanged("HozzatAzon");
                // HozzatNev depends on hozzat_azon, so bound controls showing the name must
                // refresh too.
                FirePropertyChanged("HozzatNev");

            }
        }       
        public string HozzatNev
        {
            get
            {
                // An id of 0 means no child is chosen; it returns an empty string without querying
                // the database.
                if (m_Record.hozzat_azon == 0)
                    return "";
                else
                    return dbclient.HozzatNevForCskedv(m_Record.hozzat_azon);
            }
        }        
        public Int16? JogosultsagJogcim
        {
            get
            {
                return m_Record.szkedv_jogcim;
            }
            set
            {
                // Both sides are compared as int?, so two nulls count as equal and raise no
                // notification.
                if ((int?)m_Record.szkedv_jogcim == (int?)value)
                    return;

                m_Record.szkedv_jogcim = value;
                FirePropertyChanged("JogosultsagJogcim");
                FirePropertyChanged("JogosultsagJogcimNev");
            }
        }
        public string JogosultsagJogcimNev
        {
            get
            {
                string ret = "";
                // This is a linear search of the static code list; it returns "" when the code is
                // null or not in the list.
                foreach (KodTablaClass  item in m_JogosultsagJogcimek)
                {
                    if ((int?)item.Kod == (int?)m_Record.szkedv_jogcim)
                    {
                        ret = item.Nev;
                        break;
                    }
                }
                return ret;
            }
        }
        public override void BeginEdit()
        {
            // Copies the four key fields into a separate object, so later changes to m_Record
            // leave the snapshot intact.
            m_Cache = new Szulo30Gyerek { dolg_kod = m_Record.dolg_kod, hozzat_azon = m_Record.hozzat_azon, szkedv_azon = m_Record.szkedv_azon, szkedv_jogcim = m_Record.szkedv_jogcim };
        }
        public override void CancelEdit()
        {
            // Copies the snapshot from BeginEdit back into the record; a prior BeginEdit is
            // required.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.hozzat_azon = m_Cache.hozzat_azon;
            m_Record.szkedv_azon = m_Cache.szkedv_azon;
            m_Record.szkedv_jogcim = m_Cache.szkedv_jogcim;
            m_Cache = null;
            FirePropertyChanged("HozzatAzon");
            FirePropertyChanged("HozzatNev");
            FirePropertyChanged("BakhminValt");
            FirePropertyChanged("JogosultsagJogcim");
            FirePropertyChanged("JogosultsagJogcimNev");
        }

        public override void EndEdit()
        {
            // The edits already sit in m_Record, so committing only drops the snapshot.
            m_Cache = null;
        }
        public string this[string propertyName]
        {
            get
            {
                // The IDataErrorInfo indexer that WPF binding calls per property; a name IsValid
                // does not handle yields null, meaning no error.
                return IsValid(propertyName);
            }
        }
        /// <summary>
        /// Used before saving; it runs the HozzatAzon check and hands back its message, returning
        /// true when there is none.
        /// </summary>
        public bool IsValid(ref string errormess)
        {
            errormess = IsValid("HozzatAzon");            
            return (String.IsNullOrEmpty(errormess));
        }

        private string IsValid(string propertyName)
        {
            string message = null;
            switch (propertyName)
            {
                case "HozzatAzon":

                    // The empty-selection check comes first, so no database query runs for id 0.
                    if (HozzatAzon == 0)
                    {
                        message = "Az eltartott kiválasztása kötelező!";
                        break;
                    }

                    // Rejects a child already linked to the same employee and allowance; the query
                    // is skipped when a record loaded for editing keeps its original child.
                    if (HozzatAzon != m_EredetiHozzatAzon && dbclient.Szulo30GyerekExists(m_Record.dolg_kod, m_Record.szkedv_azon, this.HozzatAzon))
                    {
                        message = "Ezt a gyereket már rögzítette a kedvezményhez!";                        
                        break;
                    }
                    
                    break;

            }
            // A null result means the property passed.
            return message;
        }
        public string Error
        {
            get
            {
                // No object-level error is reported; errors come only through the indexer.
                return null;
            }
        }
        /// <summary>
        /// A static list shared by all instances; the Kod values here are what szkedv_jogcim
        /// stores.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_JogosultsagJogcimek = new ObservableCollection<KodTablaClass>{
            new KodTablaClass{Kod = 1,Nev= "2022. december 31. után született gyermek" }
            ,new KodTablaClass{Kod = 2,Nev= "Magzatra tekintettel (a várandósság 91. napja 2022. december 31.utani nap) " }
            ,new KodTablaClass{Kod = 3,Nev= "2022. december 31. után örökbefogadott gyermek" }
        };
    }
}
