using System.Windows;

namespace berdotnet
{
    /// <summary>
    /// Task row used for checking monthly tasks, identified by year, month and task code. Its
    /// setters raise no notifications.
    /// </summary>
    public class feladatadat
    {
        private int id = 0;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private int ev = 0;
        public int Ev
        {
            get
            {
                return ev;
            }
            set
            {
                ev = value;
            }
        }
        private int honap = 0;
        public int Honap
        {
            get
            {
                return honap;
            }
            set
            {
                honap = value;
            }
        }
        private int feladat = 0;
        public int Feladat
        {
            get
            {
                return feladat;
            }
            set
            {
                feladat = value;
            }
        }
        private bool teljesitve = false;
        public bool Teljesitve
        {
            get
            {
                return teljesitve;
            }
            set
            {

                teljesitve = value;
            }
        }
        private string feladatnev;
        public string Feladatnev
        {
            get
            {
                return feladatnev;
            }
            set
            {
                feladatnev = value;
            }
        }

        /// <summary>
        /// Ordering key for displaying tasks.
        /// </summary>
        private short sorrend = 0;
        public short Sorrend
        {
            get
            {
                return sorrend;
            }
            set
            {
                sorrend = value;
            }
        }
    }
}
