/*
 * Publishes a workflow step's output tables as a cloud dataset through an IToadRallerexWrapper,
 * using settings kept in MultiDatasetPublishingOptions. ReportRallerex serializes those options as
 * its Setting string and builds the publish connection lazily from their connect XML. The usual
 * order is ShowSettingsDialog, which runs the wizard, and then GenerateReport, which publishes on
 * a background task via TryPublishToRALLEREX and passes the wrapper a callback that builds each
 * PublishingAction. OpenReport, Remove and GetListOfColumns first ask the wrapper whether the
 * published object exists. The _cancel flag, IsRunning, the cached connection and _reportTrl are
 * shared between the UI calls and the background publish.
 */
using DevExpress.PivotGrid;
using DevExpress.XtraPivotGrid;
using Quest.FastData;
using Quest.FastETL;
using Quest.Toad;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Publishing;
using Quest.Toad.Util;
using Quest.Toad.View;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quest.Toad.Trl;
using Quest.WorkflowEngine.Modules;
using TrlExtensions = Quest.Toad.Trl.TrlExtensions;

namespace Quest.WorkflowEngine.Reports
{
    /// <summary>
    /// Round-trips through SerializeSettings/DeserializeSettings in ReportRallerex.Setting. Each
    /// collection property keeps a private list and exposes an array: the getters return new
    /// arrays, so changing a returned array does not change the options. The setters copy the
    /// incoming array with ToList, which throws ArgumentNullException when given null.
    /// </summary>
    [Serializable]
    public class MultiDatasetPublishingOptions
    {
        /// <summary>
        /// Cast to Toad.Publishing.ObjectType wherever an action is built, and ClonePublishOptions
        /// resets it to 2.
        /// </summary>
        [DefaultValue(2)]
        public int ObjectType { get; set; } = 2;
        [DefaultValue(false)]
        public bool PublicCanManage { get; set; }
        [DefaultValue(default(Visibility))]
        public Visibility ObjectVisibility { get; set; }
        /// <summary>
        /// Base32 text of a serialized FastTable; when it is non-empty, the settings overload of
        /// CreateNewPublishingAction decodes it into the action's IndexingTable.
        /// </summary>
        public string IndexingTable { get; set; }
        private List<VisibilityObject> usersCanManage = new List<VisibilityObject>();
        public VisibilityObject[] UsersCanManage
        {
            get { return usersCanManage.ToArray(); }
            set { usersCanManage = value.ToList(); }
        }

        [DefaultValue("")]
        public string ObjectName { get; set; }
        [DefaultValue("")]
        public string Description { get; set; }
        private List<string> tags = new List<string>();

        public string[] Tags
        {
            get { return tags.ToArray(); }

            set { tags = value.ToList(); }
        }

        /// <summary>
        /// Backs the object-typed FolderIdentifier so that the serializer sees either a boxed int
        /// or null.
        /// </summary>
        private int? folderIdentifier;

        public object FolderIdentifier
        {
            get
            {
                if (folderIdentifier.HasValue)
                {
                    return folderIdentifier.Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    folderIdentifier = null;
                }
                else
                {
                    // Direct unboxing cast: any non-null value that is not a boxed int, for
                    // example a boxed long 5, throws InvalidCastException.
                    folderIdentifier = (int)value;
                }
            }
        }

        [DefaultValue(false)]
        public bool OverwriteObject { get; set; }

        [DefaultValue("")]
        public string ConnectOptionsXml { get; set; }

        [DefaultValue("")]
        public string DestinationSchema { get; set; }
        private List<PublishingDatasource> publishingDatasources = new List<PublishingDatasource>();

        public PublishingDatasource[] PublishingDatasources
        {
            get { return publishingDatasources.ToArray(); }
            set { publishingDatasources = value.ToList(); }
        }

        #region MultiDateset members
        /// <summary>
        /// Container list used to multiple publishing with changed publish actions
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingList<DimContainer> ContainersList { get; set; }

