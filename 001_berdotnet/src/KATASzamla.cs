/*
 * Maps the KATASzamla entity of BerCegModel, identified by the Int32 pair vall_id and szamla_id.
 * It has three required DateTime columns, a required string szamla_szam and two Decimal amounts.
 * Every property is non-nullable, so the factory takes all eight values. Each setter wraps
 * SetValidValue between ReportPropertyChanging and ReportPropertyChanged for the EntityObject
 * change tracker, and the two key setters do so only when the value differs.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	/// <summary>
	/// IsReference=true makes DataContractSerializer write each instance once and emit references
	/// for repeats, which also lets cyclic graphs serialize.
	/// </summary>
	[EdmEntityType(NamespaceName="BerCegModel", Name="KATASzamla")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class KATASzamla : EntityObject
	{
		public static KATASzamla CreateKATASzamla(global::System.Int32 vall_id, global::System.Int32 szamla_id, global::System.DateTime szamla_kiall_dat, global::System.String szamla_szam, global::System.DateTime szamla_fiz_hatarido, global::System.Decimal szamla_brutto, global::System.Decimal szamla_netto, global::System.DateTime szamla_rogzdat)
		{
			// Passing null for szamla_szam throws from its setter, because that setter always
			// calls SetValidValue with false. The keys cannot be null because they are Int32.
			return new KATASzamla() { vall_id = vall_id, szamla_id = szamla_id, szamla_kiall_dat = szamla_kiall_dat, szamla_szam = szamla_szam, szamla_fiz_hatarido = szamla_fiz_hatarido, szamla_brutto = szamla_brutto, szamla_netto = szamla_netto, szamla_rogzdat = szamla_rogzdat };
		}

		#region Primitive Properties
	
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
				// Equality guard: setting vall_id to its current value, for example from 5 to 5,
				// returns without any change notification.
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
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime szamla_kiall_dat
		{
			get
			{
				return _szamla_kiall_dat;
			}
			set
			{
				ReportPropertyChanging("szamla_kiall_dat");
				_szamla_kiall_dat = StructuralObject.SetValidValue(value, "szamla_kiall_dat");
				ReportPropertyChanged("szamla_kiall_dat");
			}
		}
		private global::System.DateTime _szamla_kiall_dat;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.String szamla_szam
		{
			get
			{
				return _szamla_szam;
			}
			set
			{
				ReportPropertyChanging("szamla_szam");
				// Unlike the key setters, this setter has no equality guard, so every assignment
				// is validated and reported, and null is rejected.
				_szamla_szam = StructuralObject.SetValidValue(value, false, "szamla_szam");
				ReportPropertyChanged("szamla_szam");
			}
		}
		private global::System.String _szamla_szam;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime szamla_fiz_hatarido
		{
			get
			{
				return _szamla_fiz_hatarido;
			}
			set
			{
				ReportPropertyChanging("szamla_fiz_hatarido");
				_szamla_fiz_hatarido = StructuralObject.SetValidValue(value, "szamla_fiz_hatarido");
				ReportPropertyChanged("szamla_fiz_hatarido");
			}
		}
		private global::System.DateTime _szamla_fiz_hatarido;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Decimal szamla_brutto
		{
			get
			{
				return _szamla_brutto;
			}
			set
			{
				// szamla_brutto and szamla_netto are stored as given, and no setter ties one to
				// the other.
				ReportPropertyChanging("szamla_brutto");
				_szamla_brutto = StructuralObject.SetValidValue(value, "szamla_brutto");
				ReportPropertyChanged("szamla_brutto");
			}
		}
		private global::System.Decimal _szamla_brutto;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Decimal szamla_netto
		{
			get
			{
				return _szamla_netto;
			}
			set
			{
				ReportPropertyChanging("szamla_netto");
				_szamla_netto = StructuralObject.SetValidValue(value, "szamla_netto");
				ReportPropertyChanged("szamla_netto");
			}
		}
		private global::System.Decimal _szamla_netto;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime szamla_rogzdat
		{
			get
			{
				return _szamla_rogzdat;
			}
			set
			{
				ReportPropertyChanging("szamla_rogzdat");
				// szamla_rogzdat is a separate required DateTime from szamla_kiall_dat and
				// szamla_fiz_hatarido. No setter orders these dates relative to each other.
				_szamla_rogzdat = StructuralObject.SetValidValue(value, "szamla_rogzdat");
				ReportPropertyChanged("szamla_rogzdat");
			}
		}
		private global::System.DateTime _szamla_rogzdat;

		#endregion

	}
}
