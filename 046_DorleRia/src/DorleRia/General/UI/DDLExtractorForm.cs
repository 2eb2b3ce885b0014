using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;

using DorleRia.General.UI.DevExHelpers;

namespace DorleRia.General.UI
{
    /// <summary>
    /// This class is a UI class that extracts the DDL. The form that is shown for this part is DDLExtractorForm.
    /// It contains all the code necessary to manage this form.
    /// </summary>
    public partial class DDLExtractorForm : XtraForm, IGUIDHelper
    {
        private TreeListNode m_RootNode;

        private IList<SQLObject> m_PosibleTypes;

        /// <summary>
        /// Flag that indicates if the help is used
        /// </summary>
        private bool m_UseHelpSystem;

        /// <summary>
        /// Variables used for the schema, constraint, database and subsystems levels.
        /// </summary>
        private TreeListNode _schemaLevelNode;
        private TreeListNode _constraintsNode;
        private TreeListNode _databaseLevelNode;
        private TreeListNode _subsystemLevelNode;
        private bool m_Generating;

        /// <summary>
        /// Initialize the ob;ject class with default (empty) settings
        /// </summary>
        public DDLExtractorForm()
        {
            InitializeComponent();
            MyInitialization();
        }


        /// <summary>
        /// Initialize the object class setting the event handlers needed
        /// </summary>
        private void MyInitialization()
        {
            btnBuild.Click += BuildScript;
            btnCancel.Click += Cancel;
            lstObjects.EnabledChanged += lstObjects_EnabledChanged;

            // Collapse is always refused. Together with ShowButtons = false, the tree always stays
            // fully expanded.
            lstObjects.BeforeCollapse += (sender, e) => e.CanCollapse = false;

            // Closing the form during generation goes through Cancel, so the Cancelled event fires
            // before the window goes away.
            this.FormClosing += (a, b) =>
            {
                if (m_Generating)
                {
                    Cancel(null, null);
                }
            };
            this.KeyDown += FormBaseFirst_KeyDown;
            m_UseHelpSystem = true;
            KeyPreview = true;
        }

        private void lstObjects_EnabledChanged(object sender, EventArgs e)
        {
            if (lstObjects.Enabled)
            {
                GridState.Enable(lstObjects);
            }
            else
            {
                GridState.Disable(lstObjects);
            }
        }

        /// <summary>
        /// Occur when some of the options are changed, checks if all the options are disabled,
        /// on that case disables the checked list, it won't use the dependences.
        /// </summary>
        private void chkDep_CheckedChanged(object sender, EventArgs e)
        {
            // A null sender means a call from the PosibleTypes setter rather than a user click. In
            // that case GetDependends is not invoked; only the enabled state of the list is
            // refreshed.
            if (sender != null)
            {
                GetDependends();
            }
            // The type list is usable only when at least one dependency option is on and the root
            // has level nodes left after empty levels were removed. m_RootNode must already exist,
            // so PosibleTypes has to be set before the checkboxes change.
            lstObjects.Enabled = (chkUsedBy.Checked || chkUses.Checked) && m_RootNode.Nodes.Count > 0;
        }

        /// <summary>
        /// Handles the click on button OK. The state is changed to the generating, 
        /// calls to finish function
        /// </summary>
        private void BuildScript(object sender, EventArgs e)
        {
            // Generating is set before Finished is raised, so handlers already see the "Stop"
            // caption and the generating state.
            Generating = true;
            OnFinish();
        }

        /// <summary>
        /// Handler for clicking the Cancel button
        /// </summary>
        private void Cancel(object sender, EventArgs e)
        {
            // Cancelled is raised only while generating. The form is always closed, whether or not
            // generation was running.
            if (m_Generating)
                OnCancel();

            Close();
        }

        /// <summary>
        /// Cause the OnCancel action
        /// </summary>
        public void OnCancel()
        {
            // Listeners are told first, then the form leaves generating mode and turns its
            // controls back on.
            OnCancelled();
            Generating = false;
            SetEnable(true);
        }

