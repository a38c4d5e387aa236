/*
 * One right with jognev, the pager and jogkod codes, a van flag and a validity range from ervkezd
 * to an optional ervveg. Each value sits in a private field behind a get/set property with no
 * checks or change notification.
 */
using System;

namespace berdotnet
{
    public class UserJog
    {
        private string _jognev = string.Empty;
        private Int16 _pager = 0;
        private Int16 _jogkod = 0;
        private bool _van = false;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, 0001-01-01, until a real start is set.
        /// </summary>
        private DateTime _ervkezd = new DateTime();
        /// <summary>
        /// new DateTime?() is null, so a right starts with no end date.
        /// </summary>
        private DateTime? _ervveg = new DateTime?();

        public string jognev
        {
            get
            {
                return _jognev;
            }
            set
            {
                _jognev = value;
            }
        }
        public Int16 pager
        {
            get
            {
                return _pager;
            }
            set
            {
                _pager = value;
            }
        }
        public Int16 jogkod
        {
            get
            {
                return _jogkod;
            }
            set
            {
                _jogkod = value;
            }
        }
        public bool van
        {
            get
            {
                return _van;
            }
            set
            {
                _van = value;
            }
        }
        public DateTime ervkezd
        {
            get
            {
                return _ervkezd;
            }
            set
            {
                _ervkezd = value;
            }
        }
        public DateTime? ervveg
        {
            get
            {
                return _ervveg;
            }
            set
            {
                _ervveg = value;
            }
        }
    }
}
