/*
 * Defines one group of a grouping over a fact column: a rule type with a minimum, an optional
 * maximum and, for In and NotIn, lists of values. It turns that rule into either an Iif expression
 * string or a filtered set of dimension keys. Values are kept as display strings. The Condition
 * properties convert date and time entries through the key-number extensions according to the
 * column's DataType, and mark entries that cannot be converted as "{null}"; the expression and
 * filter members read those conditions. RuleType must be set before MinValue, and GroupFactColumn
 * must be assigned before any condition is read, since the constructor leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Linq.Expressions;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public partial class NumericDateGroup : Quest.Analytics.Utils.IComponentXML, System.ICloneable
    {
        /// <summary>
        /// Saved XML stores a rule by its member name and Load parses it back with Enum.Parse, so
        /// renaming a member breaks loading of stored groups; the explicit numbers also let numeric
        /// strings such as "3" parse to Equal.
        /// </summary>
        public enum RuleTypes
        {
            Range = 0,
            Between = 1,
            Notbetween = 2,
            Equal = 3,
            NotEqual = 4,
            GreaterThen = 5,
            GreaterThenEqual = 6,
            LessThen = 7,
            LessThenEqual = 8,
            In = 9,
            NotIn = 10,
            NotSpecified = 11,
            // Used by the dimensional viewer (004).
            Others
        }

        /// <summary>
        /// Identity of the group: the constructor gives it a fresh value, it is written to and read
        /// from the GroupGuid attribute, and a clone shares it with its source.
        /// </summary>
        public System.Guid GroupGuid;
        /// <summary>
        /// Stored and restored through XML as is; none of the condition or filter members here read
        /// it.
        /// </summary>
        public string MinDisplayValue { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// Only its DataType is used here, to choose between date, time and plain conversion; the
        /// XML members neither save nor load it, so it has to be assigned after Load before any
        /// condition is read.
        /// </summary>
        public FactColumn GroupFactColumn { get; set; }

        /// <summary>
        /// Holds the minimum for every rule except In and NotIn, whose values live in the lists
        /// instead; the setter empties it while a list rule is active.
        /// </summary>
        private string _minValue = "";

        /// <summary>
        /// For In and NotIn the value is the matching list joined with commas, so writing "a,,b"
        /// and reading back gives "a,b", because the setter splits on commas and drops empty
        /// entries. The rule in force at the time of the call decides the route, so a value written
        /// before RuleType is switched to In stays in _minValue and the getter no longer sees it.
        /// </summary>
        public string MinValue
        {
            get
            {
                if (this.RuleType == RuleTypes.In)
                {
                    return string.Join(",", InValuesList.ToArray());
                }
                else if (this.RuleType == RuleTypes.NotIn)
                {
                    return string.Join(",", NotInValuesList.ToArray());
                }
                return _minValue;
            }
            set
            {
                if (this.RuleType == RuleTypes.In)
                {
                    this._minValue = "";
                    // Clearing first makes the write replace the list instead of appending to it;
                    // duplicate entries in the input are kept.
                    this.InValuesList.Clear();
                    this.InValuesList.AddRange(value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                else if (this.RuleType == RuleTypes.NotIn)
                {
                    this._minValue = "";
                    this.NotInValuesList.Clear();
                    this.NotInValuesList.AddRange(value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                    _minValue = value;
            }
        }
        /// <summary>
        /// Gives the minimum in the form the filter and expression members consume: "" when no
        /// minimum is set, otherwise chosen by the column DataType, which throws
        /// NullReferenceException while GroupFactColumn is null. For Date and Time columns, In and
        /// NotIn return the list as key numbers, while other rules return the display value or
        /// "{null}" when it has no key. For other columns the list or value passes through.
        /// </summary>
        public string MinValueCondition
        {
            get
            {
                if (this.MinValue != "")
                {
                    if (GroupFactColumn.DataType == DataType.Date)
                    {
                        if (this.RuleType == RuleTypes.In)
                        {
                            List<Int64?> keys = new List<Int64?>();
                            foreach (var item in InValuesList)
                            {
                                // Quotes are stripped before conversion, so a quoted entry
                                // converts the same as an unquoted one.
                                var val = item.Replace("'", "");
                                keys.Add(val.DisplayDateToSmartDateTimeKeyNumer());
                            }
                            // An entry without a key is written as "{null}", which
                            // NumericGroupConditionResult reads back as a null that matches null
                            // dimension keys.
                            return string.Join(",", (from s in keys select s.HasValue ? s.Value.ToString() : "{null}").ToArray());

                        }
                        else if (this.RuleType == RuleTypes.NotIn)
                        {
                            List<Int64?> keys = new List<Int64?>();
                            foreach (var item in NotInValuesList)
                            {
                                var val = item.Replace("'", "");
                                keys.Add(val.DisplayDateToSmartDateTimeKeyNumer());
                            }
                            return string.Join(",", keys.ToArray());
                        }
                        else
                        {
                            Int64? vDate = _minValue.DisplayDateToSmartDateTimeKeyNumer();
                            // Only validity is checked here: a convertible date returns its
                            // display text, not its key. GetMinValueConditionForExpression does
                            // the key conversion for expressions.
                            return (vDate == null) ? "{null}" : _minValue;
                        }
                    }
                    else if (GroupFactColumn.DataType == DataType.Time)
                    {
                        if (this.RuleType == RuleTypes.In)
                        {
                            List<Int64?> keys = new List<Int64?>();
                            foreach (var item in InValuesList)
                            {
                                var val = item.Replace("'", "");
                                keys.Add(val.DisplayTimeToSmartDateTimeKeyNumer());
                            }
                            return string.Join(",", (from s in keys select s.HasValue ? s.Value.ToString() : "{null}").ToArray());
                        }
                        else if (this.RuleType == RuleTypes.NotIn)
                        {
                            List<Int64?> keys = new List<Int64?>();
                            foreach (var item in NotInValuesList)
                            {
                                var val = item.Replace("'", "");
                                keys.Add(val.DisplayTimeToSmartDateTimeKeyNumer());
                            }
                            return string.Join(",", keys.ToArray());
                        }
                        else
                        {
                            Int64? vTime = _minValue.DisplayTimeToSmartDateTimeKeyNumer();
                            // As for dates, the key only decides between "{null}" and the original
                            // text.
                            return (vTime == null) ? "{null}" : _minValue;
                        }
                    }
                    else
                    {
                        // An empty entry can only come from Load or from editing the list
                        // directly, since the MinValue setter drops empties; List.Remove takes out
                        // the first empty entry only.
                        if (this.RuleType == RuleTypes.In && InValuesList.Contains(""))
                        {
                            List<string> vals = new List<string>(InValuesList);
                            vals.Remove("");
                            return string.Join(",", vals.ToArray());
                        }
                        else if (this.RuleType == RuleTypes.NotIn && NotInValuesList.Contains(""))
                        {
                            List<string> vals = new List<string>(NotInValuesList);
                            vals.Remove("");
                            return string.Join(",", vals.ToArray());
                        }
                        else
                            return MinValue;
                    }

                }
                else
                    return "";
            }
        }
        public string MaxValue { get; set; }
        /// <summary>
        /// Mirrors the non-list branch of MinValueCondition for the maximum. An empty MaxValue
        /// comes back as is. A Date or Time value without a key becomes "{null}", while a
        /// convertible one keeps its display text.
        /// </summary>
        public string MaxValueCondition
        {
            get
            {
                if (this.MaxValue != "")
                {
                    if (GroupFactColumn.DataType == DataType.Date)
                    {
                        Int64? vDate = MaxValue.DisplayDateToSmartDateTimeKeyNumer();
                        return (vDate == null) ? "{null}" : MaxValue;
                    }
                    else if (GroupFactColumn.DataType == DataType.Time)
                    {
                        Int64? vTime = MaxValue.DisplayTimeToSmartDateTimeKeyNumer();
                        return (vTime == null) ? "{null}" : MaxValue;
                    }
                    else
                        return MaxValue;
                }
                else
                    return MaxValue;
            }
        }

        /// <summary>
        /// Builds an Iif expression with [:COLNAME] as the column placeholder, yielding 1 for keys
        /// inside the group and 0 otherwise. For example, a numeric Range with minimum 10 and
        /// maximum 20 gives "Iif([:COLNAME] &gt;= 10 AND [:COLNAME] &lt; 20, 1, 0)". Range excludes
        /// its upper bound, while Between includes it.
        /// </summary>
        public string IffExpressionCondition
        {
            get
            {
                string returnValue;

                switch (this.RuleType)
                {
                    case RuleTypes.Range:
                        returnValue = String.Format("[:COLNAME] >= {0} AND [:COLNAME] < {1}", GetMinValueConditionForExpression(), GetMaxValueConditionForExpression());
                        break;
                    case RuleTypes.Between:
                        returnValue = String.Format("[:COLNAME] >= {0} AND [:COLNAME] <= {1}", GetMinValueConditionForExpression(), GetMaxValueConditionForExpression());
                        break;
                    case RuleTypes.Notbetween:
                        returnValue = String.Format("[:COLNAME] < {0} OR [:COLNAME] > {1}", GetMinValueConditionForExpression(), GetMaxValueConditionForExpression());
                        break;
                    case RuleTypes.In:
                        returnValue = String.Format("[:COLNAME] In ({0})", GetMinValueConditionForExpression());
                        break;
                    // NotIn reuses the In test, and the swapped 1 and 0 in the final format invert
                    // it, so NotIn with 1,2 gives "Iif([:COLNAME] In (1,2), 0, 1)".
                    case RuleTypes.NotIn:
                        returnValue = String.Format("[:COLNAME] In ({0})", GetMinValueConditionForExpression());
                        break;
                    // Single-value rules take their operator from RuleTypeAsString, so
                    // GreaterThenEqual with 5 gives "[:COLNAME] >= 5". NotSpecified and Others map
                    // to "" and leave no operator between column and value.
                    default:
                        returnValue = String.Format("[:COLNAME] {0} {1}", this.RuleTypeAsString, GetMinValueConditionForExpression());
                        break;
                }
                return String.Format(this.RuleType == RuleTypes.NotIn ? "Iif({0}, 0, 1)" : "Iif({0}, 1, 0)", returnValue);
            }
        }

        /// <summary>
        /// For a Date column with a convertible maximum, returns its key number as text for the
        /// expression; otherwise returns MaxValueCondition, which may be "" or "{null}".
        /// </summary>
        private Object GetMaxValueConditionForExpression()
        {
            if (GroupFactColumn.DataType == DataType.Date && MaxValueCondition != "{null}")
                return MaxValue.DisplayDateToSmartDateTimeKeyNumer().ToString();
            else
                return MaxValueCondition;
        }

        private String GetMinValueConditionForExpression()
        {
            // For dates the display value is converted to its key number for the expression.
            // "{null}" is passed through unchanged so the expression can test for an empty value.
            // For In and NotIn, MinValueCondition already holds the key numbers of the list.
            if (GroupFactColumn.DataType == DataType.Date && MinValueCondition != "{null}" && this.RuleType != RuleTypes.In && this.RuleType != RuleTypes.NotIn)
                return MinValue.DisplayDateToSmartDateTimeKeyNumer().ToString();
            else
                return MinValueCondition;
        }

        /// <summary>
        /// Returns the distinct dimension keys that fall into the group, with the same bound rules
        /// as IffExpressionCondition. A "{null}" bound becomes a null double and C# lifted
        /// comparisons apply: &lt;, &lt;=, &gt; and &gt;= against null are false, while == and !=
        /// treat two nulls as equal. So Equal with "{null}" keeps only null keys, and NotEqual with
        /// "{null}" keeps every non-null key.
        /// </summary>
        public HashSet<double?> NumericGroupConditionResult(IEnumerable<double?> dimKeys)
        {
            IEnumerable<double?> returnValue = null;

            if (this.RuleType == RuleTypes.In || this.RuleType == RuleTypes.NotIn)
            {
                List<double?> vals = MinValueCondition.Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s == "{null}" ? null : (double?)Convert.ToDouble(s)).ToList();
                if (this.RuleType == RuleTypes.In)
                    returnValue = dimKeys.Where(d => vals.Contains(d));
                else if (this.RuleType == RuleTypes.NotIn)
                    returnValue = dimKeys.Where(d => !vals.Contains(d));
            }
            else
            {
                double? minValue = this.GetMinValue();

                if (this.RuleType == RuleTypes.Range)
                {
                    double? maxValue = this.GetMaxValue();
                    // Range is half-open: with bounds 10 and 20, keys 10 and 19.5 pass, 20 does
                    // not, and a null key never passes.
                    returnValue = dimKeys.Where(d => d >= minValue && d < maxValue);
                }
                else if (this.RuleType == RuleTypes.Between)
                {
                    double? maxValue = this.GetMaxValue();
                    returnValue = dimKeys.Where(d => d >= minValue && d <= maxValue);
                }
                else if (this.RuleType == RuleTypes.Notbetween)
                {
                    double? maxValue = this.GetMaxValue();
                    returnValue = dimKeys.Where(d => d < minValue || d > maxValue);
                }
                else if (this.RuleType == RuleTypes.Equal)
                {
                    returnValue = dimKeys.Where(d => d == minValue);
                }
                else if (this.RuleType == RuleTypes.NotEqual)
                {
                    returnValue = dimKeys.Where(d => d != minValue);
                }
                else if (this.RuleType == RuleTypes.GreaterThen)
                {
                    returnValue = dimKeys.Where(d => d > minValue);
                }
                else if (this.RuleType == RuleTypes.GreaterThenEqual)
                {
                    returnValue = dimKeys.Where(d => d >= minValue);
                }
                else if (this.RuleType == RuleTypes.LessThen)
                {
                    returnValue = dimKeys.Where(d => d < minValue);
                }
                else if (this.RuleType == RuleTypes.LessThenEqual)
                {
                    returnValue = dimKeys.Where(d => d <= minValue);
                }
            }
            // The HashSet drops duplicate keys. NotSpecified and Others have no branch above, so
            // the sequence stays null and the HashSet constructor throws ArgumentNullException.
            return new HashSet<double?>(returnValue);
        }

        private double? GetMinValue()
        {
            return GetValue(this.MinValueCondition);
        }
        private double? GetMaxValue()
        {
            return GetValue(this.MaxValueCondition);
        }

        private double? GetValue(string value)
        {
            return value.ToLower() == "{null}" ? (double?)null : Convert.ToDouble(value);
        }

        /// <summary>
        /// Date counterpart of NumericGroupConditionResult: list entries and bounds are parsed as
        /// DateTime values. Several rules spell out == next to &lt; or &gt;, so a null bound still
        /// matches null keys, which a lifted &gt;= or &lt;= would not.
        /// </summary>
        public HashSet<DateTime?> DateGroupConditionResult(IEnumerable<DateTime?> dimKeys)
        {
            IEnumerable<DateTime?> returnValue = null;

            if (this.RuleType == RuleTypes.In)
            {
                // Entries go through DateTime.Parse with the current culture. "{null}" becomes a
                // null that matches null keys, and any other unparsable entry throws
                // FormatException.
                List<DateTime?> vals = MinValueCondition.Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s == "{null}" ? null : (DateTime?)DateTime.Parse(s)).ToList();
                returnValue = dimKeys.Where(d => vals.Contains(d));
            }
            else if (this.RuleType == RuleTypes.NotIn)
            {
                List<DateTime?> vals = MinValueCondition.Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s == "{null}" ? null : (DateTime?)DateTime.Parse(s)).ToList();
                returnValue = dimKeys.Where(d => !vals.Contains(d));
            }
            else
            {
                // An empty or "{null}" minimum becomes null. The maximum is treated the same
                // way.
                DateTime? minValueCondition = (!String.IsNullOrEmpty(MinValueCondition) && MinValueCondition != "{null}") ? (DateTime?)Convert.ToDateTime(MinValueCondition) : null;
                // The minimum is read with Convert.ToDateTime and the maximum with DateTime.Parse;
                // for a non-empty string both parse with the current culture.
                DateTime? maxValueCondition = (!String.IsNullOrEmpty(MaxValueCondition) && MaxValueCondition != "{null}") ? (DateTime?)DateTime.Parse(MaxValueCondition) : null;

                if (this.RuleType == RuleTypes.Range)
                {
                    // With bounds 1 Jan and 1 Feb, 1 Jan passes and 1 Feb does not. A null key
                    // passes the upper test but fails the lower one unless the minimum is also
                    // null, so a Range whose minimum is null yields exactly the null keys.
                    returnValue = dimKeys.Where(d => ((d == minValueCondition) || (d > minValueCondition)) && (d < maxValueCondition || d == null));
                }
                else if (this.RuleType == RuleTypes.Between)
                {
                    // Both bounds are inclusive, so 31 Jan passes for bounds 1 Jan and 31 Jan;
                    // with two null bounds only null keys are selected.
                    returnValue = dimKeys.Where(d => ((d == minValueCondition) || (d > minValueCondition)) && (d < maxValueCondition || d == maxValueCondition));
                }
                else if (this.RuleType == RuleTypes.Notbetween)
                {
                    // Null keys always pass Notbetween, as do non-null keys outside the bounds; a
                    // null bound makes its own comparison false and adds no keys.
                    returnValue = dimKeys.Where(d => ((d != null) && (d < minValueCondition || d > maxValueCondition)) || d == null);
                }
                else if (this.RuleType == RuleTypes.Equal)
                {
                    returnValue = dimKeys.Where(d => d == minValueCondition);
                }
                else if (this.RuleType == RuleTypes.NotEqual)
                {
                    returnValue = dimKeys.Where(d => d != minValueCondition);
                }
                else if (this.RuleType == RuleTypes.GreaterThen)
                {
                    // A null minimum matches nothing here, since both tests fail for every key.
                    returnValue = dimKeys.Where(d => d != null && d > minValueCondition);
                }
                else if (this.RuleType == RuleTypes.GreaterThenEqual)
                {
                    // With a null minimum only null keys pass, through the == test.
                    returnValue = dimKeys.Where(d => d == minValueCondition || d > minValueCondition);
                }
                else if (this.RuleType == RuleTypes.LessThen)
                {
                    returnValue = dimKeys.Where(d => d != null && d < minValueCondition);
                }
                else if (this.RuleType == RuleTypes.LessThenEqual)
                {
                    returnValue = dimKeys.Where(d => d == minValueCondition || d < minValueCondition);
                }
            }
            return new HashSet<DateTime?>(returnValue);
        }



        /// <summary>
        /// True for exactly the rules whose expression and filters use MaxValue, so it tells a
        /// caller whether the maximum is meaningful.
        /// </summary>
        public Boolean ShowValueTwo
        {
            get { return (this.RuleType == RuleTypes.Range || this.RuleType == RuleTypes.Between || this.RuleType == RuleTypes.Notbetween); }
        }
        public RuleTypes RuleType
        {
            get;
            set;
        }
        /// <summary>
        /// The getter gives the operator or keyword text used in expressions. Others has no case
        /// and comes back as "", so reading it and writing it back turns Others into NotSpecified;
        /// every other getter output maps back to the same rule through the setter.
        /// </summary>
        public string RuleTypeAsString
        {
            get
            {
                string strRuleTypes = "";

                switch (this.RuleType)
                {
                    case RuleTypes.Between:
                        strRuleTypes = "between";
                        break;
                    case RuleTypes.Range:
                        strRuleTypes = "range";
                        break;
                    case RuleTypes.Notbetween:
                        strRuleTypes = "not between";
                        break;
                    case RuleTypes.Equal:
                        strRuleTypes = "=";
                        break;
                    case RuleTypes.NotEqual:
                        strRuleTypes = "!=";
                        break;
                    case RuleTypes.GreaterThen:
                        strRuleTypes = ">";
                        break;
                    case RuleTypes.GreaterThenEqual:
                        strRuleTypes = ">=";
                        break;
                    case RuleTypes.LessThen:
                        strRuleTypes = "<";
                        break;
                    case RuleTypes.LessThenEqual:
                        strRuleTypes = "<=";
                        break;
                    case RuleTypes.In:
                        strRuleTypes = "in";
                        break;
                    case RuleTypes.NotIn:
                        strRuleTypes = "not in";
                        break;
                    case RuleTypes.NotSpecified:
                        strRuleTypes = "";
                        break;

                }
                return strRuleTypes;
            }
            set
            {
                string strRuleTypes = value;
                // Keywords compare case-insensitively and symbols compare exactly. Anything else
                // is taken as a member name by Enum.Parse, which is case-sensitive and throws
                // ArgumentException for an unknown name, so "GreaterThen" works but "greaterthen"
                // does not.
                if (strRuleTypes == "")
                {
                    this.RuleType = RuleTypes.NotSpecified;
                }
                else if (strRuleTypes.ToLower() == "range")
                {
                    this.RuleType = RuleTypes.Range;
                }
                else if (strRuleTypes == "=")
                {
                    this.RuleType = RuleTypes.Equal;
                }
                else if (strRuleTypes == "!=")
                {
                    this.RuleType = RuleTypes.NotEqual;
                }
                else if (strRuleTypes.ToLower() == "between")
                {
                    this.RuleType = RuleTypes.Between;
                }
                else if (strRuleTypes.ToLower() == "not between")
                {
                    this.RuleType = RuleTypes.Notbetween;
                }
                else if (strRuleTypes.ToLower() == "in")
                {
                    this.RuleType = RuleTypes.In;
                }
                else if (strRuleTypes.ToLower() == "not in")
                {
                    this.RuleType = RuleTypes.NotIn;
                }
                else if (strRuleTypes == ">")
                {
                    this.RuleType = RuleTypes.GreaterThen;
                }
                else if (strRuleTypes == "<")
                {
                    this.RuleType = RuleTypes.LessThen;
                }
                else if (strRuleTypes == ">=")
                {
                    this.RuleType = RuleTypes.GreaterThenEqual;
                }
                else if (strRuleTypes == "<=")
                {
                    this.RuleType = RuleTypes.LessThenEqual;
                }
                else
                {
                    this.RuleType = (RuleTypes)Enum.Parse(typeof(RuleTypes), strRuleTypes);
                }

            }
        }
        /// <summary>
        /// Backing store for MinValue while RuleType is In or NotIn; GetXml also writes it as child
        /// elements.
        /// </summary>
        public List<string> InValuesList { get; set; }
        public List<string> NotInValuesList { get; set; }


        /// <summary>
        /// RuleType is set to NotSpecified before MinValue is assigned, so the empty minimum lands
        /// in _minValue, not in a list.
        /// </summary>
        public NumericDateGroup()
        {
            GroupGuid = Guid.NewGuid();
            this.RuleType = RuleTypes.NotSpecified;
            InValuesList = new List<string>();
            NotInValuesList = new List<string>();
            GroupName = "";
            GroupFactColumn = null;
            this.MinValue = "";
            this.MaxValue = "";
        }

        #region IComponentXML Members

        /// <summary>
        /// Writes the group as a Group element: scalar values as attributes, the name as CDATA
        /// inside GroupText, and one InValuesList or NotInValuesList child per list entry. RuleType
        /// is written by member name. For list rules the MinValue attribute already carries the
        /// joined list, so the values appear twice, and Load rebuilds the lists from the child
        /// elements.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement ele = xDoc.CreateElement("Group");

            ele.SetAttribute("GroupGuid", Convert.ToString(GroupGuid));


            //add group name
            XmlElement nameEle = xDoc.CreateElement("GroupText");
            // CDATA keeps markup characters in the name as literal text; Load reads it back from
            // the first child of GroupText.
            nameEle.AppendChild(xDoc.CreateCDataSection(GroupName));
            ele.AppendChild(nameEle);

            ele.SetAttribute("MinDisplayValue", MinDisplayValue);
            ele.SetAttribute("RuleType", Convert.ToString(this.RuleType));
            ele.SetAttribute("MinValue", Convert.ToString(this.MinValue));
            ele.SetAttribute("MaxValue", Convert.ToString(MaxValue));

            if (InValuesList != null)
            {
                foreach (string val in InValuesList)
                {
                    XmlElement valEle = xDoc.CreateElement("InValuesList");
                    valEle.SetAttribute("Value", val);
                    ele.AppendChild(valEle);
                }
            }
            if (NotInValuesList != null)
            {
                foreach (string val in NotInValuesList)
                {
                    XmlElement valEle = xDoc.CreateElement("NotInValuesList");
                    valEle.SetAttribute("Value", val);
                    ele.AppendChild(valEle);
                }
            }
            return ele;
        }

        /// <summary>
        /// Restores a group written by GetXml. GroupGuid, a GroupText child with a CDATA first
        /// child, and the MinDisplayValue, RuleType, MinValue and MaxValue attributes must all be
        /// present, since each is dereferenced without a check.
        /// </summary>
        public void Load(XmlElement objXmlEleGroup, ValueGroupFactColumn vfc)
        {
            GroupGuid = new Guid(objXmlEleGroup.Attributes["GroupGuid"].Value);
            GroupName = (objXmlEleGroup["GroupText"].ChildNodes[0] as System.Xml.XmlCDataSection).Value;

            // This optional attribute sets a flag on the passed column, not on this group, and
            // GetXml never writes it.
            if (objXmlEleGroup.HasAttribute("IsPlacedOtherGroup"))
            {
                vfc.IsPlacedOtherGroup = Convert.ToBoolean(objXmlEleGroup.Attributes["IsPlacedOtherGroup"].Value.Trim());
            }

            MinDisplayValue = objXmlEleGroup.Attributes["MinDisplayValue"].Value;
            // RuleType is restored before MinValue because the MinValue setter routes the value by
            // the current rule.
            this.RuleType = (RuleTypes)Enum.Parse(typeof(RuleTypes), objXmlEleGroup.Attributes["RuleType"].Value);
            MinValue = objXmlEleGroup.Attributes["MinValue"].Value.Trim();
            MaxValue = objXmlEleGroup.Attributes["MaxValue"].Value.Trim();

            // The lists are then replaced by new ones read from the child elements, discarding
            // what the MinValue setter put in them. Values are trimmed, so surrounding spaces are
            // lost.
            InValuesList = new System.Collections.Generic.List<string>();
            System.Xml.XmlNodeList nodes = objXmlEleGroup.SelectNodes("./InValuesList");
            foreach (XmlNode node in nodes)
            {
                InValuesList.Add(node.Attributes["Value"].Value.Trim());
            }
            NotInValuesList = new System.Collections.Generic.List<string>();
            System.Xml.XmlNodeList nodes1 = objXmlEleGroup.SelectNodes("./NotInValuesList");
            foreach (XmlNode node in nodes1)
            {
                NotInValuesList.Add(node.Attributes["Value"].Value.Trim());
            }
        }

        /// <summary>
        /// MemberwiseClone copies the strings, the rule and GroupGuid, so the clone keeps the same
        /// identity and shares the GroupFactColumn object. Only the two lists are copied, so
        /// editing a clone's values leaves the source unchanged.
        /// </summary>
        public object Clone()
        {
            NumericDateGroup clone = (NumericDateGroup)this.MemberwiseClone();

            clone.InValuesList = new List<string>(InValuesList.ToArray());
            clone.NotInValuesList = new List<string>(NotInValuesList.ToArray());

            return clone;
        }

        #endregion
    }
}
