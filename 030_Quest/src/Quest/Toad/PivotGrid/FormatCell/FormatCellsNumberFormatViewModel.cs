/*
 * Backs a cell number-format dialog. The user picks a category, decimal places, thousand
 * separator, currency symbol, negative-number pattern or a date/time type, and each such change
 * rebuilds a format string that is written into the abstract FormatCode a subclass supplies. The
 * constructor fills shared static lookup tables once, under a lock, and then builds per-instance
 * caption lists; the static tables must exist before the date and time captions are built.
 * InitializeNumber works in the opposite direction: it derives the category and type index from an
 * existing FormatCode without raising notifications. Setters raise PropertyChanged for the display
 * properties that depend on them, and after EndInit any such notification sets IsModified.
 */
using DevExpress.Utils;
using DevExpress.XtraSpreadsheet.Forms;
using DevExpress.XtraSpreadsheet.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;


namespace Quest.Toad.PivotGrid.FormatCell {
	/// <summary>
	/// Subclasses supply the FormatCode storage and InitialTabPage; all format building here reads
	/// instance state plus the static tables filled by InitStatic.
	/// </summary>
	public abstract class FormatCellsNumberFormatViewModel : ViewModelBase {
		#region Constants
		/// <summary>
		/// Value that InitializeNumber always assigns to decimalPlaces, whatever the existing
		/// format contains.
		/// </summary>
		public const int defaultDecimalPlaces = 2;

		/// <summary>
		/// Base pattern for Number, Percentage and Scientific; CalculateFormat may swap its "0" for
		/// "#,###" and then appends the decimal part.
		/// </summary>
		public static string baseNumberFormatString = "0";
        /// <summary>
        /// Base pattern for Currency and Accounting; its "$" is replaced by the symbol from
        /// GetCurrencySymbol, giving for example "€#,##0" when the chosen currency entry starts
        /// with "€ ".
        /// </summary>
        public static string baseCurrencyFormatString = "$#,##0";
        public static string baseAccountingFormatString = "_(\"$\"* #,##0{0}_);_(\"$\"* (#,##0{1});_(\"$\"* \"-\"{2}_);_(@_)";

        /// <summary>
        /// Lock object guarding the one-time static initialization in InitStatic.
        /// </summary>
        private static object obj = new object();

		/// <summary>
		/// Holds a whole entry as chosen from Currencies, not just a bare symbol; GetCurrencySymbol
		/// extracts the symbol from it.
		/// </summary>
		private string _currency = "$";

		/// <summary>
		/// Keys are .NET custom numeric patterns in which "$" stands for the currency symbol;
		/// UpdateFormatCaptions renders them against 1234.1 to make sample captions. Values are
		/// composite templates whose {0} receives the positive pattern when the negative section is
		/// built. The last key differs from the third only by a trailing space, which keeps both
		/// keys, and their rendered captions, distinct while they share the "({0})" template.
		/// </summary>
		private Dictionary<string, string> _formatCaptionsCurrencyDefault = new Dictionary<string, string>()
                       {
                           { "-$#,###.#", "-{0}" },
                           { "$#,###.#", "{0}" },
                           { "($#,###.#)", "({0})" },
                           { "($#,###.#) ", "({0})" }
                       };

		/// <summary>
		/// Same layout as the currency defaults but with no symbol, used for the Number category;
		/// for example "(0)" renders 1234.1 as "(1234)".
		/// </summary>
		private Dictionary<string, string> _formatCaptionsNumberDefault = new Dictionary<string, string>()
                       {
                           { "-0", "-{0}" },
                           { "0", "{0}" },
                           { "(0)", "({0})" },
                           { "(0) ", "({0})" }
                       };
		#endregion

		#region Static Fields
		/// <summary>
		/// Localized category captions, shared by all instances and filled once by InitStatic.
		/// </summary>
		static List<string> numberCategories;
		/// <summary>
		/// Date patterns shared by all instances; their positions match dateCaptions and are what
		/// selectedTypeIndex points at for the Date category.
		/// </summary>
		static List<string> dateFormats;
		/// <summary>
		/// Time patterns shared by all instances; their positions match timeCaptions and are what
		/// selectedTypeIndex points at for the Time category.
		/// </summary>
		static List<string> timeFormats;
		/// <summary>
		/// Maps a format code to its category; FindNumberCategory reads it, and any code missing
		/// from it counts as Custom.
		/// </summary>
		static Dictionary<string, XtraSpreadsheetStringId> numberFormatCategories;
		#endregion

		#region Fields
		/// <summary>
		/// Stays 0 from construction until InitializeNumber sets it; CalculateFormat appends this
		/// many digit symbols.
		/// </summary>
		int decimalPlaces;
		/// <summary>
		/// Index into dateFormats or timeFormats, and into the matching caption list, for the Date
		/// and Time categories. CalculateFormat indexes those lists directly, so the value must
		/// stay below their counts.
		/// </summary>
		int selectedTypeIndex;
		/// <summary>
		/// Shown as the sample text when the category is Custom.
		/// </summary>
		string customFormatCode;
		#endregion

