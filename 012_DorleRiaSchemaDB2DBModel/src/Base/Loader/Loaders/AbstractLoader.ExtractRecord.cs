/*
 * Declares the delegate that loaders hand out to process one fetched row.
 */
namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders
{
    internal delegate void ExtractRecord(System.Data.IDataRecord record);
}
