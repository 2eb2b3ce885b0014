/*
 * Pairs a provider data adapter, built here through its parameterless constructor, with the
 * wrapper commands assigned to it. Fill, FillSchema, Update and the mapping settings forward to
 * the provider adapter. Each command setter stores the wrapper and gives the provider adapter the
 * raw command taken through IOraRawDbCommand, so the provider runs raw commands while callers read
 * back wrappers. IsProxy records which provider family TAdapter belongs to, and OraFactory reads
 * it to choose a command builder.
 */
using System.Data;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Proxy
{
	internal sealed class OraDbAdapter<TAdapter> : IOraDbAdapter
		where TAdapter : class, IDbDataAdapter, new()
	{
		private IOraDbCommand _selectCommand;
		private IOraDbCommand _insertCommand;
		private IOraDbCommand _updateCommand;
		private IOraDbCommand _deleteCommand;

		// ReSharper disable once InconsistentNaming
		internal TAdapter Adapter { get; private set; }

		public bool IsProxy { get; private set; }

		public OraDbAdapter(bool isProxy)
		{
			IsProxy = isProxy;
			Adapter = new TAdapter();
		}
		
		public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			return Adapter.FillSchema(dataSet, schemaType);
		}

		public int Fill(DataSet dataSet)
		{
			return Adapter.Fill(dataSet);
		}

		public IDataParameter[] GetFillParameters()
		{
			return Adapter.GetFillParameters();
		}

		public int Update(DataSet dataSet)
		{
			return Adapter.Update(dataSet);
		}

		public MissingMappingAction MissingMappingAction
		{
			get => Adapter.MissingMappingAction;
			set => Adapter.MissingMappingAction = value;
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get => Adapter.MissingSchemaAction;
			set => Adapter.MissingSchemaAction = value;
		}

		public ITableMappingCollection TableMappings => Adapter.TableMappings;

		IDbCommand IDbDataAdapter.SelectCommand
		{
			get => SelectCommand;
			// Commands assigned through IDbDataAdapter must be IOraDbCommand wrappers, or this
			// cast throws.
			set => SelectCommand = (IOraDbCommand)value;
		}
		IDbCommand IDbDataAdapter.InsertCommand
		{
			get => InsertCommand;
			set => InsertCommand = (IOraDbCommand)value;
		}
		IDbCommand IDbDataAdapter.UpdateCommand	
		{
			get => UpdateCommand;
			set => UpdateCommand = (IOraDbCommand)value;
		}
		IDbCommand IDbDataAdapter.DeleteCommand
		{
			get => DeleteCommand;
			set => DeleteCommand = (IOraDbCommand)value;
		}

		// ReSharper disable once InconsistentNaming
		public IOraDbCommand SelectCommand
		{
			get => _selectCommand;
			set
			{
				_selectCommand = value;
				// Null clears the provider adapter's command as well; a wrapper lacking
				// IOraRawDbCommand fails the cast.
				Adapter.SelectCommand = ((IOraRawDbCommand)_selectCommand)?.Command;
			}
		}

		// ReSharper disable once InconsistentNaming
		public IOraDbCommand InsertCommand
		{
			get => _insertCommand;
			set
			{
				_insertCommand = value;
				Adapter.InsertCommand = ((IOraRawDbCommand) _insertCommand)?.Command;
			}
		}

		// ReSharper disable once InconsistentNaming
		public IOraDbCommand UpdateCommand
		{
			get => _updateCommand;
			set
			{
				_updateCommand = value;
				Adapter.UpdateCommand = ((IOraRawDbCommand) _updateCommand)?.Command;
			}
		}

		// ReSharper disable once InconsistentNaming
		public IOraDbCommand DeleteCommand
		{
			get => _deleteCommand;
			set
			{
				_deleteCommand = value;
				Adapter.DeleteCommand = ((IOraRawDbCommand) _deleteCommand)?.Command;
			}
		}
	}
}
