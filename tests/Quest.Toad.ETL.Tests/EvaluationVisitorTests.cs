/*
 * Checks the formula evaluator used for calculated columns. Each test parses a formula, walks the
 * parsed tree with an evaluation visitor, and checks the result or the exception. Bracketed names
 * are read from a row hashtable. The cases cover arithmetic and string functions, division by
 * zero, refused aggregates and unknown columns, empty values in comparisons, and edge cases of the
 * string and date functions.
 */
using System;
using System.Collections;
using Evaluant.Calculator;
using Evaluant.Calculator.Domain;
using Xunit;

namespace Quest.Toad.ETL.Tests
{
    public class EvaluationVisitorTests
    {
        /// <summary>
        /// The row is set as Parameters only when one is given, so formulas with no columns keep
        /// the visitor's own default. Accept must walk the tree before Result is read.
        /// </summary>
        private static object Eval(string formula, Hashtable parameters = null)
        {
            var visitor = new EvaluationVisitor();
            if (parameters != null)
                visitor.Parameters = parameters;
            new Expression(formula).ParsedExpression.Accept(visitor);
            return visitor.Result;
        }

        [Fact]
        public void Calculated_column_formula_uses_row_values_and_functions()
        {
            var row = new Hashtable { { "PRICE", 2.5m }, { "QTY", 4L }, { "NAME", "widget" } };

            // 2.5m times 4L gives 10. The result is converted to decimal, so the assertion does
            // not depend on which numeric type the evaluator returns.
            Assert.Equal(10m, Convert.ToDecimal(Eval("[PRICE] * [QTY]", row)));
            Assert.Equal("WIDGET", Eval("Upper([NAME])", row));
            // The third argument to Assert.Equal is a precision, so 3.14 is compared to ten
            // decimal places.
            Assert.Equal(3.14, Convert.ToDouble(Eval("Round(3.14159, 2)")), 10);
        }

        [Fact]
        public void Division_by_zero_gives_null()
        {
            // The division yields null rather than throwing.
            Assert.Null(Eval("1 / 0"));
        }

        [Fact]
        public void Aggregate_inside_an_operation_is_refused()
        {
            Assert.Throws<ArgumentException>(() => Eval("Sum([QTY]) + 1", new Hashtable { { "QTY", 1L } }));
        }

        [Fact]
        public void Unknown_column_is_refused()
        {
            Assert.Throws<ArgumentException>(() => Eval("[MISSING] + 1"));
        }

        [Fact]
        public void Empty_column_value_compares_instead_of_throwing()
        {
            var row = new Hashtable { { "QTY", null } };

            // With QTY null, "= 5" is false while "< 5" is true, so an empty value sorts below a
            // number.
            Assert.Equal(false, Eval("[QTY] = 5", row));
            Assert.Equal(true, Eval("[QTY] < 5", row));
        }

        [Fact]
        public void Instr_gives_0_when_the_occurrence_is_not_there()
        {
            // "banana" holds "an" only twice, so asking for the fourth occurrence gives 0.
            Assert.Equal(0, Eval("Instr('banana', 'an', 1, 4)"));
        }

        [Fact]
        public void Substr_from_0_starts_at_the_first_character()
        {
            // A start of 0 is taken like 1, giving the first three characters.
            Assert.Equal("abc", Eval("Substr('abcdef', 0, 3)"));
        }

        [Fact]
        public void Between_compares_dates()
        {
            var row = new Hashtable { { "D", new DateTime(2024, 2, 1) }, { "LO", new DateTime(2024, 1, 1) }, { "HI", new DateTime(2024, 3, 1) } };

            Assert.Equal(true, Eval("Between([D], [LO], [HI])", row));
        }
    }
}
