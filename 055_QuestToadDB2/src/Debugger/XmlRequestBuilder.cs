using System;
using System.Xml;
using System.Xml.Xsl;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2;
using IBM.Data.DB2;
using Quest.Toad.Debugger;
using Quest.Toad.DB2.Trl.Subroutine;

namespace Quest.Toad.DB2.Debugger
{
	public sealed class XmlRequestBuilder
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="clientID">clientID that this object represents</param>
		/// <param name="connid">connection ID that this object represents</param>
		public XmlRequestBuilder(string clientID, string connid, string DB2Type, DB2Connection conn, ITrl trl)
		{
			xmlDoc = new XmlDocument();
			this.clientID = clientID;
			connID=connid;
			this.trl=trl;
			parser = new TrlParser(trl);
			if (DB2Type == "DB2")
			{
				DbObj = parser.DatabaseObject;
			}
			else
			{
				DbObj = parser.DatabaseObject;
			}

			// rid is still null here, so this always derives the rid from the trl; parser and
			// DbObj must be set before this call.
			SetCurrentRid(rid);

			ResetXmlRequest();
		}

		/// <summary>
		/// Property to get the connectionID..usually read-only.  However there are cases when
		/// the client needs to get a dbgSession handle directly from the server.  In this case
		/// we want to be able to set the connectionID
		/// </summary>
		public string ConnectionID
		{
			set	{connID = value;}
			get { return connID;}
		}

		public string FrameID
		{
			set	{frameID = value;}
			get { return frameID;}
		}

		/// <summary>
		/// This function will reset the XmlRequest object to its original state.  Its
		/// role is to remove all of the child nodes under the root node except the
		/// xml declaration and doc type declaration.  The user must call this function if he
		/// wants to reuse the same object to send a different type of command/request.
		/// </summary>
		private void ResetXmlRequest()
		{
			// Every request starts from a fresh PSMDRequest root, so nothing carries over from the
			// previous command.
			xmlDoc.LoadXml("<PSMDRequest version=\"1.0\"></PSMDRequest>");
			rootElement = xmlDoc.DocumentElement;

			//update document type declaration
			XmlDocumentType doctype = xmlDoc.CreateDocumentType(
				"PSMDRequest",
				null,
				null,
				null
				);

			//update xmldeclaration
			XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			// The doctype built above is never inserted; only the UTF-8 declaration goes into the
			// document.
			xmlDoc.InsertBefore(xmldecl, rootElement);
		}

		private XmlNode GetRootChild(string name)
		{
			// The "//" search covers the whole document, so an element with the same name anywhere
			// is reused instead of added.
			XmlNode node = rootElement.SelectSingleNode("//"+ name);
			if (node == null)
				node = rootElement.AppendChild(xmlDoc.CreateElement(name));
			return node;
		}

		/// <summary>
		/// This function will add a tag named InitializeClient to the XmlRequest document.  The client
		/// must call this function before it calls any others function on this object.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="language"></param>
		public void AddInitializeClient(string type, string language)
		{
			//only DB2 SQL PROCEDUREs support debugging right now
			if (type != "PROCEDURE" || language != "SQL") 
				return;
			
			//obtain routine type id and language id from strings
			string langID = "0"; //only one language for now

			string langID2 = "3"; //only one language for now

			string routineID = "0"; 

			//try getting InitializeClient in an existing request
			XmlNode node1 = GetRootChild("InitializeClient");
			XmlNode node2 = node1;
			string xpath = "InitializeClient [@clientID=\"{0}\"]";
			// The search looks for a child of InitializeClient, which is never created, so this is
			// always null and the attributes go onto InitializeClient itself.
			XmlNode node3 = node1.SelectSingleNode(String.Format(xpath, clientID));

			//if one doesn't exist with this clientid, let's create a new InitializeClient element
			if (node3 == null)
			{
				node3 = node2;
				node3.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				
				//append SupportedRoutine
				node1.AppendChild(xmlDoc.CreateElement("SupportedRoutines"));
				node2 = node1.SelectSingleNode("SupportedRoutines");
				// Two language ids are advertised for routine type 0.
				xpath = "Routine [@type={0}] [@language={1}] ";
				node3 = node2.SelectSingleNode(String.Format(xpath, routineID, langID));
				if (node3 == null)
				{
					node3 = node2.AppendChild(xmlDoc.CreateElement("Routine"));
					node3.Attributes.Append(xmlDoc.CreateAttribute("type")).Value = routineID;
					node3.Attributes.Append(xmlDoc.CreateAttribute("language")).Value = langID;
				}

				node3 = node2.SelectSingleNode(String.Format(xpath, routineID, langID2));
				if (node3 == null)
				{
					node3 = node2.AppendChild(xmlDoc.CreateElement("Routine"));
					node3.Attributes.Append(xmlDoc.CreateAttribute("type")).Value = routineID;
					node3.Attributes.Append(xmlDoc.CreateAttribute("language")).Value = langID2;
				}
			}
		}
		public void XmlSendClientRequest()
		{
			//clear out the document
			ResetXmlRequest();

			//get xmlnode which is SendClientRequests

			//node 1 is the parent node such as the ConnectionRequest tag
			XmlNode node = GetRootChild("ClientRequest");

			//node 2 is the node to create
			XmlNode temp = node;
			string xpath = "ClientRequest [@clientID=\"{0}\"]";
			XmlNode sub = node.SelectSingleNode(String.Format(xpath, clientID));
			if (sub == null)
			{
				sub = temp;
				sub.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				xpath = "Options [@sessionTimeout = \"{0}\"]";
				// Options is a child of ClientRequest and carries the session timeout from the
				// debugger settings.
				sub = node.SelectSingleNode(String.Format(xpath, DB2Settings.Instance.DebuggerTimeout));
				if (sub == null)
				{

					sub = node.AppendChild(xmlDoc.CreateElement("Options"));
					sub.Attributes.Append(xmlDoc.CreateAttribute("sessionTimeout")).Value = DB2Settings.Instance.DebuggerTimeout.ToString();
				}
			}
		}

