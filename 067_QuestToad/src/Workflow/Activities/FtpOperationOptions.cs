using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// What an FTP activity transfers: either the listed files (each with its own direction and
	/// folders) or, with UseFileMask, the files matching FileMask between LocalDirectory and
	/// RemoteDirectory in the Operation's direction ("Upload" or "Download"), optionally only those
	/// changed in a date range; MoveFiles removes the source files after the transfer.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FtpOperationOptions
	{
		private List<FtpFileDescription> fileList = new List<FtpFileDescription>();

		public FtpOperationOptions()
		{
			FromDate = DateTime.Today;
			ToDate = DateTime.Today;
		}

		/// <summary>"Upload" or "Download".</summary>
		public string Operation { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<FtpFileDescription> FileList
		{
			get { return fileList; }
			set { fileList = value ?? new List<FtpFileDescription>(); }
		}

		/// <summary>The file entries of scripts older than 2.15 (moved into FileList when loaded).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<FtpFileDescription> Files
		{
			get { return files; }
			set { files = value ?? new List<FtpFileDescription>(); }
		}

		private List<FtpFileDescription> files = new List<FtpFileDescription>();

		public bool UseFileMask { get; set; }

		public string FileMask { get; set; }

		public string LocalDirectory { get; set; }

		public string RemoteDirectory { get; set; }

		public bool MoveFiles { get; set; }

		public DateOptions DateOption { get; set; }

		public DateTime FromDate { get; set; }

		public DateTime ToDate { get; set; }

		public override string ToString()
		{
			return UseFileMask ? string.Format("{0} {1}", Operation, FileMask) : string.Format("{0} {1} file(s)", Operation, fileList.Count);
		}
	}
}
