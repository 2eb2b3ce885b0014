/*
 * Shows the options of one federated function mapping as a two-column grid read from
 * SYSCAT.FUNCMAPOPTIONS. The constructor takes the mapping name from the TRL and binds it to the
 * query's single parameter; Init must already have built the static query. After the query, the
 * QueryDone handler strips a wrapper from REMOTE_NAME values so that the remote function name
 * shows bare.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.EventArguments;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    internal sealed class FunctionMappingOptionsTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        public FunctionMappingOptionsTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlFunctionMappingOption;
            Name = DB2Captions.Options;
            m_HelpId = "1003";
            TrlParser parser = new TrlParser(trl);
            // Where the mapping name sits depends on how many extra parts the TRL has. More than
            // three uses Extra[3], two or three uses Extra[1], and none or one falls back to the
            // parsed database object.
            if (parser.Extra != null && parser.Extra.Length > 1)
            {
                if (parser.Extra.Length > 3) // User mapping
                    this.Parameters = new object[] { parser.Extra[3] };
                else // Server mapping
                    this.Parameters = new object[] { parser.Extra[1] };
            }
            else
            {
                this.Parameters = new object[] { parser.DatabaseObject };
            }

            // The handler is attached after Parameters is set, so it only sees results of the
            // bound query.
            QueryDone += FunctionMappingOptionsTrl_QueryDone;
        }

        public static void Init()
        {
            sqlFunctionMappingOption = new Sql(typeof(FunctionMappingOptionsTrl), "FunctionMappingOptions", "Function Mapping Options", strFunctionMappingOptions, "DB2", "8.1");
        }

        protected override Control GetControl(Control previous)
        {
            // Reuses the previous grid when it is already a BaseGridViewControl, so moving between
            // such nodes keeps one control and points it at this node.
            BaseGridViewControl ctrl = previous is BaseGridViewControl ? (BaseGridViewControl)previous : new BaseGridViewControl();
            ctrl.Trl = this;
            return ctrl;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            TrlUtil.SetColumnCaption(table, "OPTION", DB2Captions.Option);
            TrlUtil.SetColumnCaption(table, "SETTING", DB2Captions.Value);
        }

        void FunctionMappingOptionsTrl_QueryDone(object sender, EventArgs e)
        {
            FastTable options = TrlUtil.GetDataTable(sender);

            if (null == options)
                return;

            options.BeginLoadData();
            foreach (FastRow row in options.Rows)
            {
                if (row["OPTION"].ToString() == "REMOTE_NAME")
                {
                    string funcName = row["SETTING"].ToString();
                    // Each marker is five characters long, so both get cut off. For example, "(:1P
                    // FOO :2P)" (13 characters) becomes "(:1P FOO" and then "FOO". Values that
                    // lack either marker are left alone.
                    if (funcName.StartsWith("(:1P ") && funcName.EndsWith(" :2P)"))
                    {
                        row["SETTING"] = funcName.Substring(0, funcName.Length - 5).Substring(5);
                    }
                }
            }
            options.EndLoadData();
        }

        /// <summary>
        /// The single ? receives the value the constructor chose.
        /// </summary>
        private static string strFunctionMappingOptions = "SELECT OPTION, SETTING FROM SYSCAT.FUNCMAPOPTIONS WHERE FUNCTION_MAPPING = ? FOR FETCH ONLY WITH UR";
        private static Sql sqlFunctionMappingOption;

        readonly string m_HelpId;

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return m_HelpId; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion ITrlHelpTopic Members
    }
}
