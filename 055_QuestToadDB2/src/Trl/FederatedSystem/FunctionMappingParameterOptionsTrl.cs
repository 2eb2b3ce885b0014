/*
 * Shows per-parameter options of one federated function mapping as a grid read from
 * SYSCAT.FUNCMAPPARMOPTIONS, with localized captions for its four columns. The constructor takes
 * the mapping name from the TRL the same way the mapping options node does and binds it to the
 * query's one parameter. Init must run first so the static query exists.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.EventArguments;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    internal sealed class FunctionMappingParameterOptionsTrl: DB2BaseSqlTrl, ITrlHelpTopic 
    {
        public FunctionMappingParameterOptionsTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlFuncMappingParmOption;
            Name = DB2Captions.ParameterOptions;
            m_HelpId = "1003";
            TrlParser parser = new TrlParser(trl);
            // More than three extra parts uses Extra[3], two or three uses Extra[1], and anything
            // else uses the database object. The chosen value fills the FUNCTION_MAPPING marker.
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
        }

        public static void Init()
        {
            sqlFuncMappingParmOption = new Sql(typeof(FunctionMappingParameterOptionsTrl), "FunctionMappingParamOptions", "Function Mapping Param Options", strFuncMappingParmOptions, "DB2", "8.1");
        }

        protected override Control GetControl(Control previous)
        {
            // An existing BaseGridViewControl is reused and pointed at this node; any other
            // previous control is replaced.
            BaseGridViewControl ctrl = previous is BaseGridViewControl ? (BaseGridViewControl)previous : new BaseGridViewControl();
            ctrl.Trl = this;
            return ctrl;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            // Captions are keyed by the column names in the query, so renaming a column there
            // needs a matching change here.
            TrlUtil.SetColumnCaption(table, "ORDINAL", DB2Captions.Position);
            TrlUtil.SetColumnCaption(table, "LOCATION", DB2Captions.Location);
            TrlUtil.SetColumnCaption(table, "OPTION", DB2Captions.OptionName);
            TrlUtil.SetColumnCaption(table, "SETTING", DB2Captions.Value);
        }

        /// <summary>
        /// The query results are not post-processed, so SETTING values appear exactly as the
        /// catalog stores them.
        /// </summary>
        private static string strFuncMappingParmOptions = "SELECT ORDINAL, LOCATION, OPTION, SETTING FROM SYSCAT.FUNCMAPPARMOPTIONS WHERE FUNCTION_MAPPING = ? FOR FETCH ONLY WITH UR";
        private static Sql sqlFuncMappingParmOption;
        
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
