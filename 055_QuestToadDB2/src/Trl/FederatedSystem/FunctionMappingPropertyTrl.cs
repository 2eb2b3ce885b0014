/*
 * Loads the property sheet for one DB2 federated function mapping through a query on
 * SYSCAT.FUNCMAPPINGS keyed by mapping name. Init must fill the shared static Sql before any
 * instance is built, because the constructor copies it. The constructor picks the query parameter
 * from the location path. When the query finishes, the QueryDone handler rewrites the FUNCNAME
 * value in the first row. SetColumnCaptions labels the columns, and GetControl hands this node to
 * a property view control.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	internal sealed class FunctionMappingPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		/// <summary>
		/// The single ? placeholder is bound to the value chosen in the constructor; WITH UR reads
		/// at uncommitted-read isolation, so the catalog lookup does not wait on row locks.
		/// </summary>
		private const string strFunctionMappingProperty
			= @"
SELECT FUNCTION_MAPPING, FUNCID, FUNCSCHEMA, FUNCNAME,
    SPECIFICNAME, SERVERNAME, SERVERTYPE, SERVERVERSION, WRAPNAME, 
    CREATE_TIME, REMARKS, DEFINER
FROM SYSCAT.FUNCMAPPINGS
WHERE FUNCTION_MAPPING = ?
FOR FETCH ONLY WITH UR";

		private static Sql sqlFunctionMappingProperty;
		private readonly string m_HelpId;

		public FunctionMappingPropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlFunctionMappingProperty;
			Name = DB2Captions.Properties;
			m_HelpId = "1003";

			TrlParser parser = new TrlParser(trl);
			// Parameter choice by Extra length: four or more segments bind Extra[3], two or three
			// bind Extra[1], and a null Extra or a single segment falls back to DatabaseObject.
			// For example, an Extra of length 2 binds Extra[1], and one of length 5 binds
			// Extra[3].
			if (parser.Extra != null && parser.Extra.Length > 1)
			{
				if (parser.Extra.Length > 3)
					Parameters = new object[] { parser.Extra[3] };
				else
					Parameters = new object[] { parser.Extra[1] };
			}
			else
				Parameters = new object[] { parser.DatabaseObject };

            QueryDone += new EventHandler(FunctionMappingPropertyTrl_QueryDone);
		}

		public static void Init()
		{
			sqlFunctionMappingProperty = new Sql(typeof(FunctionMappingPropertyTrl), "FunctionMappingProperty", "Function Mapping Property"
				, strFunctionMappingProperty, "DB2", "8.1");
		}

        /// <summary>
        /// Only the first row is examined, and a missing table or empty result leaves nothing to
        /// change. Each occurrence of SYSIBM.TIMESTMP in FUNCNAME is replaced, so SYSIBM.TIMESTMP
        /// becomes SYSIBM.TIMESTAMP; the edit sits between BeginLoadData and EndLoadData.
        /// </summary>
        void FunctionMappingPropertyTrl_QueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null)
                return;

            table.BeginLoadData();
            if (table.Rows.Count > 0)
            {
                FastRow row = table.Rows[0];
                string funcName = row["FUNCNAME"].ToString();
                if (funcName.Contains("SYSIBM.TIMESTMP"))
                {
                    row["FUNCNAME"] = funcName.Replace("SYSIBM.TIMESTMP", "SYSIBM.TIMESTAMP");
                }
            }
            table.EndLoadData();
        }

		protected override Control GetControl(Control previous)
		{
			BasePropertyViewControl bsvc = BasePropertyViewControl.CheckControl(this, previous);
			bsvc.Trl = this;
			return bsvc;
		}

		/// <summary>
		/// DEFINER is selected by the query but gets no caption here.
		/// </summary>
		protected override void SetColumnCaptions(FastTable table)
		{
			TrlUtil.SetColumnCaption(table, "FUNCTION_MAPPING", DB2Captions.Name);
			TrlUtil.SetColumnCaption(table, "FUNCID", DB2Captions.FunctionID);
			TrlUtil.SetColumnCaption(table, "FUNCSCHEMA", DB2Captions.FunctionSchema);
			TrlUtil.SetColumnCaption(table, "FUNCNAME", DB2Captions.FunctionName);

			TrlUtil.SetColumnCaption(table, "SPECIFICNAME", DB2Captions.SpecificName);
			TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.Server);
			TrlUtil.SetColumnCaption(table, "SERVERTYPE", DB2Captions.ServerType);
			TrlUtil.SetColumnCaption(table, "SERVERVERSION", DB2Captions.ServerVersion);
			TrlUtil.SetColumnCaption(table, "WRAPNAME", DB2Captions.WrapperName);
			TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);
		}

		#region ITrlHelpTopic Members

		public string HelpTopic => m_HelpId;

        public string HelpFile => "Toad.chm";

        #endregion
	}
}
