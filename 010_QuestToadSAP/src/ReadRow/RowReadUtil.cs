/*
 * Builds per-column readers that turn rows from Sybase-family data readers (ASE, SQL Anywhere, IQ,
 * or any IDataReader) into typed values. Each factory is reached through its static Value
 * instance. CreateReader converts the incoming reader to the driver's concrete type; when that
 * yields null, it hands off to the shared factory typed over IDataReader. Choosing a column reader
 * follows a chain: the ASE factory checks its decimal types first, then
 * CommonSybaseRowReaderFactory maps TimeSpan, DateTime and SybaseDate, and RowReaderFactory
 * handles everything else.
 */
namespace Quest.Toad.SAP.ReadRow
{
    using System;

	using Toad.SAP;
	using Toad.SAP.Types;
	using Toad.SAP.ReadRow;
	using Toad.SAP.ReadRow.Columns.Ase;
	using Toad.SAP.ReadRow.Columns.SQLAnywhere;
	using Toad.SAP.ReadRow.Columns.Common;

	using FastData;
	using FastData.RowRead;

	using System.Data;
	using System.Data.Odbc;
	using iAnywhere.Data.SQLAnywhere;
	using Sybase.Data.AseClient;

	/// <summary>
	/// Adds ASE decimal columns on top of the shared Sybase date and time mappings, for readers
	/// that convert to AseDataReader.
	/// </summary>
	internal sealed class AseRowReaderFactory : CommonSybaseRowReaderFactory<AseDataReader>
	{
		/// <summary>
		/// Private so that Value is the only instance.
		/// </summary>
		private AseRowReaderFactory()
		{
		}

		public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
		{
			// Convert comes from the base factory; a null result means the reader cannot be used
			// as an AseDataReader.
			AseDataReader aseReader = Convert(reader);
			if (aseReader == null)
			{
				// Falls back to the shared factory over IDataReader, so such a reader gets no ASE
				// decimal columns but keeps the common date and time mappings.
				return CommonSybaseRowReaderFactory<IDataReader>.Value.CreateReader(reader, options, columns);
			}

			return base.CreateReader(aseReader, options, columns);
		}

		protected override IRowReaderColumn GetRowReaderColumn(AseDataReader reader, int columnIndex, IRowReaderColumnDefinition column)
		{
			Type type = column.DataType;

			// Types are compared exactly, so a subclass of either decimal type falls through to
			// the shared mappings.
			if (type == typeof(ASEToadDecimal))
			{
				return new AseToadDecimalRowReaderColumn(columnIndex, column.ColumnName, reader);
			}

			if (type == typeof(AseDecimal))
			{
				return new AseDecimalRowReaderColumn(columnIndex, column.ColumnName, reader);
			}

			return base.GetRowReaderColumn(reader, columnIndex, column);
		}

		/// <summary>
		/// Single shared instance, created when the type is initialized.
		/// </summary>
		public static IRowReaderFactory Value = new AseRowReaderFactory();
	}
}
namespace Quest.Toad.SAP.ReadRow
{
    using System.Data;

	using FastData;
	using FastData.RowRead;

	using iAnywhere.Data.SQLAnywhere;

	using Toad.SAP.ReadRow.Columns.Common;


	/// <summary>
	/// Generic over the reader type, so the same date and time mappings serve ASE, SQL Anywhere and
	/// plain IDataReader readers.
	/// </summary>
	internal class CommonSybaseRowReaderFactory<TReader> : RowReaderFactory<TReader> where TReader : class, IDataReader
	{
		protected CommonSybaseRowReaderFactory()
		{
		}

