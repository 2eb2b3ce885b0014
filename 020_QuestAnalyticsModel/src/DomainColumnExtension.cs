/*
 * Extension methods that inspect and edit DomainColumn objects. They find whether a data sheet's
 * fact columns map to a column, and compare two column snapshots field by field to tell a pure
 * rename from any modification. They also find or swap global variable references across a
 * column's source expression, rules and lookup table. The two comparison methods read the same
 * properties, rule strings and lookup-table mapping fields, so a field added to one should be
 * added to the other.
 */
using System;
using System.Linq;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Sheets;
using Quest.Analytics.Model;

namespace Quest.Analytics.Model
{
    /// <summary>
    ///  Extension methods for DomainColumn
    /// </summary>
    public static class DomainColumnExtension
    {
        /// <summary>
        ///  Checks whether any fact column of the data sheet is mapped to the domain column
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="dsheet"></param>
        public static bool isDomainUsed(this DomainColumn domain, DataSheet dsheet)
        {
            // Only the keys of DataSets are scanned. Each key's first step is cast to
            // DataSourceStep, so a data set whose first step is another type throws
            // InvalidCastException.
            foreach (DataSetFact dSet in dsheet.DataSets.Keys)
            {
                foreach (FactColumn fc in ((DataSourceStep)dSet.Steps[0]).FactColumnsSourceConfigured)
                {
                    // Columns are matched by GUID, not by reference, so a different instance that
                    // carries the same GUID still counts as mapped.
                    if (fc.MappedDomainColumn != null && fc.MappedDomainColumn.GUID == domain.GUID)
                    {
                        // Returns at the first mapped fact column; false comes only after every
                        // data set has been checked.
                        return true;
                    }
                }

            }
            return false;
        }
        
        /// <summary>
        /// True when the variable name appears as a substring of the rule's condition text or of
        /// its new value, checked in that order. Because it is a substring test, a variable named
        /// "Rate" also matches a rule that mentions "RateMax".
        /// </summary>
        public static bool ContainsGlobalVariable(this ValueRule rule, GlobalVariable oldGV)
        {
            bool contains = false;

            contains = rule.RuleString.Contains(oldGV.m_varName);

            if (!contains)
            {
                contains = rule.NewValue.Contains(oldGV.m_varName);
            }
            return contains;
        }

        /// <summary>
        /// Uses the same substring test as ContainsGlobalVariable, matching the fact column's Name
        /// against the rule text and the new value.
        /// </summary>
        public static bool ContainsFactColumnReference(this ValueRule rule, FactColumn fc)
        {
            bool contains = false;

            contains = rule.RuleString.Contains(fc.Name);

            if (!contains)
            {
                contains = rule.NewValue.Contains(fc.Name);
            }
            return contains;
        }
        
        /// <summary>
        /// compare the column to check whether only its name changed.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="c2"></param>
        /// <returns></returns>
        public static bool CheckForDomainColumnRenamed(this DomainColumn c, DomainColumn c2)
        {
            // Starts false, and only a changed ColumnName sets it true. Every later check can only
            // reset it to false, so the result is true only when the name differs and all other
            // compared fields match. For example, "Qty" renamed to "Quantity" with the same
            // DataType gives true, but if the DataType also changed the result is false.
            bool result = false;

            // For Changes In Column Properties
            if (c.Properties.ColumnName != c2.Properties.ColumnName)
                result = true;
            if (c.Properties.DataType != c2.Properties.DataType)
                result = false;
            if (c.Properties.ErrorValue != c2.Properties.ErrorValue)
                result = false;
            if (c.Properties.SourceExpression != c2.Properties.SourceExpression)
                result = false;

            // For Changes In Rules
            if (c.ValueMappingType != c2.ValueMappingType)
                result = false;
            if (c.RuleBase.Rules.Count != c2.RuleBase.Rules.Count)
                result = false;
            if (c.RuleBase.Rules.Count != c2.RuleBase.Rules.Count)
                result = false;
            else
            {
                foreach (ValueRule v in c.RuleBase.Rules)
                {
                    // Rules are paired by position: IndexOf finds v's index in c's list, and that
                    // index is then read from c2's list. The index is in range because the counts
                    // were found equal.
                    if (v.RuleString != c2.RuleBase.Rules[c.RuleBase.Rules.IndexOf(v)].RuleString)
                        result = false;
                }
            }

            // For Changes In Mapping
            if (c.LoopupTable.MappingDataSet != c2.LoopupTable.MappingDataSet)
                result = false;
            if (c.LoopupTable.MappingTableKeyColumn != c2.LoopupTable.MappingTableKeyColumn)
                result = false;
            if (c.LoopupTable.MappingTableUnmappedValue != c2.LoopupTable.MappingTableUnmappedValue)
                result = false;
            if (c.LoopupTable.MappingTableValueColumn != c2.LoopupTable.MappingTableValueColumn)
                result = false;

            return result;
        }


