/*
 * Holds a function's return type, length, precision and scale for display in a globalized property
 * grid. The return type defaults to the first entry of the data type list. PropertyFilter shows
 * Length, Precision and Scale only when that type needs them, and it works this out from the type
 * on every call.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Settings;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Function {
	public sealed class FunctionProperties : GlobalizedObject {
		private ITrl dataType;
		private ITrl trl;
		private IConnection connection;
		private int length;
		private int precision;
		private int scale;
		private bool lengthVisible;
		private bool precisionVisible;
		private bool scaleVisible;

		public FunctionProperties(ITrl trl) {
			this.trl = trl;
			// The connection is captured once here, and a null trl throws here.
			connection = trl.Connection;
		}

		[TrlEditorAttribute("DataTypeList",
			 TrlDisplayType.Normal), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor),
				  typeof(System.Drawing.Design.UITypeEditor)), GlobalizedName("Return Data Type"),
		 GlobalizedCategory(" General"), PropertyChange(true), PropertyOrder(2), GlobalizedDescription(
			  "Return data type.")]
		public ITrl ReturnType {
			get {
				if (dataType == null) {
					// The first listed type becomes the stored default, so the list is queried
					// only while no type is set.
					var dataTrl = (DataTypeListTrl)DataTypeList;
					dataType = dataTrl.GetTrls()[0];
				}
				return dataType;
			}
			set {
				if (dataType != value) {
					dataType = value;
					// The setter only turns the visibility flags on, and PropertyFilter recomputes
					// them from the type, which can turn them off again. A value that is not a
					// DataTypeTrl fails these casts.
					if (((DataTypeTrl)dataType).VariableLength)
						lengthVisible = true;

					if (((DataTypeTrl)dataType).Precision != null)
						precisionVisible = true;

					if (((DataTypeTrl)dataType).Scale != null)
						scaleVisible = true;

					// This is raised only when the type actually changes, after the flags have
					// been updated.
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		[Browsable(false)]
		public ITrl DataTypeList => new DataTypeListTrl(trl.Parser.Schema, connection, InitSql.ListDatatypes);

		[GlobalizedName("Length"), GlobalizedCategory(" General"), PropertyOrder(3), GlobalizedDescription(
			 "The length of the column.")]
		public int Length {
			get { return length; }
			set { length = value; }
		}

		[Browsable(false)]
		public bool LengthVisible {
			get { return lengthVisible; }
		}
		

		[GlobalizedName("Precision"), GlobalizedCategory(" General"), PropertyOrder(3),
		 GlobalizedDescription("The precision of the column.")]
		public int Precision {
			get { return precision; }
			set { precision = value; }
		}

		[Browsable(false)]
		public bool PrecisionVisible
		{
			get { return precisionVisible; }
		}
		
		[GlobalizedName("Scale"), GlobalizedCategory(" General"), PropertyOrder(4),
		 GlobalizedDescription("The scale of the column.")]
		public int Scale {
			get { return scale; }
			set { scale = value; }
		}

		[Browsable(false)]
		public bool ScaleVisible {
			get { return scaleVisible; }
		}

		/// <summary>
		/// Length, Precision and Scale get a result derived from the current return type, and their
		/// flags are refreshed as a side effect; every other property gets true.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp) {
			switch (oProp.Name) {
				case "Length":
					lengthVisible = LengthRequiredDataType();
					return lengthVisible;
				case "Precision":
					precisionVisible = PrecisionRequiredDataType();
					return precisionVisible;
				case "Scale":
					scaleVisible = ScaleRequiredDataType();
					return scaleVisible;
			}
			return true;
		}

		/// <summary>
		/// returns true if Length is required for the data type
		/// </summary>
		bool LengthRequiredDataType() {
			var dataTypeTrl = (DataTypeTrl)ReturnType;
			// User-defined types never need length, precision or scale. For built-in types, length
			// depends on VariableLength, and precision and scale depend on whether the type
			// defines them.
			return !dataTypeTrl.IsUserType && (dataTypeTrl.VariableLength);
		}

		/// <summary>
		/// returns true if Precision is required for the data type
		/// </summary>
		bool PrecisionRequiredDataType() {
			var dataTypeTrl = (DataTypeTrl)ReturnType;
			if (dataTypeTrl.IsUserType)
				return false;
			return (dataTypeTrl.Precision != null);
		}

		/// <summary>
		/// returns true if Scale is required for the data type
		/// </summary>
		bool ScaleRequiredDataType() {
			var dataTypeTrl = (DataTypeTrl)ReturnType;
			if (dataTypeTrl.IsUserType)
				return false;
			return (dataTypeTrl.Scale != null);
		}
	}
}
