/*
 * Declares an empty class whose only member is a public parameterless constructor that does
 * nothing.
 */
namespace Toad.Scheduler
{
	public class Messages
	{


		public Messages()
		{
		}
	}

}
