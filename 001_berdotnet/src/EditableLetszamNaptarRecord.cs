/*
 * Represents one day of a year in a headcount calendar grid, holding the date and the list of
 * worker ids for that day, or else a blank placeholder cell. Its values are fixed at construction
 * and exposed read-only, and the IEditableObject methods do nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableLetszamNaptarRecord : ModelBase, IEditableObject
    {
        int m_EvNapSorsz = 0;
        DateTime m_Datum;
        int m_Ev;
        int m_DolgozoDb = 0;

        berdataprovider dbclient = null;

        List<int> m_Dolgozok = null;

        short m_Fajta = 0; // 0: normál, 1: üres

        public EditableLetszamNaptarRecord(berdataprovider DBClient, int ev, int evnapsorsz, List<int> dolglist)
        {
            dbclient = DBClient;
            m_EvNapSorsz = evnapsorsz;
            // The count is taken once, here. The list is kept by reference, so later changes to it
            // show through Dolgozok but not in DolgozoDb. A null list throws from Count().
            m_DolgozoDb = dolglist.Count();
            m_Dolgozok = dolglist;
            m_Ev = ev;
            // evnapsorsz is 1-based. For ev 2024 and evnapsorsz 32, 1 January plus 31 days gives 1
            // February.
            m_Datum = new DateTime(ev, 1, 1).AddDays(evnapsorsz - 1);

            m_Fajta = 0;
        }

        /// <summary>
        /// Fenntartásos sor a rácsból. (üres sor)
        /// </summary>
        public EditableLetszamNaptarRecord()
        {
            // Leaves m_Datum at DateTime's default, so Honap and Nap return 1, DolgozoDb is 0 and
            // Dolgozok is null for such rows.
            m_Fajta = 1;
        }

        /// <summary>
        /// Dolgozók száma az adott napon KELLESZÁMÍTETT ÉRTÉK!
        /// </summary>
        public String DolgozoDbStr
        {
            get {
                // Only normal rows show a number; placeholder rows show an empty cell rather than
                // 0.
                switch (m_Fajta)
                {
                    case 0:
                        return m_DolgozoDb.ToString().Trim();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Dolgozók száma az adott napon KELLESZÁMÍTETT ÉRTÉK!
        /// </summary>
        public int DolgozoDb
        {
            get { return m_DolgozoDb; }
        }

        public int Honap
        {
            get { return m_Datum.Month; }
        }        

        public String NapStr
        {
            get {
                switch (m_Fajta)
                {
                    case 0:
                        return m_Datum.Day.ToString().Trim();
                    case 1:
                        return string.Empty;
                    case 2:
                        return string.Empty;
                    default:
                        return string.Empty;
                }
               
            }
        }

        public int Nap
        {
            get { return m_Datum.Day; }
        }

        public int Evnapsorsz
        {
            get { return m_EvNapSorsz; }
        }

        public DateTime Datum
        {
            get { return m_Datum; }
        }

        public List<int> Dolgozok
        {
            get { return m_Dolgozok; }
        }

        /// <summary>
        /// No snapshot is kept, because the record has no settable state to roll back.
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
