/*
 * Generic contract: build an object tree of T and produce a final script.
 */
namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    public interface UtilitieModel<T>
    {
        T TreeOfObjectsForUtilitie();
        string GenerateFinalScript();
    }
}
