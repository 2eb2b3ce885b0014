/*
 * A user control wrapping an image combo box that loads its items from a query when Sql is
 * assigned and gives each item an image. The setter chooses the Trl's connection, or
 * Global.CurrentConnection when there is no Trl, and calls FillItems. For each row,
 * CreateItemObject supplies the item value, and ImageIndex maps the IdentifyField column's text
 * through ValueImageIndexPair to an index in Global.ImageList. Trl, Parameters, IdentifyField and
 * ValueImageIndexPair must be set before Sql, because loading happens inside the setter.
 */
namespace Quest.Toad.SAP.Doe.Base.Controls
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    using Quest.Toad.Controls;
    using Quest.Toad.Db;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    #endregion

    #region Class SqlFetchImageComboBoxEditControl
    public class SqlFetchImageComboBoxEditControl : BaseUserControl
    {
        #region Public Properties
        public Sql Sql
        {
            get { return this.sql; }
            set
            {
                // A null query is ignored and the current items remain.
                if (value == null)
                {
                    return;
                }
                this.sql = value;
                // In the designer the query is stored but not run.
                if (Global.InDesignMode)
                {
                    return;
                }

                IConnection con = Global.CurrentConnection;
                // A set Trl supplies the connection; otherwise the global current connection is
                // used.
                if (this.Trl == null)
                {
                    con = Global.CurrentConnection;
                }
                else
                {
                    con = this.Trl.Connection;
                }

                // Without a connection the query is kept but no items are loaded.
                if (con == null)
                {
                    return;
                }

                this.Connection = con;

                this.FillItems();
            }
        }

        public ITrl Trl
        {
            get { return this.trl; }
            set { this.trl = value; }
        }

        public IConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        public object[] Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        public string IdentifyField
        {
            get { return this.identifyField; }
            // Null is stored as an empty string so ImageIndex can compare it without a null check;
            // empty means items get no image.
            set { this.identifyField = (null == value) ? string.Empty : value; }
        }

        /// <summary>
        /// Maps the text of the IdentifyField column to an image index; it is read for every row
        /// whenever IdentifyField is not empty.
        /// </summary>
        public Dictionary<string, int> ValueImageIndexPair
        {
            get { return this.valueImageIndexPair; }
            set { this.valueImageIndexPair = value; }
        }

        public ImageComboBoxEdit ImageComboBoxEdit
        {
            get { return this.imageComboBoxEdit; }
        }

        /// <summary>
        /// The text currently shown in the editor.
        /// </summary>
        public String SelectedText
        {
            get { return this.ImageComboBoxEdit.Text; }
        }
        #endregion

        public SqlFetchImageComboBoxEditControl()
        {
            this.InitializeComponent();
            // Both image sizes use Global.ImageList, so the indexes in ValueImageIndexPair refer
            // to that list.
            this.imageComboBoxEdit.Properties.LargeImages = Global.ImageList;
            this.imageComboBoxEdit.Properties.SmallImages = Global.ImageList;
        }

        #region Members

        private void FillItems()
        {
            // Clearing first makes each query assignment replace the items.
            this.imageComboBoxEdit.Properties.Items.Clear();
            IDataReader reader = this.Connection.Query(this.Sql.Version(this.Connection, false).Sql, this.Parameters);
            while (reader.Read())
            {
                object item = CreateItemObject(reader);
                if (item != null)
                {
                    // The item's ToString text is the description, the item itself the value, and
                    // the image index -1 shows no image.
                    ImageComboBoxItem imageItem = new ImageComboBoxItem(item.ToString(), item, this.ImageIndex(reader));
                    this.imageComboBoxEdit.Properties.Items.Add(imageItem);
                }
            }
            reader.Close();
            reader.Dispose();
        }

        /// <summary>
        /// By default the value is the text of column 0; returning null from an override skips the
        /// row.
        /// </summary>
        protected virtual object CreateItemObject(IDataReader reader)
        {
            String itemText = reader.GetString(0);
            return itemText;
        }

        /// <summary>
        /// Example: IdentifyField "STATUS", a row whose STATUS is "A" and a map {"A": 3} give 3,
        /// while "B", missing from the map, gives -1; a DBNull cell becomes the key "" through
        /// ToString.
        /// </summary>
        private int ImageIndex(IDataReader reader)
        {
            if (this.IdentifyField.Equals(String.Empty))
            {
                return -1;
            }
            String identifyFeilidVal = reader[this.IdentifyField].ToString();
            if (!this.ValueImageIndexPair.ContainsKey(identifyFeilidVal))
            {
                return -1;
            }
            return (this.ValueImageIndexPair[identifyFeilidVal]);
        }
        #endregion

        #region Private Fields

        private Sql sql;
        private ITrl trl;
        private IConnection connection;
        private object[] parameters;
        private string identifyField = string.Empty;
        private Dictionary<string, int> valueImageIndexPair;
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private ImageComboBoxEdit imageComboBoxEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.imageComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageComboBoxEdit
            // 
            this.imageComboBoxEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.imageComboBoxEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.imageComboBoxEdit, "");
            this.imageComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.imageComboBoxEdit.Name = "imageComboBoxEdit";
            this.imageComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBoxEdit.Size = new System.Drawing.Size(280, 21);
            this.imageComboBoxEdit.TabIndex = 0;
            // 
            // SqlFetchImageComboBoxEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imageComboBoxEdit);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SqlFetchImageComboBoxEditControl";
            this.Size = new System.Drawing.Size(280, 22);
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
    #endregion Class SqlFetchImageComboBoxEditControl
}
