/*
 * Fills and updates DataSets through OdbcCommand objects. Each typed command property sets both
 * its own field and the matching IDbDataAdapter property, so the base adapter runs the same
 * command. Row updating and row updated handlers live in the component's Events list under two
 * private key objects. The OnRowUpdating and OnRowUpdated overrides call them with the
 * ODBC-specific arguments built by the Create overrides, then call the base method.
 */
using System.Data;
using System.Data.Common;

namespace Quest.Toad.NativeOdbc
{
	public class OdbcDataAdapter : DbDataAdapter
	{
		#region member variables
		OdbcCommand _selectCommand;
		OdbcCommand _updateCommand;
		OdbcCommand _deleteCommand;
		OdbcCommand _insertCommand;

		/// <summary>
		/// Only the identity of these objects matters: each one is the key for one handler list in
		/// Events.
		/// </summary>
		readonly object _updatedObject = new object();
		readonly object _updatingObject = new object();
		#endregion member variables

		#region properties
		public OdbcCommand SelectCommand
		{
			get { return _selectCommand; }
			set { _selectCommand = value; ((IDbDataAdapter)this).SelectCommand = value; }
		}

		public OdbcCommand UpdateCommand
		{
			get { return _updateCommand; }
			set { _updateCommand = value; ((IDbDataAdapter)this).UpdateCommand = value; }
		}

		public OdbcCommand DeleteCommand
		{
			get { return _deleteCommand; }
			set { _deleteCommand = value; ((IDbDataAdapter)this).DeleteCommand = value; }
		}

		public OdbcCommand InsertCommand
		{
			get { return _insertCommand; }
			set { _insertCommand = value; ((IDbDataAdapter)this).InsertCommand = value; }
		}
		#endregion properties

		#region events
		public event OdbcRowUpdatedEventHandler RowUpdated
		{
			add {this.Events.AddHandler (_updatedObject, value);}
			remove { this.Events.RemoveHandler (_updatedObject, value); }
		}

		public event OdbcRowUpdatingEventHandler RowUpdating
		{
			add { this.Events.AddHandler(_updatingObject, value); }
			remove { this.Events.RemoveHandler(_updatingObject, value); }
		}
		#endregion events

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OdbcRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OdbcRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			OdbcRowUpdatedEventHandler handler = (OdbcRowUpdatedEventHandler)Events[_updatedObject];
			// The typed handler is skipped when the arguments did not come from
			// CreateRowUpdatedEvent, but the base handlers still run.
			if ((null != handler) && (value is OdbcRowUpdatedEventArgs))
			{
				handler(this, (OdbcRowUpdatedEventArgs)value);
			}
			base.OnRowUpdated(value);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			OdbcRowUpdatingEventHandler handler = (OdbcRowUpdatingEventHandler)Events[_updatingObject];
			if ((null != handler) && (value is OdbcRowUpdatingEventArgs))
			{
				handler(this, (OdbcRowUpdatingEventArgs)value);
			}
			base.OnRowUpdating(value);
		}
	}
}
