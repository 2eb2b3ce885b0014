/*
 * Represents one dbspace: its child tabs, permissions query, file-info query and drop statement.
 * The dbspace name goes into the node string and is read back through Parser.Schema as Name, which
 * each query gets as its single parameter. The raw value passed as objectData decides
 * IsCatalogDBSpace, and that choice picks which file query runs. Init registers the permission SQL
 * and must run before DBSpacePermissions is used.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.DBSpaces
{
   /// <summary>
   /// DBSpace trl class.
   /// </summary>
   public sealed class DBSpaceTrl : ObjectTrl, ICloneable, ITrlDrop, ISupportScheduleJob
   {
       /// <summary>
       /// Read only by Clone.
       /// </summary>
       private readonly string _dbspace;
       private readonly object _dbspace_type;
       /// <summary>
       /// Registered under the DBSpaceListTrl type, not this class.
       /// </summary>
       private static readonly Sql SqlDBSpacePermission = new Sql(typeof(DBSpaceListTrl), "SqlCBSpacePermission", "List db space's permission");


       public DBSpaceTrl(IConnection conn, string dbspace,  object objectData)
            : base(TrlStrings.CreateNewStringTrl(typeof(DBSpaceTrl), dbspace, null, null, objectData, conn), conn)
      {
         _dbspace = dbspace;
         this._dbspace_type = objectData;
      }

       #region Public Property

       public static void Init()
       {
           var sqlSb = new StringBuilder();
           sqlSb.AppendLine("SELECT  ");
           sqlSb.AppendLine("E.user_name, IFNULL( A.auth, 1, 1) AS 'create'  ");
           // Each permission row is joined to SYSUSER for the grantee name. The left outer join on
           // a 'GROUP' authority keeps grantees that are not groups.
           sqlSb.AppendLine("FROM SYS.SYSDBSPACEPERM P JOIN SYS.SYSUSER E ON E.user_id = P.grantee  ");
           sqlSb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY A ON A.user_id = P.grantee AND A.auth = 'GROUP'  ");
           sqlSb.AppendLine("JOIN SYS.SYSDBSPACE D ON D.dbspace_id = P.dbspace_id  ");
           sqlSb.AppendLine("WHERE D.dbspace_name = {{StringQuote(?)}}  ");
           sqlSb.AppendLine("ORDER BY E.user_name; ");

           SqlDBSpacePermission.Add(sqlSb.ToString(), "IQ", "15.0.0");
           SqlDBSpacePermission.Add(sqlSb.ToString(), "SQLAnywhere", "9.0.0");
       }

      public override string Description { get { return Name; } }

      /// <summary>
      /// Name of the trl.
      /// </summary>
      public override string Name
      {
         // The setter ignores any value, so the name can't change after construction.
         get { return base.Parser.Schema; }
         set { }
      }

       public bool IsCatalogDBSpace
       {
           get
           {
               // Null data means not catalog. Otherwise the value's text must equal "1" exactly: a
               // value 1 gives true, 2 gives false.
               if (this._dbspace_type == null)
               {
                   return false;
               }
               return this._dbspace_type.ToString().Equals("1");
           }
       }


       public SybaseShowTrl DBSpacePermissions
       {
           get
           {
               // A new, uncached node is built on each read, located under this node's path.
               var trl = new SybaseShowTrlNoCache(Location + "/DBSPACEUSERPERMISSIONS", Connection, null);
               trl.Name = "Properties";
               trl.Sql = DBSpaceTrl.SqlDBSpacePermission;
               trl.Parameters = new object[] { Name };
               return trl;
           }
       }

      /// <summary>
      /// Gets the trls.
      /// </summary>
      /// <returns></returns>
      public override TrlCollection GetTrls()
      {
         // The info tab comes first and file info second. The chart tab is added only when the
         // connection Type equals "IQ", ignoring case, so SQL Anywhere dbspaces get two children.
         TrlCollection nodes = new TrlCollection();
         nodes.Insert(0, DBSpacesInfoTab.CreateTrl(this, Connection));
         nodes.Insert(1, this.CreateDBFileInfoTrl());

         if(Connection.Type.Equals("IQ", StringComparison.CurrentCultureIgnoreCase))
         {
            nodes.Insert(2, ChartContralTab.CreateTrl(this, Connection));
         }

         return nodes;
      }

       #endregion

      private ITrl CreateDBFileInfoTrl()
      {
          SqlTrl sqlFileInfoTrl = new SqlTrl(this.Location + "/DBFileInfo", this.Connection);
          // Both branches pass Name; only the Sql differs.
          if (IsCatalogDBSpace)
          {
              sqlFileInfoTrl.Sql = DBSpaceListTrl.DBSpacesFileInfo2;
              sqlFileInfoTrl.Parameters = new object[] { Name };
          }
          else
          {
              sqlFileInfoTrl.Sql = DBSpaceListTrl.DBSpacesFileInfo;
              sqlFileInfoTrl.Parameters = new object[] { Name };
          }
          return sqlFileInfoTrl;
      }

      #region IITrlImages members

      public override bool InSchema { get { return false; } }

      public override string ParentDescription
      {
         get { return null; }
      }

      public override string SubFolder
      {
         get { return null; }
      }

      public override int ImageIndex
      {
         get { return (int) DBObjectNodeType.DBSpace; }
      }

      public override int SelectedImageIndex
      {
         get { return ImageIndex; }
      }

      public override int StateImageIndex
      {
         get { return -1; }
      }

      #endregion

      #region ICloneable Members

      public object Clone()
      {
         // Rebuilds from the stored name and raw type value, so the clone keeps the same catalog
         // decision.
         return new DBSpaceTrl(Connection, _dbspace, this._dbspace_type);
      }

      #endregion

      #region ITrlDrop members

      public string GetDropSql(object options)
      {
           SASqlBuilder builder = new SASqlBuilder(Connection);
           builder.Batch = false;

           // The statement is built from Name, the parser's schema part, not from _dbspace.
           builder.DropDBSpace(this.Name);

           return builder.ToString();
      }

      public ITrl[] GetDropExtraTrls(object options)
      {
         return null;
      }

      #endregion

       public bool IsSupportScheduleJob()
       {
           return true;
       }
   }
}
