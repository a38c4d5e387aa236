/*
 * Maps the BerKozosModel entity Alapsz onto an Entity Framework EntityObject keyed by alapsz_tol
 * alone, with alapsz_ig and alapsz_nap as required non-key values. CreateAlapsz fills all three
 * through their setters. Each setter reports the change before and after storing the value so the
 * change tracker can record it. Only the key setter skips equal values; the other two report on
 * every assignment.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BerKozosModel", Name="Alapsz")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Alapsz : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Alapsz object.
        /// </summary>
        /// <param name="alapsz_tol">Initial value of the alapsz_tol property.</param>
        /// <param name="alapsz_ig">Initial value of the alapsz_ig property.</param>
        /// <param name="alapsz_nap">Initial value of the alapsz_nap property.</param>
        public static Alapsz CreateAlapsz(global::System.Int16 alapsz_tol, global::System.Int16 alapsz_ig, global::System.Int64 alapsz_nap)
        {
            // All three fields begin at 0 here, so passing 0 for alapsz_tol raises no
            // notification, while alapsz_ig and alapsz_nap are reported whatever value is passed.
            Alapsz alapsz = new Alapsz();
            alapsz.alapsz_tol = alapsz_tol;
            alapsz.alapsz_ig = alapsz_ig;
            alapsz.alapsz_nap = alapsz_nap;
            return alapsz;
        }

        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 alapsz_tol
        {
            get
            {
                return _alapsz_tol;
            }
            set
            {
                // This check keeps the key setter quiet on an unchanged value; without it,
                // reassigning the same key would still be reported as changing.
                if (_alapsz_tol != value)
                {
                    ReportPropertyChanging("alapsz_tol");
                    _alapsz_tol = StructuralObject.SetValidValue(value, "alapsz_tol");
                    ReportPropertyChanged("alapsz_tol");
                }
            }
        }
        private global::System.Int16 _alapsz_tol;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 alapsz_ig
        {
            get
            {
                return _alapsz_ig;
            }
            set
            {
                // No equality guard here, so writing the stored value again, such as 10 over 10,
                // still raises both notifications.
                ReportPropertyChanging("alapsz_ig");
                _alapsz_ig = StructuralObject.SetValidValue(value, "alapsz_ig");
                ReportPropertyChanged("alapsz_ig");
            }
        }
        private global::System.Int16 _alapsz_ig;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 alapsz_nap
        {
            get
            {
                return _alapsz_nap;
            }
            set
            {
                ReportPropertyChanging("alapsz_nap");
                _alapsz_nap = StructuralObject.SetValidValue(value, "alapsz_nap");
                ReportPropertyChanged("alapsz_nap");
            }
        }
        /// <summary>
        /// Int64, unlike the Int16 columns beside it, so the stored value can go past 32767.
        /// </summary>
        private global::System.Int64 _alapsz_nap;

        #endregion

    }
}
