/*
 * Represents one column view and keeps the ColumnViewData from its list row. It builds drop SQL
 * through SAPHanaSqlBuilder and clones itself from its parsed trl string. It lists its columns by
 * running the view-columns query through a ColumnListTrl. Views flagged as system objects go under
 * a "System Views" subfolder.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Trl.SAPHana.ColumnView
{
	/// <summary>
	/// Trl for a Column View
	/// </summary>
	public sealed class ColumnViewTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlColumnList
	{
        private ColumnViewData m_Data;
        
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="name"></param>
		/// <param name="owner"></param>
		/// <param name="data"></param>
		/// <param name="conn"></param>
        public ColumnViewTrl(string schema, string name, string owner, object data, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ColumnViewTrl), schema, name, owner, data, conn), conn)
		{
			Name = name;
            m_Data = (ColumnViewData)data;
        }

        public ColumnViewData ViewData 
        { 
            get { return m_Data; }
        }

        public bool Is_Column_View { get; set; }

        public override string Description
		{
			get { return Global.GetString("View - ") + Parser.DatabaseObject; }
		}

		public override string SubFolder
		{
			get
			{
				if (!SystemObject)
					return null;
				return Global.GetString("System Views");
			}
		}

		public override int ImageIndex
		{
            get { return 115; }
		}

        #region ITrlDrop Members
		public string GetDropSql(object options)
		{
            // Batch is turned off before DropView, and ToString returns the single statement that
            // was built.
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection) { Batch = false };

            builder.DropView(this);
			return builder.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
        }
        #endregion
        #region ICloneable Members

        public object Clone()
		{
            // The clone receives the same ColumnViewData reference; Is_Column_View is not carried
            // over, so on the clone it is false.
            return new ColumnViewTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), m_Data, Connection);
        }

        #endregion
        
        /// <summary>
        /// Const the TrlCollection for the trl if not done before.
        /// </summary>
        /// <returns></returns>
        public override TrlCollection GetTrls()
        {
            // Only defers to the base implementation.
            return base.GetTrls();
        }

        public TrlCollection GetColumnTrls()
        {
            // A null parent gives the resulting ColumnTrl objects no parent object; the list runs
            // SqlListViewColumns with schema and view name as parameters and "VIEW" as the column
            // type.
            var trl = new Trl.SAPHana.Column.ColumnListTrl(null, Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection, CommonSql.SqlListViewColumns);
            return trl.GetTrls();
        }
	}
}
