/*
 * Adds no members yet; it only groups z/OS loaders under AbstractLoader.
 */
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Zos
{
    internal abstract class AbstractLoaderZos : AbstractLoader
    {
        protected AbstractLoaderZos() { }
    }
}
