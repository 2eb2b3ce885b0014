/*
 * Holds what ColumnViewListTrl reads for a column view: the object id, view type, name, schema and
 * a PROCEDURE_NAME value.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.ColumnView
{
    public class ColumnViewData 
    {
        public int ViewID { get; set; }
        public string ViewType { get; set; }	
        public string ViewName { get; set; }	
        public string SchemaName { get; set; }	
        public string Procedure { get; set; }
        
        public ColumnViewData()
        {
        }
    }
}
