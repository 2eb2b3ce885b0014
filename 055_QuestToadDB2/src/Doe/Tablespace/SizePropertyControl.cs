using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>
    /// Edits a tablespace size clause value (a number of pages, a number with K, M or G, or one of
    /// the clause's keywords), offering the keywords in the list; the typed text is taken over
    /// upper-cased when the dialog is closed with OK.
    /// </summary>
    public class SizePropertyControl : BaseUserControl, IPropertyEditor
    {
        private readonly ComboBox comboValue;
        private string value;

        public SizePropertyControl(params string[] keywords)
        {
            comboValue = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDown };
            comboValue.Items.AddRange(keywords);
            Controls.Add(comboValue);
            Height = comboValue.Height + 8;
        }

        object IPropertyEditor.Instance
        {
            set { }
        }

        /// <summary>Title of the dialog the control is shown in.</summary>
        public string Caption { get; set; }

        public object PropertyValue
        {
            get { return value; }
            set
            {
                this.value = value as string;
                comboValue.Text = this.value ?? string.Empty;
            }
        }

        public void SaveChanges()
        {
            string text = comboValue.Text.Trim();
            value = text.Length == 0 ? null : text.ToUpperInvariant();
        }

        /// <summary>Whether the value is a whole number, optionally followed by one of the units.</summary>
        protected static bool IsSize(string value, string units)
        {
            return value != null && Regex.IsMatch(value.Trim(), @"^\d+(\s*(" + units + @"))?$", RegexOptions.IgnoreCase);
        }

        /// <summary>Whether the value is one of the keywords.</summary>
        protected static bool IsKeyword(string value, params string[] keywords)
        {
            if (value == null)
                return false;
            foreach (string keyword in keywords)
                if (string.Equals(value.Trim(), keyword, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }

    /// <summary>EXTENTSIZE: a number of pages, or a size in K or M.</summary>
    public sealed class ExtentSizePropertyControl : SizePropertyControl
    {
        public static bool ValidateExtentSize(string value)
        {
            return string.IsNullOrEmpty(value) || IsSize(value, "K|M");
        }
    }

    /// <summary>PREFETCHSIZE: AUTOMATIC, a number of pages, or a size in K, M or G.</summary>
    public sealed class PrefetchSizePropertyControl : SizePropertyControl
    {
        public PrefetchSizePropertyControl()
            : base("AUTOMATIC")
        {
        }

        public static bool ValidatePrefetchSize(string value)
        {
            return string.IsNullOrEmpty(value) || IsKeyword(value, "AUTOMATIC") || IsSize(value, "K|M|G");
        }
    }

    /// <summary>INCREASESIZE: a percentage (n PERCENT) or a size in K, M or G.</summary>
    public sealed class IncreaseSizePropertyControl : SizePropertyControl
    {
        public static bool ValidateIncreaseSize(string value)
        {
            return string.IsNullOrEmpty(value) || IsSize(value, "PERCENT|K|M|G");
        }
    }

    /// <summary>MAXSIZE: NONE or a size in K, M or G.</summary>
    public sealed class MaxSizePropertyControl : SizePropertyControl
    {
        public MaxSizePropertyControl()
            : base("NONE")
        {
        }

        public static bool ValidateMaxSize(string value)
        {
            return string.IsNullOrEmpty(value) || IsKeyword(value, "NONE") || IsSize(value, "K|M|G");
        }
    }

    /// <summary>INITIALSIZE: a size in K, M or G.</summary>
    public sealed class InitialSizePropertyControl : SizePropertyControl
    {
        public static bool ValidateInitialSize(string value)
        {
            return string.IsNullOrEmpty(value) || IsSize(value, "K|M|G");
        }
    }

    /// <summary>A container's size: a number of pages or a size in K, M or G.</summary>
    public sealed class ContainerSizePropertyControl : SizePropertyControl
    {
        public ContainerSizePropertyControl()
        {
            Caption = "Container size";
        }

        public static bool ValidateContainerSize(string value)
        {
            return !string.IsNullOrEmpty(value) && IsSize(value, "K|M|G");
        }
    }

    /// <summary>REDUCE: MAX, STOP, a number of pages or a size in K, M or G.</summary>
    public sealed class ReduceSizePropertyControl : SizePropertyControl
    {
        public const string ReduceMax = "MAX";

        public ReduceSizePropertyControl()
            : base(ReduceMax)
        {
        }
    }
}
