/*
 * Represents one trigger as a tree node. It is built from a TriggerData and, when it comes from
 * the trigger list query, from that list's FastRow. The row constructor fills the enabled flag,
 * action time, events and Definition text, then parses Definition to get the row or statement
 * level. TriggerBody and ReferencingSql cut pieces out of Definition by keyword position.
 * GetTriggerTransition instead reads the REFERENCING aliases from the parser's XML for the CREATE
 * chunk. The class also builds enable/disable and drop SQL, the child tabs, the dependency lists
 * and clones that rebuild from the same data and row.
 */
using System;
using Quest.Toad.SAPHana.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    public sealed class TriggerTrl : BaseSchemaObjectTrl, ITrlDrop, ICloneable, ITrlDependencies, ITrlSource
    {
        // upper case to help IndexOf to work regardless of match case
        private const string BodyStart = "BEGIN";
        /// <summary>
        /// Searched with LastIndexOf, so the body runs up to the last END in the definition and any
        /// nested END inside the body stays in the result.
        /// </summary>
        private const string BodyEnd = "END";
        /// <summary>
        /// ReferencingSql takes the text after the first REFERENCING and up to the last BEGIN.
        /// </summary>
        private const string ReferencingStart = "REFERENCING";

        private TriggerData triggerData;

        /// <summary>
        /// Kept so that Clone can rerun the row constructor and get the same enabled flag, action
        /// time, events, definition and level.
        /// </summary>
        private readonly FastRow row;

        public TriggerData TriggerData
        {
            get { return triggerData; }
            set { triggerData = value; }
        }

        public string Owner { get; set; }

        /// <summary>
        /// Type of Enabling to be performed, Enable or Disable
        /// </summary>
        public string EnableType
        {
            // Names the action that flips the current state: an enabled trigger gives "disable"
            // and a disabled one gives "enable". TriggerEnableSql upper-cases it, for example
            // ALTER TABLE "S"."T" DISABLE TRIGGER "TR" when IsEnable is true.
            get { return IsEnable ? "disable" : "enable"; }
        }

        public TriggerActionTime TriggerActionTime { get; set; }

        public TriggerLevelCalling TriggerLevelCalling { get; set; }

        public TriggerEventCollection TriggerEvents { get; set; }

        /// <summary>
        /// Set only by the row constructor. Otherwise it stays false, so EnableType offers
        /// "enable".
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// Filled from the "definition" column. It stays null when the trigger was built without a
        /// row, and then TriggerBody, ReferencingSql and Source all return empty strings.
        /// </summary>
        public string Definition { get; set; }

        /// <summary>
        /// Gets the PL/SQL block from the Trigger definition
        /// </summary>
        /// <remarks>Or anything between BEGIN and END included in the Trigger definition</remarks>
        public string TriggerBody
        {
            get
            {
                string plsqlBlock = string.Empty;
                if (!string.IsNullOrEmpty(Definition))
                {
                    plsqlBlock = GetSubString(BodyStart, BodyEnd);
                }
                return plsqlBlock;
            }
        }

        /// <summary>
        /// Gets the REFERENCING phrase from the Trigger definition
        /// </summary>
        /// <remarks>Or anything between REFERENCING and BEGIN included in the Trigger definition</remarks>
        public string ReferencingSql
        {
            get
            {
                string refsql = string.Empty;
                if (!string.IsNullOrEmpty(Definition))
                {
                    refsql = GetSubString(ReferencingStart, BodyStart);
                }
                return refsql;
            }
        }

        /// <summary>
        /// Gets a String starting with Start till End ignroing Case
        /// </summary>
        /// <param name="startCode">Start Point</param>
        /// <param name="endCode">End Point</param>
        /// <returns>found String or empty String</returns>
        private string GetSubString(string startCode, string endCode)
        {
            string sqlString = string.Empty;
            // The start keyword is found with its first match, ignoring case, and the end keyword
            // with its last match. Example: for "... FOR EACH ROW BEGIN x := 1; END", start is
            // moved just past BEGIN, end is the index of END, and the trimmed piece is "x := 1;".
            int start = Definition.IndexOf(startCode, System.StringComparison.CurrentCultureIgnoreCase);
            if (start < 0)
                return sqlString;
            start += startCode.Length;
            int end = Definition.LastIndexOf(endCode, System.StringComparison.CurrentCultureIgnoreCase);
            // If the end keyword is missing, end is -1, so length is negative. If the end keyword
            // comes before the start keyword, length is zero or negative. In both cases the result
            // stays empty.
            int length = end - start;
            if (length > 0 && Definition.Length > length)
            {
                sqlString = Definition.Substring(start, length).Trim();
            }
            return sqlString;
        }

        public string TriggerEnableSql
        {
            get { 
                return string.Format("ALTER TABLE \"{0}\".\"{1}\" {2} TRIGGER \"{3}\"", triggerData.TableSchema, triggerData.TableName, EnableType.ToUpper(), triggerData.Name);
            }
        }

        /// <summary>
        /// Returns the TriggerTransition object for the Trigger definition
        /// </summary>
        /// <returns></returns>
        public TriggerTransition GetTriggerTransition()
        {
            // The cast gives access to the SQL parser and throws if Connection is some other
            // IConnection type.
            Toad.Db.Connection cn = ((Toad.Db.Connection)Connection);
            foreach (var c in cn.Parser.Chunks(Definition))
            {
                // Only the first CREATE chunk is looked at. Every branch inside returns, so an
                // unparsable chunk gives null here, while GetTriggerLevelCalling moves on to the
                // next chunk.
                if (c.ChunkType == QP5.ChunkTypes.Create)
                {
                    System.Xml.XmlDocument info = c.ParseInfo();

                    // Null implies junk
                    if (info == null)
                        return null;

                    System.Xml.XmlNode newRow = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/TRIGGER_BODY/REFERENCING/NEW_ROW");
                    System.Xml.XmlNode oldRow = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/TRIGGER_BODY/REFERENCING/OLD_ROW");

                    System.Xml.XmlNode newTbl = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/TRIGGER_BODY/REFERENCING/NEW_TABLE");
                    System.Xml.XmlNode oldTbl = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/TRIGGER_BODY/REFERENCING/OLD_TABLE");
                    // Row aliases are checked before table aliases. When only one side (NEW or
                    // OLD) is present, the other name comes back as an empty string.
                    if (newRow != null || oldRow != null)
                    {
                        return new TriggerTransition(
                            false,
                            GetReferencingIdentifier(newRow),
                            GetReferencingIdentifier(oldRow));
                    }
                    else if (newTbl != null || oldTbl != null)
                    {
                        return new TriggerTransition(
                            true,
                            GetReferencingIdentifier(newTbl),
                            GetReferencingIdentifier(oldTbl));
                    }
                    else
                        return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Parameter alias scoped in FOR EACH ROW block of REFERENCING clause of Trigger definition
        /// </summary>
        /// <param name="node">NEW_ROW, OLD_ROW, NEW_TABLE or OLD_TABLE XmlNode element</param>
        /// <returns>value of the 'alias' attribute otherwise empty string</returns>
        private string GetReferencingIdentifier(System.Xml.XmlNode node)
        {
            if (node == null) return string.Empty;
            // The alias is read from the value attribute of the IDENTIFIER under ALIAS/QNAME. A
            // missing node or attribute gives an empty string.
            System.Xml.XmlNode aliasNode = node.SelectSingleNode("./ALIAS/QNAME/IDENTIFIER");
            if (aliasNode != null)
            {
                System.Xml.XmlAttribute attr = aliasNode.Attributes["value"];
                return (attr == null) ? string.Empty : attr.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Scans the CREATE chunks and reads the TRIGGER_TYPE value, upper-cased. "ROW" or
        /// "STATEMENT" returns at once. Any other value, or a missing node, moves on to the next
        /// chunk, and ROW is the fallback.
        /// </summary>
        private TriggerLevelCalling GetTriggerLevelCalling()
        {
            if (!string.IsNullOrEmpty(Definition))
            {
                Toad.Db.Connection cn = ((Toad.Db.Connection)Connection);
                foreach (var c in cn.Parser.Chunks(Definition))
                {
                    if (c.ChunkType == QP5.ChunkTypes.Create)
                    {
                        System.Xml.XmlDocument info = c.ParseInfo();

                        // Null implies junk
                        if (info == null)
                            continue;
                        System.Xml.XmlNode node = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/TRIGGER_BODY/TRIGGER_TYPE");
                        if (node != null)
                        {
                            if ((node.Attributes["value"]) != null)
                            {
                                switch (node.Attributes["value"].Value.ToString().ToUpper())
                                {
                                    case "ROW":
                                        return TriggerLevelCalling.ROW;
                                    case "STATEMENT":
                                        return TriggerLevelCalling.STATEMENT;
                                }
                            }
                        }
                    }
                }

            }

            return TriggerLevelCalling.ROW;//default
        }

        /// <summary>
        /// No row is given here, so IsEnable stays false, TriggerEvents and Definition stay null
        /// and the level keeps the enum's default value.
        /// </summary>
        public TriggerTrl(string schema, TriggerData data, IConnection connection) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerTrl), schema, data.Name, data.Owner, data, connection), connection)
        {
            Name = data.Name;
            triggerData = data;
            Owner = triggerData.Owner;
        }

        /// <summary>
        /// data may be null here, as from GetObjectTrl or Clone. TriggerEnableSql reads
        /// triggerData, so it needs a constructor that gets one.
        /// </summary>
        public TriggerTrl(string schema, string objectName, string owner, TriggerData data, IConnection connection) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerTrl), schema, objectName, owner, data, connection), connection)
        {
            Name = objectName;
            triggerData = data;
            Owner = owner;
        }

        public TriggerTrl(string schema, TriggerData data, IConnection connection, FastRow row) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerTrl), schema, data.Name, data.Owner, data, connection), connection)
        {
            Name =                                   data.Name;
            triggerData             =                                    data;
            this.row                =               row;
            Owner                   =                                    triggerData.Owner;
            if(row != null)
            {
                // bool.Parse accepts only "true" or "false", in any case and with surrounding
                // white space, and throws on any other text, including an empty string.
                IsEnable = bool.Parse(GetStringFromFastRow(row, "is_enabled"));
                // An empty action time becomes AFTER. Otherwise spaces are turned into underscores
                // so that a two-word value matches an underscored member name. Enum.Parse here is
                // case-sensitive and throws when no member matches.
                TriggerActionTime = (GetStringFromFastRow(row, "trigger_action_time").Length==0)? TriggerActionTime.AFTER : (TriggerActionTime)Enum.Parse(typeof(TriggerActionTime), GetStringFromFastRow(row, "trigger_action_time").Replace(" ", "_"));  

                TriggerEvents = new TriggerEventCollection();
                // The event column is split on spaces and each non-empty token is parsed as a
                // TriggerEvent. Duplicates are added again.
                TriggerEvents.LoadTriggerEvents(GetStringFromFastRow(row, "trigger_event"));

                Definition = GetStringFromFastRow(row, "definition");
                // This has to come after Definition is assigned, because GetTriggerLevelCalling
                // parses Definition and returns ROW while it is still empty.
                TriggerLevelCalling = GetTriggerLevelCalling();
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 113;
            }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection c = new TrlCollection();
            // Each Insert goes into the next free slot of a new collection, so the tabs appear in
            // order: trigger details, full dependencies, then script view.
            c.Insert(0, TriggerTab.CreateTrl(this, this.Connection));
            c.Insert(1, new TriggerDependencyTrl(Location + "/FULLDEPENDENCES", this.Connection) { TriggerTrl = this });
            c.Insert(2, GenericScriptViewControl.CreateTrl(this, this.Connection));
            return c;
        }


        public override string SubFolder
        {
            get
            {
                // Only system triggers are grouped under a localized "System Triggers" subfolder.
                // Others return null and sit directly under the list.
                if (!SystemObject)
                    return null;

                return Global.GetString("System Triggers");
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("Trigger - ") + Parser.DatabaseObject;
            }
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // The trigger name is formatted by TrlScheme.ObjectName. No table or cascade options
            // are added, and the options argument is ignored.
            return string.Format("DROP TRIGGER {0}", TrlScheme.ObjectName(this));
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// Create a copy of the schema object.
        /// Used primarily by the SourceEditor within the Action area
        /// </summary>
        /// <returns>clone of the Trigger</returns>
        public object Clone()
        {
            // Without data, the clone is rebuilt from schema, name and owner only, so it lacks
            // every value that comes from the row. Otherwise the clone shares the same TriggerData
            // object and re-reads the stored row.
            if (triggerData == null)
                return new TriggerTrl(Parser.Schema, Name, Owner, null, Connection);
            return new TriggerTrl(
                Parser.Schema,
                triggerData,
                Connection, row);
        }
        #endregion

        /// <summary>
        /// Local Trl instance method for creating the TriggerTrl object.
        /// </summary>
        public static TriggerTrl GetObjectTrl(IConnection conn,
            string schema,
            string name,
            string owner,
            string tablenam)
        {
            // tablenam is not used, and no TriggerData is attached.
            return new TriggerTrl(schema, name, owner, null, conn);
        }

        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                // A new dependency node is created on each access, so GetDependUses gets a fresh
                // query object every time.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.TRIGGER, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.TRIGGER, DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        // ITrlSource
        public string Source
        {
            get
            {
                // Null Definition is reported as an empty string so that callers always get text.
                return this.Definition != null ? this.Definition : string.Empty;
            }
        }
        public string RecreateSource
        {
            get
            {
                // Always empty, so no separate recreate script is offered.
                return string.Empty;
            }
        }
    }
}
