/*
 * Describes a quick calculation between a source column and one or more target columns, and turns
 * it into a display name and an expression string. GetEnum and GetFunctionAbbr map display labels
 * to the calculation type and the type to the short word used in names. GetCalculationExpression
 * builds the formula from Type, SourceColumnName and the target list. It adds a JOIN clause after
 * SetMultiDsProperties has marked the calculation as spanning several data sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    public class QuickCalculation : ICloneable
    {
        /// <summary>
        /// These are set only through SetMultiDsProperties. The list is stored by reference, so
        /// later changes the caller makes to it appear in the JOIN clause.
        /// </summary>
        List<string> sharedColumns=new List<string>();
        bool isMultiDsCalcualtion=false;
        public QuikCalculationType Type { get; set; }
        public string SourceColumnName { get; set; }
        List<string> _targetColumns = new List<string>();
        /// <summary>
        /// Exposes the first entry of the target list. Setting it replaces that entry, or adds one
        /// when the list is empty, and leaves any further targets untouched.
        /// </summary>
        public string TargetColumnName
        {
            get
            {
                if (_targetColumns.Count == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return _targetColumns[0];
                }

            }
            set
            {
                if (_targetColumns.Count == 0)
                {
                    _targetColumns.Add(value);
                }
                else
                {
                    _targetColumns[0] = value;
                }
            }
        }

        public List<string> TargetColumns
        {
            get { return _targetColumns; }
            set { _targetColumns = value; }
        }


        public string CalculationName { get; set; }
        public string Expression { get; set; }

        /// <summary>
        /// Any text other than the three listed labels, including null, maps to Sum.
        /// </summary>
        public static QuikCalculationType GetEnum(String calcType)
        {
            switch (calcType)
            {
                case "Pct difference":
                    return QuikCalculationType.PCTDifference;
                case "Sum":
                    return QuikCalculationType.Sum;
                case "Difference":
                    return QuikCalculationType.Difference;
               
            }
            return QuikCalculationType.Sum;
        }

        /// <summary>
        /// Types not listed fall back to "plus", matching GetEnum's default.
        /// </summary>
        public static string GetFunctionAbbr(QuikCalculationType calcType)
        {
            switch (calcType)
            {
                case QuikCalculationType.PCTDifference:
                    return "% diff";
                case QuikCalculationType.Sum:
                    return "plus";
                case QuikCalculationType.Difference:
                    return "minus";
               
            }
            return "plus";
        }

        public string GetCalculationName()
        {
            string namePattern = "{0} {1} {2}";
            // Turns "].[" into "." in both names. Source "Sales].[Q1" and target "Sales].[Q2" with
            // type Difference give "Sales.Q1 minus Sales.Q2".
            return string.Format(namePattern, this.SourceColumnName.Replace("].[", "."), GetFunctionAbbr(this.Type), this.TargetColumnName.Replace("].[", "."));
        }

        public string GetCalculationExpression()
        {
            string exp = string.Empty;
            // Difference and PCTDifference use only the first target column, and only Sum walks
            // the whole list. For example, source A with targets B and C gives "[A]+[B]+[C]". Any
            // other type leaves the expression empty.
            switch (this.Type)
            {
                case QuikCalculationType.Difference:
                    exp = string.Format("[{0}] - [{1}]", this.SourceColumnName, this.TargetColumnName);
                    break;
                case QuikCalculationType.PCTDifference:
                    // Divides by the source column, so A = 200 and B = 150 give 100*(50)/200 = 25.
                    exp = string.Format("100*([{0}] - [{1}])/[{0}]", this.SourceColumnName, this.TargetColumnName);
                    break;
                case QuikCalculationType.Sum:
                    exp = "[" + this.SourceColumnName + "]";
                    foreach (string colName in TargetColumns)
                    {
                        exp += "+" + String.Format("[{0}]", colName);
                    }
                    break;
            }

            if (isMultiDsCalcualtion)
            {
               // Wraps the formula and lists the shared columns separated by semicolons, as in
               // "([A] - [B]) JOIN(Region;Year)".
               exp=  string.Format("({0}) JOIN({1})", exp, string.Join(";", sharedColumns.ToArray()));
            }

            return exp;
        }

       
        /// <summary>
        /// Shallow copy except for the target column list, which is copied; the clone shares the
        /// shared column list, so changing that list changes both.
        /// </summary>
        public object Clone()
        {
            QuickCalculation clone = (QuickCalculation)MemberwiseClone();
            clone._targetColumns = _targetColumns == null ? null : new List<string>(_targetColumns);
            return clone;
        }

        /// <summary>
        /// method to set the properties specifc to multiple data source calculation
        /// </summary>
        /// <param name="isMultiDSCalculation"></param>
        /// <param name="sharedColumns"></param>
        public void SetMultiDsProperties(bool isMultiDSCalculation,List<string> sharedColumns)
        {
            this.isMultiDsCalcualtion = isMultiDSCalculation;
            this.sharedColumns = sharedColumns;
        }
    }
}
