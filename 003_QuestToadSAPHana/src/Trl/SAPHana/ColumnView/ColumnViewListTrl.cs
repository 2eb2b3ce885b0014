/*
 * Lists a schema's column views. The constructor binds the ListColumnViews query to one schema,
 * and Init registers its SAP HANA text. CreateTrl turns each row into a ColumnViewTrl that carries
 * a ColumnViewData and the IS_COLUMN_VIEW flag. Absent values become empty strings, 0 or false.
 * The class also supplies folder and image values for the browser.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using System;
using Quest.Toad.SAPHana.Trl.Base;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.ColumnView
{
	/// <summary>
	/// Trl of List of Columns Views
	/// </summary>
	public sealed class ColumnViewListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// This query object is shared by every instance; Init adds its SAP HANA text.
        /// </summary>
        public static readonly Sql ListColumnViews = new Sql(typeof (ColumnViewListTrl), "ListColumnViews", "List column views.");
        /// <summary>
        /// Because the field is static, each new instance overwrites it, so it holds the schema of
        /// the most recently constructed list.
        /// </summary>
        static string m_schema;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="conn"></param>
        public ColumnViewListTrl(string schema, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ColumnViewListTrl), schema, null, null, null, conn), conn)
		{
			m_schema = schema;
			Sql = ListColumnViews;
			Parameters = new object[] {schema};
		}

        public static void Init()
        {
            // Only rows with IS_COLUMN_VIEW = 'TRUE' are returned. The left joins keep views that
            // have no ownership row or procedure dependency. PROCEDURE_NAME joins the base
            // procedure's schema and name with a dot.
            ListColumnViews.Add(@"select v.VIEW_NAME,v.SCHEMA_NAME,v.VIEW_OID,v.VIEW_TYPE,o.OWNER_NAME,v.IS_COLUMN_VIEW,BASE_SCHEMA_NAME || '.' || BASE_OBJECT_NAME as PROCEDURE_NAME from VIEWS v  left join OWNERSHIP o on o.OBJECT_TYPE='VIEW' AND v.SCHEMA_NAME = o.SCHEMA_NAME and v.VIEW_NAME = o.OBJECT_NAME left join OBJECT_DEPENDENCIES od on od.BASE_OBJECT_TYPE ='PROCEDURE' and od.DEPENDENT_OBJECT_TYPE ='VIEW' and od.DEPENDENT_SCHEMA_NAME = v.SCHEMA_NAME and od.DEPENDENT_OBJECT_NAME = v.VIEW_NAME  WHERE v.SCHEMA_NAME = {{StringQuote(?)}} and v.IS_COLUMN_VIEW = 'TRUE'  Order By v.VIEW_NAME", "SAP Hana", "1.0.0");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string schemaName = string.Empty;
            string viewName = string.Empty;
            string ownerName = string.Empty;
            string viewType= string.Empty;
            string SproName = string.Empty;
            bool IsColumnView = false;
            int viewID = 0;


            // These reads make no column-existence check, unlike GetStringFromFastRow; each value
            // is only tested for null.
            if (row["SCHEMA_NAME"] != null)
            {
                schemaName = row["SCHEMA_NAME"].ToString();
            }

            if (row["VIEW_NAME"] != null)
            {
                viewName = row["VIEW_NAME"].ToString();
            }

            if (row["VIEW_TYPE"] != null)
            {
                viewType = row["VIEW_TYPE"].ToString();
            }

            if (row["OWNER_NAME"] != null)
            {
                ownerName = row["OWNER_NAME"].ToString();
            }

            if (row["VIEW_OID"] != null)
            {
                // A non-numeric VIEW_OID leaves viewID at 0; TryParse for IS_COLUMN_VIEW accepts
                // "TRUE" because it ignores case.
                Int32.TryParse(row["VIEW_OID"].ToString(), out viewID);
            }

            if (row["IS_COLUMN_VIEW"] != null)
            {
                Boolean.TryParse(row["IS_COLUMN_VIEW"].ToString(), out IsColumnView);
            }

            if (row["PROCEDURE_NAME"] != null)
            {
                SproName = row["PROCEDURE_NAME"].ToString();
            }

            var data = new ColumnViewData
            {
                ViewType = viewType,
                SchemaName = schemaName,
                ViewID = viewID,
                ViewName = viewName,
                Procedure = SproName,
            };

            // Is_Column_View is set after construction because the ColumnViewTrl constructor does
            // not take it.
            return new ColumnViewTrl(schemaName, viewName, ownerName, data, Connection) { Is_Column_View = IsColumnView };
        }

        public override string Description
        {
            get
            {
                return "List of Views";
            }
        }

        public override string Name
        {
            get
            {
                return "Views";
            }
        }

        /// <summary>
        /// These ITrlType values place the list inside a schema, with no parent description and no
        /// subfolder.
        /// </summary>
        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

		
		/// <summary>
		/// Uses the same image index as ColumnViewTrl.
		/// </summary>
		public int ImageIndex
		{
            get { return 115; }
		}

        public int SelectedImageIndex
		{
            get { return 115; }
		}

        public int StateImageIndex
		{
			get { return -1; }
        }
    }
}
