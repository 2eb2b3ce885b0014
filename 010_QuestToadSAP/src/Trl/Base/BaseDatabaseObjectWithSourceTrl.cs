/*
 * Base for database objects whose text can be fetched with `sp_helptext`. The single child tab is
 * a source tab, and `Source` and `RecreateSource` both call the virtual `GetTrlSource`. Subclasses
 * such as `ViewTrl` and `CatalogStoreIndexTrl` replace that method with their own way of producing
 * the text. The object-list members qualify the name with the owner when one is present.
 */
using System;
using System.Data;
using System.Text;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.Base
{
    public class BaseDatabaseObjectWithSourceTrl : BaseDatabaseObjectTrl, ITrlSource, ITrlObjectList
    {
        public BaseDatabaseObjectWithSourceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection {SourceTab.CreateTrl(this, Connection)};
            return trls;
        }

        /// <summary>
        /// Re-runs `GetTrlSource` on every read; nothing is cached.
        /// </summary>
        public string Source
        {
            get
            {
                return GetTrlSource();
            }
        }

        /// <summary>
        /// Returns the same text as `Source`, produced by a separate call.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                return GetTrlSource();
            }
        }

        /// <summary>
        /// Escapes and qualifies the name as owner.name when `Extra` holds an owner. It runs the
        /// query on a connection borrowed from `Connection.Db()`, which is always switched to
        /// `Parser.Schema` first. The first result set is skipped and the second is read. Its rows
        /// are joined without separators and the result is trimmed. The `finally` releases the
        /// borrowed connection on both success and failure.
        /// </summary>
        protected virtual string GetTrlSource()
        {
            var datSource = new StringBuilder();
            var sql = new StringBuilder();
            if (Parser.Extra != null && Parser.Extra.Length > 0)
            {
                sql.AppendLine(string.Format("exec sp_helptext '{0}.{1}'", EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name)));
            }
            else
            {
                sql.AppendLine(string.Format("exec sp_helptext '{0}'", EscapeLiteral(Name)));
            }

            var backgroundConnection = Connection.Db();

            try
            {
                backgroundConnection.ChangeDatabase(Parser.Schema);
                using (var command = backgroundConnection.CreateCommand())
                {
                    command.CommandText = sql.ToString();
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        reader.NextResult();
                        while (reader.Read())
                        {
                            datSource.Append(reader.GetString(0));
                        }
                    }
                }

                return datSource.ToString().Trim();
            }
            finally
            {
                Connection.Release(backgroundConnection);
            }
        }

        public bool ObjectListInclude
        {
            get
            {
                return true;
            }
        }

        public virtual string ObjectListDescription
        {
            get
            {
                // When Extra holds an owner, the description is qualified as owner.name.
                if (Parser.Extra != null && Parser.Extra.Length > 0)
                {
                    return Parser.Extra[0] + "." + Name;
                }
                return Name;
            }
        }
    }
}
