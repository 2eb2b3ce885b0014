/*
 * Represents one sequence in the browser. Its name and description come from the parsed location.
 * It exposes two tabs, properties and "used by", and can generate the DROP statement for itself.
 * The drop options and extra drop nodes are all null.
 */
using System;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Sequences
{
    public sealed class SequenceTrl : ObjectTrl, ICloneable, ITrlDropOption
    {
        public SequenceTrl(string location, IConnection conn) :
            base(location,conn)
        {
            // The description reads as "Sequence schema.name", and Comment returns this same text.
            Description = Global.GetString("Sequence {0}.{1}",
                                           Parser.Schema, Parser.DatabaseObject);
            Name = Parser.DatabaseObject;
        }

        /// <summary>
        /// Image for display
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                return 106;
            }
        }

        public override TrlCollection GetTrls()
        {
            // The child locations end in /INFO and /DEPEND, which the tab nodes use as their own
            // locations.
            return new TrlCollection(new ITrl[]
                                         {
                                             new SequenceInfoTrl(Location + "/INFO", Connection),
                                             new TableSequenceTrl(Location + "/DEPEND", Connection)
                                         });
        }

        public string Comment
        {
            get { return Description; }
        }

        public string GetDropSql(object options)
        {
            // Both identifiers are double-quoted, and any embedded double quote is doubled. For
            // example, schema public and name my"seq give DROP SEQUENCE "public"."my""seq";. The
            // options argument is ignored.
            return String.Format("DROP SEQUENCE \"{0}\".\"{1}\";",Parser.Schema.Replace("\"", "\"\""),
                Parser.DatabaseObject.Replace("\"", "\"\""));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #region Implementation of ITrlDropOption

        public object DropOptions
        {
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return null; }
        }

        #endregion

        #region Implementation of ICloneable

        public object Clone()
        {
            // The clone is rebuilt from location and connection alone, which reproduces the same
            // name and description.
            return new SequenceTrl(Location, Connection);
        }
        #endregion
    }
}
