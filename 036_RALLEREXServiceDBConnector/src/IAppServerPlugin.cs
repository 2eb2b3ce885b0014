/*
 * Declares the two hooks, start and stop, a service plugin implements.
 */
namespace RALLEREXService.DBConnector
{

public interface IAppServerPlugin
{
	void OnServiceStart();

	void OnServiceStop();
}
}
