/*
 * Generic before-and-after pair of T plus an ObjStateInd naming the change.
 */
namespace Quest.Toad.DB2Utility
{
    public interface IState<T> : ITypedObject
    {
        T Old {get;}
        T New {get;}
        ObjStateInd State {get;}
    }
}
