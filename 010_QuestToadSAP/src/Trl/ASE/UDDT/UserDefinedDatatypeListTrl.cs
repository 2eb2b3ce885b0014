/*
 * Lists the user defined datatypes of one ASE database and builds a UserDefinedDatatypeTrl for
 * each. Init must run first, because it gives the static Sql objects their query texts. The
 * constructor then picks the list query, and the base class runs it. CreateTrl turns each result
 * row into a child node and copies the type's attributes onto it. FindUserDatatype looks through
 * the rows that are already loaded, and EncapsulateData wraps the loaded data in a cache. The
 * dependency query is public and is set up here for use by other code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Tab;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Table;
using Quest.Toad.Util;

using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.Base;

using DependencyType=Quest.Toad.SAP.Trl.ASE.Dependency.DependencyType;

namespace Quest.Toad.SAP.Trl.ASE.UDDT
{
	/// <summary>
	/// This is the list of user defined types (UDDT)
	/// </summary>
	public	sealed class UserDefinedDatatypeListTrl: BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
	{
		
		/// <summary>
		/// The database name that is handed to every child node built from a row.
		/// </summary>
		private readonly string _database;
		/// <summary>
		/// Gets its text only in Init, keyed by "ASE" and "11.0.0".
		/// </summary>
		private static readonly Sql ListUserDatatypes = new Sql(typeof(UserDefinedDatatypeListTrl), "UserDatatypes", "List of user defined datatypes");
		public static readonly Sql ListUDDTDepends = new Sql(typeof(UserDefinedDatatypeListTrl), "ListUDDTDepends", "List of depends for one UDDT");
		#region Constructor
		/// <summary>
		/// Passes only the database, with no object name or owner, because this node is a folder
		/// and not a single object.
		/// </summary>
		public UserDefinedDatatypeListTrl(string database, IConnection conn): base(TrlStrings.CreateNewStringTrl(typeof(UserDefinedDatatypeListTrl), database, null, null, null, conn), conn)
		{
			_database = database;
			Sql = ListUserDatatypes;
		}
		
		/// <summary>
		/// Reads the columns by position, in the same order as the select list in Init. A null
		/// column keeps its default value.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			string name = string.Empty,owner = string.Empty,basetype= string.Empty;
			// -1 marks a numeric column that came back null. A value that is present but not
			// numeric ends up as 0, because TryParse writes 0 when it fails.
			int prec = -1,scale= -1,length= -1;
			bool variable = false,identity=false,allownulls=false;
			if(row[0] != null)
				name = row[0].ToString();
			
			if(row[1] != null)
				owner = row[1].ToString();
			
			if(row[2] != null)
				basetype = row[2].ToString();
			
			if(row[3] != null)
				int.TryParse(row[3].ToString(), out prec);

			if(row[4] != null)
				int.TryParse(row[4].ToString(), out scale);
			
			// bool.TryParse only accepts the text True or False. A value whose ToString is
			// anything else, such as "1", reads as false.
			if(row[5] != null)
				bool.TryParse(row[5].ToString(), out variable);
			
			if(row[6] != null)
				int.TryParse(row[6].ToString(), out length);

			if(row[7] != null)
				bool.TryParse(row[7].ToString(), out identity);
			
			if(row[8] != null)
				bool.TryParse(row[8].ToString(), out allownulls);
			
			// The child gets no data object. All its attributes come from this row through the
			// property setters.
			var data = new UserDefinedDatatypeTrl(_database, name, owner, null, this.Connection)
			{
				BaseType =basetype, Precision = prec, Scale = scale, Variable = variable, Length = length, IsIdentity = identity, AllowNulls = allownulls
			};
			
			return data;
		}
		
		/// <summary>
		/// Registers the SQL texts. It must run before the list is loaded or the dependency query
		/// is used.
		/// </summary>
		public static void Init()
		{
			// "usertype >= 100" keeps only user types. The second systypes copy is matched on the
			// lowest usertype with the same type code, which gives the base type's name. The
			// output columns line up with the indexes that CreateTrl reads.
			string dns = "select st.name, su.name owner, st2.name basetype, st.prec, st.scale, st.variable, st.length, convert(bit, st.ident) ident, st.allownulls from systypes st, systypes st2 , sysusers su where st.uid = su.uid and st.usertype >= 100 and st.type = st2.type and st2.usertype = (select min(usertype) from systypes where type = st.type ) order by st.name asc";
			ListUserDatatypes.Add(dns, "ASE", "11.0.0");
			
			// The same query cut down to one type name through the {{StringQuote(?)}} placeholder.
			// It is registered on the shared InitSql.UserDatatypeInfo.
			string dnsUDDT = "select st.name, su.name owner, st2.name basetype, st.prec, st.scale, st.variable, st.length, convert(bit, st.ident) ident, st.allownulls from systypes st, systypes st2 , sysusers su where st.uid = su.uid and st.usertype >= 100 and st.type = st2.type and st2.usertype = (select min(usertype) from systypes where type = st.type ) and st.name = {{StringQuote(?)}} order by st.name asc";
			InitSql.UserDatatypeInfo.Add(dnsUDDT, "ASE", "11.0.0");
			
			StringBuilder sb = new StringBuilder();
			// Finds the objects whose columns use the type: tables ('U' or 'S'), procedures ('P'
			// with C.number = 1), and objects whose id is the type's tdefault or domain. The first
			// placeholder is the type name, and the second is the owner name passed to user_id.
			// Type is null for object kinds other than U, S and P.
			sb.Append(@"SELECT O.name, U.name as owner, 
                    Type = case when O.type = 'U' OR O.type = 'S' then 'Table' 
                                when O.type = 'P' then 'Procedure' end,
                    DependType='Referenced by'
                    FROM syscolumns C,
                         sysobjects O,
                         sysusers U,
                         systypes T
                   WHERE     O.uid = U.uid
                         AND C.id = O.id
                         and C.usertype = T.usertype
                         AND ( (O.type = 'U' OR O.type = 'S') or (O.type = 'P' AND C.number = 1) or  (T.tdefault = O.id or T.domain = O.id))      
                         AND T.name={{StringQuote(?)}} and T.uid = user_id({{StringQuote(?)}}) ");
			ListUDDTDepends.Add(sb.ToString() , "ASE", "11.0.0");
		}
		/// <summary>
		/// Needs Data to be an already loaded FastTable, or the cast throws. The name match ignores
		/// case under the invariant culture, so "MyType" finds the row "mytype". Each call builds a
		/// new node from the first match, or returns null if nothing matches.
		/// </summary>
		public UserDefinedDatatypeTrl FindUserDatatype(string name)
		{
			var data=((FastTable)Data);
			return data.Rows.Cast<FastRow>().Where(row => row["name"] != null && row["name"].ToString().Equals(name, StringComparison.InvariantCultureIgnoreCase)).Select(row => (UserDefinedDatatypeTrl) CreateTrl(row)).FirstOrDefault();
		}
		#endregion

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return (int)SybaseImages.DatatypeNew; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		/// <summary>
		/// -1 means no state image.
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}

        public override string Description
        {
			get { return Global.GetString("List of User Defined Datatypes"); }
		}

        public override string Name
        {
			get { return Global.GetString("User Defined Datatypes"); }
		}

		#endregion
		#region ITrlType Members

		/// <summary>
		/// The folder is placed under a schema.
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

		#endregion
			

		/// <summary>
		/// Global.CacheLevel is a constant, so whether the datatype list location gets registered
		/// is fixed at compile time. It is registered only when the CacheLevelTables bit is set.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			const int level = Global.CacheLevel;
			
			ExtendedObjectCache cache = new ExtendedObjectCache(this, data);
			
			if ((level & Global.CacheLevelTables)!=0)
			{
				cache.RegisterTrl(new DataTypeListTrl(Parser.Schema, Connection).Location);
			}
			
			return cache;
		}
		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Builds a new list on each read, holding a single extra column labelled Creator.
		/// </summary>
		public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
		{
            get
            {
				System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>();
				list.Add(new SimpleExtraColumn(Global.GetString("Creator"), "1", true));
				return list;
            }
        }
        #endregion
	}
}
