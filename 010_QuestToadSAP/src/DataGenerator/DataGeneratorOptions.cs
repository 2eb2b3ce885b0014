/*
 * Holds the data generator's settings: commands per batch, rows to generate, whether to clear the
 * table before inserting, and default text formats for dates, times, timestamps, decimals and
 * delimiters. The constructor gives every property a default, and each property carries attributes
 * naming its label, category, description and order number for display.
 */
using System;

namespace Quest.Toad.SAP.DataGenerator
{
	public sealed class DataGeneratorOptions : GlobalizedProperties.GlobalizedObject
	{
		#region Constructors

		public DataGeneratorOptions()
		{
			// Defaults: 1000 commands per block, 10 rows, and clearing the table first.
			BatchCount = 1000;
			RowCount = 10;
			DeleteBeforeInsert = true;

			// In .NET format patterns MM is the month and HH a 24-hour hour; the timestamp default
			// separates its time parts with dots, unlike the colons of TimeFormat.
			DateFormat = "MM/dd/yyyy";
			DecimalSeperator = ".";
			Delimiter = ";";
			TimeFormat = "HH:mm:ss";
			TimestampFormat = "MM/dd/yyyy HH.mm.ss";
		}

		#endregion

		#region Properties

		[GlobalizedProperties.GlobalizedName("Batch count")]
		[GlobalizedProperties.GlobalizedCategory("Default options")]
		[GlobalizedProperties.GlobalizedDescription("Count of commands to execute in block")]
		[GlobalizedProperties.PropertyOrder(1)]
		public int BatchCount { get; set; }

		[GlobalizedProperties.GlobalizedName("Row count")]
		[GlobalizedProperties.GlobalizedCategory("Default options")]
		[GlobalizedProperties.GlobalizedDescription("Count of rows to generate")]
		[GlobalizedProperties.PropertyOrder(2)]
		public int RowCount { get; set; }

		[GlobalizedProperties.GlobalizedName("Delete before insert")]
		[GlobalizedProperties.GlobalizedCategory("Default options")]
		[GlobalizedProperties.GlobalizedDescription("Truncate table before insert")]
		[GlobalizedProperties.PropertyOrder(3)]
		public bool DeleteBeforeInsert { get; set; }


		/// <summary>
		/// Order numbers start again at 1 here, so the Format properties run 1 to 5 apart from the
		/// Default options ones, which run 1 to 3.
		/// </summary>
		[GlobalizedProperties.GlobalizedName("Date Format")]
		[GlobalizedProperties.GlobalizedCategory("Format")]
		[GlobalizedProperties.GlobalizedDescription("Default date format")]
		[GlobalizedProperties.PropertyOrder(1)]
		public string DateFormat { get; set; }


		[GlobalizedProperties.GlobalizedName("Decimal seperator")]
		[GlobalizedProperties.GlobalizedCategory("Format")]
		[GlobalizedProperties.GlobalizedDescription("Default decimal seperator")]
		[GlobalizedProperties.PropertyOrder(2)]
		public string DecimalSeperator { get; set; }

		[GlobalizedProperties.GlobalizedName("Delimiter")]
		[GlobalizedProperties.GlobalizedCategory("Format")]
		[GlobalizedProperties.GlobalizedDescription("Default delimiter")]
		[GlobalizedProperties.PropertyOrder(3)]
		public string Delimiter { get; set; }

		[GlobalizedProperties.GlobalizedName("Time format")]
		[GlobalizedProperties.GlobalizedCategory("Format")]
		[GlobalizedProperties.GlobalizedDescription("Default time format")]
		[GlobalizedProperties.PropertyOrder(4)]
		public string TimeFormat { get; set; }

		[GlobalizedProperties.GlobalizedName("Timestamp format")]
		[GlobalizedProperties.GlobalizedCategory("Format")]
		[GlobalizedProperties.GlobalizedDescription("Default timestamp format")]
		[GlobalizedProperties.PropertyOrder(5)]
		public string TimestampFormat { get; set; }


		#endregion
	}
}
