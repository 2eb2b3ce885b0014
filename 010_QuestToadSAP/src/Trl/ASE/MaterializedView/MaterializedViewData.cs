/*
 * Property bag that carries a materialized view's owner, name, encrypted-column flag and parent
 * table identity.
 */
namespace Quest.Toad.SAP.Trl.ASE.MaterializedView
{
    public class MaterializedViewData
    {
        public string Owner { get; set; }
        public string ViewName { get; set; }
        public bool HasEncryptedColumns { get; set; }
        public string ParentTableName { get; set; }
        public string ParentTableOwner { get; set; }
    }
}
