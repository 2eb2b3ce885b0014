/*
 * Provides the editor form that creates, copies or alters a function, plus the property object for
 * each of its parameters. Initialize loads a FunctionProperties from the current Trl and gives its
 * parameter list to the parameters control. In alter mode it also keeps a cloned snapshot of the
 * parameters as loaded. GetScript first checks that the name and body are filled in, and returns
 * only comment text if either is missing. Otherwise an SASqlBuilder writes the CREATE text for the
 * chosen dialect. For alter, that text is produced only when the formatted body, dialect, return
 * type, length, precision, scale or parameter list differ from what was loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Doe;
using Quest.Toad.Formatting;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Parser;
using Quest.Toad.SAP.Trl.SA.User;

namespace Quest.Toad.SAP.Doe.SA.Function
{
    /// <summary>
    /// GetScript and the change checks read _properties, which is created in Initialize, so
    /// Initialize has to run before any script is built.
    /// </summary>
    public sealed class FunctionEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Function being edited, loaded from Trl in Initialize and bound to the property grid; it
        /// holds both the current values and the Original* values that IsFunctionChanged compares
        /// against.
        /// </summary>
        FunctionProperties _properties;
        /// <summary>
        /// Deep copy of the parameters as they were loaded; it is filled only in alter mode and
        /// stays null otherwise. IsParameterListChanged compares the live list against it.
        /// </summary>
        private List<FunctionParameterProperties> _originalParameters;

        private System.ComponentModel.IContainer components = null;
        private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit teName;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox ownerCombo;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private Quest.Toad.Controls.ToadLabel queryLabel;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGrid1;
        private Quest.Toad.Editor.EditorControl functionEditControl;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraEditors.PanelControl bottomPanel;
        private Quest.Toad.Doe.Base.DoePageControl doeParameters;
        private FunctionParametersControl functionParametersControl;

        /// <summary>
        /// Designer setup runs first, then DatabaseType is set to the localized word "Function".
        /// </summary>
        public FunctionEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Function");
        }

        /// <summary>
        /// Only FunctionTrl instances are accepted; any other object kind returns false.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return (trl is Trl.SA.Function.FunctionTrl);
        }

        /// <summary>
        /// Adds one ScriptError per missing field, each naming the General page and the control
        /// involved. Only emptiness is checked, so a name or body made only of spaces passes.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (String.IsNullOrEmpty(teName.Text))
            {
                ScriptError err = new ScriptError(Global.GetString("Missing function name"), Global.GetString("You need to enter a function name"), doeGeneral, teName);
                script.Errors.Add(err);
            }

            if (String.IsNullOrEmpty(functionEditControl.Editor.Text))
            {
                ScriptError err = new ScriptError(Global.GetString("Missing function body"), Global.GetString("You need to enter a function body"), doeGeneral, functionEditControl);
                script.Errors.Add(err);
            }
        }

        /// <summary>
        /// Points the editors at the connection and schema, then fills defaults for a new function,
        /// or copies stored values for alter and create-like.
        /// </summary>
        protected override void Initialize()
        {
            functionEditControl.Connection = Trl.Connection;
            functionEditControl.SelectedDatabase = Trl.Parser.Schema;
            ownerCombo.Trl = new UserListTrl(Trl.Parser.Schema, Trl.Connection);

            _properties = new FunctionProperties(Trl);
            functionParametersControl.Trl = Trl;
            // The control receives the same list object that _properties holds; GetScript later
            // reads the control's Parameters to build the statement.
            functionParametersControl.Parameters = _properties.Parameters;

            // The cast requires the properties' data type list to be the ASE list; it is used
            // below to choose a default return type.
            SAP.Trl.ASE.Datatype.DataTypeListTrl dtl = (SAP.Trl.ASE.Datatype.DataTypeListTrl)_properties.DataTypeList;

            // For a new function, the owner defaults to the first row of the current-user query,
            // if there is one. The return type becomes the first list entry named exactly "int".
            // If no such entry exists, the return type keeps whatever FunctionProperties set.
            if (IsCreate)
            {
                CurrentUserTrl cu = new CurrentUserTrl(Trl.Connection);
                if (cu.GetTrlCount() > 0)
                {
                    UserOrGroupTrl user = (UserOrGroupTrl)cu.GetTrls()[0];
                    ownerCombo.SelectItemByName(user.Name);
                }

                foreach (SAP.Trl.ASE.Datatype.DataTypeTrl dataType in dtl.GetTrls())
                {
                    if (dataType.Name.Equals("int"))
                    {
                        _properties.ReturnType = dataType;
                        break;
                    }
                }
            }

            // Create-like copies the owner and body from the source function but leaves the name
            // editable; alter also locks the name and owner, since they identify the existing
            // object.
            if (IsAlter ||
                IsCreateLike)
            {
                if (IsAlter)
                {
                    teName.Text = Trl.Name;
                    teName.Enabled = false;
                    ownerCombo.Enabled = false;
                    // Each parameter is cloned so that later edits to the shared parameter objects
                    // leave the snapshot untouched, and the comparison at script time sees the
                    // values as loaded.
                    _originalParameters = new List<FunctionParameterProperties>();
                    foreach (var item in _properties.Parameters)
                    {
                        _originalParameters.Add((FunctionParameterProperties)item.Clone());
                    }
                }

                ownerCombo.SelectItemByName(_properties.Owner);

                functionEditControl.Editor.Text = _properties.Body;
            }

            // The grid is bound last so it shows the defaults chosen above.
            livePropertyGrid1.SelectedObject = _properties;
        }

        /// <summary>
        /// Builds the script text. When validation fails it returns early: Errors holds the
        /// ScriptErrors and the notification holds two comment lines and no SQL.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);
            NotificationInfo notification = new NotificationInfo(Toad.Notification.ObjectActivity.Created, Trl);

            if (script.Errors.Count > 0)
            {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);

                return script;
            }

            SASqlBuilder builder = new SASqlBuilder(Connection) { Batch = true };

            // Create and create-like share this path. TSQL dialect calls CreateFunctionT, any
            // other dialect calls CreateFunctionW, and the final argument is false here but true
            // in GetAlterScript.
            if (IsCreate || IsCreateLike)
            {
                if (_properties.Dialect == Procedure.DialectEnum.TSQL)
                {      
                   builder.CreateFunctionT(
                       teName.Text, 
                       ownerCombo.Text,
                        functionParametersControl.Parameters, 
                        functionEditControl.Editor.Text, 
                        _properties,
                        false);
                }
                else
                {                  
                    builder.CreateFunctionW(
                        teName.Text,
                        ownerCombo.Text,
                        functionParametersControl.Parameters,
                        functionEditControl.Editor.Text,                     
                        _properties,
                        false);
                }

                notification.Append(builder.ToString());
                script.NotificationInfo.Add(notification);
            }
            else
            {
                // The only remaining case is alter, which may produce no SQL at all.
                GetAlterScript(script);
            }

            return script;
        }

        /// <summary>
        /// Adds an Altered notification holding either the rebuilt function text or the "-- No
        /// changes detected" comment, so an unchanged function yields no statement.
        /// </summary>
        private void GetAlterScript(ScriptInfo si)
        {
            SASqlBuilder builder = new SASqlBuilder(Connection) { Batch = true };
            NotificationInfo notification = new NotificationInfo(Toad.Notification.ObjectActivity.Altered, Trl);

            if (IsFunctionChanged())
            {
                if (_properties.Dialect == Procedure.DialectEnum.TSQL)
                {
                    builder.CreateFunctionT(
                        teName.Text,
                        ownerCombo.Text,
                        functionParametersControl.Parameters,
                        functionEditControl.Editor.Text,
                         _properties,
                         true);
                }
                else
                {
                    builder.CreateFunctionW(
                        teName.Text,
                        ownerCombo.Text,
                        functionParametersControl.Parameters,
                        functionEditControl.Editor.Text,
                        _properties,
                        true);
                }

                notification.Append(builder.ToString());
            }
            else
            {
                notification.Append(Global.GetString("-- No changes detected"));
            }

            si.NotificationInfo.Add(notification);
        }

        /// <summary>
        /// Both bodies go through the same parser and SqlFormatter before being compared, so two
        /// texts that format to the same output count as unchanged. The parser comes from the
        /// connection when there is one, otherwise from ParserShell.
        /// </summary>
        private bool IsFunctionChanged()
        {
            var parser = Trl.Connection != null 
                ? ((Db.Connection)Trl.Connection).Parser
                : ParserShell.CreateParser;

            var decoratedText = SqlFormatter.FormatText(parser, functionEditControl.Editor.Text);

            var comparableText = SqlFormatter.FormatText(parser, _properties.Body);

            bool isBodyChanged = decoratedText != comparableText;

            bool isDialectChanged = _properties.Dialect != _properties.OriginalDialect;
            // The return type is compared by reference, so a different Trl instance is treated as
            // a change even if it describes the same type.
            bool isReturnTypeChanged = !ReferenceEquals(_properties.ReturnType, _properties.OriginalReturnType);
            bool isLengthChanged = _properties.Length != _properties.OriginalLength;
            bool isPrecisionChanged = _properties.Precision != _properties.OriginalPrecision;
            bool isScaleChanged = _properties.Scale != _properties.OriginalScale;

            // Parameter differences alone are enough to report a change.
            if (IsParameterListChanged())
            {
                return true;
            }

            return isBodyChanged || isDialectChanged || isReturnTypeChanged || isLengthChanged || isPrecisionChanged || isScaleChanged;
        }

        /// <summary>
        /// Checks the count first, then matches parameters by name in both directions. For example,
        /// original (a int, b int) against current (a int, c int): the counts are equal, but b has
        /// no match, so the result is true. Matched pairs use Equals. When names repeat,
        /// FirstOrDefault takes the first one.
        /// </summary>
        private bool IsParameterListChanged()
        {
            if (_originalParameters.Count != _properties.Parameters.Count)
            {
                return true;
            }

            foreach (FunctionParameterProperties param in _originalParameters)
            {
                var oldParam = _properties.Parameters.Where(x => x.ParameterName == param.ParameterName).FirstOrDefault();
                if (oldParam != null)
                {
                    if (!param.Equals(oldParam))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            // This reverse pass catches current parameters that have no original with the same
            // name.
            foreach (FunctionParameterProperties param in _properties.Parameters)
            {
                var oldParam = _originalParameters.Where(x => x.ParameterName == param.ParameterName).FirstOrDefault();
                if (oldParam != null)
                {
                    if (!param.Equals(oldParam))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Disposes the designer's component container, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two pages. General holds the name, owner, body editor and property grid, with a
        /// collapsible splitter that hides the grid. Parameters holds the parameters control. Both
        /// pages are registered in Pages, and the SQL page is shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.functionEditControl = new Quest.Toad.Editor.EditorControl();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.ownerCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeParameters = new Quest.Toad.Doe.Base.DoePageControl();
            this.functionParametersControl = new FunctionParametersControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            this.doeParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.bottomPanel);
            this.doeGeneral.Controls.Add(this.queryLabel);
            this.doeGeneral.Controls.Add(this.ownerCombo);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.functionEditControl);
            this.bottomPanel.Controls.Add(this.collapsibleSplitter1);
            this.bottomPanel.Controls.Add(this.livePropertyGrid1);
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // functionEditControl
            // 
            this.functionEditControl.AllowDrop = true;
            this.functionEditControl.AutoList = true;
            resources.ApplyResources(this.functionEditControl, "functionEditControl");
            this.functionEditControl.EditorForm = null;
            this.functionEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.functionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionEditControl, "");
            this.functionEditControl.HighlightDateRangeLabels = false;
            this.functionEditControl.HighPerformanceMode = false;
            this.functionEditControl.Name = "functionEditControl";
            this.functionEditControl.ReadOnly = false;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.livePropertyGrid1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // livePropertyGrid1
            // 
            resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
            this.livePropertyGrid1.Name = "livePropertyGrid1";
            this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGrid1.ToolbarVisible = false;
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.globalImageListManager.SetGlobalImages(this.queryLabel, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // ownerCombo
            // 
            resources.ApplyResources(this.ownerCombo, "ownerCombo");
            this.helpTopicProvider.SetHelpFile(this.ownerCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.ownerCombo, "");
            this.ownerCombo.Name = "ownerCombo";
            this.ownerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ownerCombo.Properties.Buttons"))))});
            this.ownerCombo.Trl = null;
            this.ownerCombo.TrlWithOwner = null;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // doeParameters
            // 
            this.doeParameters.Controls.Add(this.functionParametersControl);
            resources.ApplyResources(this.doeParameters, "doeParameters");
            this.helpTopicProvider.SetHelpFile(this.doeParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.doeParameters, "");
            this.doeParameters.ImageIndex = 44;
            this.doeParameters.Name = "doeParameters";
            this.doeParameters.ShowLabel = false;
            this.doeParameters.ShowPage = true;
            // 
            // functionParametersControl
            // 
            this.functionParametersControl.Connetion = null;
            resources.ApplyResources(this.functionParametersControl, "functionParametersControl");
            this.helpTopicProvider.SetHelpFile(this.functionParametersControl, "");
            this.helpTopicProvider.SetHelpTopic(this.functionParametersControl, "");
            this.functionParametersControl.Name = "functionParametersControl";
            this.functionParametersControl.Trl = null;
            // 
            // FunctionEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeParameters);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "FunctionEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeParameters});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeParameters, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ownerCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            this.doeParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Grid-bound description of one function parameter; Clone and Equals support the alter
    /// snapshot comparison.
    /// </summary>
    public sealed class FunctionParameterProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// Stays null until set, or until the DataType getter picks a default.
        /// </summary>
        private ITrl dataType;
        private ITrl trl;
        private Db.IConnection connection;
        private int length;
        private int precision;
        private int scale;
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        private string _defaultValue;

        /// <summary>
        /// Keeps trl for its schema and stores its connection; DataTypeList uses both to load the
        /// type list.
        /// </summary>
        public FunctionParameterProperties(ITrl trl)
        {
            this.trl = trl;
            connection = trl.Connection;
        }

        [GlobalizedDescription("Name of parameter.")]
        [GlobalizedName("Name of Parameter")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [DisplayName("Parameter Name")]
        public string ParameterName
        {
            get; set;
        }

        [GlobalizedDescription("The column data type.")]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [System.ComponentModel.Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Required(typeof(TrlEditor))]
        [TrlEditor("DataTypeList")]
        public ITrl DataType
        {
            // If nothing has been set yet, the first entry of a newly loaded type list becomes the
            // data type; each read of DataTypeList builds a new list.
            get
            {
                if (dataType == null)
                {
                    SAP.Trl.ASE.Datatype.DataTypeListTrl dtl = (SAP.Trl.ASE.Datatype.DataTypeListTrl)DataTypeList;
                    dataType = dtl.GetTrls()[0];
                }
                return dataType;
            }
            set
            {
                // Assigning the same instance does nothing: no event is raised and no flag
                // changes. Otherwise this setter can only turn visibility flags on; PropertyFilter
                // recomputes them in both directions.
                if (!ReferenceEquals(dataType, value))
                {
                    dataType = value;

                    if (((SAP.Trl.ASE.Datatype.DataTypeTrl)dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }
                    if (((SAP.Trl.ASE.Datatype.DataTypeTrl)dataType).Precision != null)
                    {
                        precisionVisible = true;
                    }
                    if (((SAP.Trl.ASE.Datatype.DataTypeTrl)dataType).Scale != null)
                    {
                        scaleVisible = true;
                    }

                    // Raised only after a real change of data type.
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Returns a new list object on every read, built from the trl's schema, the stored
        /// connection and InitSql.ListDatatypes.
        /// </summary>
        [Browsable(false)]
        public ITrl DataTypeList
        {
            get
            {
                return new SAP.Trl.ASE.Datatype.DataTypeListTrl(trl.Parser.Schema, connection, InitSql.ListDatatypes);
            }
        }

        [GlobalizedDescription("The length of the column.")]
        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Holds the value left by the DataType setter or by the last PropertyFilter pass.
        /// </summary>
        [Browsable(false)]
        public bool LengthVisible
        {
            get { return lengthVisible; }
        }

        [GlobalizedDescription("The precision of the column.")]
        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        [Browsable(false)]
        public bool PrecisionVisible
        {
            get { return precisionVisible; }
        }

        [GlobalizedDescription("The scale of the column.")]
        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [Browsable(false)]
        public bool ScaleVisible
        {
            get { return scaleVisible; }
        }

        [GlobalizedDescription("The default value of the parameter")]
        [GlobalizedName("Default Value")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Returning false excludes the property and stores the result in the matching flag. For
        /// example, a user type hides Length, Precision and Scale. A built-in variable-length type
        /// with null Precision and Scale shows only Length. Every other property is always
        /// included.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
            }
            return true;
        }

        private bool LengthRequiredDataType()
        {
            SAP.Trl.ASE.Datatype.DataTypeTrl dt = (SAP.Trl.ASE.Datatype.DataTypeTrl)DataType;
            return (!dt.IsUserType && dt.VariableLength);
        }

        private bool PrecisionRequiredDataType()
        {
            SAP.Trl.ASE.Datatype.DataTypeTrl dt = (SAP.Trl.ASE.Datatype.DataTypeTrl)DataType;
            if (dt.IsUserType)
            {
                return false;
            }
            return dt.Precision != null;
        }

        private bool ScaleRequiredDataType()
        {
            SAP.Trl.ASE.Datatype.DataTypeTrl dt = (SAP.Trl.ASE.Datatype.DataTypeTrl)DataType;
            if (dt.IsUserType)
            {
                return false;
            }
            return dt.Scale != null;
        }

        #region ICloneable Members

        /// <summary>
        /// Copies the field values. DataType goes through its setter, so the copy's visibility
        /// flags follow the type; a null type stays null and is filled in lazily when the copy is
        /// read.
        /// </summary>
        public object Clone()
        {
            var p = new FunctionParameterProperties(trl);
            p.ParameterName = ParameterName;
            p.DataType = dataType;
            p.Length = length;
            p.Precision = precision;
            p.Scale = scale;
            p.DefaultValue = _defaultValue;

            return p;
        }

        #endregion

        /// <summary>
        /// Compares the data type by reference against the other object's DataType, and the name,
        /// length, precision, scale and default value by value; any non-parameter object is
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var param = obj as FunctionParameterProperties;
            if (param == null)
            {
                return false;
            }

            return
                ReferenceEquals(param.DataType, dataType) &&
                param.ParameterName == ParameterName &&
                param.Length == length &&
                param.Precision == precision &&
                param.Scale == scale &&
                param.DefaultValue == _defaultValue;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
