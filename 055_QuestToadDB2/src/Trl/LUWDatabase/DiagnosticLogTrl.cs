/*
 * Shows the DB2 diagnostic log in a DiagnosticLogViewControl, reusing the previous control when it
 * has that type. Query results are wrapped in a DBObjectLiveCache together with this translator.
 */
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    internal sealed class DiagnosticLogTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        public DiagnosticLogTrl(string trl, IConnection conn) 
            : base(trl, conn)
        {
            Name = DB2Captions.DiagnosticLog;
        }

        protected override object EncapsulateData(System.Object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        protected override Control GetControl(Control previous)
        {
            DiagnosticLogViewControl diagctrl;

            if (previous is DiagnosticLogViewControl)
                diagctrl = (DiagnosticLogViewControl)previous;
            else
                diagctrl = new DiagnosticLogViewControl();

            diagctrl.Trl = this;

            return diagctrl;
        }

        /// <summary>
        /// Always returns DB2Captions.DiagnosticLog, the same caption the constructor passes to the
        /// inherited setter.
        /// </summary>
        public override string Name
        {
            get
            {
                return DB2Captions.DiagnosticLog;
            }
        }

        public string HelpTopic
        {
            get { return @"1003"; }
        }

        /// <summary>
        /// Unlike the other translators in this folder, help for this one comes from Toad.chm
        /// rather than TS90.chm.
        /// </summary>
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
    }
}
