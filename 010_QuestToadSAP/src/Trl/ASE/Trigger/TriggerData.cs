/*
 * Holds the name and owner of the table that a trigger belongs to.
 */
namespace Quest.Toad.SAP.Trl.ASE.Trigger
{
	public sealed class TriggerData
	{
        public string TableName { get; set; }
        public string TableOwner { get; set; }
	}
}
