/*
 * Shows the members list in a PureScaleControl, reusing the previous control when it has that
 * type, and wraps query results in a DBObjectLiveCache together with this translator. No Sql is
 * assigned here.
 */
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    internal sealed class DbInstanceInfoListTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        public DbInstanceInfoListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = DB2Captions.Members;
        }

        protected override object EncapsulateData(System.Object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        protected override Control GetControl(Control previous)
        {
            PureScaleControl ctrl;

            if (previous is PureScaleControl)
                ctrl = (PureScaleControl)previous;
            else
                ctrl = new PureScaleControl();

            ctrl.Trl = this;

            return ctrl;
        }

        /// <summary>
        /// Reads of Name always return GlobalString.Members. The constructor's assignment goes
        /// through the inherited setter and does not change what this getter returns.
        /// </summary>
        public override string Name
        {
            get
            {
                return GlobalString.Members;
            }
        }

        public string HelpTopic
        {
            get { return @"1000"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

    }
}