		#region ReadOnly Instance Fields
		List<string> dateCaptions;
		List<string> timeCaptions;
		List<string> fractionCaptions;
		List<string> numberFormats;
		/// <summary>
		/// Localized caption of the selected category; _numberCategoryId is its parsed form, and it
		/// is the value every branch in this class tests.
		/// </summary>
		string _numberCategory;
		/// <summary>
		/// Holds a boxed KeyValuePair&lt;string, string&gt; taken from FormatCaptions (rendered
		/// sample mapped to its negative template), or null when nothing is selected.
		/// </summary>
		object _selectedFormatCaptionIndex;

		FormatNumberCategory _numberCategoryId;
		Dictionary<string, string> _formatCaptions;
		bool _useThousandSeparator;
		object _value;

		/// <summary>
		/// First entry in Currencies, meaning no symbol; GetCurrencySymbol maps it to an empty
		/// string.
		/// </summary>
		private const string NONE = "None";
		#endregion
		/// <summary>
		/// Builds the format table, makes sure the shared statics exist, prebuilds the captions,
		/// fills Currencies from every language the converter reports, and renders the
		/// negative-number captions for the starting category.
		/// </summary>
		protected FormatCellsNumberFormatViewModel() {
			this.numberFormats = GetNumberFormat();
			InitStatic(NumberFormats);
			// The caption builders read the static dateFormats and timeFormats, which exist only
			// after InitStatic above has run.
			this.dateCaptions = CreateDateCaptions();
			this.timeCaptions = CreateTimeCaptions();
			this.fractionCaptions = CreateFractionCaptions();

			// Copied into a new list because PopulateCurrencies sorts it in place.
			var languages = new List<CultureInfo>(LanguageIdToCultureConverter.GetAllLanguages());
			PopulateCurrencies(languages);
			this.UpdateFormatCaptions();
		}
		
		/// <summary>
		/// Produces 164 entries whose list index equals the loop counters used to pad it, so
		/// position 49 holds "@"; InitNumberFormatCategories reads only that position. Empty
		/// strings fill the slots that have no pattern here.
		/// </summary>
		private List<string> GetNumberFormat() {
			List<string> numberFormatList = new List<string>();
			
			numberFormatList.Add("");
			numberFormatList.Add("0");
			numberFormatList.Add("0.00");
			numberFormatList.Add("#,##0");
			numberFormatList.Add("#,##0.00");
			numberFormatList.Add("_($#,##0_);($#,##0)");
			numberFormatList.Add("_($#,##0_);[Red]($#,##0)");
			numberFormatList.Add("_($#,##0.00_);($#,##0.00)");
			numberFormatList.Add("_($#,##0.00_);[Red]($#,##0.00)");
			
			numberFormatList.Add("0%");
			numberFormatList.Add("0.00%");
			numberFormatList.Add("0.00E+00");
			numberFormatList.Add("# ?/?");
			numberFormatList.Add("# ??/??");
			
			numberFormatList.Add("");
			numberFormatList.Add("");
			numberFormatList.Add("");
			numberFormatList.Add("");
			
			numberFormatList.Add("hh:mm AM/PM");
			numberFormatList.Add("hh:mm:ss AM/PM");
			numberFormatList.Add("h:mm");
			numberFormatList.Add("h:mm:ss");
			numberFormatList.Add("");
			
			// Pads positions 23 through 36 so the patterns that follow land at position 37 and
			// beyond.
			for (int i = 23; i <= 36; i++)
				numberFormatList.Add("");
			
			numberFormatList.Add("#,##0;(#,##0)");
			numberFormatList.Add("#,##0;[Red](#,##0)");
			numberFormatList.Add("#,##0.00;(#,##0.00)");
			numberFormatList.Add("#,##0.00;[Red](#,##0.00)");
			
			numberFormatList.Add("_(* #,##0_);_(* \\(#,##0\\);_(* \"-\"_);_(@_)");
			numberFormatList.Add("_(\"$\"* #,##0_);_(\"$\"* \\(#,##0\\);_(\"$\"* \"-\"_);_(@_)");
			numberFormatList.Add("_(* #,##0.00_);_(* \\(#,##0.00\\);_(* \"-\"??_);_(@_)");
			numberFormatList.Add("_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)");
			
			numberFormatList.Add("mm:ss");
			numberFormatList.Add("[h]:mm:ss");
			numberFormatList.Add("mmss.0");
			numberFormatList.Add("##0.0E+0");
			numberFormatList.Add("@");
			
			// Pads positions 50 onward; this loop and the next bring the list to 164 entries.
			for (int i = 50; i <= 81; i++)
				numberFormatList.Add("");
			
			for (int i = 82; i < 164; i++) {
				numberFormatList.Add("");
			}
			return numberFormatList;
		}
		public abstract FormatCellsFormInitialTabPage InitialTabPage { get; }
		public abstract string FormatCode { get; set; }

