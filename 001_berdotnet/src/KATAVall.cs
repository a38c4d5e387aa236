/*
 * Maps the KATAVall entity of BerCegModel, keyed by a single Int32 vall_id, with a required string
 * vall_nev and three optional strings. The factory takes only the two required values and leaves
 * vall_adoszam, vall_szekhely and vall_megj null. Setters report the change to the EntityObject
 * tracker around SetValidValue, and only vall_id skips reporting for an unchanged value.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	[EdmEntityType(NamespaceName="BerCegModel", Name="KATAVall")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class KATAVall : EntityObject
	{
		public static KATAVall CreateKATAVall(global::System.Int32 vall_id, global::System.String vall_nev)
		{
			return new KATAVall() { vall_id = vall_id, vall_nev = vall_nev };
		}

		#region Primitive Properties
	
		/// <summary>
		/// vall_id alone identifies a row here. The same column name and type appear in the
		/// composite keys of KATASzamla, KATAKiegy and KapcsoltKATA.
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
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.String vall_nev
		{
			get
			{
				return _vall_nev;
			}
			set
			{
				ReportPropertyChanging("vall_nev");
				// Because false is passed here, assigning null throws, including through the
				// factory. The three string columns below pass true and accept null.
				_vall_nev = StructuralObject.SetValidValue(value, false, "vall_nev");
				ReportPropertyChanged("vall_nev");
			}
		}
		private global::System.String _vall_nev;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
		public global::System.String vall_adoszam
		{
			get
			{
				return _vall_adoszam;
			}
			set
			{
				ReportPropertyChanging("vall_adoszam");
				// Null is allowed and stored as is. The setter still reports a change even when
				// the old and new values match.
				_vall_adoszam = StructuralObject.SetValidValue(value, true, "vall_adoszam");
				ReportPropertyChanged("vall_adoszam");
			}
		}
		private global::System.String _vall_adoszam;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
		public global::System.String vall_szekhely
		{
			get
			{
				return _vall_szekhely;
			}
			set
			{
				ReportPropertyChanging("vall_szekhely");
				_vall_szekhely = StructuralObject.SetValidValue(value, true, "vall_szekhely");
				ReportPropertyChanged("vall_szekhely");
			}
		}
		private global::System.String _vall_szekhely;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
		public global::System.String vall_megj
		{
			get
			{
				return _vall_megj;
			}
			set
			{
				ReportPropertyChanging("vall_megj");
				_vall_megj = StructuralObject.SetValidValue(value, true, "vall_megj");
				ReportPropertyChanged("vall_megj");
			}
		}
		private global::System.String _vall_megj;

		#endregion

	}
}
