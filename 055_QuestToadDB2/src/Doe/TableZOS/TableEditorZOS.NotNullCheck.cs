/*
 * Reports whether a named column of the edited table is declared not-null and has a type whose
 * display text contains none of LOB, DECFLOAT or XML.
 */
using Quest.Toad.DB2.DoeWrappers;
using Quest.Toad.DoeCommonControls;
using Quest.Toad.DoeCore;
using System;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
namespace Quest.Toad.DB2.Doe.TableZOS
{
    public sealed partial class TableEditorZOS : DB2DoeFormWithControllerSupport
    {
        private bool IsNotNullSimpleColumn(string col)
        {
            // Names match exactly and case-sensitively, so an unknown name gives false; a CLOB or
            // BLOB column fails through the substring test on LOB.
            return _tableProps.Columns.Any(colProp => colProp.IsNotNulls
                                            && !colProp.DataTypeDisplay.Contains("LOB")
                                            && !colProp.DataTypeDisplay.Contains("DECFLOAT")
                                            && !colProp.DataTypeDisplay.Contains("XML")
                                            && colProp.Name == col);
        }
    }
}
