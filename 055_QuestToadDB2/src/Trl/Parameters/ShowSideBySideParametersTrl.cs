/*
 * Builds a side-by-side table of database configuration parameters with one group of five value
 * and flag columns for each node of the connection. The first node that returns parameters creates
 * the rows: each row holds a display name, token, description and three Y/N flags from
 * version-specific XML metadata. Every node, the first included, then appends its current, delayed
 * and default values to those rows. Rows are split into two dictionaries by whether the parameter
 * is modifiable, and the modifiable ones go into the table first. Background processing is enabled
 * in the constructor, and getControl binds a side-by-side view control to this trl.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using Quest.Toad.ConnectionInformation;
using Quest.Toad.Db;
using Quest.Toad.Dov.Parameters;
using Quest.Toad.FileHandling;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov.Parameters;
using Quest.Toad.DB2.Trl.Parameters;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Parameters
{
	public sealed class ShowSideBySideParametersTrl : BaseDataTableTrl, ITrlHelpTopic
	{
		private readonly string databasename;
        private string hostname;
        /// <summary>
        /// Replaced in the constructor by the connection's partition and passed to every
        /// DBParametersCollection as the default node.
        /// </summary>
        private readonly int defaultNode = -1;

        /// <summary>
        /// Suffixes appended to a node number to name that node's columns; for node 2 the current
        /// value column is "2_CURRENTVALUE".
        /// </summary>
        public static string CurrentValue = "_CURRENTVALUE";
        public static string CurrentFlag = "_CURRENTFLAG";
        public static string DelayedValue = "_DELAYEDVALUE";
        public static string DelayedFlag = "_DELAYEDFLAG";
        public static string DefaultValue = "_DEFAULTVALUE";

        public ShowSideBySideParametersTrl(string trl, IConnection conn)
			: base(null, trl, conn)
		{
            databasename = conn.ConnectOptions.Database;
            hostname = conn.ConnectOptions.HostName;
			// The connection must be a DB2ToadConnection; any other type makes this cast throw.
			this.defaultNode = ((DB2ToadConnection)Connection).Partition;
            this.Name = DB2Captions.Parameters;
			BackgroundProcessing = true;

		}

		public string ParameterType
		{
			get { return "DB"; }
		}

        /// <summary>
        /// Returns the database name captured from the connect options at construction.
        /// </summary>
        public string Database
        {
            get
            {
                return databasename;
            }
        }

		/// <summary>
		/// Return the display label for Values based on the current node partition
		/// </summary>
		public static string ValueCaption(short node)
		{
			// The format text itself is localized and then filled in, so node 3 gives "Node 3
			// Value". Current and delayed value columns share this caption.
			return string.Format(Global.GetString("Node {0} Value"), node);
		}

		/// <summary>
		/// Return the display label for Flags based on the current node partition
		/// </summary>
		public static string FlagCaption(short node)
		{
			return string.Format(Global.GetString("Node {0} Flag"), node);
		}

		protected override Control getControl(Control previous)
		{

			// A previous control of the right type is reused; otherwise a new one is created, and
			// either way it is bound to this trl.
			var ctrl = previous as DBParametersSideBySideViewControl;

			if (ctrl == null)
				ctrl = new DBParametersSideBySideViewControl();

			if (ctrl != null)
				ctrl.Trl = this;

            return ctrl;
		}

		protected override object BackgroundData
		{
			get
			{
				DB2ToadConnection conn = (DB2ToadConnection)Connection;
                DatabaseVersion ver = conn.Version;
                DataTable result = new DataTable();
				// These six fixed columns take indexes 0 to 5. Per-node columns are appended after
				// them, in node order.
				result.Columns.AddRange(new[]
			    {
					new DataColumn("ParameterName", typeof(string)),
					new DataColumn("Token", typeof(string)),
					new DataColumn("Description", typeof(string)),
                    new DataColumn("Modifiable", typeof(string)),
                    new DataColumn("Online", typeof(string)),
                    new DataColumn("AutoAllowed", typeof(string)),
                });

				// Only the parameter name column gets a visible caption; the other fixed columns
				// get empty captions.
				result.Columns["ParameterName"].Caption = GlobalString.Parameter;
				result.Columns["Token"].Caption = string.Empty;
				result.Columns["Description"].Caption = string.Empty;
                result.Columns["Modifiable"].Caption = string.Empty;
                result.Columns["Online"].Caption = string.Empty;
                result.Columns["AutoAllowed"].Caption = string.Empty;
		        int iModifiable = result.Columns.IndexOf("Modifiable");
                int iAutoAllowed = result.Columns.IndexOf("AutoAllowed");

		        string nameString, descString;
                Dictionary<string, List<string>> updateableParameters = new Dictionary<string, List<string>>();
                Dictionary<string, List<string>> nonupdateableParameters = new Dictionary<string, List<string>>(); 
		        // Counts the nodes that returned parameters. Only while it is 0 are new rows
		        // created, and each later node adds to the existing rows.
		        int nodeOrder = 0;
                foreach (short node in conn.Nodes)
				{
                    // A node whose collection is empty adds neither values nor columns and does
                    // not advance nodeOrder.
                    DBParametersCollection collection = new DBParametersCollection(conn.Database, conn.User, 
                        conn.Password, false, node, this.defaultNode, new int[] {ver.Major, ver.Minor, ver.Build});
					if (collection != null && collection.Count > 0)
					{
					    XmlDocument parametersDoc = new XmlDocument();
					    // Picks the metadata by version. For example, 9.5 fails Minor < 5, passes
					    // Minor < 7 and gets V95. Version 11.0 fails Major < 11 but passes Major
					    // == 11 && Minor < 1, so it gets V105.
					    if (ver.Major < 9)
					    {
					        parametersDoc.LoadXml(ConfigurationParameters.ParametersV8);
					    }
                        else if (ver.Major == 9 && ver.Minor < 5)
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV9);
                        }
                        else if (ver.Major == 9 && ver.Minor < 7)
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV95);
                        }
                        else if (ver.Major < 10)
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV97);
                        }
                        else if (ver.Major == 10 && ver.Minor < 5)
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV10);
                        }
                        else if (ver.Major < 11 || (ver.Major == 11 && ver.Minor < 1))
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV105);
                        }
                        else
                        {
                            parametersDoc.LoadXml(ConfigurationParameters.ParametersV111);
                        }

                        string xmlnodestr = string.Empty;
					    foreach (DictionaryEntry item in collection)
					    {
					        ConfigParameter parameter = item.Value as ConfigParameter;
					        try
					        {
				                if (parameter != null)
				                {
				                    bool isModifiable = false;
                                    // Any text TryParse cannot read as a boolean leaves
                                    // isModifiable false, and the parameter is treated as
                                    // non-modifiable.
                                    bool.TryParse(parameter.Modifiable, out isModifiable);

				                    List<string> resultRow = null;
                                    if (nodeOrder == 0)
				                    {
				                        resultRow = new List<string>();

				                        // The metadata is first searched by token; if that fails,
				                        // it is searched by the lowercased parameter name.
				                        xmlnodestr = string.Format("/ConfigurationParameters/Database/Parameter[@Token='{0}']", parameter.Token);
                                        XmlNode paramNode = parametersDoc.SelectSingleNode(xmlnodestr);
				                        if (paramNode == null)
				                        {
                                            xmlnodestr = string.Format("/ConfigurationParameters/Database/Parameter[@Name='{0}']", parameter.Name.ToLower());
                                            paramNode = parametersDoc.SelectSingleNode(xmlnodestr);
                                        }

				                        if (paramNode != null)
				                        {
				                            XmlAttribute paramAttr = paramNode.Attributes["Name"];
				                            if (paramAttr != null)
				                            {
				                                // The XML name is shown in upper case; without
				                                // metadata the parameter's own name is used.
				                                resultRow.Add(paramAttr.Value.ToUpperInvariant());
				                            }
				                            else
				                            {
                                                resultRow.Add(parameter.Name);
				                            }
				                        }
				                        else
				                        {
				                            resultRow.Add(parameter.Name);
				                        }

				                        resultRow.Add(parameter.Token);

				                        // paramNode can still be null here when neither lookup
				                        // matched; the row then gets an empty description and
				                        // default flags.
				                        XmlNode descNode = paramNode != null ? paramNode.SelectSingleNode("Description") : null;
				                        if (descNode != null)
				                        {
				                            resultRow.Add(descNode.InnerText);
				                        }
				                        else
				                        {
				                            resultRow.Add(string.Empty);
				                        }

				                        if (isModifiable)
				                        {
				                            resultRow.Add("Y");
				                        }
				                        else
				                        {
				                            resultRow.Add("N");
				                        }

				                        // Only the first character of the Online attribute is
				                        // kept, so "Yes" gives "Y". A missing or empty attribute
				                        // gives "N".
				                        XmlAttribute paramAttr2 = paramNode != null ? paramNode.Attributes["Online"] : null;
				                        if (paramAttr2 != null && paramAttr2.Value.Length > 0)
				                        {
				                            resultRow.Add(paramAttr2.Value.Substring(0, 1));
				                        }
				                        else 
				                        {
				                            resultRow.Add("N");
				                        }
                                        // Any Auto attribute, whatever its value, marks the
                                        // parameter as auto-allowed.
                                        paramAttr2 = paramNode != null ? paramNode.Attributes["Auto"] : null;
                                        if (paramAttr2 != null)
                                        {
                                            resultRow.Add("Y");
                                        }
                                        else
                                        {
                                            resultRow.Add("N");
                                        }

				                        // The key is the collection key. Dictionary.Add throws on
				                        // a duplicate key; the catch below absorbs this, and that
				                        // parameter then gets no values from the node.
				                        if (isModifiable)
				                        {
				                            updateableParameters.Add(item.Key.ToString(), resultRow);
				                        }
				                        else
				                        {
				                            nonupdateableParameters.Add(item.Key.ToString(), resultRow);
				                        }
				                    }
				                    else
				                    {
				                        // Later nodes find the row by the same key, in the
				                        // dictionary chosen by their own modifiable flag. If the
				                        // key is missing there, resultRow stays null and that node
				                        // adds nothing for the parameter.
				                        if (isModifiable)
				                        {
				                            updateableParameters.TryGetValue(item.Key.ToString(), out resultRow);
				                        }
				                        else
				                        {
				                            nonupdateableParameters.TryGetValue(item.Key.ToString(), out resultRow);
				                        }
				                    }

                                    if (resultRow != null)
				                    {
				                        nameString = string.Empty;
				                        descString = string.Empty;
				                        // Flags are filled only for auto-allowed parameters. An
				                        // empty flag string from the node shows as "Manual", and a
				                        // non-auto-allowed parameter gets empty flags.
				                        if (resultRow[iAutoAllowed] == "Y")
				                        {
				                            nameString = "Manual";
				                            descString = "Manual";
                                            if (parameter.CurrentFlags.Length > 0)
                                                nameString = parameter.CurrentFlags;
                                            if (parameter.DelayedFlags.Length > 0)
                                                descString = parameter.DelayedFlags;
				                        }

				                        // Appends five values in the order of the five columns
				                        // added for this node below. After two nodes a full row
				                        // holds 6 + 2 × 5 = 16 items. resultRow[0] is the display
				                        // name used to translate each value.
				                        resultRow.Add(ShowParametersTrl.XlateFromValue(resultRow[0], parameter.CurrentValue, ver));
				                        resultRow.Add(nameString);
				                        resultRow.Add(ShowParametersTrl.XlateFromValue(resultRow[0], parameter.DelayedValue, ver));
				                        resultRow.Add(descString);
				                        resultRow.Add(ShowParametersTrl.XlateFromValue(resultRow[0], parameter.DefaultValue, ver));
				                    }
				                }
				            }
					        catch (Exception ex)
                            {
                                // An exception ends the work for that parameter on this node only,
                                // and the loop goes on to the next one.
                                descString = ex.Message;
					        }
					    }

						// Incremented after the first node's pass, so every later node only
						// appends values.
						nodeOrder++;

					    // The number is concatenated with the suffix, so node 0 gives
					    // "0_CURRENTVALUE". The delayed columns reuse the value and flag captions,
					    // and the default column has no caption.
					    DataColumn col = new DataColumn(node + ShowSideBySideParametersTrl.CurrentValue, typeof (string));
                        col.Caption = ValueCaption(node);
                        result.Columns.Add(col);

                        col = new DataColumn(node + ShowSideBySideParametersTrl.CurrentFlag, typeof (string));
                        col.Caption = FlagCaption(node);
                        result.Columns.Add(col);

                        col = new DataColumn(node + ShowSideBySideParametersTrl.DelayedValue, typeof (string));
                        col.Caption = ValueCaption(node);
                        result.Columns.Add(col);

                        col = new DataColumn(node + ShowSideBySideParametersTrl.DelayedFlag, typeof (string));
                        col.Caption = FlagCaption(node);
                        result.Columns.Add(col);

                        col = new DataColumn(node + ShowSideBySideParametersTrl.DefaultValue, typeof (string));
                        col.Caption = string.Empty;
                        result.Columns.Add(col);

					}
				}

                foreach (List<string> values in updateableParameters.Values)
                {
                    // A row left shorter than the column count, because a node added nothing for
                    // it, has its remaining columns set to their defaults by Rows.Add.
                    result.Rows.Add(values.ToArray());
                }

                foreach (List<string> values in nonupdateableParameters.Values)
                {
                    result.Rows.Add(values.ToArray());
                }
				return result;
			}
		}

		public override string Description
		{
            get
            {
                // Always the fixed parameters caption; the setter below discards whatever is
                // assigned.
                return DB2Captions.Parameters;
            }
            set { }
		}

        public string HelpTopic
        {
            get { return "Configuration_Params\\Configuration_Parameters.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

    }
}
