/*
 * Lists the synonyms of the location's schema from the ALL or DBA synonym view, ordered by name,
 * using SynonymFilterInfo for filtering. Each row of name, target owner, target name and db link
 * becomes a child location. Rows without a link produce a SynonymTrl and rows with one produce a
 * SynonymDBLinkTrl. The remaining members supply the image, help and folder values for the tree.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Filter;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public class SynonymListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlType
    {
        #region Properties
        /// <summary>
        /// Tells the filtered base which filter description type applies to synonyms.
        /// </summary>
        public override Type FilterInfoType
        {
            get { return typeof(SynonymFilterInfo); }
        }
        #endregion

        public SynonymListTrl(string location, IConnection conn) : base(location, conn)
        {
            TrlParser p = new TrlParser(location);

            // The query binds only :owner, which gets the schema parsed from the location;
            // subclasses may overwrite Parameters after this runs.
            Sql = CommonSql.ListSynonyms;
            Parameters = new Object[] { p.Schema };
            Description = Global.GetString("Synonyms {0}", p.Schema);
            Name = Global.GetString("Synonyms");
        }

        public static void Init()
        {
            // Both texts return columns in the fixed order that CreateTrl indexes: 0 synonym name,
            // 1 target owner, 2 target name, 3 db link. The {{...}} markers are stored in the text
            // as written.
            CommonSql.ListSynonyms.Add(
                @"SELECT {{Count(Start)}} s.synonym_name, s.table_owner, s.table_name, s.db_link {{Count(End)}}
  FROM all_synonyms s
 WHERE s.owner = :owner {{Filter}} order by s.synonym_name",
                "Oracle", "8.1", "NONDBA"
            );
            CommonSql.ListSynonyms.Add(
                @"SELECT {{Count(Start)}} s.synonym_name, s.table_owner, s.table_name, s.db_link {{Count(End)}}
  FROM dba_synonyms s
 WHERE s.owner = :owner {{Filter}} order by s.synonym_name",
                "Oracle", "8.1", "DBA"
            );
        }

        /// <summary>
        /// Builds the child location "Location/name/owner/target/link" with every part encoded.
        /// SynonymTrl later reads owner, target and link back as its three extra parts.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // A NULL link from the database gives null here, so it counts as empty.
            string db_link = row[3] as string;

            // If there is no db_link which is normal, return the Synonym without the db_link info, with it otherwise
            if (String.IsNullOrEmpty(db_link))
            {
                return new SynonymTrl(
                    String.Format("{0}/{1}/{2}/{3}/{4}", 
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
                // Same location as above; only the node class differs for a synonym whose target
                // is reached through a database link.
                return new SynonymOnDbLink.SynonymDBLinkTrl(
                    String.Format("{0}/{1}/{2}/{3}/{4}", 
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

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)TrlImages.Synonym;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return (int)StateImages.None;
            }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return null;
            }
        }

        public string HelpFile
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ITrlType Members

        /// <summary>
        /// Virtual so that the public synonym list can report false.
        /// </summary>
        public virtual bool InSchema
        {
            get
            {
                return true;
            }
        }

        public string ParentDescription
        {
            get
            {
                return Global.GetString("Synonyms");
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
