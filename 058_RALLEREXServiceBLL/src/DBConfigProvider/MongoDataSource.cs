/*
 * Subclass with no overrides, so it keeps every DBProviderBLL base behavior.
 */
namespace RALLEREXService.BLL.DBConfigProvider
{
    public class MongoDataSource:DBProviderBLL
    {
        
    }
}
