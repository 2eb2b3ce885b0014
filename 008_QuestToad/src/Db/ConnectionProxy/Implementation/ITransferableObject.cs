/*
 * Declares a settable integer object id for internal transferable objects.
 */
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
	internal interface ITransferableObject
	{
		int ObjectId { get; set; }
	}
}
