/*
 * Exposes one lazily created shared KSH object and two static observable collections of
 * KodTablaStringClass items, each read through a get-only property.
 */
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class KSH
    {
        private static KSH instance;
        public KSH()
        {
        }
        public static KSH Instance
        {
            get
            {
                // The first read of Instance creates the object, and later reads return that same
                // object.
                if (instance == null)
                {
                    instance = new KSH();
                }
                return instance;
            }
        }

        private static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> m_KSHIskVeg;
        /// <summary>
        /// There is only a getter, so callers can change the collection's items but this property
        /// gives no way to replace the collection itself.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> KSHIskVeg
        {
            get
            {
                return m_KSHIskVeg;
            }
        }
        private static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> m_KSHTelepules;
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaStringClass> KSHTelepules
        {
            get
            {
                return m_KSHTelepules;
            }
        }
    }
}
