using System;
using System.Xml;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// A Toad visualization document (.tdv): its star schema (the query and connection it
	/// refreshes from) and its content.
	/// </summary>
	public class DataVisualizationDocument
	{
		private DataVisualizationDocument(string content, DataVisualizationStarSchema starSchema)
		{
			Content = content;
			StarSchema = starSchema;
		}

		public string Content { get; private set; }

		public DataVisualizationStarSchema StarSchema { get; private set; }

		/// <summary>
		/// Reads the document's query and connection type; a value held elsewhere in the document
		/// is referenced by href="#id".
		/// </summary>
		public static DataVisualizationDocument Parse(string content)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(content);
			string query = ReadValue(doc, "//query");
			string connectionType = ReadValue(doc, "//connectionType");
			string mediator = ReadValue(doc, "//connection");
			return new DataVisualizationDocument(content, new DataVisualizationStarSchema(query, connectionType, mediator));
		}

		private static string ReadValue(XmlDocument doc, string xpath)
		{
			XmlNode node = doc.SelectSingleNode(xpath);
			if (node == null)
			{
				return null;
			}
			string value = node.InnerText;
			if (string.IsNullOrEmpty(value) && node.Attributes != null && node.Attributes.GetNamedItem("href") != null)
			{
				string id = node.Attributes.GetNamedItem("href").Value.TrimStart('#');
				XmlNode target = doc.SelectSingleNode("//*[@id = '" + id + "']");
				value = target != null ? target.InnerText : null;
			}
			return value;
		}
	}

	/// <summary>
	/// The data a visualization document refreshes from.
	/// </summary>
	public class DataVisualizationStarSchema
	{
		private readonly string mediator;

		public DataVisualizationStarSchema(string query, string connectionType, string mediator)
		{
			Query = query;
			ConnectionType = connectionType;
			this.mediator = mediator;
		}

		public string Query { get; private set; }

		public string ConnectionType { get; private set; }
	}
}
