/*
 * Models a validation step in a dataset. It keeps the columns seen by the step, the name of the
 * validated dataset fact, a set of column-level value rules, a row-level rule, and which of the
 * two levels applies. GetXml and Load carry all of this through one ValidateStep element and hand
 * the rule parts to ColumnValidation and RowValidation. Compare, Copy and the explicit Clone build
 * on the DataStep versions. The global-variable methods and ProcessOnParentModify keep rule
 * expressions in line with edits to global variables or to the preceding step's columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Validate Step Class.
    /// </summary>
    [Serializable]
    public class ValidateStep : DataStep, ICloneable
    {

        #region Public Properties

        // Validate step Fact columns.
        public MirandaList<FactColumn> ValidateStepFactColumns { get; set; }

        // Validate Step Fact HAS Active Dataset Fact.
        public string ActiveDatasetFact { get; set; }

        // Column Validation Rules.
        /// <summary>
        /// Gets or sets the column validation rule.
        /// </summary>
        /// <value>
        /// The column validation rule.
        /// </value>
        public ColumnValidation ColumnValidationRule { get; set; }

        /// <summary>
        /// Gets or sets the row validation rule.
        /// </summary>
        /// <value>
        /// The row validation rule.
        /// </value>
        public RowValidation RowValidationRule { get; set; }

        /// <summary>
        /// Gets or sets the level operation.
        /// </summary>
        /// <value>
        /// The level operation.
        /// </value>
        public Validatelevel LevelOperation { get; set; }

        public ValidateStep()
        {
            // Both rule holders and the column list are created up front because Load, Copy,
            // Compare and the update methods call into them without null checks.
            this.ColumnValidationRule = new ColumnValidation();
            this.RowValidationRule = new RowValidation();
            this.ValidateStepFactColumns = new MirandaList<FactColumn>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            ValidateStep validateStep = new ValidateStep();
            // MemberwiseClone replaces the freshly built step. The clone then gets new
            // ColumnValidation and RowValidation objects but still holds the same
            // ValidateStepFactColumns list object as this step.
            validateStep = (ValidateStep)this.MemberwiseClone();
            validateStep.ColumnValidationRule = (ColumnValidation)this.ColumnValidationRule.Clone();
            validateStep.RowValidationRule = (RowValidation)this.RowValidationRule.Clone();
            return validateStep;
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public override bool Compare(DataStep step, bool OnlyMD)
        {
            ValidateStep validateStep = step as ValidateStep;
            // The base result is kept and can only be turned to false below. The level, then the
            // column rules, then the row rules are checked, and only the first difference found
            // matters.
            bool comparisonResult = base.Compare(validateStep, OnlyMD);

            if (validateStep.LevelOperation != this.LevelOperation)
            {
                comparisonResult = false;
            }
            else if (ColumnValidationRule.IsValidateRuleChanged(validateStep.ColumnValidationRule))
            {
                // IsValidateRuleChanged is called on this step's rules with the other step's
                // rules, so it looks up each of the other step's rules among this step's ones.
                comparisonResult = false;
            }
                
            else  if (RowValidationRule.IsRowValidationRulesChanged(validateStep.RowValidationRule))
            {
                comparisonResult = false;
            }

            return comparisonResult;
        }



        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="step"></param>
        /// <param name="OnlyDataAttributes"></param>
        public override void Copy(DataStep step, bool OnlyDataAttributes)
        {
            base.Copy(step, OnlyDataAttributes);

            ValidateStep validateStep = step as ValidateStep;

            // The fact columns are taken over by reference, and ColumnValidation.Copy likewise
            // adopts the source's rule list, so both steps share those after the call.
            this.ValidateStepFactColumns = validateStep.ValidateStepFactColumns;
            this.ActiveDatasetFact = validateStep.ActiveDatasetFact;
            this.ColumnValidationRule.Copy(validateStep.ColumnValidationRule);
            this.RowValidationRule.Copy(validateStep.RowValidationRule);
            this.LevelOperation = validateStep.LevelOperation;
        }


        public override void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV)
        {
            
                // Columns are updated first. Then, with a new variable, each rule is updated; with
                // none, each rule that uses the old variable is removed.
                this.ValidateStepFactColumns.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
                for (int ruleIndex = 0; ruleIndex < this.ColumnValidationRule.ValidateRuleList.Count; ruleIndex++)
                {
                    if (newGV != null)
                    {
                        this.ColumnValidationRule.ValidateRuleList[ruleIndex].UpdateRuleForGlobleVariable(oldGV, newGV);
                    }
                    else if (this.ColumnValidationRule.ValidateRuleList[ruleIndex].ContainsGlobalVariable(oldGV))
                    {
                        this.ColumnValidationRule.ValidateRuleList.RemoveAt(ruleIndex);
                        // Stepping the index back after RemoveAt makes the loop revisit the slot
                        // the next rule moved into. Removing index 1 from [A, B, C] puts C at
                        // index 1, and the decrement keeps C from being skipped.
                        ruleIndex--;
                    }

                }
                // Any column left invalid is reset to read straight from itself: a column with
                // FriendlyName Price gets Expression and SourceExpression [Price].
                foreach (FactColumn col in this.ValidateStepFactColumns)
                {
                    if (!col.IsValid)
                    {
                        col.Expression = String.Format("[{0}]", col.FriendlyName);
                        col.Properties.SourceExpression = col.Expression;
                    }
                }
            
        }


        /// <summary>
        /// Checks whether the columns or the column validation rules refer to the given global variable.
        /// </summary>
        /// <param name="gV"></param>
        /// <returns></returns>
        public override bool ContainsGlobalVariableReference(GlobalVariable gV)
        {

            // Checks the columns first, then the column rules, and stops at the first match. The
            // row rule is not checked.
            bool isContainsGv = false;

            //check inside fact columns
            isContainsGv = (this.ValidateStepFactColumns.FactColumnsWithInvalidExpressions(gV).Count > 0);

            if (!isContainsGv)
            {
                foreach (ValueRule validatedRule in this.ColumnValidationRule.ValidateRuleList)
                {
                    isContainsGv = validatedRule.ContainsGlobalVariable(gV);
                    if (isContainsGv)
                    {
                        break;
                    }
                }
            }


            return isContainsGv;
        }


        /// <summary>
        /// Get Xml for Validate Step
        /// </summary>
        /// <param name="xDoc">parent document</param>
        /// <returns>Xml Element</returns>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xnlvam = xDoc.CreateElement("ValidateStep");
            // ActiveDatasetFact is stored under the ValidatedDatasetFact attribute, which is the
            // name Load reads it from.
            xnlvam.SetAttribute("ValidatedDatasetFact", this.ActiveDatasetFact);
            xnlvam.SetAttribute("Type", this.Type.ToString());
            xnlvam.SetAttribute("IsConfigured", this.IsConfigured.ToString());
            xnlvam.SetAttribute("IsCollapsed", this.IsCollapsed.ToString());
            xnlvam.SetAttribute("IsRefreshed", this.IsRefreshed.ToString());
            xnlvam.SetAttribute("LevelOperation", this.LevelOperation.ToString());
            xnlvam.SetAttribute("IsActive", this.IsActive.ToString());
      
            xnlvam.SetAttribute("IsModified", this.IsModified.ToString());
            xnlvam.SetAttribute("IsValid", this.IsValid.ToString());
            xnlvam.SetAttribute("IsEnabled", this.IsEnabled.ToString());

            // Columns
             var xnlCols = xDoc.CreateElement("Columns");
            foreach (var col in this.ValidateStepFactColumns)
            {
                var xnlFactCol = col.GetXml(xDoc);
                xnlCols.AppendChild(xnlFactCol);
            }
            xnlvam.AppendChild(xnlCols);

            // Column Validation Rules
            if (this.ColumnValidationRule!=null)
            {
                xnlvam.AppendChild(this.ColumnValidationRule.GetXml(xDoc));
            }

            if (this.RowValidationRule!=null)
            {
                xnlvam.AppendChild(this.RowValidationRule.GetXml(xDoc));
            }

            return xnlvam;
        }

        /// <summary>
        /// Loads the specified object XML ele component.
        /// </summary>
        /// <param name="objXmlEleComponent">The object XML ele component.</param>
        public override void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent != null)
            {
                // ValidatedDatasetFact is required: without it the indexer returns null and
                // reading Value throws.
                this.ActiveDatasetFact = objXmlEleComponent.Attributes["ValidatedDatasetFact"].Value;
                // Type becomes Validate whenever the attribute exists, whatever its value.
                if (objXmlEleComponent.Attributes["Type"] != null)
                {
                    Type = DataSetFactStepType.Validate;
                }
                this.IsConfigured = Boolean.Parse(objXmlEleComponent.Attributes["IsConfigured"].Value.Trim());
                this.IsCollapsed = Boolean.Parse(objXmlEleComponent.Attributes["IsCollapsed"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsRefreshed"] != null)
                {
                    this.IsRefreshed = Boolean.Parse(objXmlEleComponent.Attributes["IsRefreshed"].Value.Trim());
                }
                this.IsActive = Boolean.Parse(objXmlEleComponent.Attributes["IsActive"].Value.Trim());
              
                this.IsModified = Boolean.Parse(objXmlEleComponent.Attributes["IsModified"].Value.Trim());
                this.IsValid = Boolean.Parse(objXmlEleComponent.Attributes["IsValid"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsEnabled"] != null)
                {
                    this.IsEnabled = Boolean.Parse(objXmlEleComponent.Attributes["IsEnabled"].Value.Trim());
                }

                // Only the exact text ColumnValidation gives the column level, and any other value
                // gives RowValidation. A missing attribute keeps the current level.
                if(objXmlEleComponent.Attributes["LevelOperation"] != null)
                {
                    if(objXmlEleComponent.Attributes["LevelOperation"].Value.Trim()=="ColumnValidation")
                    {
                        this.LevelOperation = Validatelevel.ColumnValidation;
                    }
                    else
                    {
                        this.LevelOperation = Validatelevel.RowValidation;
                    }
                        
                }

                XmlNodeList xnlCols = objXmlEleComponent.SelectNodes(@"./Columns/Column");
                foreach (XmlNode xnlCol in xnlCols)
                {
                    FactColumn col = new FactColumn();
                    // ParentFactName is set before the column loads. Loaded columns are appended
                    // to the existing list, which is not cleared first.
                    col.ParentFactName = this.Name;
                    col.Load((XmlElement)xnlCol);
                    this.ValidateStepFactColumns.Add(col);
                }

                // Column Validation Rule
                var xnlCvr = objXmlEleComponent.SelectSingleNode(@"./ColumnValidationRule");
                this.ColumnValidationRule.Load((XmlElement)xnlCvr);

                var xnlrvr = objXmlEleComponent.SelectSingleNode(@"./RowValidationRule");
                this.RowValidationRule.Load((XmlElement)xnlrvr);


            }

        }


        /// <summary>
        /// Updates the columns and rules after the parent step has been modified.
        /// </summary>
        public override void ProcessOnParentModify()
        {
            // Reconciles the rules and columns with the new column list of the step at index nStep
            // - 2, taken as the parent.
            DataStep parentStep = ParentDataSet.Steps[this.nStep - 2];
            MirandaList<FactColumn> parentcolumnlist = parentStep.GetNewColumnList();
            MirandaList<FactColumn> deletedColumns = this.ValidateStepFactColumns.CompareGetDeletedForViewUpdate(parentcolumnlist);
            foreach (FactColumn column in deletedColumns)
            {
                {
                    // Rules whose SourceColumnExpression contains the bracketed name, matched with
                    // case, are dropped, along with every column of that name ignoring case. The
                    // name is also taken out of the row rule's ColumnsToUpdate.
                    string source = $"[{column.FriendlyName}]";
                    this.ColumnValidationRule.ValidateRuleList.RemoveAll(x => x.SourceColumnExpression.Contains(source));
                    this.ValidateStepFactColumns.RemoveAll(x => x.FriendlyName.ToUpper() == column.FriendlyName.ToUpper());
                }

                this.RowValidationRule.ColumnsToUpdate.Remove(column.FriendlyName);
            }
            var modifiedColumns = this.ValidateStepFactColumns.CompareGetModifiedForViewUpdate(parentcolumnlist);
            foreach (FactColumn newCol in modifiedColumns)
            {
                var prevCol = this.ValidateStepFactColumns.FindByGUID(newCol);
                if (prevCol != null)
                {
                    // change in data type.
                    if (prevCol.DataType != newCol.DataType)
                    {
                        // A changed data type drops every rule that reads the column, and the
                        // column itself.
                        string source = $"[{prevCol.FriendlyName}]";
                        this.ColumnValidationRule.ValidateRuleList.RemoveAll(x => x.SourceColumnExpression.Contains(source));
                        this.ValidateStepFactColumns.Remove(prevCol);
                    }
                    // Name change.
                    else
                    {
                        // A rename rewrites the bracketed name in each rule's source expression
                        // and rule string, which must both be non-null here. For example, renaming
                        // Qty to Quantity turns [Qty] > 0 into [Quantity] > 0.
                        string source = $"[{prevCol.FriendlyName}]";
                        string replacement = $"[{newCol.FriendlyName}]";
                        foreach (var rule in this.ColumnValidationRule.ValidateRuleList)
                        {
                            rule.SourceColumnExpression = rule.SourceColumnExpression.Replace(source, replacement);
                            rule.RuleString = rule.RuleString.Replace(source, replacement);
                        }

                        if (RowValidationRule.ColumnsToUpdate.Contains(prevCol.FriendlyName))
                        {
                            // Every entry equal to the old name is swapped for the new one, and
                            // the list order is kept.
                            var newStrings = RowValidationRule.ColumnsToUpdate.Select(s => s == prevCol.FriendlyName ? newCol.FriendlyName : s).ToArray();
                            RowValidationRule.ColumnsToUpdate.Clear();
                            RowValidationRule.ColumnsToUpdate.AddRange(newStrings);
                        }
                    }
                }

            }

            // copy all columns of the parent step.
            this.ValidateStepFactColumns.Clear();
            // The list ends up holding the parent's column objects themselves, so the column edits
            // above are superseded while the rule edits remain.
            this.ValidateStepFactColumns.AddRange(parentcolumnlist);
            // The step is flagged and the dataset told only after the columns and rules are
            // settled.
            this.IsModified = true;
            this.ParentDataSet.OnDataStepModified(this);
        }
        #endregion

    }
}
