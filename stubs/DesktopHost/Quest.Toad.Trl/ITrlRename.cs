// Stand-in for the desktop host's renamable objects: the rename script and the object it gives.

namespace Quest.Toad.Trl
{
    public interface ITrlRename
    {
        string GetRenameSQL(string newName);
        ITrl GetRenamedTrl(string newName);
    }
}
