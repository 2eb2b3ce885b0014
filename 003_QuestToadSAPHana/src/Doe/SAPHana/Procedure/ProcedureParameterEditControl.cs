/*
 * Gives the shared parameter list page the procedure's parameter collection and makes each new
 * parameter with the control's Trl.
 */
using System.Collections;

using Quest.Toad.Db;
using Quest.Toad.SAPHana.Controls;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Procedure
{
    /// <summary>
    /// The procedure editor's parameter page; ParameterCollection scripts the parameter list.
    /// </summary>
    public class ProcedureParameterEditControl : ParameterListControl
    {
        public ProcedureParameterEditControl()
        {
            ParameterCollection = new ProcedureParameterCollection();
        }

        public IConnection Connetion { get; set; }

        public ProcedureParameterCollection ParameterCollection { get; set; }

        /// <summary>
        /// Read on each access, so assigning a new ParameterCollection switches the list the page
        /// edits.
        /// </summary>
        protected override IList ParameterList { get { return ParameterCollection; } }

        protected override object CreateParameter()
        {
            return new ProcedureParameterProperties(Trl);
        }
    }
}
