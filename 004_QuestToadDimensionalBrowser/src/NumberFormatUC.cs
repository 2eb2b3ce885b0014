/*
 * Lets the user choose how numbers are shown (thousands separator, decimal places, abbreviation,
 * prefix and suffix symbols) and previews the choice on four fixed sample decimals. The
 * constructor fills the symbol combos and the sample list; the Load handler then syncs the
 * default-format checkbox and draws the first preview. Properties keep state in private fields or
 * read the editors directly, and most setters and editor events end in
 * UpdateSampleValuesAsPerPrecision, which rebuilds the preview from the current property values.
 * Setting ApplyFormatting after Load does not update the default-format checkbox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Quest.Analytics.Utils;


namespace Quest.Toad.DimensionalBrowser
{
    public partial class NumberFormatUC : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Setting the spin editor can raise spinEditPrecision_EditValueChanged, which assigns
        /// Precision again with the same value, so the preview may be rebuilt twice.
        /// </summary>
        public int Precision
        {
            get
            {
                return m_precision;
            }
            set
            {
                m_precision = value;
                spinEditPrecision.Value = m_precision;
                UpdateSampleValuesAsPerPrecision();
            }
        }

        /// <summary>
        /// The setter does not refresh the preview itself. That happens in
        /// chkCommaSeparator_CheckedChanged when the checkbox state actually changes.
        /// </summary>
        public bool UseCommaSeparator
        {
            get { return m_useCommaSeparator; }
            set
            {
                m_useCommaSeparator = value;
                chkCommaSeparator.Checked = m_useCommaSeparator;
            }
        }
        /// <summary>
        /// The designer hides chkUsePrecision, so this setter is the way to turn the decimal-place
        /// label and editor on or off.
        /// </summary>
        public bool UsePrecision
        {
            get { return m_usePrecision; }
            set
            {
                m_usePrecision = value;
                chkUsePrecision.Checked = m_usePrecision;
                lblDecimalPlaces.Enabled = m_usePrecision;
                spinEditPrecision.Enabled = m_usePrecision;
            }
        }
        /// <summary>
        /// Has no backing field; the checkbox is the only state.
        /// </summary>
        public bool UseAbbreviate
        {
            get
            {
                return chkAbbreviate.Checked;
            }
            set
            {
                chkAbbreviate.Checked = value;
            }
        }

        /// <summary>
        /// Convert.ToString returns an empty string when nothing is selected, and the preview then
        /// adds no prefix.
        /// </summary>
        public string CurrencyPrefix
        {
            get
            {
                return Convert.ToString(cmbPrefix.SelectedItem);
            }
            set
            {
                cmbPrefix.SelectedItem = value;
            }
        }
        public string CurrencySuffix
        {
            get
            {
                return Convert.ToString(cmbSuffix.SelectedItem);
            }
            set
            {
                cmbSuffix.SelectedItem = value;
            }
        }
        /// <summary>
        /// When false, the whole options panel is disabled and the preview shows plain
        /// decimal.ToString output.
        /// </summary>
        public bool ApplyFormatting
        {
            get { return m_applyFormatting; }
            set
            {
                m_applyFormatting = value;
                pnlCtrlNumericFormat.Enabled = m_applyFormatting;
                UpdateSampleValuesAsPerPrecision();
            }
        }

        /// <summary>
        /// Preview inputs, filled once by AddSampleDataValues.
        /// </summary>
        readonly List<decimal> sampleValues = new List<decimal>();
        public NumberFormatUC()
        {
            InitializeComponent();
            FillComboPreFixSuffixValues();
            AddSampleDataValues();
        }

        /// <summary>
        /// Covers an integer, a fraction, a negative value with many decimals and a large value, so
        /// separator, precision and abbreviation each show an effect.
        /// </summary>
        void AddSampleDataValues()
        {
            sampleValues.Clear();
            sampleValues.Add(1234);
            sampleValues.Add(1234.123M);
            sampleValues.Add(-1234.012345M);
            sampleValues.Add(1546612913.28732873M);
        }
        /// <summary>
        /// Culture names whose currency symbols fill the prefix and suffix lists.
        /// </summary>
        List<string> GetCultureInfoValues()
        {
            List<string> retList = new List<string>();
            retList.Add("af");
            retList.Add("az");
            retList.Add("zh-HK");
            retList.Add("zh-CN");
            retList.Add("zh-SG");
            retList.Add("zh-TW");
            retList.Add("da");
            retList.Add("da-DK");
            retList.Add("nl");
            retList.Add("nl-BE");
            retList.Add("en-AU");
            retList.Add("en-CA");
            retList.Add("en-NZ");
            retList.Add("en-PH");
            retList.Add("en-ZA");
            retList.Add("en-GB");
            retList.Add("en-US");
            retList.Add("fr");
            retList.Add("gl");
            retList.Add("de");
            retList.Add("el");
            retList.Add("gu");
            retList.Add("hi");
            retList.Add("hu");
            retList.Add("id");
            retList.Add("it");
            retList.Add("ja");
            retList.Add("ru");
            retList.Add("es");
            return retList;
        }
        /// <summary>
        /// If the checkbox already has the target state, no CheckedChanged fires, so the preview is
        /// drawn here explicitly.
        /// </summary>
        void NumberFormatUC_Load(object sender, EventArgs e)
        {
            chkUseDefaultFormat.Checked = !m_applyFormatting;
            UpdateSampleValuesAsPerPrecision();
        }

        /// <summary>
        /// Index 0 is the empty string, which chkUseDefaultFormat_CheckedChanged relies on when it
        /// resets both combos to "no symbol". The Contains check keeps a symbol shared by several
        /// cultures from being listed twice.
        /// </summary>
        void FillComboPreFixSuffixValues()
        {
            ArrayList itemsArray = new ArrayList();
            itemsArray.Add("");
            itemsArray.Add("%");
            List<string> allCultures = GetCultureInfoValues();
            foreach (string cultureName in allCultures)
            {
                CultureInfo cult = CultureInfo.GetCultureInfo(cultureName);
                if (!itemsArray.Contains(cult.NumberFormat.CurrencySymbol))
                {
                    itemsArray.Add(cult.NumberFormat.CurrencySymbol);
                }
            }
            cmbPrefix.Properties.Items.Clear();
            cmbPrefix.Properties.Items.AddRange(itemsArray);

            cmbSuffix.Properties.Items.Clear();
            cmbSuffix.Properties.Items.AddRange(itemsArray);

        }
        /// <summary>
        /// Each sample starts as its default ToString text. FormatNumber gets both that text and
        /// the decimal. Prefix and suffix are added only when non-empty, in that order.
        /// </summary>
        void UpdateSampleValuesAsPerPrecision()
        {
            lbCtrlSampleNumber.Items.Clear();
            string formattedSample = string.Empty;
            foreach (decimal sample in sampleValues)
            {
                formattedSample = sample.ToString();
                if (ApplyFormatting)
                {
                    formattedSample = StringExtensions.FormatNumber(formattedSample, sample, UseCommaSeparator, UseAbbreviate, Precision);
                    if (!string.IsNullOrEmpty(CurrencyPrefix))
                    {
                        formattedSample = StringExtensions.SetPrefix(formattedSample, CurrencyPrefix);
                    }
                    if (!string.IsNullOrEmpty(CurrencySuffix))
                    {
                        formattedSample = StringExtensions.SetSuffix(formattedSample, CurrencySuffix);
                    }
                }

                lbCtrlSampleNumber.Items.Add(formattedSample);
            }
        }

        void chkCommaSeparator_CheckedChanged(object sender, EventArgs e)
        {
            m_useCommaSeparator = chkCommaSeparator.Checked;
            UpdateSampleValuesAsPerPrecision();
        }

        /// <summary>
        /// Unchecking forces two decimal places; checking takes the spin editor's current value.
        /// </summary>
        void chkUsePrecision_CheckedChanged(object sender, EventArgs e)
        {
            //Asked to make it to 2 as default.
            UsePrecision = chkUsePrecision.Checked;
            if (!UsePrecision)
                Precision = 2;
            else
                Precision = (int)spinEditPrecision.Value;
        }
        void spinEditPrecision_EditValueChanged(object sender, EventArgs e)
        {
            if (spinEditPrecision.Properties.MaxValue > 25)
            {
                spinEditPrecision.Value = 2;
            }
            // The spin editor allows integers only (IsFloatValue is false), so this cast loses no
            // digits.
            Precision = (int)spinEditPrecision.Value;
        }

        /// <summary>
        /// These fields start at zero or false, so ApplyFormatting is false until set. Load then
        /// checks "use default format", which resets precision to 2.
        /// </summary>
        private int m_precision;
        private bool m_useCommaSeparator;
        private bool m_usePrecision;
        private bool m_applyFormatting;

        /// <summary>
        /// ApplyFormatting is set first, which disables the panel. The resets below each fire their
        /// own handlers, and those handlers refresh the preview. Unchecking re-enables the panel
        /// but keeps the reset values.
        /// </summary>
        private void chkUseDefaultFormat_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFormatting = !chkUseDefaultFormat.Checked;

            if (chkUseDefaultFormat.Checked)
            {
                spinEditPrecision.Value = 2;
                chkCommaSeparator.Checked = false;
                cmbPrefix.SelectedIndex = 0;
                cmbSuffix.SelectedIndex = 0;
                if (chkAbbreviate.Checked)
                    chkAbbreviate.Checked = false;
            }
        }

        private void chkAbbreviate_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSampleValuesAsPerPrecision();
        }

        private void cmbPrefix_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSampleValuesAsPerPrecision();
        }

        private void cmbSuffix_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSampleValuesAsPerPrecision();
        }
    }
}
