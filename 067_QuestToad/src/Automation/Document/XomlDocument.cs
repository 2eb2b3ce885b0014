using System;
using System.Xml.Serialization;

namespace Quest.Toad.Automation.Document
{
	/// <summary>
	/// The workflow markup kept in a script file, under the name it is written out to when run.
	/// </summary>
	[Serializable]
	public class XomlDocument
	{
		[XmlAttribute]
		public string Name { get; set; }

		public string Source { get; set; }
	}
}
