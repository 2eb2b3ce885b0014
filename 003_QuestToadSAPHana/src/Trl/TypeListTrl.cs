/*
 * Supplies the top-level list of object-type folders for a connection. GetTrls builds a new
 * collection on each call, and which types it includes depends on MapValidation.IsAnalystsApp.
 * InSchema returns false, and ParentDescription and SubFolder both return null.
 */
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Language;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl
{
    public sealed class TypeListTrl : BaseTrl, ITrlList, ITrlType
    {
        public TypeListTrl(string trl, IConnection conn)
            :
            base(trl, conn)
        {
        }

        public TrlCollection GetTrls()
        {
            // When this is true, only seven lists appear, in this order: schemas, tables, views,
            // procedures, functions, triggers and users.
            if (MapValidation.IsAnalystsApp())
            {
                TrlCollection trl = new TrlCollection();
                trl.Add(new SchemaListTrl(Connection));
                // The schema-scoped lists get an empty string as their schema argument.
                trl.Add(new TableListTrl("", Connection));
                trl.Add(new ViewListTrl("", Connection));
                trl.Add(new ProcedureListTrl("", Connection));
                trl.Add(new FunctionListTrl("", Connection));
                trl.Add(new TriggerListTrl("", Connection));
                trl.Add(new UserListTrl(Connection));
                

                return trl;
            }
            else
            {
                // Otherwise sixteen lists appear. Schemas, tables, views, procedures and functions
                // come first, then indexes, full-text indexes, sequences, synonyms, statistics,
                // triggers, users, roles, table types, analysis languages and remote sources. The
                // order of the Add calls sets the order of the entries.
                TrlCollection trl = new TrlCollection();
                trl.Add(new SchemaListTrl(Connection));
                trl.Add(new TableListTrl("", Connection));
                trl.Add(new ViewListTrl("", Connection));
                trl.Add(new ProcedureListTrl("", Connection));
                trl.Add(new FunctionListTrl("", Connection));
                trl.Add(new IndexListTrl("", Connection));
                trl.Add(new FTIndexListTrl("", Connection));
                trl.Add(new SequenceListTrl("", Connection));
                trl.Add(new SynonymListTrl("", Connection));
                trl.Add(new StatisticListTrl("", Connection));
                trl.Add(new TriggerListTrl("", Connection));
                trl.Add(new UserListTrl(Connection));
                trl.Add(new RoleListTrl("", Connection));
                trl.Add(new TableTypeListTrl("", Connection));
                trl.Add(new AnalysisLanguageListTrl(Connection));
                trl.Add(new RemoteSourceListTrl(Connection));

                return trl;
            }
        }

        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }
    }
}
