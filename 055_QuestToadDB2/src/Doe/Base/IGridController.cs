/*
 * Exposes a get-only IBindingList grid source on top of connection access.
 */
using Quest.Toad.Db;
using System.ComponentModel;


namespace Quest.Toad.DB2.Doe.Base
{
    public interface IGridController : IHasConnection
    {
        IBindingList DataSource { get; }
    }  
}
