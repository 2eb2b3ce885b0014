using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.Security
{
    /// <summary>
    /// Editor of the privileges a user, group or role holds (one row per object).
    /// </summary>
    internal sealed partial class PrivilegesEditorForm : DB2BaseDoeForm
    {
        /// <summary>
        /// The privilege grid's privilege columns: the authority columns of the user authority
        /// lists, the security label access type, and the plain privilege names of the object
        /// lists (the same names as the object grants editor's columns).
        /// </summary>
        internal static readonly IList<string> editableColumns = ObjectGrantsEditorForm.EditableColumns;
    }
}
