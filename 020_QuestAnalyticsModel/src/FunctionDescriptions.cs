/*
 * Holds a static catalogue of expression functions. Each entry pairs an insertion template, such
 * as "Round(,)", with a FunctionInfo that carries a display name, help text, argument count, group
 * label and evaluation type. Help text is looked up in _functions by the full template, and
 * argument counts are looked up by the bare Name. FunctionGroups and GetSortedFunctionList expose
 * a separate, hand-kept grouping of templates in _functionGroups, and IsDatasetDependentFunction
 * checks templates against a third list. All three collections are built once by static field
 * initializers and shared by every caller; the collections are kept apart, so a template found in
 * one may be missing from another.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Has no instance state; every member reads the static collections declared at the end of the
    /// class. Those collections are filled by collection initializers that call Add, so a repeated
    /// key in the _functions initializer throws during type initialization. After that, every use
    /// of the class fails with a TypeInitializationException. Overloads therefore have to differ in
    /// their template text, as Min() and Min(,) do.
    /// </summary>
    public static class FunctionDescriptions
    {
        /// <summary>
        /// Looks up help text by the full template key, parentheses included. "Round(,)" finds the
        /// Round entry, but "Round" and "Round()" do not. The dictionary uses the default string
        /// comparer, so the match is exact and case-sensitive. Unknown templates return an empty
        /// string rather than throwing. This includes templates offered in _functionGroups that
        /// have no FunctionInfo, such as "Abs()" or "Iif(,  , )". A null name throws
        /// ArgumentNullException from ContainsKey.
        /// </summary>
        public static string GetDescription(string functionName)
        {
            // The ContainsKey check turns a missing key into the empty-string result below instead
            // of letting the indexer throw KeyNotFoundException.
            if (_functions.ContainsKey(functionName))
            {
                // Descriptions come back exactly as stored, with their line breaks and
                // indentation. Verbatim entries carry the source line break and leading spaces
                // inside the literal. Others embed "\r\n" sequences, and Initcap uses a lone "\r".
                // Callers that show the text should expect multi-line content with uneven leading
                // whitespace.
                return _functions[functionName].Description;
            }
            // The not-found result is an empty string, not null, so callers can use the value
            // directly without a null check.
            return string.Empty;
        }

        /// <summary>
        /// Unlike GetDescription, this takes the bare function name held in FunctionInfo.Name, such
        /// as "Round" or "Standard Deviation", not the template key. It scans every entry in turn.
        /// It returns the ArgCount stored on the first matching entry, which is 0 for Now, Today
        /// and UtcNow. It returns -1 when no entry carries the name, so -1 means "unknown" and is
        /// distinct from a genuine zero-argument function.
        /// </summary>
        public static int GetArgumentCount(string functionName)
        {
            // When nothing matches, FirstOrDefault over the dictionary returns
            // default(KeyValuePair<string, FunctionInfo>), whose Key is null; that null is the
            // not-found signal tested next. The == comparison is ordinal and case-sensitive, so
            // "round" yields -1. Min, Max and Values each appear twice, once with one argument and
            // once with two. For these names the result is the count of whichever entry the
            // enumeration reaches first.
            string key = _functions.FirstOrDefault(f => f.Value.Name == functionName).Key;
            // A non-null key means a real entry was found, because every key in _functions is a
            // template string.
            if (key != null)
            {
                // Reads the entry again through the indexer, using the key just found. The value
                // is the stored ArgCount, not a count derived from the template's commas. For
                // example, "By()" stores 1 while "Join()" stores 2, so the template and the count
                // must be edited together.
                return _functions[key].ArgCount;
            }
            // Also the result for names that only appear as templates in _functionGroups, such as
            // "Abs" or "Iif", since no FunctionInfo carries those names.
            return -1;
        }

        /// <summary>
        /// Builds a three-line information text for one column and does not touch the function
        /// catalogue. The column must not be null, because DataType and FriendlyName are both read
        /// unconditionally.
        /// </summary>
        public static string GetFieldDescription(FactColumn factcolumn)
        {
            // The placeholders are filled out of order: {1} takes FriendlyName and {0} takes the
            // DataType text. For a column named Amount whose DataType prints as Decimal, the lines
            // are "Field Information", "Caption: Amount ," and "The type of this field is:
            // Decimal", joined by "\r\n". The space before the comma is part of the format. A null
            // FriendlyName is rendered as an empty string by string.Format.
            return string.Format("Field Information\r\nCaption: {1} ,\r\nThe type of this field is: {0}", factcolumn.DataType.ToString(), factcolumn.FriendlyName);
        }

        /// <summary>
        /// Exposes the group-to-templates map used to present the catalogue by category. It has six
        /// groups: Math, Date-time, Logical, String, Sound-Match and Miscellaneous. These group
        /// names are independent of the Group text stored on each FunctionInfo.
        /// </summary>
        public static Dictionary<string, List<string>> FunctionGroups
        {
            // Hands out the same dictionary instance every time, not a copy. Any entry a caller
            // adds, removes or edits through this property is seen by every later caller and by
            // GetSortedFunctionList for the rest of the process.
            get { return _functionGroups; }
        }

        /// <summary>
        /// Flattens every group into one list and sorts it. Only templates from _functionGroups
        /// appear. Catalogue entries that belong to no group, such as Sum(), Avg(), Min(),
        /// Kmeans(,), Contains(,) and StartsWith(,), are left out. Group-only templates with no
        /// description, such as Abs() or Trim(), are included.
        /// </summary>
        public static List<string> GetSortedFunctionList()
        {
            // A new list is built on each call, so the sort below never reorders the shared group
            // lists, and the caller owns the result.
            var functions = new List<string>();
            // Groups are visited in dictionary enumeration order, which does not matter because
            // the whole list is sorted afterwards.
            foreach (var group in FunctionGroups)
            {
                // AddRange keeps duplicates, so a template listed under two groups would appear
                // twice in the result; nothing here removes repeats.
                functions.AddRange(group.Value);
            }
            // Sort without a comparer uses Comparer<string>.Default. That comparison is
            // culture-sensitive under the current culture, not ordinal, so case and punctuation
            // follow culture rules. Related templates still sort together; for example "Log()",
            // "Log(, )" and "Log10()" end up next to each other ahead of "Lower()".
            functions.Sort();
            // The returned list is independent of the catalogue, so callers may sort, filter or
            // extend it without affecting later calls.
            return functions;
        }

        /// <summary>
        /// Performs no lookup and returns the dataset name unchanged: "Sales" gives "Sales", and
        /// null gives null.
        /// </summary>
        public static string GetDatasetDescription(string p)
        {
            return p;
        }

        /// <summary>
        /// Tells whether a template is one of the functions in IMDBdependentfunctions, whose
        /// descriptions take a dataset or join argument. The argument must be the full template
        /// exactly as stored. "Values(,)" returns true, but "Values()" and "Values" return false,
        /// even though the two-argument form shares its Name with the one-argument form.
        /// </summary>
        public static bool IsDatasetDependentFunction(string function)
        {
            // List.Contains compares each of the four items with default, ordinal, case-sensitive
            // string equality. A null argument returns false rather than throwing.
            return IMDBdependentfunctions.Contains(function);
        }

        #region private functions
        /// <summary>
        /// Maps each insertion template to its FunctionInfo. The key, not Name, is unique: Min(),
        /// Max() and Values() share their Name with two-argument overloads, and the two are told
        /// apart only by the text in parentheses. Keys such as "AddHours(, )" contain a space and
        /// must be written identically in _functionGroups, or GetDescription will miss them.
        /// EvalType separates functions computed on each row from those needing the whole dataset,
        /// such as aggregates, By, Join and Kmeans. The Group text stored here is not read by this
        /// class; Join(), for instance, is labelled String here but listed under Miscellaneous.
        /// </summary>
        private static readonly Dictionary<string, FunctionInfo> _functions = new Dictionary<string, FunctionInfo>
        {

            #region SOUND MATCH FUNCTIONS

            {
                "PhoneticValue()", new FunctionInfo() {
                    Name        = "PhoneticValue",
                    Description = @"PhoneticValue(String) 
                                                        PhoneticValue  is an algorithm that converts words to an encoded string based on the way the word is pronounced.",
                    ArgCount = 1,
                    Group    = "Sound-Match",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "PhoneticValueDiff(,)", new FunctionInfo() {
                    Name        = "PhoneticValueDiff",
                    Description = @"PhoneticValueDiff(String,String) 
                                                                An algorithm that compares the PHONETICVALUE for two strings. A rating from 1 to 4, with 4 being a perfect match.",
                    ArgCount = 2,
                    Group    = "Sound-Match",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "PhoneticValueGroup()", new FunctionInfo() {
                    Name        = "PhoneticValueGroup",
                    Description = @"PhoneticValueGroup(String) 
                                                      Returns a value that can be used to group items that have matching sound code. The value the Min of the set.",
                    ArgCount = 1,
                    Group    = "Sound-Match",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "PhoneticValueDiffGroup(,)", new FunctionInfo() {
                    Name        = "PhoneticValueDiffGroup",
                    Description =
                        "PhoneticValueDiffGroup(String,[value to group from (1 to 4)]) \r\n                                                                 Uses the PhoneticValueDiff algorithm and returns a value that can be used to group items that have matching sound code. The value is the Min of the set.",
                    ArgCount = 2,
                    Group    = "Sound-Match",
                    EvalType = EvaluationType.OnAllData
                }
            },
            #endregion

            #region MISCELLANEOUS

            {
                "CountExist(,,;)", new FunctionInfo() {
                    Name        = "CountExist",
                    Description = @"COUNTEXIST([master dataset],[target dataset],[;separated list of join columns]) 
Counts the number of joins between the master dataset and the target dataset. The two datasets must share the column they are being related by.

e.g. CountExist([Dataset1],[Dataset2],[col1];[col2]).
Master dataset is optional,defaults to current working dataset",
                    ArgCount = 3,
                    Group    = "Miscellaneous",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Exist(,,;)", new FunctionInfo() {
                    Name        = "Exist",
                    Description = @"EXIST([master dataset],[target dataset],[;separated list of join columns]) 
This function returns a bit (0/1) that indicates the existence of at least 1 join between the master dataset and the target dataset.

e.g. Exist([Dataset1],[Dataset2],[col1];[col2]).     
Master dataset is optional,defaults to current working dataset",
                    ArgCount = 3,
                    Group    = "Miscellaneous",
                    EvalType = EvaluationType.OnAllData
                }
            },
            #endregion 

            #region STRING FUNCTIONS

            #region STRING MANIPULATIONS

            {
                "StripAlpha()", new FunctionInfo() {
                    Name        = "StripAlpha",
                    Description = @"StripAlpha(String) 
                                                     Removes all non numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StripLAlpha()", new FunctionInfo() {
                    Name        = "StripLAlpha",
                    Description = @"StripLAlpha(String) 
                                                     Removes leading non numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StripRAlpha()", new FunctionInfo() {
                    Name        = "StripRAlpha",
                    Description = @"StripRAlpha(String) 
                                                     Removes trailing non numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StripNumeric()", new FunctionInfo() {
                    Name        = "StripNumeric",
                    Description = @"StripNumeric(String) 
                                                     Removes all numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StripRNumeric()", new FunctionInfo() {
                    Name        = "StripRNumeric",
                    Description = @"StripRNumeric(String) 
                                                     Removes trailing numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StripLNumeric()", new FunctionInfo() {
                    Name        = "StripLNumeric",
                    Description = @"StripLNumeric(String) 
                                                     Removes leading numeric characters from a string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },

            #endregion
            #endregion

            {
                "Kmeans(,)", new FunctionInfo() {
                    Name        = "Kmeans",
                    Description = "Kmeans([No. of Clustures],[,seperated list of dimensions])",
                    ArgCount = 2,
                    Group    = "",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "By()", new FunctionInfo() {
                    Name        = "By",
                    Description = "AggFunction([Field1]) By([Field2]). \r\n                                                       Returns aggregate value of Field1 grouped over Field2.   \r\n\r\ne.g.Count([Sales]) By([Customer])",
                    ArgCount = 1,
                    Group    = "Miscellaneous",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "TruncateDate(,'')", new FunctionInfo() {
                    Name        = "TruncateDate",
                    Description = "TruncateDate([date expression],'date component level') \r\n                                                       Truncates a date to a particular part of the date hierarchy. \r\nDate component level: values are year,qtr,month,week,day,hour,minute. \r\n\r\ne.g. TruncateDate([Date],'year')",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Round(,)", new FunctionInfo() {
                    Name        = "Round",
                    Description = "Round(decimal,no of digits)  \r\n                                                     Rounds a decimal to a specified number of digits.",
                    ArgCount = 2,
                    Group    = "Math",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Initcap()", new FunctionInfo() {
                    Name        = "Initcap",
                    Description = "Initcap(string) \r Capitalizes first letter of string.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddHours(, )", new FunctionInfo() {
                    Name        = "AddHours",
                    Description = "AddHours(DateTime, HoursCount)\r\n                                                       Returns a date-time value that is the specified number of hours away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddDays(, )", new FunctionInfo() {
                    Name        = "AddDays",
                    Description = "AddDays(DateTime, DaysCount)\r\n                                                      Returns a date-time value that is the specified number of days away from the specified DateTime ",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddMilliSeconds(, )", new FunctionInfo() {
                    Name        = "AddMilliSeconds",
                    Description = "AddMilliSeconds(DateTime, MilliSecondsCount)\r\n                                                     Returns a date-time value that is the specified number of milliseconds away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddMinutes(, )", new FunctionInfo() {
                    Name        = "AddMinutes",
                    Description = "AddMinutes(DateTime, MinutesCount)\r\n                                                     Returns a date-time value that is the specified number of minutes away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddMonths(, )", new FunctionInfo() {
                    Name        = "AddMonths",
                    Description = "AddMonths(DateTime, MonthsCount)\r\n                                                     Returns a date-time value that is the specified number of months away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddSeconds(, )", new FunctionInfo() {
                    Name        = "AddSeconds",
                    Description = "AddSeconds(DateTime, SecondsCount)\r\n                                                     Returns a date-time value that is the specified number of seconds away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddTicks(, )", new FunctionInfo() {
                    Name        = "AddTicks",
                    Description = "AddTicks(DateTime, TicksCount)\r\n                                                     Returns a date-time value that is the specified number of ticks away from the specified DateTime",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddTimeSpan(, )", new FunctionInfo() {
                    Name        = "AddTimeSpan",
                    Description = "AddTimeSpan(DateTime, TimeSpan)\r\n                                                     Returns a date-time value that is away from the specified DateTime for the given TimeSpan",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "AddYears(, )", new FunctionInfo() {
                    Name        = "AddYears",
                    Description = "AddYears(DateTime, YearsCount)\r\n                                                     Returns a date-time value that is the specified number of years away from the specified DateTime\r\n\r\ne.g.AddYears([DoJ],10)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffHour(, )", new FunctionInfo() {
                    Name        = "DateDiffHour",
                    Description = "DateDiffHour(startDate, endDate)\r\n                                                     Returns the number of hour boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffHour([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffDay(, )", new FunctionInfo() {
                    Name        = "DateDiffDay",
                    Description = "DateDiffDay(startDate, endDate)\r\n                                                     Returns the number of day boundaries between two non-nullable dates\r\n\r\n                                     e.g. DateDiffDay([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffMinute(, )", new FunctionInfo() {
                    Name        = "DateDiffMinute",
                    Description = "DateDiffMinute(startDate, endDate)\r\n                                                     Returns the number of minute boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffMinute([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffSecond(, )", new FunctionInfo() {
                    Name        = "DateDiffSecond",
                    Description = "DateDiffSecond(startDate, endDate)\r\n                                                     Returns the number of second boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffSecond([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffMonth(, )", new FunctionInfo() {
                    Name        = "DateDiffMonth",
                    Description = "DateDiffMonth(startDate, endDate)\r\n                                                     Returns the number of month boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffMonth([DoJ],#10/10/2011#) ",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffTick(, )", new FunctionInfo() {
                    Name        = "DateDiffTick",
                    Description = "DateDiffTick(startDate, endDate)\r\n                                                     Returns the number of tick boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffTick([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "DateDiffYear(, )", new FunctionInfo() {
                    Name        = "DateDiffYear",
                    Description = "DateDiffYear(startDate, endDate)\r\n                                                     Returns the number of year boundaries between two non-nullable dates\r\n\r\ne.g.DateDiffYear([DoJ],#10/10/2011#)",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetDay()", new FunctionInfo() {
                    Name        = "GetDay",
                    Description = "GetDay(DateTime)\r\n                                                     Extracts a day from the defined DateTime",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetDate()", new FunctionInfo() {
                    Name        = "GetDate",
                    Description = "GetDate(DateTime)\r\n                                                     Extracts a date from the defined DateTime",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetDayOfYear()", new FunctionInfo() {
                    Name        = "GetDayOfYear",
                    Description = "GetDayOfYear(DateTime)\r\n                                                     Extracts a day of the year from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetDayOfYear(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetDayOfWeek()", new FunctionInfo() {
                    Name        = "GetDayOfWeek",
                    Description = "GetDayOfWeek(DateTime)\r\n                                                     Extracts a day of the week from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetDayOfWeek(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetWeekOfYear()", new FunctionInfo() {
                    Name        = "GetWeekOfYear",
                    Description = "GetWeekOfYear(DateTime)\r\n                                                     Extracts a week of the year from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetWeekOfYear(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetWeekOfMonth()", new FunctionInfo() {
                    Name        = "GetWeekOfMonth",
                    Description = "GetWeekOfMonth(DateTime)\r\n                                                     Extracts a week of the month from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetWeekOfMonth(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetMilliSecond()", new FunctionInfo() {
                    Name        = "GetMilliSecond",
                    Description = "GetMilliSecond(DateTime)\r\n                                                     Extracts milliseconds from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetMilliSecond(#10/10/2011 10:10:10#) ",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetHour()", new FunctionInfo() {
                    Name        = "GetHour",
                    Description = "GetHour(DateTime)\r\n                                                     Extracts an hour from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetHour(#10/10/2011 10:10:10#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetMonth()", new FunctionInfo() {
                    Name        = "GetMonth",
                    Description = "GetMonth(DateTime)\r\n                                                     Extracts a month from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetMonth(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetMinute()", new FunctionInfo() {
                    Name        = "GetMinute",
                    Description = "GetMinute(DateTime)\r\n                                                     Extracts minutes from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetMinute(#10/10/2011 10:10:10#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetTimeOfDay()", new FunctionInfo() {
                    Name        = "GetTimeOfDay",
                    Description = "GetTimeOfDay(DateTime)\r\n                                                     Extracts the time of the day from the defined DateTime, in ticks\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetTimeOfDay(#10/10/2011 10:10:10#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetSecond()", new FunctionInfo() {
                    Name        = "GetSecond",
                    Description = "GetSecond(DateTime)\r\n                                                     Extracts seconds from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetSecond(#10/10/2011 10:10:10#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "GetYear()", new FunctionInfo() {
                    Name        = "GetYear",
                    Description = "GetYear(DateTime)\r\n                                                     Extracts a year from the defined DateTime\r\n\r\nNote: Constant dates must be enclosed in # \r\ne.g.GetYear(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "IsWeekDay()", new FunctionInfo() {
                    Name        = "IsWeekDay",
                    Description = "IsWeekDay(DateTime)\r\n                                                    Returns 1 for Monday-Friday. 0 if day is SatSunday\r\nNote: Constant dates must be enclosed in # \r\ne.g.IsWeekDay(#10/10/2011#)",
                    ArgCount = 1,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Now()", new FunctionInfo() {
                    Name        = "Now",
                    Description = "Now()\r\n                                                     Returns the current system date and time",
                    ArgCount = 0,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Today()", new FunctionInfo() {
                    Name        = "Today",
                    Description = "Today()\r\n                                                     Returns the current date. Regardless of the actual time, this function returns midnight of the current date",
                    ArgCount = 0,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "UtcNow()", new FunctionInfo() {
                    Name        = "UtcNow",
                    Description = "UtcNow()\r\n                                                     Returns the current system date and time, expressed as Coordinated Universal Time (UTC)",
                    ArgCount = 0,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StrToDate(,'')", new FunctionInfo() {
                    Name        = "StrToDate",
                    Description = "StrToDate(value,dateformat) \r\nConverts string to date. e.g. StrToDate('10-10-2010','dd-MM-yyyy')\r\n    \r\nStandard format specifiers are:\r\nMMM three-letter month,\r\nddd three-letter day of week, \r\nd   day of the month, \r\nHH  two-digit hours on 24-hour scale, \r\nmm  two-digit minutes, \r\nyyyy    four-digit year",
                    ArgCount = 2,
                    Group    = "Date-time",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Atn()", new FunctionInfo() {
                    Name        = "Atn",
                    Description = "Atn([Value])\r\n                                                     Returns the arctangent of a number (the angle, in radians, whose tangent is the given float expression).",
                    ArgCount = 1,
                    Group    = "Math",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Atn2(, )", new FunctionInfo() {
                    Name        = "Atn2",
                    Description = "Atn2([Value1],[Value2])\r\n                                                     Returns the angle whose tangent is the quotient of two specified numbers in radians",
                    ArgCount = 2,
                    Group    = "Math",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Sum()", new FunctionInfo() {
                    Name        = "Sum",
                    Description = "Sum([Field])\r\n                                                      Returns sum of field over all rows.\r\n\r\nTo view sum grouped by a dimension use Sum([field1]) By([field2]) or select aggregate type: sum in views.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Avg()", new FunctionInfo() {
                    Name        = "Avg",
                    Description = "Avg([Field])\r\n                                                    Returns average value of field over all rows.\r\n\r\nTo view average grouped by a dimension use Avg([field1]) By([field2]) or select aggregate type: mean in views.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Min()", new FunctionInfo() {
                    Name        = "Min",
                    Description = "Min([Field])\r\n                                                     Returns minimum value of field over all rows.\r\n\r\nTo view minimum grouped by a dimension use Min([field1]) By([field2]) or select aggregate type: min in views.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Min(,)", new FunctionInfo() {
                    Name        = "Min",
                    Description = "Min([Dataset name],[Field])\r\n                                                     Returns min value of specified dataset's column values.",
                    ArgCount = 2,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Max()", new FunctionInfo() {
                    Name        = "Max",
                    Description = "Max([Field])\r\n                                                     Returns maximum value of field over all rows.\r\n\r\nTo view maximum grouped by a dimension use Max([field1]) By([field2]) or select aggregate type: max in views.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Max(,)", new FunctionInfo() {
                    Name        = "Max",
                    Description = "Max([Dataset name],[Field])\r\n                                                     Returns max value of specified dataset's column values.",
                    ArgCount = 2,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Median()", new FunctionInfo() {
                    Name        = "Median",
                    Description = "Median([Field])\r\n                                                     Returns median value of field over all rows.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "CountDistinct()", new FunctionInfo() {
                    Name        = "CountDistinct",
                    Description = "CountDistinct([Field])\r\n                                                     Returns distinct count of values of field over all rows.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Mean()", new FunctionInfo() {
                    Name        = "Mean",
                    Description = "Mean([Field])\r\n                                                     Returns mean of values of field over all rows.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Standard Deviation()", new FunctionInfo() {
                    Name        = "Standard Deviation",
                    Description = "Standard Deviation([Field])\r\n                                                     Returns standard deviation of values of field over all rows.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Count()", new FunctionInfo() {
                    Name        = "Count",
                    Description = "Count([Field])\r\n                                                     Returns count of all rows.\r\n\r\nTo view count grouped by a dimension use Count([field1]) By([field2]) or select aggregate type: count in views.",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Variance()", new FunctionInfo() {
                    Name        = "Variance",
                    Description = "Variance([Field])\r\n                                                     Returns the Variance of values in a numeric column over all rows",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Kurtosis()", new FunctionInfo() {
                    Name        = "Kurtosis",
                    Description = "Kurtosis([Field])\r\n                                                     Returns the Kurtosis  of values in a numeric column over all rows",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Skewness()", new FunctionInfo() {
                    Name        = "Skewness",
                    Description = "Skewness([Field])\r\n                                                     Returns the Skewness  of values in a numeric column over all rows",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Values()", new FunctionInfo() {
                    Name        = "Values",
                    Description = "Values([Field])\r\n                                                     Returns distinct list of comma separated values in the field",
                    ArgCount = 1,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Values(,)", new FunctionInfo() {
                    Name        = "Values",
                    Description = "Values([Dataset name],[Field])\r\n                                                     Returns distinct list of comma separated values in the field of specified dataset",
                    ArgCount = 2,
                    Group    = "Aggregate",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "ToNumber(,)", new FunctionInfo() {
                    Name        = "ToNumber",
                    Description = "ToNumber(string value,OnConversionError))\r\n                                                                Convert a string to a numeric field\r\n                                                                e.g. ToNumber([IDFIELD],'') returns numbers, NULL for failed conversions",
                    ArgCount = 2,
                    Group    = "Numeric",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "ToStr()", new FunctionInfo() {
                    Name        = "ToStr",
                    Description = "ToStr([Field])\r\n                                                     Returns a string representation of an object.",
                    ArgCount = 1,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "Join()", new FunctionInfo() {
                    Name        = "Join",
                    Description = "Specifies the join columns for a multi-dataset expression.\r\n(EXPRESSION) JOIN ([; separated column list]) – Default [Shared] dataset will be used.\r\n\r\n(EXPRESSION) JOIN ([master dataset],[ ; separated  list of shared columns]) – User specified the dataset to drive the join",
                    ArgCount = 2,
                    Group    = "String",
                    EvalType = EvaluationType.OnAllData
                }
            },
            {
                "Contains(,)", new FunctionInfo() {
                    Name        = "Contains",
                    Description = "Contains([Field1],[Field2])\r\n                                                     Returns True if [Field2] is present in [Field1] else return False.",
                    ArgCount = 2,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "StartsWith(,)", new FunctionInfo() {
                    Name        = "StartsWith",
                    Description = "StartsWith([Field1],[Field2])\r\n                                                     Returns True if [Field1] starts with [Field2] else return False.",
                    ArgCount = 2,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            },
            {
                "EndsWith(,)", new FunctionInfo() {
                    Name        = "EndsWith",
                    Description = "EndsWith([Field1],[Field2])\r\n                                                     Returns True if [Field1] ends with [Field2] else return False.",
                    ArgCount = 2,
                    Group    = "String",
                    EvalType = EvaluationType.PerRow
                }
            }

        };
        /// <summary>
        /// Lists, per display group, the templates offered to users. Callers may pass these strings
        /// back to GetDescription and IsDatasetDependentFunction, so a template that also has a
        /// FunctionInfo must match its _functions key character for character. Most Math entries
        /// have no FunctionInfo; only Atn(), Atn2(, ) and Round(,) do, not Round(). The same is
        /// true of Iif(,  , ), IsNullOrEmpty() and most String entries, and for all of these
        /// GetDescription returns an empty string. No Aggregate group exists, so Sum(), Avg() and
        /// the other aggregates are reachable only by their key.
        /// </summary>
        private static readonly Dictionary<string, List<string>> _functionGroups = new Dictionary<string, List<string>>
        {
            {
                "Math", new List<string>
                {
                    "Abs()",      "Acos()",      "Asin()",     "Atn()",
                    "Atn2(, )",   "BigMul(, )",  "Ceiling()",  "Cosh()",
                    "Cos()",      "Exp()",       "Floor()",    "Log()",
                    "Log(, )",    "Log10()",     "Power(, )",  "Rnd()",
                    "Round()",    "Round(,)",    "Sign()",     "Sin()",
                    "Sinh()",     "Sqr()",       "Tan()",      "Tanh()"
                }
            },
            {
                "Date-time", new List<string>
                {
                    "AddDays(, )",       "AddHours(, )", "AddMilliSeconds(, )", "AddMinutes(, )",
                    "AddMonths(, )",     "AddSeconds(, )",
                    "AddTicks(, )",      "AddTimeSpan(, )",
                    "AddYears(, )",      "DateDiffHour(, )",         "DateDiffDay(, )",
                    "DateDiffMinute(, )", "DateDiffSecond(, )",       "DateDiffMonth(, )",       "DateDiffTick(, )",
                    "DateDiffYear(, )",       "GetDay()",     "GetDate()",           "GetDayOfYear()",  "GetDayOfWeek()",
                    "GetMilliSecond()",    "GetHour()",
                    "GetMonth()",         "GetMinute()",         "GetSecond()",       "GetTimeOfDay()",  "GetWeekOfMonth()",
                    "GetWeekOfYear()",    "GetYear()",    "IsWeekDay()",             "Now()",           "StrToDate(,'')",
                    "Today()", "TruncateDate(,'')",   "UtcNow()"
                }
            },
            {
                "Logical", new List<string>
                {
                    "Iif(,  , )", "IsNullOrEmpty()"
                }
            },
            {
                "String", new List<string>
                {
                    "Ascii('')",   "CharIndex('', '')",       "Char()",          "Concat(, )",   "Initcap()",
                    "Insert('', , '')",  "Len()",              "Lower()",
                    "PadLeft(, )", "PadLeft(, , '')",     "PadRight(, )",    "PadRight(, , '')",
                    "Remove('', , )", "Replace('', '', '')",
                    "Reverse('')",     "StripAlpha()",
                    "StripLAlpha()",       "StripRAlpha()",       "StripNumeric()",       "StripRNumeric()",
                    "StripLNumeric()",         "Substring('',  , )",    "Substring('', )",             "ToStr()",       "ToNumber(,)",
                    "Trim()",    "Upper()"
                }
            },
            {
                "Sound-Match", new List<string>
                {
                    "PhoneticValue()",    "PhoneticValueDiff(,)", "PhoneticValueGroup()", "PhoneticValueDiffGroup(,)"
                }
            },
            {
                "Miscellaneous", new List<string>
                {
                    "CountExist(,,;)", "Exist(,,;)","By()","Join()","Values()","Values(,)"
                }
            }
            
        };
        /// <summary>
        /// Holds the templates that IsDatasetDependentFunction accepts, and each must match a
        /// _functions key exactly. All four are marked OnAllData in _functions, but not every
        /// OnAllData function is listed. Values() with one argument, By() and the aggregates are
        /// absent, so the evaluation type alone does not decide whether a function depends on
        /// datasets.
        /// </summary>
        private static readonly List<string> IMDBdependentfunctions = new List<string>
        {
            "CountExist(,,;)", "Exist(,,;)", "Join()", "Values(,)"
        };
        #endregion

    }
}
