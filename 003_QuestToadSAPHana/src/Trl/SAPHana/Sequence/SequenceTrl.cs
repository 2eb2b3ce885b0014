/*
 * Represents one sequence and produces its CREATE and DROP text. The four-argument constructor
 * parses start, bounds, increment, cycle flag, reset query and cache size from the list row and
 * keeps that row for Clone. The three-argument constructor leaves those values at their defaults.
 * GetTrlSource passes them through SequenceProperties to SAPHanaSqlBuilder, and dependency lookups
 * go through fresh ObjectDependencyTrl instances.
 */
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Data;
using Quest.FastData;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Sequence
{
    public sealed class SequenceTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlDependencies
    {
        #region Variable

        private SequenceData sequenceData;
        private readonly FastRow row;

        #endregion

        #region Ctors

        /// <summary>
        /// Without a row the numeric properties stay 0, IsCycled stays false, RestByQuerySql stays
        /// null, and the row field remains null.
        /// </summary>
        public SequenceTrl(string schema, SequenceData data, IConnection connection)
            : base(TrlStrings.CreateNewStringTrl(typeof(SequenceTrl), schema, data.Name, data.SchemaName, data, connection), connection)
        {
            Name = data.Name;
            sequenceData = data;
        }

        #endregion

        public SequenceTrl(string schema, SequenceData data, IConnection connection, FastRow row)
            : base(TrlStrings.CreateNewStringTrl(typeof(SequenceTrl), schema, data.Name, data.SchemaName, data, connection), connection)
        {
            Name = data.Name;
            sequenceData = data;
            this.row = row;

            if (row != null)
            {
                // long.Parse and int.Parse throw on empty or non-numeric text, so a non-null row
                // must yield numeric text for all of these columns.
                StartNumber = long.Parse(GetStringFromFastRow(row, "start_number"));
                MinValue = long.Parse(GetStringFromFastRow(row, "min_value"));
                MaxValue = long.Parse(GetStringFromFastRow(row, "max_value"));
                IncrementBy = long.Parse(GetStringFromFastRow(row, "increment_by"));
                // Only the exact text TRUE sets IsCycled; "true" or an empty value gives false.
                IsCycled = GetStringFromFastRow(row, "is_cycled") == "TRUE" ? true : false;
                // A value of exactly ? is stored as an empty string, and any other text, including
                // empty, is kept as read.
                RestByQuerySql = GetStringFromFastRow(row, "reset_by_query") == "?" ? string.Empty : GetStringFromFastRow(row, "reset_by_query");
                CacheSize = int.Parse(GetStringFromFastRow(row, "cache_size"));
            }
        }

        #region Properties

        public SequenceData SequenceData { get { return sequenceData; } }
        public long StartNumber { set; get; }
        public long MinValue { set; get; }
        public long MaxValue { set; get; }
        public long IncrementBy { set; get; }
        public bool IsCycled { set; get; }
        public string RestByQuerySql { set; get; }
        public int CacheSize { set; get; }
        #endregion

        public override string SubFolder { get { return SystemObject ? Global.GetString("System Sequence") : null; } }

        public override string Description { get { return Global.GetString("Sequence - ") + Parser.DatabaseObject; } }

        protected override string GetTrlSource()
        {

            // SequenceProperties is built from this instance. The builder takes the schema and
            // name from SequenceData and gets the reset query text as a separate argument.
            var seqProp = new SequenceProperties(this);

            var builder = new SAPHanaSqlBuilder(Connection);
            return builder.CreateSequence(sequenceData.SchemaName, sequenceData.Name, RestByQuerySql,seqProp,false);

        }

        public override int ImageIndex { get { return 106; } }

        #region  ITrlDrop Members

        public string GetDropSql(object options)
        {
            // The object name comes from TrlScheme.ObjectName rather than from SequenceData, and
            // options is not used.
            return string.Format("DROP SEQUENCE {0}", TrlScheme.ObjectName(this));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region  ICloneable Members

        public object Clone()
        {
            // The clone re-reads its numeric settings from the stored row, not from the current
            // property values, and it shares the same SequenceData instance.
            return new SequenceTrl(Parser.Schema, SequenceData, Connection, row);
        }

        #endregion

        public override TrlCollection GetTrls()
        {
            TrlCollection tc = (TrlCollection)base.GetTrls();
            // Inserting at index 0 makes the sequence tab the first child, ahead of those from the
            // base class.
            tc.Insert(0, SequenceTab.CreateTrl(this));
            return tc;
        }


        #region ITrlDependencies Members

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // Each read builds a new dependency node, so every GetDependUses or
                // GetDependUsedBy call queries afresh.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.SEQUENCE, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.SEQUENCE, DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        #endregion
    }
}
