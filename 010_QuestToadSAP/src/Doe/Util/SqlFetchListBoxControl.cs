/*
 * A user control wrapping a list box that loads items from a query when Sql is assigned. Unlike
 * the other fetch controls, the setter drops the assignment entirely (not even storing it) in
 * design mode or while Trl is unset, so Trl must be assigned first. Connection is worked out on
 * each read from the Trl's connection, falling back to Global.CurrentConnection. Load_Items clears
 * the list and adds each non-null result of CreateItemObject.
 */
namespace Quest.Toad.SAP.Doe.Base.Controls
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using Quest.Toad.Controls;
    using Quest.Toad.Db;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    #endregion

    #region Class SqlFetchListBox

    public class SqlFetchListBoxControl : BaseUserControl
    {
        #region Public Properties

        public Sql Sql
        {
            get { return this.sql; }
            set
            {
                // These checks come before the query is stored, so an early assignment is lost
                // rather than deferred; setting Trl later does not load anything.
                if (Global.InDesignMode)
                {
                    return;
                }
                if (this.Trl == null)
                {
                    return;
                }

                if (value == null)
                {
                    return;
                }
                this.sql = value;
                this.Load_Items();
            }
        }

        public ITrl Trl
        {
            get { return this.trl; }
            // Null is ignored, so once set Trl stays non-null, which the Connection getter depends
            // on.
            set
            {
                if (value == null)
                {
                    return;
                }
               this.trl = value;
            }
        }

        public IConnection Connection
        {
            get 
            {
                if (Global.InDesignMode)
                {
                    return null;
                }

                // Prefers the Trl's connection and falls back to the global one; Trl is read
                // without a null check, so this is valid only after Trl is set, as it is whenever
                // Load_Items runs from the Sql setter.
                IConnection con = this.Trl.Connection != null 
                    ? this.Trl.Connection : Global.CurrentConnection;
                return con; 
            }
        }

        public ListBoxControl ListBoxControl
        {
            get { return this.listBoxControl; }
        }

        public object[] Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }
        #endregion

        #region Constructors
        public SqlFetchListBoxControl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Private Members

        private void Load_Items()
        {
            IConnection connection = this.Connection;
            // With no connection the list is left as it was, since Clear comes after this check.
            if (connection == null)
            {
                return;
            }
            this.ListBoxControl.Items.Clear();
            // The connection is read once into a local, so Version and Query both use the same
            // connection.
            IDataReader reader = connection.Query(this.Sql.Version(connection, false).Sql, this.Parameters);
            while (reader.Read())
            {
                object item = CreateItemObject(reader);
                if (item != null)
                {
                    this.ListBoxControl.Items.Add(item);
                }
            }
            reader.Close();
            reader.Dispose();
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// By default an item is the text of column 0; returning null from an override skips the
        /// row.
        /// </summary>
        protected virtual object CreateItemObject(IDataReader reader)
        {
            String itemText = reader.GetString(0);
            return itemText;
        }
        #endregion

        #region Private Fields

        private Sql sql;
        private ITrl trl;
        private object[] parameters;
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private ListBoxControl listBoxControl;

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
            this.listBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            this.SuspendLayout();
            // 
            // listBoxControl
            // 
            this.listBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.listBoxControl, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxControl, "");
            this.listBoxControl.Location = new System.Drawing.Point(0, 0);
            this.listBoxControl.Name = "listBoxControl";
            this.listBoxControl.Size = new System.Drawing.Size(153, 202);
            this.listBoxControl.TabIndex = 0;
            // 
            // SqlFetchListBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SqlFetchListBox";
            this.Size = new System.Drawing.Size(153, 202);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
    #endregion Class SqlFetchListBoxControl
}
