using Quest.Toad.Doe.Components;

namespace Quest.Toad.DB2.Doe.Components
{
    /// <summary>The DB2 editors' drop-down of catalog names (schemas, tables, objects).</summary>
    public class DB2TrlComboBoxEdit : TrlComboBoxEdit
    {
    }
}
