/*
 * Defines the Entity Framework entity for EUTorz in BerKozosModel. It is keyed by the string
 * eu_azon and also requires the non-key string eu_nev. The key setter notifies only on a change.
 * The eu_nev setter always notifies and rejects null through SetValidValue. CreateEUTorz fills
 * both values.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="EUTorz")]
    public partial class EUTorz : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new EUTorz object.
        /// </summary>
        /// <param name="eu_azon">Initial value of the eu_azon property.</param>
        /// <param name="eu_nev">Initial value of the eu_nev property.</param>
        public static EUTorz CreateEUTorz(global::System.String eu_azon, global::System.String eu_nev)
        {
            EUTorz eUTorz = new EUTorz();
            // This is a key setter: a null argument on a new object is skipped by the equality
            // guard.
            eUTorz.eu_azon = eu_azon;
            // eu_nev has no guard, so a null argument reaches SetValidValue and throws
            // ConstraintException before the object is returned.
            eUTorz.eu_nev = eu_nev;
            return eUTorz;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eu_azon
        {
            get
            {
                return _eu_azon;
            }
            set
            {
                // Only real changes to the key reach the hooks and the tracker.
                if (_eu_azon != value)
                {
                    Oneu_azonChanging(value);
                    ReportPropertyChanging("eu_azon");
                    _eu_azon = StructuralObject.SetValidValue(value, false, "eu_azon");
                    ReportPropertyChanged("eu_azon");
                    Oneu_azonChanged();
                }
            }
        }
        private global::System.String _eu_azon;
        partial void Oneu_azonChanging(global::System.String value);
        partial void Oneu_azonChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String eu_nev
        {
            get
            {
                return _eu_nev;
            }
            set
            {
                Oneu_nevChanging(value);
                ReportPropertyChanging("eu_nev");
                // false forbids null. If this throws, Oneu_nevChanging and ReportPropertyChanging
                // have already run, while the field, ReportPropertyChanged and Oneu_nevChanged are
                // left untouched.
                _eu_nev = StructuralObject.SetValidValue(value, false, "eu_nev");
                ReportPropertyChanged("eu_nev");
                Oneu_nevChanged();
            }
        }
        private global::System.String _eu_nev;
        partial void Oneu_nevChanging(global::System.String value);
        partial void Oneu_nevChanged();

        #endregion

    
    }
}
