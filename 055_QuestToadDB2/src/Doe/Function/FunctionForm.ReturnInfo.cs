/*
 * Fills the function form's scalar return-type editor from a loaded DB2 function's return
 * parameter. For external scalar functions it also fills the CAST FROM type. The catalog type
 * indicator becomes an upper-case display name, and special kinds are renamed to the editor's
 * labels. Type lists are then rebuilt with a parser built from the connection's type definitions.
 * The stored precision and scale go into size, precision, scale or LOB-unit fields depending on
 * the type, and the cast block repeats these steps on the cast-suffixed fields.
 */
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Data.DB2.Admin;
using Quest.Toad.DB2.Doe.Function;
using Quest.Toad.DB2.Doe.Function.Reports;
using Quest.Toad.PluginMgr;
using Quest.Toad.Trl;
using System;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.Function {
	public sealed partial class FunctionForm : DB2BaseDoeForm {
		#region Method

		/// <summary>
		/// When the return type is not a CNS2Parameter_UDB, the method returns at once and the
		/// editor keeps whatever values it already had.
		/// </summary>
		private void LoadRetInfo(CNS2Function_UDB function) {
			CNS2Parameter_UDB returnType = function.ReturnType as CNS2Parameter_UDB;
			if(returnType == null) {
				return;
			}

			TrlParser trlParser = new TrlParser(Connection.TypeTrl);
			// The indicator's name is trimmed and upper-cased, so "CHAR" is renamed to "CHARACTER"
			// below, and names with no case in the switch stay as they are.
			scalarProperties.ScalarDatatype = returnType.Datatype.TypeInd.ToString().Trim().ToUpperInvariant();
			switch(scalarProperties.ScalarDatatype) {
				case "CHAR":
					scalarProperties.ScalarDatatype = "CHARACTER";
					break;
				case "USER_DEFINED":
					scalarProperties.ScalarDatatype = "Distinct Type";
					break;
				case "STRUCTURED":
					scalarProperties.ScalarDatatype = "Structured Type";
					break;
				case "ARRAY":
					scalarProperties.ScalarDatatype = "Array Type";
					break;
				case "CURSOR":
					scalarProperties.ScalarDatatype = "Cursor Type";
					break;
				case "ROW":
					scalarProperties.ScalarDatatype = "Row Type";
					break;
			}
			// An anchored return type overrides the name chosen above. This runs before
			// RebuildTypeTrls and the StartsWith check below, so both see "Anchored Type".
			if(returnType.AnchoredType != CNS2Parameter_UDB.ParmAnchoredInd.NONE) {
				scalarProperties.ScalarDatatype = "Anchored Type";
			}

			// The custom type's owner and name are passed only when a custom type is set;
			// otherwise both are null.
			scalarProperties.RebuildTypeTrls(trlParser, scalarProperties.ScalarDatatype, returnType.Datatype.Custom == null ? null : returnType.Datatype.Custom.Owner, returnType.Datatype.Custom == null ? null : returnType.Datatype.Custom.Name);
			if(scalarProperties.ScalarDatatype.StartsWith("Anchored") && returnType.AnchoredTo != null) {
				// The last argument is true only when the anchor is a whole row.
				scalarProperties.RebuildAnchoredType(returnType.AnchoredTo.Schema, returnType.AnchoredTo.NameContext, returnType.AnchoredTo.Name, returnType.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.ROW);
			}

			// For names ending in LOB, such as BLOB or CLOB, the stored precision is a length,
			// which XlateLength splits into a number and a unit.
			if(scalarProperties.ScalarDatatype.ToUpperInvariant().EndsWith("LOB")) {
				XlateLength(function.ReturnType.Datatype.Precision, out long lenGb, out SelectTypeControl.LOBUnits unitGb);
				scalarProperties.ScalarSize = lenGb;
				scalarProperties.lobUnit = unitGb;

			} else if(scalarProperties.ScalarDatatype.Equals("DECFLOAT") ||
				scalarProperties.ScalarDatatype.Equals("NUMBER") ||
				scalarProperties.ScalarDatatype.Equals("NUMERIC")) {
				// For these types the stored precision is a digit count, and no scale is set.
				scalarProperties.ScalarPrecision = function.ReturnType.Datatype.Precision;
			} else {
				scalarProperties.ScalarSize = function.ReturnType.Datatype.Precision;
				// For TIMESTAMP with a positive scale, the scale goes into the precision field, so
				// scale 6 gives ScalarPrecision 6. Otherwise it goes to ScalarScale.
				if(scalarProperties.ScalarDatatype.Equals("TIMESTAMP") && function.ReturnType.Datatype.Scale > 0) {
					scalarProperties.ScalarPrecision = function.ReturnType.Datatype.Scale;
				} else {
					scalarProperties.ScalarScale = function.ReturnType.Datatype.Scale;
				}
			}

			// Both flags are reset first, so other function types, or a function without a usable
			// cast type, show them off rather than values from an earlier load.
			scalarProperties.AsLocator = false;
			scalarProperties.CastFrom = false;
			if(properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Scalar) {
				scalarProperties.AsLocator = function.ReturnType.AsLocator;

				// The pattern match checks the type and binds it in one step. A cast type with an
				// Unknown indicator is treated as absent.
				if(function.ReturnTypeCastFrom is CNS2Parameter_UDB returnTypeCastFrom && returnTypeCastFrom.Datatype.TypeInd != DataTypeInd.Unknown) {
					scalarProperties.CastFrom = true;

					scalarProperties.ScalarDatatypeCast = function.ReturnTypeCastFrom.Datatype.TypeInd.ToString().Trim().ToUpperInvariant();
					switch(scalarProperties.ScalarDatatypeCast) {
						case "CHAR":
							scalarProperties.ScalarDatatypeCast = "CHARACTER";
							break;
						// This case is written with an underscore, as the return-type switch uses
						// "USER_DEFINED". The two switches match the same names.
						case "USER_DEFINED":
							scalarProperties.ScalarDatatypeCast = "Distinct Type";
							break;
						case "STRUCTURED":
							scalarProperties.ScalarDatatypeCast = "Structured Type";
							break;
					}
					scalarProperties.RebuildCastTypeTrls(trlParser, scalarProperties.ScalarDatatypeCast, returnTypeCastFrom.Datatype.Custom != null ? returnTypeCastFrom.Datatype.Custom.Owner : null, returnTypeCastFrom.Datatype.Custom != null ? returnTypeCastFrom.Datatype.Custom.Name : null);

					if(scalarProperties.ScalarDatatypeCast.ToUpperInvariant().EndsWith("LOB")) {
						XlateLength(function.ReturnTypeCastFrom.Datatype.Precision, out long lenGb, out SelectTypeControl.LOBUnits unitGb);
						scalarProperties.ScalarSizeCast = lenGb;
						scalarProperties.lobUnitCast = unitGb;

					} else if(scalarProperties.ScalarDatatypeCast.Equals("DECFLOAT")) {
						scalarProperties.ScalarPrecisionCast = function.ReturnTypeCastFrom.Datatype.Precision;
					} else {
						scalarProperties.ScalarSizeCast = function.ReturnTypeCastFrom.Datatype.Precision;
						if(scalarProperties.ScalarDatatypeCast.Equals("TIMESTAMP") && function.ReturnTypeCastFrom.Datatype.Scale > 0) {
							scalarProperties.ScalarPrecisionCast = function.ReturnTypeCastFrom.Datatype.Scale;
						} else {
							scalarProperties.ScalarScaleCast = function.ReturnTypeCastFrom.Datatype.Scale;
						}
					}

					// The cast type's locator flag is set only inside this branch.
					scalarProperties.AsLocatorCast = function.ReturnTypeCastFrom.AsLocator;
				}
			}
		}

		#endregion Method
	}
}
