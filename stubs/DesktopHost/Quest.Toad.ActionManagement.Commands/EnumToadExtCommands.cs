// Stand-in for the desktop program's command service (Quest.Toad.ActionManagement.Commands, not here): the
// commands plug-ins ask the program to run.
namespace Quest.Toad.ActionManagement.Commands
{
    public enum EnumToadExtCommands
    {
        /// <summary>Show, in the object explorer, the compared objects that have no match.</summary>
        OEComapareNotMatchedObjects
    }
}
