// Stand-in for the desktop host's renamable objects: the rename script and the object it gives.
using Quest.Toad.Trl;

namespace Quest.Toad.LocalStorage
{
    public interface ITrlRename
    {
        string GetRenameSQL(string newName);
        ITrl GetRenamedTrl(string newName);
    }
}
