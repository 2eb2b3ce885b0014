/*
 * Translates filter criteria trees in both directions between the schema layer's PlInterfaces
 * operator classes and the DevExpress.Data.Filtering classes. ToDXCriteriaOperator and
 * ToPLCriteriaOperator are type dispatchers: each tests the node's runtime type and hands it to a
 * converter for that kind. That converter rebuilds the node and calls back into the dispatcher for
 * every child, so a whole tree is copied by recursion. Leaf operands and aggregates go through
 * OperandConverters, and operator kinds go through OperatorTypeConverters. A null node becomes
 * null, and a node of an unknown kind throws NotImplementedException.
 */
using System;
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.General.UI {
	public class CriteriaOperatorConverter {
		public CriteriaOperatorConverter() {

		}

		/// <summary>
		/// Recursion depth equals tree depth. For example, a PL GroupOperator holding one
		/// BinaryOperator of OperandProperty "Age" and OperandValue 30 goes to ToDXGroupOperator,
		/// which calls back here for the BinaryOperator, which calls back again for its two leaves,
		/// yielding a DevExpress GroupOperator of the same shape.
		/// </summary>
		public static DevExpress.Data.Filtering.CriteriaOperator ToDXCriteriaOperator(DorleRia.Schema.Common.PlInterfaces.CriteriaOperator plOperator) {
			// A null node, including an absent child of a larger node, maps to null instead of
			// throwing, so optional parts such as an aggregate's condition pass through unchanged.
			if(plOperator == null)
				return null;

			if(plOperator is OperandProperty)
				return OperandConverters.ToDXOperandProperty(plOperator as OperandProperty);

			if(plOperator is OperandValue)
				return OperandConverters.ToDXOperandValue(plOperator as OperandValue);

			if(plOperator is AggregateOperand)
				return OperandConverters.ToDXAggregateOperand(plOperator as AggregateOperand);

			if(plOperator is BinaryOperator)
				return ToDXBinaryOperator(plOperator as BinaryOperator);

			// Order of these tests matters because is also matches subclasses: NullOperator and
			// NotOperator are tested before UnaryOperator so that, if they derive from it, they
			// keep their own kind instead of being rebuilt as a plain unary operator.
			if(plOperator is NullOperator)
				return ToDXNullOperator(plOperator as NullOperator);

			if(plOperator is NotOperator)
				return ToDXNotOperator(plOperator as NotOperator);

			if(plOperator is UnaryOperator)
				return ToDXUnaryOperator(plOperator as UnaryOperator);

			if(plOperator is BetweenOperator)
				return ToDXBetweenOperator(plOperator as BetweenOperator);

			if(plOperator is ContainsOperator)
				return ToDXContainsOperator(plOperator as ContainsOperator);

			if(plOperator is InOperator)
				return ToDXInOperator(plOperator as InOperator);

			if(plOperator is GroupOperator)
				return ToDXGroupOperator(plOperator as GroupOperator);

			if(plOperator is FunctionOperator)
				return ToDXFunctionOperator(plOperator as FunctionOperator);

			// Reached only when none of the tests above matched; the message carries the node's
			// ToString text.
			throw new System.NotImplementedException("Not supported PLFilter.CriteriaOperator: " + plOperator.ToString());
		}

		/// <summary>
		/// Mirror of ToDXCriteriaOperator for DevExpress input, with the same null handling and the
		/// same test order.
		/// </summary>
		public static DorleRia.Schema.Common.PlInterfaces.CriteriaOperator ToPLCriteriaOperator(DevExpress.Data.Filtering.CriteriaOperator plOperator) {
			if (plOperator == null)
				return null;

			if (plOperator is DevExpress.Data.Filtering.OperandProperty)
				return OperandConverters.ToPLOperandProperty(plOperator as DevExpress.Data.Filtering.OperandProperty);

			if (plOperator is DevExpress.Data.Filtering.OperandValue)
				return OperandConverters.ToPLOperandValue(plOperator as DevExpress.Data.Filtering.OperandValue);

			if (plOperator is DevExpress.Data.Filtering.AggregateOperand)
				return OperandConverters.ToPLAggregateOperand(plOperator as DevExpress.Data.Filtering.AggregateOperand);

			if (plOperator is DevExpress.Data.Filtering.BinaryOperator)
				return ToPLBinaryOperator(plOperator as DevExpress.Data.Filtering.BinaryOperator);

			if (plOperator is DevExpress.Data.Filtering.NullOperator)
				return ToPLNullOperator(plOperator as DevExpress.Data.Filtering.NullOperator);

			if (plOperator is DevExpress.Data.Filtering.NotOperator)
				return ToPLNotOperator(plOperator as DevExpress.Data.Filtering.NotOperator);

			// In DevExpress, NullOperator and NotOperator derive from UnaryOperator, so their
			// tests must stay before this one or null and not checks would come back as generic PL
			// UnaryOperator nodes.
			if (plOperator is DevExpress.Data.Filtering.UnaryOperator)
				return ToPLUnaryOperator(plOperator as DevExpress.Data.Filtering.UnaryOperator);

			if (plOperator is DevExpress.Data.Filtering.BetweenOperator)
				return ToPLBetweenOperator(plOperator as DevExpress.Data.Filtering.BetweenOperator);

			if (plOperator is DevExpress.Data.Filtering.ContainsOperator)
				return ToPLContainsOperator(plOperator as DevExpress.Data.Filtering.ContainsOperator);

			if (plOperator is DevExpress.Data.Filtering.InOperator)
				return ToPLInOperator(plOperator as DevExpress.Data.Filtering.InOperator);

			if (plOperator is DevExpress.Data.Filtering.GroupOperator)
				return ToPLGroupOperator(plOperator as DevExpress.Data.Filtering.GroupOperator);

			if (plOperator is DevExpress.Data.Filtering.FunctionOperator)
				return ToPLFunctionOperator(plOperator as DevExpress.Data.Filtering.FunctionOperator);

			throw new System.NotImplementedException("Not supported DXFilter.CriteriaOperator: " + plOperator.ToString());

		}

		/// <summary>
		/// Left and right operands are converted independently through the dispatcher, and only the
		/// operator kind goes through OperatorTypeConverters; the constructor takes the operands
		/// first and the type last.
		/// </summary>
		public static DevExpress.Data.Filtering.BinaryOperator ToDXBinaryOperator(DorleRia.Schema.Common.PlInterfaces.BinaryOperator plOperator)
		{
			return new DevExpress.Data.Filtering.BinaryOperator(ToDXCriteriaOperator(plOperator.LeftOperand), ToDXCriteriaOperator(plOperator.RightOperand), OperatorTypeConverters.ToDXBinaryOperatorType(plOperator.OperatorType));
		}

		public static DorleRia.Schema.Common.PlInterfaces.BinaryOperator ToPLBinaryOperator(DevExpress.Data.Filtering.BinaryOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.BinaryOperator(ToPLCriteriaOperator(plOperator.LeftOperand), ToPLCriteriaOperator(plOperator.RightOperand), OperatorTypeConverters.ToPLBinaryOperatorType(plOperator.OperatorType));
		}

		/// <summary>
		/// Unlike the binary constructor, the unary one takes the operator type before the operand.
		/// </summary>
		public static DevExpress.Data.Filtering.UnaryOperator ToDXUnaryOperator(DorleRia.Schema.Common.PlInterfaces.UnaryOperator plOperator) {
			return new DevExpress.Data.Filtering.UnaryOperator(OperatorTypeConverters.ToDXUnaryOperatorType(plOperator.OperatorType), ToDXCriteriaOperator(plOperator.Operand));
		}

		public static DorleRia.Schema.Common.PlInterfaces.UnaryOperator ToPLUnaryOperator(DevExpress.Data.Filtering.UnaryOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.UnaryOperator(OperatorTypeConverters.ToPLUnaryOperatorType(plOperator.OperatorType), ToPLCriteriaOperator(plOperator.Operand));
		}

		/// <summary>
		/// The three expressions are converted and passed in the order test, begin, end, matching
		/// the constructor's parameters; swapping the last two would swap the bounds.
		/// </summary>
		public static DevExpress.Data.Filtering.BetweenOperator ToDXBetweenOperator(DorleRia.Schema.Common.PlInterfaces.BetweenOperator plOperator) {
			return new DevExpress.Data.Filtering.BetweenOperator(ToDXCriteriaOperator(plOperator.TestExpression), ToDXCriteriaOperator(plOperator.BeginExpression), ToDXCriteriaOperator(plOperator.EndExpression));
		}

		public static DorleRia.Schema.Common.PlInterfaces.BetweenOperator ToPLBetweenOperator(DevExpress.Data.Filtering.BetweenOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.BetweenOperator(ToPLCriteriaOperator(plOperator.TestExpression), ToPLCriteriaOperator(plOperator.BeginExpression), ToPLCriteriaOperator(plOperator.EndExpression));
		}

		public static DevExpress.Data.Filtering.NullOperator ToDXNullOperator(DorleRia.Schema.Common.PlInterfaces.NullOperator plOperator) {
			return new DevExpress.Data.Filtering.NullOperator(ToDXCriteriaOperator(plOperator.Operand));
		}

		public static DorleRia.Schema.Common.PlInterfaces.NullOperator ToPLNullOperator(DevExpress.Data.Filtering.NullOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.NullOperator(ToPLCriteriaOperator(plOperator.Operand));
		}

		public static DevExpress.Data.Filtering.NotOperator ToDXNotOperator(DorleRia.Schema.Common.PlInterfaces.NotOperator plOperator) {
			return new DevExpress.Data.Filtering.NotOperator(ToDXCriteriaOperator(plOperator.Operand));
		}

		public static DorleRia.Schema.Common.PlInterfaces.NotOperator ToPLNotOperator(DevExpress.Data.Filtering.NotOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.NotOperator(ToPLCriteriaOperator(plOperator.Operand));
		}

		/// <summary>
		/// Operands are converted in enumeration order into a new list, so the value list keeps its
		/// order and length, with null entries staying null; the left operand is converted
		/// separately and passed first.
		/// </summary>
		public static DevExpress.Data.Filtering.InOperator ToDXInOperator(DorleRia.Schema.Common.PlInterfaces.InOperator plOperator) {
			System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator> DXOperands = new System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator>();
			
			foreach (DorleRia.Schema.Common.PlInterfaces.CriteriaOperator op in plOperator.Operands) {
				DXOperands.Add(ToDXCriteriaOperator(op));
			}

			return new DevExpress.Data.Filtering.InOperator(ToDXCriteriaOperator(plOperator.LeftOperand),DXOperands);
		}

		/// <summary>
		/// Reverse of ToDXInOperator, collecting the converted values into an ArrayList for the PL
		/// constructor.
		/// </summary>
		public static DorleRia.Schema.Common.PlInterfaces.InOperator ToPLInOperator(DevExpress.Data.Filtering.InOperator plOperator) {
			ArrayList PLOperands = new ArrayList();
			
			foreach (DevExpress.Data.Filtering.CriteriaOperator op in plOperator.Operands) {
				PLOperands.Add(ToPLCriteriaOperator(op));
			}

			return new DorleRia.Schema.Common.PlInterfaces.InOperator(ToPLCriteriaOperator(plOperator.LeftOperand), PLOperands);
		}

		/// <summary>
		/// The collection property goes straight to OperandConverters.ToDXOperandProperty rather
		/// than through the dispatcher, so a null CollectionProperty throws NullReferenceException
		/// there instead of mapping to null; the condition does go through the dispatcher and may
		/// be null.
		/// </summary>
		public static DevExpress.Data.Filtering.ContainsOperator ToDXContainsOperator(DorleRia.Schema.Common.PlInterfaces.ContainsOperator plOperator) {
			return new DevExpress.Data.Filtering.ContainsOperator(OperandConverters.ToDXOperandProperty(plOperator.CollectionProperty), ToDXCriteriaOperator(plOperator.Condition));
		}

		public static DorleRia.Schema.Common.PlInterfaces.ContainsOperator ToPLContainsOperator(DevExpress.Data.Filtering.ContainsOperator plOperator) {
			return new DorleRia.Schema.Common.PlInterfaces.ContainsOperator(OperandConverters.ToPLOperandProperty(plOperator.CollectionProperty), ToPLCriteriaOperator(plOperator.Condition));
		}

		/// <summary>
		/// Children are converted one by one in order, and the group's kind is mapped separately;
		/// an empty operand list yields an empty group.
		/// </summary>
		public static DevExpress.Data.Filtering.GroupOperator ToDXGroupOperator(DorleRia.Schema.Common.PlInterfaces.GroupOperator plOperator) {
			System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator> DXOperands = new System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator>();
			
			foreach (DorleRia.Schema.Common.PlInterfaces.CriteriaOperator op in plOperator.Operands) {
				DXOperands.Add(ToDXCriteriaOperator(op));
			}
			return new DevExpress.Data.Filtering.GroupOperator(OperatorTypeConverters.ToDXGroupOperatorType(plOperator.OperatorType),DXOperands);
		}

		public static DorleRia.Schema.Common.PlInterfaces.GroupOperator ToPLGroupOperator(DevExpress.Data.Filtering.GroupOperator plOperator) {
			
			System.Collections.ArrayList PLOperands = new System.Collections.ArrayList();
			
			foreach (DevExpress.Data.Filtering.CriteriaOperator op in plOperator.Operands) {
				PLOperands.Add(ToPLCriteriaOperator(op));
			}
			return new DorleRia.Schema.Common.PlInterfaces.GroupOperator(OperatorTypeConverters.ToPLGroupOperatorType(plOperator.OperatorType), PLOperands);
		}

		/// <summary>
		/// Function arguments are converted in order like group operands, and the function kind
		/// taken from OperatorType is mapped by OperatorTypeConverters.
		/// </summary>
		public static DevExpress.Data.Filtering.FunctionOperator ToDXFunctionOperator(DorleRia.Schema.Common.PlInterfaces.FunctionOperator plOperator) {

			System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator> DXOperands = new System.Collections.Generic.List<DevExpress.Data.Filtering.CriteriaOperator>();
			
			foreach (DorleRia.Schema.Common.PlInterfaces.CriteriaOperator op in plOperator.Operands) {
				DXOperands.Add(ToDXCriteriaOperator(op));
			}
			return new DevExpress.Data.Filtering.FunctionOperator(OperatorTypeConverters.ToDXFunctionOperatorType(plOperator.OperatorType),DXOperands);
		}

		public static DorleRia.Schema.Common.PlInterfaces.FunctionOperator ToPLFunctionOperator(DevExpress.Data.Filtering.FunctionOperator plOperator) {
			System.Collections.ArrayList PLOperands = new System.Collections.ArrayList();
			
			foreach (DevExpress.Data.Filtering.CriteriaOperator op in plOperator.Operands) {
				PLOperands.Add(ToPLCriteriaOperator(op));
			}
			return new DorleRia.Schema.Common.PlInterfaces.FunctionOperator(OperatorTypeConverters.ToPLFunctionOperatorType(plOperator.OperatorType),PLOperands);
		}

		/// <summary>
		/// Always throws; when the argument is null, the message ends after its prefix, since
		/// concatenating a null string adds nothing.
		/// </summary>
		public static DorleRia.Schema.Common.PlInterfaces.FunctionOperator ToPLCriteriaOperatorCollection(DevExpress.Data.Filtering.CriteriaOperatorCollection plOperator) {
			throw new System.NotImplementedException("Not supported DXFilter.CriteriaOperatorCollection: " + (plOperator == null ? null : plOperator.ToString()));
		} 

	}
}
