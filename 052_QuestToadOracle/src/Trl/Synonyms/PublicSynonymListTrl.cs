/*
 * Lists the synonyms owned by PUBLIC by reusing the schema synonym query with the owner fixed to
 * PUBLIC. Each row becomes a synonym node, or a synonym-over-database-link node, whose location
 * carries an added PUBLIC segment.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class PublicSynonymListTrl : SynonymListTrl
    {
        public PublicSynonymListTrl(string location, IConnection conn) : base(location, conn)
        {
            // This replaces the schema value set by the base constructor, so :owner binds to
            // PUBLIC.
            Parameters = new Object[] { "PUBLIC" };
            Name = Description = Global.GetString("Public Synonyms");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // A synonym name containing '/' yields no child node, because null is returned for
            // that row.
            if (row[0].ToString().IndexOf('/') >= 0)
            {
                return null;
            }

            // Column 3 is db_link; a NULL from the database gives null here and takes the first
            // branch.
            string db_link = row[3] as string;

            // If there is no db_link which is normal, return the Synonym without the db_link info, with it otherwise
            if (String.IsNullOrEmpty(db_link))
            {
                // Example: Location "L" and row (S, O, T, null) give "L/PUBLIC/S/O/T/" plus the
                // encoded empty link. Both branches build the same location and differ only in the
                // class they create.
                return new SynonymTrl(
                    String.Format("{0}/PUBLIC/{1}/{2}/{3}/{4}", 
                        Location, 
                        TrlParser.Encode(row[0]), 
                        TrlParser.Encode(row[1]), 
                        TrlParser.Encode(row[2]), 
                        TrlParser.Encode(row[3])
                    ), 
                    Connection
                );
            }
            else
            {
                return new SynonymOnDbLink.SynonymDBLinkTrl(
                    String.Format("{0}/PUBLIC/{1}/{2}/{3}/{4}", 
                        Location, 
                        TrlParser.Encode(row[0]), 
                        TrlParser.Encode(row[1]), 
                        TrlParser.Encode(row[2]), 
                        TrlParser.Encode(row[3])
                    ), 
                    Connection
                );
            }
        }

        /// <summary>
        /// A false value marks these nodes as not belonging to a schema.
        /// </summary>
        public override bool InSchema
        {
            get
            {
                return false;
            }
        }
    }
}
