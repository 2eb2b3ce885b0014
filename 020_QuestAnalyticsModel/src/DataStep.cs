/*
 * Models one step in a dataset's numbered processing pipeline: it holds the step's UI and
 * validation state flags and serialises them to XML. Each flag setter acts only on a real change,
 * raises its own event through InvokeDataStepEvent, then sets IsModified, which raises OnUpdate on
 * every assignment; IgnoreEvents, switched on by the constructor, silences all of them. Steps find
 * each other by nStep through ParentDataSet, both to judge whether earlier steps are usable and to
 * react when a neighbour changes. GetNewColumnList and GetFactColumnsBySteps switch on Type and
 * cast this to the matching subclass, so Type must agree with the concrete class.
 */
using System;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    public partial class DataStep:IStep, Utils.IComponentXML,ICloneable
    {
        public IDatasetTask task;
        /// <summary>
        /// Backs IgnoreEvents; while it is true InvokeDataStepEvent raises nothing, yet the fields
        /// still change and IsModified is still set.
        /// </summary>
        private bool mIgnoreEvents;

        private bool mIsCollapsed;
        private DataSetFactStepType mType;
        private bool mIsConfigured;
        private bool mIsRefreshed;
        private bool mIsActive;
        private bool mIsSelected;
        private bool mIsModified;
        private bool mIsValid;
        private bool mIsEnabled;


        /// <summary>
        /// Raised by the IsModified setter, so it also follows every change event raised by the
        /// other flag setters, and it fires even when IsModified is assigned its current value.
        /// </summary>
        public event DataStepEvent OnUpdate;
        public event DataStepEvent OnCollapsedChanged;
        public event DataStepEvent OnConfiguredChanged;
        public event DataStepEvent OnValidChanged;
        public event DataStepEvent OnEnabledChanged;
        public event DataStepEvent OnTypeChanged;
        public event DataStepEvent OnSelectionChanged;
        public event DataStepEvent OnActiveChanged;
        public event DataStepEvent OnRefreshChanged;

        public bool IgnoreEvents
        {
            get { return mIgnoreEvents; }
            set { mIgnoreEvents = value; }
        }

        /// <summary>
        /// Owning dataset, null after construction; AllPriorStepsValid and the Filter branches
        /// dereference it, while IsActive and IsSelected skip their StepList call when it is null.
        /// </summary>
        private DataSetFact _ParentDataSet;
        public DataSetFact ParentDataSet { get { return _ParentDataSet; } set { _ParentDataSet = value; } }

        /// <summary>
        /// Only the step numbered directly after the changed one reprocesses, e.g. a change to step
        /// 2 makes step 3 run ProcessOnParentModify.
        /// </summary>
        public void OnDataStepModified(DataStep step)
        {
            if (this.nStep == step.nStep + 1)
            {
                this.ProcessOnParentModify();
            }
        }
        /// <summary>
        /// Reprocesses only when this step's number equals the deleted step's number; every other
        /// step ignores the call.
        /// </summary>
        public void OnDataStepDeleted(DataStep step)
        {
            if (this.nStep == step.nStep)
            {
                this.ProcessOnParentModify();
            }
        }

        /// <summary>
        /// No-op here; subclasses that depend on the preceding step's output override it to rebuild
        /// their state.
        /// </summary>
        public virtual void ProcessOnParentModify()
        {}
        
        public string Name { get; set; }

        public string SecondaryDatasetName { get; set; }

        public bool IsCollapsed
        {
            get { return mIsCollapsed; }
            set
            {
                // An unchanged value returns at once, so no event fires and IsModified is left
                // alone; the Type, IsConfigured, IsRefreshed, IsValid and IsEnabled setters use
                // the same guard.
                if (mIsCollapsed != value)
                {
                    mIsCollapsed = value;
                    InvokeDataStepEvent(OnCollapsedChanged);
                    this.IsModified = true;
                }
                
            }
        }

        public DataSetFactStepType Type
        {
            get { return mType; }
            set
            {
                if (mType != value)
                {
                    mType = value;
                    InvokeDataStepEvent(OnTypeChanged);
                    this.IsModified = true;
                }
            }
        }

        public bool IsConfigured
        {
            get { return mIsConfigured; }
            set
            {
                if (mIsConfigured != value)
                {
                    mIsConfigured = value;
                    InvokeDataStepEvent(OnConfiguredChanged);
                    this.IsModified = true;
                }
            }
        }

        public bool IsRefreshed
        {
            get { return mIsRefreshed; }
            set
            {
                if (mIsRefreshed != value)
                {
                    mIsRefreshed = value;
                    InvokeDataStepEvent(OnRefreshChanged);
                    this.IsModified = true;
                }
            }
        }

        public bool IsActive
        {
            get { return mIsActive; }
            set
            {
                if (mIsActive != value)
                {
                    mIsActive = value;
                    // Activation first marks this step selected in the parent's StepList, with the
                    // third argument true, before OnActiveChanged fires; deactivation touches
                    // neither the list nor the selection, and IsModified is set only through
                    // IsSelected below.
                    if (this.ParentDataSet != null & value == true)
                    {
                        this.ParentDataSet.StepList.SetSelected(this, true, true);
                    }
                    InvokeDataStepEvent(OnActiveChanged);
                    // Keeps an active step selected; if it was already selected the assignment
                    // does nothing, so no second StepList call or IsModified update happens.
                    if (value == true)
                    {
                        this.IsSelected = true;
                    }
                }
            }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                if (mIsSelected != value)
                {
                    mIsSelected = value;
                    // Mirrors the new selection into the parent's StepList with the third argument
                    // false; skipped when there is no parent.
                    this.ParentDataSet?.StepList.SetSelected(this, value, false);
                    InvokeDataStepEvent(OnSelectionChanged);
                    this.IsModified = true;
                }
            }
        }
        public bool IsModified
        {
            get { return mIsModified; }
            set
            {
                // No change check: every assignment, including those from the other setters, Copy
                // and Load, raises OnUpdate.
                mIsModified = value;
                InvokeDataStepEvent(OnUpdate);
            }
        }

        public bool IsValid
        {
            get { return mIsValid; }
            set
            {
                if (mIsValid != value)
                {
                    mIsValid = value;
                    InvokeDataStepEvent(OnValidChanged);
                    this.IsModified = true;
                }
            }
        }

        public bool IsEnabled
        {
            get { return mIsEnabled; }
            set
            {
                if (mIsEnabled != value)
                {
                    mIsEnabled = value;
                    InvokeDataStepEvent(OnEnabledChanged);
                    this.IsModified = true;
                }
            }
        }
        /// <summary>
        /// 1-based position of the step in its dataset, default 1; it drives the prior-step check,
        /// neighbour notifications and the Steps[nStep - 2] lookups.
        /// </summary>
        public int nStep = 1;

        /// <summary>
        /// Fields are written directly, bypassing the setters, and events stay silenced until a
        /// caller sets IgnoreEvents false. A new step is active, enabled, valid, unselected,
        /// expanded, unconfigured and not refreshed; Type keeps the enum's default value.
        /// </summary>
        public DataStep()
        {
            IgnoreEvents = true;
            ParentDataSet = null;
            mIsActive = true;
            mIsEnabled = true;
            mIsValid = true;
            mIsSelected = false;
            mIsCollapsed = false;
            mIsConfigured = false;
            mIsRefreshed = false;
            SecondaryDatasetName = "";
            task = null;
        }

        /// <summary>
        /// Shallow copy: the clone shares ParentDataSet and task, and because field-like events are
        /// delegate fields it keeps the same event subscribers.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// True when every step with a smaller nStep is configured, valid and enabled; the first
        /// failing step ends the scan. With no earlier steps, as at nStep 1, it is true.
        /// ParentDataSet must be set or this throws a NullReferenceException.
        /// </summary>
        public bool AllPriorStepsValid
        {
            get
            {
                bool bAllPriorStepsValid = true;
                var priorSteps = ParentDataSet.Steps.Where(x => x.nStep < this.nStep);
                foreach (var s in priorSteps)
                {
                    if (s.IsConfigured == false || s.IsValid == false || s.IsEnabled == false)
                    {
                         bAllPriorStepsValid = false;
                         break;
                    }
                }
                return bAllPriorStepsValid;
            }
        }

        /// <summary>
        /// The base rule is AllPriorStepsValid alone; subclasses can override it to add their own
        /// checks.
        /// </summary>
        public virtual bool IsConfigurationValid
        {
            get {
                bool bIsValid=false;
                if (this.AllPriorStepsValid == true) {
                    bIsValid = true;
                }
                return bIsValid;
            }   
        }

        /// <summary>
        /// Builds a fresh list of cloned columns describing what this step outputs, so callers can
        /// edit them without touching the step's own columns. A Type with no case here yields an
        /// empty list.
        /// </summary>
        public MirandaList<FactColumn> GetNewColumnList()
        {
            MirandaList<FactColumn> FactColumnsMDB = new MirandaList<FactColumn>();
            switch (Type)
            {
                case DataSetFactStepType.DataSource:
                    DataSourceStep datasourceStep = this as DataSourceStep;
                    // Only configured source columns flagged IsSelected are cloned.
                    var selectedFactColumns = datasourceStep.FactColumnsSourceConfigured.Where(f => f.IsSelected == true);
                    foreach (FactColumn fd in selectedFactColumns)
                    {
                        
                        FactColumnsMDB.Add((FactColumn)fd.Clone());
                    }
                    break;
                // A union keeps only the primary-side column of each merge pair, relabelled with
                // the primary dataset fact name.
                case DataSetFactStepType.MergeUnion:
                    MergeStep mergeStepU = this as MergeStep;
                    foreach (var mergeColPair in mergeStepU.MergeColumnList)
                    {
                        FactColumn fcPrimary = (FactColumn)mergeColPair.Key.Clone();
                        fcPrimary.ParentFactName = mergeStepU.PrimaryDatasetFact;
                        FactColumnsMDB.Add(fcPrimary);
                    }
                    break;
                // Join output lists the primary columns first, then the secondary ones; a side
                // holding the "UnselectedMergeColumn" placeholder is left out.
                case DataSetFactStepType.MergeJoin:
                    MergeStep mergeStepJ = this as MergeStep;
                    foreach (var mergeColPair in mergeStepJ.MergeColumnList)
                    {
                        if (mergeColPair.Key.InternalName != "UnselectedMergeColumn")
                        {
                            FactColumn fcPrimary = (FactColumn)mergeColPair.Key.Clone();
                            fcPrimary.ParentFactName = mergeStepJ.PrimaryDatasetFact;
                            FactColumnsMDB.Add(fcPrimary);
                        }
                        
                    }
                    foreach (var fc in mergeStepJ.MergeColumnList)
                    {
                        if (fc.Value.InternalName != "UnselectedMergeColumn")
                        {
                            FactColumn fcSecondary = (FactColumn)fc.Value.Clone();
                            // Secondary columns are tagged with the primary fact name too, as they
                            // now sit in the merged output.
                            fcSecondary.ParentFactName = mergeStepJ.PrimaryDatasetFact;
                            try
                            {
                                // Single looks for exactly one column already in the output with
                                // the same internal name or, ignoring case, the same friendly
                                // name; no match or several matches throw and reach the catch,
                                // which adds the clone with its names unchanged.
                                FactColumn factColFromFC = (from factCols in FactColumnsMDB where (factCols.InternalName == fc.Value.InternalName || (factCols.FriendlyName.ToUpper() == fc.Value.FriendlyName.ToUpper())) select factCols).Single();
                                List<String> FriendlyNames = (from fcol in FactColumnsMDB select fcol.FriendlyName).ToList();
                                // On a clash the secondary dataset name becomes a prefix, e.g.
                                // "Amount" from dataset "Sales" becomes "Sales:Amount"; if that
                                // prefixed name is already taken the column is not added.
                                fcSecondary.FriendlyName = mergeStepJ.SecondaryDatasetName + @":" + fcSecondary.FriendlyName;
                                if (!FriendlyNames.Contains(fcSecondary.FriendlyName))
                                {
                                    // Name and ColumnName follow the new friendly name,
                                    // InternalName is passed through the catalog's
                                    // CatalogGetValidName, and any domain column mapping is
                                    // cleared.
                                    fcSecondary.Name = fcSecondary.FriendlyName;
                                    fcSecondary.Properties.ColumnName = fcSecondary.FriendlyName;
                                    fcSecondary.InternalName = ParentDataSet.ParentDataSheet.IMDDB.CatalogGetValidName(fcSecondary.FriendlyName);
                                    if (fcSecondary.MappedDomainColumn != null)
                                    {
                                        fcSecondary.MappedDomainColumn = null;
                                    }
                                    FactColumnsMDB.Add(fcSecondary);
                                }
                            }
                            catch
                            {
                                FactColumnsMDB.Add(fcSecondary);
                            }
                        }
                    }
                    break;
                case DataSetFactStepType.Transform:
                    TransformStep transformStep = this as TransformStep;
                    // Output is a CloneCopy of OutputCols; Transformedcols are not included here.
                    FactColumnsMDB.AddRange(transformStep.OutputCols.CloneCopy());
                    break;
                case DataSetFactStepType.Validate:
                    ValidateStep validateStep = this as ValidateStep;
                    foreach (FactColumn fc in validateStep.ValidateStepFactColumns)
                    {
                        FactColumnsMDB.Add((FactColumn)fc.Clone());
                    }
                    break;
                case DataSetFactStepType.Filter:
                    FilterStep filterStep = this as FilterStep;
                    // A filter passes its columns through: clones of its cached StepFactColumnList
                    // when non-empty, otherwise the output of Steps[nStep - 2], e.g. Steps[1] for
                    // a filter at nStep 3.
                    if (filterStep.StepFactColumnList != null && filterStep.StepFactColumnList.Count > 0)
                    {
                        foreach (FactColumn fc in filterStep.StepFactColumnList)
                        {
                            FactColumnsMDB.Add((FactColumn)fc.Clone());
                        }
                    }
                    else
                    {
                        FactColumnsMDB.AddRange(ParentDataSet.Steps[filterStep.nStep - 2].GetNewColumnList());
                    }
                    break;
            }
            return FactColumnsMDB;
        }

        /// <summary>
        /// Unlike GetNewColumnList this returns the step's own column objects, not clones, and for
        /// merges lists both columns of each pair plus every join key pair; the DataSource case
        /// returns the configured list itself. Primary columns get ParentFactName overwritten in
        /// place, so calling this alters the step's columns.
        /// </summary>
        public MirandaList<FactColumn> GetFactColumnsBySteps()
        {
            MirandaList<FactColumn> ListFactColumn = new MirandaList<FactColumn>();
            switch (Type)
            {
                case DataSetFactStepType.DataSource:
                    DataSourceStep datasourceStep = this as DataSourceStep;
                    return datasourceStep.FactColumnsSourceConfigured;
                case DataSetFactStepType.MergeUnion:
                    MergeStep mergeStepU = this as MergeStep;
                    foreach (var mergeColPair in mergeStepU.MergeColumnList)
                    {
                        FactColumn fcPrimary = mergeColPair.Key;
                        fcPrimary.ParentFactName = mergeStepU.PrimaryDatasetFact;
                        ListFactColumn.Add(fcPrimary);
                        ListFactColumn.Add(mergeColPair.Value);
                    }
                    foreach (var KeyColumnPair in mergeStepU.JoinKeyColumnList)
                    {
                        FactColumn fcPrimary = KeyColumnPair.Key;
                        fcPrimary.ParentFactName = mergeStepU.PrimaryDatasetFact;
                        ListFactColumn.Add(fcPrimary);
                        ListFactColumn.Add(KeyColumnPair.Value);
                    }
                    break;
                case DataSetFactStepType.MergeJoin:
                    MergeStep mergeStepJ = this as MergeStep;
                    foreach (var mergeColPair in mergeStepJ.MergeColumnList)
                    {
                        if (mergeColPair.Key.InternalName != "UnselectedMergeColumn")
                        {
                            FactColumn fcPrimary = mergeColPair.Key;
                            fcPrimary.ParentFactName = mergeStepJ.PrimaryDatasetFact;
                            ListFactColumn.Add(fcPrimary);
                            ListFactColumn.Add(mergeColPair.Value);
                        }
                    }
                    foreach (var KeyColumnPair in mergeStepJ.JoinKeyColumnList)
                    {
                        FactColumn fcPrimary = KeyColumnPair.Key;
                        fcPrimary.ParentFactName = mergeStepJ.PrimaryDatasetFact;
                        ListFactColumn.Add(fcPrimary);
                        ListFactColumn.Add(KeyColumnPair.Value);
                    }
                    break;
                case DataSetFactStepType.Transform:
                    TransformStep transformStep = this as TransformStep;
                    // Both the output columns and the transformed columns are listed.
                    ListFactColumn.AddRange(transformStep.OutputCols);
                    ListFactColumn.AddRange(transformStep.Transformedcols);
                    break;
                case DataSetFactStepType.Validate:
                    ValidateStep validateStep = this as ValidateStep;
                    foreach (FactColumn fc in validateStep.ValidateStepFactColumns)
                    {
                        ListFactColumn.Add(fc);
                    }
                    break;
                case DataSetFactStepType.Filter:
                    FilterStep filterStep = this as FilterStep;
                    if (filterStep.StepFactColumnList != null && filterStep.StepFactColumnList.Count > 0)
                    {
                        foreach (FactColumn fc in filterStep.StepFactColumnList)
                        {
                            ListFactColumn.Add(fc);
                        }
                    }
                    else
                    {
                        // This fallback goes through GetNewColumnList, so here alone the entries
                        // are clones.
                        ListFactColumn.AddRange(ParentDataSet.Steps[filterStep.nStep - 2].GetNewColumnList());
                    }
                    break;
            }
            return ListFactColumn;
        }
        /// <summary>
        /// Base steps hold no global variable references; subclasses override, and FilterStep
        /// treats a null newGV as a deletion.
        /// </summary>
        public virtual void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV = null)
        { }
        public virtual bool ContainsGlobalVariableReference(GlobalVariable oldGV)
        {
            return false;
        }
        /// <summary>
        /// Writes the shared attributes on an element named "DataSourceStep"; subclasses override
        /// to choose their own element and add content. Booleans are written as "True" or "False",
        /// which Load reads back with Boolean.Parse.
        /// </summary>
        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xDataSourceDataSetFactStep = xDoc.CreateElement("DataSourceStep");
            xDataSourceDataSetFactStep.SetAttribute("Name", this.Name);
            xDataSourceDataSetFactStep.SetAttribute("Type", this.Type.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsConfigured", this.IsConfigured.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsCollapsed", this.IsCollapsed.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsRefreshed", this.IsRefreshed.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsActive", this.IsActive.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsModified", this.IsModified.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsValid", this.IsValid.ToString());
            xDataSourceDataSetFactStep.SetAttribute("IsEnabled", this.IsEnabled.ToString());
            return xDataSourceDataSetFactStep;
        }

        /// <summary>
        /// Name and Type are always copied, the state flags only when OnlyDataAttributes is false.
        /// Copying goes through the setters, so events fire unless IgnoreEvents is set, and
        /// IsModified can end up true after being copied because the IsValid and IsEnabled setters
        /// set it again when they change a value.
        /// </summary>
        public virtual void Copy(DataStep sourceDS, bool OnlyDataAttributes)
        {
            this.Name = sourceDS.Name;
            this.Type = sourceDS.Type;
            if (OnlyDataAttributes == false)
            {
                this.IsConfigured = sourceDS.IsConfigured;
                this.IsCollapsed = sourceDS.IsCollapsed;
                this.IsRefreshed = sourceDS.IsRefreshed;
                this.IsActive = sourceDS.IsActive;
                this.IsModified = sourceDS.IsModified;
                this.IsValid = sourceDS.IsValid; ;
                this.IsEnabled = sourceDS.IsEnabled;
            }
        }


        /// <summary>
        /// Equal when Name, Type and IsConfigured match and, unless OnlyMD is true, every state
        /// flag matches too; each else-if chain stops at the first difference found.
        /// </summary>
        public virtual bool Compare(DataStep ds, bool OnlyMD)
        {
            bool bIsEqual = true;
            if (this.Name != ds.Name)
            {
                bIsEqual = false;
            }
            else if (this.Type != ds.Type)
            {
                bIsEqual = false;
            }
            else if (this.IsConfigured != ds.IsConfigured)
            {
                bIsEqual = false;
            }

            if (OnlyMD == false)
            {
                if (this.IsCollapsed != ds.IsCollapsed)
                {
                    bIsEqual = false;
                }
                else if (this.IsRefreshed != ds.IsRefreshed)
                {
                    bIsEqual = false;
                }
                else if (this.IsActive != ds.IsActive)
                {
                    bIsEqual = false;
                }
                else if (this.IsModified != ds.IsModified)
                {
                    bIsEqual = false;
                }
                else if (this.IsValid != ds.IsValid)
                {
                    bIsEqual = false;
                }
                else if (this.IsEnabled != ds.IsEnabled)
                {
                    bIsEqual = false;
                }
            }
            return bIsEqual;
        }

        /// <summary>
        /// Name, Type and IsConfigured must be present, since a missing attribute makes .Value
        /// throw; the other flags keep their current values when absent, and a null element changes
        /// nothing. Values go through the setters, so IsActive true also selects the step, and
        /// IsModified can be set true again by the later IsValid or IsEnabled assignments.
        /// </summary>
        public virtual void Load(XmlElement objXmlEleComponent)
        {
            if (objXmlEleComponent != null)
            {
                this.Name = objXmlEleComponent.Attributes["Name"].Value.Trim();
                // Enum.Parse throws when the text names no DataSetFactStepType member.
                this.Type = (DataSetFactStepType)Enum.Parse(typeof(DataSetFactStepType), objXmlEleComponent.Attributes["Type"].Value.Trim());
                this.IsConfigured = Boolean.Parse(objXmlEleComponent.Attributes["IsConfigured"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsCollapsed"] != null)
                    this.IsCollapsed = Boolean.Parse(objXmlEleComponent.Attributes["IsCollapsed"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsRefreshed"] != null)
                    this.IsRefreshed = Boolean.Parse(objXmlEleComponent.Attributes["IsRefreshed"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsActive"] != null)
                    this.IsActive = Boolean.Parse(objXmlEleComponent.Attributes["IsActive"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsModified"] != null)
                    this.IsModified = Boolean.Parse(objXmlEleComponent.Attributes["IsModified"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsValid"] != null)
                    this.IsValid = Boolean.Parse(objXmlEleComponent.Attributes["IsValid"].Value.Trim());
                if (objXmlEleComponent.Attributes["IsEnabled"] != null)
                    this.IsEnabled = objXmlEleComponent.getBoolAttributeValue("IsEnabled", true);
            }

        }

        /// <summary>
        /// Raises the event with this step as both sender and argument, only when it has
        /// subscribers and IgnoreEvents is false.
        /// </summary>
        private void InvokeDataStepEvent(DataStepEvent dsfe)
        {
            if (dsfe != null)
            {
                if (IgnoreEvents == false)
                {
                    DataStepEventArgs dfe = new DataStepEventArgs(this);
                    dsfe.Invoke(this, dfe);
                }
            }
        }
    }
}
