/*
 * Editor form for a job-scheduler template stored in the server's sybmgmtdb database: it fills
 * header fields, command text and a parameter grid, mirrors them into a JsTemplate, and turns that
 * template into T-SQL. Initialize loads either a fresh key from sp_js_getkey or an existing
 * template from the Trl. InitXmlDocument copies the controls into m_template and serializes it as
 * XML into summaryControl1.Summary, one element per line. GetScript validates the name, then emits
 * sp_createjobtemplate or sp_modifyjobtemplate followed by one sp_writejobtemplate call per XML
 * line. InitXmlDocument must run before either script builder, because both split Summary rather
 * than reading m_template directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Encode;
using Quest.Toad.Grid;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.UtilityClasses;
using XmlDocument = System.Xml.XmlDocument;
using XmlAttribute = System.Xml.XmlAttribute;
using XmlDeclaration = System.Xml.XmlDeclaration;
using XmlNode = System.Xml.XmlNode;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Db.Schema;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public class JobJsTemplateEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// The event raised when a column is added or removed
        /// </summary>
        public event EventHandler<ColumnChangedEventArgs> ColumnChanged
        {
            add
            {
                Events.AddHandler(columnChangedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(columnChangedEvent, value);
            }
        }
        /// <summary>
        /// Key under which ColumnChanged handlers are stored in the inherited Events list;
        /// DoColumnChanged looks handlers up with the same key.
        /// </summary>
        private static readonly Object columnChangedEvent = new Object();
        /// <summary>
        /// Parameter rows bound to gridParameters; in alter or create-like mode Initialize replaces
        /// it with the loaded template's own Parameters list, so grid edits change the template's
        /// list directly.
        /// </summary>
        List<JsTemplateparameter> m_templateList;
        /// <summary>
        /// Snapshot of the loaded parameters taken in Initialize, holding clones rather than the
        /// live objects, so later grid edits leave it as it was at load time.
        /// </summary>
        List<JsTemplateparameter> m_oldList;
        /// <summary>
        /// Model that gets serialized to XML; it is null only until Initialize or InitTemplate
        /// creates it, and HasChange returns false while it is null.
        /// </summary>
        JsTemplate m_template;
        /// <summary>
        /// Indicates whether the template parameters have changed
        /// </summary>
        bool m_change;

        /// <summary>
        /// Set once a header field was seen to differ from m_template before m_template was
        /// refreshed from the controls
        /// </summary>
        bool m_headerChange;

        /// <summary>
        /// view holding the parameter column definitions
        /// </summary>
        GridView baseView;

        /// <summary>
        /// main view of the parameters grid
        /// </summary>
        GridView gridView;
        /// <summary>
        /// Name and version as loaded, passed to sp_modifyjobtemplate to identify the stored row
        /// even after the version field has been edited.
        /// </summary>
        string _oldName = "";
        string _oldVersion = "";

        /// <summary>
        /// Builds the form with ID, job type and version read-only, defines three parameter columns
        /// (Name, defaultValue, Label) on a separate baseView, binds an empty parameter list to the
        /// grid and wires the grid events.
        /// </summary>
        public JobJsTemplateEditForm()
        {
            InitializeComponent();
            DatabaseType = "JOBJSTEMPLATE";
            txtId.Enabled = false;
            txtJobType.Enabled = false;
            txtVersion.Enabled = false;
            summaryControl1.ShowTopAndButtom(false);
            gridView = (GridView) gridParameters.GridControl.MainView;
            gridView.SynchronizeData(baseView);
            baseView = new DevExpress.XtraGrid.Views.Grid.GridView();
            baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            new DevExpress.XtraGrid.Columns.GridColumn(),
            new DevExpress.XtraGrid.Columns.GridColumn(),
            new DevExpress.XtraGrid.Columns.GridColumn()});

            // Each of the three columns gets the same option set, so the grid allows sizing and
            // sorting but no grouping, merging or filtering on any of them.
            gridColumnName = baseView.Columns[0];
            gridColumnName.FieldName = "Name";
            gridColumnName.Caption = "Name";
            SetColumnOptions(gridColumnName);
            gridColumnName.VisibleIndex = 0;

            gridColumnDocumentation = baseView.Columns[1];
            gridColumnDocumentation.FieldName = "defaultValue";
            gridColumnDocumentation.Caption = "defaultValue";
            SetColumnOptions(gridColumnDocumentation);
            gridColumnDocumentation.VisibleIndex = 1;

            gridColumnLabel = baseView.Columns[2];
            gridColumnLabel.FieldName = "Label";
            gridColumnLabel.Caption = "Label";
            SetColumnOptions(gridColumnLabel);
            gridColumnLabel.VisibleIndex = 3;
            // The grid starts bound to an empty list; RefreshGrid later rebinds it when the first
            // row is added.
            m_templateList = new List<JsTemplateparameter>();
            gridParameters.DataSource = m_templateList;
            InitGridView(gridParameters);
            // Applies baseView's data settings, including the column set defined above, to the
            // grid's main view after the data source and view options are in place.
            gridView.SynchronizeData(baseView);
            gridView.FocusedRowChanged += gridView_FocusedRowChanged;
            gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView_CellValueChanged);
            gridView.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.gridView_MasterRowGetRelationCount);

        }

        /// <summary>
        /// Compares every header field and the command text of m_template with the current control
        /// text and returns true on the first difference. Because InitTemplate overwrites
        /// m_template from these same controls, this result is only meaningful before that call,
        /// which is why InitXmlDocument folds it into m_headerChange first.
        /// </summary>
        bool HasChange()
        {
            if (m_template != null)
            {
                bool flage = false;
                flage = (m_template.Name != txtName.Text || m_template.Version != txtVersion.Text || m_template.JobType != txtJobType.Text || m_template.Group != cmGroup.Text
                        || m_template.Creator != cmCreator.Text || m_template.DateModified != dateEdit1.Text || m_template.ShortDocumentation != txtSDoc.Text
                        || m_template.Documentation != txtDoc.Editor.Text || m_template.Command.Documentation != txtComDoc.Editor.Text || m_template.Command.Text != txtEditControl.Editor.Text
                        );
                return flage; 
            }
            else
            {
                return false;
            }
        }
        private GridColumn gridColumnName;
        private GridColumn gridColumnDocumentation;
        private GridColumn gridColumnLabel;
        /// <summary>
        /// Column options shared by all three parameter columns: resizable and sortable, never
        /// grouped, merged or filtered.
        /// </summary>
        private static void SetColumnOptions(GridColumn gridColumn)
        {

            // allow sizing
            gridColumn.OptionsColumn.AllowSize = true;

            gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            // do not allow filter
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            // allow sorting
            gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;


        }
        /// <summary>
        /// Applies the view options (no column, footer or group menus, single selection, Tab
        /// navigation, fixed column order) to a grid control; it is re-run whenever the data source
        /// is rebound, in the constructor, RefreshGrid and Initialize.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            var gridControl = (ToadGridControl)toadGridControl;
            var gridView = (GridView)gridControl.GridControl.MainView;
            gridControl.AllowGroup = SettingOverride.True;
            gridControl.AllowCardView = false;
            gridControl.ShowNavigatorPanel = SettingOverride.True;
            gridControl.AllowSort = SettingOverride.True;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsBehavior.AutoSelectAllInEditor = true;
            gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsView.ShowFooter = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsNavigation.UseTabKey = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowColumnResizing = true;
        }
        /// <summary>
        /// Creates m_template with an empty command and parameter list if none exists, then copies
        /// every control value into it. The ID is parsed with Convert.ToInt32, so txtId must hold
        /// an integer; Initialize always writes one there, for example "0" when the key lookup
        /// fails to parse.
        /// </summary>
        private void InitTemplate()
        {
            if (m_template == null)
            {
                JsTemplateCommand templateCmd = new JsTemplateCommand();
                List<JsTemplateparameter> templateParameterList = new List<JsTemplateparameter>();
                m_template = new JsTemplate();
                m_template.Command = templateCmd;
                m_template.Parameters = templateParameterList;
            }
            m_template.ID = Convert.ToInt32(txtId.Text);
            m_template.Name = txtName.Text;
            m_template.Version = txtVersion.Text;
            m_template.JobType = txtJobType.Text;
            m_template.Group = cmGroup.Text;
            m_template.Creator = cmCreator.Text;
            m_template.DateModified = dateEdit1.Text;
            m_template.ShortDocumentation = txtSDoc.Text;
            m_template.Documentation = txtDoc.Editor.Text;
            m_template.Command.Documentation = txtComDoc.Editor.Text;
            m_template.Command.Text = txtEditControl.Editor.Text;
            // The template's parameter list becomes whatever list the grid is currently bound to,
            // so rows added or removed in the grid reach the XML.
            m_template.Parameters = (List<JsTemplateparameter>)gridParameters.DataSource;
            
        }
        /// <summary>
        /// 生成XML
        /// </summary>
        private void InitXmlDocument(bool init)
        {
            // With init set, a header change is first latched into m_headerChange and only then
            // are the controls copied into m_template; reversing these two steps would make
            // HasChange compare the template with itself and always miss the change.
            if(init)
            {
                m_headerChange = m_headerChange || HasChange();
                InitTemplate();
            }
            // The document is built as a declaration plus a single template root whose attributes
            // carry name, version, date, creator, group and the namespace and schema location,
            // followed by shortDocumentation, documentation, jobType, command and one parameter
            // element per row.
            XmlDocument doc = new XmlDocument();
            //创建xml声明节
            XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "utf-8", "yes");
            //将xml声明节添加加xmlDocument中
            doc.AppendChild(decl);
            //创建父节点
            XmlNode parent = doc.CreateElement("template");
            //创建子元素
            XmlAttribute nameAttribute = doc.CreateAttribute("name");
            nameAttribute.Value = m_template.Name;

            XmlAttribute versionAttribute = doc.CreateAttribute("version");
            versionAttribute.Value = m_template.Version;

            XmlAttribute dateModifiedAttribute = doc.CreateAttribute("dateModified");
            dateModifiedAttribute.Value = m_template.DateModified;

            XmlAttribute creatorAttribute = doc.CreateAttribute("creator");
            creatorAttribute.Value = m_template.Creator;

            XmlAttribute groupAttribute = doc.CreateAttribute("group");
            groupAttribute.Value = m_template.Group;

            XmlAttribute xmlAttribute = doc.CreateAttribute("xmlns");
            xmlAttribute.Value = "http://www.sybase.com/jstemplates";

            XmlAttribute xsiAttribute = doc.CreateAttribute("xmlns:xsi");
            xsiAttribute.Value = "http://www.w3.org/2001/XMLSchema-instance";

            XmlAttribute xsischemaLocationAttribute = doc.CreateAttribute("xsi:schemaLocation");
            xsischemaLocationAttribute.Value = "http://www.sybase.com/jstemplates http://schema-host.example:8080/JSTemplate.xsd";

            parent.Attributes.Append(nameAttribute);
            parent.Attributes.Append(versionAttribute);
            parent.Attributes.Append(dateModifiedAttribute);
            parent.Attributes.Append(creatorAttribute);
            parent.Attributes.Append(groupAttribute);
            parent.Attributes.Append(xmlAttribute);
            parent.Attributes.Append(xsiAttribute);
            parent.Attributes.Append(xsischemaLocationAttribute);

            XmlNode sDocNode = doc.CreateElement("shortDocumentation");
            sDocNode.InnerText = m_template.ShortDocumentation;

            XmlNode docNode = doc.CreateElement("documentation");
            docNode.InnerText = m_template.Documentation;

            XmlNode jtypeNode = doc.CreateElement("jobType");
            jtypeNode.InnerText = m_template.JobType;


            XmlNode cmdNode = doc.CreateElement("command");
            XmlNode cmdDocNode = doc.CreateElement("documentation");
            cmdDocNode.InnerText = m_template.Command.Documentation;

            XmlNode procNode = doc.CreateElement("procsUsed");
            procNode.InnerText = m_template.Command.ProcsUsed;

            XmlNode textNode = doc.CreateElement("text");
            textNode.InnerText = m_template.Command.Text;

            cmdNode.AppendChild(cmdDocNode);
            cmdNode.AppendChild(procNode);
            cmdNode.AppendChild(textNode);

            parent.AppendChild(sDocNode);
            parent.AppendChild(docNode);
            parent.AppendChild(jtypeNode);
            parent.AppendChild(cmdNode);

            groupAttribute.Value = m_template.Group;

            

            // Each parameter becomes a parameter element with a name attribute and children in a
            // fixed order: documentation, order, label, required, guiDataType (gtype attribute
            // plus one choice child per entry), tdsDataType and defaultValue.
            foreach(JsTemplateparameter param in m_template.Parameters) 
            {
                XmlNode pNode = doc.CreateElement("parameter");
                XmlAttribute pNameAttribute = doc.CreateAttribute("name");
                pNameAttribute.Value = param.Name;

                pNode.Attributes.Append(pNameAttribute);


                XmlNode pdocNode = doc.CreateElement("documentation");
                pdocNode.InnerText = param.Documentation;


                XmlNode pOrderNode = doc.CreateElement("order");
                pOrderNode.InnerText = param.Order;


                XmlNode plabelNode = doc.CreateElement("label");
                plabelNode.InnerText = param.Label;


                XmlNode prequireNode = doc.CreateElement("required");
                prequireNode.InnerText = param.Required;

                XmlNode praNode = doc.CreateElement("guiDataType");
                XmlAttribute gtypeAttribute = doc.CreateAttribute("gtype");
                // The gtype attribute is the GType member name, for example "String" for a row
                // created by AddColumn.
                gtypeAttribute.Value = Enum.GetName(typeof(GType), param.GuiDataType.Gtype);

                praNode.Attributes.Append(gtypeAttribute);

                // A row from AddColumn has a single empty choice, so it produces one empty choice
                // element.
                foreach(string str in param.GuiDataType.Choices)
                {
                    XmlNode choiceNode = doc.CreateElement("choice");
                    choiceNode.InnerText= str;
                    praNode.AppendChild(choiceNode);
                }
                XmlNode tdsDataTypeNode = doc.CreateElement("tdsDataType");
                tdsDataTypeNode.InnerText = param.tdsDataType;

                XmlNode defaultValueeNode = doc.CreateElement("defaultValue");
                defaultValueeNode.InnerText = param.defaultValue;

                pNode.AppendChild(pdocNode);
                pNode.AppendChild(pOrderNode);
                pNode.AppendChild(plabelNode);
                pNode.AppendChild(prequireNode);
                pNode.AppendChild(praNode);
                pNode.AppendChild(tdsDataTypeNode);
                pNode.AppendChild(defaultValueeNode);
                parent.AppendChild(pNode);
            }

            doc.AppendChild(parent);

            // Puts a line break between every pair of adjacent tags, then joins back any break
            // that comes before a closing tag. Traced: "<a><b>x</b></a>" becomes
            // "<a>\n<b>x</b>\n</a>" and then "<a>\n<b>x</b></a>", so each element opens a new line
            // and closing tags stay on the line before. The script builders rely on this layout,
            // sending each line as a separate write call.
            summaryControl1.Summary = doc.InnerXml.Replace("><", ">\n<").Replace(">\n</", "></");
            doc = null;
        }
        #region Grid View

        /// <summary>
        /// The grid's main view, read fresh on each access, so it stays correct after the data
        /// source is rebound.
        /// </summary>
        private GridView CurrentGridView
        {
            get
            {
                return (GridView)gridParameters.GridControl.MainView;
            }
        }


        /// <summary>
        /// Add a new column to the grid view
        /// </summary>
        private void AddColumn()
        {
            // A new parameter starts as a String type with one empty choice and ChoiceVisable
            // false, and it is shown in the property grid at once so its other fields can be
            // edited there.
            JsTemplateparameter newParameter = new JsTemplateparameter();
            JsTemplateGuiDataType tempType = new JsTemplateGuiDataType();
            tempType.Gtype = GType.String;
            tempType.Choices = new string[] {""};
            newParameter.GuiDataType = tempType;
            newParameter.ChoiceVisable = false;
            m_templateList.Add(newParameter);
            livePropertyGridParameterProperties.SelectedObject = newParameter;
            RefreshGrid();
            
            // Focuses the row just appended; with three existing rows the list count becomes 4 and
            // row handle 3 is focused.
            CurrentGridView.FocusedRowHandle = m_templateList.Count-1;

            // Listeners are notified after the row is visible and focused, and m_change makes the
            // alter script rewrite the XML even when no header field changed.
            DoColumnChanged(newParameter, ColumnChangeEnum.Added);
            if (!m_change)
            {
                m_change = true;
            }
        }

        /// <summary>
        /// Removes the currently selected column
        /// </summary>
        private void RemoveColumn()
        {
            // Acts only when the focused row is a JsTemplateparameter; with no rows or no focus
            // nothing is removed and m_change stays as it was.
            var row = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle);
            JsTemplateparameter tempparam = row as JsTemplateparameter;
            if (tempparam != null)
            {
                // The row leaves the list before listeners are notified and before the parameter
                // is disposed, so handlers see it already gone from the list.
                m_templateList.Remove(tempparam);
                DoColumnChanged(tempparam, ColumnChangeEnum.Removed);
                tempparam.Dispose();
                RefreshGrid();
                if (!m_change)
                {
                    m_change = true;
                }
            }
        }
  

        /// <summary>
        /// Called when a column has changed, added, removed or moved
        /// </summary>
        /// <param name="parameter">The parameter being changed</param>
        /// <param name="columnChangeEnum">The type of change</param>
        private void DoColumnChanged(JsTemplateparameter parameter, ColumnChangeEnum columnChangeEnum)
        {
            // Handlers are fetched from the Events list under columnChangedEvent; with no
            // subscriber nothing is raised.
            EventHandler<ParameterChangedEventArgs> handler = (EventHandler<ParameterChangedEventArgs>)Events[columnChangedEvent];
            if (handler != null)
            {
                handler(this, new ParameterChangedEventArgs(parameter, columnChangeEnum));
            }
        }

        /// <summary>
        /// Shows the column for the currently focused row
        /// </summary>
        private void ShowCurrentRow()
        {
          
            // Keeps the property grid on the focused parameter; when the focused row is not a
            // parameter the property grid keeps its previous object.
            var row = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle);
            JsTemplateparameter tempparam = row as JsTemplateparameter;
            if (tempparam != null)
            {
                livePropertyGridParameterProperties.SelectedObject = tempparam;
            }
        }
        /// <summary>
        /// When the list has exactly one row, which is the case right after the first AddColumn,
        /// the grid is fully rebound, and view options and columns are reapplied; with more rows a
        /// data refresh of the existing binding is enough.
        /// </summary>
        public void RefreshGrid()
        {
            if(m_templateList.Count==1)
            {
                gridParameters.DataSource = null;
                gridParameters.DataSource = m_templateList;
                InitGridView(gridParameters);
                gridView.SynchronizeData(baseView);
            }
            else
            {
                gridParameters.GridControl.RefreshDataSource();
            }
        }
        #endregion
        #region Trl
        public override ITrl Trl
        {
            get
            {
                return base.Trl;
            }
            // Assigning the Trl also sets DatabaseType from its parser type and takes the parser's
            // DatabaseObject as the edited object.
            set
            {
                base.Trl = value;
                DatabaseType = value.Parser.Type;
                if (value != null)
                {
                    DatabaseObject = value.Parser.DatabaseObject;
                }
            }
        }
        #endregion
        /// <summary>
        /// A name that is empty or only whitespace adds an error pointing at txtName on the first
        /// page; no other field is checked.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (String.IsNullOrEmpty(txtName.Text.Trim()))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing  Name"), Global.GetString("You need to enter a name"), doePageControl1, txtName, null);
                script.Errors.Add(error);
            }
        }
        /// <summary>
        /// Prepares the editors and the creator list for the current connection, clears m_change,
        /// then fills the controls either for a new template or from the template held by the Trl.
        /// </summary>
        protected override void Initialize()
        {
            txtEditControl.Connection = Connection;
            txtEditControl.SelectedDatabase = "master";
            livePropertyGridParameterProperties.ToolbarVisible = false;
            cmCreator.Trl = new Quest.Toad.SAP.Trl.ASE.Login.LoginListTrl(Connection);
            m_change = false;

            if (IsCreate)
            {
                // A new template defaults its creator to the connected login and its modification
                // date to today.
                cmCreator.SelectItemByName(Trl.Connection.ConnectOptions.TrueUserName);
                dateEdit1.DateTime=System.DateTime.Now.Date;       
                JobJSTemplateListTrl JobJSTemplateListTrl = new JobJSTemplateListTrl("master", Connection);
                // Asks sp_js_getkey for the next template id and reads the first cell of the first
                // result; if that value does not parse as an integer, the id falls back to 0.
                var templist= Trl.Connection.Adapter(@"declare @jtmpl_id int
                                                                exec @jtmpl_id=sybmgmtdb..sp_js_getkey 'jtmpl_id'
                                                                select @jtmpl_id", null).Fill().ConvertAll(t => (IFastTable)t);
                int temp = 0;
                int.TryParse(templist[0].Rows[0][0].ToString(),out temp);
                txtId.Text = temp.ToString();
                // Version comes from the connection's server version and job type is fixed at "0"
                // for new templates.
                txtVersion.Text = Connection.Version.ToString();
                txtJobType.Text = "0";
                JsTemplateCommand templateCmd = new JsTemplateCommand();
                List<JsTemplateparameter> templateParameterList = new List<JsTemplateparameter>();
                m_template = new JsTemplate();
                m_template.ID = temp;
                m_template.Command = templateCmd;
                m_template.Parameters = templateParameterList;

            }
            // Alter and create-like modes both load every control and the parameter grid from the
            // Trl's template, and only alter mode locks the name.
            if (IsAlter||IsCreateLike)
            {
                JobJSTemplateTrl jobJSTemplate = Trl as JobJSTemplateTrl;
                m_template=jobJSTemplate.Template;
                txtId.Text = m_template.ID.ToString();
                txtName.Text = m_template.Name;
                cmCreator.SelectItemByName(jobJSTemplate.Owner);
                cmGroup.Text = m_template.Group;
                dateEdit1.DateTime = Convert.ToDateTime(m_template.DateModified);
                txtVersion.Text = m_template.Version;
                txtSDoc.Text = m_template.ShortDocumentation;
                txtJobType.Text = m_template.JobType;
                txtDoc.Editor.Text = m_template.Documentation;
                txtComDoc.Editor.Text = m_template.Command.Documentation;
                txtEditControl.Editor.Text = m_template.Command.Text;
                // The data source is cleared first so the grid rebinds to the loaded parameter
                // list instead of keeping the empty one set in the constructor.
                gridParameters.DataSource = null;
                gridParameters.DataSource = m_template.Parameters;
                m_templateList = m_template.Parameters;

                // Clones each loaded parameter so this list keeps the original values while the
                // grid edits the live objects.
                m_oldList = new List<JsTemplateparameter>();
                foreach(JsTemplateparameter para in m_templateList)
                {
                    m_oldList.Add(para.Clone() as JsTemplateparameter);
                }
                InitGridView(gridParameters);
                gridView.SynchronizeData(baseView);

                // Remembered before any edit; GetAlterScript passes them as the identity of the
                // stored template.
                _oldName = m_template.Name;
                _oldVersion = m_template.Version;

                txtName.Enabled = !(IsAlter);
            }
        }
        /// <summary>
        /// Claims only JobJSTemplateTrl objects; every other Trl type is declined.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if (trl is JobJSTemplateTrl)
            {
                return true;
            }

            return false;
        }
        #region Script
        /// <summary>
        /// Validation errors return a script that carries only an error notification. Otherwise
        /// alter mode decides whether the header changed, using the latched flag as well as the
        /// live comparison, before GetAlterScript refreshes m_template; create mode rebuilds the
        /// XML and emits the create script.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);
            if (script.Errors.Count > 0)
            {
                NotificationInfo ni = new NotificationInfo(ObjectActivity.Create, Trl);
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(ni);
                return script;
            }

            if (IsAlter)
            {
                bool changeFlage = HasChange() || m_headerChange;
                GetAlterScript(script, changeFlage);
            }
            else
            {
                InitXmlDocument(true);
                GetCreateScript(script);
            }

            return script;
        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled for a T-SQL literal, so
        /// "it's" becomes "it''s".
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Registers the template with sp_createjobtemplate, then writes the XML held in Summary
        /// one line per sp_writejobtemplate call. A Summary of twelve lines therefore yields one
        /// create call and twelve write calls, each line ending in "\n" inside the text literal.
        /// </summary>
        private void GetCreateScript(ScriptInfo si)
        {
            NotificationInfo ni = new NotificationInfo(ObjectActivity.Create, Trl);
            StringBuilder script = new StringBuilder();

            //EXEC sybmgmtdb..sp_createjobtemplate @jtname = 'Re-Org', @jtversion = '15.7.0',
            //@jtdesc = 'Re-Organize all tables in a database',  @jtgrouppath = '',
            //@jtlanguage = 'en'

            script.AppendLine("EXEC sybmgmtdb..sp_createjobtemplate @jtname = '" + EscapeQuotes(m_template.Name) + "',");
            script.AppendLine(" @jtversion = '" + EscapeQuotes(m_template.Version) + "',");
            script.AppendLine(" @jtdesc = '" + EscapeQuotes(m_template.ShortDocumentation) + "',");
            script.AppendLine(" @jtgrouppath = '"+ EscapeQuotes(m_template.Group)+"',");
            script.AppendLine(" @jtlanguage = 'en' ");
            script.AppendLine("\n");

            //EXEC sybmgmtdb..sp_writejobtemplate @jtid =1804000005,
            //@jtname = 'Re-Org',
            //@jtversion = '15.7.0',
            //@text = exec sp_writertemplate,
            //@jtlanguage = 'en'
            //go
            string[] docContent = summaryControl1.Summary.Split(new string[] { "\n" }, StringSplitOptions.None);
            for (int i = 0; i < docContent.Length; i++)
            {
                                script.AppendLine("EXEC sybmgmtdb..sp_writejobtemplate @jtid =" + m_template.ID.ToString() + ",");
                script.AppendLine(" @jtname = '" + EscapeQuotes(m_template.Name) + "',");
                script.AppendLine(" @jtversion = '" + EscapeQuotes(m_template.Version) + "',");
                                script.AppendLine(" @text = '" + docContent[i].Replace("'", "''") + "\n',");
                script.AppendLine(" @jtlanguage = 'en' ");
                                script.AppendLine("\n");
            }
            
            ni.Append(script.ToString());
            si.NotificationInfo.Add(ni);
        }

        /// <summary>
        /// Refreshes the XML first, then emits nothing unless a header field or the parameter list
        /// changed. A header change adds sp_modifyjobtemplate, keyed by the old name and version;
        /// any change deletes the template's stored XML rows and rewrites them line by line as in
        /// the create script.
        /// </summary>
        private void GetAlterScript(ScriptInfo si,bool changeFlage)
        {
            InitXmlDocument(true);

            NotificationInfo ni = new NotificationInfo(ObjectActivity.Alter, Trl);
            StringBuilder script = new StringBuilder();
            if (changeFlage||m_change)
            {
                if (changeFlage)
                {
                    script.AppendLine("EXEC sybmgmtdb..sp_modifyjobtemplate @jtid = " + m_template.ID.ToString() + ",");
                //sp_modifyjobtemplate
                //@jtid = 1705000002,
                //@jtname='CO MESSAGE (test)',
                //@jtversion = '12.5.4.2282',
                //@jtnewversion = '15.5.0.6666',
                //@jtdesc = 'create a copy of the job schedules whose names match a certain pattern',
                //@jtgrouppath = 'ASE DBA',
                //@jtlanguage = 'en',
                //@jtnewlanguage = 'en'
                //go
 

                    script.AppendLine(" @jtname = '" + EscapeQuotes(_oldName) + "',");
                    script.AppendLine(" @jtversion = '" + EscapeQuotes(_oldVersion) + "',");
                    script.AppendLine(" @jtnewversion = '" + EscapeQuotes(m_template.Version) + "',");
                    script.AppendLine(" @jtdesc = '" + EscapeQuotes(m_template.ShortDocumentation) + "',");
                     script.AppendLine(" @jtgrouppath = '" + EscapeQuotes(m_template.Group) + "',");
                    script.AppendLine(" @jtlanguage = 'en',");
                    script.AppendLine(" @jtnewlanguage = 'en'");
                }


                //EXEC sybmgmtdb..sp_writejobtemplate @jtid =1804000005,
                //@jtname = 'Re-Org',
                //@jtversion = '15.7.0',
                //@text = exec sp_writertemplate,
                //@jtlanguage = 'en'
                //go
                script.AppendLine("delete from sybmgmtdb..js_xml where jxml_jtmpl_id = "+m_template.ID.ToString());
                string[] docContent = summaryControl1.Summary.Split(new string[] { "\n" }, StringSplitOptions.None);
                for (int i = 0; i < docContent.Length; i++)
                {
                    script.AppendLine("EXEC sybmgmtdb..sp_writejobtemplate @jtid =" + m_template.ID.ToString() + ",");
                    script.AppendLine(" @jtname = '" + EscapeQuotes(m_template.Name) + "',");
                    script.AppendLine(" @jtversion = '" + EscapeQuotes(m_template.Version) + "',");
                    script.AppendLine(" @text = '" + docContent[i].Replace("'", "''") + "\n',");
                    script.AppendLine(" @jtlanguage = 'en' ");
                    script.AppendLine("\n");
                }
            }
            ni.Append(script.ToString());
            si.NotificationInfo.Add(ni);
        }

        #endregion
        #region selfEvent
        /// <summary>
        /// Switching to the XML viewer page rebuilds the XML from the current controls, so the
        /// viewer matches the latest edits.
        /// </summary>
        private void JobJsTemplateEditForm_ActivePageChanged(object sender, EventArgs e)
        {
            if (ActivePage == doePageControl4)
            {
                 InitXmlDocument(true);
            }
        }

        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {

        }


        /// <summary>
        /// A grid cell edit marks the parameters as changed for the alter script and refreshes the
        /// property grid so it shows the new cell value.
        /// </summary>
        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            m_change = true;
            livePropertyGridParameterProperties.Refresh();
        }

        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {

        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Moving the grid focus shows the newly focused parameter in the property grid.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ShowCurrentRow();
        }
        private void gridView_MasterRowGetRelationCount(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventArgs e)
        {
            e.RelationCount = -1;
        }

        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            AddColumn();
        }

        private void buttonRemoveColumn_Click(object sender, EventArgs e)
        {
            RemoveColumn();
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out four pages in order: base information (ID, name, version, creator, date, group,
        /// job type, short and long documentation), command (documentation and text editors),
        /// parameters (grid with Add and Remove buttons above a collapsible property grid) and the
        /// XML viewer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doePageControl1 = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.txtDoc = new Quest.Toad.Editor.EditorControl();
            this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
            this.label5 = new System.Windows.Forms.Label();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.txtSDoc = new DevExpress.XtraEditors.TextEdit();
            this.txtJobType = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmGroup = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.cmCreator = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.txtVersion = new DevExpress.XtraEditors.TextEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.txtId = new DevExpress.XtraEditors.TextEdit();
            this.lbNamelb = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.doePageControl2 = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.txtEditControl = new Quest.Toad.Editor.EditorControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.txtComDoc = new Quest.Toad.Editor.EditorControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.label6 = new System.Windows.Forms.Label();
            this.doePageControl3 = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelParametersGrid = new System.Windows.Forms.Panel();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridParameters = new Quest.Toad.Grid.ToadGridControl();
            this.panelButtonsBottom = new System.Windows.Forms.Panel();
            this.buttonAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.buttonRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.panelColumnProperties = new System.Windows.Forms.Panel();
            this.livePropertyGridParameterProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageControl4 = new Quest.Toad.Doe.Base.DoePageControl();
            this.summaryControl1 = new SummaryControl();
            this.doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
            this.panelControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDoc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmCreator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId.Properties)).BeginInit();
            this.doePageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.doePageControl3.SuspendLayout();
            this.panelParametersGrid.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.panelButtonsBottom.SuspendLayout();
            this.panelColumnProperties.SuspendLayout();
            this.doePageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl1
            // 
            this.doePageControl1.Controls.Add(this.panelControl8);
            this.doePageControl1.Controls.Add(this.panelControl9);
            this.doePageControl1.Controls.Add(this.panelControl2);
            this.doePageControl1.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Location = new System.Drawing.Point(144, 31);
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            this.doePageControl1.Size = new System.Drawing.Size(480, 365);
            this.doePageControl1.TabIndex = 7;
            this.doePageControl1.Text = "Base Infomaction";
            // 
            // panelControl8
            // 
            this.panelControl8.Controls.Add(this.txtDoc);
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl8, "");
            this.panelControl8.Location = new System.Drawing.Point(0, 228);
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(480, 137);
            this.panelControl8.TabIndex = 6;
            // 
            // txtDoc
            // 
            this.txtDoc.AllowDrop = true;
            this.txtDoc.AutoList = true;
            this.txtDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDoc.EditorForm = null;
            this.txtDoc.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.txtDoc, "");
            this.helpTopicProvider.SetHelpTopic(this.txtDoc, "");
            this.txtDoc.HighlightDateRangeLabels = false;
            this.txtDoc.HighPerformanceMode = false;
            this.txtDoc.Location = new System.Drawing.Point(2, 2);
            this.txtDoc.Name = "txtDoc";
            this.txtDoc.ReadOnly = false;
            this.txtDoc.Size = new System.Drawing.Size(476, 133);
            this.txtDoc.TabIndex = 23;
            // 
            // panelControl9
            // 
            this.panelControl9.Controls.Add(this.label5);
            this.panelControl9.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl9, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl9, "");
            this.panelControl9.Location = new System.Drawing.Point(0, 204);
            this.panelControl9.Name = "panelControl9";
            this.panelControl9.Size = new System.Drawing.Size(480, 24);
            this.panelControl9.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.label5, null);
            this.helpTopicProvider.SetHelpFile(this.label5, "");
            this.helpTopicProvider.SetHelpTopic(this.label5, "");
            this.label5.Location = new System.Drawing.Point(2, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(476, 20);
            this.label5.TabIndex = 4;
            this.label5.Text = "Documentation:";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.txtSDoc);
            this.panelControl2.Controls.Add(this.txtJobType);
            this.panelControl2.Controls.Add(this.label3);
            this.panelControl2.Controls.Add(this.label2);
            this.panelControl2.Controls.Add(this.cmGroup);
            this.panelControl2.Controls.Add(this.label1);
            this.panelControl2.Controls.Add(this.dateEdit1);
            this.panelControl2.Controls.Add(this.cmCreator);
            this.panelControl2.Controls.Add(this.txtVersion);
            this.panelControl2.Controls.Add(this.txtName);
            this.panelControl2.Controls.Add(this.txtId);
            this.panelControl2.Controls.Add(this.lbNamelb);
            this.panelControl2.Controls.Add(this.label16);
            this.panelControl2.Controls.Add(this.label4);
            this.panelControl2.Controls.Add(this.label8);
            this.panelControl2.Controls.Add(this.label14);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(480, 204);
            this.panelControl2.TabIndex = 2;
            // 
            // txtSDoc
            // 
            this.txtSDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtSDoc, "");
            this.helpTopicProvider.SetHelpTopic(this.txtSDoc, "");
            this.txtSDoc.Location = new System.Drawing.Point(136, 178);
            this.txtSDoc.Name = "txtSDoc";
            this.txtSDoc.Size = new System.Drawing.Size(332, 20);
            this.txtSDoc.TabIndex = 23;
            // 
            // txtJobType
            // 
            this.txtJobType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtJobType, "");
            this.helpTopicProvider.SetHelpTopic(this.txtJobType, "");
            this.txtJobType.Location = new System.Drawing.Point(136, 155);
            this.txtJobType.Name = "txtJobType";
            this.txtJobType.Size = new System.Drawing.Size(332, 20);
            this.txtJobType.TabIndex = 22;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label3, null);
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Location = new System.Drawing.Point(18, 158);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Job Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label2, null);
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Location = new System.Drawing.Point(18, 181);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Short Documentation:";
            // 
            // cmGroup
            // 
            this.cmGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cmGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.cmGroup, "");
            this.cmGroup.Location = new System.Drawing.Point(136, 131);
            this.cmGroup.Name = "cmGroup";
            this.cmGroup.Size = new System.Drawing.Size(332, 20);
            this.cmGroup.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label1, null);
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(18, 134);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Group:";
            // 
            // dateEdit1
            // 
            this.dateEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateEdit1.EditValue = null;
            this.helpTopicProvider.SetHelpFile(this.dateEdit1, "");
            this.helpTopicProvider.SetHelpTopic(this.dateEdit1, "");
            this.dateEdit1.Location = new System.Drawing.Point(136, 107);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(332, 20);
            this.dateEdit1.TabIndex = 17;
            // 
            // cmCreator
            // 
            this.cmCreator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cmCreator, "");
            this.helpTopicProvider.SetHelpTopic(this.cmCreator, "");
            this.cmCreator.Location = new System.Drawing.Point(136, 82);
            this.cmCreator.Name = "cmCreator";
            this.cmCreator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmCreator.Size = new System.Drawing.Size(332, 20);
            this.cmCreator.TabIndex = 16;
            this.cmCreator.Trl = null;
            this.cmCreator.TrlWithOwner = null;
            // 
            // txtVersion
            // 
            this.txtVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtVersion, "");
            this.helpTopicProvider.SetHelpTopic(this.txtVersion, "");
            this.txtVersion.Location = new System.Drawing.Point(136, 58);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(332, 20);
            this.txtVersion.TabIndex = 14;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Location = new System.Drawing.Point(136, 35);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(332, 20);
            this.txtName.TabIndex = 13;
            // 
            // txtId
            // 
            this.txtId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtId, "");
            this.helpTopicProvider.SetHelpTopic(this.txtId, "");
            this.txtId.Location = new System.Drawing.Point(136, 11);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(332, 20);
            this.txtId.TabIndex = 12;
            // 
            // lbNamelb
            // 
            this.lbNamelb.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.lbNamelb, null);
            this.helpTopicProvider.SetHelpFile(this.lbNamelb, "");
            this.helpTopicProvider.SetHelpTopic(this.lbNamelb, "");
            this.lbNamelb.Location = new System.Drawing.Point(18, 38);
            this.lbNamelb.Name = "lbNamelb";
            this.lbNamelb.Size = new System.Drawing.Size(85, 13);
            this.lbNamelb.TabIndex = 11;
            this.lbNamelb.Text = "Template Name:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label16, null);
            this.helpTopicProvider.SetHelpFile(this.label16, "");
            this.helpTopicProvider.SetHelpTopic(this.label16, "");
            this.label16.Location = new System.Drawing.Point(18, 110);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 13);
            this.label16.TabIndex = 7;
            this.label16.Text = "Date Last Modified:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label4, null);
            this.helpTopicProvider.SetHelpFile(this.label4, "");
            this.helpTopicProvider.SetHelpTopic(this.label4, "");
            this.label4.Location = new System.Drawing.Point(18, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Template Creator:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label8, null);
            this.helpTopicProvider.SetHelpFile(this.label8, "");
            this.helpTopicProvider.SetHelpTopic(this.label8, "");
            this.label8.Location = new System.Drawing.Point(18, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Template ID:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.label14, null);
            this.helpTopicProvider.SetHelpFile(this.label14, "");
            this.helpTopicProvider.SetHelpTopic(this.label14, "");
            this.label14.Location = new System.Drawing.Point(18, 61);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Template Version:";
            // 
            // doePageControl2
            // 
            this.doePageControl2.Controls.Add(this.panelControl4);
            this.doePageControl2.Controls.Add(this.panelControl3);
            this.doePageControl2.Controls.Add(this.panelControl1);
            this.doePageControl2.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl2, "");
            this.doePageControl2.ImageIndex = 44;
            this.doePageControl2.Location = new System.Drawing.Point(144, 31);
            this.doePageControl2.Name = "doePageControl2";
            this.doePageControl2.ShowLabel = false;
            this.doePageControl2.ShowPage = true;
            this.doePageControl2.Size = new System.Drawing.Size(480, 365);
            this.doePageControl2.TabIndex = 0;
            this.doePageControl2.Text = "Command";
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.txtEditControl);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Location = new System.Drawing.Point(0, 90);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(480, 275);
            this.panelControl4.TabIndex = 7;
            // 
            // txtEditControl
            // 
            this.txtEditControl.AllowDrop = true;
            this.txtEditControl.AutoList = true;
            this.txtEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditControl.EditorForm = null;
            this.txtEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.txtEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.txtEditControl, "");
            this.txtEditControl.HighlightDateRangeLabels = false;
            this.txtEditControl.HighPerformanceMode = false;
            this.txtEditControl.Location = new System.Drawing.Point(2, 2);
            this.txtEditControl.Name = "txtEditControl";
            this.txtEditControl.ReadOnly = false;
            this.txtEditControl.Size = new System.Drawing.Size(476, 271);
            this.txtEditControl.TabIndex = 12;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.txtComDoc);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Location = new System.Drawing.Point(0, 24);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(480, 66);
            this.panelControl3.TabIndex = 6;
            // 
            // txtComDoc
            // 
            this.txtComDoc.AllowDrop = true;
            this.txtComDoc.AutoList = true;
            this.txtComDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComDoc.EditorForm = null;
            this.txtComDoc.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.txtComDoc, "");
            this.helpTopicProvider.SetHelpTopic(this.txtComDoc, "");
            this.txtComDoc.HighlightDateRangeLabels = false;
            this.txtComDoc.HighPerformanceMode = false;
            this.txtComDoc.Location = new System.Drawing.Point(2, 2);
            this.txtComDoc.Name = "txtComDoc";
            this.txtComDoc.ReadOnly = false;
            this.txtComDoc.Size = new System.Drawing.Size(476, 62);
            this.txtComDoc.TabIndex = 23;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.label6);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(480, 24);
            this.panelControl1.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.label6, null);
            this.helpTopicProvider.SetHelpFile(this.label6, "");
            this.helpTopicProvider.SetHelpTopic(this.label6, "");
            this.label6.Location = new System.Drawing.Point(2, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(476, 20);
            this.label6.TabIndex = 4;
            this.label6.Text = "Documentation:";
            // 
            // doePageControl3
            // 
            this.doePageControl3.Controls.Add(this.panelParametersGrid);
            this.doePageControl3.Controls.Add(this.collapsibleSplitter1);
            this.doePageControl3.Controls.Add(this.panelColumnProperties);
            this.doePageControl3.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl3, "");
            this.doePageControl3.ImageIndex = 44;
            this.doePageControl3.Location = new System.Drawing.Point(144, 31);
            this.doePageControl3.Name = "doePageControl3";
            this.doePageControl3.ShowLabel = false;
            this.doePageControl3.ShowPage = true;
            this.doePageControl3.Size = new System.Drawing.Size(480, 365);
            this.doePageControl3.TabIndex = 0;
            this.doePageControl3.Text = "Parameters";
            // 
            // panelParametersGrid
            // 
            this.panelParametersGrid.Controls.Add(this.panelGrid);
            this.panelParametersGrid.Controls.Add(this.panelButtonsBottom);
            this.panelParametersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelParametersGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelParametersGrid, "");
            this.panelParametersGrid.Location = new System.Drawing.Point(0, 0);
            this.panelParametersGrid.Name = "panelParametersGrid";
            this.panelParametersGrid.Size = new System.Drawing.Size(480, 174);
            this.panelParametersGrid.TabIndex = 8;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridParameters);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGrid, "");
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(480, 143);
            this.panelGrid.TabIndex = 0;
            // 
            // gridParameters
            // 
            this.gridParameters.AllowCardView = false;
            this.gridParameters.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.gridParameters.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridParameters.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.gridParameters.AllowSendToLocalStorage = true;
            this.gridParameters.AllowSendToVisualization = true;
            this.gridParameters.AllowTransformAndCleanse = true;
            this.gridParameters.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.gridParameters.ConfirmationRowDeletion = true;
            this.gridParameters.Connection = null;
            this.gridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.gridParameters, "");
            this.gridParameters.Location = new System.Drawing.Point(0, 0);
            this.gridParameters.Name = "gridParameters";
            this.gridParameters.ShowContextMenu = false;
            this.gridParameters.ShowNavigatorPanelEditButtons = true;
            this.gridParameters.Size = new System.Drawing.Size(480, 143);
            this.gridParameters.TabIndex = 0;
            this.gridParameters.UseEmbeddedNavigator = false;
            // 
            // panelButtonsBottom
            // 
            this.panelButtonsBottom.Controls.Add(this.buttonAddColumn);
            this.panelButtonsBottom.Controls.Add(this.buttonRemoveColumn);
            this.panelButtonsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelButtonsBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.panelButtonsBottom, "");
            this.panelButtonsBottom.Location = new System.Drawing.Point(0, 143);
            this.panelButtonsBottom.Name = "panelButtonsBottom";
            this.panelButtonsBottom.Size = new System.Drawing.Size(480, 31);
            this.panelButtonsBottom.TabIndex = 2;
            // 
            // buttonAddColumn
            // 
            this.buttonAddColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.buttonAddColumn, null);
            this.helpTopicProvider.SetHelpFile(this.buttonAddColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddColumn, "");
            this.buttonAddColumn.Location = new System.Drawing.Point(283, 6);
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.Size = new System.Drawing.Size(78, 22);
            this.buttonAddColumn.TabIndex = 5;
            this.buttonAddColumn.TabStop = false;
            this.buttonAddColumn.Text = "&Add";
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // buttonRemoveColumn
            // 
            this.buttonRemoveColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.buttonRemoveColumn, null);
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
            this.buttonRemoveColumn.Location = new System.Drawing.Point(368, 6);
            this.buttonRemoveColumn.Name = "buttonRemoveColumn";
            this.buttonRemoveColumn.Size = new System.Drawing.Size(78, 22);
            this.buttonRemoveColumn.TabIndex = 6;
            this.buttonRemoveColumn.TabStop = false;
            this.buttonRemoveColumn.Text = "&Remove";
            this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelColumnProperties;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 174);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabIndex = 7;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // panelColumnProperties
            // 
            this.panelColumnProperties.Controls.Add(this.livePropertyGridParameterProperties);
            this.panelColumnProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelColumnProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.panelColumnProperties, "");
            this.panelColumnProperties.Location = new System.Drawing.Point(0, 183);
            this.panelColumnProperties.Name = "panelColumnProperties";
            this.panelColumnProperties.Size = new System.Drawing.Size(480, 182);
            this.panelColumnProperties.TabIndex = 6;
            // 
            // livePropertyGridParameterProperties
            // 
            this.livePropertyGridParameterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridParameterProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridParameterProperties, "");
            this.livePropertyGridParameterProperties.Location = new System.Drawing.Point(0, 0);
            this.livePropertyGridParameterProperties.Name = "livePropertyGridParameterProperties";
            this.livePropertyGridParameterProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGridParameterProperties.Size = new System.Drawing.Size(480, 182);
            this.livePropertyGridParameterProperties.TabIndex = 0;
            this.livePropertyGridParameterProperties.ToolbarVisible = false;
            // 
            // doePageControl4
            // 
            this.doePageControl4.Controls.Add(this.summaryControl1);
            this.doePageControl4.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl4, "");
            this.doePageControl4.ImageIndex = 44;
            this.doePageControl4.Location = new System.Drawing.Point(144, 31);
            this.doePageControl4.Name = "doePageControl4";
            this.doePageControl4.ShowLabel = false;
            this.doePageControl4.ShowPage = true;
            this.doePageControl4.Size = new System.Drawing.Size(480, 365);
            this.doePageControl4.TabIndex = 0;
            this.doePageControl4.Text = "Xml Viewer";
            // 
            // summaryControl1
            // 
            this.summaryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.summaryControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.summaryControl1, "");
            this.summaryControl1.Location = new System.Drawing.Point(0, 0);
            this.summaryControl1.Name = "summaryControl1";
            this.summaryControl1.Size = new System.Drawing.Size(480, 365);
            this.summaryControl1.Summary = "";
            this.summaryControl1.TabIndex = 1;
            // 
            // JobJsTemplateEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl3);
            this.Controls.Add(this.doePageControl4);
            this.Controls.Add(this.doePageControl1);
            this.Controls.Add(this.doePageControl2);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "JobJsTemplateEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl1,
            this.doePageControl2,
            this.doePageControl3,
            this.doePageControl4});
            this.ShowSqlPage = true;
            this.Text = "JobJsTemplateEditForm";
            this.ActivePageChanged += new System.EventHandler(this.JobJsTemplateEditForm_ActivePageChanged);
            this.Controls.SetChildIndex(this.doePageControl2, 0);
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.Controls.SetChildIndex(this.doePageControl4, 0);
            this.Controls.SetChildIndex(this.doePageControl3, 0);
            this.doePageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
            this.panelControl9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDoc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmCreator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId.Properties)).EndInit();
            this.doePageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.doePageControl3.ResumeLayout(false);
            this.panelParametersGrid.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.panelButtonsBottom.ResumeLayout(false);
            this.panelColumnProperties.ResumeLayout(false);
            this.doePageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created by InitializeComponent; the methods above read the text fields,
        /// editors, grid and summary control directly instead of keeping separate copies.
        /// </summary>
        private Quest.Toad.Doe.Base.DoePageControl doePageControl1;
        private Quest.Toad.Doe.Base.DoePageControl doePageControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lbNamelb;
        private Quest.Toad.Doe.Base.DoePageControl doePageControl3;
        private DevExpress.XtraEditors.TextEdit txtId;
        private DevExpress.XtraEditors.TextEdit txtVersion;
        private DevExpress.XtraEditors.TextEdit txtName;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cmCreator;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.TextEdit cmGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit txtJobType;
        private DevExpress.XtraEditors.TextEdit txtSDoc;
        private DevExpress.XtraEditors.PanelControl panelControl9;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private Quest.Toad.Editor.EditorControl txtDoc;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private Quest.Toad.Editor.EditorControl txtComDoc;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private System.Windows.Forms.Panel panelColumnProperties;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridParameterProperties;
        private System.Windows.Forms.Panel panelParametersGrid;
        private System.Windows.Forms.Panel panelGrid;
        private Quest.Toad.Grid.ToadGridControl gridParameters;
        private System.Windows.Forms.Panel panelButtonsBottom;
        private DevExpress.XtraEditors.SimpleButton buttonAddColumn;
        private DevExpress.XtraEditors.SimpleButton buttonRemoveColumn;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private Quest.Toad.Editor.EditorControl txtEditControl;
        private Quest.Toad.Doe.Base.DoePageControl doePageControl4;
        private SummaryControl summaryControl1;

        #endregion
    }
}
