/*
 * Maps the KapcsoltKATA entity of BerCegModel, keyed by the Int32 pair vall_id and kapcs_id, with
 * a required DateTime kapcs_tol and a nullable DateTime kapcs_ig. The factory sets the three
 * required values and leaves kapcs_ig null. Setters notify the EntityObject change tracker around
 * SetValidValue, and the key setters skip equal values.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	[EdmEntityType(NamespaceName="BerCegModel", Name="KapcsoltKATA")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class KapcsoltKATA : EntityObject
	{
		public static KapcsoltKATA CreateKapcsoltKATA(global::System.Int32 vall_id, global::System.Int32 kapcs_id, global::System.DateTime kapcs_tol)
		{
			return new KapcsoltKATA() { vall_id = vall_id, kapcs_id = kapcs_id, kapcs_tol = kapcs_tol };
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
		public global::System.Int32 kapcs_id
		{
			get
			{
				return _kapcs_id;
			}
			set
			{
				if (_kapcs_id != value)
				{
					ReportPropertyChanging("kapcs_id");
					_kapcs_id = StructuralObject.SetValidValue(value, "kapcs_id");
					ReportPropertyChanged("kapcs_id");
				}
			}
		}
		private global::System.Int32 _kapcs_id;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.DateTime kapcs_tol
		{
			get
			{
				return _kapcs_tol;
			}
			set
			{
				// There is no guard here, so assigning the same kapcs_tol still reports a change.
				// Neither setter enforces any ordering between kapcs_tol and kapcs_ig.
				ReportPropertyChanging("kapcs_tol");
				_kapcs_tol = StructuralObject.SetValidValue(value, "kapcs_tol");
				ReportPropertyChanged("kapcs_tol");
			}
		}
		private global::System.DateTime _kapcs_tol;
	
		/// <summary>
		/// Declared as Nullable&lt;DateTime&gt;, so null is a valid stored value. SetValidValue's
		/// nullable overload passes it through, and IsNullable=true matches it in the model.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
		public global::System.Nullable<global::System.DateTime> kapcs_ig
		{
			get
			{
				return _kapcs_ig;
			}
			set
			{
				ReportPropertyChanging("kapcs_ig");
				_kapcs_ig = StructuralObject.SetValidValue(value, "kapcs_ig");
				ReportPropertyChanged("kapcs_ig");
			}
		}
		private global::System.Nullable<global::System.DateTime> _kapcs_ig;

		#endregion

	}
}
