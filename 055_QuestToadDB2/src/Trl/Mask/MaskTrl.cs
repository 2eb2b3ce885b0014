/*
 * Represents a single mask. Its child nodes show its properties, dependencies and script history,
 * and it can produce a DROP MASK statement and a copy of itself.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Trl.Mask
{
    public sealed class MaskTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, System.ICloneable, ITrlDropOption
    {
        public MaskTrl(string trl, IConnection conn) : base(trl, conn) { ImageIndex = 754; }

        public bool Enable { get; set; }

        /// <summary>
        /// The child locations add "/PROPERTIES" and "/DEPENDENCY" to this mask's location; the
        /// script-history child comes from DB2ScriptTrl.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection collection = new TrlCollection();
            collection.Add(new MaskPropertyTrl(Location + "/PROPERTIES", Connection));
            collection.Add(new MaskDependencyTrl(Location + "/DEPENDENCY", Connection));

            collection.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return collection;
        }

        /// <summary>
        /// The schema and mask name are trimmed and passed through DoubleQuote, then joined with a
        /// dot, and the configured statement terminator is appended.
        /// </summary>
        public string GetDropSql(object options)
        {
            return string.Format("DROP MASK {0}.{1}{2}", DB2TrlParser.DoubleQuote(Parser.Schema.Trim()), DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()), DB2Settings.Instance.StatementTerminator);
        }

        /// <summary>
        /// The copy gets the same location, connection and Enable value, while ImageIndex is reset
        /// to 754 by the constructor.
        /// </summary>
        public object Clone()
        {
            var mask = new MaskTrl(Location, Connection);

            mask.Enable = Enable;

            return mask;
        }

        /// <summary>
        /// Drops take no options, so both option properties return null.
        /// </summary>
        public object DropOptions
        {
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }
    }
}
