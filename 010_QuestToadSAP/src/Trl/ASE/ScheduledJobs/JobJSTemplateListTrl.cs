/*
 * Lists the job scheduler's JS templates and turns each listed row into a JobJSTemplateTrl
 * carrying a parsed JsTemplate. For each row, CreateTrl calls InitTemplate, which runs a
 * per-template info query through ScheduleJobTab.CreateJobJSTemplateInfo, stitches the returned
 * text rows back into XML documents, and reads the template's attributes, command and parameters
 * from them. The ID, name and owner come straight from the list row. Init registers the listing
 * statement, and the node sits under the Job Scheduler parent outside any schema.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using Quest.FastData;
using System.Xml;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
	internal class JobJSTemplateListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
	{
		public static readonly Sql JobJsTemplateList = new Sql(typeof(JobJSTemplateListTrl), "JobJSTemplateList",
				"List of jobx histroys");

		readonly string m_database;

		public JobJSTemplateListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(JobJSTemplateListTrl), database, null, null, null, conn), conn)
		{
			Sql = InitSql.JobJSTemplates;
			m_database = database;
		}

		/// <summary>
		/// Builds the child node from one list row; jtmpl_id goes through Convert.ToInt32, so it
		/// must be numeric, while jtmpl_name and jtmpl_owner give the node's name and owner.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			JsTemplate tempLate = new JsTemplate();
			tempLate = InitTemplate(row);
			tempLate.ID = Convert.ToInt32(row["jtmpl_id"]);
			JobJSTemplateTrl trl = new JobJSTemplateTrl(m_database, Connection,row["jtmpl_name"].ToString(), row["jtmpl_owner"].ToString(), tempLate);
			return trl;
		}

		private JsTemplate InitTemplate(FastRow row)
		{
			JsTemplate tempLate = new JsTemplate();
		  	tempLate.Parameters = new List<JsTemplateparameter>();
			tempLate.Command = new JsTemplateCommand();
			// row[0], the first column of the list row, keys the info query; the result is read as
			// a ShowTrl's FastTable, so a node of any other type makes the cast throw.
			ITrl trl =	ScheduleJobTab.CreateJobJSTemplateInfo(this, row[0].ToString(), Connection);
			StringBuilder info = new StringBuilder();
			FastTable dt = ((ShowTrl)trl).FastTable;
			List<String> list = new List<string>();
			// Each result row holds one chunk of text in its first column, and a row starting with
			// <?xml begins a new document: for rows "<?xml version='1.0'?><a x='1'", "/", "<?xml
			// ...", the first two are joined, closed with ">" to give "<?xml version='1.0'?><a
			// x='1'/>", and stored before the third starts a new buffer.
			foreach (FastRow row1 in dt.Rows)
			{
				if (row1[0].ToString ().StartsWith("<?xml"))
				{

					if (!String.IsNullOrEmpty(info.ToString()))
					{
						if (!info.ToString().Trim().EndsWith(">"))
						{
							info.Append(">");
						}
						list.Add(info.ToString());
						info.Clear();
					}
				}

				info.Append(row1[0].ToString());
			}
			// The last buffer gets the same closing ">" and is added unless an identical string is
			// already in the list.
			if (!info.ToString().Trim().EndsWith(">"))
			{
				info.Append(">");
			}
			if (!list.Contains(info.ToString()))
			{
				list.Add(info.ToString());
			}
			// Every document writes into the same JsTemplate, so scalar fields keep the values
			// from the last document while parameters accumulate across all of them.
			foreach (string valueString in list)
			{
				if (!string.IsNullOrEmpty(valueString))
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, LoadXml does not fetch external DTDs or entities the text
					// refers to.
					doc.XmlResolver = null;
					doc.LoadXml(valueString);

					XmlElement elem = doc.DocumentElement;
					// The root must carry all five attributes; a missing one makes the indexer
					// return null and the InnerText read throw.
					tempLate.Name = elem.Attributes["name"].InnerText;
					tempLate.Version = elem.Attributes["version"].InnerText;
					tempLate.DateModified = elem.Attributes["dateModified"].InnerText;
					tempLate.Creator = elem.Attributes["creator"].InnerText;
					tempLate.Group = elem.Attributes["group"].InnerText;

					foreach (XmlNode node in elem.ChildNodes)
					{
						if (node.Name == "shortDocumentation")
						{
							tempLate.ShortDocumentation = (node.InnerText);
						}
						else if (node.Name == "documentation")
						{
							tempLate.Documentation = (node.InnerText);
						}
						else if (node.Name == "jobType")
						{
							tempLate.JobType = (node.InnerText);
						}
						else if (node.Name == "command")
						{
							foreach (XmlNode node3 in node.ChildNodes)
							{
								if (node3.Name == "documentation")
								{
									tempLate.Command.Documentation = (node3.InnerText);
								}
								else if (node3.Name == "procsUsed")
								{
									tempLate.Command.ProcsUsed = (node3.InnerText);
								}
								else if (node3.Name == "text")
								{
									tempLate.Command.Text = (node3.InnerText);
								}
							}
						}
						else if (node.Name == "parameter")
						{
							// Each parameter element adds one JsTemplateparameter, and its name
							// attribute is required in the same way as the root attributes.
							JsTemplateparameter tempParameter = new JsTemplateparameter();
							tempParameter.Name = node.Attributes["name"].InnerText;
							foreach (XmlNode node2 in node.ChildNodes)
							{
								if (node2.Name == "documentation")
								{
									tempParameter.Documentation = (node2.InnerText);
								}
								else if (node2.Name == "order")
								{
									tempParameter.Order = (node2.InnerText);
								}
								else if (node2.Name == "label")
								{
									tempParameter.Label = (node2.InnerText);
								}
								else if (node2.Name == "required")
								{
									tempParameter.Required = (node2.InnerText);
								}
								else if (node2.Name == "guiDataType")
								{
									JsTemplateGuiDataType guiDate = new JsTemplateGuiDataType();
									// A gtype other than String, Int or EnumInt leaves Gtype at
									// the enum's default value.
									if (node2.Attributes["gtype"].Value == "String")
									{
										guiDate.Gtype = GType.String;
									}
									else if (node2.Attributes["gtype"].Value == "Int")
									{
										guiDate.Gtype = GType.Int;
									}
									else if (node2.Attributes["gtype"].Value == "EnumInt")
									{
										guiDate.Gtype = GType.EnumInt;
									}
									List<string> listTem = new List<string>();
									// Only choice children are collected, in document order, into
									// the Choices array.
									foreach (XmlNode node4 in node2.ChildNodes)
									{
										if (node4.Name == "choice")
										{
											listTem.Add(node4.InnerText);
										}
									}
									guiDate.Choices = listTem.ToArray();
									tempParameter.GuiDataType = guiDate;
								}
								else if (node2.Name == "tdsDataType")
								{
									tempParameter.tdsDataType = (node2.InnerText);
								}
								else if (node2.Name == "defaultValue")
								{
									tempParameter.defaultValue = (node2.InnerText);
								}
							}
							tempLate.Parameters.Add(tempParameter);
						}

					}
					doc = null;
				}
			}
			return tempLate;
		}

		public override string Description
		{
			get
			{
				return Global.GetString("List of job js template");
			}
		}

		public override string Name
		{
			get
			{
				return Global.GetString("Job JS Template");
			}
		}

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

		public static void Init()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("EXEC sybmgmtdb..sp_listjobtemplate @option = 'jtlanguage=en' ");

			// The listing statement is added to JobJsTemplateList under the ASE key with the
			// version string 11.0.0.
			JobJsTemplateList.Add(sb.ToString(), "ASE",
					"11.0.0");
		}
		public int ImageIndex
		{
			get { return 90; }
		}

		public int SelectedImageIndex
		{
			get { return 90; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		#region ITrlTypes Members

		public bool InSchema
		{
			get { return false; }
		}

		public string ParentDescription
		{
			get { return Global.GetString("Job Scheduler"); }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion
	}
}
