using Quest.Toad.Doe;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Subroutine
{
    /// <summary>The editor of procedures and functions, as the browser's commands open it.</summary>
    public static class SubroutineEditorForm
    {
        /// <summary>Opens the alter editor for the first of the selected routines.</summary>
        public static void AlterSubroutine(object sender, ITrl[] trls)
        {
            if (trls == null || trls.Length == 0)
                return;
            BaseDoeForm.Alter(sender, null, trls, null);
        }
    }
}
