/*
 * Represents one user defined datatype. BaseType, Precision, Scale, Length and the flags are
 * filled in by the list's CreateTrl. GetTrlSource turns those values into a create script, and
 * GetDropSql drops the type by name. GetTrls puts an info tab and a dependency node ahead of the
 * base class's tabs. The two dependency properties build a new ObjectDependencyTrl on every read,
 * and the Get methods run a dependency lookup on every call.
 */
using System.Text;

using Quest.Toad;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Tab;
using Quest.Toad.Db;
using Quest.Toad.Drag;
using Quest.Toad.Trl;

using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.LiveCache;

namespace Quest.Toad.SAP.Trl.ASE.UDDT
{
	/// <summary>
	/// This is the TRL for a single user defined type (UDDT).
	/// </summary>
	public sealed class UserDefinedDatatypeTrl : Base.BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlDependencies
	{
		#region Constructor, properties, factory methods
		public UserDefinedDatatypeTrl(string database, string name, string owner, object uddtData, IConnection conn):
			base(TrlStrings.CreateNewStringTrl(typeof(UserDefinedDatatypeTrl), database, name, owner, uddtData, conn), conn)
		{
		}

		/// <summary>
		/// Inserting at 0 and 1 puts the info tab first and the full dependency node second, ahead
		/// of whatever the base class returns.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection collection = base.GetTrls();
			collection.Insert(0, UDDTInfoTab.CreateTrl(this, Connection));
			collection.Insert(1, new Dependency.UDDTDependencyTrl(Location + "/FULLDEPENDENCES", Connection){UserDefinedDatatypeTrl = this});
			return collection;
		}
		
		public override int ImageIndex
		{
			get { return (int)SybaseImages.DatatypeNew; }
		}

		public override string Description
        {
			get { return Global.GetString("User Defined Datatype - ") + Parser.DatabaseObject;}
		}
		
		#endregion
		
		#region ITrl members
		/// <summary>
		/// The null option comes from AllowNulls, but IsIdentity overrides it. For example,
		/// AllowNulls true with IsIdentity true gives "identity". Parser.Extra[0] is passed in two
		/// argument positions.
		/// </summary>
		protected override string GetTrlSource()
		{
			AseSqlBuilder sqlBuild = new AseSqlBuilder(this.Connection){Batch = true};

			var defaultdef =  AllowNulls ? "null" : "not null";
			if (IsIdentity)
				defaultdef = "identity";
            sqlBuild.CreateUDDT( true, Name,Parser.Extra[0], Parser.Extra[0], BaseType, defaultdef, Length, Precision, Scale);

			return sqlBuild.ToString();
		}

		/// <summary>
		/// These keep their defaults (null, 0 and false) when the node is built by GetObjectTrl or
		/// by the constructor alone.
		/// </summary>
		public string BaseType	{get;set;}
		public int Precision	{get;set;}
		public int Scale		{get;set;}
		public int Length		{get;set;}
		public bool Variable	{get;set;}
		public bool IsIdentity	{get;set;}
		public bool AllowNulls	{get;set;}
		
		#endregion
		
		
		#region ITrlDrop

		/// <summary>
		/// Uses only Name, with no owner, and with the builder's Batch turned off.
		/// </summary>
		public string GetDropSql(object options)
		{
			AseSqlBuilder sqlBuild = new AseSqlBuilder(Connection) {Batch = false};
			
			sqlBuild.DropUDDT(Name);
			return sqlBuild.ToString();
		}

		/// <summary>
		/// No extra TRL
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion

		/// <summary>
		/// Builds a node without attribute data, so the source script would use the default
		/// property values.
		/// </summary>
		public static UserDefinedDatatypeTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner)
		{
			return new UserDefinedDatatypeTrl(databaseName, name, owner, null, conn);
		}

		/// <summary>
		/// Each read creates a new dependency node.
		/// </summary>
		public ObjectDependencyTrl DependUsesTrl
		{
			get { return new ObjectDependencyTrl(this, Connection, ObjDependency.UDDT, DependencyType.DependUses); }
		}

		public ObjectDependencyTrl DependUsedByTrl
		{
			get { return new ObjectDependencyTrl(this, Connection, ObjDependency.UDDT, DependencyType.DependUsedBy); }
		}

		/// <summary>
		/// Runs the dependency query again on every call, because the property getter builds a new
		/// node each time.
		/// </summary>
		public TrlCollection GetDependUses()
		{
			return DependUsesTrl.GetDependences();
		}

		public TrlCollection GetDependUsedBy()
		{
			return DependUsedByTrl.GetDependences();
		}
	}
}
