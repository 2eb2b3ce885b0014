/*
 * Declares an abstract, serializable parent-link node that adds no members.
 */
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
	[DataContract]
	public abstract class CNS2NodeWithPlainCollection : CNS2NodeWithParentLink
	{
	}
}
