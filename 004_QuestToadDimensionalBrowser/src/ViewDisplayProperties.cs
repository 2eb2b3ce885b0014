using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// This form is used for applying some display properties to a column
    /// </summary>
    public partial class ViewDisplayProperties : XtraForm
    {
        // Properties

        #region Private Properties

        /// <summary>
        /// The column of which display properties will be changed
        /// </summary>
        private FactColumn factColumn { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor leaves factColumn null, so the Load handler would throw on its
        /// first access; only the FactColumn overload yields a usable dialog.
        /// </summary>
        public ViewDisplayProperties()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Just tha constructor to set column type.
        /// </summary>
        /// <param name="factColumn">The column that you want to set some display properties of it</param>
        public ViewDisplayProperties(FactColumn factColumn)
        {
            // InitializeComponent must run first so the tab page exists before Load adds a format
            // control to it.
            this.InitializeComponent();
            this.factColumn = factColumn;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the column's current number settings into a new NumberFormatUC so the dialog
        /// opens showing them; btnOk_Click writes them back.
        /// </summary>
        private void AddNumberFormatUC()
        {
            //add the number formats
            this.numberformatUC = new NumberFormatUC();
            this.numberformatUC.ApplyFormatting = this.factColumn.DisplayProperties.ApplyFormatting;
            this.numberformatUC.Precision = this.factColumn.DisplayProperties.Precision;
            this.numberformatUC.UseCommaSeparator = this.factColumn.DisplayProperties.UseCommaSeparator;
            this.numberformatUC.UseAbbreviate = this.factColumn.DisplayProperties.UseAbbreviate;
            this.numberformatUC.CurrencyPrefix = this.factColumn.DisplayProperties.CurrencyPrefix;
            this.numberformatUC.CurrencySuffix = this.factColumn.DisplayProperties.CurrencySuffix;
            this.numberformatUC.Dock = DockStyle.Top;
            // Docked at the top of the format page, above the button panel laid out at the bottom.
            this.xTabPageValueFormats.Controls.Add(this.numberformatUC);
        }

        /// <summary>
        /// Add the DateTime format control to Value Formats pagei
        /// </summary>
        private void AddDateFormatUC()
        {
            //add the DateTime formats
            this.dateTimeFormatUC = new DateTimeFormatUC();
            //make sure the Format string is not empty and if for some reason it
            //is then set Display Properties to false so when saving will be default
            if (string.IsNullOrEmpty(this.factColumn.DisplayProperties.FormatString))
            {
                // This changes the column itself at load time, not only the dialog, and stays
                // changed even if the user cancels.
                this.factColumn.DisplayProperties.ApplyFormatting = false;
            }
            this.dateTimeFormatUC.ApplyFormatting = this.factColumn.DisplayProperties.ApplyFormatting;
            this.dateTimeFormatUC.SelectedDateTimeFormat = this.factColumn.DisplayProperties.FormatString;
            this.dateTimeFormatUC.Dock = DockStyle.Top;
            this.xTabPageValueFormats.Controls.Add(this.dateTimeFormatUC);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// At first apply display properties of column that works in all types
        /// Next try to get appropriated display properties for each type
        /// For example 0.00 for any number column is appropriated displayproperty but MM/dd is not appropriated and formatstring is not applied
        /// </summary>
        /// <param name="sender">The control that sends the message</param>
        /// <param name="e">The params that are sending through the event</param>
        private void ViewDisplayProperties_Load(
            object sender,
            EventArgs e
        )
        {
            this.xTabControlDisplayProperties.SelectedTabPageIndex = 0;

            // A column treated as a dimension gets the number editor even when its type is Date,
            // because this test comes first.
            if (this.factColumn.DataType == DataType.Number || this.factColumn.IsTreatAsDim)
            {
                this.AddNumberFormatUC();
            }
            else if (this.factColumn.DataType == DataType.Date || this.factColumn.DataType == DataType.DateTime)
            {
                // Columns of any other type get no format control, so OK saves nothing and just
                // closes.
                this.AddDateFormatUC();
            }
        }

        /// <summary>
        /// Action that happens when user clicks on Ok button
        /// Save everything into corresponding FactColumn
        /// </summary>
        /// <param name="sender">The control that send this event</param>
        /// <param name="e">The params that are send by control</param>
        private void btnOk_Click(
            object sender,
            EventArgs e
        )
        {
            // Null unless Load added the number control, which keeps number settings from being
            // written to date columns.
            if (this.numberformatUC != null)
            {
                this.factColumn.DisplayProperties.ApplyFormatting = this.numberformatUC.ApplyFormatting;
                this.factColumn.DisplayProperties.Precision = this.numberformatUC.Precision;
                this.factColumn.DisplayProperties.UseCommaSeparator = this.numberformatUC.UseCommaSeparator;
                this.factColumn.DisplayProperties.UseAbbreviate = this.numberformatUC.UseAbbreviate;
                this.factColumn.DisplayProperties.CurrencyPrefix = this.numberformatUC.CurrencyPrefix;
                this.factColumn.DisplayProperties.CurrencySuffix = this.numberformatUC.CurrencySuffix;
            }

            if (this.dateTimeFormatUC != null)
            {
                try
                {
                    // An empty format is routed to the same error message as one that fails to
                    // format.
                    if (string.IsNullOrEmpty(this.dateTimeFormatUC.SelectedDateTimeFormat))
                    {
                        throw new Exception();
                    }

                    //chec if entered format string works OK
                    var output = DateTime.Now.ToString(
                        this.dateTimeFormatUC.SelectedDateTimeFormat,
                        CultureInfo.InvariantCulture
                    );
                    // Written only after the test format succeeded, so a rejected format leaves
                    // the column unchanged.
                    this.factColumn.DisplayProperties.FormatString =
                        this.dateTimeFormatUC.SelectedDateTimeFormat;
                    this.factColumn.DisplayProperties.ApplyFormatting =
                        this.dateTimeFormatUC.ApplyFormatting;
                }
                catch
                {
                    MessageBox.Show(
                        Res.InvalidaDateTimeFormat,
                        Res.AppName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    // Returning keeps the dialog open so the user can correct the format; number
                    // settings above are already saved.
                    return;
                }
            }

            // Only this path sets DialogResult.OK; Cancel closes with the default result, so
            // callers can tell the two apart.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        private void btnCancel_Click(
            object sender,
            EventArgs e
        )
        {
            this.Close();
        }
    }
}
