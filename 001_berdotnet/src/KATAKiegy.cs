/*
 * Maps the KATAKiegy entity of BerCegModel, a row identified by three Int32 keys: vall_id,
 * szamla_id and kiegy_id. It carries two Decimal amounts, kiegy_brutto and kiegy_netto, and two
 * DateTime columns. All seven properties are non-nullable, and the factory fills every one of
 * them. Writes go through EntityObject change reporting, and only the three key setters compare
 * first and skip reporting for equal values.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	[EdmEntityType(NamespaceName="BerCegModel", Name="KATAKiegy")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class KATAKiegy : EntityObject
	{
		/// <summary>
		/// Because every column is required, this factory acts as the full constructor. The object
		/// initializer runs each setter in the listed order on an unattached instance.
		/// </summary>
		public static KATAKiegy CreateKATAKiegy(global::System.Int32 vall_id, global::System.Int32 szamla_id, global::System.Int32 kiegy_id, global::System.DateTime kiegy_dat, global::System.Decimal kiegy_brutto, global::System.Decimal kiegy_netto, global::System.DateTime kiegy_rogzdat)
		{
			return new KATAKiegy() { vall_id = vall_id, szamla_id = szamla_id, kiegy_id = kiegy_id, kiegy_dat = kiegy_dat, kiegy_brutto = kiegy_brutto, kiegy_netto = kiegy_netto, kiegy_rogzdat = kiegy_rogzdat };
		}

		#region Primitive Properties
	
		/// <summary>
		/// vall_id and szamla_id have the same names and Int32 types as the key of KATASzamla.
		/// kiegy_id is the third part of this composite key, so two rows may share the first pair
		/// as long as kiegy_id differs.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.Int32 vall_id
		{
			get
			{
				return _vall_id;
			}
			set
			{
				if (_vall_id != value)
				{
					ReportPropertyChanging("vall_id");
					_vall_id = StructuralObject.SetValidValue(value, "vall_id");
					ReportPropertyChanged("vall_id");
				}
			}
		}
		private global::System.Int32 _vall_id;
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.Int32 szamla_id
		{
			get
			{
				return _szamla_id;
			}
			set
			{
				if (_szamla_id != value)
				{
					ReportPropertyChanging("szamla_id");
					_szamla_id = StructuralObject.SetValidValue(value, "szamla_id");
					ReportPropertyChanged("szamla_id");
				}
			}
		}
		private global::System.Int32 _szamla_id;
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.Int32 kiegy_id
		{
			get
			{
				return _kiegy_id;
			}
			set
			{
				if (_kiegy_id != value)
				{
					ReportPropertyChanging("kiegy_id");
					_kiegy_id = StructuralObject.SetValidValue(value, "kiegy_id");
					ReportPropertyChanged("kiegy_id");
				}
			}
		}
		private global::System.Int32 _kiegy_id;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime kiegy_dat
		{
			get
			{
				return _kiegy_dat;
			}
			set
			{
				ReportPropertyChanging("kiegy_dat");
				_kiegy_dat = StructuralObject.SetValidValue(value, "kiegy_dat");
				ReportPropertyChanged("kiegy_dat");
			}
		}
		private global::System.DateTime _kiegy_dat;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Decimal kiegy_brutto
		{
			get
			{
				return _kiegy_brutto;
			}
			set
			{
				// The two Decimal amounts are set independently, and no setter relates
				// kiegy_brutto to kiegy_netto.
				ReportPropertyChanging("kiegy_brutto");
				_kiegy_brutto = StructuralObject.SetValidValue(value, "kiegy_brutto");
				ReportPropertyChanged("kiegy_brutto");
			}
		}
		private global::System.Decimal _kiegy_brutto;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Decimal kiegy_netto
		{
			get
			{
				return _kiegy_netto;
			}
			set
			{
				ReportPropertyChanging("kiegy_netto");
				_kiegy_netto = StructuralObject.SetValidValue(value, "kiegy_netto");
				ReportPropertyChanged("kiegy_netto");
			}
		}
		private global::System.Decimal _kiegy_netto;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime kiegy_rogzdat
		{
			get
			{
				return _kiegy_rogzdat;
			}
			set
			{
				// kiegy_rogzdat is required like kiegy_dat. As a DateTime value type it can never
				// be null, so an instance built without the factory holds default(DateTime) until
				// this is set.
				ReportPropertyChanging("kiegy_rogzdat");
				_kiegy_rogzdat = StructuralObject.SetValidValue(value, "kiegy_rogzdat");
				ReportPropertyChanged("kiegy_rogzdat");
			}
		}
		private global::System.DateTime _kiegy_rogzdat;

		#endregion

	}
}
