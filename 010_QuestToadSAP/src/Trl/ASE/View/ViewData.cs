/*
 * Property bag filled by `ViewListTrl` from one row of the view list and handed to the `ViewTrl`
 * it creates.
 */
namespace Quest.Toad.SAP.Trl.ASE.View
{
    public class ViewData
    {
        public int ID { get; set; }
        public string Owner { get; set; }
        public string ViewName { get; set; }
        /// <summary>
        /// Set from the list query's `encrypted` column.
        /// </summary>
        public bool HasEncryptedColumns { get; set; }
        public string ParentTableName { get; set; }
        public string ParentTableOwner { get; set; }
    }
}