		protected override IRowReaderColumn GetRowReaderColumn(TReader reader, int columnIndex, IRowReaderColumnDefinition column)
		{
			System.Type type = column.DataType;

			// TimeSpan columns are read through GetDateTime and keep only the time part. DateTime
			// columns use a reader that yields null when the read throws.
			if (type == typeof(System.TimeSpan))
			{
				return new TimeSpanRowReaderColumn<TReader>(columnIndex, column.ColumnName, reader);
			}

			if (type == typeof(System.DateTime))
			{
				return new DateTimeSybaseSpecificRowReaderColumn<TReader>(columnIndex, column.ColumnName, reader);
			}

			if (type == typeof(Toad.SAP.Types.SybaseDate))
			{
				return new SybaseDateRowReaderColumn<TReader>(columnIndex, column.ColumnName, reader);
			}

			return base.GetRowReaderColumn(reader, columnIndex, column);
		}

		/// <summary>
		/// Each closed generic type gets its own instance;
		/// CommonSybaseRowReaderFactory&lt;IDataReader&gt;.Value is the fallback used by the ASE
		/// and SQL Anywhere factories.
		/// </summary>
		public static IRowReaderFactory Value = new CommonSybaseRowReaderFactory<TReader>();
	}


	/// <summary>
	/// Uses the shared mappings unchanged over IDataReader, reached through its own Value instance.
	/// </summary>
	internal sealed class IQRowReaderFactory : CommonSybaseRowReaderFactory<IDataReader>
	{
		private IQRowReaderFactory()
		{
		}

		public static IRowReaderFactory Value = new IQRowReaderFactory();
	}
	
	internal sealed class SQLAnywhereRowReaderFactory : CommonSybaseRowReaderFactory<SADataReader>
	{
		private SQLAnywhereRowReaderFactory()
		{
		}

		public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
		{
			// Same fallback as the ASE factory: a reader that Convert turns into null goes to the
			// shared factory typed over IDataReader.
			SADataReader iqReader = Convert(reader);
			if (iqReader == null)
			{
				return CommonSybaseRowReaderFactory<IDataReader>.Value.CreateReader(reader, options, columns);
			}

			return base.CreateReader(iqReader, options, columns);
		}

		public static IRowReaderFactory Value = new SQLAnywhereRowReaderFactory();
	}
}
namespace Quest.Toad.SAP.ReadRow.Columns.SQLAnywhere
{
    using System;
    using iAnywhere.Data.SQLAnywhere;

	using FastData.RowRead;

	/// <summary>
	/// Each class in this namespace calls one typed SADataReader getter for its column index and
	/// returns the result boxed as object.
	/// </summary>
	internal sealed class DateTimeOffsetRowReaderColumn : RowReaderColumnNullSensetive<SADataReader>
	{
		public DateTimeOffsetRowReaderColumn(Int32 columnIndex, String columnName, SADataReader reader): base(columnIndex, columnName, reader)
		{
		}

		public override Object GetValue()
		{
			return Reader.GetDateTimeOffset(ColumnIndex);
		}
	}
	//---------------------- DateTimeOffsetRowReaderColumn
	

	internal sealed class TimeSpanRowReaderColumn : RowReaderColumnNullSensetive<SADataReader>
	{
		public TimeSpanRowReaderColumn(Int32 columnIndex, String columnName, SADataReader reader): base(columnIndex, columnName, reader)
		{
		}

		public override Object GetValue()
		{
			return Reader.GetTimeSpan(ColumnIndex);
		}
	} // TimeSpanRowReaderColumn
	//---------------------- TimeSpanRowReaderColumn
	

	internal sealed class UInt16RowReaderColumn : RowReaderColumnNullSensetive<SADataReader>
	{
		public UInt16RowReaderColumn(Int32 columnIndex, String columnName, SADataReader reader): base(columnIndex, columnName, reader)
		{
		}

		public override Object GetValue()
		{
			return Reader.GetUInt16(ColumnIndex);
		}
	} // UInt16RowReaderColumn
	//---------------------- UInt16RowReaderColumn
	

