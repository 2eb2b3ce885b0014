/*
 * Checks how the number-format view model builds a format code from the chosen category, decimal
 * places and thousands separator, and how it maps a code back to a category. A small sealed
 * subclass supplies the two overridden members. Its FormatCode is a plain auto-property, so the
 * code the base class writes is what the test reads back.
 */
using DevExpress.XtraSpreadsheet.Forms;
using Quest.Toad.PivotGrid.FormatCell;
using Xunit;

namespace Quest.Toad.ETL.Tests
{
    public class FormatCellsNumberFormatViewModelTests
    {
        private sealed class PivotFormatViewModel : FormatCellsNumberFormatViewModel
        {
            /// <summary>
            /// Pinned to the Number page.
            /// </summary>
            public override FormatCellsFormInitialTabPage InitialTabPage { get { return FormatCellsFormInitialTabPage.Number; } }
            public override string FormatCode { get; set; }
        }

        [Fact]
        public void Pivot_format_cells_builds_the_number_format_code()
        {
            var vm = new PivotFormatViewModel();
            // Each setter leads to a rebuilt code. Category Number with 2 places gives "0.00".
            vm.NumberCategory = "Number";
            vm.DecimalPlaces = 2;

            Assert.True(vm.ValidNumberFormat);
            Assert.StartsWith("0.00", vm.FormatCode);

            vm.UseThousandSeparator = true;
            // Turning the separator on replaces the leading "0" with "#,###", keeping ".00".
            Assert.StartsWith("#,###.00", vm.FormatCode);
        }

        [Fact]
        public void Percentage_and_scientific_codes_keep_the_decimal_places()
        {
            var vm = new PivotFormatViewModel();
            vm.DecimalPlaces = 1;

            // One place under Percentage gives "0.0%", and under Scientific gives "0.0E+00".
            vm.NumberCategory = "Percentage";
            Assert.Equal("0.0%", vm.FormatCode);

            vm.NumberCategory = "Scientific";
            Assert.Equal("0.0E+00", vm.FormatCode);
        }

        [Fact]
        public void Known_format_codes_map_to_their_category()
        {
            Assert.Equal("Percentage", FormatCellsNumberFormatViewModel.FindNumberCategory("0%"));
            // A two-section code with a colour matches no built-in category, so it maps to Custom.
            Assert.Equal("Custom", FormatCellsNumberFormatViewModel.FindNumberCategory("0.000;[Red]0.000"));
        }
    }
}
