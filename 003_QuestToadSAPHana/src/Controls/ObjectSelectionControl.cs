/*
 * A WinForms user control where the user picks a schema, an object type and an object from three
 * image combo boxes, backed by an ObjectSelectionData model. LoadDatabase stores the model, fills
 * the schema and type lists, and binds each combo's EditValue to a model property, so every pick
 * is written straight into the model. When the schema or type changes, the model reloads its
 * object list and calls back through ObjectTrlCollectionChanged, and the callback refills the
 * object combo. Callers can append extra layout rows, and GetErrorCollection maps the model's
 * validation errors onto the combo that caused each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Controls {
    internal class ObjectSelectionControl : BaseUserControl {
        /// <summary>
        /// Null until LoadDatabase runs; OnLoad and GetErrorCollection both check for that and do
        /// nothing without a model.
        /// </summary>
        private ObjectSelectionData dataContext;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private ImageComboBoxEdit listObjects;
        private ImageComboBoxEdit listSchema;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem objectLayoutItem;
        private ImageComboBoxEdit listObjectType;
        private LayoutControlItem objectTypeLayoutItem;

        public ObjectSelectionData DataContext {
            get { return dataContext; }
        }

        /// <summary>
        /// Any visibility other than Always reads as false, so OnlyInCustomization also counts as
        /// hidden.
        /// </summary>
        public bool ShowObjectTypeItem {
            get { return objectTypeLayoutItem.Visibility == LayoutVisibility.Always; }
            set { objectTypeLayoutItem.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never; }
        }

        public bool ShowObjecItem {
            get { return objectLayoutItem.Visibility == LayoutVisibility.Always; }
            set { objectLayoutItem.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never; }
        }

        public string ObjectItemCaption {
            get { return objectLayoutItem.Text; }
            set { objectLayoutItem.Text = value; }
        }

        public bool SchemaEnable {
            get { return listSchema.Enabled; }
            set { listSchema.Enabled = value; }
        }

        public ObjectSelectionControl() {
            InitializeComponent();
            // One shared image list lets the ImageIndex of Trl items and the IconIndex of type
            // entries resolve against the same images in all three combos.
            listObjectType.Properties.SmallImages = listObjectType.Properties.LargeImages = 
                listObjects.Properties.SmallImages = listObjects.Properties.LargeImages =
                    listSchema.Properties.SmallImages = listSchema.Properties.LargeImages = GlobalImageListManager.ImageList;
        }
       
        public virtual void LoadDatabase(ObjectSelectionData model) {
            dataContext = model;
            // This is an assignment, not a subscription, so a model serves only the last control
            // that loaded it.
            dataContext.ObjectTrlCollectionChanged = collection => {
                listObjects.Properties.Items.Clear();
                foreach (var trl in collection)
                    listObjects.Properties.Items.Add(new ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
                // Selecting index 0 goes through the listObjects binding, so the model's
                // SelectedObjectTrl becomes the first object of the new list; an empty list
                // selects nothing here.
                if (listObjects.Properties.Items.Count > 0)
                    listObjects.SelectedIndex = 0;
            };
            // UnDisplayObjectTypeCollection is read only here, so it must be set before
            // LoadDatabase; a type is skipped when its Type.ToString() matches an entry exactly.
            foreach (var info in ObjectTypeData.GetObjectTypeList()) {
                if (UnDisplayObjectTypeCollection != null && UnDisplayObjectTypeCollection.Any(w => w == info.Type.ToString()))
                    continue;
                listObjectType.Properties.Items.Add(new ImageComboBoxItem(info.Name, info.Type, info.IconIndex));
            }
            // Each item's value is the ITrl itself, so the binding can match the model's
            // SelectedSchemaTrl object against an item.
            foreach (var trl in dataContext.SchemaCollection)
                listSchema.Properties.Items.Add(new ImageComboBoxItem(trl.Name, trl, trl.ImageIndex()));
            // WinForms allows one binding per control property, and adding a second EditValue
            // binding would throw, so the old one is cleared first.
            listSchema.DataBindings.Clear();
            // OnPropertyChanged writes to the model on every EditValue change rather than on
            // validation, so the SelectedSchemaTrl setter, with its object refresh, runs as soon
            // as the user picks.
            this.listSchema.DataBindings.Add(new Binding("EditValue", dataContext, "SelectedSchemaTrl",
                true, DataSourceUpdateMode.OnPropertyChanged));
            listObjectType.DataBindings.Clear();
            this.listObjectType.DataBindings.Add(new Binding("EditValue", dataContext, "ObjectType",
                true, DataSourceUpdateMode.OnPropertyChanged));
            this.listObjects.DataBindings.Clear();
            this.listObjects.DataBindings.Add(new Binding("EditValue", dataContext, "SelectedObjectTrl",
                true, DataSourceUpdateMode.OnPropertyChanged));
            
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (dataContext != null) {
                // The check is on the schema list while the index is set on the object list; both
                // tests read the same property.
                if (dataContext.SelectedObjectTrl == null && listSchema.Properties.Items.Count > 0) {
                    if(dataContext.SelectedObjectTrl == null)
                        listObjects.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// A given binding replaces every binding the control already has; the new item is added to
        /// the root group, after the built-in schema, type and object rows.
        /// </summary>
        public virtual LayoutControlItem AddControl(Control control, string title, Binding binding = null) {
            if (binding != null) {
                control.DataBindings.Clear();
                control.DataBindings.Add(binding);
            }
            LayoutControlItem item = layoutControlGroup1.AddItem();
            item.Text = title;
            item.Control = control;
            return item;
        }

        /// <summary>
        /// The caption is hidden and the text is shown by the label itself, so the label takes the
        /// full row width.
        /// </summary>
        public virtual LayoutControlItem AddLable(string title) {
            LayoutControlItem item = AddControl(new LabelControl {Text = title}, "", null);
            item.TextVisible = false;
            return item;
        }

        public void AddLayoutItem(LayoutControlItem item) {
            layoutControlGroup1.AddItem(item);
        }

        public virtual string[] UnDisplayObjectTypeCollection { get; set; }

        /// <summary>
        /// Only the first error for each of the two property names is used, and each becomes a
        /// ScriptError tied to listSchema or listObjects; other property names are ignored, and
        /// with no model the collection stays empty.
        /// </summary>
        public virtual ScriptErrorCollection GetErrorCollection(DoePageControl control) {
            ScriptErrorCollection collection = new ScriptErrorCollection();
            if (dataContext != null) {
                IEnumerable<ErrorInfo> error = dataContext.GetErrorMessageList();
                ErrorInfo info = error.FirstOrDefault(w => w.PropertyName == "SelectedSchemaTrl");
                if (info != null) {
                    ScriptError scriptError = new ScriptError(info.Title, info.Message, control, listSchema, null);
                    collection.Add(scriptError);
                }
                info = error.FirstOrDefault(w => w.PropertyName == "SelectedObjectTrl");
                if (info != null) {
                    ScriptError scriptError = new ScriptError(info.Title, info.Message, control, listObjects, null);
                    collection.Add(scriptError);
                }
            }
            return collection;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.listObjectType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.listObjects = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.listSchema = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.objectLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.objectTypeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listObjectType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectTypeLayoutItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.listObjectType);
            this.layoutControl.Controls.Add(this.listObjects);
            this.layoutControl.Controls.Add(this.listSchema);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(484, 105);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // listObjectType
            // 
            this.listObjectType.Location = new System.Drawing.Point(74, 36);
            this.listObjectType.Name = "listObjectType";
            this.listObjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.listObjectType.Size = new System.Drawing.Size(398, 20);
            this.listObjectType.StyleController = this.layoutControl;
            this.listObjectType.TabIndex = 1;
            // 
            // listObjects
            // 
            this.listObjects.Location = new System.Drawing.Point(74, 60);
            this.listObjects.Name = "listObjects";
            this.listObjects.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.listObjects.Size = new System.Drawing.Size(398, 20);
            this.listObjects.StyleController = this.layoutControl;
            this.listObjects.TabIndex = 2;
            //
            // listSchema
            // 
            this.listSchema.Location = new System.Drawing.Point(74, 12);
            this.listSchema.Name = "listSchema";
            this.listSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.listSchema.Size = new System.Drawing.Size(398, 20);
            this.listSchema.StyleController = this.layoutControl;
            this.listSchema.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.objectLayoutItem,
            this.objectTypeLayoutItem});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 105);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.listSchema;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(464, 24);
            this.layoutControlItem1.Text = "Schema";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(59, 13);
            // 
            // objectLayoutItem
            // 
            this.objectLayoutItem.Control = this.listObjects;
            this.objectLayoutItem.CustomizationFormText = "layoutControlItem2";
            this.objectLayoutItem.Location = new System.Drawing.Point(0, 48);
            this.objectLayoutItem.Name = "objectLayoutItem";
            this.objectLayoutItem.Size = new System.Drawing.Size(464, 37);
            this.objectLayoutItem.Text = "Object";
            this.objectLayoutItem.TextSize = new System.Drawing.Size(59, 13);
            //
            // objectTypeLayoutItem
            // 
            this.objectTypeLayoutItem.Control = this.listObjectType;
            this.objectTypeLayoutItem.CustomizationFormText = "Object Type";
            this.objectTypeLayoutItem.Location = new System.Drawing.Point(0, 24);
            this.objectTypeLayoutItem.Name = "objectTypeLayoutItem";
            this.objectTypeLayoutItem.Size = new System.Drawing.Size(464, 24);
            this.objectTypeLayoutItem.Text = "Object Type";
            this.objectTypeLayoutItem.TextSize = new System.Drawing.Size(59, 13);
            // 
            // ObjectSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "ObjectSelectionControl";
            this.Size = new System.Drawing.Size(484, 105);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listObjectType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectTypeLayoutItem)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
