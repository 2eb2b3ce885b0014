/*
 * Column metadata row whose properties, including size, scale and the required flag, are all
 * strings.
 */
namespace RALLEREXService.Entity.Artifact
{
    public class ColumnXqueryColumnList
    {
        public string column_name { get; set; }
        public string column_type { get; set; }
        public string column_size { get; set; }
        public string column_scale { get; set; }
        public string column_required { get; set; }
    }
}
