/*
 * Represents one schema and builds its child lists. The constructor stores the name and owner,
 * plus the data when it is a SchemaData. GetTrls returns the info tab followed by one list node
 * per object kind in the schema: a shorter set when MapValidation.IsAnalystsApp is true, and a
 * fuller one otherwise. The drop statement comes from SAPHanaSqlBuilder.DropSchema.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Map;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Scheme
{
    public sealed class SchemaTrl : BaseSchemaObjectTrl, ICloneable, ITrlDrop
    {
        /// <summary>
        /// Set by the constructor, but the Owner property does not read it; Owner parses the trl
        /// string instead.
        /// </summary>
        private string m_owner;
        private SchemaData m_data;
        private string m_Name;

        public SchemaTrl(IConnection conn, string schemaName, string owner, object schemeData)
            : base(TrlStrings.CreateNewStringTrl(typeof(SchemaTrl), schemaName, null, owner, schemeData, conn), conn)
        {
            m_Name = schemaName;
            m_owner = owner;
            // Data of any other type leaves m_data null.
            m_data = schemeData as SchemaData;
        }

        public string SchemaName
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Builds a new SAPHanaTrlParser from the trl string on every read and returns the owner it
        /// parses.
        /// </summary>
        public string Owner
        {
            get
            {
                var parser = new SAPHanaTrlParser(Parser.ToString());
                return parser.Owner;
            }
        }

        public override string Name
        {
            get { return SchemaName; }
        }

        public override string DisplayName
        {
            get { return m_Name; }
        }

        public SchemaData SchemaData
        {
            get { return m_data; }
        }

        public override string Description
        {
            get { return "Schema " + Name; }
        }

        public override int ImageIndex
        {
            get { return (int)BarIcons.Schema; }
        }

        public override int SelectedImageIndex
        {
            get { return (int)BarIcons.Schema; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// The owner comes from the parser, not from m_owner, and the copy shares the same
        /// SchemaData object.
        /// </summary>
        public object Clone()
        {
            var trl = new SchemaTrl(Connection, Name, Owner, m_data);
            return trl;
        }

        /// <summary>
        /// Creates new list objects on each call. Both branches start with the same six entries;
        /// the full set adds indexes, full-text indexes, sequences, synonyms, statistics and table
        /// types.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            if (MapValidation.IsAnalystsApp())
            {
                return new TrlCollection
                           {
                               SchemaInfoTab.CreateTrl(this, Connection),
                               new TableListTrl(Name, Connection),
                               new ViewListTrl(Name, Connection),
                               new ProcedureListTrl(Name, Connection),
                               new FunctionListTrl(Name, Connection),
                               new TriggerListTrl(Name, Connection),
                           };
            }
            else
            {
                return new TrlCollection
                           {
                               SchemaInfoTab.CreateTrl(this, Connection),
                               new TableListTrl(Name, Connection),
                               new ViewListTrl(Name, Connection),
                               new ProcedureListTrl(Name, Connection),
                               new FunctionListTrl(Name, Connection),
                               new TriggerListTrl(Name, Connection),
                               new IndexListTrl(Name, Connection),
                               new FTIndexListTrl(Name, Connection),
                               new SequenceListTrl(Name, Connection),
                               new SynonymListTrl(Name, Connection),
                               new StatisticListTrl(Name, Connection),
                               new TableTypeListTrl(Name, Connection)
                           };
            }
        }

        /// <summary>
        /// The options argument is ignored. The builder runs with Batch off and receives the whole
        /// node, not just its name.
        /// </summary>
        public string GetDropSql(object options)
        {
            var sb = new SAPHanaSqlBuilder(Connection) { Batch = false };
            sb.DropSchema(this);
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
    }
}
