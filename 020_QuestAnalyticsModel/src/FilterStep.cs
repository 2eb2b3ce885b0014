/*
 * Filters a dataset pipeline's data through a Filter object while caching, in StepFactColumnList,
 * the columns received from the step before it. When that earlier step changes,
 * ProcessOnParentModify reloads the columns from Steps[nStep - 2], drops or retargets filter
 * conditions on vanished or changed columns, stores the new list and reports the change to the
 * parent dataset. The remaining overrides extend the DataStep versions with the filter object and
 * rewrite or detect global variable references.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Model
{
    public class FilterStep : DataStep,ICloneable
    {
        public HashSet<uint> FilterFact { get; set; }
        public Filter obj_FilterClass { get; set; }

        public MirandaList<FactColumn> StepFactColumnList { get; set; }

        /// <summary>
        /// Type is not set to Filter here; it keeps the enum default until assigned or loaded.
        /// </summary>
        public FilterStep()
        {
            obj_FilterClass = new Filter();
        }

        /// <summary>
        /// step must be a FilterStep, as fs is dereferenced after the base check. FilterFact is
        /// compared by reference, so steps match only when they share the same set instance or both
        /// hold null.
        /// </summary>
        public override bool Compare(DataStep step, bool OnlyMD)
        {
            FilterStep fs = step as FilterStep;
            bool equal = base.Compare(step, OnlyMD);

            if (equal == false) { return false; }
            if (this.obj_FilterClass.Compare(fs.obj_FilterClass) == false) { return false; }
            if (this.FilterFact != fs.FilterFact) 
            { return false; }

            return true;
        }

        /// <summary>
        /// Shares, not copies, the source's filter object, fact set and column list, so later edits
        /// to either step's filter show in both.
        /// </summary>
        public override void Copy(DataStep step,bool OnlyDataAttributes)
        {
            base.Copy(step,OnlyDataAttributes);
            FilterStep fs = step as FilterStep;
            this.FilterFact = fs.FilterFact;
            this.obj_FilterClass = fs.obj_FilterClass;
            this.StepFactColumnList = fs.StepFactColumnList;
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xDataSourceDataSetFactStep = xDoc.CreateElement("FilterStep");
            xDataSourceDataSetFactStep.SetAttribute("Type", this.Type.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsConfigured", this.IsConfigured.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsCollapsed", this.IsCollapsed.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsRefreshed", this.IsRefreshed.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsActive", this.IsActive.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsModified", this.IsModified.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsValid", this.IsValid.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsEnabled", this.IsEnabled.ToString());
            xDataSourceDataSetFactStep.AppendChild(this.obj_FilterClass.GetXMLOnElement(xDoc));
            
            return xDataSourceDataSetFactStep;
        }

        /// <summary>
        /// Any Type attribute, whatever its text, sets Type to Filter. IsActive, IsModified and
        /// IsValid are required; the other flags keep their values when missing.
        /// </summary>
        public override void Load(XmlElement xEleFilterStep)
        {
            if (xEleFilterStep.Attributes["Type"] != null)
            {
                this.Type = DataSetFactStepType.Filter;
            }
            if (xEleFilterStep.Attributes["IsConfigured"] != null)
            {
                this.IsConfigured = Boolean.Parse(xEleFilterStep.Attributes["IsConfigured"].Value.Trim());
            }
            if (xEleFilterStep.Attributes["IsCollapsed"] != null)
            {
                this.IsCollapsed = Boolean.Parse(xEleFilterStep.Attributes["IsCollapsed"].Value.Trim());
            }
            if (xEleFilterStep.Attributes["IsRefreshed"] != null)
            {
                this.IsRefreshed = Boolean.Parse(xEleFilterStep.Attributes["IsRefreshed"].Value.Trim());
            }
            this.IsActive = Boolean.Parse(xEleFilterStep.Attributes["IsActive"].Value.Trim());
            this.IsModified = Boolean.Parse(xEleFilterStep.Attributes["IsModified"].Value.Trim());
            this.IsValid = Boolean.Parse(xEleFilterStep.Attributes["IsValid"].Value.Trim());
            if (xEleFilterStep.Attributes["IsEnabled"] != null)
            {
                this.IsEnabled = Boolean.Parse(xEleFilterStep.Attributes["IsEnabled"].Value.Trim());
            }

            obj_FilterClass.LoadFilterInfoFromXML(xEleFilterStep);
            
        }

        /// <summary>
        /// Acts only when a column list is cached: columns are updated first, then the variable is
        /// renamed in the filter expression or, when newGV is null, deleted. Calls through a
        /// DataStep reference get null by default; calls typed as FilterStep must pass newGV.
        /// </summary>
        public override void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV)
        {
            if (StepFactColumnList != null)
            {
                StepFactColumnList.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
                if (newGV != null)
                {
                    obj_FilterClass.UpdateGlobalVariableNameInExpression(oldGV.m_varNameInExpression, newGV.m_varNameInExpression);
                }
                else
                {
                    obj_FilterClass.DeleteGlobalVariableInExpression(oldGV.m_varNameInExpression);
                }
                foreach (FactColumn fc in StepFactColumnList)
                {
                    // A still-invalid column falls back to referencing itself, e.g. friendly name
                    // Price gives "[Price]", with SourceExpression kept equal.
                    if (fc.IsValid == false)
                    {
                        fc.Expression = "[" + fc.FriendlyName + "]";
                        fc.Properties.SourceExpression = fc.Expression;
                    }
                }
            }
        }
        /// <summary>
        /// False when no column list is cached; otherwise true if any column expression is invalid
        /// for gV or the filter mentions gV.m_varName.
        /// </summary>
        public override bool ContainsGlobalVariableReference(GlobalVariable gV)
        {
            bool bContainsGlobalVariableReference = false;
            if (StepFactColumnList != null)
            {
                bContainsGlobalVariableReference = StepFactColumnList.FactColumnsWithInvalidExpressions(gV).Count > 0 || obj_FilterClass.ContainsGlobalVariableRefrence(gV.m_varName);
            }
            return bContainsGlobalVariableReference;
        }
        public override void ProcessOnParentModify()
        {
            // Reads from Steps[nStep - 2], e.g. Steps[2] for a filter at nStep 4; ParentDataSet
            // must be set.
            DataStep ds = ParentDataSet.Steps[nStep - 2];
            MirandaList<FactColumn> newDataColumnList = ds.GetNewColumnList();
            if (this.StepFactColumnList != null)
            {
                MirandaList<FactColumn> DeletedColumns = this.StepFactColumnList.CompareGetDeletedForViewUpdate(newDataColumnList);
                foreach (FactColumn tempcol in DeletedColumns)
                {
                    obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnRemove(tempcol);
                }

                // Changed columns are matched to their old versions by GUID; a data type change
                // counts as removal, otherwise conditions move to the new column.
                MirandaList<FactColumn> ModifiedColumns = this.StepFactColumnList.CompareGetModifiedForViewUpdate(newDataColumnList);
                foreach (FactColumn modcol in ModifiedColumns)
                {
                    FactColumn oldCol = this.StepFactColumnList.FindByGUID(modcol);
                    if (modcol.DataType != oldCol.DataType)
                    {
                        obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnRemove(oldCol);
                    }
                    else
                    {
                        obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnChange(oldCol, modcol);
                    }
                }
            }
            // With no earlier cache the new columns are adopted without touching the filter. The
            // parent is told afterwards, and DataStep.OnDataStepModified makes the next-numbered
            // step react.
            this.StepFactColumnList = newDataColumnList;
            IsModified = true;
            ParentDataSet.OnDataStepModified(this);
        }

        /// <summary>
        /// Replaces DataStep's explicit ICloneable.Clone because FilterStep lists ICloneable again;
        /// only the filter is deep-copied.
        /// </summary>
        public object Clone()
        {
            FilterStep fsClone = (FilterStep)this.MemberwiseClone();
            fsClone.obj_FilterClass = (Filter)this.obj_FilterClass.Clone();
            return fsClone;
        }
    }
}
