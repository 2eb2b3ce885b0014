/*
 * Lists the option and setting pairs stored in SYSCAT.COLOPTIONS for one column of a nickname.
 * Init must run before any instance is built, because the constructor copies the static query that
 * Init creates. The constructor reads schema, object and column name from the location and binds
 * them, in that order, to the query's three markers. GetControl shows the rows in a grid control,
 * reusing the previous one where it can.
 */
namespace Quest.Toad.DB2.Trl.Nickname
{
    using Quest.FastData;
    using Quest.Toad;
    using Quest.Toad.Db;
    using Quest.Toad.Dov;
    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.DB;
    using Quest.Toad.Trl;
    using System.Windows.Forms;

    /** <summary>Callable Trl to view nickname column options</summary> */
    internal sealed class NicknameColumnOptionsTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Stays null until Init runs, so an instance built earlier would have no query.
        /// </summary>
        private static Sql sqlNicknameColumnOptions;

        private static string strNicknameColumnOptions =
@"select 
				OPTION,
				SETTING  
			from SYSCAT.COLOPTIONS 
			where 
				TABSCHEMA  = ? 
				and TABNAME = ?
				and COLNAME   = ?
			for fetch only with UR";

        public static void Init()
        {
            sqlNicknameColumnOptions = new Sql(typeof(NicknameColumnOptionsTrl), "ShowNicknameColumnOptions", "Nickname column options", strNicknameColumnOptions, "DB2", "8.1");
        }

        public NicknameColumnOptionsTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            this.Sql = sqlNicknameColumnOptions;
			this.Name = DB2Captions.RemoteColumnInfo;
            // The order must match the markers TABSCHEMA, TABNAME, COLNAME. Extra[0] requires the
            // location to carry at least one segment after the object name, which is the column.
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Extra[0] };
        }

        protected override void SetColumnCaptions(FastTable table)
        {
			TrlUtil.SetColumnCaption(table, "OPTION", DB2Captions.OptionName);
			TrlUtil.SetColumnCaption(table, "SETTING", DB2Captions.Value);
        }

        protected override System.Windows.Forms.Control GetControl(Control previous)
        {
            BaseGridViewControl ctl;
            // When the previous control is already a grid, it is rebound to this Trl instead of
            // being replaced, so the view keeps its control.
            if (previous is BaseGridViewControl)
            {
                ctl = (BaseGridViewControl)previous;
            }
            else
            {
                ctl = new BaseGridViewControl();
            }
            ctl.Trl = this;
            return ctl;
        }

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }

        #endregion
    }
}
