using System;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm
    {
        /// <summary>
        /// An empty body gets the template of the SQL routine kind when the body page is entered,
        /// so the user starts from the RETURN or BEGIN ... END skeleton; GetScript still rejects a
        /// body left as the template.
        /// </summary>
        private void BodyPageControl_Enter(object sender, EventArgs e)
        {
            if (bodyEditorControl.Editor.Text.Length > 0)
                return;
            if (properties.SpecificType == SpecificTypeEnum.SQLScalarFunction)
            {
                bodyEditorControl.Editor.Text = SQLFunctionBodyTemplate;
            }
            else if (properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure || properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
            {
                bodyEditorControl.Editor.Text = SQLProcedureBodyTemplate;
            }
        }
    }
}
