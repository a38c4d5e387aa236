/*
 * Declares the Beoszta entity of BerCegModel, keyed by the Int32 beosztas_azon. It has a required
 * string beosztas_nev, a nullable string beosztas_megjegyz and a nullable Decimal beosztas_ora.
 * Each setter pairs the partial Changing and Changed hooks with the EntityObject change reports,
 * and validates through StructuralObject.SetValidValue before storing. The factory sets the key
 * and the required string.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
    {
    [EdmEntityTypeAttribute(NamespaceName="BerCegModel", Name="Beoszta")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Beoszta : EntityObject
        {
        /// <summary>
        /// Passing null for beosztas_nev makes the setter throw a ConstraintException, while an
        /// empty string is accepted.
        /// </summary>
        public static Beoszta CreateBeoszta(global::System.Int32 beosztas_azon, global::System.String beosztas_nev)
            {
            Beoszta beoszta=new Beoszta();
            beoszta.beosztas_azon=beosztas_azon;
            beoszta.beosztas_nev=beosztas_nev;
            return beoszta;
            }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 beosztas_azon
            {
            get
                {
                return _beosztas_azon;
                }
            set
                {
                // Reassigning the same key value, such as 3 over 3, reports nothing, while 4 over
                // 3 runs the whole notification sequence.
                if (_beosztas_azon!=value)
                    {
                    Onbeosztas_azonChanging(value);
                    ReportPropertyChanging("beosztas_azon");
                    _beosztas_azon=StructuralObject.SetValidValue(value, "beosztas_azon");
                    ReportPropertyChanged("beosztas_azon");
                    Onbeosztas_azonChanged();
                    }
                }
            }
        private global::System.Int32 _beosztas_azon;
        partial void Onbeosztas_azonChanging(global::System.Int32 value);
        partial void Onbeosztas_azonChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String beosztas_nev
            {
            get
                {
                return _beosztas_nev;
                }
            set
                {
                // The hook runs even for a null value, before SetValidValue throws on it. An
                // implementation may therefore see a value that is then rejected.
                OnbeosztasnevChanging(value);
                ReportPropertyChanging("beosztas_nev");
                // false makes this string required, unlike beosztas_megjegyz.
                _beosztas_nev=StructuralObject.SetValidValue(value, false, "beosztas_nev");
                ReportPropertyChanged("beosztas_nev");
                OnbeosztasnevChanged();
                }
            }
        private global::System.String _beosztas_nev;
        partial void OnbeosztasnevChanging(global::System.String value);
        partial void OnbeosztasnevChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String beosztas_megjegyz
            {
            get
                {
                return _beosztas_megjegyz;
                }
            set
                {
                OnbeosztasmegjegyzChanging(value);
                ReportPropertyChanging("beosztas_megjegyz");
                // This string is nullable, so both null and the empty string are stored.
                _beosztas_megjegyz=StructuralObject.SetValidValue(value, true, "beosztas_megjegyz");
                ReportPropertyChanged("beosztas_megjegyz");
                OnbeosztasmegjegyzChanged();
                }
            }
        private global::System.String _beosztas_megjegyz;
        partial void OnbeosztasmegjegyzChanging(global::System.String value);
        partial void OnbeosztasmegjegyzChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> beosztas_ora
            {
            get
                {
                return _beosztas_ora;
                }
            set
                {
                // There is no equality guard here, so each assignment, even of the current value,
                // raises both notifications.
                OnbeosztasoraChanging(value);
                ReportPropertyChanging("beosztas_ora");
                // SetValidValue applies no range to a nullable Decimal, so negative values such as
                // -1.5 are stored unchanged, and null leaves the property unset.
                _beosztas_ora=StructuralObject.SetValidValue(value, "beosztas_ora");
                ReportPropertyChanged("beosztas_ora");
                OnbeosztasoraChanged();
                }
            }
        private Nullable<global::System.Decimal> _beosztas_ora;
        partial void OnbeosztasoraChanging(Nullable<global::System.Decimal> value);
        partial void OnbeosztasoraChanged();
        }
    }
