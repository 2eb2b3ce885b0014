/*
 * Holds the correlation statistics options of a DB2 z/OS utility for a property grid and turns
 * them into script text. The major database version, CollectStatistics, DefaultValues and
 * DefaultValuesV11 decide which properties are visible and editable and which clauses are written.
 * Display and script agree because PropertyFilter, ForceReadOnly and GetScript all ask
 * IsFreqvalSectionScripted and IsHistogramSectionScriped. Frequent values are FreqvalZOS items
 * edited in a collection editor. That editor finds the standard form controls by name and keeps
 * each open form's OK button in a static dictionary, so it can disable OK while two items share a
 * column count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Utilities.Common
{
    public class CorrelationZOS : GlobalizedObject
    {
        #region Public Properties

        /// <summary>
        /// Hidden from the grid and set by the constructor; its Major value gates the properties
        /// and script sections below.
        /// </summary>
        [Browsable(false)]
        public DatabaseVersion DbVersion { get; protected set; }

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Collect statistics")]
        [PropertyChange(true)]
        [PropertyOrder(0)]
        public bool CollectStatistics { get; set; }

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Keycard")]
        [PropertyOrder(1)]
        public bool KeyCard { get; set; }

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Use default values")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public bool DefaultValues { get; set; }

        /// <summary>
        /// Shares PropertyOrder 2 with DefaultValues; PropertyFilter lets only one of the two
        /// through, DefaultValuesV11 on major 11 or later and DefaultValues below that.
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Statistics collection type")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public UtilityCommonEnums.UtilityCorrelationStatsEnum DefaultValuesV11 { get; set; }


        /// <summary>
        /// Marked read-only so the grid offers only the collection editor, not direct text entry;
        /// the converter supplies the one-line summary.
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Frequent values")]
        [PropertyOrder(4)]
        [Editor(typeof(FreqvalCollectionEditor<FreqvalZOS>), typeof(UITypeEditor))]
        [TypeConverter(typeof(FreqvalCollectionConverter))]
        [ReadOnly(true)]        
        public List<FreqvalZOS> Freqvals { get; set; }        

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Default values for histogram")]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public bool HistStatsDefault { get; set; }

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Number of index columns")]
        [PropertyOrder(7)]
        public Int16 HistNumCols { get; set; }

        [GlobalizedCategory("\t\t\t Correlation Statistics")]
        [GlobalizedName("Number of quantiles")]
        [PropertyOrder(8)]
        public Int16 HistNumQuantiles { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// CollectStatistics and KeyCard start false, so a new instance scripts nothing. The
        /// defaults are one frequent value (1 column, count 10) and a histogram of 1 column with
        /// 100 quantiles.
        /// </summary>
        public CorrelationZOS(DatabaseVersion dbVersion)
        {
            this.DbVersion = dbVersion;
            DefaultValues = true;
            DefaultValuesV11 = UtilityCommonEnums.UtilityCorrelationStatsEnum.None;
            Freqvals = new List<FreqvalZOS> { new FreqvalZOS(1, 10) };
            HistStatsDefault = true;
            HistNumCols = 1;
            HistNumQuantiles = 100;
        }

        #endregion

        /// <summary>
        /// Decides per property name, and names not listed fall through to the base filter.
        /// Example: on major 10 with CollectStatistics true and DefaultValues false, KeyCard gives
        /// true, DefaultValues true, DefaultValuesV11 false, Freqvals true and the histogram names
        /// false.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            var isV9 = DbVersion.Major >= 9;
            var isV11 = DbVersion.Major >= 11;
            switch (oProp.Name)
            {
                case "KeyCard":
                    return isV9;
                case "DefaultValues":
                    return !isV11;
                case "DefaultValuesV11":
                    return isV11;
                case "Freqvals":
                case "FreqvalNumcols":
                case "FreqvalCount":
                    return IsFreqvalSectionScripted();
                case "HistStatsDefault":
                    return IsHistogramSectionScriped();
                case "HistNumCols":
                case "HistNumQuantiles":
                    return !HistStatsDefault && IsHistogramSectionScriped();
            }
            return base.PropertyFilter(oProp);
        }

        /// <summary>
        /// When CollectStatistics is false, KeyCard and both default-value properties are
        /// read-only. DefaultValues stays read-only on major 11 or later even while collecting,
        /// because DefaultValuesV11 takes its place there.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            var isV11 = DbVersion.Major >= 11;
            switch (oProp.Name)
            {
                case "KeyCard":
                    return !CollectStatistics;
                case "DefaultValues":
                    // Read-only unless collecting on a version below 11: collecting on major 10
                    // gives false, collecting on major 11 gives true, and not collecting gives
                    // true.
                    return CollectStatistics ? isV11 : true;
                case "DefaultValuesV11":
                    return !(CollectStatistics && isV11);
                case "Freqvals":
                case "FreqvalNumcols":
                case "FreqvalCount":
                    return !IsFreqvalSectionScripted();
                case "HistStatsDefault":
                    return !IsHistogramSectionScriped();
                case "HistNumCols":
                case "HistNumQuantiles":
                    return HistStatsDefault || !IsHistogramSectionScriped();
            }
            return base.ForceReadOnly(oProp);
        }

        /// <summary>
        /// Requires major 9 or later and CollectStatistics. With the constructor defaults, below
        /// major 11 the enum stays None, so clearing DefaultValues decides. On 11 or later
        /// DefaultValues is hidden and stays true, so choosing Frequent decides.
        /// </summary>
        public virtual bool IsFreqvalSectionScripted()
        {
            var isV9 = DbVersion.Major >= 9;
            return isV9 && CollectStatistics &&
                (!DefaultValues || DefaultValuesV11 == UtilityCommonEnums.UtilityCorrelationStatsEnum.Frequent);
        }

        /// <summary>
        /// The histogram clause exists only from major 11, when collection is on and the collection
        /// type is Histogram.
        /// </summary>
        public virtual bool IsHistogramSectionScriped()
        {
            var isV11 = DbVersion.Major >= 11;
            return isV11 && CollectStatistics && (DefaultValuesV11 == UtilityCommonEnums.UtilityCorrelationStatsEnum.Histogram);
        }
        #region Public Methods

        /// <summary>
        /// Clauses come in a fixed order: KEYCARD, then one FREQVAL clause per item, then
        /// HISTOGRAM. KEYCARD is added whenever KeyCard is true, whatever the version or
        /// CollectStatistics. Each clause starts on a new line with linePrefix and one space. With
        /// no clauses the result is an empty string.
        /// </summary>
        public virtual string GetScript(string linePrefix = "")
        {
            var options = new List<string>();
            var script = string.Empty;
            if (KeyCard)
            {
                options.Add("KEYCARD");
            }
            if (IsFreqvalSectionScripted())
            {
                ScriptFreqvals(options);
            }
            // HistNumCols 2 and HistNumQuantiles 50 give "HISTOGRAM NUMCOLS 2 NUMQUANTILES 50";
            // with HistStatsDefault true the bare keyword lets the utility defaults apply.
            if (IsHistogramSectionScriped())
            {
                if (!HistStatsDefault)
                {
                    options.Add(string.Format("HISTOGRAM NUMCOLS {0} NUMQUANTILES {1}", HistNumCols, HistNumQuantiles));
                }
                else
                {
                    options.Add(string.Format("HISTOGRAM"));
                }
            }

            foreach (var option in options)
            {
                // Example: prefix "  " with KeyCard only yields a newline followed by "   KEYCARD"
                // (two prefix spaces plus the separator).
                script += string.Format("{0}{1}{2}", Environment.NewLine, linePrefix, " ");
                script += option;
            }

            return script;
        }

        /// <summary>
        /// Adds one clause per item in list order; duplicates are not filtered here.
        /// </summary>
        protected virtual void ScriptFreqvals(List<string> options)
        {
            foreach (var freqval in Freqvals)
            {
                options.Add(freqval.GetScript());
            }
        }
        #endregion

        /// <summary>
        /// Copies every setting except DbVersion, which stays as given to this instance's
        /// constructor.
        /// </summary>
        public virtual void Assign(CorrelationZOS other)
        {
            if (other == null) { return; }
            // Needed before the Clear below: if other were this instance, clearing would empty the
            // list being copied from.
            if (Equals(other)) return;
            CollectStatistics = other.CollectStatistics;
            DefaultValues = other.DefaultValues;
            DefaultValuesV11 = other.DefaultValuesV11;
            Freqvals.Clear();
            // Each item is copied through the FreqvalZOS copy constructor, so later edits to
            // either object's items don't affect the other.
            other.Freqvals.ForEach(f => Freqvals.Add(new FreqvalZOS(f)));
            HistNumCols = other.HistNumCols;
            HistNumQuantiles = other.HistNumQuantiles;
            HistStatsDefault = other.HistStatsDefault;
            KeyCard = other.KeyCard;
        }

        /// <summary>
        /// The clone receives the same DbVersion value, then Assign copies the rest, including
        /// fresh item copies.
        /// </summary>
        public virtual CorrelationZOS CloneDeep()
        {
            var result = new CorrelationZOS(DbVersion);
            result.Assign(this);
            return result;
        }
    }
    #region FreqValCollectionEditor and FreqvalCollectionConverter

    /// <summary>
    /// Renders the frequent-value list as text in the grid row. Items (1,10) and (2,5) become "1
    /// 10, 2 5, ", with the trailing separator kept. Other values or target types go to the base
    /// converter.
    /// </summary>
    public class FreqvalCollectionConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            var collection = value as IEnumerable<FreqvalZOS>;
            if (collection != null)
            {
                if (destinationType == typeof(string))
                {
                    var result = "";
                    foreach (var freqval in collection)
                        result += freqval.FreqvalNumcols.ToString() + " " + freqval.FreqvalCount.ToString() + ", ";
                    return result;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class FreqvalCollectionEditor<TFreqval> : CollectionEditor
        where TFreqval : FreqvalZOS
    {
        public FreqvalCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Hooks are attached only to controls found by name, and any control not found is skipped.
        /// The OK button must be recorded here, or ValidateEditValue does nothing for that form.
        /// </summary>
        protected override CollectionEditor.CollectionForm CreateCollectionForm()
        {
            var collectionForm = base.CreateCollectionForm();
            collectionForm.Text = Global.GetString("Frequent values");
            collectionForm.FormClosed += collectionForm_FormClosed;
            collectionForm.Load += collectionForm_Load;

            var propertyBrowser = collectionForm.Controls.Find("propertyBrowser", true).FirstOrDefault() as PropertyGrid;
            if (propertyBrowser != null)
            {
                propertyBrowser.PropertyValueChanged += propertyGrid_PropertyValueChanged;
            }

            var btnAdd = collectionForm.Controls.Find("addButton", true).FirstOrDefault() as System.Windows.Forms.Button;
            if (btnAdd != null)
            {
                btnAdd.Click += addButton_Click;
            }

            var btnRemove = collectionForm.Controls.Find("removeButton", true).FirstOrDefault() as System.Windows.Forms.Button;
            if (btnRemove != null)
            {
                btnRemove.Click += removeButton_Click;
            }

            var btnOk = collectionForm.Controls.Find("okButton", true).FirstOrDefault() as System.Windows.Forms.Button;
            if (btnOk != null)
            {
                okayButtons[collectionForm] = btnOk;
            }

            return collectionForm;
        }

        /// <summary>
        /// Drops the form's entry so the static dictionary doesn't keep closed forms alive.
        /// </summary>
        private static void collectionForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            var form = (CollectionEditor.CollectionForm)sender;
            if (okayButtons.ContainsKey(form))
            {
                okayButtons.Remove(form);
            }
        }

        private static void collectionForm_Load(object sender, EventArgs e)
        {
            // Validates once on opening, so a list that already holds duplicate column counts
            // starts with OK disabled.
            ValidateEditValue((CollectionEditor.CollectionForm)sender);
        }

        /// <summary>
        /// The sender is normally the grid, not the form, so the form is found by walking up from
        /// the control.
        /// </summary>
        private static void propertyGrid_PropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            var form = sender as CollectionForm;
            if (form == null)
            {
                var ctl = sender as System.Windows.Forms.Control;
                if (ctl != null)
                {
                    form = ctl.FindForm() as CollectionForm;
                }
            }
            if(form != null)
            {
                ValidateEditValue(form);
            }
        }

        private static void addButton_Click(object sender, EventArgs e)
        {
            var btn = (System.Windows.Forms.Button)sender;
            var form = (CollectionEditor.CollectionForm)btn.FindForm();
            var edited = GetItems(form);
            var maxCols = edited.Max(itm => itm.FreqvalNumcols);
            // The new item is assumed to be the last in the list box and gets one more than the
            // highest column count, so adding never creates a duplicate by itself. Max throws on
            // an empty list, which cannot happen here because the new item is already in the list
            // box; the Int16 cast wraps past 32767.
            edited.Last().FreqvalNumcols = (Int16)(++maxCols);
            ValidateEditValue(form);
        }

        /// <summary>
        /// Removing a duplicate can make the list valid again, so OK is re-evaluated after each
        /// removal.
        /// </summary>
        private static void removeButton_Click(object sender, EventArgs e)
        {
            var btn = (System.Windows.Forms.Button)sender;
            ValidateEditValue((CollectionEditor.CollectionForm)btn.FindForm());
        }

        /// <summary>
        /// Static, so it is shared by all editor instances of the same closed generic type; entries
        /// are keyed by form.
        /// </summary>
        private static Dictionary<CollectionEditor.CollectionForm, System.Windows.Forms.Button> okayButtons = new Dictionary<CollectionForm, System.Windows.Forms.Button>();
        /// <summary>
        /// Shows the error box on each invalid check, including on load and after each edit. If the
        /// list box yields no items, the form's EditValue is checked instead.
        /// </summary>
        private static void ValidateEditValue(CollectionEditor.CollectionForm collectionForm)
        {
            if (okayButtons.ContainsKey(collectionForm))
            {
                var okBtn = okayButtons[collectionForm];
                var items = GetItems(collectionForm);
                if (items.Count() == 0)
                {
                    items = collectionForm.EditValue as IList<TFreqval>;
                }
                var isValid = FreqvalCollectionIsValid(items);
                if(!isValid)
                {
                    System.Windows.Forms.MessageBox.Show(collectionForm, Global.GetString("Duplicate column numbers found!"), Global.GetString("Frequent values"),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                
                okBtn.Enabled = isValid;
            }
        }

        /// <summary>
        /// Each list box entry wraps the edited object, which is read through its Value property by
        /// reflection. An entry whose value is not a TFreqval is added as null.
        /// </summary>
        private static IList<TFreqval> GetItems(CollectionEditor.CollectionForm collectionForm)
        {
            var items = new List<TFreqval>();
            var listBox = collectionForm.Controls.Find("listBox", true).FirstOrDefault() as System.Windows.Forms.ListBox;
            if (listBox != null)
            {
                foreach (var itm in listBox.Items)
                {
                    var propVal = itm.GetType().GetProperty("Value");
                    var val = (propVal.GetValue(itm, null) as TFreqval);
                    items.Add(val);
                }
            }
            return items;
        }

        /// <summary>
        /// Valid when no column count appears twice. Counts [1, 2, 1] form group 1 with two
        /// members, so the list is invalid; an empty list is valid.
        /// </summary>
        private static bool FreqvalCollectionIsValid(IList<TFreqval> items)
        {
            var error = items.GroupBy(f => f.FreqvalNumcols)
                .FirstOrDefault(group => group.Count() > 1);
            return error == null;
        }
    }

    #endregion

    /// <summary>
    /// One frequent-value clause: the number of columns and how many values to collect.
    /// </summary>
    public class FreqvalZOS : GlobalizedObject
    {
        #region Public properties

        [GlobalizedCategory("Freqval")]
        [GlobalizedName("Columns number")]
        [PropertyOrder(1)]
        public Int16 FreqvalNumcols { get; set; }

        [GlobalizedCategory("Freqval")]
        [GlobalizedName("Count")]
        [PropertyOrder(2)]
        public Int16 FreqvalCount { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Same defaults as the initial item in CorrelationZOS, 1 column and count 10.
        /// </summary>
        public FreqvalZOS()
        {
            FreqvalNumcols = 1;
            FreqvalCount = 10;
        }

        public FreqvalZOS(Int16 freqvalNumcols, Int16 freqvalCount)
        {
            FreqvalNumcols = freqvalNumcols;
            FreqvalCount = freqvalCount;
        }

        /// <summary>
        /// Copy constructor used by Assign so that copies share no item instances.
        /// </summary>
        public FreqvalZOS(FreqvalZOS other)
            : this(other.FreqvalNumcols, other.FreqvalCount)
        {
        }

        #endregion

        /// <summary>
        /// Column count 2 and count 5 give "2 , 5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} , {1}", FreqvalNumcols, FreqvalCount);
        }

        /// <summary>
        /// Column count 2 and count 5 give "FREQVAL NUMCOLS 2 COUNT 5"; GetScript places each such
        /// clause on its own line.
        /// </summary>
        public virtual string GetScript()
        {
            return string.Format("FREQVAL NUMCOLS {0} COUNT {1}", FreqvalNumcols, FreqvalCount);
        }
    }
}
