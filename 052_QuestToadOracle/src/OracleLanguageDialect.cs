using System.Collections.Generic;
using System.Xml;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.QP5;

namespace Quest.Toad.Oracle
{
    /// <summary>
    /// Language dialect for Oracle
    /// </summary>
    class OracleLanguageDialect : LanguageDialect
    {
        /// <summary>ctor</summary>
        public OracleLanguageDialect(XmlDocument doc)
            : base(true, doc)
        {
        }


        /// <summary>
        /// Checks the <paramref name="chunkInsight"/> and creates CORRECT MASTER object definition
        /// </summary>
        protected override void ProcessChunk(ChunkInsight chunkInsight)
        {
            // Only DDL chunks that define or alter tables or columns are widened, so other chunk
            // kinds keep the object types they were parsed with.
            if (chunkInsight.ChunkTypes.Contains(ChunkTypes.Ddl.TableDef) || chunkInsight.ChunkTypes.Contains(ChunkTypes.Ddl.TableAlterDef)  || chunkInsight.ChunkTypes.Contains(ChunkTypes.Ddl.ColumnDef) || chunkInsight.ChunkTypes.Contains(ChunkTypes.Ddl.ColumnAlterDef) )
            {
                foreach (ObjectInsight o in chunkInsight.StartObjectDefinition)
                {
                    foreach (string type in o.Types)
                    {
                        // A table definition is also offered as a materialized view, synonym and
                        // public synonym, so completion treats those objects like tables.
                        if (type == TrlScheme.Type.Table)
                        {
                            o.Types.Add(TrlScheme.Type.MaterializedView);
                            o.Types.Add(TrlScheme.Type.Synonim);
                            o.Types.Add(TrlScheme.Type.PublicSynonym);
                            // Leave the loop right after adding, so the enumeration never resumes
                            // over the collection that was just extended.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Basic insight list... it fixes the TABLE and adds materialized views
        /// </summary>
        protected override List<IncludeInsight> ProcessInclude(IncludeInsight include)
        {
            // A TABLE include expands into four includes, so one rule lists tables, materialized
            // views, synonyms and public synonyms together.
            if (include.Type == IncludeTypeEnum.DbObject && include.Name == "TABLE")
            {
                List<IncludeInsight> result = new List<IncludeInsight>();
                // The original include stays first, ahead of the added object types.
                result.Add(include);  // normal
                result.Add(new IncludeInsight(include, TrlScheme.Type.MaterializedView));  // materialized views
                result.Add(new IncludeInsight(include, TrlScheme.Type.Synonim));  // synonyms
                result.Add(new IncludeInsight(include, TrlScheme.Type.PublicSynonym));  // public synonyms
                return result;
            }
            return base.ProcessInclude(include);
        }

        /// <summary>
        /// Method for reading the list of possible insight items
        /// </summary>
        /// <param name="connection">Current connection</param>
        /// <param name="include">A definition of database object item within compendium</param>
        /// <param name="partialMatch">Last partial match within quiry</param>
        /// <param name="filtering">True, if object browser filter affects this method</param>
        /// <param name="refresh">True, if the list should be reloaded</param>
        /// <returns>Return list of insight items</returns>
        protected override List<IInsightItem> ReadGlobalObjectList(IConnection connection, IncludeInsight include, string partialMatch, bool filtering, bool refresh)
        {
            // Public synonyms have no owning schema, so they are read here with the fixed owner
            // "PUBLIC" instead of through the base method.
            if (include.Name.Equals(TrlScheme.Type.PublicSynonym))
            {  //fix PUBLIC synonyms
                List<IInsightItem> returnSet = new List<IInsightItem>();
                try
                {

                    ITrl trl = TrlScheme.CreateTrl(connection.TypeTrl + include.Name, connection);
                    if (refresh)
                        Cache.LiveCache.InvalidateCache(trl);    // invalidate cache if the list should be refreshed


                    ITrlList trlList = trl as ITrlList;
                    if (trlList != null)
                    {
                        TrlCollection trls;
                        ITrlFilter filter = trl as ITrlFilter;
                        // The object browser filter applies only when the caller asks for
                        // filtering and the TRL supports it; otherwise the full list is read.
                        if (filter != null && filtering)
                            trls = filter.GetFilteredTrls(Global.Settings.FilterContext[trl]);
                        else
                            trls = trlList.GetTrls();

                        returnSet = ReadList(connection, trls, partialMatch, "PUBLIC", include, null, null);
                    }
                }
                catch (System.Exception exc)
                {
                    // Database errors leave an empty list so completion keeps working; any other
                    // exception is rethrown.
                    if (!(NotificationManager.PreProcessException(exc) is DatabaseException))
                        throw;
                }

                // Empty when the TRL is not a list or a database error occurred.
                return returnSet;
            }

            return base.ReadGlobalObjectList(connection, include, partialMatch, filtering, refresh);
        }



    }
}
