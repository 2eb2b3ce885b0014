/*
 * Base for nodes that list database objects of one kind, each with a fixed tree image and help
 * topic. The constructor checks its arguments for null and takes its query from TrlSqlCache, keyed
 * by this instance. It then builds a description that names the schema when one is parsed. Query
 * results are wrapped in a live filter cache, and filters start with WHERE. Before count and extra
 * columns are prepared, an optional schema-only section of the SQL is either kept or cut out,
 * depending on whether a schema is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Events;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl
{
    public abstract class DB2BaseObjectListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
    {
        private readonly int _imageIndex;
        private string _helpTopic;

        /// <summary>
        /// Query builder that each subclass supplies.
        /// </summary>
        protected internal abstract Sql GenerateSql();

        protected DB2BaseObjectListTrl(string name, int imageIndex, string helpTopic, string trl, IConnection connection)
            : base(trl, connection)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (trl == null)
            {
                throw new ArgumentNullException("trl");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            Name = name;
            _imageIndex = imageIndex;
            _helpTopic = helpTopic;

            // A null result from the cache aborts construction with ApplicationException.
            Sql = TrlSqlCache.GetSql(this);
            if (Sql == null)
            {
                throw new ApplicationException("GenerateSql method not implemented");
            }
            // With a schema, name "Tables" and schema "ADMIN" give "Tables (ADMIN)"; without one,
            // the description is the name alone.
            if (Parser.Schema != null || Parser.Schema == "QUEST_SCHEMA_PLACE_HOLDER")
            {
                Description = string.Format("{0} ({1})", name, Parser.Schema);
            }
            else
            {
                Description = name;
            }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
        }

        /// <summary>
        /// The selected image is the same as the normal image, and -1 is returned for the state
        /// image.
        /// </summary>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public virtual bool InSchema
        {
            get { return false; }
        }

        public virtual string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public string HelpTopic
        {
            get { return _helpTopic; }
            set { _helpTopic = value; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.FilterLiveCache(this, data);
        }

        protected override string FilterString
        {
            get { return "WHERE"; }
        }

        /// <summary>
        /// Returns the child names, skipping null names and those starting with SYS, sorted:
        /// SYSCAT, ORDERS and ACCOUNTS give ACCOUNTS, ORDERS.
        /// </summary>
        public IList<string> GetTrlNames()
        {
            return new List<string>(
                from ITrl trl in GetTrls()
                let name = trl.Name
                where name != null && !name.StartsWith("SYS")
                orderby name
                select name
            );
        }

        /// <summary>
        /// Throws ArgumentException for a string that starts with the connection's type trl path; a
        /// null string passes.
        /// </summary>
        protected void CheckStringIsNotTrl(string str)
        {
            if (str != null && str.StartsWith(Connection.TypeTrlPath))
            {
                throw new ArgumentException("TRL is not allowed here");
            }
        }

        protected override string PrepareCountAndExtraColumns(string sqlStatement, bool countOnly)
        {
            // These markers wrap an SQL section that applies only when a schema is set.
            const string schemaStart = "{{Schema(Start)}}";
            const string schemaEnd = "{{Schema(End)}}";
            if (sqlStatement.Contains(schemaStart))
            {
                if (!string.IsNullOrEmpty(Parser.Schema))
                {
                    // With a schema, the start marker becomes a space and the end marker is
                    // removed, so the section text stays.
                    sqlStatement = sqlStatement.Replace(schemaStart, " ").Replace(schemaEnd, "");                    
                }
                else
                {
                    // Without a schema, the text from the first start marker through the end of
                    // the first end marker becomes one space. For example, "A {{Schema(Start)}}AND
                    // X{{Schema(End)}} B" becomes "A   B". If the end marker is absent, the
                    // computed length is negative and Substring throws.
                    sqlStatement = sqlStatement.Replace(
                        sqlStatement.Substring(sqlStatement.IndexOf(schemaStart), sqlStatement.IndexOf(schemaEnd) - sqlStatement.IndexOf(schemaStart) + schemaEnd.Length),
                        " ");
                }
            }
            return base.PrepareCountAndExtraColumns(sqlStatement, countOnly);
        }
    }
}
