/*
 * Holds the connection of the extra LUW LOAD options; only the constructor sets it, since the
 * setter is private.
 */
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load
{
    /// <summary>The LUW LOAD options beyond the command's own page.</summary>
    public sealed class LoadAdditionalProperties : GlobalizedObject
    {
        public LoadAdditionalProperties(IConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// Browsable(false) keeps the connection out of what a property grid lists.
        /// </summary>
        [Browsable(false)]
        public IConnection Connection { get; private set; }
    }
}