        /// <summary>
        /// Propagates the check state between the root node, the level nodes and the type nodes.
        /// </summary>
        private void lstObjects_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Checking or unchecking the root copies its state to every level node and every type
            // node, two levels deep.
            if (e.Node == m_RootNode)
            {
                foreach (TreeListNode node in m_RootNode.Nodes)
                {
                    node.Checked = e.Node.Checked;
                    foreach (TreeListNode n in node.Nodes)
                    {
                        n.Checked = e.Node.Checked;
                    }
                }
            }
            else if ((e.Node == _schemaLevelNode) || (e.Node == _constraintsNode) || (e.Node == _databaseLevelNode) || (e.Node == _subsystemLevelNode))
            {
                foreach (TreeListNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                }
                // The root counts as checked when the schema and constraint levels are checked and
                // either the database or the subsystem level is checked. Only one of those two
                // gets children, chosen by DbType in ChooseParentNode, so either one is enough.
                m_RootNode.Checked = _schemaLevelNode.Checked && _constraintsNode.Checked && (_databaseLevelNode.Checked || _subsystemLevelNode.Checked);
            }
            else
            {
                // The parent is first set to checked, then cleared below if any sibling is
                // unchecked. A level ends up checked only when every type under it is checked.
                // Setting the parent raises AfterCheckNode for that level, which pushes its state
                // back down to its children.
                e.Node.ParentNode.Checked = true;
                foreach (TreeListNode n in e.Node.ParentNode.Nodes)
                {
                    if (!n.Checked)
                    {
                        n.ParentNode.Checked = false;
                        break;
                    }
                }
                // Same root rule as for a level node. It has to be worked out again after any type
                // node changes, because the level's state may have just flipped.
                m_RootNode.Checked = _schemaLevelNode.Checked && _constraintsNode.Checked && (_databaseLevelNode.Checked || _subsystemLevelNode.Checked);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the flags that indicates if the drop statements are included 
        /// into the extraction. If this value is true then the drop statements are built
        /// for all objects.
        /// </summary>
        public bool IncludeDrop
        {
            get { return chkIncludeDrop.Checked; }
            set { chkIncludeDrop.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the flag that indicates if the permissions should be included 
        /// into the extraction. The permissions are included the generated values
        /// into the form, if this value is true.
        /// </summary>
        public bool IncludePermission
        {
            get { return chkIncludePermissions.Checked; }
            set { chkIncludePermissions.Checked = value; }
        }
        /// <summary>
        /// Get or set the include system objects variable
        /// </summary>
        public bool IncludeSystemObjects
        {
            get { return chkIncludeSystemObjects.Checked; }
            set { chkIncludeSystemObjects.Checked = value; }
        }

        /// <summary>
        /// Get or set if inclide Uses
        /// </summary>
        public bool Uses
        {
            get { return chkUses.Checked; }
            set { chkUses.Checked = value; }
        }
        /// <summary>
        /// Get or set if inclide UsedBy
        /// </summary>
        public bool UsedBy
        {
            get { return chkUsedBy.Checked; }
            set { chkUsedBy.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the value that identify the Generating mode.
        /// </summary>
        public bool Generating
        {
            get
            {
                return m_Generating;
            }
            set
            {
                m_Generating = value;
                // The same button is shown as "Stop" during generation and as "Cancel" otherwise.
                btnCancel.Text = value ? "Stop" : "Cancel";
            }
        }

        /// <summary>
        /// Gets the list of types continued into the list of objects to extract.
        /// If no object was select the lists isnt containing any object.
        /// The objects are <see cref="SQLObject"/> values.
        /// </summary>
        public IList<SQLObject> ReferencedTypes
        {
            get
            {
                // Each read walks the whole tree and builds a new list. An empty list means no
                // type node is checked.
                var v = new ReferencedTypesSelectOperation();
                lstObjects.NodesIterator.DoOperation(v);
                return v.ReferencedTypes;
            }
        }

        /// <summary>
        /// Gets the target database host
        /// </summary>
        public DBInd DbType { private get; set; }

        /// <summary>
        /// Posible types to set.
        /// </summary>
        public IList<SQLObject> PosibleTypes
        {
            get
            {
                return m_PosibleTypes;
            }
            set
            {
                // The value must not be null, because ToArray is called on it. Setting it rebuilds
                // the whole tree, and every node starts out checked.
                m_PosibleTypes = value;
                var cnso = new CNSOptions()
                {
                    FilterObjectTypes = m_PosibleTypes.ToArray(),
                    InstanceType = new WhoUseIt(ApplicationInd.TOAD, ManageModeInd.COMPARE, DBTypeInd.DB2)
                };
                List<SQLObjectItem> items =  ImageListsColl.GetDBObjectTypeList(cnso, DBInd.UDB, PLHelper.ResHelper);
                // The old nodes are cleared first so that a repeated assignment does not stack a
                // second tree under the old one.
                lstObjects.Nodes.Clear();

                ImageList images = new ImageList();
                images.Images.Add("dependentObjects", Properties.Resources.dependedObjects);
                int idx = images.Images.IndexOfKey("dependentObjects");
                // The root is appended with parent -1, which makes it top level. The four level
                // nodes are then hung under the root's index, all sharing the dependent-objects
                // image.
                m_RootNode = lstObjects.AppendNode(new object[] { "Available Dependent Object Types" }, -1, idx, idx, -1, CheckState.Checked);
                _schemaLevelNode = lstObjects.AppendNode(new object[] { "Schema-level objects" }, lstObjects.GetNodeIndex(m_RootNode), idx, idx, -1, CheckState.Checked);
                _constraintsNode = lstObjects.AppendNode(new object[] { "Contraints" }, lstObjects.GetNodeIndex(m_RootNode), idx, idx, -1, CheckState.Checked);
               
                _databaseLevelNode = lstObjects.AppendNode(new object[] { "Database-level objects" }, lstObjects.GetNodeIndex(m_RootNode), idx, idx, -1, CheckState.Checked);
                _subsystemLevelNode = lstObjects.AppendNode(new object[] { "Subsystem-level objects" }, lstObjects.GetNodeIndex(m_RootNode), idx, idx, -1, CheckState.Checked);
                foreach (var ii in items)
                {
                    images.Images.Add(ii.Name, ii.Icon);
                    idx = images.Images.IndexOfKey(ii.Name);
                    // Each type node goes under the level picked by ChooseParentNode and keeps its
                    // SQLObject in the second, hidden column.
                    lstObjects.AppendNode(new object[] { ii.Name, ii.ObjectType }, ChooseParentNode(ii.ObjectType), idx, idx, -1, CheckState.Checked);
                }

                // Level nodes with no types are deleted after all types are placed, so empty
                // groups are never shown.
                RemoveUnusedParentNodes(lstObjects);
                lstObjects.SelectImageList = images;
                lstObjects.ExpandAll();
                // A null sender refreshes the list's enabled state for the new tree without asking
                // for dependents.
                chkDep_CheckedChanged(null, null);
            }
        }

        /// <summary>
        /// Removes schema, constraints, database or subsystem nodes if children are not exists
        /// </summary>
        /// <param name="lstObjects">TreeList control</param>
        private void RemoveUnusedParentNodes(TreeList lstObjects)
        {
            // The array is built from the current fields, so it must run after the level nodes are
            // created in the PosibleTypes setter.
            var parentNodes = new[] { _schemaLevelNode, _constraintsNode, _databaseLevelNode, _subsystemLevelNode };

            foreach (var parentNode in parentNodes)
            {
                if (!parentNode.HasChildren)
                {
                    lstObjects.DeleteNode(parentNode);
                }
            }
        }

        /// <summary>
        /// Provides the parent node id for SQLObject
        /// </summary>
        /// <param name="objectType">SQLObject</param>
        /// <returns>Id of the parent node</returns>
        private int ChooseParentNode(SQLObject objectType)
        {
            // Types are grouped as schema objects, constraints, or database/subsystem-wide
            // objects.
            switch (objectType)
            {
                case SQLObject.FUNCTION:
                case SQLObject.GLOBALTEMPTABLE:
                case SQLObject.GLOBALTEMPTABLEINSTANCE:
                case SQLObject.INDEX:
                case SQLObject.INDEXTYPE:
                case SQLObject.LIBRARY:
                case SQLObject.MQT:
                case SQLObject.MODULE:
                case SQLObject.PACKAGE:
                case SQLObject.PROCEDURE:
                case SQLObject.SCHEMA:
                case SQLObject.SEQUENCE:
                case SQLObject.TABLE:
                case SQLObject.TABLEINSTANCE:
                case SQLObject.TRIGGER:
                case SQLObject.TYPE:
                case SQLObject.TYPEATTRIBUTES:
                case SQLObject.TYPEBODY:
                case SQLObject.TYPEMETHODS:
                case SQLObject.TYPEPARAMETERS:
                case SQLObject.TYPEPROCFUNC:
                case SQLObject.VARRAY:
                case SQLObject.VARRAYIEMLEM:
                case SQLObject.VIEW:
                    return _schemaLevelNode.Id;
                case SQLObject.FOREINKEY:
                case SQLObject.PRIKEY:
                case SQLObject.UNIQUE:
                case SQLObject.CHK_CONSTRAINT:
                    return _constraintsNode.Id;
                case SQLObject.BUFFERPOOL: //BufferPool
                case SQLObject.DATABASE:
                case SQLObject.DATABASEPARTITIONGROUP: //DB Part Group
                case SQLObject.DBPARTITION: // DB partition
                case SQLObject.DOMAIN: // Domain
                case SQLObject.EVENTMONITOR:
                case SQLObject.GENERICDATABASEOBJ: //Generic
                case SQLObject.GENERICDATABASEOBJTYPE: //Generic Type
                case SQLObject.ROLE:
                case SQLObject.SECURITYLABEL:
                case SQLObject.SECURITYLABELCOMPONENT:
                case SQLObject.SECURITYPOLICY:
                case SQLObject.STOGROUP: // STOGROUP
                case SQLObject.TABLESPACE: //TABLESPACE
                case SQLObject.USER: // USER
                case SQLObject.USERMAPPING:
                case SQLObject.VARIABLE:
                case SQLObject.WRAPPER:
                case SQLObject.XSROBJECT: // XSR
                case SQLObject.XSROBJECTCOMPONENT:
                case SQLObject.SERVER:
                case SQLObject.WORKLOAD:
                case SQLObject.SERVICECLASS:
                case SQLObject.TRUSTEDCONTEXT:
                case SQLObject.AUDITPOLICY:
                    // For UDB the database-wide types go under the subsystem level. For any other
                    // DbType they go under the database level. DbType must therefore be set before
                    // PosibleTypes.
                    if (this.DbType != DBInd.UDB)
                        return _databaseLevelNode.Id;
                    else
                        return _subsystemLevelNode.Id;
            }

            // Types not listed in any case get parent id 0.
            return 0;
        }
        #endregion
        #region IGUIDHelper Members

        /// <summary>
        /// Gets or sets the GUDI for this form
        /// </summary>
        public String GUID
        {
            // The id is fixed and used to find help for this form; assignments are ignored.
            get { return "495C0928-6A10-49b9-9752-38F85F9DBE61"; }
            set { }
        }
        /// <summary>
        /// Calls the help for the control and helps the help system to sit properly on z-order
        /// </summary>
        protected void DoHelp()
        {
            var iGUDIControl = DorleRia.General.UI.Help.HelpSystem.Instance.GetIGUIDControl(this);
            if (iGUDIControl != null)
                DorleRia.General.UI.Help.HelpSystem.Instance.ShowHelp(iGUDIControl.GUID, true);
        }
        private void FormBaseFirst_KeyDown(Object sender, KeyEventArgs e)
        {
            // F1 reaches this handler even when a child control has focus, because KeyPreview is
            // on.
            if ((e.KeyCode == Keys.F1) && m_UseHelpSystem)
            {
                DoHelp();
            }
        }
        #endregion

        /// <summary>
        /// Clear resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Event
        private event ThreadStart m_Finished;
        /// <summary>
        /// Occurs when the user asks to build the script.
        /// </summary>
        public event ThreadStart Finished
        {
            add { m_Finished += value; }
            remove { m_Finished -= value; }
        }

        private void OnFinish()
        {
            // Nothing is raised when no handler is attached.
            if(m_Finished != null)
                m_Finished();
        }

        private event ThreadStart m_Cancelled;
        /// <summary>
        /// Occurs when a running extraction is cancelled.
        /// </summary>
        public event ThreadStart Cancelled
        {
            add { m_Cancelled += value; }
            remove { m_Cancelled -= value; }
        }

        private void OnCancelled()
        {
            if(m_Cancelled != null)
                m_Cancelled();
        }
        #endregion

        /// <summary>
        /// Gets or sets the void method that generates dependend by and using items, removing and adding, the should be implemented as a function.
        /// </summary>
        public ThreadStart GetDependends { get; set; }

        /// <summary>
        /// Method for disable the control.
        /// </summary>
        /// <param name="enabled">Boolean value taht indicates if the control is enabled.</param>
        public void SetEnable(bool enabled)
        {
            // The options, the object list panel and the build button are switched together.
            pnlOptions.Enabled = pnlMain.Enabled = btnBuild.Enabled = enabled;
            // When enabling, the type list turns on only if a dependency option is checked.
            lstObjects.Enabled = enabled && (UsedBy || Uses);
        }

        /// <summary>
        /// Defines operation for the tree list, that checks what nodes is checked and introduce this kind in the ReferencedTypes list.
        /// </summary>
        private class ReferencedTypesSelectOperation : TreeListOperation
        {
            /// <summary>
            /// Gets an the list of referenced types for the ddl generation.
            /// </summary>
            public IList<SQLObject> ReferencedTypes { get; private set; }

            /// <summary>
            /// Initializes the class setting a new empty list.
            /// </summary>
            public ReferencedTypesSelectOperation()
            {
                ReferencedTypes = new List<SQLObject>();
            }

            /// <summary>
            /// Operation for the current node checking if the node is checked and is a type node that introduce the value into the list.
            /// </summary>
            /// <param name="node">Node to analyze.</param>
            public override void Execute(TreeListNode node)
            {
                // Level 2 holds the type nodes: root is level 0 and the group nodes are level 1.
                // The "Type" column holds the SQLObject stored when the node was appended.
                if (node.Level == 2 && node.Checked)
                    ReferencedTypes.Add((SQLObject) node.GetValue("Type"));
            }
        }
    }
}
