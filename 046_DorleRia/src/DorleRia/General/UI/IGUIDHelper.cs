/*
 * Lets a type expose a GUID string that can be read and set.
 */
namespace DorleRia.General.UI
{
	public interface IGUIDHelper
	{
		string GUID { get; set; }
	}
}
