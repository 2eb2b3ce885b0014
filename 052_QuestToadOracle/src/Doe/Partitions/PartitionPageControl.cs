/*
 * Declares delegates that partition code uses to ask for a host object's name and columns.
 */
namespace Quest.Toad.Oracle.Doe.Partitions
{
	using System.Windows.Forms;

	#region Declaration

	delegate string CreateObjectNameDelegate(string objectName, int number);

	public delegate ColumnObjectCollection GetHostObjectColumnsCollection();

	public delegate string GetHostObjectName();
	#endregion
}