		#region Properties
		/// <summary>
		/// Returns the same static map that FindNumberCategory uses, shared by all instances.
		/// </summary>
		public Dictionary<string, XtraSpreadsheetStringId> Categories { get { return numberFormatCategories; } }
		public bool ValidNumberFormat { get; set; }
		List<string> NumberFormats { get { return numberFormats; } }
		public List<string> NumberCategories { get { return numberCategories; } }
		/// <summary>
		/// Only Date and Time have type lists. Any other category yields null, which both
		/// SelectedType and the NumberCategory setter test for.
		/// </summary>
		public List<string> TypeCaptions {
			get {
				if (_numberCategoryId == FormatNumberCategory.Date)
					return dateCaptions;
				if (_numberCategoryId == FormatNumberCategory.Time)
					return timeCaptions;
				return null;
			}
		}
		public string NumberCategory {
			get { return _numberCategory; }
			set {
				if (_numberCategory == value)
					return;
				// Every visibility flag and the old type list are captured first, so that after
				// the change only the flags that actually flipped raise PropertyChanged. Going
				// from Number to Currency, for example, raises NumberCustomControlVisible,
				// UseThousandSeparatorVisible and SymbolListVisible, but not
				// NegativeNumbersVisible, because both categories show it.
				bool decimalControlVisible = NumberDecimalControlVisible;
				bool typeControlVisible = NumberTypeControlVisible;
				bool customControlVisible = NumberCustomControlVisible;
				bool negativeNumbersControlVisible = NegativeNumbersVisible;
				bool useThousandSeparatorControlVisible = UseThousandSeparatorVisible;
				bool symbolControlVisible = SymbolListVisible;
				List<string> oldTypeCaptions = TypeCaptions;
				_numberCategory = value;
				_numberCategoryId = CalculateNumberCategoryId(value);
				// The index is clamped only after _numberCategoryId changes, so TypeCaptions
				// already reports the new list. Moving from Date with index 10 to Time, which has
				// 7 entries, resets the index to 0 before UpdateFormatCode indexes timeFormats.
				if (TypeCaptions != null && TypeCaptions.Count <= selectedTypeIndex)
					SelectedTypeIndex = 0;
				UpdateFormatCaptions();
				UpdateFormatCode();
				OnPropertyChanged("NumberCategory");
				OnPropertyChanged("NumberDescription");
				OnPropertyChanged("CategoryDescription");
				OnNumberSampleTextChanged();

				if (decimalControlVisible != NumberDecimalControlVisible)
					OnPropertyChanged("NumberDecimalControlVisible");
				if (typeControlVisible != NumberTypeControlVisible)
					OnPropertyChanged("NumberTypeControlVisible");
				if (customControlVisible != NumberCustomControlVisible)
					OnPropertyChanged("NumberCustomControlVisible");
				if (negativeNumbersControlVisible != NegativeNumbersVisible)
					OnPropertyChanged("NegativeNumbersVisible");
				if (useThousandSeparatorControlVisible != UseThousandSeparatorVisible)
					OnPropertyChanged("UseThousandSeparatorVisible");
				if (symbolControlVisible != SymbolListVisible)
					OnPropertyChanged("SymbolListVisible");
				// TypeCaptions returns one of two fixed lists or null, so comparing references
				// detects a switch such as Date to Time or Date to Number; staying within Date
				// raises nothing further.
				if (oldTypeCaptions == TypeCaptions)
					return;
				OnPropertyChanged("TypeCaptions");
				OnPropertyChanged("SelectedTypeIndex");
				OnPropertyChanged("SelectedType");
			}
		}
		public int DecimalPlaces {
			get { return decimalPlaces; }
			// There is no range check. A count of 0 or below leaves out the decimal point and the
			// digits, so Number with 0 places gives "0" and with 3 places gives "0.000".
			set {
				if (decimalPlaces == value)
					return;
				decimalPlaces = value;
				UpdateFormatCode();
				OnPropertyChanged("DecimalPlaces");
				OnNumberSampleTextChanged();
			}
		}
		public bool UseThousandSeparator {
			get {
				return _useThousandSeparator;
			}
			// CalculateFormat reads this flag for every category it builds, including Percentage
			// and Scientific, not only Number, where its checkbox is shown.
			set {
				if (_useThousandSeparator == value)
					return;
				this._useThousandSeparator = value;
				UpdateFormatCode();
				OnPropertyChanged("UseThousandSeparator");
				UpdateFormatCaptions();
			}
		}
		/// <summary>
		/// Filled by PopulateCurrencies: "None", then "$", then one "symbol DisplayName" entry per
		/// language, then distinct ISO currency codes.
		/// </summary>
		public List<string> Currencies { get; set; }
		public string Currency {
			get { return _currency; }
			// Any entry from Currencies is accepted here; GetCurrencySymbol later reduces it to
			// the part before the first space.
			set {
				if (_currency == value)
					return;
				this._currency = value;
				UpdateFormatCode();
				UpdateFormatCaptions();
				OnPropertyChanged("Currency");
				OnNumberSampleTextChanged();
			}
		}
		public Dictionary<string, string> FormatCaptions {
			get {
				return _formatCaptions;
			}
			set {
				if (_formatCaptions == value) return;
				_formatCaptions = value;
				OnPropertyChanged("FormatCaptions");
			}
		}
		public object SelectedFormatCaptionIndex {
			get {
				return _selectedFormatCaptionIndex;
			}
			// The == test compares object references, so assigning a newly boxed pair with equal
			// contents still counts as a change and rebuilds FormatCode.
			set {
				if (_selectedFormatCaptionIndex == value) return;
				_selectedFormatCaptionIndex = value;
				UpdateFormatCode();
				OnPropertyChanged("SelectedFormatCaptionIndex");
				OnNumberSampleTextChanged();
			}
		}
		/// <summary>
		/// Reads the template half of the selected pair, such as "({0})". The selection must be a
		/// KeyValuePair&lt;string, string&gt; or the cast throws. An empty result means
		/// CalculateFormat adds no negative section.
		/// </summary>
		public string SelectedNegativFormat {
			get {
				if (SelectedFormatCaptionIndex!=null)
					return ((KeyValuePair<string, string>)SelectedFormatCaptionIndex).Value;
				else
					return string.Empty;
			}
		}
		public int SelectedTypeIndex {
			get { return selectedTypeIndex; }
			// Negative values, such as -1 from a list with no selection, are ignored rather than
			// stored, which keeps the indexing of dateFormats and timeFormats in range from below.
			set {
				if (value < 0)
					return;
				if (selectedTypeIndex == value)
					return;
				selectedTypeIndex = value;
				UpdateFormatCode();
				OnPropertyChanged("SelectedTypeIndex");
				OnNumberSampleTextChanged();
			}
		}
		/// <summary>
		/// Relies on selectedTypeIndex being within TypeCaptions; the NumberCategory setter clamps
		/// it whenever the list changes.
		/// </summary>
		public string SelectedType {
			get {
				if (TypeCaptions == null)
					return null;
				return TypeCaptions[selectedTypeIndex];
			}
		}
		public string NumberDescription {
			get {
				if (_numberCategoryId == FormatNumberCategory.General)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionGeneral);
				if (_numberCategoryId == FormatNumberCategory.Text)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionText);
				return string.Empty;
			}
		}
		public bool NumberDescriptionVisible { get { return _numberCategoryId == FormatNumberCategory.General || _numberCategoryId == FormatNumberCategory.Text; } }
		public bool NumberDecimalControlVisible { get { return _numberCategoryId == FormatNumberCategory.Number || _numberCategoryId == FormatNumberCategory.Currency || _numberCategoryId == FormatNumberCategory.Accounting || _numberCategoryId == FormatNumberCategory.Percentage || _numberCategoryId == FormatNumberCategory.Scientific; } }
		public bool NumberTypeControlVisible { get { return _numberCategoryId == FormatNumberCategory.Date || _numberCategoryId == FormatNumberCategory.Time || _numberCategoryId == FormatNumberCategory.Fraction; } }
		public bool NumberCustomControlVisible { get { return _numberCategoryId == FormatNumberCategory.Custom || _numberCategoryId == FormatNumberCategory.Number; } }
		public bool UseThousandSeparatorVisible { get { return _numberCategoryId == FormatNumberCategory.Number; } }
		public bool SymbolListVisible { get { return _numberCategoryId == FormatNumberCategory.Currency || _numberCategoryId == FormatNumberCategory.Accounting; } }
		/// <summary>
		/// Accounting is left out here even though its currency list is shown.
		/// </summary>
		public bool NegativeNumbersVisible {
			get
			{
				if (_numberCategoryId == FormatNumberCategory.Currency || _numberCategoryId == FormatNumberCategory.Number)
					return true;
				return false;
			}
		}
		public string CustomFormatCode {
			get { return customFormatCode; }
			set {
				if (customFormatCode == value)
					return;
				customFormatCode = value;
				UpdateFormatCode();
				OnPropertyChanged("CustomFormatCode");
				OnNumberSampleTextChanged();
			}
		}
		/// <summary>
		/// Builds the preview from Value and FormatCode. Value is turned into text and parsed
		/// again, so a number or date survives only if its text form parses in the current culture;
		/// otherwise the raw text is shown. For example, Value 1234.5 with FormatCode "#,###.00"
		/// yields "1,234.50" under a culture that uses those separators.
		/// </summary>
		public string NumberSampleText {
			get {
				if (Value == null)
					return "123";
				if (string.IsNullOrEmpty(this.FormatCode))
					return Value.ToString();
				switch (_numberCategoryId) {
					case FormatNumberCategory.General:
						return Value.ToString();
					case FormatNumberCategory.Number:
					case FormatNumberCategory.Currency:
					case FormatNumberCategory.Accounting:
					case FormatNumberCategory.Percentage:
						decimal decVal;
						// decimal.ToString reads FormatCode as a .NET custom numeric format, so
						// "0.00%" multiplies by 100 and turns 0.25 into "25.00%".
						return decimal.TryParse(Value.ToString(), out decVal) ? decVal.ToString(this.FormatCode) : Value.ToString();
					case FormatNumberCategory.Date:
					case FormatNumberCategory.Time:
						DateTime dateVal;
						return DateTime.TryParse(Value.ToString(), out dateVal) ? dateVal.ToString(this.FormatCode) : Value.ToString();
					// Custom, Scientific and Text show a pattern string rather than a formatted
					// value.
					case FormatNumberCategory.Custom:
						return CustomFormatCode;
					case FormatNumberCategory.Scientific:
					case FormatNumberCategory.Text:
						return this.FormatCode;
					default:
						return this.FormatCode;
				}
			}
		}

		/// <summary>
		/// Setting Value raises no PropertyChanged, so NumberSampleText refreshes only when another
		/// setter announces it.
		/// </summary>
		public object Value {
			get { return _value; }
			set { _value = value;} }
		/// <summary>
		/// General, Scientific and Text yield an empty string here; General and Text get their text
		/// from NumberDescription instead.
		/// </summary>
		public string CategoryDescription {
			get {
				if (_numberCategoryId == FormatNumberCategory.Number)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionNumber);
				if (_numberCategoryId == FormatNumberCategory.Currency)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionCurrency);
				if (_numberCategoryId == FormatNumberCategory.Accounting)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionAccounting);
				if (_numberCategoryId == FormatNumberCategory.Date)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionDate);
				if (_numberCategoryId == FormatNumberCategory.Time)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionTime);
				if (_numberCategoryId == FormatNumberCategory.Percentage)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionPercentage);
				if (_numberCategoryId == FormatNumberCategory.Custom)
					return XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormDescriptionCustom);
				return string.Empty;
			}
		}

		/// <summary>
		/// Cleared by EndInit and set by the handler EndInit attaches; before EndInit nothing sets
		/// it to true.
		/// </summary>
		public bool IsModified { get; set; }
		#endregion

		#region Static Methods
		/// <summary>
		/// Runs its body only once per process. The first caller builds numberCategories,
		/// dateFormats, timeFormats and numberFormatCategories under the lock, and later callers
		/// return at the null check. Only entry 49 of numberFormats is read, so the list needs at
		/// least 50 entries.
		/// </summary>
		public static void InitStatic(List<string> numberFormats) {
			lock (obj) {
				if (numberCategories != null)
					return;
				numberCategories = PopulateNumberCategories();
				InitNumberFormatCategories(numberFormats);
			}
		}
		static List<string> PopulateNumberCategories() {
			return new List<string> {
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryGeneral),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryNumber),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryCurrency),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryAccounting),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryDate),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryTime),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryPercentage),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryScientific),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryText),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryCustom)
			};
		}
		/// <summary>
		/// Registers each date pattern as Date, then the time patterns as Time, then single
		/// patterns for Text, Number, Currency, Accounting, Percentage and Scientific.
		/// Dictionary.Add throws on a repeated key, which is why the Count - 2 bound skips the last
		/// two time patterns: they are copies of "t" and "T", already registered as Date.
		/// </summary>
		static void InitNumberFormatCategories(List<string> numberFormats) {
			numberFormatCategories = new Dictionary<string, XtraSpreadsheetStringId>();
			dateFormats = new List<string>(18);
			dateFormats.Add("d");
			dateFormats.Add("D");
			dateFormats.Add("t");
			dateFormats.Add("T");
			dateFormats.Add("h:mm:ss.ffff tt");
			dateFormats.Add("f");
			dateFormats.Add("F");
			dateFormats.Add("dddd, MMM d, yyy h:mm:ss.ffff tt");
			dateFormats.Add("g");
			dateFormats.Add("G");
			dateFormats.Add("M/d/yyyy HH:mm:ss.ffff tt");
			dateFormats.Add("m");
			dateFormats.Add("r");
			dateFormats.Add("s");
			dateFormats.Add("u");
			dateFormats.Add("y");
			dateFormats.Add("yyyy");
			dateFormats.Add("MMM");
			foreach (string dateFormat in dateFormats)
				numberFormatCategories.Add(dateFormat, XtraSpreadsheetStringId.FormatCellsFormCategoryDate);

			timeFormats = new List<string>(5);
			timeFormats.Add("h:mm:ss\\ tt");
			timeFormats.Add("h:mm");
			timeFormats.Add("h:mm\\ tt");
			timeFormats.Add("h:mm:ss");
			timeFormats.Add("mm:ss.0");
			// These copies let the Time type list offer the short and long time patterns while the
			// lookup still maps them to Date.
			timeFormats.Add(dateFormats[2]);
			timeFormats.Add(dateFormats[3]);
			for (int i = 0; i < timeFormats.Count - 2; i++)
				numberFormatCategories.Add(timeFormats[i], XtraSpreadsheetStringId.FormatCellsFormCategoryTime);
			numberFormatCategories.Add(numberFormats[49], XtraSpreadsheetStringId.FormatCellsFormCategoryText);
			numberFormatCategories.Add("0", XtraSpreadsheetStringId.FormatCellsFormCategoryNumber);
			numberFormatCategories.Add("$#,##0", XtraSpreadsheetStringId.FormatCellsFormCategoryCurrency);
			numberFormatCategories.Add("_(\"$\"* #,##0_);_(\"$\"* (#,##0);_(\"$\"* \"-\"_);_(@_)", XtraSpreadsheetStringId.FormatCellsFormCategoryAccounting);
			numberFormatCategories.Add("0%", XtraSpreadsheetStringId.FormatCellsFormCategoryPercentage);
			numberFormatCategories.Add("0E+00", XtraSpreadsheetStringId.FormatCellsFormCategoryScientific);
		}
		/// <summary>
		/// Turns a format code into the localized caption of its category. A code absent from the
		/// map, such as "0.00" or an empty string, becomes Custom, and the Accounting pattern is
		/// also reported as Custom. It needs InitStatic to have run, because the map is null before
		/// that, and a null format makes TryGetValue throw.
		/// </summary>
		public static string FindNumberCategory(string format) {
			XtraSpreadsheetStringId number;
			if (!numberFormatCategories.TryGetValue(format, out number))
				number = XtraSpreadsheetStringId.FormatCellsFormCategoryCustom;
			else {
				if (number == XtraSpreadsheetStringId.FormatCellsFormCategoryAccounting)
					number = XtraSpreadsheetStringId.FormatCellsFormCategoryCustom;
			}
			return XtraSpreadsheetLocalizer.GetString(number);
		}
		#endregion

		/// <summary>
		/// Sorts languages by currency symbol and then by display name, using culture-sensitive
		/// comparison, so entries that share a symbol sit together. Currencies then holds "None",
		/// "$", one "symbol DisplayName" entry per language in that order, and finally each ISO
		/// currency code once, sorted. Language entries contain a space, which GetCurrencySymbol
		/// uses to cut out the symbol; the ISO codes and "$" have none and are used whole.
		/// </summary>
		void PopulateCurrencies(List<CultureInfo> languages) {
			languages.Sort((x, y) => {
				int result = x.NumberFormat.CurrencySymbol.CompareTo(y.NumberFormat.CurrencySymbol);
				if (result != 0)
					return result;
				return x.DisplayName.CompareTo(y.DisplayName);
			});

			this.Currencies = new List<string>();
			this.Currencies.Add(NONE);
			string invariantCurrency = "$";
			this.Currencies.Add(invariantCurrency);
			List<string> regionsCollection = new List<string>();
			for (int i = 0; i < languages.Count; i++) {
				CultureInfo language = languages[i];
				this.Currencies.Add(language.NumberFormat.CurrencySymbol + " " + language.DisplayName);

				string region = new RegionInfo(language.Name).ISOCurrencySymbol;
				if (!regionsCollection.Contains(region))
					regionsCollection.Add(region);
			}

			regionsCollection.Sort();
			foreach (string region in regionsCollection)
				this.Currencies.Add(region);
		}
		/// <summary>
		/// Renders each date pattern with the current time and culture at construction, so the
		/// captions are a snapshot that lines up index for index with dateFormats.
		/// </summary>
		List<string> CreateDateCaptions() {
			List<string> captions = new List<string>(dateFormats.Count);
			foreach (string format in dateFormats)
				captions.Add(DateTime.Now.ToString(format));
			return captions;
		}
		/// <summary>
		/// Same as the date captions, for timeFormats; positions 5 and 6 hold the "t" and "T"
		/// renderings.
		/// </summary>
		List<string> CreateTimeCaptions() {
			List<string> captions = new List<string>(timeFormats.Count);
			foreach (string format in timeFormats)
				captions.Add(DateTime.Now.ToString(format));
			return captions;
		}
		List<string> CreateFractionCaptions() {
			return new List<string> {
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionUpToOneDigit),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionUpToTwoDigits),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionUpToThreeDigits),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionHalves),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionQuarters),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionIsEight),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionSixteenths),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionTenths),
				XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormFractionHundreds)
			};
		}

		void OnNumberSampleTextChanged() {
			OnPropertyChanged("NumberSampleText");
		}
		/// <summary>
		/// Recomputes the code from the current state. A null result marks the format invalid and
		/// leaves FormatCode untouched; otherwise the result is written through the subclass's
		/// FormatCode setter. Every setter that feeds CalculateFormat calls this.
		/// </summary>
		void UpdateFormatCode() {
			string newCode = CalculateFormat();
			if (newCode == null) {
				ValidNumberFormat = false;
			}
			else
			{
				ValidNumberFormat = true;
				this.FormatCode = newCode;
			}
			
		}
		/// <summary>
		/// Builds a fresh caption map: Currency and Accounting use the currency defaults, Number
		/// uses the number defaults, and every other category gets an empty map. Each key pattern
		/// has "$" replaced by the current symbol and is applied to 1234.1; with symbol "$" the
		/// keys become "-$1,234.1", "$1,234.1", "($1,234.1)" and "($1,234.1) ". Assigning a new
		/// instance always raises FormatCaptions, because the setter compares references.
		/// </summary>
		void UpdateFormatCaptions() {
			var newValue = new Dictionary<string, string>();
			var formatCaptionsDefault = new Dictionary<string, string>();
			if (_numberCategoryId == FormatNumberCategory.Currency || _numberCategoryId == FormatNumberCategory.Accounting)
				formatCaptionsDefault = _formatCaptionsCurrencyDefault;
			if (_numberCategoryId == FormatNumberCategory.Number)
				formatCaptionsDefault = _formatCaptionsNumberDefault;

			foreach (var item in formatCaptionsDefault)
			{
				newValue.Add(1234.1d.ToString(item.Key.Replace("$", GetCurrencySymbol(this.Currency))), item.Value);
			}

			FormatCaptions  = newValue;
		}
		/// <summary>
		/// Reverses UpdateFormatCode: it classifies the current FormatCode and writes the backing
		/// fields directly, so no PropertyChanged fires and FormatCode is not rewritten. For "h:mm"
		/// the category becomes Time and selectedTypeIndex becomes 1, its position in timeFormats;
		/// an unknown code falls to Custom with index 0.
		/// </summary>
		public void InitializeNumber() {
			string format = this.FormatCode;
			this._numberCategory = FindNumberCategory(format);
			this._numberCategoryId = CalculateNumberCategoryId(_numberCategory);
			ValidNumberFormat = true;
			decimalPlaces = CalculateDecimalPlaces(format);
			selectedTypeIndex = CalculateSelectedTypeIndex(format);
		}
		/// <summary>
		/// Ignores the format and always returns defaultDecimalPlaces.
		/// </summary>
		int CalculateDecimalPlaces(string format) {
			return defaultDecimalPlaces;
		}
		/// <summary>
		/// Date and Time codes recognized by FindNumberCategory are keys taken from dateFormats or
		/// timeFormats, so IndexOf finds them; categories other than Date, Time and Fraction get 0.
		/// </summary>
		int CalculateSelectedTypeIndex(string format) {
			List<string> source;
			if (_numberCategoryId == FormatNumberCategory.Date)
				source = dateFormats;
			else if (_numberCategoryId == FormatNumberCategory.Time)
				source = timeFormats;
			else if (_numberCategoryId == FormatNumberCategory.Fraction)
				source = new List<string>();
			else
				return 0;
			return source.IndexOf(format);
		}
		/// <summary>
		/// Compares the caption, ignoring case, with each localized category caption in turn;
		/// anything unmatched falls back to General. No caption maps to Fraction.
		/// </summary>
		FormatNumberCategory CalculateNumberCategoryId(string numberCategory) {
			string generalCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryGeneral);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, generalCategory) == 0)
				return FormatNumberCategory.General;

			string numberCategoryString = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryNumber);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, numberCategoryString) == 0)
				return FormatNumberCategory.Number;

			string currencyCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryCurrency);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, currencyCategory) == 0)
				return FormatNumberCategory.Currency;

			string accountingCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryAccounting);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, accountingCategory) == 0)
				return FormatNumberCategory.Accounting;

			string dateCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryDate);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, dateCategory) == 0)
				return FormatNumberCategory.Date;

			string timeCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryTime);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, timeCategory) == 0)
				return FormatNumberCategory.Time;

			string percentageCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryPercentage);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, percentageCategory) == 0)
				return FormatNumberCategory.Percentage;

			string scientificCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryScientific);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, scientificCategory) == 0)
				return FormatNumberCategory.Scientific;

			string textCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryText);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, textCategory) == 0)
				return FormatNumberCategory.Text;

			string customCategory = XtraSpreadsheetLocalizer.GetString(XtraSpreadsheetStringId.FormatCellsFormCategoryCustom);
			if (StringExtensions.CompareInvariantCultureIgnoreCase(numberCategory, customCategory) == 0)
				return FormatNumberCategory.Custom;

			return FormatNumberCategory.General;
		}
		/// <summary>
		/// Dispatches on the category. General, Text, Custom and any unmatched value give an empty
		/// code; Date and Time return the chosen pattern by index; the rest are built from a base
		/// string. With 2 places, Scientific gives "0.00E+00" and Percentage gives "0.00%".
		/// </summary>
		string CalculateFormat() {
			if (_numberCategoryId == FormatNumberCategory.General)
				return "";
			if (_numberCategoryId == FormatNumberCategory.Number)
				return CalculateNumberFormatCode();
			if (_numberCategoryId == FormatNumberCategory.Currency)
				return CalculateCurrencyFormatCode();
			if (_numberCategoryId == FormatNumberCategory.Accounting)
				return CalculateAccountingFormatCode();
			if (_numberCategoryId == FormatNumberCategory.Date)
				return dateFormats[selectedTypeIndex];
			if (_numberCategoryId == FormatNumberCategory.Time)
				return timeFormats[selectedTypeIndex];
			if (_numberCategoryId == FormatNumberCategory.Percentage)
				return CalculatePercentageFormatCode();
			if (_numberCategoryId == FormatNumberCategory.Scientific)
				return CalculateScientificFormatCode();
			if (_numberCategoryId == FormatNumberCategory.Text)
				return "";
			return "";
		}
		string CalculateNumberFormatCode() {
			return CalculateFormatStringWithDecimalPlaces(baseNumberFormatString);
		}
		string CalculateCurrencyFormatCode() {
			return CalculateFormatStringWithDecimalPlaces(baseCurrencyFormatString);
		}
		/// <summary>
		/// Accounting reuses the Currency code unchanged.
		/// </summary>
		string CalculateAccountingFormatCode() {
			return CalculateCurrencyFormatCode();
		}
		string CalculatePercentageFormatCode() {
			return CalculateFormatStringWithDecimalPlaces(baseNumberFormatString) + "%";
		}
		string CalculateScientificFormatCode() {
			return CalculateFormatStringWithDecimalPlaces(baseNumberFormatString) + "E+00";
		}
		/// <summary>
		/// Passes '0' and true, so the decimals come out as zero placeholders after a point.
		/// </summary>
		string CalculateFormatStringWithDecimalPlaces(string baseFormatString) {
			return CalculateFormatStringWithDecimalPlaces(baseFormatString, '0', true);
		}
		string CalculateFormatStringWithDecimalPlaces(string baseFormatString, char symbol, bool addSeparator) {
			return CalculateFormat(this._numberCategoryId, baseFormatString, decimalPlaces, symbol, addSeparator, this.UseThousandSeparator, SelectedNegativFormat,GetCurrencySymbol(this.Currency));
		}
		/// <summary>
		/// The steps run in this order: swap "$" for the symbol (Currency, Number and Accounting
		/// only), replace each "0" with "#,###" when the separator is on, append the point and the
		/// digits, then add a negative section. Because the digits are appended after the
		/// replacement, they stay zeros. For Currency with symbol "$", 2 places, separator off and
		/// template "({0})", this gives "$#,##0" → "$#,##0.00" → "$#,##0.00;($#,##0.00)".
		/// </summary>
		string CalculateFormat(FormatNumberCategory numberCategoryId, string baseFormatString, int decimalPlaces, char symbol, bool addSeparator, bool useThousandSeparator, string selectedNegativFormat, string currencySymbol) {
			var result = baseFormatString;

			if (numberCategoryId == FormatNumberCategory.Currency || numberCategoryId == FormatNumberCategory.Number || numberCategoryId == FormatNumberCategory.Accounting)
				result = baseFormatString.Replace("$", currencySymbol);

			if (useThousandSeparator) result = result.Replace("0", "#,###");

			if (addSeparator && decimalPlaces > 0) result+=".";

			for (int index = 0; index < decimalPlaces; index++)
				result+=symbol;

			if (numberCategoryId == FormatNumberCategory.Currency || numberCategoryId == FormatNumberCategory.Number || numberCategoryId == FormatNumberCategory.Accounting) {
								
				if (!string.IsNullOrEmpty(selectedNegativFormat))
					result = result + ";" + string.Format(selectedNegativFormat, result);
			}
			return result;
		}

		/// <summary>
		/// Number always gets no symbol. Otherwise, null means "$" and "None" means no symbol. An
		/// entry with a space yields the text before the first space, so "€ German (Germany)" gives
		/// "€", and an entry without a space, such as an ISO code, is used whole.
		/// </summary>
		private string GetCurrencySymbol(string currency) {
			if (_numberCategoryId == FormatNumberCategory.Number)
				return string.Empty;

			if (currency == null)
				return "$";
			var spaceIndex = currency.IndexOf(' ');
			if (spaceIndex == -1)
			{
				return (currency == NONE) ? string.Empty : currency;
			}
			else
			{
				return currency.Substring(0, spaceIndex);
			}
		}

		/// <summary>
		/// Reports the flag set by UpdateFormatCode and InitializeNumber.
		/// </summary>
		public bool CheckNumberFormatIsValid() {
			if (ValidNumberFormat)
				return true;
			return false;
		}
		/// <summary>
		/// Call this once setup is done: it clears IsModified, and from then on any PropertyChanged
		/// sets it. Each call adds another handler subscription.
		/// </summary>
		public void EndInit() {
			this.IsModified = false;
			this.PropertyChanged += new PropertyChangedEventHandler(FormatCellsNumberFormatViewModel_PropertyChanged);
		}

		void FormatCellsNumberFormatViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			this.IsModified = true;
		}
	}
}