	internal sealed class UInt32RowReaderColumn : RowReaderColumnNullSensetive<SADataReader>
	{
		public UInt32RowReaderColumn(Int32 columnIndex, String columnName, SADataReader reader): base(columnIndex, columnName, reader)
		{
		}

		public override Object GetValue()
		{
			return Reader.GetUInt32(ColumnIndex);
		}
	} // UInt32RowReaderColumn
	//---------------------- UInt32RowReaderColumn
	

	internal sealed class UInt64RowReaderColumn : RowReaderColumnNullSensetive<SADataReader>
	{
		public UInt64RowReaderColumn(Int32 columnIndex, String columnName, SADataReader reader): base(columnIndex, columnName, reader)
		{
		}

		public override Object GetValue()
		{
			return Reader.GetUInt64(ColumnIndex);
		}
	} // UInt64RowReaderColumn
	//---------------------- UInt64RowReaderColumn
}
namespace Quest.Toad.SAP.ReadRow.Columns.Common
{
	using System.Data;

	using FastData.RowRead;

	using Toad.SAP.Types;


	internal sealed class DateTimeSybaseSpecificRowReaderColumn<TReader> : RowReaderColumnNullSensetive<TReader> where TReader : IDataReader
	{
		public DateTimeSybaseSpecificRowReaderColumn(int columnIndex, string columnName, TReader reader) : base(columnIndex, columnName, reader)
		{
		}

		public override object GetValue()
		{
			try
			{
				TReader reader = Reader;
				// Any exception thrown by GetDateTime is swallowed, and the cell becomes null.
				return reader.GetDateTime(ColumnIndex);
			}
			catch
			{
				return null;
			}
		}
	}


	internal sealed class SybaseDateRowReaderColumn<TReader> : RowReaderColumnNullSensetive<TReader> where TReader : IDataReader
	{
		public SybaseDateRowReaderColumn(int columnIndex, string columnName, TReader reader) : base(columnIndex, columnName, reader)
		{
		}

		public override object GetValue()
		{
			TReader reader = Reader;
			// Wraps the driver's DateTime in SybaseDate; unlike the DateTime column, exceptions
			// here propagate to the caller.
			return new SybaseDate(reader.GetDateTime(ColumnIndex));
		}
	}


	internal sealed class TimeSpanRowReaderColumn<TReader> : RowReaderColumnNullSensetive<TReader> where TReader : IDataReader
	{
		public TimeSpanRowReaderColumn(int columnIndex, string columnName, TReader reader) : base(columnIndex, columnName, reader)
		{
		}

		public override object GetValue()
		{
			TReader reader = Reader;
			// Keeps only the time of day: a stored value of 1900-01-01 13:45:30 yields a TimeSpan
			// of 13:45:30.
			return reader.GetDateTime(ColumnIndex).TimeOfDay;
		}
	}
}
namespace Quest.Toad.SAP.ReadRow.Columns.Ase
{
	using FastData.RowRead;
    using Sybase.Data.AseClient;

	using Toad.SAP.Types;


    internal sealed class AseDecimalRowReaderColumn : RowReaderColumnNullSensetive<AseDataReader>
	{
		public AseDecimalRowReaderColumn(int columnIndex, string columnName, AseDataReader reader) : base(columnIndex, columnName, reader)
		{
		}

		public override object GetValue()
		{
			// Returns the driver's AseDecimal unchanged.
			return Reader.GetAseDecimal(ColumnIndex);
		}
	}

		
    internal sealed class AseToadDecimalRowReaderColumn : RowReaderColumnNullSensetive<AseDataReader>
	{
		public AseToadDecimalRowReaderColumn(int columnIndex, string columnName, AseDataReader reader) : base(columnIndex, columnName, reader)
		{
		}

		public override object GetValue()
		{
			// Same read as AseDecimalRowReaderColumn, but the value is wrapped in ASEToadDecimal.
			return new ASEToadDecimal(Reader.GetAseDecimal(ColumnIndex));
		}
	}
}
