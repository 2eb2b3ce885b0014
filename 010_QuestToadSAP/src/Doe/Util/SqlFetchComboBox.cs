/*
 * A combo box that fills its drop-down list from a database query as soon as its Sql property is
 * assigned. The setter stores the query, picks a connection (the Trl's if a Trl is set, otherwise
 * Global.CurrentConnection) and calls FillItems. FillItems reads every row and adds whatever
 * CreateItemObject returns. Trl and Parameters must therefore be set before Sql, because the query
 * runs inside the Sql setter.
 */
namespace Quest.Toad.SAP.Doe.Base.Controls
{
    #region Using Directives

    using System;
    using System.Data;
    
    using Quest.Toad.Db;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    using DevExpress.XtraEditors;
    #endregion

    #region Class SqlFetchComboBox

    public class SqlFetchComboBox : ComboBoxEdit
    {
        #region Private Fields

        private Sql sql;
        private ITrl trl;
        private IConnection connection;
        private object[] parameters;

        #endregion

        #region Public Properties

        public Sql Sql
        {
            get { return this.sql; }
            set
            {
                // A null query is ignored, so the previous query and the items loaded for it stay
                // in place.
                if (value == null)
                {
                    return;
                }
                this.sql = value;
                // In the designer the query is stored but never run.
                if (Global.InDesignMode)
                {
                    return;
                }

                IConnection con = Global.CurrentConnection;
                // A set Trl supplies the connection; the global current connection is only the
                // fallback when Trl is null.
                if (this.Trl == null)
                {
                    con = Global.CurrentConnection;
                }
                else
                {
                    con = this.Trl.Connection;
                }

                // With no connection the query is kept but the list is left as it was.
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

        #endregion

        #region Private Members

        private void FillItems()
        {
            // Clearing first makes each assignment of Sql replace the items rather than append to
            // them.
            this.Properties.Items.Clear();
            // The Sql text of the Version chosen for this connection is run with Parameters, which
            // may be null for a query without parameters.
            IDataReader reader = this.Connection.Query(this.Sql.Version(this.Connection, false).Sql, this.Parameters);
            while (reader.Read())
            {
                object item = CreateItemObject(reader);
                if (item != null)
                {
                    this.Properties.Items.Add(item);
                }
            }
            // The reader is closed only after every row has been turned into an item.
            reader.Close();
            reader.Dispose();
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// By default an item is the text of column 0 of the current row; overrides can build
        /// richer objects, and returning null skips the row.
        /// </summary>
        protected virtual object CreateItemObject(IDataReader reader)
        {
            string itemText = reader.GetString(0);
            return itemText;
        }
        #endregion
    }
    #endregion Class SqlFetchComboBox
}
