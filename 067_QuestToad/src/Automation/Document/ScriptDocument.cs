using System;
using System.Xml.Serialization;

namespace Quest.Toad.Automation.Document
{
	/// <summary>
	/// An automation script file (.tas): the script's XOML and the hub connection it was opened
	/// from.
	/// </summary>
	[Serializable]
	[XmlRoot("ScriptDocument")]
	public class ScriptDocument
	{
		public XomlDocument Xoml { get; set; }

		public string ConnectionTrl { get; set; }
	}
}
