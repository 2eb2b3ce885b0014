/*
 * Builds the CREATE script for a CLR user-defined function or aggregate, optionally preceded by
 * scripts for the user-defined data types its return value and parameters use, and for the rules
 * and defaults bound to those types. The function's properties come from a UDFSqlObject that
 * InitDoeObject creates through ReloadObjectProperties; when a background load finishes, its
 * LoadDone event calls Update. GetScriptFromDoeObject then reads those properties, collects the
 * dependencies and appends their scripts before the function's own script. The
 * ANSI_NULLS/QUOTED_IDENTIFIER text goes into a separate field of the result. Several flags on the
 * caller's ScriptOptions are changed along the way and are not all restored.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Db;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.ChangeControl;
using Quest.Toad.SqlServer.Doe.Common.Parameters;
using Quest.Toad.SqlServer.Doe.UDF;
using Quest.Toad.SqlServer.Doe.UDT;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Trl.Defaults;
using Quest.Toad.SqlServer.Trl.Rules;
using Quest.Toad.SqlServer.Trl.Uddts;
using Quest.Toad.Trl;
using EnumScriptType = Quest.Toad.SqlServer.Doe.Common.Enums.EnumScriptType;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Common;
using System.Collections.Specialized;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    /// <summary>
    /// Provides script for CLR UDFs, aggregates and table-valued functions.
    /// </summary>
	public class UdfCLRObjectScriptTrl : BaseObjectScriptTrl
	{
        /// <summary>
        /// Properties loader for the function; it is replaced as a whole by ReloadObjectProperties,
        /// which also moves the LoadDone subscription to the new instance.
        /// </summary>
        private UDFSqlObject _udfSqlObject;

        public UdfCLRObjectScriptTrl(string trlPath, IConnection iconn) : base(trlPath, iconn) { }

        /// <summary>
        /// Resolves the script location from the base object's location first, then constructs the
        /// script object on it.
        /// </summary>
        public static UdfCLRObjectScriptTrl GetUdfCLRObjectScriptTrl(string trlBaseObject, IConnection connection)
        {
            string trlPath = GetObjectScriptTrlLocation(trlBaseObject);
            return new UdfCLRObjectScriptTrl(trlPath, connection);
        }

        #region BaseObjectScriptTrl implementation
        public override ToadObjectType ObjectType { get { return ToadObjectType.UDF; } }

        public override ITrl BaseTrl
        {
            get
            {
                // Looked up again on every access, from the parsed database (Schema), owner
                // (Extra[1]) and function name; IsCLR and IsEncrypted read their flags from this
                // UdfTrl's data.
                return UdfTrl.GetTrl(Connection, Parser.Schema, Parser.Extra[1], Parser.DatabaseObject);
            }
        }

        public override bool? IsCLR { get { return ((UdfTrlData)((UdfTrl)BaseTrl).Data).IsCLRType; } }

        public override bool? IsEncrypted { get { return ((UdfTrlData)((UdfTrl)BaseTrl).Data).IsEncrypted; } }

        public override ExtendedPropsObjectInfo ExtendedPropInfo
        {
            get
            {
                // Loads the properties synchronously (false) when none exist yet, so IsAggregate
                // can be read; an aggregate and a function use different extended-property info.
                if (SqlObject == null) { ReloadObjectProperties(false); }
                return SqlObject.PropertiesTarget.IsAggregate ?
                    ExtendedPropsObjectInfo.GetAggregateInfo(Connection, Parser.Schema, Parser.Extra[1], Parser.DatabaseObject) :
                    ExtendedPropsObjectInfo.GetFunctionInfo(Connection, Parser.Schema, Parser.Extra[1], Parser.DatabaseObject);

            }
        }  
        #endregion

        #region UDFDoeObject things

        protected override bool IsNeedDescriptionScript
        {
            get
            {
                return true;
            }
        }

        UDFSqlObject SqlObject
        {
            get { return _udfSqlObject; }
            set { _udfSqlObject = value; }
        }

        /// <summary>
        /// The base runs first. A new loader is created when none exists or when loading in the
        /// foreground, so a foreground call always reloads while background calls reuse the pending
        /// loader. IsReady may be false after a background start; LoadDone then calls Update.
        /// </summary>
        protected override bool InitDoeObject(ScriptOptions scriptOptions, bool bBackgroundIfCan)
        {
            base.InitDoeObject(scriptOptions, bBackgroundIfCan);
            if (SqlObject == null || !bBackgroundIfCan)
            {
                ReloadObjectProperties(bBackgroundIfCan);
            }
            return SqlObject.IsReady;
        }

        private void ReloadObjectProperties(bool bBackgroundIfCan)
        {
            // Detaching from the discarded loader keeps its late LoadDone from calling Update.
            if (SqlObject != null)
                SqlObject.LoadDone -= OnProperties_LoadDone;
            SqlObject = new UDFSqlObject(((UdfTrl)BaseTrl).Location, EnumActionType.CreateLike, BaseTrl.Connection, bBackgroundIfCan);
            SqlObject.LoadDone += OnProperties_LoadDone;
        }

        protected override ScriptClass GetScriptFromDoeObject(ScriptOptions scriptOptions)
        {
            //Process dependent uddts
            StringBuilder sb = new StringBuilder();
            // Rules and defaults follow the UDDT switch, since they are only found through the
            // dependent types collected below.
            scriptOptions.ScriptRulesEnabled = scriptOptions.ScriptUddtsEnabled;
            scriptOptions.ScriptDefaultsEnabled = scriptOptions.ScriptUddtsEnabled;
            UDFCLRPropertiesData properties = (UDFCLRPropertiesData)SqlObject.PropertiesTarget;

            if (scriptOptions.ScriptUddtsEnabled)
            {
                List<DbObject> dependentUddtNames = new List<DbObject>();
                List<DbObject> rules = new List<DbObject>();
                List<DbObject> defaults = new List<DbObject>();
                // A return type without the standard indicator is a user type, recorded by owner
                // and name.
                if (!properties.ReturnValue.DataType.DataTypeStandardIndicator)
                {
                    DbObject.AddObjectToList(dependentUddtNames, properties.ReturnValue.DataType.UdtOwner, properties.ReturnValue.DataType.UdtName);
                }
                foreach (object o in properties.Parameters)
                {
                    // A parameter may be either the new or the old properties class; when the
                    // first cast gives null, the else branch uses the old one.
                    ParameterProperties pParameter = o as ParameterProperties;
                    ParameterPropertiesOld pTmpParameter = o as ParameterPropertiesOld;
                    if (null != pParameter)
                    {
                        if (!pParameter.DataType.DataTypeStandardIndicator)
                        {
                            DbObject.AddObjectToList(dependentUddtNames, pParameter.DataType.UdtOwner, pParameter.DataType.UdtName);
                        }
                    }
                    else if (!pTmpParameter.DataType.DataTypeStandardIndicator)
                    {
                        DbObject.AddObjectToList(dependentUddtNames, pTmpParameter.DataType.UdtOwner, pTmpParameter.DataType.UdtName);
                    }
                }

                foreach (DbObject dep in dependentUddtNames)
                {
                    // Loads each dependent type's properties to find its bound rule and default;
                    // one is recorded only when both its name and its owner are non-empty.
                    UddtTrl uddtTrl = UddtTrl.GetUddtTrl(Connection, Parser.Schema, dep.ObjectOwner, dep.ObjectName);
                    UdtProperties udtProps = new UdtProperties(uddtTrl, Connection, EnumActionType.CreateLike);
                    if (!string.IsNullOrEmpty(udtProps.RuleName) && !string.IsNullOrEmpty(udtProps.RuleOwner))
                    {
                        DbObject.AddObjectToList(rules, udtProps.RuleOwner, udtProps.RuleName);
                    }
                    if (!string.IsNullOrEmpty(udtProps.DefaultName) && !string.IsNullOrEmpty(udtProps.DefaultOwner))
                    {
                        DbObject.AddObjectToList(defaults, udtProps.DefaultOwner, udtProps.DefaultName);
                    }
                }
                // Scripts are appended as rules, then defaults, then types, and the function last,
                // so each object it references precedes it in the output.
                if (scriptOptions.ScriptRulesEnabled)
                {
                    foreach (DbObject rul in rules)
                    {
                        var ruleLoc = RuleTrl.GetRuleTrlLocation(Connection, Parser.Schema, rul.ObjectOwner, rul.ObjectName);
                        var ruleTrl = RuleObjectScriptTrl.GetRuleObjectScriptTrl(ruleLoc, Connection);
                        sb.AppendLine(ruleTrl.GetScript(scriptOptions));
                    }
                }
                if (scriptOptions.ScriptDefaultsEnabled)
                {
                    // Bindings are switched off only while scripting defaults and then restored,
                    // so the caller's setting survives this loop.
                    var bindingsEnabled = scriptOptions.BindingsEnabled;
                    scriptOptions.BindingsEnabled = false;
                    foreach (DbObject rul in defaults)
                    {
                        var defaultLoc = DefaultTrl.GetDefaultTrlLocation(Connection, Parser.Schema, rul.ObjectOwner, rul.ObjectName);
                        var defaultTrl = DefaultObjectScriptTrl.GetDefaultObjectScriptTrl(defaultLoc, Connection);
                        sb.AppendLine(defaultTrl.GetScript(scriptOptions));
                    }
                    scriptOptions.BindingsEnabled = bindingsEnabled;
                }
                // Cleared before the type scripts and never restored, so the caller's options
                // leave this method with defaults scripting off.
                scriptOptions.ScriptDefaultsEnabled = false;
                if (scriptOptions.ScriptUddtsEnabled)
                {
                    foreach (DbObject udt in dependentUddtNames)
                    {
                        var uddtLoc = UddtTrl.GetUddtTrlLocation(Connection, Parser.Schema, udt.ObjectOwner, udt.ObjectName);
                        var uddtTrl = UddtObjectScriptTrl.GetUddtObjectScriptTrl(uddtLoc, Connection);
                        sb.AppendLine(uddtTrl.GetScript(scriptOptions));
                    }
                }
            }
            
            // CreateMask() with no argument is the lowest bit, which is set from
            // ScriptForScriptPage. For example, format value 6 with ScriptForScriptPage true
            // becomes 7, and 7 with false becomes 6.
            BitVector32 formatFlags = new BitVector32((int)scriptOptions.ScriptFormatType);
            formatFlags[BitVector32.CreateMask()] = scriptOptions.ScriptForScriptPage;
            scriptOptions.ScriptFormatType = (EnumScriptFormatTypes)formatFlags.Data;
            sb.AppendLine(SqlObject.GetScript(null, scriptOptions));
            ScriptClass result = new ScriptClass(sb);
            // The builder is emptied after the result is built and reused, so the
            // ANSI_NULLS/QUOTED_IDENTIFIER text holds none of the object script.
            sb.Length = 0;
            result.AnsiNullsAndQIScript = UDFSqlObject.GetAnsiNullsQuotedIdentifierScript(sb, SqlObject, scriptOptions).ToString();
            return result;
        }
        protected override StringBuilder GetIfExistsClause(StringBuilder sb)
        {
            // The existence check is built from the loaded object id and the target platforms, so
            // the properties must already be loaded.
            return UDFSqlObject.GetIfExistsClause(sb, SqlObject.PropertiesTarget.ObjectId,
                                                   SqlObject.PropertiesTarget.SSPlatforms);
        }
        #endregion

        /// <summary>
        /// Refreshes once the background property load completes.
        /// </summary>
        void OnProperties_LoadDone(object sender, System.Windows.RoutedEventArgs e)
        {
            Update();
        }
    }
}
