/*
 * Represents one type mapping node: its caption, its properties and script-history children, and
 * its DROP TYPE MAPPING statement, all derived from the URI's DatabaseObject.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    public sealed class TypeMappingTrl : DB2ObjectTrl, ITrlDrop
    {
        public TypeMappingTrl(string trl, IConnection conn) : base(trl, conn)
        {
            ImageIndex = 625;
        }
        public override string Description
        {
            get
            {
                TrlParser parser = new TrlParser(Location);
                return Global.GetString("Type Mapping {0}", parser.DatabaseObject);
            }
            // The setter ignores assignments, so the caption always follows Location.
            set
            {
            }
        }
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection trls = new TrlCollection(new ITrl[]
                {
                    new TypeMappingPropertyTrl(Location + "/PROPERTIES", Connection),
                    DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)

                });
            return trls;
        }

        #region ITrlDrop Members
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(Location);
            string mappingName = parser.DatabaseObject;
            // Trailing blanks are trimmed only when something else remains. For example, 'TM1  '
            // becomes 'TM1', while a name made only of blanks is quoted unchanged.
            if (mappingName.TrimEnd() != "")
            {
                mappingName = mappingName.TrimEnd();
            }
            return string.Format("DROP TYPE MAPPING {0}{1}", DB2TrlParser.DoubleQuote(mappingName), DB2Settings.Instance.StatementTerminator); 
        }
        #endregion ITrlDrop Members

        public override bool InSchema { get { return false; } }
    }
}
