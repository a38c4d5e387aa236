/*
 * Defines an Entity Framework entity of the BerCegModel model, identified by the pair ev and
 * jogcimkod, with one required Int16 column, nemlatszik. Each setter wraps SetValidValue between
 * ReportPropertyChanging and ReportPropertyChanged so that the inherited EntityObject change
 * tracking sees the edit. The two key setters skip all of this when the new value equals the
 * current one.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace berdotnet
{
	[EdmEntityType(NamespaceName="BerCegModel", Name="JogcimMegjel")]
	[Serializable]
	[DataContract(IsReference=true)]
	public class JogcimMegjel : EntityObject
	{
		public static JogcimMegjel CreateJogcimMegjel(global::System.Int16 ev, global::System.String jogcimkod, global::System.Int16 nemlatszik)
		{
			// Fills an unattached instance through the setters. A null jogcimkod is stored here
			// without error: the key setter's guard sees it equal to the initial null and never
			// reaches SetValidValue.
			return new JogcimMegjel() { ev = ev, jogcimkod = jogcimkod, nemlatszik = nemlatszik };
		}

		#region Primitive Properties
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.Int16 ev
		{
			get
			{
				return _ev;
			}
			set
			{
				if (_ev != value)
				{
					ReportPropertyChanging("ev");
					_ev = StructuralObject.SetValidValue(value, "ev");
					ReportPropertyChanged("ev");
				}
			}
		}
		private global::System.Int16 _ev;
	
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember()]
		public global::System.String jogcimkod
		{
			get
			{
				return _jogcimkod;
			}
			set
			{
				if (_jogcimkod != value)
				{
					ReportPropertyChanging("jogcimkod");
					// Passing false makes SetValidValue reject null for this key column.
					_jogcimkod = StructuralObject.SetValidValue(value, false, "jogcimkod");
					ReportPropertyChanged("jogcimkod");
				}
			}
		}
		private global::System.String _jogcimkod;
	
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
		public global::System.Int16 nemlatszik
		{
			get
			{
				return _nemlatszik;
			}
			set
			{
				ReportPropertyChanging("nemlatszik");
				_nemlatszik = StructuralObject.SetValidValue(value, "nemlatszik");
				ReportPropertyChanged("nemlatszik");
			}
		}
		private global::System.Int16 _nemlatszik;

		#endregion

	}
}
