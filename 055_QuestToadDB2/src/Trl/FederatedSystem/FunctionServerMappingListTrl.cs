/*
 * Lists the function mappings defined for one federated server by querying SYSCAT.FUNCMAPPINGS
 * filtered on SERVERNAME. Init must set the shared static Sql before construction. The main
 * constructor binds the server name from the location and shows rows in a simple grid. It captions
 * the columns once the query completes and turns each row into a FunctionMappingTrl through
 * CreateFunctionMappingTrl.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Nickname;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	public sealed class FunctionServerMappingListTrl : ShowListTrl, ITrlType, ITrlShowExtended, ITrlHelpTopic, ITrlImages
	{
		private static Sql sqlFunctionMapping;
		private string m_HelpId;
		private readonly int imageIndex;

		public static void Init()
		{
			sqlFunctionMapping = new Sql(typeof(ServerListTrl), "ShowFunctionMappings", "Show function mappings", strFunctionMapping, "DB2", "8.1");
		}

		public FunctionServerMappingListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlFunctionMapping;
			Name = DB2Captions.FunctionMappings;
			m_HelpId = string.Empty;

			// Extra[1] is bound as the server name when the location carries two or more extra
			// segments; otherwise the parsed DatabaseObject is used.
			TrlParser parser = new TrlParser(trl);
			if (parser.Extra.Length > 1)
				Parameters = new object[] { parser.Extra[1] };
			else
				Parameters = new object[] { parser.DatabaseObject };

			ShowCallback = SimpleGridViewControl.CreateControl;
			CreateTrlCallback += CreateFunctionMappingTrl;
			
			QueryDone += FunctionMappingQueryDone;
			imageIndex = 624;
		}

		/// <summary>
		/// This overload sets only the query and the image index; it binds no parameters, registers
		/// no callbacks and assigns no name.
		/// </summary>
		public FunctionServerMappingListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlFunctionMapping;
			imageIndex = 624;
		}

		/// <summary>
		/// The child location copies the parent's parsed parts and switches the type to
		/// FUNCTIONMAPPING. It takes the row's mapping name with trailing blanks removed and clears
		/// Extra, so the list's extra segments are not copied into the child path.
		/// </summary>
		public static ITrl CreateFunctionMappingTrl(ITrl parent, FastRow row)
		{
			TrlParser parser = new TrlParser(parent);
			parser.Type = "FUNCTIONMAPPING";
			parser.DatabaseObject = row["FUNCTION_MAPPING"].ToString().TrimEnd();
			parser.Extra = null;
			ITrl trl = new FunctionMappingTrl(parser.ToString(), parent.Connection);
			return trl;
		}

		public static void FunctionMappingQueryDone(object sender, EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "FUNCTION_MAPPING", DB2Captions.MappingName);
			TrlUtil.SetColumnCaption(table, "FUNCID", DB2Captions.FunctionID);
			TrlUtil.SetColumnCaption(table, "FUNCSCHEMA", DB2Captions.FunctionSchema);
			TrlUtil.SetColumnCaption(table, "FUNCNAME", DB2Captions.FunctionName);

			TrlUtil.SetColumnCaption(table, "SPECIFICNAME", DB2Captions.SpecificName);
			TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);
		}

		/// <summary>
		/// Builds the child location by appending the trimmed mapping name to this list's own
		/// location, rather than rebuilding it through TrlParser as CreateFunctionMappingTrl does.
		/// </summary>
		internal FunctionMappingTrl FunctionMappingTrlLocation(FastRow row)
		{
			return new FunctionMappingTrl(Location + "/" + row["FUNCTION_MAPPING"].ToString().TrimEnd(), Connection);
		}

		#region ITrlImages Members

		public int ImageIndex => imageIndex;

        public int SelectedImageIndex => imageIndex;

        public int StateImageIndex => -1;

        #endregion

        #region ITrlShowExtended Members

        public bool InSchema => false;

        #endregion

        #region IServerTrl Members

        public string ParentDescription
		{
			get { return WrapperListTrl.FederatedFolder; }
		}

		public string SubFolder => null;

        #endregion

        private static string strFunctionMapping = "SELECT FUNCTION_MAPPING, FUNCID, FUNCSCHEMA, FUNCNAME, SPECIFICNAME, CREATE_TIME, REMARKS FROM SYSCAT.FUNCMAPPINGS WHERE SERVERNAME = ? FOR FETCH ONLY WITH UR";
	}
	
}
