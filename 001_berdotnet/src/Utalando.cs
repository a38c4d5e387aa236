/*
 * An Entity Framework EntityObject that maps the Utalando entity type of BerKozosModel and is
 * keyed by the pair ev and utalando_azon. Every setter brackets its assignment with
 * ReportPropertyChanging and ReportPropertyChanged so the object-state tracking records the edit,
 * and passes the value through StructuralObject.SetValidValue. The two key setters skip unchanged
 * values. The non-key setters report a change even when the same value is assigned again.
 * CreateUtalando fills in only the key, leaving every other property at its default.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "BerKozosModel", Name = "Utalando")]
    public class Utalando : EntityObject
    {
        /// <summary>
        /// The factory sets only the two key properties, so a new instance has null text fields and
        /// a null utalando_gyakor.
        /// </summary>
        public static Utalando CreateUtalando(short ev, int utalando_azon)
        {
            Utalando utalando = new Utalando();
            utalando.ev = ev;
            utalando.utalando_azon = utalando_azon;
            return utalando;
        }

        /// <summary>
        /// This is part of the composite entity key, and it is non-nullable.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public short ev
        {
            get
            {
                return _ev;
            }
            set
            {
                // Key properties compare first and report nothing for an equal value. The non-key
                // setters below have no such check.
                if (_ev != value)
                {
                    ReportPropertyChanging("ev");
                    // For a non-nullable short, SetValidValue returns the value unchanged, but the
                    // call keeps the same pattern as the other setters.
                    _ev = StructuralObject.SetValidValue(value, "ev");
                    ReportPropertyChanged("ev");
                }
            }
        }
        private short _ev;

        /// <summary>
        /// This is the second half of the composite key. Together with ev, it must identify one
        /// row.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int utalando_azon
        {
            get
            {
                return _utalando_azon;
            }
            set
            {
                // Assigning the current value is a no-op and raises no change notifications.
                if (_utalando_azon != value)
                {
                    ReportPropertyChanging("utalando_azon");
                    _utalando_azon = StructuralObject.SetValidValue(value, "utalando_azon");
                    ReportPropertyChanged("utalando_azon");
                }
            }
        }
        private int _utalando_azon;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_megnev
        {
            get
            {
                return _utalando_megnev;
            }
            set
            {
                ReportPropertyChanging("utalando_megnev");
                // The true argument allows null, so clearing this text is accepted instead of
                // raising a constraint error.
                _utalando_megnev = StructuralObject.SetValidValue(value, true, "utalando_megnev");
                ReportPropertyChanged("utalando_megnev");
            }
        }
        private string _utalando_megnev;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_kedvezmenyezett
        {
            get
            {
                return _utalando_kedvezmenyezett;
            }
            set
            {
                // Even an identical string triggers the changing and changed notifications,
                // because no equality check comes first.
                ReportPropertyChanging("utalando_kedvezmenyezett");
                _utalando_kedvezmenyezett = StructuralObject.SetValidValue(value, true, "utalando_kedvezmenyezett");
                ReportPropertyChanged("utalando_kedvezmenyezett");
            }
        }
        private string _utalando_kedvezmenyezett;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_szamla
        {
            get
            {
                return _utalando_szamla;
            }
            set
            {
                // This is a nullable text column, and null is passed through just like in the
                // other string setters.
                ReportPropertyChanging("utalando_szamla");
                _utalando_szamla = StructuralObject.SetValidValue(value, true, "utalando_szamla");
                ReportPropertyChanged("utalando_szamla");
            }
        }
        private string _utalando_szamla;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<short> utalando_gyakor
        {
            get
            {
                return _utalando_gyakor;
            }
            set
            {
                ReportPropertyChanging("utalando_gyakor");
                // This overload handles the nullable short and, like the others, passes the value
                // through after validation.
                _utalando_gyakor = StructuralObject.SetValidValue(value, "utalando_gyakor");
                ReportPropertyChanged("utalando_gyakor");
            }
        }
        private Nullable<short> _utalando_gyakor;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_keplet
        {
            get
            {
                return _utalando_keplet;
            }
            set
            {
                ReportPropertyChanging("utalando_keplet");
                // The same nullable text pattern applies: null is accepted, and every assignment
                // is reported to the tracker.
                _utalando_keplet = StructuralObject.SetValidValue(value, true, "utalando_keplet");
                ReportPropertyChanged("utalando_keplet");
            }
        }
        private string _utalando_keplet;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_kerek
        {
            get
            {
                return _utalando_kerek;
            }
            set
            {
                // A nullable string column, stored exactly as assigned once SetValidValue accepts
                // null.
                ReportPropertyChanging("utalando_kerek");
                _utalando_kerek = StructuralObject.SetValidValue(value, true, "utalando_kerek");
                ReportPropertyChanged("utalando_kerek");
            }
        }
        private string _utalando_kerek;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string utalando_kozlemeny
        {
            get
            {
                return _utalando_kozlemeny;
            }
            set
            {
                // This is the last mapped column. It follows the same report, validate and store
                // order, and changing that order would hide the edit from the tracker.
                ReportPropertyChanging("utalando_kozlemeny");
                _utalando_kozlemeny = StructuralObject.SetValidValue(value, true, "utalando_kozlemeny");
                ReportPropertyChanged("utalando_kozlemeny");
            }
        }
        private string _utalando_kozlemeny;
    }
}
