/*
 * Declares an empty abstract loader base that derives from AbstractLoader.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
	abstract class AbstractLoaderLuw : AbstractLoader
	{
	}
}
