/*
 * Base for Trls that load their rows in the background into a named FastTable and show them
 * through a control callback. BackgroundData connects if needed and lets the subclass define
 * columns in BuildColumnSet. It then puts the table into the shared dataSet in place of any table
 * of the same name, and lets PopulateDataSet fill it. Show passes this Trl and the previous
 * control to the callback. ImageIndex and SelectedImageIndex both come from GetImageIndex, while
 * StateImageIndex is always -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Trl;
using Quest.Toad.Dov;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Summary description for BaseObjectModelTrl.
    /// </summary>
    public abstract class BaseObjectModelTrl : BackgroundCachedTrl, ITrlImages
    {
        private ControlCreationCallback ctrlCreationCallback;

        /// <summary>
        /// Created on first load and kept across loads; each load replaces only the table named
        /// after Name.
        /// </summary>
        protected FastSet dataSet;

        /// <summary>
        /// Chains with a null name and no callback, so Show returns null for such Trls unless a
        /// subclass overrides it.
        /// </summary>
        protected BaseObjectModelTrl(string trl, IConnection conn)
            : this(trl, conn, null, null, null)
        {
        }

        protected BaseObjectModelTrl(string trl, IConnection conn, string name, ControlCreationCallback ctrlCreationCallback)
            : base(trl, conn)
        {
            this.Name = name;
            this.ctrlCreationCallback = ctrlCreationCallback;
        }

        protected BaseObjectModelTrl(string trl, IConnection conn, string name, ControlCreationCallback ctrlCreationCallback, Object parentObjectRef)
            : base(trl, conn)
        {
            this.Name = name;
            this.ctrlCreationCallback = ctrlCreationCallback;
            this.parentObjectRef = parentObjectRef;
        }

        protected override object BackgroundData
        {
            get
            {
                if (!Connection.Connected)
                {
                    Connection.Connect();
                }

                FastTable table = new FastTable();
                table.TableName = Name;
                BuildColumnSet(table);
                table.Clear();

                if (dataSet == null) dataSet = new FastSet();
                // Removing any table of the same name first keeps one table per name in dataSet
                // across reloads.
                if (dataSet.Tables.Contains(table.TableName)) dataSet.Tables.Remove(table.TableName);

                dataSet.Tables.Add(table);

                PopulateDataSet(dataSet);

                return table;
            }
        }

        protected virtual int GetImageIndex()
        {
            return -1;
        }

        protected virtual void BuildColumnSet(FastTable dataTable)
        {
        }

        protected virtual void PopulateDataSet(FastSet dataSet)
        {

        }

        protected object[] parameters;
        object parentObjectRef;

        public object[] Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        public string RhsInvocationPointName
        {
            get
            {
                return GetRhsInvocationPointName();
            }
        }

        public object ParentObjectRef
        {
            get { return parentObjectRef; }
        }

        protected virtual string GetRhsInvocationPointName()
        {
            return "";
        }

        public FastTable GridDataTable
        {
            get
            {
                // Data is expected to be the table produced by BackgroundData; when it is not a
                // FastTable, a new empty table is returned on each access rather than null.
                FastTable table = Data as FastTable;

                if (table == null)
                {
                    return new FastTable();
                }

                return table;
            }
        }

        public Control Show()
        {
            return Show(null);
        }

        public virtual Control Show(Control old)
        {
            if (ctrlCreationCallback != null)
            {
                try
                {
                    Control ctrl = ctrlCreationCallback(this, old);

                    // Only a newly made container that implements ISimpleExtensible is wrapped; a
                    // control reused as old is skipped.
                    if (ctrl is ContainerControl && ctrl is ISimpleExtensible && ctrl != old)
                    {
                        new SimpleExtensible((ContainerControl)ctrl, Connection);
                    }

                    return ctrl;
                }
                catch (Exception ex)
                {
                    // A failure in the callback or in the wrapping is shown as an ExceptionControl
                    // instead of propagating to the caller.
                    return new ExceptionControl(ex);
                }
                    
            }

            return null;
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return GetImageIndex();
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return GetImageIndex();
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion
    }
}
