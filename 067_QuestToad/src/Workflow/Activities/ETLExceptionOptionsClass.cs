using System;
using System.ComponentModel;
using Quest.FastETL;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The error options of a transform-and-cleanse run as an activity keeps them in the script
	/// (plain settable values, so the markup can write them).
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ETLExceptionOptionsClass
	{
		public ETLExceptionOptionsClass()
		{
			ETLExceptionOptions defaults = new ETLExceptionOptions();
			ExportExceptionOutput = defaults.ExportExceptionOutput;
			OutputFolder = defaults.OutputFolder;
			TextErrorDefault = defaults.TextErrorDefault;
		}

		public ETLExceptionOptionsClass(ETLExceptionOptions options)
		{
			ExportExceptionOutput = options.ExportExceptionOutput;
			OutputFolder = options.OutputFolder;
			NumberErrorDefault = options.NumberErrorDefault;
			DateTimeErrorDefault = options.DateTimeErrorDefault;
			TextErrorDefault = options.TextErrorDefault;
		}

		public bool ExportExceptionOutput { get; set; }

		public string OutputFolder { get; set; }

		public decimal? NumberErrorDefault { get; set; }

		public DateTime? DateTimeErrorDefault { get; set; }

		public string TextErrorDefault { get; set; }

		/// <summary>The options as the ETL engine takes them.</summary>
		public ETLExceptionOptions GetETLExceptionOptions()
		{
			ETLExceptionOptions options = new ETLExceptionOptions();
			options.ExportExceptionOutput = ExportExceptionOutput;
			options.OutputFolder = OutputFolder;
			options.NumberErrorDefault = NumberErrorDefault;
			options.DateTimeErrorDefault = DateTimeErrorDefault;
			options.TextErrorDefault = TextErrorDefault;
			return options;
		}
	}
}
