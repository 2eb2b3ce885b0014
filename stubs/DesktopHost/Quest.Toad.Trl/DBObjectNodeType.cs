// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of database object node images in the global image list.</summary>
    public enum DBObjectNodeType
    {
        Database = 100, DatabaseDrive = 102, DBSpace = 103, Configuarion = 104
    }
}
