/*
 * Holds a DB2 alias's name, schema, target object, type, location and remarks. These are filled
 * from a catalog lookup and can be compared field by field with another alias. LoadAlias first
 * takes the name and schema from the tree locator. It then reads a properties query whose column
 * names depend on whether the connection type is DB2 or DB2ZOS. When that query does not give
 * exactly one row, WarnInvalid shows a warning, drops the cached alias lists so they are read
 * again, and marks the object invalid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Alias;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.Cg.Tools;
using Quest.Toad.DatabaseCompare;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using System.Windows.Forms;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Serialized to XML under the element name Alias.
    /// </summary>
    [XmlRoot(ElementName="Alias")]
    public sealed class DBAlias : DBObject
    {
        #region private members

        private string m_location;
        private string m_remarks;
        /// <summary>
        /// Mode flags set by the two- and three-argument constructors; both stay false with the
        /// parameterless constructor.
        /// </summary>
        private bool m_isCreate=false;
        private bool m_isAlter=false;

        #endregion

        #region Constructors

        public DBAlias()
            : base()
        {
        }

        public DBAlias(bool isCreate, bool isAlter)
            : base()
        {
            m_isCreate = isCreate;
            m_isAlter = isAlter;
        }

        public DBAlias(IConnection connection, bool isCreate, bool isAlter)
            : base()
        {
            this.Connection = connection;
            m_isCreate = isCreate;
            m_isAlter = isAlter;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// AliasName and AliasSchema read and write the base object's name and schema, so
        /// base-class code sees the same values.
        /// </summary>
        public string AliasName { get { return ObjectName; } set { ObjectName = value; } }
        public string AliasSchema { get { return ObjectSchema; } set { ObjectSchema = value; } }
        public string AliasObjectName { get; set; }
        public string AliasObjectSchema { get; set; }
        public string AliasType { get; set; }

        public string Location { get { return m_location; } set { m_location = value; } }
        public string Remarks { get { return m_remarks; } set { m_remarks = value; } }

        #endregion

        /// <summary>
        /// Values taken from the locator are provisional: exactly one properties row overwrites
        /// them with trimmed catalog values, while zero or several rows keep them and call
        /// WarnInvalid. AliasType is set only when the locator carries at least one extra part.
        /// </summary>
        public void LoadAlias(AliasTrl aliasTrl)
        {

            TrlParser trlParser = new TrlParser(aliasTrl);
            AliasName = trlParser.DatabaseObject;
            AliasSchema = trlParser.Schema;
            if (trlParser.Extra != null && trlParser.Extra.Length > 0)
            {
                AliasType = trlParser.Extra[0];
            }
            this.Connection = aliasTrl.Connection;
            ShowListTrl trl = (ShowListTrl)AliasTrl.CreateAliasPropertiesTrl(aliasTrl.Location + "/PROPERTIES", aliasTrl.Connection, "");
            // The cache is invalidated before reading so the row comes from a fresh query rather
            // than an earlier fetch.
            trl.InvalidateCache();
            FastTable table = trl.FastTable;
            if (table.Rows.Count == 1)
            {
                FastRow row = table.Rows[0];
                // DB2 reads TABSCHEMA, TABNAME, BASE_TABSCHEMA and BASE_TABNAME, and DB2ZOS reads
                // CREATOR, NAME, TBCREATOR, TBNAME and also LOCATION. Any other connection type
                // keeps the locator's name and schema and only gets Remarks.
                if (Connection.Type == "DB2")
                {
                    AliasSchema = row["TABSCHEMA"].ToString().Trim();
                    AliasName = row["TABNAME"].ToString().Trim();
                    AliasObjectSchema = row["BASE_TABSCHEMA"].ToString().Trim();
                    AliasObjectName = row["BASE_TABNAME"].ToString().Trim();
                }
                else
                    if (Connection.Type == "DB2ZOS")
                    {
                        AliasSchema = row["CREATOR"].ToString().Trim();
                        AliasName = row["NAME"].ToString().Trim();
                        AliasObjectSchema = row["TBCREATOR"].ToString().Trim();
                        AliasObjectName = row["TBNAME"].ToString().Trim();
                        Location = row["LOCATION"].ToString().Trim();

                    }
                Remarks = row["REMARKS"].ToString().Trim();
            }
            else
            {
                WarnInvalid();
            }
        }

        /// <summary>
        /// Returns true only when all seven fields match using case-sensitive ordinal string
        /// equality. Two nulls count as equal, but null and empty do not; a null argument throws on
        /// the first field access.
        /// </summary>
        public bool Compare(DBAlias alias)
        {
            if ((AliasName == alias.AliasName) &&
                (AliasSchema == alias.AliasSchema) &&
                (AliasObjectName == alias.AliasObjectName) &&
                (AliasObjectSchema == alias.AliasObjectSchema) &&
                (AliasType == alias.AliasType) &&
                (m_location == alias.Location) &&
                (m_remarks == alias.Remarks)
               )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region private methods

        /// <summary>
        /// Quotes schema and name only where the connection's scheme says they need quoting, so the
        /// message shows them as they would be written in SQL.
        /// </summary>
        private void WarnInvalid()
        {
            String schema = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.AliasSchema) ? DB2TrlParser.DoubleQuote(this.AliasSchema) : this.AliasSchema;
            String name = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.AliasName) ? DB2TrlParser.DoubleQuote(this.AliasName) : this.AliasName;
            String message = String.Format(Global.GetString("Unable to locate Alias {0}.{1}."), schema, name) +
                        Environment.NewLine;
            ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations._WarnInvalid, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
                            Global.ApplicationTitle, message, null, null);
            // Both the type-level alias list and the list for this schema are invalidated, so they
            // are rebuilt on next use.
            AliasListTrl trl = new AliasListTrl(this.Connection.TypeTrl.Location + "ALIAS", this.Connection);
            trl.InvalidateCache();
            trl = new AliasListTrl(this.Connection.TypeTrl.Location + "ALIAS/" + TrlParser.Encode(this.AliasSchema), this.Connection);
            trl.InvalidateCache();
            // Callers check IsValid to tell that loading failed.
            IsValid = false;
        }

        #endregion

    }
}
