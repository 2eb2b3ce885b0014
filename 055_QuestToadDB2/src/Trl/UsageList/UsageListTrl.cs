/*
 * Represents a single usage list node: it supplies the child nodes shown under it, its DROP
 * statement and a status icon. Which info child appears depends on ForIndex. UsageListListTrl sets
 * that flag when it creates the node; otherwise the flag is looked up lazily by running that list
 * again.
 */
using System.Linq;

using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.UsageList
{
    public sealed class UsageListTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public UsageListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 770;
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection result = new TrlCollection();
            result.Add(new UsageListPropertyTrl(Location + "/PROPERTIES", Connection));
            result.Add(new UsageListDependencyTrl(Location + "/DEPENDENCY", Connection));
            // Index-based lists get the index info child and all others get the table info child.
            // The property, dependency and script history children are always added.
            if (ForIndex)
            {
                result.Add(new UsageListIndexInfoTrl(Location + "/INDEXINFO", Connection));
            }
            else
            {
                result.Add(new UsageListTableInfoTrl(Location + "/TABLEINFO", Connection));
            }
            result.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return result;
        }

        public string GetDropSql(object options)
        {
            // Trims the schema and name, passes each through DoubleQuote, joins them with a dot
            // after DROP USAGE LIST, and appends the configured statement terminator.
            return string.Format("DROP USAGE LIST {0}.{1}{2}", DB2TrlParser.DoubleQuote(Parser.Schema.Trim()), DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), DB2Settings.Instance.StatementTerminator);
        }

        #region ITrlSource Members

        private bool? _forIndex;

        public bool ForIndex
        {
            get
            {
                // If no list row has an equal Parser, the field stays null and the getter returns
                // false. The next read then runs the list query again.
                if (!_forIndex.HasValue)
                {
                    UsageListListTrl listTrl = new UsageListListTrl(Connection, Parser.Schema);
                    UsageListTrl existing = listTrl.GetTrls().FirstOrDefault(t => Equals(t.Parser, Parser)) as UsageListTrl;
                    if (existing != null)
                    {
                        _forIndex = existing.ForIndex;
                    }
                }
                return _forIndex.GetValueOrDefault();
            }
            set
            {
                _forIndex = value;
            }
        }
        #endregion

        public void SetState(string state)
        {
            // Null becomes empty before matching against the labels from the list query's CASE.
            // 'ACTIVATION PENDING', '?' and an empty value all get the default overlay.
            string st = (state ?? "").TrimEnd().ToUpperInvariant();
            switch (st)
            {
                case "ACTIVE": ImageIndex = CompositeImageManager.CompositeImageIndex(19, 770); break;
                case "INACTIVE": ImageIndex = CompositeImageManager.CompositeImageIndex(22, 770); break;
                case "FAILED TO ACTIVATE": ImageIndex = CompositeImageManager.CompositeImageIndex(20, 770); break;
                case "RELEASED": ImageIndex = 770; break;
                default: ImageIndex = CompositeImageManager.CompositeImageIndex(21, 770); break;
            }
        }
    }
}
