/*
 * Builds the XML command documents for a DB2 routine debugger in one of two layouts, chosen by
 * DB2DebugProvider.UnifiedDebugger: a PSMDRequest document for the unified debugger or a
 * PSMDCommands document otherwise. A caller constructs the builder and then calls one or more
 * builder methods. Each method finds or creates a section element under the root and then a keyed
 * entry inside it, and afterwards the caller reads XMLText and, for value-setting commands,
 * Binary. Values placed in the binary buffer are appended to one growing byte array, and their XML
 * entries record the boffset and bsize where each value sits. Most methods also set MessageType to
 * the kind of request just added; Reset starts a new document but keeps the ids, the buffer and
 * the message type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Quest.Toad.Debugger;

namespace Quest.Toad.DB2.Debugger
{

    /// <summary>
    /// This class allow  to construct the PSM XML commands
    /// </summary>
    public sealed class CommandsBuilder
    {
        /// <summary>
        /// The one XmlDocument used for the builder's whole life; Reset and ResetUDCommandDoc
        /// reload its content instead of replacing the object.
        /// </summary>
        private readonly XmlDocument xmlDoc;
        /// <summary>
        /// Root element of the current document; it must be re-read after every LoadXml because
        /// GetRootChild appends new sections under it.
        /// </summary>
        private XmlElement rootElement;
        private MessageTypeEnum messageType;
        /// <summary>
        /// Chooses the binary encoding for text values in SetTextVars and SetLargeTextVars; when
        /// false, the non-unified layout puts values in element text instead.
        /// </summary>
        private readonly bool isVersionAtLeast82;
        /// <summary>
        /// Also chooses the binary encoding in SetTextVars, and picks the platform string that is
        /// passed to UnifiedDebugger.
        /// </summary>
        private readonly bool isZos;
        /// <summary>
        /// Passed with strPlatform to DB2DebugProvider.UnifiedDebugger each time a method chooses
        /// between the unified and the non-unified layout.
        /// </summary>
        private readonly Db.DatabaseVersion DBVersion;
        /// <summary>
        /// Shared byte buffer for variable values: each value is appended at the end, and its XML
        /// entry records the start as boffset and the length as bsize. It starts empty and neither
        /// reset method clears it, so offsets keep counting from earlier appends.
        /// </summary>
        private byte[] binary = Array.Empty<byte>();
        /// <summary>
        /// Copied into the clientID attributes of the RoutineRequests and RoutineRequest sections
        /// and by Terminate; null until ClientID is set.
        /// </summary>
        private string clientid;
        /// <summary>
        /// Copied into the connectionID attribute by RunTo in the unified layout.
        /// </summary>
        private string connid;
        private readonly string strPlatform;

        /// <summary>
        /// The version, flags and platform are set before Reset because Reset asks UnifiedDebugger
        /// which layout to load and needs DBVersion and strPlatform already assigned; xmlDoc must
        /// exist first too. For example, isZos true gives the platform "DB2ZOS".
        /// </summary>
        public CommandsBuilder(Db.DatabaseVersion version,
            bool isVersionAtLeast82, bool isZos)
        {
            this.isVersionAtLeast82 = isVersionAtLeast82;
            this.isZos = isZos;
            this.DBVersion = version;
            if (isZos)
            {
                strPlatform = "DB2ZOS";
            }
            else
            {
                strPlatform = "DB2";
            }
            xmlDoc = new XmlDocument();
            this.Reset();
        }

        /// <summary>
        /// The first four members have explicit values 0 to 3; XMLCommand follows with the implicit
        /// value 4.
        /// </summary>
        public enum MessageTypeEnum
        {
            ClientCommand = 0,
            ClientRequest = 1,
            ConnectionRequest = 2,
            RoutineRequest = 3,
            // names the DB2 plug-in uses
            XMLCommand,
        }

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>
        /// The type of the message.
        /// </value>
        public MessageTypeEnum MessageType
        {
            get
            {
                return this.messageType;
            }
            // Builder methods write the backing field directly, so a value set here lasts only
            // until the next builder call that sets a message type.
            set
            {
                this.messageType = value;
            }
        }

        /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        /// <value>
        /// The client id.
        /// </value>
        public string ClientID
        {
            get
            {
                return this.clientid;
            }
            // Set this before AddLineBreakPoint, RemoveBreakPts, RemoveAllBreakPts, RunTo or
            // Terminate, because they copy the current value at call time; changing it later does
            // not update entries already written.
            set
            {
                clientid = value;
            }
        }


        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        public string ConnectionID
        {
            get
            {
                return this.connid;
            }
            // RunTo reads this at call time in the unified layout, so it must be set before that
            // call.
            set
            {
                this.connid = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Routine id.
        /// </summary>
        /// <value>
        /// The Routine id.
        /// </value>
        public string RoutineID
        {
            get;
            set;
        }


        /// <summary>
        /// Resets the Command document.
        /// </summary>
        public void ResetUDCommandDoc()
        {
            // LoadXml discards every node built so far and leaves a single PSMDCommands root with
            // version 2.0; SetTextVars relies on this to start each variable update from an empty
            // document.
            xmlDoc.LoadXml("<PSMDCommands version=\"2.0\"></PSMDCommands>");
            // The root must be re-read because LoadXml replaced it; keeping the old reference
            // would attach new sections to a tree that is no longer in the document.
            rootElement = xmlDoc.DocumentElement;
            var docType = xmlDoc.CreateDocumentType("PSMDCommands", null, null, null);
            var xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.InsertBefore(xmldecl, rootElement);
        }
        /// <summary>
        /// Resets the command document without destroying the clientid.
        /// </summary>
        public void Reset()
        {
            // The layout depends on UnifiedDebugger: the unified debugger gets a PSMDRequest root
            // with version 1.0, and the other layout gets a bare PSMDCommands root. Only the XML
            // is rebuilt; clientid, connid, binary and messageType keep their values.
            if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
            {
                xmlDoc.LoadXml("<PSMDRequest version=\"1.0\"></PSMDRequest>");
                rootElement = xmlDoc.DocumentElement;
                var docType = xmlDoc.CreateDocumentType("PSMDRequest", null, null, null);
                var xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.InsertBefore(xmldecl, rootElement);
            }
            else
            {
                xmlDoc.LoadXml("<PSMDCommands></PSMDCommands>");
                rootElement = xmlDoc.DocumentElement;
                var docType = xmlDoc.CreateDocumentType("PSMDCommands", null, null, null);
                var xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.InsertBefore(xmldecl, rootElement);
                // The doctype is inserted before the root after the declaration is already in
                // place, so it lands between them and the output reads declaration, DOCTYPE, root.
                xmlDoc.InsertBefore(docType, rootElement);
            }
        }


        /// <summary>
        /// OuterXml serializes the whole document, declaration included, so the text reflects every
        /// call made since the last reset.
        /// </summary>
        public string XMLText => xmlDoc.OuterXml;

        /// <summary>
        /// Returns the buffer itself, not a copy, so writes to the returned array change the bytes
        /// that the boffset/bsize attributes point to.
        /// </summary>
        public byte[] Binary => binary;

        /// <summary>
        /// Finds the first element with this name anywhere in the document, because '//' searches
        /// from the document root even when evaluated on rootElement. It appends a new empty
        /// element under the root only if none exists, so repeated calls in one document share one
        /// section element.
        /// </summary>
        private XmlNode GetRootChild(string name)
        {
            XmlNode node = rootElement.SelectSingleNode("//" + name);
            if (node == null)
            {
                node = rootElement.AppendChild(xmlDoc.CreateElement(name));
            }
            return node;
        }
        /// <summary>
        /// Finds the routine.
        /// </summary>
        public string AddFindRoutine(string schema, string name, string specific, string type)
        {
            // Registers a routine lookup under RoutineIDs and returns its id. A repeat call with
            // the same schema, name, specific and type finds the existing Routine entry and
            // returns the same id instead of adding a duplicate; trailing blanks are trimmed from
            // the first three before matching.
            string nodeName = "Routine";
            XmlNode node = this.GetRootChild("RoutineIDs");
            string xpath = "//{0}[@schema=\"{1}\" and @name=\"{2}\" and @specific=\"{3}\" and @type=\"{4}\"]";
            XmlNode child = node.SelectSingleNode(string.Format(xpath, nodeName, schema.TrimEnd(),
                name.TrimEnd(), specific.TrimEnd(),  type));
            if (child == null)
            {
                child = node.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("schema")).Value = schema.TrimEnd();
                child.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = name.TrimEnd();
                child.Attributes.Append(xmlDoc.CreateAttribute("specific")).Value = specific.TrimEnd();
                child.Attributes.Append(xmlDoc.CreateAttribute("type")).Value = type;
                // The id text depends on the layout. For type "P", schema "S1" and specific "R1",
                // the unified debugger gets "P.S1.R1" and the other layout gets "R1".
                if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
                {
                    child.InnerText = type + "." + schema + "." + specific;
                }
                else
                {
                    child.InnerText = specific;
                }
            }
            return child.InnerText;
        }
        /// <summary>
        ///     Finds the find var.
        /// </summary>
        /// <returns></returns>
        public string AddFindVar(string rid, int line, string name)
        {
            // Registers a variable lookup under VarIDs and returns its id; a repeat call with the
            // same rid, line and name returns the existing id.
            XmlNode node = this.GetRootChild("VarIDs");
            line += 1;

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @line=\"{2}\" and @name=\"{3}\"]";
            XmlNode child = node.SelectSingleNode(string.Format(xpath, nodeName,
                rid, line, name));
            if (child == null)
            {
                child = node.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("line")).Value = line.ToString();
                child.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = name;
                // Utility.GenerateId supplies the id text only when the entry is first created;
                // later lookups return the stored text.
                child.InnerText = Utility.GenerateId(nodeName);
            }
            return child.InnerText;
        }
        /// <summary>
        /// Adds the line breakpoint.
        /// </summary>
        /// <returns></returns>
        public string AddLineBreakPoint(string rid, string bid, int line, bool enabled, string connType)
        {

            // Writes a line breakpoint in the unified layout and returns the bid the caller
            // supplied, unchanged.
            XmlNode rootchild, conchild;
            string strenabled = enabled ? "1" : "0";
            line += 1;
            //update line breaks only to UD DB2
            rootchild = this.GetRootChild("RoutineRequests");
            string nodeName = "RoutineRequests";
            string xpath = "//{0} [@clientID=\"{1}\"] [@rid=\"{2}\"] ";
            string q = string.Format(xpath, nodeName, clientid, rid);
            // Looks for a RoutineRequests element already tagged with the current clientid and
            // this rid.
            conchild = rootchild.SelectSingleNode(string.Format(xpath, nodeName, clientid, rid));
            if (conchild == null)
            {
                // With no match, the tags go on the RoutineRequests section itself.
                // XmlAttributeCollection.Append replaces an attribute of the same name, so a later
                // call with a different rid retags the section that already holds earlier
                // breakpoints.
                conchild = rootchild;

                conchild.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientid;
                conchild.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
            }
            nodeName = "AddLineBreakPt";
            // The state attribute follows the enabled argument: "1" when enabled, "0" otherwise.
            conchild = rootchild.SelectSingleNode(string.Format("//{0} [@bid=\"{1}\"] [@line=\"{2}\"] [@state=\"{3}\"] ",
                nodeName, bid, line, strenabled));
            // An AddLineBreakPt with the same bid, line and state is reused; a different state
            // does not match, so a second entry is added and the first is not changed.
            if (conchild == null)
            {
                conchild = rootchild.AppendChild(xmlDoc.CreateElement(nodeName));
                conchild.Attributes.Append(xmlDoc.CreateAttribute("bid")).Value = bid;
                conchild.Attributes.Append(xmlDoc.CreateAttribute("line")).Value = line.ToString();
                conchild.Attributes.Append(xmlDoc.CreateAttribute("state")).Value = strenabled;
            }
            // Marks the pending message as a routine request.
            this.messageType = MessageTypeEnum.RoutineRequest;

            return bid;
        }

        /// <summary>
        /// Adds the line breakpoint.
        /// </summary>
        /// <returns></returns>
        public string AddLineBreakPoint(string rid, int line, bool enabled, string connType)
        {

            // Returns the bid that RemoveBreakPts, EnableBreakPts and DisableBreakPts take. In the
            // unified layout it generates a BreakPt id and hands off to the overload above, which
            // also adds one to the line and sets MessageType.
            XmlNode child;
            string bid;
            if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
            {
                bid = Utility.GenerateId("BreakPt");
                AddLineBreakPoint(rid, bid, line, enabled, connType);
                return bid;
            }
            XmlNode parent = GetRootChild("AddLineBreakPts");

            string nodeName = "BreakPt";
            string xpath = "//{0}[@rid=\"{1}\" and @line=\"{2}\"]";
            child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, line));
            string d = string.Format(xpath, nodeName, rid, line);
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("line")).Value = line.ToString();
                if (connType == "DB2")
                {
                    child.InnerText = Utility.GenerateId(nodeName);
                }
                else
                {
                    child.InnerText = line.ToString();
                }
            }
            else
            {
                // An existing entry keeps its id; only its state is removed here and rewritten
                // below, so a repeat call switches enabled and disabled without adding a second
                // entry.
                child.Attributes.RemoveNamedItem("state");
            }
            child.Attributes.Append(xmlDoc.CreateAttribute("state")).Value = enabled ? "1" : "0";
            return child.InnerText;
        }
        /// <summary>
        /// Adds the var breakPoint.
        /// </summary>
        /// <returns></returns>
        public string AddVarBreakPoint(string rid, string vid, bool enabled)
        {
            // Adds or updates a variable breakpoint keyed by rid and vid. A new entry gets a
            // generated id; an existing one keeps its id and only its state is rewritten to "1" or
            // "0".
            XmlNode parent = GetRootChild("AddVarBreakPts");

            string nodeName = "BreakPt";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, vid));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = vid;
                child.InnerText = Utility.GenerateId(nodeName);
            }
            else
            {
                child.Attributes.RemoveNamedItem("state");
            }
            child.Attributes.Append(xmlDoc.CreateAttribute("state")).Value = enabled ? "1" : "0";
            this.messageType = MessageTypeEnum.RoutineRequest;

            return child.InnerText;
        }

        /// <summary>
        /// Removes all breaks on the given Rid
        /// </summary>
        public void RemoveAllBreakPts(string rid)
        {
            // Acts only in the unified layout; in the other layout the call changes nothing, not
            // even MessageType.
            if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
            {
                // Uses the RoutineRequest section (singular) and tags it with the current clientid
                // and this rid.
                XmlNode rootchild = this.GetRootChild("RoutineRequest");

                //update line breaks only to UD DB2
                string xpath = "//[@clientID=\"{0}\" @rid=\"{1}\"]";
                var q = string.Format(xpath, clientid, rid);
                XmlNode conchild = null;
                if (conchild == null)
                {
                    conchild = rootchild;
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientid;
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                    // Each call appends another RemoveAllBreakPts element, because nothing looks
                    // for an existing one.
                    conchild.AppendChild(xmlDoc.CreateElement("RemoveAllBreakPts"));
                }
                this.messageType = MessageTypeEnum.RoutineRequest;
            }
        }





        /// <summary>
        /// Removes the breakpt.
        /// </summary>
        /// <returns></returns>
        public void RemoveBreakPts(string rid, string bid)
        {
            XmlNode rootchild, conchild;
            // Unified layout: tags RoutineRequests with clientid and rid, as AddLineBreakPoint
            // does, then adds a RemoveBreakPt keyed by bid, reusing one already present for the
            // same bid.
            if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
            {
                rootchild = this.GetRootChild("RoutineRequests");

                //update line breaks only to UD DB2
                string xpath = "//[@clientID=\"{0}\" @rid=\"{1}\"]";
                var q = string.Format(xpath, clientid, rid);
                conchild = null;
                if (conchild == null)
                {
                    conchild = rootchild;
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientid;
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                }
                string nodeName = "RemoveBreakPt";
                conchild = rootchild.SelectSingleNode(string.Format("//{0} [@bid=\"{1}\"] ", nodeName,
                                                                   bid));
                if (conchild == null)
                {
                    conchild = rootchild.AppendChild(xmlDoc.CreateElement(nodeName));
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("bid")).Value = bid;
                }
            }
            else {
                // Other layout: a BreakPt under RemoveBreakPts whose text is the bid. The '.' test
                // compares the element's text, so rid "R1" with bid "7" matches a BreakPt with rid
                // "R1" and text "7".
                XmlNode parent = GetRootChild("RemoveBreakPts");

                string nodeName = "BreakPt";
                string xpath = "//{0}[@rid=\"{1}\" and .=\"{2}\"]";
                conchild = parent.SelectSingleNode(string.Format(xpath, nodeName,
                    rid, bid));
                if (conchild == null)
                {
                    conchild = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                    conchild.InnerText = bid;
                }
            }
            // Both layouts mark the message as a routine request.
            this.messageType = MessageTypeEnum.RoutineRequest;
        }

        /// <summary>
        /// Enables the break pts.
        /// </summary>
        /// <returns></returns>
        public void EnableBreakPts(string rid, string bid)
        {
            // Adds a BreakPt under EnableBreakPts with this rid and the bid as its text, once for
            // each rid and bid pair.
            XmlNode parent = GetRootChild("EnableBreakPts");

            string nodeName = "BreakPt";
            // The EnableBreakPts/ step keeps the search inside this section, so a BreakPt with the
            // same rid and text under AddLineBreakPts or RemoveBreakPts does not count as a match.
            string xpath = "//EnableBreakPts/{0}[@rid=\"{1}\" and .=\"{2}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, bid));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.InnerText = bid;
            }
            this.messageType = MessageTypeEnum.RoutineRequest;
        }





        /// <summary>
        /// Disables the break pts.
        /// </summary>
        /// <returns></returns>
        public void DisableBreakPts(string rid, string bid)
        {
            // Same shape as EnableBreakPts, under a DisableBreakPts section: one BreakPt per rid
            // and bid, with the bid as its text.
            XmlNode parent = GetRootChild("DisableBreakPts");

            string nodeName = "BreakPt";
            string xpath = "//{0}[@rid=\"{1}\" and .=\"{2}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, bid));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.InnerText = bid;
            }
            this.messageType = MessageTypeEnum.RoutineRequest;
        }
        /// <summary>
        /// SET TEXT VARIABLE
        /// </summary>
        public void SetTextVars(Variable var, string value)
        {
            XmlNode child = null;
            // Discards everything built so far and loads a PSMDCommands version 2.0 document, so
            // each call yields a document holding only this variable; the binary buffer is not
            // part of that reset and keeps growing.
            ResetUDCommandDoc();
            {
                string nodeName = null;
                string xpath = null;
                if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
                {
                    // Unified layout: the SetVar section is new after the reset, so the attribute
                    // search finds nothing and the vid, null and size attributes go on SetVar
                    // itself.
                    XmlNode parent = GetRootChild("SetVar");
                    nodeName = "SetVar";
                    xpath = "//{0}[@vid=\"{1}\"] [@null=\"0\"] [@size=\"{2}\"] [@boffset=\"{3}\"] [@bsize=\"{4}\"]";
                    child = parent.SelectSingleNode(string.Format(xpath, nodeName, var.Vid, var.Size, var.BOffset, value.Length));
                    if (child == null)
                    {
                        child = parent;
                        child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = var.Vid;
                        child.Attributes.Append(xmlDoc.CreateAttribute("null")).Value = "0";
                        child.Attributes.Append(xmlDoc.CreateAttribute("size")).Value = var.Size.ToString();
                    }
                    //Converint the string to a byte
                    byte[] valbytes = Encoding.UTF8.GetBytes(value);
                    // offset is where this value starts in binary: 0 if the buffer is empty,
                    // otherwise its old length. With an empty buffer, "abc" gives boffset 0 and
                    // bsize 3; a later "xy" then gets boffset 3 and bsize 2, and the buffer holds
                    // 5 bytes.
                    int offset = 0;
                    if (binary.Length == 0)
                    {
                        // The encoded array becomes the buffer directly; later values are copied
                        // with it into a new, longer array.
                        binary = valbytes;
                    }
                    else
                    {
                        byte[] newbinary = new byte[binary.Length + valbytes.Length];
                        offset = binary.Length;
                        binary.CopyTo(newbinary, 0);
                        valbytes.CopyTo(newbinary, binary.Length);
                        binary = newbinary;
                    }
                    child.Attributes.Append(xmlDoc.CreateAttribute("boffset")).Value = offset.ToString();
                    // In the unified format bsize is the UTF-8 byte count, so "héllo" gives 6.
                    child.Attributes.Append(xmlDoc.CreateAttribute("bsize")).Value = valbytes.Length.ToString();
                    // Writes the offset back into the Variable so the caller can see where its
                    // bytes start.
                    var.BOffset = offset;
                    // Marks the pending message as a client command; only this branch sets it.
                    this.messageType = MessageTypeEnum.ClientCommand;
                }
                else
                {
                    // Other layout: a Var entry keyed by rid and vid under SetTextVars. With
                    // version 8.2 or later, or on z/OS, the value goes into binary with boffset
                    // and bsize; otherwise the value becomes the element text.
                    XmlNode parent = GetRootChild("SetTextVars");
                    nodeName = "Var";
                    xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\"]";
                    child = parent.SelectSingleNode(string.Format(xpath, nodeName, var.Rid, var.Vid));
                    if (child == null)
                    {
                        child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                        child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = var.Rid;
                        child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = var.Vid;
                        if (this.isVersionAtLeast82 || this.isZos)
                        {
                            //sset binary offset
                            child.Attributes.Append(xmlDoc.CreateAttribute("boffset")).Value = binary.Length.ToString();

                            //Converint the string to a byte
                            byte[] valbytes = Encoding.UTF8.GetBytes(value);
                            child.Attributes.Append(xmlDoc.CreateAttribute("bsize")).Value = valbytes.Length.ToString();

                            //Merging the strings to a final binary
                            if (this.binary.Length == 0)
                            {
                                this.binary = valbytes;
                            }
                            else
                            {
                                byte[] newbinary = new byte[this.binary.Length + valbytes.Length];
                                this.binary.CopyTo(newbinary, 0);
                                valbytes.CopyTo(newbinary, this.binary.Length);
                                this.binary = newbinary;
                            }

                        }
                        else
                        {
                            child.InnerText = value;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sets the large text variable.
        /// </summary>
        /// <param name="var"></param>
        /// <param name="value"></param>
        public void SetLargeTextVars(Variable var, string value)
        {

            // Adds one chunk of a large text value under SetLargeTextVars, keyed by rid, vid, the
            // Variable's LargeOffset and the value's character count. It does not reset the
            // document, so chunks for several variables or offsets can share one message.
            XmlNode parent = GetRootChild("SetLargeTextVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\" and @offset=\"{3}\" and @size=\"{4}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                var.Rid, var.Vid, var.LargeOffset, value.Length));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = var.Rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = var.Vid;
                child.Attributes.Append(xmlDoc.CreateAttribute("offset")).Value = var.LargeOffset.ToString();
                // size counts characters, while bsize below counts UTF-8 bytes, so "ü" gives size
                // 1 and bsize 2.
                child.Attributes.Append(xmlDoc.CreateAttribute("size")).Value = value.Length.ToString();
                // Only the version flag chooses binary here; unlike SetTextVars, z/OS on its own
                // does not. The UTF-8 bytes are appended to the buffer, and boffset and bsize
                // record where they sit.
                if (this.isVersionAtLeast82)
                {
                    //sset binary offset
                    child.Attributes.Append(xmlDoc.CreateAttribute("boffset")).Value = binary.Length.ToString();

                    //Converint the string to a byte
                    byte[] valbytes = Encoding.UTF8.GetBytes(value);
                    child.Attributes.Append(xmlDoc.CreateAttribute("bsize")).Value = valbytes.Length.ToString();
                    //Merging the strings to a final binary
                    if (this.binary.Length == 0)
                    {
                        this.binary = valbytes;
                    }
                    else
                    {
                        byte[] newbinary = new byte[this.binary.Length + valbytes.Length];
                        this.binary.CopyTo(newbinary, 0);
                        valbytes.CopyTo(newbinary, this.binary.Length);
                        this.binary = newbinary;
                    }

                }
                else
                {
                    child.InnerText = value;
                }
            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }

        /// <summary>
        /// Sets the Null variables.
        /// </summary>
        /// <param name="var"></param>
        public void SetNullVars(Variable var)
        {
            // Marks a variable to be set to null: a Var entry with only rid and vid and no value,
            // added once per pair under SetNullVars.
            XmlNode parent = GetRootChild("SetNullVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                var.Rid, var.Vid));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = var.Rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = var.Vid;

            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }


        /// <summary>
        /// Gets the large variable.
        /// </summary>
        public void GetLargeTextVars(string rid, string vid, string offset, string size)
        {

            // Requests a slice of a large text value. The offset and size strings are written
            // exactly as given, and an identical request already in the document is not added
            // again.
            XmlNode parent = GetRootChild("GetLargeTextVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\" and @offset=\"{3}\" and @size=\"{4}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, vid, offset, size));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = vid;
                child.Attributes.Append(xmlDoc.CreateAttribute("offset")).Value = offset;
                child.Attributes.Append(xmlDoc.CreateAttribute("size")).Value = size;

            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }





        /// <summary>
        /// SET BITVARIABLE
        /// </summary>
        public void SetBitVars(string rid, string vid, string boffset, string bsize, byte[] value)
        {

            // Adds raw bytes for a variable under SetBitVars; unlike the text setters there is no
            // encoding step, and the bytes are appended as given.
            XmlNode parent = GetRootChild("SetBitVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\" and @boffset=\"{3}\" and @bsize=\"{4}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, vid, boffset, bsize));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = vid;
                //sset binary offset
                child.Attributes.Append(xmlDoc.CreateAttribute("boffset")).Value = this.binary.Length.ToString();

                child.Attributes.Append(xmlDoc.CreateAttribute("bsize")).Value = value.Length.ToString();
                //Merging the strings to a final binary
                if (this.binary.Length == 0)
                {
                    // When nothing is buffered yet, the caller's array becomes the buffer itself,
                    // so the caller must not change it after this call.
                    this.binary = value;
                }
                else
                {
                    byte[] newbinary = new byte[this.binary.Length + value.Length];
                    this.binary.CopyTo(newbinary, 0);
                    value.CopyTo(newbinary, this.binary.Length);
                    this.binary = newbinary;
                }
            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }
        /// <summary>
        /// SET BITVARIABLE
        /// for Large Set Variables.
        /// </summary>
        public void SetLargeBitVars(string rid, string vid, string offset, byte[] value)
        {
            // Performs the same append as SetBitVars for one chunk of a large binary value,
            // storing the caller's offset as given next to the computed boffset and bsize.
            XmlNode parent = GetRootChild("SetLargeBitVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\" and @offset=\"{3}\" and @boffset=\"{4}\" and @bsize=\"{5}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, vid, offset, this.binary.Length, value.Length));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = vid;
                child.Attributes.Append(xmlDoc.CreateAttribute("offset")).Value = offset;
                //sset binary offset
                child.Attributes.Append(xmlDoc.CreateAttribute("boffset")).Value = this.binary.Length.ToString();

                child.Attributes.Append(xmlDoc.CreateAttribute("bsize")).Value = value.Length.ToString();
                //Merging the strings to a final binary
                if (this.binary.Length == 0)
                {
                    this.binary = value;
                }
                else
                {
                    byte[] newbinary = new byte[this.binary.Length + value.Length];
                    this.binary.CopyTo(newbinary, 0);
                    value.CopyTo(newbinary, this.binary.Length);
                    this.binary = newbinary;
                }
            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }
        /// <summary>
        /// Gets the large bit variable.
        /// </summary>
        public void GetLargeBitVars(string rid, string vid, string offset, string size)
        {
            // Binary counterpart of GetLargeTextVars, under a GetLargeBitVars section, with the
            // same keys and the same duplicate check.
            XmlNode parent = GetRootChild("GetLargeBitVars");

            string nodeName = "Var";
            string xpath = "//{0}[@rid=\"{1}\" and @vid=\"{2}\" and @offset=\"{3}\" and @size=\"{4}\"]";
            XmlNode child = parent.SelectSingleNode(string.Format(xpath, nodeName,
                rid, vid, offset, size));
            if (child == null)
            {
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
                child.Attributes.Append(xmlDoc.CreateAttribute("rid")).Value = rid;
                child.Attributes.Append(xmlDoc.CreateAttribute("vid")).Value = vid;
                child.Attributes.Append(xmlDoc.CreateAttribute("offset")).Value = offset;
                child.Attributes.Append(xmlDoc.CreateAttribute("size")).Value = size;
            }
            this.messageType = MessageTypeEnum.ClientCommand;
        }

        /// <summary>
        /// Runs to.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="param">The param.</param>
        public void RunTo(ExecutionState state, string param)
        {
            XmlNode child;
            string nodeName;
            // Maps the execution state to a command name; Execute and any state not listed both
            // give Run.
            switch (state)
            {
                case ExecutionState.Execute:
                    nodeName = "Run";
                    break;
                case ExecutionState.Over:
                    nodeName = "StepOver";
                    break;
                case ExecutionState.Into:
                    nodeName = "StepInto";
                    break;
                case ExecutionState.Return:
                    nodeName = "StepReturn";
                    break;
                default:
                    nodeName = "Run";
                    break;
            }
            // Unified layout: the ConnectionRequest section is tagged with the current clientid
            // and connid, and each call appends a new empty element named after the step, such as
            // StepInto.
            if (DB2DebugProvider.UnifiedDebugger(DBVersion, strPlatform))
            {
                XmlNode parent = GetRootChild("ConnectionRequest");

                string xpath = "//[@clientID=\"{0}\" @connectionID=\"{1}\"]";
                var q = string.Format(xpath, clientid, connid);
                child = null;
                if (child == null)
                {
                    child = parent;
                    child.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = clientid;
                    child.Attributes.Append(xmlDoc.CreateAttribute("connectionID")).Value = connid;
                }
                child = parent.AppendChild(xmlDoc.CreateElement(nodeName));
            }
            else
            {
                // Other layout: the command is an empty element directly under the root, reused if
                // one with that name already exists.
                child = GetRootChild(nodeName);
            }
            // Both layouts mark the message as a connection request.
            this.messageType = MessageTypeEnum.ConnectionRequest;
        }
        /// <summary>
        /// Logs the XML.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enable].</param>
        public void LogXML(bool enabled)
        {
            // Turns logging on with "1" or off with "0" in a single LogXML element; repeat calls
            // overwrite the text, and MessageType is left unchanged.
            XmlNode child = GetRootChild("LogXML");

            child.InnerText = enabled ? "1" : "0";
        }


        /// <summary>
        /// Sessions the time out.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        public void SessionTimeOut(int seconds)
        {
            // Writes the timeout in seconds as the text of one SessionTimeOut element, so 300
            // gives the text "300"; repeat calls overwrite it and MessageType is left unchanged.
            XmlNode child = GetRootChild("SessionTimeOut");

            child.InnerText = seconds.ToString();
        }
        public void SessionTimeOut(int seconds, string ID)
        {
            // Tags the ClientRequest section with the given ID rather than the ClientID property,
            // then adds an Options element with sessionTimeout, reusing one that already holds the
            // same seconds.
            XmlNode child = GetRootChild("ClientRequest");
            XmlNode tempchild = child;

            string xpath = "ClientRequest [@clientID=\"{0}\"]";
            // The relative path looks only at children of the ClientRequest element; the tagging
            // and the Options step run only when no nested ClientRequest with this id is found.
            XmlNode conchild = child.SelectSingleNode(string.Format(xpath, ID));
            if (conchild == null)
            {
                conchild = tempchild;
                conchild.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = ID;

                xpath = "Options [@sessionTimeout = \"{0}\"]";
                conchild = child.SelectSingleNode(string.Format(xpath, seconds));
                if (conchild == null)
                {
                    conchild = child.AppendChild(xmlDoc.CreateElement("Options"));
                    // For seconds 300, this gives an Options element with sessionTimeout "300"
                    // under ClientRequest.
                    conchild.Attributes.Append(xmlDoc.CreateAttribute("sessionTimeout")).Value = seconds.ToString();
                }
            }

            this.messageType = MessageTypeEnum.ClientRequest;
        }

        /// <summary>
        /// Terminates the current client.
        /// </summary>
        public void Terminate()
        {
            // Follows the same pattern as SessionTimeOut(int, string), but tags ClientRequest with
            // the ClientID property and adds a single Terminate child if none exists.
            XmlNode child = GetRootChild("ClientRequest");
            XmlNode tempchild = child;

            string xpath = "ClientRequest [@clientID=\"{0}\"]";
            XmlNode conchild = child.SelectSingleNode(string.Format(xpath, this.ClientID));
            if (conchild == null)
            {
                conchild = tempchild;
                conchild.Attributes.Append(xmlDoc.CreateAttribute("clientID")).Value = this.ClientID;

                xpath = "Terminate";
                conchild = child.SelectSingleNode(xpath);
                if (conchild == null)
                {
                    conchild = child.AppendChild(xmlDoc.CreateElement("Terminate"));
                }
            }

            this.messageType = MessageTypeEnum.ClientRequest;
        }
        /// <summary>
        /// Maxes the var size.
        /// </summary>
        /// <param name="size">The size.</param>
        public void MaxVarReportSize(int size)
        {
            // Writes the size as the text of one MaxVarReportSize element and marks the message as
            // a client request; repeat calls overwrite the value.
            XmlNode child = GetRootChild("MaxVarReportSize");

            child.InnerText = size.ToString();
            this.messageType = MessageTypeEnum.ClientRequest;
        }
    }
}
