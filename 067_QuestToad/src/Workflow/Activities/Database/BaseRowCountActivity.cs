using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>
	/// A database activity that reports the number of rows it handled in its row count variable.
	/// </summary>
	public abstract class BaseRowCountActivity : BaseActivity, IDatabaseActivity
	{
		private readonly List<VariableDescription> variables = new List<VariableDescription>();

		/// <summary>Set once the activity's work has ended.</summary>
		protected bool finished;

		protected BaseRowCountActivity()
		{
			variables.Add(new VariableDescription());
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DatabaseConnectionActivity Connection
		{
			get { return Parent as DatabaseConnectionActivity ?? connection; }
			set { connection = value; }
		}
		private DatabaseConnectionActivity connection;

		/// <summary>The row count variable; Variables[0] holds it.</summary>
		public string RowCountVar
		{
			get { return variables[0].Variable_Name; }
			set { variables[0].Variable_Name = value ?? string.Empty; }
		}

		/// <summary>Stands for the row count token (#RowCountVar#) while the count is not known yet.</summary>
		protected const string RowCountPlaceholder = "\u0001ROWCOUNT\u0001";

		/// <summary>
		/// The text with the row count token (#RowCountVar#) kept out of the variable
		/// substitution, so it survives into the exported name until the count is known.
		/// </summary>
		protected string DisableRowCountVariableToken(string text)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(RowCountVar))
			{
				return text ?? string.Empty;
			}
			return text.Replace("#" + RowCountVar + "#", RowCountPlaceholder);
		}

		/// <summary>The file name with the row count (now known) in place of the row count token.</summary>
		protected string SuffixProcessedFileWithRowCountInName(string fileName)
		{
			if (string.IsNullOrEmpty(fileName) || fileName.IndexOf(RowCountPlaceholder, StringComparison.Ordinal) < 0)
			{
				return fileName;
			}
			string count = Convert.ToString(Variables[0].Variable_ObjectValue ?? 0);
			string renamed = fileName.Replace(RowCountPlaceholder, count);
			if (System.IO.File.Exists(fileName))
			{
				if (System.IO.File.Exists(renamed))
				{
					System.IO.File.Delete(renamed);
				}
				System.IO.File.Move(fileName, renamed);
			}
			return renamed;
		}

		/// <summary>
		/// The export options (XML) with the quotes taken off the file name and the suffix put
		/// before its extension.
		/// </summary>
		protected string RemoveQuotesInFileNameAndSuffix(string exportOptionsXml, string suffix)
		{
			if (string.IsNullOrEmpty(exportOptionsXml))
			{
				return exportOptionsXml;
			}
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(exportOptionsXml);
			foreach (System.Xml.XmlNode node in doc.SelectNodes("//FileName"))
			{
				string name = node.InnerText.Replace("\"", string.Empty);
				if (!string.IsNullOrEmpty(suffix))
				{
					name = System.IO.Path.GetFileNameWithoutExtension(name) + suffix + System.IO.Path.GetExtension(name);
				}
				node.InnerText = name;
			}
			return doc.OuterXml;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<VariableDescription> Variables
		{
			get { return variables; }
		}
	}
}
