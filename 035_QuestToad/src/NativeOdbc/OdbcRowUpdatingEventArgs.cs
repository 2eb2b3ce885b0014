/*
 * Row-updating event data exposing the command as OdbcCommand; the getter casts and throws
 * InvalidCastException for other types, and the setter stores into the base property.
 */
using System.Data;
using System.Data.Common;


namespace Quest.Toad.NativeOdbc
{
	public sealed class OdbcRowUpdatingEventArgs:RowUpdatingEventArgs
	{
		public OdbcRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping):base(dataRow, command, statementType, tableMapping)
		{
		} 

		new public OdbcCommand Command
		{ 
			get{ return ((OdbcCommand)(object)base.Command);}
			set{base.Command = value;}
		}

	}
}
