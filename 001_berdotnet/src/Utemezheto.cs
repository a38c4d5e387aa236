/*
 * Entity Framework entity keyed by the integer kod, with an optional text field megnevezes. Both
 * setters wrap the store in ReportPropertyChanging/ReportPropertyChanged so the ObjectContext can
 * track edits, and bracket it with partial hooks that other parts of the class may implement.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
    [Serializable()]
    [EdmEntityType(NamespaceName = "BerCegModel", Name = "Utemezheto")]
    [DataContract(IsReference = true)]
    public partial class Utemezheto : EntityObject
    {
        /// <summary>
        /// Sets only the key; megnevezes stays null, which its mapping allows.
        /// </summary>
        public static Utemezheto CreateUtemezheto(global::System.Int32 kod)
        {
            Utemezheto utemezheto = new Utemezheto();
            utemezheto.kod = kod;
            return utemezheto;
        }
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 kod
        {
            get
            {
                return _kod;
            }
            set
            {
                // An equal key skips every notification and hook, whereas megnevezes reports even
                // a same-value assignment.
                if (_kod != value)
                {
                    kodChanging(value);
                    ReportPropertyChanging("kod");
                    _kod = StructuralObject.SetValidValue(value, "kod");
                    ReportPropertyChanged("kod");
                    kodChanged();
                }
            }
        }
        private global::System.Int32 _kod;
        /// <summary>
        /// If no other part of the partial class implements these hooks, calls to them do nothing.
        /// </summary>
        partial void kodChanging(global::System.Int32 value);
        partial void kodChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String megnevezes
        {
            get
            {
                return _megnevezes;
            }
            set
            {
                megnevezesChanging(value);
                ReportPropertyChanging("megnevezes");
                // The true argument permits null, matching IsNullable=true above.
                _megnevezes = StructuralObject.SetValidValue(value, true, "megnevezes");
                ReportPropertyChanged("megnevezes");
                megnevezesChanged();
            }
        }
        private global::System.String _megnevezes;
        partial void megnevezesChanging(global::System.String value);
        partial void megnevezesChanged();
    }
}
