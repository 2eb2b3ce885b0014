// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a colour editor (a button edit opening a colour chooser).</summary>
    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
    }
}
