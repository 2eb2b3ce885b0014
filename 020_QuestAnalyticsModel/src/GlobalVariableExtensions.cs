/*
 * Lookup and comparison helpers for global variables, plus a check for circular references between
 * variable expressions. The lookups return the first variable whose name or GUID matches, or null
 * when none does. GetValueByVariable turns a bracketed token such as "[Rate]" into the stored
 * value of that variable for certain data types. The circular check splits a variable's value into
 * bracketed tokens and resolves each against the workbook's global variables. It then recurses
 * through them with one shared visited set, so each variable is expanded at most once and the walk
 * ends even when variables refer to each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Analytics.Model
{
    using Enums;

    public static class GlobalVariableExtensions
    {
        /// <summary>
        /// Find Item By Name from Sequence of Data Global Variables.
        /// </summary>      
        public static GlobalVariable FindItemByName(this IEnumerable<GlobalVariable> x, String sItemName)
        {
            // The match is exact and case-sensitive, and null is returned when no variable has
            // that name.
            return x.FirstOrDefault(v => v.m_varName == sItemName);
        }

        /// <summary>
        /// Find Item By GUID from Sequence of Data Global Variables.
        /// </summary>      
        public static GlobalVariable FindItemByGUID( this IEnumerable<GlobalVariable> x, Guid guid )
        {
            return x.FirstOrDefault( v => v.GUID == guid );
        }

        /// <summary>
        /// Find Item By Name 
        /// From Sequence of Data Global Variables 
        /// CaseInsensitive.
        /// </summary>      
        public static GlobalVariable FindItemByNameCaseInsensitive(this IEnumerable<GlobalVariable> x, String sItemName)
        {
            // Only the search name is trimmed; stored names are upper-cased but not trimmed, so a
            // stored name with surrounding spaces never matches.
            sItemName = sItemName.Trim().ToUpper(); 
            return x.FirstOrDefault(v => v.m_varName.ToUpper() == sItemName );
        }

        public static string GetValueByVariable(this IEnumerable<GlobalVariable> lst, string g)
        {
            try
            {
                // Every bracket is removed, so "[Rate]" looks up the variable named "Rate".
                string name = g.Replace("[", "").Replace("]", "");
                // If no variable has that name, FirstOrDefault yields null and reading DataType
                // throws, which the catch below turns into returning the token unchanged.
                DataType type = lst.FirstOrDefault(v => v.m_varName == name).DataType;
                
                // Gets Variable Value
                string value = lst.FirstOrDefault(v => v.m_varName == name).m_varValue;
                // Only Unknown, Date, Float and Numeric variables are replaced by their value; any
                // other type gives back the bracketed token as it was passed in.
                switch (type)
                {
                    case DataType.Unknown:
                    case DataType.Date:
                    case DataType.Float:
                    case DataType.Numeric:
                        return value;
                    default:
                        return g;
                }
            }
            catch
            {
                return g;
            }
        }

        public static bool IsOnlyValueChanged(this GlobalVariable modifiedGV, GlobalVariable preGV)
        {
            bool changed = false;
            // True only when name and data type are equal and the value differs; string comparison
            // is ordinal, so a change in letter case counts as a change.
            changed = (modifiedGV.m_varName == preGV.m_varName && modifiedGV.m_varValue != preGV.m_varValue && modifiedGV.DataType == preGV.DataType);
            return changed;
        }

        public static bool IsOnlyNameChanged(this GlobalVariable modifiedGV, GlobalVariable preGV)
        {
            bool changed = false;
            // True only when value and data type are equal and the name differs, compared the same
            // ordinal way.
            changed = (modifiedGV.m_varName != preGV.m_varName && modifiedGV.m_varValue == preGV.m_varValue && modifiedGV.DataType == preGV.DataType);
            return changed;
        }

        public static bool IsExpressionContainsCircularDependacies(this GlobalVariable gVar, Workbook CurrentWorkBook, string globalVariableName, out string dependantGVar)
        {
            // Each top-level check starts with a fresh visited set.
            return IsExpressionContainsCircularDependacies(gVar, CurrentWorkBook, globalVariableName, out dependantGVar, new HashSet<GlobalVariable>());
        }

        private static bool IsExpressionContainsCircularDependacies(GlobalVariable gVar, Workbook CurrentWorkBook, string globalVariableName, out string dependantGVar, HashSet<GlobalVariable> visited)
        {
            visited.Add(gVar);
            bool containsCircularDependency = false;
            // The pattern matches "[" followed by any characters other than "[" up to "]". Its
            // capture group makes Regex.Split keep the tokens, so "[A]+2" splits into "", "[A]"
            // and "+2".
            string pattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + "]*" + Regex.Escape("]") + ")";
            string[] vals = Regex.Split(gVar.m_varValue, pattern);
            string GVNameWithDependency = globalVariableName; 
            foreach (String str in vals)
                if (str.Contains("["))
                {
                    // Tokens are matched against each variable's name as it is written inside
                    // expressions, brackets included.
                    GlobalVariable gv = CurrentWorkBook.GlobalVariables.SingleOrDefault(g => g.m_varNameInExpression == str);
                    // Unknown tokens are skipped, and an empty globalVariableName skips every
                    // token, so the result is then false.
                    if (gv != null && !String.IsNullOrEmpty(globalVariableName))
                    {
                        // A direct reference back to the target ends the search, and this
                        // variable's name is put in front of the path.
                        if (gv.m_varValue.Contains("[" + globalVariableName + "]"))
                        {
                            containsCircularDependency = true;
                            GVNameWithDependency = gv.m_varName + "->" + GVNameWithDependency;
                            break;
                        }
                        else if (visited.Add(gv))
                        {
                            // Check nested global variables
                            if (IsExpressionContainsCircularDependacies(gv, CurrentWorkBook, globalVariableName, out dependantGVar, visited))
                            {
                                containsCircularDependency = true;
                                // For example, when checking X where X holds "[B]*2", B holds
                                // "[C]+1" and C holds "[X]", the recursion into B finds C
                                // referring to X and returns "C->X", which becomes "B->C->X" here.
                                GVNameWithDependency = gv.m_varName + "->" + dependantGVar;
                                break;
                            }
                        }
                    }
                }
            // When no cycle is found, the out value is just globalVariableName.
            dependantGVar = GVNameWithDependency;
            return containsCircularDependency;
        }
    }
}