        /// <summary>
        /// Container values list used to load and save settings
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DimContainer[] ContainersListValues
        {
            get
            {
                // Never returns null: with no ContainersList the serializer gets an empty array.
                var containersListOavlues = new DimContainer[0];
                if (ContainersList == null)
                {
                    return containersListOavlues;
                }
                containersListOavlues = ContainersList.ToArray();
                return containersListOavlues;
            }
            set
            {
                // A null value leaves the current ContainersList as it is. An empty array produces
                // an empty list, which makes IncludedOutputsCount return 0 rather than 1.
                if (value != null)
                {
                    ContainersList = new BindingList<DimContainer>();
                    value.ToList().ForEach(x =>
                    {
                        ContainersList.Add(x);
                    });
                }
            }
        }

        /// <summary>
        /// create publish engine for multiple outputs\containers
        /// </summary>
        public Toad.CloudDB.Publishing.PublishingEngine CreatePublishingEngine(BindingList<DimContainer> collection, List<FastTable> tables, Toad.Db.IConnection con)
        {
            // Any null argument makes the method return null instead of an engine.
            if (collection == null || tables == null || con == null)
            {
                return null;
            }

            var originConnection = con;
            var publishingConnectOptions = originConnection.ConnectOptions;

            //create root publish action
            collection.ToList().ForEach(x =>
            {
                // Every container, included or not, gets a new action that replaces its old one.
                // The old action must already be set, because its IndexingTable is read here.
                // TableToUse is tables[x.Position], so each Position must index into tables; for
                // example, Position 2 needs at least three tables. The owner and credentials come
                // from the connection's ConnectOptions.
                x.PublishAction = new Toad.Publishing.PublishingAction
                {
                    OriginalConnection = null,
                    DerivedSql = string.Empty,
                    ObjectName = x.Name,
                    Description = x.Description,
                    TableToUse = tables[x.Position],
                    SchedulingType = SchedulingType.OutputReport,
                    IndexingTable = x.PublishAction.IndexingTable,
                    FileOwner = publishingConnectOptions.UserName,
                    UserName = publishingConnectOptions.UserName,
                    Password = publishingConnectOptions.Password,
                    MaxExecutionTime = 1,
                    OverwriteObject = OverwriteObject,
                    ObjectType = (Toad.Publishing.ObjectType)ObjectType,
                    ObjectVisibility = ObjectVisibility,
                    PublicCanManage = PublicCanManage,
                    FolderIdentifier = (int?)FolderIdentifier,
                    UsersCanManage = new List<VisibilityObject>(UsersCanManage),
                    DestinationSchema = DestinationSchema,
                    Tags = Tags.ToArray()
                };
            });


            // Only containers marked Include are published. The schema argument reads
            // OriginalConnection, which the loop above has just set to null on every container.
            // First() throws InvalidOperationException on an empty collection.
            var engine = new Toad.CloudDB.Publishing.PublishingEngine(
                collection.Where(y => y.Include).Select(x => x.PublishAction).ToList(),
                null,
                collection.First().PublishAction.OriginalConnection == null
                    ? string.Empty
                    : collection.First().PublishAction.OriginalConnection.LastSchema, originConnection, true);

            return engine;
        }
        #endregion
    }

    public class ReportRallerex : BaseReportTrl
    {
        /// <summary>
        /// Cancel forwards to this engine whenever it is set.
        /// </summary>
        private Toad.CloudDB.Publishing.PublishingEngine engine;
        public override string Setting
        {
            get { return this.SerializeSettings(PublishOptions); }
            set { PublishOptions = this.DeserializeSettings<MultiDatasetPublishingOptions>(value); }
        }

