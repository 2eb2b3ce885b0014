/*
 * Models a dataset step that deletes, replaces and adds columns. It keeps separate lists for
 * deleted, transformed, added and output columns, plus the names of the mapped datasets. GetXml
 * and Load move all of these through one TransformStep element. Compare, Copy and the explicit
 * Clone provide equality, take-over by reference and deep copying. GetOutputSchema derives the
 * columns the step passes on from an input schema. ProcessOnParentModify and the global-variable
 * methods keep the stored lists in line with changes upstream or to global variables.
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
    /// Class to handle Transform Step related stuff
    /// </summary>
    [Serializable]
    public class TransformStep : DataStep, ICloneable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TransformStep class.
        /// </summary>
        public TransformStep()
        {
            // All five lists start empty because Compare, Clone, GetOutputSchema and the update
            // methods use them without null checks.
            DeletedCols = new MirandaList<FactColumn>();
            Transformedcols = new MirandaList<FactColumn>();
            AddedCols = new MirandaList<FactColumn>();
            OutputCols = new MirandaList<FactColumn>();
            MappedDS = new MirandaList<string>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Transform type
        /// </summary>
        public TransformType TransFormType { get; set; }

        /// <summary>
        /// Deleted Columns.
        /// </summary>
        public MirandaList<FactColumn> DeletedCols { get; set; }

        /// <summary>
        /// Columns which are replaced by columns of the same name in the active dataset.
        /// </summary>
        public MirandaList<FactColumn> Transformedcols { get; set; }

        /// <summary>
        /// Added Columns.
        /// </summary>
        public MirandaList<FactColumn> AddedCols { get; set; }

        /// <summary>
        /// Mapped Dataset(S)
        /// </summary>
        public MirandaList<string> MappedDS { get; set; }

        /// <summary>
        /// Output Columns
        /// </summary>
        public MirandaList<FactColumn> OutputCols { get; set; }

        #endregion

        #region Public Methods


        /// <summary>
        /// Method to get Xml for Transform Step
        /// </summary>
        /// <param name="xDoc">parent document</param>
        /// <returns>xml element</returns>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            // Every list gets its container element even when it is empty, and Load reads each
            // back from its Column or Value children. The attribute names written here must match
            // the ones Load parses.
            XmlElement xnlTransformStep = xDoc.CreateElement("TransformStep");
            xnlTransformStep.SetAttribute("TransformType", this.TransFormType.ToString());
            xnlTransformStep.SetAttribute("Type", this.Type.ToString());
            xnlTransformStep.SetAttribute("IsConfigured", this.IsConfigured.ToString());
            xnlTransformStep.SetAttribute("IsCollapsed", this.IsCollapsed.ToString());
            xnlTransformStep.SetAttribute("IsRefreshed", this.IsRefreshed.ToString());
            xnlTransformStep.SetAttribute("IsActive", this.IsActive.ToString());
            xnlTransformStep.SetAttribute("IsModified", this.IsModified.ToString());
            xnlTransformStep.SetAttribute("IsValid", this.IsValid.ToString());
            xnlTransformStep.SetAttribute("IsEnabled", this.IsEnabled.ToString());

            // Columns to delete
            var xnlDeletecols = xDoc.CreateElement("DeletedColumns");
            if (DeletedCols != null)
            {
                foreach (FactColumn col in DeletedCols)
                {
                    xnlDeletecols.AppendChild(col.GetXml(xDoc));
                }
            }
            xnlTransformStep.AppendChild(xnlDeletecols);

            // transformed columns
            var xnltransformedCols = xDoc.CreateElement("TransformedColumns");
            if (Transformedcols != null)
            {
                foreach (FactColumn col in Transformedcols)
                {
                    xnltransformedCols.AppendChild(col.GetXml(xDoc));
                }
            }
            xnlTransformStep.AppendChild(xnltransformedCols);

            // Columns to add
            var xnlAddedCols = xDoc.CreateElement("AddedColumns");
            if (AddedCols != null)
            {
                foreach (FactColumn col in AddedCols)
                {
                    xnlAddedCols.AppendChild(col.GetXml(xDoc));
                }
            }
            xnlTransformStep.AppendChild(xnlAddedCols);


            // output columns
            var xnlOutputCols = xDoc.CreateElement("OutputCols");
            if (OutputCols != null)
            {
                foreach (FactColumn col in OutputCols)
                {
                    xnlOutputCols.AppendChild(col.GetXml(xDoc));
                }
            }
            xnlTransformStep.AppendChild(xnlOutputCols);


            // Mapped Datasets.
            var xnlMappedDataSets = xDoc.CreateElement("MappedDS");
            if (MappedDS != null)
            {
                foreach (string mappedDataSet in MappedDS)
                {
                    // Each mapped dataset name becomes a Value element with a DatasetName
                    // attribute, which is the shape Load reads from MappedDS/Value.
                    XmlElement xnlMappedDataSet = xDoc.CreateElement("Value");
                    xnlMappedDataSet.SetAttribute("DatasetName", mappedDataSet);
                    xnlMappedDataSets.AppendChild(xnlMappedDataSet);
                }
            }
            xnlTransformStep.AppendChild(xnlMappedDataSets);

            return xnlTransformStep;
        }

        /// <summary>
        /// Method to load transform step using Xml
        /// </summary>
        /// <param name="xnlTransformstep">xml element</param>
        public override void Load(XmlElement xnlTransformstep)
        {
            MirandaLogger.LogDebug("MergeStep.Load() [start]");
            // Type is set to Transform before the null check, so even a null element leaves the
            // step typed as a transform.
            this.Type = DataSetFactStepType.Transform;
            if (xnlTransformstep != null)
            {
                // Enum.Parse throws if TransformType is missing or is not a member name of
                // TransformType.
                this.TransFormType = (TransformType)Enum.Parse(typeof(TransformType), xnlTransformstep.GetAttribute("TransformType"));

                // Fresh lists replace any earlier contents, so loading twice does not duplicate
                // columns.
                this.Transformedcols = new MirandaList<FactColumn>();
                this.DeletedCols = new MirandaList<FactColumn>();
                this.AddedCols = new MirandaList<FactColumn>();

                // IsConfigured, IsCollapsed, IsActive, IsModified and IsValid are required. A
                // missing attribute makes the indexer return null and the Value access throw, and
                // text Boolean.Parse cannot read also throws. IsRefreshed and IsEnabled are
                // optional and keep their current values when absent.
                IsConfigured = Boolean.Parse(xnlTransformstep.Attributes["IsConfigured"].Value.Trim());
                IsCollapsed = Boolean.Parse(xnlTransformstep.Attributes["IsCollapsed"].Value.Trim());
                if (xnlTransformstep.Attributes["IsRefreshed"] != null)
                {
                    IsRefreshed = Boolean.Parse(xnlTransformstep.Attributes["IsRefreshed"].Value.Trim());
                }
                IsActive = Boolean.Parse(xnlTransformstep.Attributes["IsActive"].Value.Trim());
                
                IsModified = Boolean.Parse(xnlTransformstep.Attributes["IsModified"].Value.Trim());
                IsValid = Boolean.Parse(xnlTransformstep.Attributes["IsValid"].Value.Trim());
                if (xnlTransformstep.Attributes["IsEnabled"] != null)
                {
                    IsEnabled = Boolean.Parse(xnlTransformstep.Attributes["IsEnabled"].Value.Trim());
                }


                //Deleted Columns
                XmlNodeList xnlDeletedCols = xnlTransformstep.SelectNodes(@"./DeletedColumns/Column");
                foreach (XmlNode xnlCol in xnlDeletedCols)
                {
                    FactColumn col = new FactColumn();
                    col.Load((XmlElement)xnlCol);
                    this.DeletedCols.Add(col);
                }

                // Added cols
                XmlNodeList xnladdedCols = xnlTransformstep.SelectNodes(@"./AddedColumns/Column");
                foreach (XmlNode xnlCol in xnladdedCols)
                {
                    FactColumn col = new FactColumn();
                    col.Load((XmlElement)xnlCol);
                    this.AddedCols.Add(col);
                }

                // transformed col
                var xnltransformedCols = xnlTransformstep.SelectNodes(@"./TransformedColumns/Column");
                foreach (XmlNode xnlCol in xnltransformedCols)
                {
                    FactColumn col = new FactColumn();
                    col.Load((XmlElement)xnlCol);
                    this.Transformedcols.Add(col);
                }

                // Output cols
                var xnlOutputCols = xnlTransformstep.SelectNodes(@"./OutputCols/Column");
                this.OutputCols = new MirandaList<FactColumn>();
                foreach (XmlNode xnlCol in xnlOutputCols)
                {
                    FactColumn col = new FactColumn();
                    col.Load((XmlElement)xnlCol);
                    this.OutputCols.Add(col);
                }


                // Mapped Datasets
                this.MappedDS = new MirandaList<string>();
                var xnlmappedDs = xnlTransformstep.SelectNodes(@"./MappedDS/Value");
                foreach (XmlNode xnlDSStore in xnlmappedDs)
                {
                    // Names are stored trimmed. The DatasetName attribute must be present, since
                    // its Value is read before the check.
                    if (xnlDSStore.Attributes["DatasetName"].Value != null)
                        this.MappedDS.Add(xnlDSStore.Attributes["DatasetName"].Value.Trim());
                }

            }

        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public override bool Compare(DataStep step, bool OnlyMD)
        {
            // The step is cast with as and passed to the base Compare first, and a base mismatch
            // ends the comparison with false.
            TransformStep transformStep = step as TransformStep;
            bool isEqual = base.Compare(transformStep, OnlyMD);
            if (!isEqual)
                return false;

            if (this.TransFormType != transformStep.TransFormType)
            {
                return false;
            }

            // Count mismatches end the comparison before any of the list-level Compare calls run.
            if (this.AddedCols.Count != transformStep.AddedCols.Count)
            {
                return false;
            }
            if (this.DeletedCols.Count != transformStep.DeletedCols.Count)
            {
                return false;
            }
            if (this.Transformedcols.Count != transformStep.Transformedcols.Count)
            {
                return false;
            }
            if (this.OutputCols.Count != transformStep.OutputCols.Count)
            {
                return false;
            }

            // A true result from MirandaList.Compare on the added, transformed or deleted lists
            // makes the steps unequal.
            if (this.AddedCols.Compare(transformStep.AddedCols))
            {
                return false;
            }
            if (this.Transformedcols.Compare(transformStep.Transformedcols))
            {
                return false;
            }
            if (this.DeletedCols.Compare(transformStep.DeletedCols))
            {
                return false;
            }

            // Output columns are matched only by FriendlyName and DataType, and only from this
            // step's side. Since the counts were already found equal, one unmatched column returns
            // false.
            foreach (FactColumn fc in this.OutputCols)
            {
                var found = transformStep.OutputCols.Any(v => v.FriendlyName == fc.FriendlyName && v.DataType == fc.DataType);
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="step"></param>
        /// <param name="OnlyDataAttributes"></param>
        public override void Copy(DataStep step, bool OnlyDataAttributes)
        {
            // After the base copy, every list is taken over by reference rather than copied. This
            // step and the source then share those lists, so later edits to one show in the other;
            // the explicit Clone is what yields independent lists.
            base.Copy(step, OnlyDataAttributes);
            TransformStep transformStep = step as TransformStep;

            this.TransFormType = transformStep.TransFormType;
            this.DeletedCols = transformStep.DeletedCols;
            this.Transformedcols = transformStep.Transformedcols;
            this.AddedCols = transformStep.AddedCols;
            this.MappedDS = transformStep.MappedDS;
            this.OutputCols = transformStep.OutputCols;
        }

        /// <summary>
        /// UpdateStepOnEditGlobalVarable
        /// 1)oldGv==null & newGv==!null OR
        /// 2)oldGv==!null & newGv==null
        /// </summary>
        /// <param name="oldGV"></param>
        /// <param name="newGV"></param>
        public override void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV)
        {
            // With a new variable, the columns that use it are updated in place. With none, each
            // column whose expression is invalid for the old variable is removed. DeletedCols is
            // left alone in both branches.
            if (newGV != null)
            {
                this.AddedCols.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
                this.Transformedcols.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
                this.OutputCols.UpdateColumnOnEditGlobalVariable(oldGV, newGV);

            }
            else
            {

                foreach (FactColumn col in this.AddedCols.FactColumnsWithInvalidExpressions(oldGV))
                {
                    this.AddedCols.Remove(col);
                }
                foreach (FactColumn col in this.Transformedcols.FactColumnsWithInvalidExpressions(oldGV))
                {
                    this.Transformedcols.Remove(col);
                }
                foreach (FactColumn col in this.OutputCols.FactColumnsWithInvalidExpressions(oldGV))
                {
                    this.OutputCols.Remove(col);
                }
            }
        }



        /// <summary>
        /// Checks whether any column of the step refers to the given global variable.
        /// </summary>
        /// <param name="gV"></param>
        /// <returns></returns>
        public override bool ContainsGlobalVariableReference(GlobalVariable gV)
        {
            // Checks the added, transformed and output columns in that order and stops at the
            // first list holding a column whose expression is invalid for the variable. Deleted
            // columns are not checked.
            bool isAssociated = false;

            // add added col
            isAssociated = this.AddedCols.FactColumnsWithInvalidExpressions(gV).Count > 0;
            if (!isAssociated)
            {
                isAssociated = this.Transformedcols.FactColumnsWithInvalidExpressions(gV).Count > 0;
            }
            if (!isAssociated)
            {
                isAssociated = this.OutputCols.FactColumnsWithInvalidExpressions(gV).Count > 0;
            }
            return isAssociated;
        }

        /// <summary>
        /// Method to clone Transform step
        /// </summary>
        /// <returns>Cloned instance</returns>
        object ICloneable.Clone()
        {

            // MemberwiseClone copies every field, including those of DataStep, and the
            // TransformStep made on the line before is discarded. Each list is then rebuilt with
            // cloned columns, so the clone shares no list object with this step.
            TransformStep transStep = new TransformStep();
            transStep = (TransformStep)this.MemberwiseClone();
            transStep.TransFormType = this.TransFormType;

            transStep.AddedCols = new MirandaList<FactColumn>();
            foreach (FactColumn col in this.AddedCols)
            {
                transStep.AddedCols.Add((FactColumn)col.Clone());
            }

            transStep.OutputCols = new MirandaList<FactColumn>();
            foreach (FactColumn col in this.OutputCols)
            {
                transStep.OutputCols.Add((FactColumn)col.Clone());
            }

            transStep.DeletedCols = new MirandaList<FactColumn>();
            foreach (FactColumn col in this.DeletedCols)
            {
                transStep.DeletedCols.Add((FactColumn)col.Clone());
            }

            transStep.Transformedcols = new MirandaList<FactColumn>();
            foreach (FactColumn col in this.Transformedcols)
            {
                transStep.Transformedcols.Add((FactColumn)col.Clone());
            }

            transStep.MappedDS = new MirandaList<string>();
            foreach (string mappedDs in this.MappedDS)
            {
                transStep.MappedDS.Add((string)mappedDs.Clone());
            }

            return transStep;
        }


        /// <summary>
        /// Builds this step's output columns from inputSchema, keeping the input order and
        /// appending the added columns at the end. An input column with a transformed counterpart
        /// of the same GUID becomes a clone of that counterpart, renamed to the input's
        /// FriendlyName and marked not calculated. Other input columns are cloned, unselected if
        /// their GUID is in DeletedCols, and rewritten to read straight from their own name.
        /// </summary>
        public MirandaList<FactColumn> GetOutputSchema(MirandaList<FactColumn> inputSchema)
        {
            MirandaList<FactColumn> outputList = new MirandaList<FactColumn>();

            foreach (FactColumn fc in inputSchema)
            {
                if (this.Transformedcols.Find(v => v.GUID == fc.GUID) != null)
                {
                    var componentCol = this.Transformedcols.Find(v => v.GUID == fc.GUID);
                    var clonedCol = (FactColumn)componentCol.Clone();
                    clonedCol.Name = fc.FriendlyName;
                    clonedCol.IsCalculatedColumn = false;
                    outputList.Add(clonedCol);
                    continue;
                }


                var clonedCloumn = (FactColumn)fc.Clone();

                // Deleted columns are not removed, they are marked as not selected
                if (this.DeletedCols.Any(v => v.GUID == fc.GUID))
                {
                    clonedCloumn.IsSelected = false;
                }
                // For an input column with FriendlyName Sales, Name becomes Sales and both
                // Expression and SourceExpression become [Sales]. MappingType is reset to None, so
                // the output refers to the column by its own name rather than by its earlier
                // expression.
                clonedCloumn.Name = clonedCloumn.FriendlyName;
                clonedCloumn.Expression = clonedCloumn.Properties.SourceExpression = String.Format("[{0}]", clonedCloumn.Name);
                clonedCloumn.MappingType = MappingType.None;
                outputList.Add(clonedCloumn);

            }
            // Added columns come last, after every input column, and are copied through CloneCopy.
            outputList.AddRange(this.AddedCols.CloneCopy());


            return outputList;

        }

        /// <summary>
        /// Takes the step at index nStep - 2 of the parent dataset as the parent and reconciles the
        /// output and transformed columns with that step's new column list.
        /// </summary>
        public override void ProcessOnParentModify()
        {
            DataStep parentStep = ParentDataSet.Steps[this.nStep - 2];
            MirandaList<FactColumn> parentcolumnlist = parentStep.GetNewColumnList();
            MirandaList<FactColumn> deletedColumns = this.OutputCols.CompareGetDeletedForViewUpdate(parentcolumnlist);

            foreach (FactColumn column in deletedColumns)
            {
                // Removed columns are matched by FriendlyName ignoring case, so every output
                // column with that name goes, not only the one with the same GUID.
                this.OutputCols.RemoveAll(x => x.FriendlyName.ToUpper() == column.FriendlyName.ToUpper());
            }

            // For each modified column, a changed data type drops the output column altogether.
            // Otherwise the stored column is swapped for the parent's column object, which is
            // added at the end of the list.
            MirandaList<FactColumn> modifiedColumns = this.OutputCols.CompareGetModifiedForViewUpdate(parentcolumnlist);
            foreach (FactColumn newcol in modifiedColumns)
            {
                var prevCol = this.OutputCols.FindByGUID(newcol);
                if (prevCol.DataType != newcol.DataType)
                {
                    this.OutputCols.Remove(prevCol);
                }
                else
                {
                    this.OutputCols.Remove(prevCol);
                    this.OutputCols.Add(newcol);
                }
            }
            // Transformed columns keep their own definitions, and only their DataType is brought
            // in line with the parent. Modified columns with no transformed match by GUID are
            // skipped.
            modifiedColumns = this.Transformedcols.CompareGetModifiedForViewUpdate(parentcolumnlist);
            foreach (FactColumn newcol in modifiedColumns)
            {
                var prevCol = this.Transformedcols.FindByGUID(newcol);
                if (prevCol != null)
                {
                    if (newcol.DataType != prevCol.DataType)
                    {
                        prevCol.DataType = newcol.DataType;
                    }
                }
            }
            // The step is flagged and the dataset notified only after both lists are reconciled.
            this.IsModified = true;
            ParentDataSet?.OnDataStepModified(this);
        }
        #endregion

    }
}
