/*
 * Converts leaf operands and aggregates field by field between the PlInterfaces and DevExpress
 * filtering classes for CriteriaOperatorConverter; aggregates call back into it for their nested
 * expressions.
 */
namespace DorleRia.General.UI {
	public class OperandConverters {
		public OperandConverters() {
			
		}

		/// <summary>
		/// Copies only PropertyName; unlike the dispatcher, this throws NullReferenceException on a
		/// null operand instead of returning null.
		/// </summary>
		public static DevExpress.Data.Filtering.OperandProperty ToDXOperandProperty(DorleRia.Schema.Common.PlInterfaces.OperandProperty plOperand) {
			return new DevExpress.Data.Filtering.OperandProperty(plOperand.PropertyName);
		}

		public static DorleRia.Schema.Common.PlInterfaces.OperandProperty ToPLOperandProperty(DevExpress.Data.Filtering.OperandProperty plOperand) {
			return new DorleRia.Schema.Common.PlInterfaces.OperandProperty(plOperand.PropertyName);
		}


		/// <summary>
		/// Passes Value across as it is, with no type conversion.
		/// </summary>
		public static DevExpress.Data.Filtering.OperandValue ToDXOperandValue(DorleRia.Schema.Common.PlInterfaces.OperandValue plValue) {
			return new DevExpress.Data.Filtering.OperandValue(plValue.Value);
		}

		public static DorleRia.Schema.Common.PlInterfaces.OperandValue ToPLOperandValue(DevExpress.Data.Filtering.OperandValue plValue) {
			return new DorleRia.Schema.Common.PlInterfaces.OperandValue(plValue.Value);
		}

		/// <summary>
		/// The collection property must not be null. The aggregated expression and condition go
		/// through the dispatcher and may be null, for example a count with no condition. The
		/// aggregate kind is mapped by OperatorTypeConverters.
		/// </summary>
		public static DevExpress.Data.Filtering.AggregateOperand ToDXAggregateOperand(DorleRia.Schema.Common.PlInterfaces.AggregateOperand plValue) {
			return new DevExpress.Data.Filtering.AggregateOperand(ToDXOperandProperty(plValue.CollectionProperty), CriteriaOperatorConverter.ToDXCriteriaOperator(plValue.AggregatedExpression), OperatorTypeConverters.ToDXAggregate(plValue.AggregateType), CriteriaOperatorConverter.ToDXCriteriaOperator(plValue.Condition));
		}

		public static DorleRia.Schema.Common.PlInterfaces.AggregateOperand ToPLAggregateOperand(DevExpress.Data.Filtering.AggregateOperand plValue) {
			return new DorleRia.Schema.Common.PlInterfaces.AggregateOperand(ToPLOperandProperty(plValue.CollectionProperty), CriteriaOperatorConverter.ToPLCriteriaOperator(plValue.AggregatedExpression), OperatorTypeConverters.ToPLAggregate(plValue.AggregateType), CriteriaOperatorConverter.ToPLCriteriaOperator(plValue.Condition));
		}

	}
}
