/*
 * Represents one synonym and produces its CREATE and DROP text, choosing the PUBLIC form when the
 * owner is exactly PUBLIC. The owner, target schema and target name all come from the SynonymData
 * given to the constructor, so GetTrlSource and GetDropSql need that data to be non-null. A
 * synonym tab and dependency nodes are built as children on request.
 */
using System;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SAPHana.Doe.SAPHana.Sequence;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Synonym
{
    public sealed class SynonymTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlDependencies
    {
        private readonly SynonymData synonymData;

        #region Public Methods

        public bool IsPublic
        {
            // The comparison is case-sensitive, so an owner of public gives false.
            get { return synonymData != null && !string.IsNullOrEmpty(synonymData.Owner) && synonymData.Owner == "PUBLIC"; }
        }
        #endregion


        #region Ctors

        /// <summary>
        /// Unlike SequenceTrl, null is passed for the second schema and the extra data of the
        /// string form. A null data argument leaves SynonymData null.
        /// </summary>
        public SynonymTrl(string schema, string name, SynonymData data, IConnection connection)
            : base(TrlStrings.CreateNewStringTrl(typeof(SynonymTrl), schema, name, null, null, connection), connection)
        {
            Name = name;
            if (data != null)
            {
                synonymData = data;
            }
        }
        #endregion

        #region Properties
        public SynonymData SynonymData
        {
            get { return synonymData; }
        }


        #endregion

        #region TRL Overrides

        public override int ImageIndex { get { return 109; } }

        public override TrlCollection GetTrls()
        {
            TrlCollection tc = (TrlCollection)base.GetTrls();
            tc.Insert(0, SynonymTab.CreateTrl(this));
            return tc;
        }

        #endregion


        #region  ITrlDrop Members

        public string GetDropSql(object options)
        {
            var scheme = (SAPHanaScheme)Connection.Scheme;

            // For example, owner S and name N give DROP SYNONYM S.N, with each part quoted by the
            // scheme. Owner PUBLIC gives DROP PUBLIC SYNONYM PUBLIC.N with the same quoting.
            return string.Format(IsPublic ? "DROP PUBLIC SYNONYM {0}.{1}" : "DROP SYNONYM {0}.{1}",
                        scheme.GetQuotedObjectName(Connection, SynonymData.Owner),
                        scheme.GetQuotedObjectName(Connection, Name));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region  ICloneable Members

        public object Clone()
        {
            // The clone shares the same SynonymData instance.
            return new SynonymTrl(Parser.Schema, Name, SynonymData, Connection);
        }

        #endregion

        #region ITrlDependencies Members

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // Each read builds a new dependency node, so every GetDependUses or
                // GetDependUsedBy call queries afresh.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.SYNONYM, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.SYNONYM, DependencyType.DependUsedBy);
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


        public override string SubFolder { get { return SystemObject ? Global.GetString("System Synonyms") : null; } }

        public override string Description { get { return Global.GetString("Synonym - ") + Parser.DatabaseObject; } }

        protected override string GetTrlSource()
        {
            var scheme = (SAPHanaScheme)Connection.Scheme;
            // The CREATE form names the synonym without its own schema but qualifies the target.
            // It ends in a semicolon, which the DROP text does not.
            return string.Format(IsPublic ? "CREATE PUBLIC SYNONYM {0} FOR {1}.{2};" : "CREATE SYNONYM {0} FOR {1}.{2};",
                                          scheme.GetQuotedObjectName(Connection, Name),
                                          scheme.GetQuotedObjectName(Connection, SynonymData.ObjectSchema),
                                          scheme.GetQuotedObjectName(Connection, SynonymData.ObjectName)
                                          );
        }
    }
}