		public void XmlSendConnectionRequest()
		{
			//clear out the document
			ResetXmlRequest();

			//get xmlnode which is SendClientRequests

			//node 1 is the parent node such as the ConnectionRequest tag
			XmlNode node = GetRootChild("ConnectionRequest");

			//node 2 is the node to create
			string xpath = "//[@clientID=\"{0}\" @connectionID=\"{1}\"]";
			string s = String.Format(xpath, clientID, connID);
			XmlNode sub = null;
			if (sub == null)
			{
				sub = node;
				sub.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				sub.Attributes.Append(xmlDoc.CreateAttribute("connectionID")).Value = connID;
			}
		}

		public void XmlSendRoutineRequest()
		{
			//clear out the document
			ResetXmlRequest();

			//get xmlnode which is SendClientRequests

			//node 1 is the parent node such as the ConnectionRequest tag
			XmlNode node = GetRootChild("RoutineRequests");

			//node 2 is the node to create
			string xpath = "//[@clientID=\"{0}\" @rid=\"{1}\"]";
			string s = String.Format(xpath, clientID, rid);
			XmlNode sub = null;
			if (sub == null)
			{
				sub = node;
				sub.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				sub.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
			}
		}

		public void XmlSendCommand()
		{
			//clear out the document
			ResetXmlRequest();

			//get xmlnode which is SendClientRequests
			XmlNode node = GetRootChild("SendClientCommands");

			string xpath = "SendClientCommands [@clientID=\"{0}\"] [@connectionID=\"{1}\"] [@rID=\"{2}\"] [@stackFrame=\"{3}\"]";
			XmlNode sub = node.SelectSingleNode(String.Format(xpath, clientID, connID, rid, frameID));

			//update rID base on current rid due to shared object scenario
			if (sub == null)
			{
				sub = node;
				sub.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				sub.Attributes.Append(xmlDoc.CreateAttribute("connectionID")).Value = connID;
				sub.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;

				// An empty try/catch keeps a failed stack fetch from stopping the command; the
				// stackFrame attribute may be missing.
				try //case where fetch stack fails
				{
					sub.Attributes.Append(xmlDoc.CreateAttribute("stackFrame")).Value = frameID;
				}
				catch 
				{
				}
			}
		}

		public void XmlTermRequest()
		{
			//clear out the document
			ResetXmlRequest();

			XmlNode node = GetRootChild("TerminateClient");
			XmlNode sub = node;
			string xpath = "TerminateClient [@clientID=\"{0}\"]";
			XmlNode sub2 = node.SelectSingleNode(String.Format(xpath, clientID));

			if (sub2 == null)
			{
				sub2 = sub;
				sub2.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
			}
		}

		public string GetReport(int timeout)
		{
			//clear out the document
			ResetXmlRequest();

			XmlNode node = GetRootChild("RecvClientReports");
			XmlNode sub = node;
			string xpath = "RecvClientReports [@clientID=\"{0}\"][@timeout=\"{1}\"]";
			XmlNode sub2 = node.SelectSingleNode(String.Format(xpath, clientID, timeout));

			if (sub2 == null)
			{
				sub2 = sub;
				sub2.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientID;
				sub2.Attributes.Append(xmlDoc.CreateAttribute("timeout")).Value = timeout.ToString();
			}
			// This returns the request XML, the same text that XMLText holds.
			return XMLText;
		}
		/// <summary>
		/// This will return the Xml string that represents the content of the object
		/// </summary>
		public string XMLText
		{
			get { return xmlDoc.OuterXml; }
		}

		/// <summary>
		/// This function will either set the rid that will be used in the future or by parsing
		/// the routine trl to figure out which type of routine in the schema it represents it
		/// will create the rid.  Currently only PROCEDUREs are supported hence only procedure rids
		/// are produced by this function.
		/// </summary>
		public void SetCurrentRid(string currentrid)
		{
			if (currentrid == null)
			{
				rid = Utility.TrlType2RoutineType(parser.Type) + "." +
					parser.Schema + "." + DbObj + ".";

				SubroutineTrl str = trl as SubroutineTrl;
				if (str != null && str.Version != null)
					rid += str.Version;
			}
			else
				rid = currentrid;
		}

		private readonly XmlDocument xmlDoc;
		private XmlElement rootElement;
		private readonly string clientID;
		private string rid;
		private string frameID;
		private string connID;
		private readonly TrlParser parser;
		private readonly ITrl trl;
		private readonly string DbObj;
	}
}
