/*
 * Represents one security label in the explorer. It provides the property, component, dependency,
 * access and script-history child nodes, and a DROP statement qualified by the label's policy.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public sealed class SecurityLabelTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public SecurityLabelTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 738;
        }

        public string SecurityPolicy
        {
            get
            {
                // A location with no segment after the label name has no policy, and null is
                // returned instead of an index error.
                if (Parser.Extra == null || Parser.Extra.Length == 0)
                {
                    return null;
                }
                return Parser.Extra[0];
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            return new TrlCollection
                       {
                           new SecurityLabelPropertyTrl(Location + "/PROPERTIES", Connection),
                           new SecurityLabelElementsTrl(Location + "/COMPONENTS", Connection),
                           new SecurityLabelDependencyTrl(Location + "/DEPENDENCY", Connection),
                           new SecurityLabelAccesssTrl(Location + "/ACCESS", Connection),
                           DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                       };
        }

        /// <summary>
        /// Labels are not part of a schema; they sit under their policy.
        /// </summary>
        public override bool InSchema
        {
            get { return false; }
        }

        public string GetDropSql(object options)
        {
            // The statement names the label as policy.label, with each part trimmed and
            // double-quoted, and ends with the configured statement terminator.
            return string.Format("DROP SECURITY LABEL {0}.{1}{2}", DB2TrlParser.DoubleQuote(SecurityPolicy.Trim()), DB2TrlParser.DoubleQuote(Name.Trim()), DB2Settings.Instance.StatementTerminator);
        }
    }
}