        /// <summary>
        /// Returns true at the first differing field and false if none differ. It checks the same
        /// fields as CheckForDomainColumnRenamed, so a rename alone also counts as a modification
        /// here.
        /// </summary>
        public static bool CompareIsModified(this DomainColumn c, DomainColumn c2)
        {
            // compare properties.
            if (c.Properties.ColumnName != c2.Properties.ColumnName)
                return true;
            if (c.Properties.DataType != c2.Properties.DataType)
                return true;
            if (c.Properties.ErrorValue != c2.Properties.ErrorValue)
                return true;
            if (c.Properties.SourceExpression != c2.Properties.SourceExpression)
                return true;

            // compare rules.
            if (c.ValueMappingType != c2.ValueMappingType)
                return true;
            // Checking the count first keeps the positional lookup below within c2's list.
            if (c.RuleBase.Rules.Count != c2.RuleBase.Rules.Count)
                return true;
            else
            {
                foreach (ValueRule v in c.RuleBase.Rules)
                {
                    // Only RuleString is compared, so rules that differ elsewhere, such as in
                    // NewValue, are not reported. The same rules in another order are reported,
                    // e.g. [A, B] against [B, A].
                    if (v.RuleString != c2.RuleBase.Rules[c.RuleBase.Rules.IndexOf(v)].RuleString)
                        return true;
                }
            }

            // checks for loopup table
            if (c.LoopupTable.MappingDataSet != c2.LoopupTable.MappingDataSet)
                return true;
            if (c.LoopupTable.MappingTableKeyColumn != c2.LoopupTable.MappingTableKeyColumn)
                return true;
            if (c.LoopupTable.MappingTableUnmappedValue != c2.LoopupTable.MappingTableUnmappedValue)
                return true;
            if (c.LoopupTable.MappingTableValueColumn != c2.LoopupTable.MappingTableValueColumn)
                return true;
            return false;
        }

        /// <summary>
        /// Are there any references to a global variable from anywhere in the domain column
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="gVar"></param>
        /// <returns></returns>
        public static bool ContainsGlobalVariableReference(this DomainColumn dc, GlobalVariable gVar)
        {
            bool contains = false;
            // A null column gives false rather than throwing.
            if (dc != null)
            {
                // first check the expression
                foreach (string varName in dc.Properties.SourceExpression.GetGlobalVariablesFromExpression())
                {
                    // The expression is parsed into variable names, which are compared by exact
                    // equality, unlike the substring test used for rules below.
                    if (varName == gVar.m_varName)
                    {
                        contains = true;
                        break;
                    }
                }
                // Rules are searched only when the expression had no match, and a null RuleBase
                // skips them.
                if (!contains && dc.RuleBase != null)
                {
                    // now check the rules
                    contains = dc.RuleBase.Rules.Any(r => r.ContainsGlobalVariable(gVar));
                }
            }
            return contains;
        }

        /// <summary>
        /// Update the domain column to replace any reference to an old variable with a new variable
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="oldVar"></param>
        /// <param name="newVar"></param>
        public static void UpdateDomainColumnForGlobleVariable(this DomainColumn dc, GlobalVariable oldVar, GlobalVariable newVar)
        {
            // A null column leaves nothing to update.
            if (dc != null)
            {
                // Only the bracketed reference "[name]" is swapped, so a name inside a longer
                // name or other text is kept.
                dc.Properties.SourceExpression = dc.Properties.SourceExpression.Replace(oldVar.m_varNameInExpression, newVar.m_varNameInExpression);
                if (dc.RuleBase != null)
                {
                    // The rule base keeps its own expression text, which is replaced alongside the
                    // column's; then each rule updates itself.
                    dc.RuleBase.SourceExpresssion = dc.RuleBase.SourceExpresssion.Replace(oldVar.m_varNameInExpression, newVar.m_varNameInExpression);
                    foreach (ValueRule rule in dc.RuleBase.Rules)
                    {
                        rule.UpdateRuleForGlobleVariable(oldVar, newVar);
                    }
                }
                if (dc.LoopupTable != null)
                {
                    // The lookup table's expression is updated as well, so all three places that
                    // hold expression text change together.
                    dc.LoopupTable.SourceExpresssion = dc.LoopupTable.SourceExpresssion.Replace(oldVar.m_varNameInExpression, newVar.m_varNameInExpression);
                }
            }
        }

    }
}
