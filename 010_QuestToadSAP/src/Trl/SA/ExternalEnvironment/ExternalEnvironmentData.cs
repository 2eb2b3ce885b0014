/*
 * Holds the object id, scope, result-set support, location, user name and remarks of one external
 * environment, as ExternalEnvironmentListTrl fills them.
 */
namespace Quest.Toad.SAP.Trl.SA.ExternalEnvironment
{
    public sealed class ExternalEnvironmentData
    {
        public int ObjectId { get; set; }		
        public string Scope { get; set; }		
		public string SupportsResultSets { get; set; }		
		public string Location { get; set; }		
		public string UserName { get; set; }		
        public string Remarks { get; set; }
    }
}