        private Toad.Db.IConnection _publishConnection;
        /// <summary>
        /// Created once from PublishOptions.ConnectOptionsXml and then cached. Each read also
        /// reconnects a cached connection that has dropped, so simply reading the property can open
        /// a connection. Returns null while there are no options or the XML is empty.
        /// </summary>
        public Toad.Db.IConnection PublishConnection
        {
            get
            {
                if (_publishConnection == null && PublishOptions != null
                    && !string.IsNullOrEmpty(PublishOptions.ConnectOptionsXml))
                {
                    _publishConnection = _toadRallerexWrapper.GetPublishConnection(PublishOptions.ConnectOptionsXml);
                }

                if (_publishConnection != null)
                {
                    if (!_publishConnection.Connected)
                    {
                        _publishConnection.Connect(); 
                    }
                }

                return _publishConnection;
            }
        }

        /// <summary>
        /// Set by TryPublishToRALLEREX after a successful publish; ReportExist and ReportTrl read
        /// it.
        /// </summary>
        protected ITrl _reportTrl;

        public override bool ReportExist
        {
            get { return _reportTrl != null; }
        }

        public override object ReportTrl
        {
            get { return _reportTrl; }
        }

        /// <summary>
        /// Returns 0 without options, and 1 for single-output options whose ContainersList is null.
        /// Otherwise it counts the included containers; for example, three containers with two
        /// included gives 2.
        /// </summary>
        public override int IncludedOutputsCount
        {
            get
            {
                if (PublishOptions != null)
                {
                    if (PublishOptions.ContainersList != null)
                    {
                        return PublishOptions.ContainersList.Count(dimCont => dimCont.Include);
                    }
                    else
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }
        /// <summary>
        /// Null until ShowSettingsDialog, Setting or one of the CloneSettings methods assigns it.
        /// </summary>
        protected MultiDatasetPublishingOptions PublishOptions { get; set; }
        private readonly IToadRallerexWrapper _toadRallerexWrapper;


        public ReportRallerex(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid, IToadRallerexWrapper toadRallerexWrapper)
            : base(bgProcessFactory, step, reportType, guid)
        {
            _toadRallerexWrapper = toadRallerexWrapper;
        }




        /// <summary>
        /// Returns an empty list when there are no options and null when the published object does
        /// not exist. Otherwise it builds a "DATASET" trl for the object and returns its column
        /// names. Building the existence-check action throws ArgumentException when the step has no
        /// prepared outputs.
        /// </summary>
        protected override List<string> GetListOfColumns()
        {
            if (PublishOptions == null)
            {
                return new List<string>();
            }
            ITrl tr;
            bool indexExists = false;
            var exists = _toadRallerexWrapper.ObjectExists(true, PublishConnection,
                            this.CreateNewPublishingAction(PublishOptions, PublishConnection),
                            PublishOptions.ObjectName,
                            PublishOptions.DestinationSchema, out indexExists);
            if (exists)
            {
                // The scheme is reached through the concrete Toad.Db.Connection, so
                // PublishConnection must be of that type.
                tr = ((Toad.Db.Connection)PublishConnection).Scheme.ImplementTrl("DATASET", PublishOptions.DestinationSchema, PublishOptions.ObjectName, "", "", PublishConnection);
            }
            else
            {
                return null;
            }

            return tr.GetColumnTrls().Select(c => c.Name).ToList();
        }

        protected override FastTable GetReportTable()
        {
            // A report cloned for one container has MultipleOutputIndex set and publishes that
            // entry of AvailableOutputs; otherwise the step's selected output is published.
            if (!MultipleOutputIndex.HasValue)
            {
                return StepWorkflow.SelectedOutput;
            }
            else
            {
                return StepWorkflow.AvailableOutputs[MultipleOutputIndex.Value];
            }
        }

        public override bool ShowSettingsDialog()
        {
            if (PublishOptions == null)
            {
                // The first run starts from default options whose object name is the report name.
                this.PublishOptions = CreateDefaultPublishOptions();
            }
            return PopUpPublishingWizard();
        }

        /// <summary>
        /// IsRunning blocks overlapping runs; it is reset in TryPublishToRALLEREX's finally block, not
        /// here.
        /// </summary>
        public override void GenerateReport()
        {
            if (IsRunning)
            {
                return;
            }
            IsRunning = true;
            // The publish runs on a pool thread, so this method returns at once; completion is
            // signalled later by ReportDoneEvent in TryPublishToRALLEREX.
            this._cancel = false;
            Task.Run(() => { TryPublishToRALLEREX(); });
        }

        /// <summary>
        /// Only ObjectName is set; every other field keeps its default, including ObjectType 2.
        /// </summary>
        private MultiDatasetPublishingOptions CreateDefaultPublishOptions()
        {
            return new MultiDatasetPublishingOptions()
            {
                ObjectName = this.ReportName
            }; ;
        }

        private bool PopUpPublishingWizard()
        {
            try
            {
                if (PublishOptions == null)
                {
                    throw new ArgumentNullException("PublishOptions");
                }

                if (!StepWorkflow.IsOutputPrepared || StepWorkflow.AvailableOutputs.Count == 0)
                {
                    return false;
                }

                bool isPivot = StepWorkflow.ModuleWorkflow is WorkflowPivotTable;

                // Only a report not tied to one container passes the full output list; a container
                // clone passes null.
                var dataset = (!MultipleOutputIndex.HasValue && StepWorkflow.AvailableOutputs.Count > 0)
                    ? StepWorkflow.AvailableOutputs.ToList() : null;

                // A false result leaves ReportName and the cached connection untouched.
                if (!_toadRallerexWrapper.PublishDataset(dataset, PublishOptions, true, isPivot, false))
                {
                    return false;
                }

                // For example, three outputs with one included keep the object name, while three
                // outputs with two included give "MultipleContainers".
                if (dataset == null || dataset.Count < 2 || IncludedOutputsCount < 2)
                {
                    ReportName = PublishOptions.ObjectName;
                }
                else
                {
                    ReportName = "MultipleContainers";
                }

                // Dropping the cache makes the next PublishConnection read rebuild the connection
                // from the new connect XML. Reading PublishConnection here can itself open a
                // connection.
                if (PublishConnection != null && PublishOptions != null && PublishConnection.ConnectOptions.Xml != PublishOptions.ConnectOptionsXml)
                {
                    _publishConnection = null;
                }
            }
            catch (Exception err)
            {
                // Any failure, including missing options, is reported as a notification, and the
                // method returns false.
                SendNotification(new WorkflowException("Unable to set publishing options.", "Publishing options", err), null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Base layer of every action: External destination, RunOnce scheduling, this report's
        /// table and the option tags. It throws when the step has no prepared outputs.
        /// </summary>
        private Toad.Publishing.PublishingAction CreateNewPublishingAction(Toad.Db.IConnection conn = null)
        {
            //no PublishOptions means no cloud publishing
            if (PublishOptions == null)
            {
                return null;
            }
            if (!StepWorkflow.IsOutputPrepared || StepWorkflow.AvailableOutputs.Count == 0)
            {
                throw new ArgumentException("Missing dataset");
            }
            var publishAction = new Toad.Publishing.PublishingAction(Destination.External);
            publishAction.TableToUse = GetReportTable();
            // Cleared here; the settings overload fills it from the options when they carry one.
            publishAction.IndexingTable = null;
            publishAction.Tags = PublishOptions.Tags;
            publishAction.BindVariables = null;
            publishAction.SchedulingType = SchedulingType.RunOnce;
            publishAction.DerivedSql = string.Empty;
            return publishAction;
        }

        /// <summary>
        /// Has the signature of CreateNewPublishingActionCallback and is the callback handed to the
        /// wrapper. It relies on the parameterless overload, which returns null while this report's
        /// PublishOptions is null, so PublishOptions must be set even when settings is passed.
        /// </summary>
        private Toad.Publishing.PublishingAction CreateNewPublishingAction(MultiDatasetPublishingOptions settings, Toad.Db.IConnection conn)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            var publishAction = CreateNewPublishingAction(conn);
            publishAction.OverwriteObject = settings.OverwriteObject;
            publishAction.ObjectType = (Toad.Publishing.ObjectType)settings.ObjectType;
            publishAction.ObjectVisibility = settings.ObjectVisibility;
            publishAction.ObjectName = settings.ObjectName;
            publishAction.Description = settings.Description;
            publishAction.PublicCanManage = settings.PublicCanManage;
            // Unlike the FolderIdentifier setter, "as int?" turns a non-int value into null
            // instead of throwing.
            publishAction.FolderIdentifier = settings.FolderIdentifier as int?;
            publishAction.Description = settings.Description;
            // StepConnection must be non-null, because its LastSchema is read on the next line and
            // again for the datasource.
            publishAction.OriginalConnection = StepWorkflow.StepConnection;
            publishAction.DefaultSchema = StepWorkflow.StepConnection.LastSchema;
            publishAction.DestinationSchema = settings.DestinationSchema;

            //publishing optional properties
            if (!string.IsNullOrEmpty(settings.IndexingTable))
            {
                // Only a non-empty IndexingTable is decoded; otherwise the null set by the base
                // overload stays.
                using (var mstr = new System.IO.MemoryStream(Global.Base32Decode(settings.IndexingTable)))
                {
                    publishAction.IndexingTable = new FastTable(mstr);
                }
            }

            // One datasource per action: the step connection with a CloudDb key, the object name
            // as user name and an empty password.
            var datasource = new PublishingDatasource();
            datasource.Name = settings.ObjectName;
            datasource.Connection = StepWorkflow.StepConnection;
            datasource.KeyType = KeyType.CloudDb;
            datasource.HasPrivateKey = false;
            datasource.Username = settings.ObjectName;
            datasource.Password = string.Empty;
            datasource.Schema = StepWorkflow.StepConnection.LastSchema;
            datasource.SchemaSpecific = false;

            publishAction.Datasources.Add(datasource);

            // FileOwner stays unset when no connection is given.
            if (conn != null)
            {
                publishAction.FileOwner = conn.ConnectOptions.UserName;
            }

            if (settings.UsersCanManage != null)
            {
                publishAction.UsersCanManage = settings.UsersCanManage.ToList();
            }

            return publishAction;
        }

        void TryPublishToRALLEREX()
        {
            // Hands the wrapper this report's settings overload, so the wrapper can build actions
            // from whatever options it is given.
            var callback = new CreateNewPublishingActionCallback(this.CreateNewPublishingAction);
            try
            {
                // _cancel is passed by reference, so the wrapper works with the live flag that
                // Cancel sets. A false result skips building the trl, but the finally block still
                // runs.
                if(!_toadRallerexWrapper.Publish(callback, MultipleOutputIndex, StepWorkflow, PublishOptions, PublishConnection, ref this._cancel))
                {
                    return;
                }

                _reportTrl = _toadRallerexWrapper.ImplementTrl(PublishConnection, PublishOptions);

                // A cancel that arrives during ImplementTrl still leaves _reportTrl set, but it
                // skips the refresh and the log line.
                if (_cancel)
                {
                    return;
                }
                _toadRallerexWrapper.InvalidateAndRefetchRALLEREX(_reportTrl);

                WorkflowLogging.LogInfo(string.Format("Report '{0}' trl: {1}", ReportName, ReportTrl));
            }
            catch (Exception e)
            {
                // Any error, including one from a missing connection or options, becomes a
                // notification, and the report still completes through the finally block.
                SendNotification(new WorkflowException("An error occurred during publishing output to Toad Intelligence Central (RALLEREX)", "Publish Output error", e), null);
            }
            finally
            {
                // Runs on every path. IsRunning is cleared before ReportDoneEvent so that handlers
                // may start a new run. The event receives the cancel state before the flag is
                // reset for the next run.
                IsRunning = false;
                ShowDataView();
                ReportDoneEvent(this._cancel);
                this._cancel = false;
            }
        }

        public override void OpenReport()
        {
            try
            {
                //open cloud table in Database manager view
                var indexingTableExists = false;
                // The Add alert is raised before the existence check, whether or not the object
                // turns out to exist.
                _toadRallerexWrapper.DBObjectAlert(this, _reportTrl, ObjectActivity.Add);
                var publishAction = this.CreateNewPublishingAction(this.PublishOptions, PublishConnection);
                var exists = _toadRallerexWrapper.ObjectExists(true, PublishConnection, publishAction, PublishOptions.ObjectName, PublishOptions.DestinationSchema, out indexingTableExists);
                if (exists)
                {
                    // The tab opens only when the wrapper finds the object under the current name
                    // and schema.
                    ShowTabInDov(_reportTrl);
                }
            }
            catch (Exception e)
            {
                SendNotification(new WorkflowException("Unable to open published report", "Open published report", e), null);
            }
        }

        public override void RenameReport(string newName)
        {
            // Removes the published object and then republishes it under the current ReportName.
            // Remove clears IsRunning in its finally block, so GenerateReport is not blocked.
            // Remove's result is not checked.
            this.Remove();
            PublishOptions.ObjectName = ReportName;
            this.GenerateReport();
        }

        internal override bool Remove()
        {
            try
            {
                if (PublishConnection == null)
                {
                    return false;
                }
                // Marks the report busy during removal so that GenerateReport returns early until
                // the finally block clears the flag.
                IsRunning = true;
                bool indexingTableExists;
                var publishAction = this.CreateNewPublishingAction(PublishOptions, PublishConnection);
                var exists = _toadRallerexWrapper.ObjectExists(true, PublishConnection,
                            publishAction,
                            PublishOptions.ObjectName,
                            PublishOptions.DestinationSchema, out indexingTableExists);
                if (exists)
                {
                    _toadRallerexWrapper.FindOpenedToolWin();
                }
                // Runs whether or not the object was found; only the tool-window lookup depends on
                // the existence check.
                _toadRallerexWrapper.RemovePreviousObject(publishAction, PublishConnection);
                _toadRallerexWrapper.DBObjectAlert(this, _reportTrl, ObjectActivity.Delete);
                _toadRallerexWrapper.InvalidateAndRefetchRALLEREX(_reportTrl);
                return true;
            }
            catch (Exception e)
            {
                SendNotification(new WorkflowException("Error occured while removing report", "Remove report", e), null);
                return false;
            }
            finally
            {
                IsRunning = false;
            }
        }

        public override IReport CloneReport(IStepWorkflow step)
        {
            // A new ToadRallerexWrapper is created instead of sharing this report's wrapper.
            IReport report = new ReportRallerex(_bgProcessFactory, step, (ReportType), Guid.NewGuid(), new ToadRallerexWrapper());
            // Copies settings with the whole-report overload, so the clone keeps no container
            // index.
            report.CloneSettings(this);
            return report;
        }

        /// <summary>
        /// Whole-report clone: the type check uses both ReportType and the runtime class, because
        /// the cast below needs ReportRallerex.
        /// </summary>
        public override void CloneSettings(IReport otherReport)
        {
            if (otherReport == null)
            {
                throw new ArgumentNullException("reportItem");
            }

            if (otherReport.ReportType != ReportType || otherReport.GetType() != GetType())
            {
                throw new ArgumentException("Cannot clone settings from incompatible report type");
            }
            // ReportName must be set first, because ClonePublishOptions uses it as the new
            // ObjectName.
            ReportName = otherReport.ReportName;
            MultiDatasetPublishingOptions otherPublishOptions = ((ReportRallerex)otherReport).PublishOptions;
            ClonePublishOptions(otherPublishOptions);
            // ClonePublishOptions does not copy Description, so it is copied here.
            PublishOptions.Description = otherPublishOptions.Description;
        }

        public override void CloneSettings(IReport otherReport, int outputIndex)
        {
            if (otherReport == null)
            {
                throw new ArgumentNullException("reportItem");
            }

            if (!StepWorkflow.IsOutputPrepared || StepWorkflow.AvailableOutputs.Count == 0)
            {
                throw new ArgumentNullException("Parent step is missing outputs");
            }
            if (outputIndex < 0)
            {
                throw new ArgumentException("Invalid container row index");
            }

            if (outputIndex >= StepWorkflow.AvailableOutputs.Count)
            {
                throw new IndexOutOfRangeException("Included container index out of range");
            }

            // Only ReportType is compared here, so the cast below throws InvalidCastException when
            // the other report has a different runtime class.
            if (otherReport.ReportType != ReportType)
            {
                throw new ArgumentException("Cannot clone settings from incompatible report type");
            }

            var otherPublishAction = ((ReportRallerex)otherReport).PublishOptions;
            if (otherPublishAction.ContainersList == null || otherPublishAction.ContainersList.Count == 0)
            {
                throw new IndexOutOfRangeException("ContainersList is empty");
            }

            // With the index set, GetReportTable publishes AvailableOutputs[outputIndex] and the
            // wizard passes a null dataset.
            MultipleOutputIndex = outputIndex;
            // outputIndex was checked against this step's outputs but indexes the source's
            // ContainersList, so that list needs at least outputIndex + 1 entries.
            this.ReportName = otherPublishAction.ContainersList[outputIndex].Name;
            ClonePublishOptions(otherPublishAction);
            PublishOptions.Description = otherPublishAction.ContainersList[outputIndex].Description;
        }

        /// <summary>
        /// Builds fresh options rather than sharing the source's object. The array properties copy
        /// their contents, so the lists are not shared, but the elements in them are.
        /// ContainersList is not copied, so the result is a single-output configuration with
        /// IncludedOutputsCount 1. ObjectType, OverwriteObject and ObjectName are forced rather
        /// than copied.
        /// </summary>
        private void ClonePublishOptions(MultiDatasetPublishingOptions otherPublishOptions)
        {
            PublishOptions = CreateDefaultPublishOptions();
            PublishOptions.ConnectOptionsXml = otherPublishOptions.ConnectOptionsXml;
            PublishOptions.DestinationSchema = otherPublishOptions.DestinationSchema;
            PublishOptions.FolderIdentifier = otherPublishOptions.FolderIdentifier;
            PublishOptions.ObjectVisibility = otherPublishOptions.ObjectVisibility;
            PublishOptions.PublicCanManage = otherPublishOptions.PublicCanManage;
            PublishOptions.PublishingDatasources = otherPublishOptions.PublishingDatasources;
            PublishOptions.Tags = otherPublishOptions.Tags;
            PublishOptions.UsersCanManage = otherPublishOptions.UsersCanManage;
            PublishOptions.ObjectName = this.ReportName;
            PublishOptions.ObjectType = 2;
            PublishOptions.OverwriteObject = true;
            PublishOptions.IndexingTable = otherPublishOptions.IndexingTable;
        }

        public override bool IsOutputIncluded(int outputRow)
        {
            // Returns false without options, without containers, or when the row is past the end
            // of the list. Only the upper bound is checked before indexing.
            return (PublishOptions != null && PublishOptions.ContainersList != null && PublishOptions.ContainersList.Count > outputRow) &&
                   PublishOptions.ContainersList[outputRow].Include;
        }

        public override bool CanCancel
        {
            get
            {
                return true;
            }
        }

        public override void Cancel()
        {
            // Sets the flag that the wrapper and TryPublishToRALLEREX read; a publish that has
            // already finished is not undone.
            _cancel = true;
            if (this.engine != null)
            {
                engine.Cancel();
            }
        }

        /// <summary>
        /// Signature matched by the settings overload of CreateNewPublishingAction.
        /// </summary>
        public delegate Toad.Publishing.PublishingAction CreateNewPublishingActionCallback(MultiDatasetPublishingOptions settings, Toad.Db.IConnection conn);
    }
}
