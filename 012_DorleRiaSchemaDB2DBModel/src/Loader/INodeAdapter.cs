/*
 * One-method contract whose work happens in a parameterless Fill call.
 */
namespace DorleRia.Schema.DB2.DBModel.Loader
{
    public interface INodeAdapter
    {
        void Fill();
    }
}
