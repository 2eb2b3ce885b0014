/*
 * Represents one database node, with its info and source tabs, a permissions tab, rename and drop
 * SQL, and a create-database script built from live server information. Name is the database name
 * given to the constructor, and the rename and drop statements are built with AseSqlBuilder.
 * Source runs sa_db_info on every read, so each access queries the server through the open
 * connection.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.SA.Tabs;

namespace Quest.Toad.SAP.Trl.SA.Database
{
   /// <summary>
   /// Database trl class.
   /// </summary>
   public sealed class DatabaseTrl : ObjectTrl, ICloneable, ITrlRename, ITrlDrop, ITrlSource
   {
      private readonly string _databaseName;
      private readonly string _owner;

      /// <summary>
      /// databaseData goes into the node string only; it isn't kept, so Clone and GetRenamedTrl
      /// pass null.
      /// </summary>
      public DatabaseTrl(IConnection conn, string databaseName, object databaseData, string owner) : base(TrlStrings.CreateNewStringTrl(typeof (DatabaseTrl), databaseName, null, owner, databaseData, conn), conn)
      {
         _databaseName = databaseName;
         _owner = owner;
      }

      /// <summary>
      /// Name of the database.
      /// </summary>
      public string DatabaseName
      {
         get { return _databaseName; }
      }

      public string Owner
      {
         get { return _owner; }
      }

      #region Public Properties

      public static void Init()
      {
      }

      public override string Description { get { return Name; } }

      /// <summary>
      /// Name of the trl.
      /// </summary>
      public override string Name
      {
         get { return DatabaseName; }
         // Assignments are ignored, so the name is fixed; renaming builds a new node with
         // GetRenamedTrl.
         set { }
      }

      public ITrl DatabasePermissions
      {
          get
          {
              return Quest.Toad.SAP.Trl.SA.Tabs.ObjectPermissionsTabTrl.CreateTrl(this, Connection);
          }
      }

      /// <summary>
      /// Gets the trls.
      /// </summary>
      /// <returns></returns>
      public override TrlCollection GetTrls()
      {
         var collection = new TrlCollection();
         // The info tab is added before the source tab.
         collection.Add(Quest.Toad.SAP.Trl.SA.Tabs.DatabaseInfoTab.CreateTrl(this, Connection));
          collection.Add(SourceTab.CreateTrl(this, Connection));
         return collection;
      }

      #endregion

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
         get { return (int) DBObjectNodeType.Database; }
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
         return new DatabaseTrl(Connection, _databaseName, null, _owner);
      }

      #endregion

      #region ITrlRename members

      public string GetRenameSQL(string newName)
      {
          var builder = new AseSqlBuilder(Connection);
          builder.Batch = true;
          // Works from master and sets single user on the old name before renaming. The option is
          // then cleared through newName, because the old name no longer exists after the rename.
          builder.Use("master")
              .SetDbOption(Name, "single user", "true")
              .RenameDatabase(Name, newName)
              .SetDbOption(newName, "single user", "false");

         return builder.ToString();
      }

      public ITrl GetRenamedTrl(string newName)
      {
          // The owner is read from the parser rather than the _owner field.
          return new DatabaseTrl(Connection, newName, null, ((SybaseTrlParser)this.Parser).Owner);
      }

      #endregion

      #region ITrlDrop members

      public string GetDropSql(object options)
        {
            var builder = new AseSqlBuilder(this.Connection);
            builder.Batch = false;
            builder.DropDatabase(this.Name);

            return builder.ToString();
        }

      public ITrl[] GetDropExtraTrls( object options)
      {
         return null;
      }

      #endregion

        #region ITrlSoure Members

        public string Source
        {
            get { return GenerateSourceForSA(); }
        }

        private string GenerateSourceForSA()
        {
            StringBuilder sbSource = new StringBuilder();
            // sa_db_info(0) is read by position: columns 2 and 5 as strings, column 4 as an
            // integer. For example, a row holding 'x.db', 'x.log' and 4096 gives "create database
            // 'x.db'\n\tlog on 'x.log'\n\tpagesize 4096". One statement is appended per row, no
            // rows give an empty string, and the reader is disposed when the block ends.
            using (var rd = Connection.Query("exec sa_db_info(0)"))
            {
                while (rd.Read())
                {
                    sbSource.AppendFormat("create database '{0}'\n\tlog on '{1}'\n\tpagesize {2}", rd.GetString(2), rd.GetString(5), rd.GetInt32(4));
                }
            }
            return sbSource.ToString().Trim();
        }

        public string RecreateSource
        {
            // Same as Source, so it also queries the server again.
            get { return Source; }
        }

        #endregion
   }
}
