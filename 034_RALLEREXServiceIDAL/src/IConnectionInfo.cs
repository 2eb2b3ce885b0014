/*
 * Declares the two connection flags that most data access interfaces here inherit.
 */
namespace RALLEREXService.IDAL
{
    public interface IConnectionInfo
    {
        bool UseSpecialUser { get; set; }

        bool UseInternalPort { get; set; }
    }
}
