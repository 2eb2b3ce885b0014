/*
 * Row-updated event data whose Command property hides the base one and casts it to OdbcCommand,
 * throwing InvalidCastException for any other command type.
 */
using System.Data.Common;
using System.Data;

namespace Quest.Toad.NativeOdbc
{
	public sealed class  OdbcRowUpdatedEventArgs:RowUpdatedEventArgs
	{
		public OdbcRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) : 
			
			base(dataRow,command,statementType,tableMapping)
		{
		} 

		new public OdbcCommand Command
		{ 
			get{ return ((OdbcCommand)(object)base.Command);}
		}

	} 
}
