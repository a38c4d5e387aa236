/*
 * Maps the KATANAVSzamla entity of BerCegModel, keyed by two strings, transactionid and
 * invoicenumber, plus a required Int16 smallbusiness. Both key setters pass false to SetValidValue
 * so that null is rejected. Like the other keys in this model, they skip reporting when the value
 * is unchanged.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	[EdmEntityType(NamespaceName="BerCegModel", Name="KATANAVSzamla")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class KATANAVSzamla : EntityObject
	{
		public static KATANAVSzamla CreateKATANAVSzamla(global::System.String transactionid, global::System.String invoicenumber, global::System.Int16 smallbusiness)
		{
			// The key setters compare before they validate. As a result, a null transactionid or
			// invoicenumber given here equals the initial null and is stored without error, while
			// a non-null string is checked and reported.
			return new KATANAVSzamla() { transactionid = transactionid, invoicenumber = invoicenumber, smallbusiness = smallbusiness };
		}

		#region Primitive Properties
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.String transactionid
		{
			get
			{
				return _transactionid;
			}
			set
			{
				if (_transactionid != value)
				{
					ReportPropertyChanging("transactionid");
					_transactionid = StructuralObject.SetValidValue(value, false, "transactionid");
					ReportPropertyChanged("transactionid");
				}
			}
		}
		private global::System.String _transactionid;
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.String invoicenumber
		{
			get
			{
				return _invoicenumber;
			}
			set
			{
				if (_invoicenumber != value)
				{
					ReportPropertyChanging("invoicenumber");
					_invoicenumber = StructuralObject.SetValidValue(value, false, "invoicenumber");
					ReportPropertyChanged("invoicenumber");
				}
			}
		}
		private global::System.String _invoicenumber;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Int16 smallbusiness
		{
			get
			{
				return _smallbusiness;
			}
			set
			{
				// Reports on every assignment, even when the value is the same.
				ReportPropertyChanging("smallbusiness");
				_smallbusiness = StructuralObject.SetValidValue(value, "smallbusiness");
				ReportPropertyChanged("smallbusiness");
			}
		}
		private global::System.Int16 _smallbusiness;

		#endregion

	}
}
