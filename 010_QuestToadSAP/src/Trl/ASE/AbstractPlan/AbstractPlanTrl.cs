/*
 * Represents one abstract plan in the tree. It builds the plan's single detail tab and produces
 * the statement to drop the plan. The node name is parsed as a number when the drop statement is
 * built.
 */
namespace Quest.Toad.SAP.Trl.ASE.AbstractPlan
{
    using Quest.Toad.SAP.SQL;
    using Quest.Toad.SAP.Trl.ASE.Tabs;
    using Quest.Toad.SAP.Trl.Base;
    using Quest.Toad.Trl;

    public sealed class AbstractPlanTrl : BaseDatabaseObjectTrl, ITrlDrop
    {
        public AbstractPlanTrl(
            string database,
            string tableName,
            string owner,
            string group,
            object abstractPlanData,
            global::Quest.Toad.Db.IConnection conn )
            : base(
                TrlStrings.CreateNewStringTrl(typeof(AbstractPlanTrl), database, tableName, owner, group, null, abstractPlanData, conn), conn)
        {
        }

        /// <summary>
        /// Has one child only, the abstract plan tab, bound to this node and its connection.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var coll = new TrlCollection { AbstractPlanTab.CreateTrl(this, this.Connection) };
            return coll;
        }

        public override int ImageIndex
        {
            get { return 721; }
        }

        public override string Description
        {
            get { return global::Quest.Toad.Util.Global.GetString("Abstract Plan - ") + base.Parser.DatabaseObject; }
        }

        #region Implementation of ITrlDrop

        public string GetDropSql(object options)
        {
            var fact = new AseSqlBuilder(this.Connection) { Batch = false };
            
            // TryParse sets value to 0 when Name is not a number. A name "123" yields
            // DropAbstractPlan(123), and "abc" yields DropAbstractPlan(0). Parsing follows the
            // current culture.
            double value = 0.0;
            double.TryParse(this.Name, out value );
            
            fact.DropAbstractPlan(value);
            return fact.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Null means nothing besides the plan itself is dropped.
            return null;
        }

        #endregion

        #region Overrides of BaseDatabaseObjectTrl

        public override string SubFolder
        {
            get
            {
                // With fewer than two Extra entries there is no sub-folder; otherwise the second
                // entry is used.
                if (base.Parser.Extra.Length < 2)
                {
                    return null;
                }
                return base.Parser.Extra[1];
            }
        }

        #endregion
    }
}
