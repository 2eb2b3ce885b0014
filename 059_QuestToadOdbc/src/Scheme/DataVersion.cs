using System.Collections.Generic;
using System.Xml;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// One version of a definition's data: from which server version on it applies, how it is read
	/// (DataType) and the SQL text or catalog collection name, with the named parameters it binds.
	/// </summary>
	public sealed class DataVersion
	{
		private readonly List<string> parameters = new List<string>();

		public DataVersion()
			: this(null, DataTypeEnum.Sql, string.Empty)
		{
		}

		public DataVersion(DataVersion copy)
		{
			MinimumVersion = copy.MinimumVersion;
			DataType = copy.DataType;
			SqlOrSchema = copy.SqlOrSchema;
			SetSchemaFirst = copy.SetSchemaFirst;
			parameters.AddRange(copy.parameters);
		}

		public DataVersion(DatabaseVersion minimumVersion, DataTypeEnum dataType, string sqlOrSchema)
		{
			MinimumVersion = minimumVersion;
			DataType = dataType;
			SqlOrSchema = sqlOrSchema;
		}

		public DataVersion(XmlElement element)
		{
			if (element.HasAttribute("MinimumVersion"))
				MinimumVersion = new DatabaseVersion(element.GetAttribute("MinimumVersion"));
			DataTypeEnum type;
			DataType = System.Enum.TryParse(element.GetAttribute("Type"), out type) ? type : DataTypeEnum.Sql;
			SetSchemaFirst = element.GetAttribute("SetSchemaFirst") == "True";
			foreach (XmlNode node in element.ChildNodes)
			{
				if (node.Name == "Parameter")
					parameters.Add(node.InnerText);
				else if (node.Name == "Text")
					SqlOrSchema = node.InnerText;
			}
			if (SqlOrSchema == null)
				SqlOrSchema = string.Empty;
		}

		public DatabaseVersion MinimumVersion { get; set; }
		public DataTypeEnum DataType { get; set; }
		public string SqlOrSchema { get; set; }
		public bool SetSchemaFirst { get; set; }

		/// <summary>Names of the values bound to the statement's markers, in order.</summary>
		public List<string> Parameters
		{
			get { return parameters; }
		}

		/// <summary>The values of the named parameters, in order; a name with no value gives null.</summary>
		public object[] GetParameters(Dictionary<string, object> values)
		{
			object[] result = new object[parameters.Count];
			for (int i = 0; i < parameters.Count; i++)
			{
				object value = null;
				if (values != null)
					values.TryGetValue(parameters[i], out value);
				result[i] = value;
			}
			return result;
		}

		public void Save(XmlElement parent)
		{
			XmlElement element = parent.OwnerDocument.CreateElement("Version");
			if (MinimumVersion != null)
				element.SetAttribute("MinimumVersion", MinimumVersion.ToString());
			element.SetAttribute("Type", DataType.ToString());
			if (SetSchemaFirst)
				element.SetAttribute("SetSchemaFirst", "True");
			foreach (string parameter in parameters)
			{
				XmlElement p = parent.OwnerDocument.CreateElement("Parameter");
				p.InnerText = parameter;
				element.AppendChild(p);
			}
			XmlElement textElement = parent.OwnerDocument.CreateElement("Text");
			textElement.InnerText = SqlOrSchema ?? string.Empty;
			element.AppendChild(textElement);
			parent.AppendChild(element);
		}

		public override string ToString()
		{
			return MinimumVersion == null ? Util.Global.GetString("<all versions>") : MinimumVersion.ToString();
		}
	}
}
