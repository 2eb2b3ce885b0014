/*
 * Represents a DB2 cursor type and produces the DDL to create or alter it. LoadCursorType reads
 * the type's catalog row into the properties, and Compare checks them against another instance.
 * GenerateScript builds a scripting-model node from the properties. In create mode it scripts that
 * node directly; in alter mode it first fetches the existing node from the database and scripts
 * the difference. Whenever the type cannot be found, WarnInvalid shows a warning, invalidates the
 * cached cursor type lists and sets IsValid to false, which stops GenerateScript from producing a
 * script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.CursorType;
using System.Windows.Forms;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using System.Drawing;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.FastData;

namespace Quest.Toad.DB2.DB
{
    [XmlRoot(ElementName = "CursorType")]
    public sealed class DBCursorType : DBObject
    {
        public DBCursorType()
            : base()
        {
        }

        public DBCursorType(bool isCreate, bool isAlter)
            : base()
        {
            m_isCreate = isCreate;
            m_isAlter = isAlter;
        }

        public DBCursorType(IConnection connection, bool isCreate, bool isAlter)
            : base()
        {
            this.Connection = connection;
            m_isCreate = isCreate;
            m_isAlter = isAlter;
        }

        public string CursorTypeName { get { return ObjectName; } set { ObjectName = value; } }
        public string CursorTypeSchema { get { return ObjectSchema; } set { ObjectSchema = value; } }
        public string Module { get; set; }
        public string BaseObjectName { get; set; }
        public string BaseObjectSchema { get; set; }
        public string BaseObjectType { get; set; }
        public bool Anchored { get; set; }
        public string GlobalVarType { get; set; }
        public string Remarks { get; set; }
        
        /// <summary>
        /// The quoting flags are left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public bool QuoteSchema { get; set; }
        [XmlIgnore]
        public bool QuoteBaseObjectName { get; set; }
        [XmlIgnore]
        public bool QuoteBaseObjectSchema { get; set; }

        #region Private members

        /// <summary>
        /// When m_isCreate is true, GenerateScript uses ScriptCreate. Otherwise it fetches the
        /// existing type and uses ScriptAlter, which includes the parameterless constructor where
        /// both flags stay false.
        /// </summary>
        private bool m_isCreate = false;
        private bool m_isAlter = false;

        #endregion

        public bool Published { get; set; }

        /// <summary>
        /// Returns the DDL followed by a COMMIT line and the configured statement terminator. It
        /// returns an empty string when the object is invalid and null or empty when the scripter
        /// gives nothing. The scripting connection is released in the finally block even when an
        /// exception escapes.
        /// </summary>
        public string GenerateScript()
        {
            string script = string.Empty;

            DB2Scripter.Factory factory = new DB2Scripter.Factory();

            if (m_isCreate)
                DDLScriptAdapter.setFactorySettings(factory, Connection);
            else
                DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);

            // The connection is taken outside any transaction and rolled back before the factory
            // uses it, so the scripter starts with no open work on it.
            IDbConnection dbConn = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(dbConn);

            try
            {
                factory.SetConnection(dbConn, false);
                NodeId schemaId = NodeId.Create(this.CursorTypeSchema, SQLObject.SCHEMA);
                // A module, when set, sits between schema and name in the node path: schema S,
                // module M and name C give the path S, M, C. A blank or whitespace module is
                // ignored.
                if (!string.IsNullOrWhiteSpace(Module))
                    schemaId = NodeId.Create(schemaId, this.Module, SQLObject.MODULE);
                NodeId objectId = NodeId.Create(schemaId, this.CursorTypeName, SQLObject.CursorType);

                CNS2CursorType cns2CursorType = (CNS2CursorType)factory.CreateAddNode(objectId);
                CNS2CursorType cns2CursorTypeOld = null;

                if (!m_isCreate)
                {
                    try
                    {
                        // A missing type raises UnableToFindSqlObjectException, which is caught
                        // here so the null check below reports it through WarnInvalid.
                        cns2CursorTypeOld = (CNS2CursorType)factory.GetNode(objectId, false);
                    }
                    catch (DorleRia.Schema.Common.Pl.UnableToFindSqlObjectException)
                    { }

                    if (cns2CursorTypeOld == null)
                        WarnInvalid();
                    else cns2CursorTypeOld.CopyTo(cns2CursorType);
                }

                if (IsValid)
                {
                    // The base object is always addressed as a table under its schema, and the
                    // qualifier is the connection's default schema.
                    cns2CursorType.BaseObject = NodeId.Create(this.BaseObjectSchema, SQLObject.SCHEMA, this.BaseObjectName, SQLObject.TABLE);
                    cns2CursorType.Qualifier = this.Connection.DefaultSchema;
                    cns2CursorType.BaseType = this.BaseObjectType;
                    cns2CursorType.GlobalVarType = this.GlobalVarType;
                    cns2CursorType.Anchored = this.Anchored;
                    cns2CursorType.Published = this.Published;
                    cns2CursorType.Comments = this.Remarks;

                    if (m_isCreate)
                    {
                        script = factory.ScriptCreate(cns2CursorType);
                    }
                    else
                        script = factory.ScriptAlter(cns2CursorTypeOld, cns2CursorType, true);
                    // A null or empty script is returned as it is, without a COMMIT.
                    if (script != null && script != string.Empty)
                        script = script + "\nCOMMIT" + DB2Settings.Instance.StatementTerminator;
                }
            }
            finally
            {
                this.Connection.Release(dbConn);
            }
            return script;
        }

        /// <summary>
        /// The locator's name and schema are overwritten by the properties row when exactly one row
        /// comes back; zero or several rows call WarnInvalid. Anchored is true only for the exact
        /// text Yes after trimming.
        /// </summary>
        public void LoadCursorType(CursorTypeTrl cursorTrl)
        {
            TrlParser trlParser = new TrlParser(cursorTrl);
            CursorTypeName = trlParser.DatabaseObject;
            CursorTypeSchema = trlParser.Schema;
            this.Connection = cursorTrl.Connection;
            ShowListTrl trl = (ShowListTrl)CursorTypePropertyTrl.CreateCursorTypePropertiesTrl(cursorTrl.Location + "//PROPERTIES", cursorTrl.Connection, "");
            trl.InvalidateCache();
            FastTable table = trl.FastTable;
            if (table.Rows.Count == 1)
            {
                FastRow row = table.Rows[0];
                CursorTypeSchema = row["TYPESCHEMA"].ToString().Trim();
                CursorTypeName = row["TYPENAME"].ToString().Trim();
                BaseObjectSchema = row["BASESCHEMA"].ToString().Trim();
                BaseObjectName = row["BASENAME"].ToString().Trim();
                BaseObjectType = row["BASETYPE"].ToString().Trim();
                string anchored = row["ANCHORED"].ToString().Trim();
                if (anchored == "Yes")
                    Anchored = true;
                else Anchored = false;
                GlobalVarType = row["GLOBAL_VAR_TYPE"].ToString().Trim();
                Remarks = row["REMARKS"].ToString().Trim();
            }
            else
            {
                WarnInvalid();
            }
        }

        /// <summary>
        /// Returns true only when all eight listed fields match with case-sensitive string
        /// equality; Module and Published are not compared.
        /// </summary>
        public bool Compare(DBCursorType cursor)
        {
            if ((CursorTypeName == cursor.CursorTypeName) &&
                (CursorTypeSchema == cursor.CursorTypeSchema) &&
                (BaseObjectName == cursor.BaseObjectName) &&
                (BaseObjectSchema == cursor.BaseObjectSchema) &&
                (BaseObjectType == cursor.BaseObjectType) &&
                (Anchored == cursor.Anchored) &&
                (GlobalVarType == cursor.GlobalVarType) &&
                (Remarks == cursor.Remarks)
               )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void WarnInvalid()
        {
            String type = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.CursorTypeSchema) ? DB2TrlParser.DoubleQuote(this.CursorTypeSchema) : this.CursorTypeSchema;
            String name = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.CursorTypeName) ? DB2TrlParser.DoubleQuote(this.CursorTypeName) : this.CursorTypeName;
            String message = String.Format(Global.GetString("Unable to locate cursor type {0}.{1}."), type, name) +
                        Environment.NewLine;
            ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations._WarnInvalid, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
                            Global.ApplicationTitle, message, null, null);
            // Invalidates the list built with no schema and then the one for this type's schema.
            CursorTypeListTrl trl = new CursorTypeListTrl(Connection, null);
            trl.InvalidateCache();
            trl = new CursorTypeListTrl(Connection, CursorTypeSchema);
            trl.InvalidateCache();
            IsValid = false;
        }
    }

}
