/*
 * Old and new column definitions with a change state and hidden flag.
 */
namespace Quest.Toad.DB2Utility
{
    public interface IColumnState : IState<IColumnParms>, ITypedObject
    {
        bool IsHidden {get;}
    }
}
