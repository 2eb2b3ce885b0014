/*
 * Holds the settings of a dataset step that merges a primary dataset fact with a secondary one.
 * The merge is either a join on paired key columns or a set operation such as union or intersect.
 * The settings live in three pair lists: output column pairs, join key pairs and
 * global-variable-to-column pairs. GetXml and Load turn these settings into XML and back, writing
 * each pair list as two parallel child lists that Load re-pairs by position. Compare, Copy and
 * Clone support editing by detecting changes, copying settings and giving a clone its own lists.
 * The remaining overrides keep the pairs in line when a global variable is edited or the preceding
 * step's columns change, then flag the step as modified and notify its dataset.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Type decides between join and union behaviour throughout: it picks the XML element name,
    /// which operation attribute is written and read, whether join keys are serialised, and how
    /// global variable references are handled.
    /// </summary>
    public class MergeStep : DataStep, ICloneable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MergeStep()
        {
            // All three lists start empty rather than null, so Compare, GetXml and the update
            // methods can count and enumerate them on a freshly built step.
            MergeColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
            JoinKeyColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
            GlobalVarColumnList = new List<KeyValuePair<GlobalVariable, FactColumn>>();
        }

        #region Default Property Accessors

        /// <summary>
        /// XML serialize merge column list. 
        /// Extended field not in DataStep class
        /// </summary>
        public List<KeyValuePair<FactColumn, FactColumn>> MergeColumnList { get; set; }
        /// <summary>
        /// Name of the secondary dataset fact to merge with the primary dataset fact 
        /// Extended field not in DataStep class
        /// user for setting parameter for filter lookup table info
        /// </summary>
        public string SecondaryDatasetFact { get; set; }
        /// <summary>
        /// XML serialize primary and secondary dataset key columns list.
        /// Extended field not in DataStep class
        /// </summary>
        public List<KeyValuePair<FactColumn, FactColumn>> JoinKeyColumnList { get; set; }
        /// <summary>
        /// A mapping between global variable and fact columns.
        /// </summary>
        public List<KeyValuePair<GlobalVariable, FactColumn>> GlobalVarColumnList { get; set; }
        /// <summary>
        /// Name of the primary dataset fact to merge with the secondary dataset fact.
        /// </summary>
        public string PrimaryDatasetFact { get; set; }
        /// <summary>
        /// XML serialize selected operation for merge
        /// </summary>
        public JoinType SelectedJoinOperation { get; set; }
        /// <summary>
        /// XML serialize selected set operation for merge
        /// </summary>
        public UnionType SelectedSetOperation { get; set; }

        #endregion

        #region XML export and Load Methods

        /// <summary>
        /// Self object serialize to XML for save
        /// </summary>
        /// <param name="xDoc">XMLDoc instance to use in element creation</param>
        /// <returns>Serialze xml element </returns>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            MirandaLogger.LogDebug("MergeStep.GetXml() [start]");
            XmlElement xnlMergeStep;
            // The element name follows the Type property, not the runtime class, and matches the
            // MergeUnionStep and MergeJoinStep class names.
            if (Type == DataSetFactStepType.MergeUnion)
                xnlMergeStep = xDoc.CreateElement("MergeUnionStep");
            else if (Type == DataSetFactStepType.MergeJoin)
                xnlMergeStep = xDoc.CreateElement("MergeJoinStep");
            else
                xnlMergeStep = null;
            xnlMergeStep.SetAttribute("PrimaryDatasetFact", PrimaryDatasetFact);
            xnlMergeStep.SetAttribute("SecondaryDatasetFact", SecondaryDatasetFact);
            xnlMergeStep.SetAttribute("SecondaryDatasetName", SecondaryDatasetName);
            // Booleans and enums are written with ToString, giving strings such as True or
            // InnerJoin that Load turns back with Boolean.Parse and its string switches.
            xnlMergeStep.SetAttribute("Type", Type.ToString());
            xnlMergeStep.SetAttribute("IsConfigured", IsConfigured.ToString());
            xnlMergeStep.SetAttribute("IsCollapsed", IsCollapsed.ToString());
            xnlMergeStep.SetAttribute("IsRefreshed", IsRefreshed.ToString());
            xnlMergeStep.SetAttribute("IsActive", IsActive.ToString());
            xnlMergeStep.SetAttribute("IsModified", IsModified.ToString());
            xnlMergeStep.SetAttribute("IsValid", IsValid.ToString());
            xnlMergeStep.SetAttribute("IsEnabled", IsEnabled.ToString());
            // Only the operation matching Type is stored, so a union step's SelectedJoinOperation
            // and a join step's SelectedSetOperation are not persisted.
            if (Type == DataSetFactStepType.MergeUnion)
                xnlMergeStep.SetAttribute("SelectedSetOperation", SelectedSetOperation.ToString());
            else if (Type == DataSetFactStepType.MergeJoin)
            {
                xnlMergeStep.SetAttribute("SelectedJoinOperation", SelectedJoinOperation.ToString());
                //create MergeDatasetForTwoColumns
                XmlElement xnlDatasetFactsToMerge = xDoc.CreateElement("JoinKeyColumns");
                if (JoinKeyColumnList != null)
                {
                    // Keys and values are written as two sibling lists rather than one element per
                    // pair, and Load rebuilds the pairs by position; for pairs (A,X) and (B,Y)
                    // this writes A,B under PriDatasetKeyColumn and X,Y under SecDatasetKeyColumn.
                    XmlElement xnlPDSColumn = xDoc.CreateElement("PriDatasetKeyColumn");
                    foreach (KeyValuePair<FactColumn, FactColumn> keyPair in JoinKeyColumnList)
                    {
                        xnlPDSColumn.AppendChild(keyPair.Key.GetXml(xDoc));
                    }
                    xnlDatasetFactsToMerge.AppendChild(xnlPDSColumn);
                    XmlElement xnlSDSColumn = xDoc.CreateElement("SecDatasetKeyColumn");
                    foreach (KeyValuePair<FactColumn, FactColumn> keyPair in JoinKeyColumnList)
                    {
                        xnlSDSColumn.AppendChild(keyPair.Value.GetXml(xDoc));
                    }
                    xnlDatasetFactsToMerge.AppendChild(xnlSDSColumn);
                }
                // JoinKeyColumns is appended even when the list is null, as an empty element, so
                // join XML always has this child.
                xnlMergeStep.AppendChild(xnlDatasetFactsToMerge);
            }
            //create MergedDataset
            XmlElement xnlMergedDataset = xDoc.CreateElement("MergeColumns");

            // MergeColumns uses the same parallel layout and is written for both step types,
            // whereas a union step gets no JoinKeyColumns element at all.
            if (MergeColumnList != null)
            {
                XmlElement xnlPDSColumn = xDoc.CreateElement("PrimaryDatasetColumn");
                foreach (KeyValuePair<FactColumn, FactColumn> keyPair in MergeColumnList)
                {
                    xnlPDSColumn.AppendChild(keyPair.Key.GetXml(xDoc));
                }
                xnlMergedDataset.AppendChild(xnlPDSColumn);
                XmlElement xnlSDSColumn = xDoc.CreateElement("SecondaryDatasetColumn");
                foreach (KeyValuePair<FactColumn, FactColumn> keyPair in MergeColumnList)
                {
                    xnlSDSColumn.AppendChild(keyPair.Value.GetXml(xDoc));
                }
                xnlMergedDataset.AppendChild(xnlSDSColumn);
            }

            xnlMergeStep.AppendChild(xnlMergedDataset);
            //create global variable merge columns
            XmlElement xmlMergeGV = xDoc.CreateElement("GlobalVarMergeColumns");

            if (GlobalVarColumnList != null)
            {
                // Variables go under a GlobalVariable element and their columns under a
                // SecondaryDatasetColumn element that sits inside GlobalVarMergeColumns, so it is
                // read separately from the one inside MergeColumns.
                XmlElement xnlPDSColumn = xDoc.CreateElement("GlobalVariable");
                foreach (KeyValuePair<GlobalVariable, FactColumn> keyPair in GlobalVarColumnList)
                {
                    xnlPDSColumn.AppendChild(keyPair.Key.GetXml(xDoc));
                }
                xmlMergeGV.AppendChild(xnlPDSColumn);
                XmlElement xnlSDSColumn = xDoc.CreateElement("SecondaryDatasetColumn");
                foreach (KeyValuePair<GlobalVariable, FactColumn> keyPair in GlobalVarColumnList)
                {
                    xnlSDSColumn.AppendChild(keyPair.Value.GetXml(xDoc));
                }
                xmlMergeGV.AppendChild(xnlSDSColumn);
            }

            xnlMergeStep.AppendChild(xmlMergeGV);

            MirandaLogger.LogDebug("MergeStep.GetXml() [end]");
            return xnlMergeStep;
        }

        /// <summary>
        /// Method to Load the contents of this structure from the xml supplied.
        /// </summary>
        /// <param name="xnlMergeStep"></param>
        public override void Load(XmlElement xnlMergeStep)
        {
            MirandaLogger.LogDebug("MergeStep.Load() [start]");
            // A null element leaves every property as it was; only the two debug log calls run.
            if (xnlMergeStep != null)
            {
                // Any Type value other than MergeUnion, including an unrecognised one, produces a
                // join step.
                if (xnlMergeStep.Attributes["Type"].Value.Trim() == "MergeUnion")
                {
                    Type = DataSetFactStepType.MergeUnion;
                }
                else
                {
                    Type = DataSetFactStepType.MergeJoin;
                }
                // These attributes are required: the Attributes indexer returns null for a missing
                // name and the Value access then throws, whereas IsEnabled and IsRefreshed below
                // are optional and keep their current values when absent.
                PrimaryDatasetFact = xnlMergeStep.Attributes["PrimaryDatasetFact"].Value.Trim();
                SecondaryDatasetFact = xnlMergeStep.Attributes["SecondaryDatasetFact"].Value.Trim();
                SecondaryDatasetName = xnlMergeStep.Attributes["SecondaryDatasetName"].Value.Trim();
                IsConfigured = Boolean.Parse(xnlMergeStep.Attributes["IsConfigured"].Value.Trim());
                IsCollapsed = Boolean.Parse(xnlMergeStep.Attributes["IsCollapsed"].Value.Trim());
                IsActive = Boolean.Parse(xnlMergeStep.Attributes["IsActive"].Value.Trim());
                IsModified = Boolean.Parse(xnlMergeStep.Attributes["IsModified"].Value.Trim());
                IsValid = Boolean.Parse(xnlMergeStep.Attributes["IsValid"].Value.Trim());
                if (xnlMergeStep.Attributes["IsEnabled"] != null)
                {
                    IsEnabled = Boolean.Parse(xnlMergeStep.Attributes["IsEnabled"].Value.Trim());
                }
                if (xnlMergeStep.Attributes["IsRefreshed"] != null)
                {
                    IsRefreshed = Boolean.Parse(xnlMergeStep.Attributes["IsRefreshed"].Value.Trim());
                }
                
                if (Type == DataSetFactStepType.MergeUnion)
                {
                    string enumValue = xnlMergeStep.Attributes["SelectedSetOperation"].Value.Trim();
                    // An operation name not listed here leaves SelectedSetOperation at its
                    // previous value instead of failing the load.
                    switch (enumValue)
                    {
                        case "Union":
                            SelectedSetOperation = UnionType.Union;
                            break;
                        case "UnionAll":
                            SelectedSetOperation = UnionType.UnionAll;
                            break;
                        case "Intersect":
                            SelectedSetOperation = UnionType.Intersect;
                            break;
                        case "Minus":
                            SelectedSetOperation = UnionType.Minus;
                            break;
                        case "NotExist":
                            SelectedSetOperation = UnionType.NotExist;
                            break;
                    }
                }
                else if (Type == DataSetFactStepType.MergeJoin)
                {
                    string enumValue = xnlMergeStep.Attributes["SelectedJoinOperation"].Value.Trim();
                    // enumValue is the trimmed attribute text, and a name not matched by the
                    // switch leaves SelectedJoinOperation at its previous value.
                    if (enumValue != null)
                    {
                        switch (enumValue)
                        {
                            case "InnerJoin":
                                SelectedJoinOperation = JoinType.InnerJoin;
                                break;
                            case "LeftOuterJoin":
                                SelectedJoinOperation = JoinType.LeftOuterJoin;
                                break;
                            case "RightOuterJoin":
                                SelectedJoinOperation = JoinType.RightOuterJoin;
                                break;
                            case "FullOuterJoin":
                                SelectedJoinOperation = JoinType.FullOuterJoin;
                                break;
                        }
                    }
                    // The paths start with ./ and follow a fixed child chain, so the element names
                    // here must match those produced by GetXml and by FactColumn.GetXml.
                    XmlNodeList xnlColumnList = xnlMergeStep.SelectNodes(@"./JoinKeyColumns/PriDatasetKeyColumn/Column");
                    MirandaList<FactColumn> pdsFactList = new MirandaList<FactColumn>();
                    foreach (XmlNode xnlColumn in xnlColumnList)
                    {
                        FactColumn fcColumn = new FactColumn();
                        fcColumn.Load((XmlElement)xnlColumn);
                        pdsFactList.Add(fcColumn);
                    }
                    xnlColumnList = xnlMergeStep.SelectNodes(@"./JoinKeyColumns/SecDatasetKeyColumn/Column");
                    MirandaList<FactColumn> sdsFactList = new MirandaList<FactColumn>();
                    foreach (XmlNode xnlColumn in xnlColumnList)
                    {
                        FactColumn fcColumn = new FactColumn();
                        fcColumn.Load((XmlElement)xnlColumn);
                        sdsFactList.Add(fcColumn);
                    }
                    JoinKeyColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
                    // Pairs are rebuilt by index while counting the primary list, so the i-th
                    // primary key column is paired with the i-th secondary one; the secondary list
                    // needs at least as many entries.
                    for (int i = 0; i < pdsFactList.Count; i++)
                    {
                        JoinKeyColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(pdsFactList[i], sdsFactList[i]));
                    }
                }
                // Merge columns are reloaded for both step types, while join keys are only
                // reloaded for a join step, so a union step keeps whatever JoinKeyColumnList it
                // already had.
                XmlNodeList xnlPrimaryColumnList = xnlMergeStep.SelectNodes(@"./MergeColumns/PrimaryDatasetColumn/Column");
                MirandaList<FactColumn> primaryFactList = new MirandaList<FactColumn>();
                foreach (XmlNode xnlColumn in xnlPrimaryColumnList)
                {
                    FactColumn fcColumn = new FactColumn();
                    fcColumn.Load((XmlElement)xnlColumn);
                    primaryFactList.Add(fcColumn);
                }
                XmlNodeList xnlSecondaryColumnList = xnlMergeStep.SelectNodes(@"./MergeColumns/SecondaryDatasetColumn/Column");
                MirandaList<FactColumn> secondaryFactList = new MirandaList<FactColumn>();
                foreach (XmlNode xnlColumn in xnlSecondaryColumnList)
                {
                    FactColumn fcColumn = new FactColumn();
                    fcColumn.Load((XmlElement)xnlColumn);
                    secondaryFactList.Add(fcColumn);
                }
                MergeColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
                for (int i = 0; i < primaryFactList.Count; i++)
                {
                    MergeColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(primaryFactList[i], secondaryFactList[i]));
                }
                // Global variable merge columns
                List<GlobalVariable> pdsMergedGV = new List<GlobalVariable>();
                XmlNodeList xnlPrimaryGV = xnlMergeStep.SelectNodes(@"./GlobalVarMergeColumns/GlobalVariable/Variable");
                foreach (XmlNode xnlColumn in xnlPrimaryGV)
                {
                    GlobalVariable fcColumn = new GlobalVariable();
                    fcColumn.Load((XmlElement)xnlColumn);
                    pdsMergedGV.Add(fcColumn);
                }
                xnlSecondaryColumnList = xnlMergeStep.SelectNodes(@"./GlobalVarMergeColumns/SecondaryDatasetColumn/Column");
                // A fresh list replaces the one used for merge columns, so columns already paired
                // above are not mixed into the global variable pairs.
                secondaryFactList = new MirandaList<FactColumn>();
                foreach (XmlNode xnlColumn in xnlSecondaryColumnList)
                {
                    FactColumn fcColumn = new FactColumn();
                    fcColumn.Load((XmlElement)xnlColumn);
                    secondaryFactList.Add(fcColumn);
                }
                GlobalVarColumnList = new List<KeyValuePair<GlobalVariable, FactColumn>>();
                // Here the loop counts the secondary column list, the reverse of the two rebuilds
                // above, and each column is paired with the variable at the same position.
                for (int i = 0; i < secondaryFactList.Count; i++)
                {
                    GlobalVarColumnList.Add(new KeyValuePair<GlobalVariable, FactColumn>(pdsMergedGV[i], secondaryFactList[i]));
                }
            }
            MirandaLogger.LogDebug("MergeStep.Load() [end]");
        }
        #endregion

        #region Compare Methods
        /// <summary>
        /// Check Change in the step
        /// </summary>
        /// <param name="newstep">MergeStep with changes</param>
        /// <returns>Retur true if there is no difference otherwise false</returns>
        public override bool Compare(DataStep newstep, bool OnlyMD/*full compare or editable*/)
        {
            // The result is true when nothing differs. The base comparison of shared step
            // attributes runs first, and a difference there ends the method at once.
            MergeStep newMergeStep = newstep as MergeStep;
            bool bStatus = base.Compare(newMergeStep, OnlyMD);

            //check for source change
            if (bStatus == false)
                return false;

            // This chain stops at the first cheap difference, checking the secondary fact name,
            // the operation that matches Type, then the sizes of the three lists, before any
            // item-by-item comparison below.
            if (newMergeStep.SecondaryDatasetFact != SecondaryDatasetFact)
            {
                bStatus = false;
            }
            else if (newMergeStep.Type == DataSetFactStepType.MergeUnion && newMergeStep.SelectedSetOperation != SelectedSetOperation)
            {
                bStatus = false;
            }
            else if (newMergeStep.Type == DataSetFactStepType.MergeJoin && newMergeStep.SelectedJoinOperation != SelectedJoinOperation)
            {
                bStatus = false;
            }
            else if (JoinKeyColumnList.Count != newMergeStep.JoinKeyColumnList.Count)
            {
                bStatus = false;
            }
            else if (newMergeStep.MergeColumnList.Count != MergeColumnList.Count)
            {
                bStatus = false;
            }
            else if (newMergeStep.GlobalVarColumnList.Count != GlobalVarColumnList.Count)
            {
                bStatus = false;
            }
            if (bStatus == true)
            {
                if (newMergeStep.Type == DataSetFactStepType.MergeJoin)
                {
                    // The list Compare result is negated, so true from it means a difference; join
                    // keys are compared item by item only for join steps, although their counts
                    // are checked for both types above.
                    bStatus = !newMergeStep.JoinKeyColumnList.Compare(JoinKeyColumnList);
                }
            }
            //check for Step Attribute Changes
            if (bStatus == true)
            {
                // Merge columns and global variable pairs are compared item by item for both step
                // types, each only if nothing has differed so far.
                bStatus = !newMergeStep.MergeColumnList.Compare(MergeColumnList);
            }
            if (bStatus == true)
            {
                bStatus = !newMergeStep.GlobalVarColumnList.Compare(GlobalVarColumnList);
            }
         
            return bStatus;
        }
        #endregion


        /// <summary>
        /// Copies data step to another in case recurring step is added in between the step it copies all the data
        /// it is used in step insert mechanism to enable editing
        /// </summary>
        /// <param name="step">Step that gets copied</param>
        /// <param name="OnlyDataAttributes">If true then it only copies datastep attributes</param>
        /// <returns>No return</returns>
        public override void Copy(DataStep step, bool OnlyDataAttributes)
        {
            // The three lists are assigned by reference, so after Copy both steps share the same
            // list objects and adding or removing pairs through either step shows in both.
            base.Copy(step, OnlyDataAttributes);

            MergeStep mergestep = step as MergeStep;

            MergeColumnList = mergestep.MergeColumnList;
            SecondaryDatasetFact = mergestep.SecondaryDatasetFact;
            JoinKeyColumnList = mergestep.JoinKeyColumnList;
            GlobalVarColumnList = mergestep.GlobalVarColumnList;
            PrimaryDatasetFact = mergestep.PrimaryDatasetFact;
            SelectedJoinOperation = mergestep.SelectedJoinOperation;
            SelectedSetOperation = mergestep.SelectedSetOperation;
            SecondaryDatasetName = mergestep.SecondaryDatasetName;

        }

        #region ICloneable Members

        /// <summary>
        /// The clone gets its own three list instances, filled by the CloneMergeFactColumnsList and
        /// CloneMergeGlobalVarFCList extensions, so adding or removing pairs on the clone does not
        /// touch this step's lists.
        /// </summary>
        object ICloneable.Clone()
        {
            MergeStep clone = new MergeStep();
            // MemberwiseClone copies every field, including those of DataStep. The clone's list
            // properties refer to the same list objects as this step until they are replaced with
            // new lists below.
            clone = (MergeStep)MemberwiseClone();
            clone.MergeColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
            clone.JoinKeyColumnList = new List<KeyValuePair<FactColumn, FactColumn>>();
            clone.GlobalVarColumnList = new List<KeyValuePair<GlobalVariable, FactColumn>>();
           
            clone.MergeColumnList.CloneMergeFactColumnsList(MergeColumnList);
            clone.JoinKeyColumnList.CloneMergeFactColumnsList(JoinKeyColumnList);
            clone.GlobalVarColumnList.CloneMergeGlobalVarFCList(GlobalVarColumnList);

            return clone;
        }
        #endregion

        /// <summary>
        /// Reacts to a global variable being renamed (newGV given) or deleted (newGV null) by
        /// updating merge columns that refer to it, then hands the collected columns to the
        /// collection-level update.
        /// </summary>
        public override void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV)
        {
            MirandaList<FactColumn> FCCollection = new MirandaList<FactColumn>();
            if (Type == DataSetFactStepType.MergeUnion)
            {
                for (int i = 0; i < MergeColumnList.Count; i++)
                {
                    // In a union step a secondary merge column whose InternalName is
                    // GlobalVariable stands for a global variable, matched to oldGV by its Name.
                    if(MergeColumnList[i].Value.InternalName == "GlobalVariable")
                    {
                        if (MergeColumnList[i].Value.Name == oldGV.m_varName)
                        {
                            if (newGV != null)
                            {
                                MergeColumnList[i].Value.Name = newGV.m_varName;
                                MergeColumnList[i].Value.FriendlyName = newGV.m_varName;
                                
                            }
                            else
                            {
                                // On deletion the column is reset to the unselected marker and its
                                // names cleared, so ContainsGlobalVariableReference no longer
                                // finds it.
                                MergeColumnList[i].Value.InternalName = "UnselectedMergeColumn";
                                MergeColumnList[i].Value.Name = null ;
                                MergeColumnList[i].Value.FriendlyName = null;
                                MergeColumnList[i].Value.SampleData = "";
                            }
                        }
                    }
                    // Every primary column is collected, whether or not its partner matched the
                    // variable.
                    FCCollection.Add(MergeColumnList[i].Key);
                }
            }
            else
            {
                foreach (var pair in MergeColumnList)
                {
                    FCCollection.Add(pair.Key);
                    // For join steps, secondary columns that are global variable references or
                    // unselected placeholders are left out; real secondary columns are collected
                    // along with the primary ones.
                    if (pair.Value.InternalName != "GlobalVariable" && pair.Value.InternalName != "UnselectedMergeColumn")
                    {
                        FCCollection.Add(pair.Value);
                    }
                }
                 
            }

            FCCollection.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
            // Columns left invalid after the update get their expression reset to a bracketed
            // reference to their own friendly name; a FriendlyName of Sales gives Expression
            // [Sales], which is also copied to SourceExpression.
            foreach(FactColumn fc in FCCollection)
            {
                if(fc.IsValid == false)
                {
                    fc.Expression = "[" + fc.FriendlyName + "]";
                    fc.Properties.SourceExpression = fc.Expression;
                }
            }

        }

        /// <summary>
        /// Only union steps are searched, so a join step always reports false; a match needs the
        /// GlobalVariable marker and a Name equal to the variable name of gV.
        /// </summary>
        public override bool ContainsGlobalVariableReference(GlobalVariable gV)
        {
            bool status = false;
            if (Type == DataSetFactStepType.MergeUnion)
            {
                var result = from keyPair in MergeColumnList.Cast<KeyValuePair<FactColumn, FactColumn>>()
                                       where keyPair.Value.InternalName == "GlobalVariable" && keyPair.Value.Name == gV.m_varName
                                       select keyPair;
                status = result.Count() > 0;
            }
           
            return status;
        }

        /// <summary>
        /// Brings the merge pairs in line with the previous step's output after it changed: pairs
        /// whose primary column was deleted are dropped, pairs whose primary column was modified
        /// get the new column, and renamed columns update the remaining keys.
        /// </summary>
        public override void ProcessOnParentModify()
        {
            DataStep prevStep = ParentDataSet.Steps[nStep - 2];//step of index n-2 is the previous step
            MirandaList<FactColumn> prevViewColumns = prevStep.GetNewColumnList();
            MirandaList<FactColumn> listViewColumns = new MirandaList<FactColumn>();
            // Only primary columns that have a friendly name count as this step's view of the
            // previous step's output.
            foreach (KeyValuePair<FactColumn, FactColumn> mergePairs in MergeColumnList)
            {
                if (mergePairs.Key.FriendlyName != null)
                {
                    listViewColumns.Add(mergePairs.Key);
                }
            }
            //processDeleted columns
            MirandaList<FactColumn> fcListDeleted = listViewColumns.CompareGetDeletedForViewUpdate(prevViewColumns);
            for (int iCounter = 0; iCounter < fcListDeleted.Count; iCounter++)
            {
                // Deleted columns are matched by FriendlyName and removed from both join keys and
                // merge columns, taking their secondary partners with them.
                JoinKeyColumnList.RemoveAll(x => x.Key.FriendlyName == fcListDeleted[iCounter].FriendlyName);
                MergeColumnList.RemoveAll(x => x.Key.FriendlyName == fcListDeleted[iCounter].FriendlyName);
            }
            MirandaList<FactColumn> thisStepColumns = GetNewColumnList();

            MirandaList<FactColumn> fcListModifiedNew = thisStepColumns.CompareGetModifiedForViewUpdate(prevViewColumns);
            foreach (FactColumn fcModifiedNew in fcListModifiedNew)
            {
                // Modified columns are matched by GUID; the pair is removed and re-added with the
                // new primary column and the old secondary one, which moves it to the end of its
                // list.
                FactColumn prevCol = thisStepColumns.FindByGUID(fcModifiedNew);
                var joinColumns = from p in JoinKeyColumnList where p.Key.GUID == prevCol.GUID select p;
                if (joinColumns.Count() > 0)
                {
                    FactColumn value = joinColumns.First().Value;
                    JoinKeyColumnList.Remove(joinColumns.First());
                    JoinKeyColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(fcModifiedNew, value));
                }
                var mergeColumns = from p in MergeColumnList where p.Key.GUID == prevCol.GUID select p; 
                if (mergeColumns.Count() > 0)
                {
                    FactColumn value = mergeColumns.First().Value;
                    MergeColumnList.Remove(mergeColumns.First());
                    MergeColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(fcModifiedNew, value));
                }
            }

            // fcListNew and prevViewModified are read at the same index in the loops below, so the
            // rename relies on both comparisons returning corresponding columns in the same order.
            MirandaList<FactColumn> fcListNew = GetNewColumnList().CompareGetModifiedForViewUpdate(prevViewColumns);
            MirandaList<FactColumn> prevViewModified = prevViewColumns.CompareGetModifiedForViewUpdate(GetNewColumnList());
            foreach (var pair in JoinKeyColumnList)
            {
                FactColumn fcPS = pair.Key;
                for (int iCounter = 0; iCounter < prevViewModified.Count; iCounter++)
                {
                    if (fcPS.FriendlyName == prevViewModified[iCounter].FriendlyName)
                    {
                        // KeyValuePair is a struct, but Key is a FactColumn reference, so setting
                        // its properties inside foreach changes the column object held in the
                        // list.
                        pair.Key.FriendlyName = fcListNew[iCounter].FriendlyName;
                        pair.Key.InternalName = fcListNew[iCounter].InternalName;
                    }
                }
            }

            // Applies the same rename pass to the merge column pairs.
            foreach (var pair in MergeColumnList)
            {
                FactColumn fcPS = pair.Key;
                for (int iCounter = 0; iCounter < prevViewModified.Count; iCounter++)
                {
                    if (fcPS.FriendlyName == prevViewModified[iCounter].FriendlyName)
                    {
                        pair.Key.FriendlyName = fcListNew[iCounter].FriendlyName;
                        pair.Key.InternalName = fcListNew[iCounter].InternalName;
                    }
                }
            }

            //On successful update of the current step, enable the IsModified flag to enable the propagation.
            this.IsModified = true;
            
            //Notify the parent dataset 
            ParentDataSet?.OnDataStepModified(this);

        }
    }

    /// <summary>
    /// Join variant: the constructor fixes Type to MergeJoin, and Compare only delegates to
    /// MergeStep.
    /// </summary>
    public class MergeJoinStep : MergeStep
    {
        public MergeJoinStep()
        {
            // With Type set here, a new instance writes a MergeJoinStep element and serialises
            // join keys without further setup.
            Type = DataSetFactStepType.MergeJoin;
        }
        /// <summary>
        /// Step comparison
        /// </summary>
        /// <param name="step">compare with this step</param>
        /// <returns>true if no attribute change else flase</returns>
        public override bool Compare(DataStep step, bool OnlyMD)
        {
            return base.Compare(step, OnlyMD);
        }
    }

    /// <summary>
    /// Union variant: the constructor fixes Type to MergeUnion, and Compare only delegates to
    /// MergeStep.
    /// </summary>
    public class MergeUnionStep : MergeStep
    {
        public MergeUnionStep() 
        {
            // With Type set here, a new instance writes a MergeUnionStep element and stores
            // SelectedSetOperation rather than a join operation.
            Type = DataSetFactStepType.MergeUnion;
        }
        /// <summary>
        /// Step comparison
        /// </summary>
        /// <param name="step">compare with this step</param>
        /// <returns>true if no attribute change else flase</returns>
        public override bool Compare(DataStep step, bool OnlyMD)
        {
            return base.Compare(step, OnlyMD);
        }

    }
}
