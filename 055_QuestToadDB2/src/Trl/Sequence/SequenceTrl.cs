/*
 * Represents one DB2 sequence, whose schema and name are parsed from its location each time they
 * are needed. It exposes child views for properties, dependencies, privileges and script history,
 * and builds DROP SEQUENCE text with an optional RESTRICT. Dependency lookups delegate to a
 * SequenceDependencyTrl created for each call.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Sequence
{
    public sealed class SequenceTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlHelpTopic, ITrlDependencies
    {
        public SequenceTrl(string trl, IConnection conn) : base(trl, conn)
        {
            ImageIndex = 106;
        }

        /// <summary>
        /// Each child lives at this location plus a fixed suffix. They are added in display order.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            var tlrCollection = new TrlCollection();
            tlrCollection.Add(new SequencePropertiesTrl(Location + "/PROPERTIES", Connection));
            tlrCollection.Add(new SequenceDependencyTrl(Location + "/DEPENDENCY", Connection));
            tlrCollection.Add(new SequenceAuthTrl(Location + "/PRIVILEGES", Connection));
            tlrCollection.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return tlrCollection;
        }

        /// <summary>
        /// The setter ignores values, so the description always reflects the current location.
        /// </summary>
        public override string Description
        {
            get
            {
                var parser = new TrlParser(Location);
                return string.Format(GlobalString.Sequence + " {0}.{1}", parser.Schema, parser.DatabaseObject);
            }
            set
            {
            }
        }

        /// <summary>
        /// Schema and name are trimmed and double-quoted. With Restrict set, schema "APP " and name
        /// "SEQ1" give DROP SEQUENCE, the quoted APP.SEQ1, " RESTRICT", then the configured
        /// terminator. A null or other option type gives the plain form.
        /// </summary>
        public string GetDropSql(object options)
        {
            var trlParser = new TrlParser(Location);
            var restrictDropOption = options as RestrictDropOption;
            if (restrictDropOption != null && restrictDropOption.Restrict)
            {
                return
                    $"DROP SEQUENCE {DB2TrlParser.DoubleQuote(trlParser.Schema.Trim())}.{DB2TrlParser.DoubleQuote(trlParser.DatabaseObject.Trim())} {" RESTRICT"}{DB2Settings.Instance.StatementTerminator}";
            }
            return
                $"DROP SEQUENCE  {DB2TrlParser.DoubleQuote(trlParser.Schema.Trim())}.{DB2TrlParser.DoubleQuote(trlParser.DatabaseObject.Trim())}{DB2Settings.Instance.StatementTerminator}";
        }

        /// <summary>
        /// Each read returns a new option object.
        /// </summary>
        public object DropOptions => new RestrictDropOption();

        object ITrlDropOption.GenerateSqlDropOptions => DropOptions;

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        public string HelpTopic => "1003";

        /// <summary>
        /// Builds a dependency trl at the same child path used in CreateTlrCollection and asks it
        /// for the objects this sequence uses.
        /// </summary>
        public TrlCollection GetDependUses()
        {
            return new SequenceDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new SequenceDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
    }
}
