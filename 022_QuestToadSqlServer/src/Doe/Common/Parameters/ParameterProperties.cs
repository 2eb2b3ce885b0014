/*
 * Keeps the editable settings of one procedure or function parameter on top of the inherited data
 * type properties, and derives from them which grid properties are shown or editable. The "use as
 * variable" flag decides whether a parameter is re-emitted as a local variable when
 * RemoveParamsDeclsAndGenerateOthers rewrites a procedure script from its parsed phrases.
 * GetScriptParametersExtendedProperties compares modified parameters with the originals to script
 * added, changed or dropped descriptions. InvalidateOwnTrls resets cached extended properties
 * after descriptions change. Equality and CompareTo compare all properties except those marked
 * CompareIgnore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing.Design;
using System.Linq;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.GlobalizedProperties.BaseObject;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Common.Attributes;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.Converters;
using Quest.Toad.SqlServer.Doe.Common.DataTypes;
using Quest.Toad.SqlServer.Doe.Common.Editors;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;
using Quest.Toad.SqlServer.Doe.StoredProcs;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.Trl.ExtendedProperties;
using Quest.Toad.Impl.Controls.Utils;
using Quest.Toad.SqlServer.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Utils;

namespace Quest.Toad.SqlServer.Doe.Common.Parameters
{
    /// <summary>
    /// Property-grid object for a single parameter. Setting ObjectType or the data type affects
    /// IsVarying and IsOutput, and the validator keeps DefaultValue and DefaultValueForScript in
    /// step.
    /// </summary>
    public sealed class ParameterProperties : DataTypeProperties, Quest.Toad.SqlServer.Doe.Utils.Interfaces.IToadObjectTyped, System.ICloneable, System.IComparable
    {
        #region Fields & Properties

        [Browsable(false)]
        [CompareIgnore]
        public IConnection Connection { get; set; }

        /// <summary>
        /// Defaults to true, so a parameter that has a data type starts out not being turned into a
        /// body variable.
        /// </summary>
        private bool _bNotUseAsVariableInBody = true;

        /// <summary>
        /// Built once per type from the CompareIgnore attributes and shared by all instances. The
        /// instance field below only holds a reference to this same list.
        /// </summary>
        private static IList<string> s_ilstCompareIgnorePropertiesNames_ParameterProperties = null;
        private IList<string> _ilstCompareIgnorePropertiesNames = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CompareIgnore]
        public override IList<string> CompareIgnorePropertiesNames
        {
            get
            {
                if (_ilstCompareIgnorePropertiesNames == null)
                {
                    // Borrows the shared static list instead of building one per instance.
                    _ilstCompareIgnorePropertiesNames = CompareIgnorePropertiesNames_ParameterProperties;
                }
                return _ilstCompareIgnorePropertiesNames;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private static IList<string> CompareIgnorePropertiesNames_ParameterProperties
        {
            get
            {
                if (s_ilstCompareIgnorePropertiesNames_ParameterProperties == null)
                {
                    // Reads the attributes of ParameterProperties, so properties such as
                    // Connection and ExtendedProperties are left out of property comparisons.
                    s_ilstCompareIgnorePropertiesNames_ParameterProperties = AttributesUtils.GetIgnoredPropertyNames(typeof(ParameterProperties));
                }
                return s_ilstCompareIgnorePropertiesNames_ParameterProperties;
            }
        }

        private string _sDatabaseName = null;
        [Browsable(false)]
        public string DatabaseName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _sDatabaseName; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _sDatabaseName = value; }
        }

        /// <summary>
        /// When true, NotUseAsVariableInBody reads true whatever its own flag holds, and its setter
        /// does nothing.
        /// </summary>
        private bool _sIsForcedNotUseAsVariableInBody = false;
        [Browsable(false)]
        public bool IsForcedNotUseAsVariableInBody
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _sIsForcedNotUseAsVariableInBody; }
            set
            {
                // Raises OnPropertiesUpdated only on a real change, so setting the same value
                // again does not refresh the grid.
                if (_sIsForcedNotUseAsVariableInBody != value)
                {
                    _sIsForcedNotUseAsVariableInBody = value;

                    OnPropertiesUpdated();
                }
            }
        }

        private ParseParameterPhrases _parsePhrases = null;
        [Browsable(false)]
        public ParseParameterPhrases ParsePhrases
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _parsePhrases; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _parsePhrases = value; }
        }

        [Browsable(true), GlobalizedCategory("Conversion"), GlobalizedName("Use"), PropertyOrder(10)]
        public bool NotUseAsVariableInBody
        {
            get
            {
                // True when forced, or when a data type exists and the flag is set. With DataType
                // null and no forcing it is false, so the parameter counts as used as a variable.
                return
                    IsForcedNotUseAsVariableInBody
                    ||
                    (DataType != null && _bNotUseAsVariableInBody);
            }
            set
            {
                // Writes are dropped while forced, while DataType is null, or when the value is
                // unchanged; only a real change raises OnPropertiesUpdated.
                if (!IsForcedNotUseAsVariableInBody && DataType != null && _bNotUseAsVariableInBody != value)
                {
                    _bNotUseAsVariableInBody = value;

                    OnPropertiesUpdated();
                }
            }
        }

        private string name;
        [Browsable(true), GlobalizedCategory("General"), GlobalizedName("Name"), PropertyOrder(10)]
        public string Name
        {
            get { return name; }
            set
            {
                // Every assignment through the property is filtered; the second constructor writes
                // the field directly and bypasses this filter.
                name = DoeUtils.RemoveForbiddenCharactersFromParameter(value);
            }
        }

        public const string Name_PropertyName = "Name";

        private string rv;
        [Browsable(true), GlobalizedCategory("Optional"), GlobalizedName("Default value"), PropertyOrder(90)]
        [TypeConverter(typeof(EditCollectionStringConverter))]
        public string DefaultValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return rv; }
            [System.Diagnostics.DebuggerStepThrough]
            set { rv = value; }
        }

        /// <summary>
        /// Form of the default used when scripting; the validator fills it from DefaultValue when
        /// it is left empty.
        /// </summary>
        private string _sDefaultValueForScript;
        [Browsable(false)]
        [TypeConverter(typeof(EditCollectionStringConverter))]
        public string DefaultValueForScript
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _sDefaultValueForScript; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _sDefaultValueForScript = value; }
        }

        [Browsable(true), GlobalizedCategory("Optional"), GlobalizedName("Description"), PropertyOrder(100)]
        public string Description { get; set; }

        /// <summary>
        /// Tells whether the description already existed on the server;
        /// GetScriptParametersExtendedProperties uses it to choose between add, update and drop.
        /// </summary>
        [Browsable(false)]
        public bool DescriptionDefined { get; set; }

        [Browsable(true), GlobalizedCategory("Optional"), GlobalizedName("Output parameter"), PropertyOrder(110)]
        [TypeConverter(typeof(BoolConverter))]
        [Editor(typeof(BoolEditor), typeof(UITypeEditor))]
        public bool IsOutput { get; set; }

        [GlobalizedCategory("Optional"), GlobalizedName("Varying"), PropertyOrder(120)]
        [TypeConverter(typeof(BoolConverter))]
        [Editor(typeof(BoolEditor), typeof(UITypeEditor)), ReadOnly(true)]
        public bool IsVarying { get; set; }

        private ToadObjectType _toadObjectType = ToadObjectType.Unknown;
        [Browsable(false)]
        public ToadObjectType ObjectType
        {
            get { return _toadObjectType; }
            set
            {
                _toadObjectType = value;
                // Changing the object type recalculates IsVarying and IsOutput, because both
                // depend on whether the owner is a stored procedure.
                CoordinatePropertiesValues();
            }
        }

        private ExtendedPropertiesPL _extendedPropertiesPL = null;
        [Browsable(false)]
        [CompareIgnore]
        public ExtendedPropertiesPL ExtendedProperties
        {
            get
            {
                if (_extendedPropertiesPL != null)
                {
                    // Every read resets the comparison style to Default before the list is handed
                    // out.
                    _extendedPropertiesPL.ComparisonStyle = EnumCollationComparisonStyle.Default;
                }
                return _extendedPropertiesPL;
            }
            set
            {
                if (_extendedPropertiesPL != value)
                {
                    _extendedPropertiesPL = value;
                }
            }
        }

        public const string NotUseAsVariableInBody_PropertyName = "NotUseAsVariableInBody";

        public const string DefaultValue_PropertyName = "DefaultValue";

        public const string DefaultValueForScript_PropertyName = "DefaultValueForScript";

        public const string IsVarying_PropertyName = "IsVarying";

        public const string IsOutput_PropertyName = "IsOutput";

        public const string Description_PropertyName = "Description";

        public const string ExtendedProperties_PropertyName = "ExtendedProperties";

        #endregion

        #region Methods

        public ParameterProperties()
            : base()
        {
            // IsOutput must be false before anything calls CoordinatePropertiesValues, which keeps
            // IsOutput only if it was already true.
            IsVarying = false;
            IsOutput = false;
            DescriptionDefined = false;
            Description = null;
            DefaultValue = null;
            Connection = null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="toadObjectType"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="defaultValue"></param>
        public ParameterProperties(ToadObjectType toadObjectType, string name, DataType type, string defaultValue)
            : base(type)
        {
            IsVarying = false;
            IsOutput = false;
            DescriptionDefined = false;
            Description = null;
            Connection = null;

            // Set after base(type) so CoordinatePropertiesValues sees the data type. For a stored
            // procedure cursor this turns IsVarying and IsOutput on.
            ObjectType = toadObjectType;
            // Stored straight into the field, so the Name setter's character filter is not applied
            // here.
            this.name = name;
            DefaultValue = defaultValue;
            DefaultValueForScript = defaultValue;
        }

        public override string ToString()
        {
            return Name;
        }

        public static bool Equals(ParameterProperties parameterProperties1, ParameterProperties parameterProperties2)
        {
            // Compares every property except the CompareIgnore ones; CompareTo relies on this.
            bool b = DoeUtils.EqualsByProperties(parameterProperties1, parameterProperties2, CompareIgnorePropertiesNames_ParameterProperties);
            return b;
        }

        public static StringBuilder RemoveParamsDeclsAndGenerateOthers(StringBuilder sb, SPProperties spProperties)
        {
            // Only parameters whose declaration was located by the parser take part; the rest are
            // left alone in the script text.
            ParameterProperties[] arrayParameterPhrases =
                Enumerable.ToArray<ParameterProperties>(
                    from paramPropPar in spProperties.Parameters
                    where paramPropPar.ParsePhrases != null
                    select paramPropPar);
            // Each parameter gives one phrase for its definition and, when it has one, a second
            // phrase for its default assignment. Offset.X is the start and Offset.Y is the length
            // within the source script.
            var allPhrases =
                
                (from paramPropPar in arrayParameterPhrases
                    select new { Parameter = paramPropPar, IsDefinition = true, Offset = paramPropPar.ParsePhrases.Definition.Offset }).
                Union
                (from paramPropPar in arrayParameterPhrases
                    where paramPropPar.ParsePhrases.DefaultAssigning != null
                    select new { Parameter = paramPropPar, IsDefinition = false, Offset = paramPropPar.ParsePhrases.DefaultAssigning.Offset });
            string sSourceScript = spProperties.ScriptDocumentToParse.Script;

            // End of the source text already copied or skipped. It is shared with the delegate and
            // advanced after each phrase.
            int nPrefixLength = 0;
            Action<ParameterProperties, bool, int, int> AddParameterVarDefinitionAccessAddParameterAssigning =
                delegate(ParameterProperties parameterPropertiesPar, bool bIsDefinitionPar, int nOffsetPar, int nLengthToRemovePar)
                {
                    string sVariableName;
                    char cPrefixLastChar;
                    // Copies the untouched source between the previous phrase and this one. For
                    // phrases at (10,7) and (30,4), it copies 0..10, skips 10..17, copies 17..30,
                    // skips 30..34, and the final Append copies 34 to the end.
                    sb.Append(sSourceScript, nPrefixLength, nOffsetPar - nPrefixLength);
                    // The phrase text is always skipped. A DECLARE or SET is written in its place
                    // only for parameters that become body variables.
                    if (!parameterPropertiesPar.NotUseAsVariableInBody)
                    {
                        sVariableName = '@' + parameterPropertiesPar.Name;
                        if (bIsDefinitionPar)
                        {
                            // The declaration reuses the parameter's own type text. It carries the
                            // script default only when no separate default-assignment phrase
                            // exists; otherwise that phrase produces a SET.
                            ScriptUtils.GetScriptDeclareVariable(sb, spProperties.ScriptOptions, spProperties.SSPlatforms, sVariableName,
                                sSourceScript.Substring(parameterPropertiesPar.ParsePhrases.TypeDefinition.Offset.X, parameterPropertiesPar.ParsePhrases.TypeDefinition.Offset.Y),
                                parameterPropertiesPar.ParsePhrases.DefaultAssigning == null ? parameterPropertiesPar.DefaultValueForScript : null);
                        }
                        else
                        {
                            ScriptUtils.GetScriptSetVariable(sb, spProperties.ScriptOptions, spProperties.SSPlatforms, sVariableName, parameterPropertiesPar.DefaultValueForScript);
                        }
                        // If the character right after the removed phrase is neither whitespace
                        // nor the command delimiter, a line break is added so the following source
                        // does not run into the generated statement.
                        if (nLengthToRemovePar < sSourceScript.Length)
                        {
                            cPrefixLastChar = sSourceScript[nLengthToRemovePar];
                            if (!char.IsWhiteSpace(cPrefixLastChar) && cPrefixLastChar.ToString(global::System.Globalization.CultureInfo.InvariantCulture) != ScriptUtils.Delimiter_CommandEnd) sb.AppendLine();
                        }
                    }
                    // The next copy starts after the removed phrase. This also happens when
                    // nothing was generated, so the declaration is dropped either way.
                    nPrefixLength = nLengthToRemovePar;
                };

            // Phrases must be processed in ascending start order, or the copy ranges would overlap
            // or run backwards.
            foreach (var vPhrase in allPhrases.OrderBy((vPhrasePar) => vPhrasePar.Offset.X))
            {
                int nStart = vPhrase.Offset.X;
                AddParameterVarDefinitionAccessAddParameterAssigning(vPhrase.Parameter, vPhrase.IsDefinition, nStart, nStart + vPhrase.Offset.Y);
            }

            sb.Append(sSourceScript, nPrefixLength, sSourceScript.Length - nPrefixLength);
            // Any text already in sb before the call is kept, but the whole result is trimmed
            // together with the rewritten script.
            string sb_str = sb.ToString();
            sb.Length = 0;
            sb.Append(sb_str.Trim());
            return sb;
        }

        public static void GetScriptParametersExtendedProperties(
            StringBuilder script,
            IEnumerable<ParameterProperties> ilstParametersModified,
            IEnumerable<ParameterProperties> ilstParametersOriginal,
            ToadObjectType toadObjectType,
            string sName,
            string sOwnerName,
            string sDatabaseName,
            EnumActionType enumActionType,
            IConnection iconnection,
            ScriptOptions scriptOptions)
        {
            // When extended properties are disabled, nothing is appended to the script.
            if (scriptOptions.ExtendedPropertiesEnabled)
            {
                ExtendedPropsObjectInfo extendedPropsObjectInfo = null;
                string sValueOld;
                bool bDescriptionDefined;
                string sParameterName;
                foreach (ParameterProperties vParameterModified in ilstParametersModified)
                {

                    bDescriptionDefined = false;
                    sValueOld = String.Empty;
                    // A parameter with no original of the same name is treated as having no
                    // previous description, so a non-empty description is scripted as an add.
                    if (ilstParametersOriginal != null)
                    {
                        foreach (ParameterProperties vParameterOriginal in ilstParametersOriginal)
                        {
                            // Matches by database object name comparison, where 0 means the same
                            // name. Only the first match is used.
                            if (0 == DoeUtils.CompareDBObjectsNames(vParameterOriginal.Name, vParameterModified.Name))
                            {
                                bDescriptionDefined = vParameterOriginal.DescriptionDefined;
                                sValueOld = vParameterOriginal.Description;
                                break;
                            }
                        }
                    }

                    // Only stored procedures and scalar functions set the info object. For any
                    // other type it stays null and the parameter is skipped.
                    if (toadObjectType == ToadObjectType.StoredProcedure)
                    {
                        extendedPropsObjectInfo = ExtendedPropsObjectInfo.GetProcedureParameterInfo(
                            iconnection,
                            sDatabaseName, sOwnerName, sName,
                            DoeUtils.ConvertToParameterNameString(vParameterModified.Name));
                    }
                    else if (toadObjectType == ToadObjectType.ScalarFunction)
                    {
                        extendedPropsObjectInfo = ExtendedPropsObjectInfo.GetFunctionParameterInfo(
                            iconnection,
                            sDatabaseName, sOwnerName, sName,
                            DoeUtils.ConvertToParameterNameString(vParameterModified.Name));
                    }

                    // The object info variable is declared outside the loop. For a given call
                    // ToadObjectType never changes, so either every parameter gets info or every
                    // parameter is skipped.
                    if (extendedPropsObjectInfo == null)
                    {
                        continue;
                    }

                    extendedPropsObjectInfo.ScriptOptions = scriptOptions;

                    // Previously defined: an emptied description is dropped, and a changed one is
                    // updated. Not defined: only a non-empty description is added. For example, an
                    // original "x" with a new "" gives a drop, and an original "x" with a new "x"
                    // gives nothing.
                    if (bDescriptionDefined)
                    {
                        if (String.IsNullOrEmpty(vParameterModified.Description))
                        {
                            script.AppendLine().Append(extendedPropsObjectInfo.DropScript(
                                iconnection, ExtendedPropertiesPL.DescriptionKeyName));
                        }
                        else if (!String.IsNullOrEmpty(vParameterModified.Description) && vParameterModified.Description != sValueOld)
                        {
                            script.AppendLine().Append(extendedPropsObjectInfo.UpdateScript(
                                iconnection, ExtendedPropertiesPL.DescriptionKeyName, vParameterModified.Description));
                        }
                    }
                    else if (!String.IsNullOrEmpty(vParameterModified.Description))
                    {
                        script.AppendLine().Append(extendedPropsObjectInfo.AddScript(
                            iconnection, ExtendedPropertiesPL.DescriptionKeyName, vParameterModified.Description));
                    }

                    sParameterName = String.Empty;
                    if (vParameterModified.ExtendedProperties != null)
                    {
                        // Other extended properties of the parameter are scripted through the same
                        // object info and appended only when the generated text is not empty.
                        sParameterName = vParameterModified.ExtendedProperties.GenerateScript(false, extendedPropsObjectInfo);
                    }
                    if (sParameterName.Length > 0)
                    {
                        script.AppendLine().Append(sParameterName);
                    }
                }
            }
        }

        public static void InvalidateOwnTrls(DBObjectIDStruct dbObjectIDStruct, ParametersCollection parametersCollectionTarget, ParametersCollection parametersCollectionOriginal, IConnection iconnection)
        {
            // Azure connections are skipped entirely, so no cache entry is invalidated there.
            if (!global::Quest.Toad.SqlServer.Common.Utils.IsAzure(iconnection))
            {
                foreach (ParameterProperties vParameterTarget in parametersCollectionTarget)
                {
                    // A target parameter with no counterpart in the original collection (index -1)
                    // is ignored.
                    int nIndex = parametersCollectionOriginal.IndexOf(vParameterTarget);
                    if (nIndex >= 0 && !String.Equals(vParameterTarget.Description, parametersCollectionOriginal[nIndex].Description))
                    {
                        ExtendedPropsObjectInfo extendedPropsObjectInfo = null;
                        // Scalar functions use function parameter info; every other object type is
                        // treated as a procedure. The parameter name is passed as null.
                        if (dbObjectIDStruct.ObjectType == ToadObjectType.ScalarFunction)
                        {
                            extendedPropsObjectInfo = ExtendedPropsObjectInfo.GetFunctionParameterInfo(iconnection,
                                dbObjectIDStruct.DatabaseName, dbObjectIDStruct.SchemaName, dbObjectIDStruct.ObjectName,
                                null);
                        }
                        else
                        {
                            extendedPropsObjectInfo = ExtendedPropsObjectInfo.GetProcedureParameterInfo(iconnection,
                                dbObjectIDStruct.DatabaseName, dbObjectIDStruct.SchemaName, dbObjectIDStruct.ObjectName,
                                null);
                        }
                        var trlExtendedProps = ExtendedPropertiesListTrl.GetExtendedPropertiesListTrl(iconnection, extendedPropsObjectInfo);
                        // The location is invalidated once and the loop stops, so a single changed
                        // description is enough to refresh the object's cached extended
                        // properties.
                        Quest.Toad.Cache.LiveCache.InvalidateCache(trlExtendedProps.Location, true);
                        break;
                    }
                }
            }
        }

        #endregion

        #region GlobalizedObject

        protected override void CalculateVisible()
        {
            // Cursor parameters cannot have a default, so DefaultValue is hidden for them.
            bool bDataTypeStandardCursor = DataType != null && DataType.DataTypeStandard == EnumDataTypeStandard.cursor_;

            SetVisible(DefaultValue_PropertyName, !bDataTypeStandardCursor);

            // Varying is shown only for stored procedure cursor parameters, the only case in which
            // CoordinatePropertiesValues can set it.
            SetVisible(IsVarying_PropertyName, ObjectType == ToadObjectType.StoredProcedure && bDataTypeStandardCursor);

            SetVisible(IsOutput_PropertyName, ObjectType == ToadObjectType.StoredProcedure);

            SetVisible(Description_PropertyName, true);

            SetVisible(ExtendedProperties_PropertyName, true);

            base.CalculateVisible();
        }

        protected override void CalculateEditable()
        {
            // The switch itself is locked while IsForcedNotUseAsVariableInBody holds, which
            // matches its setter ignoring writes.
            SetEditable(NotUseAsVariableInBody_PropertyName, !IsForcedNotUseAsVariableInBody);

            // Parameters kept as parameters stay editable. Otherwise, when the parameter becomes a
            // body variable, every property including the inherited type fields is locked, and the
            // base editability is not applied.
            if (NotUseAsVariableInBody)
            {
                SetEditable(Name_PropertyName, true);

                SetEditable(Description_PropertyName, true);

                SetEditable(IsVarying_PropertyName, true);

                SetEditable(ExtendedProperties_PropertyName, true);

                // True for any data type except cursor, ntext, text and image; output is editable
                // only for stored procedures with one of these types.
                bool bDataTypeStandardIsCoursor = DataType != null &&
                                                  DataType.DataTypeStandard != EnumDataTypeStandard.cursor_ &&
                                                  DataType.DataTypeStandard != EnumDataTypeStandard.ntext_ &&
                                                  DataType.DataTypeStandard != EnumDataTypeStandard.text_ &&
                                                  DataType.DataTypeStandard != EnumDataTypeStandard.image_;

                SetEditable(IsOutput_PropertyName, ObjectType == ToadObjectType.StoredProcedure && bDataTypeStandardIsCoursor);

                // A varying stored procedure parameter cannot take a default.
                SetEditable(DefaultValue_PropertyName, (ObjectType != ToadObjectType.StoredProcedure) || (!IsVarying));

                base.CalculateEditable();
            }
            else
            {
                SetEditable(DataType_PropertyName, false);
                SetEditable(Length_PropertyName, false);
                SetEditable(Precision_PropertyName, false);
                SetEditable(Scale_PropertyName, false);
                SetEditable(Name_PropertyName, false);
                SetEditable(DefaultValue_PropertyName, false);
                SetEditable(Description_PropertyName, false);
                SetEditable(IsOutput_PropertyName, false);
                SetEditable(IsVarying_PropertyName, false);
                SetEditable(ExtendedProperties_PropertyName, false);
            }
        }

        protected override void CoordinatePropertiesValues()
        {
            bool bDataTypeStandardIndicator = false;
            bool bDataTypeStandardIsCoursor = false;

            // Outside stored procedures, or without a data type, both flags stay false, so
            // IsVarying and IsOutput are cleared.
            if (DataType != null && ObjectType == ToadObjectType.StoredProcedure)
            {
                // Only a cursor whose DataTypeStandardIndicator is set counts, and it forces both
                // IsVarying and IsOutput on.
                bDataTypeStandardIndicator = DataType.DataTypeStandardIndicator &&
                                             DataType.DataTypeStandard == EnumDataTypeStandard.cursor_;
                bDataTypeStandardIsCoursor = DataType.DataTypeStandard != EnumDataTypeStandard.ntext_ &&
                                             DataType.DataTypeStandard != EnumDataTypeStandard.text_ &&
                                             DataType.DataTypeStandard != EnumDataTypeStandard.image_;
            }

            IsVarying = bDataTypeStandardIndicator;
            // An existing IsOutput survives unless the type is ntext, text or image. For example,
            // an int output stays output, a text output loses it, and an indicated cursor becomes
            // output even if it was not.
            IsOutput = (IsOutput && bDataTypeStandardIsCoursor) || bDataTypeStandardIndicator;
        }

        public override bool AssignFrom(GlobalizedObject globalizedObject)
        {
            // The parameter-specific copy runs only when the base copy succeeded.
            bool b = base.AssignFrom(globalizedObject);
            if (b)
            {
                DoeUtils.CopyProperties(globalizedObject, this, typeof(ParameterProperties));
                // The cast requires the source to be a ParameterProperties.
                ParameterProperties parameterPropertiesLocalObject = (ParameterProperties)globalizedObject;
                if (parameterPropertiesLocalObject.ExtendedProperties != null)
                {
                    // Gives this object its own extended properties list, initialized from the
                    // source's list instead of sharing that instance.
                    ExtendedProperties = new ExtendedPropertiesPL();
                    ExtendedProperties.Initialize(parameterPropertiesLocalObject.ExtendedProperties);
                }
            }
            return b;
        }

        public override void ActivatePropertiesValidator()
        {
            // Removing before adding keeps the handler attached at most once, however often this
            // method is called.
            ValueValidating -= OnValidateValue;
            ValueValidating += OnValidateValue;
        }

        private static string OnValidateValue(object oSender, string propName, ref object oValueActual, object oValueOld, CancelEventArgs cancelEventArgs)
        {
            string sError = null;
            string sValueActual = oValueActual as string;

            ParameterProperties parameterPropertiesLocal = (ParameterProperties)oSender;

            switch (propName)
            {
                case DefaultValue_PropertyName:
                    // Reacts only when the new default differs from the scripted default, which
                    // avoids re-entering when the deferred update below writes DefaultValue back.
                    if (sValueActual != parameterPropertiesLocal.DefaultValueForScript)
                    {
                        // Visibility is recalculated first so the check below uses the current
                        // data type, for example hidden for cursors.
                        parameterPropertiesLocal.CalculateVisible();
                        if (parameterPropertiesLocal.GetVisible(DefaultValue_PropertyName) && parameterPropertiesLocal.GetVisible(DefaultValueForScript_PropertyName))
                        {
                            // Only the DEFAULT keyword passes through unchanged; any other value
                            // becomes null, so the script form is rebuilt from DefaultValue.
                            string sValueActualLocal =
                                DoeUtils.CompareOrdinalStrings(sValueActual, ConstStrings.SqlKeyWord_DEFAULT, true) != 0
                                ? null
                                : sValueActual;
                            // Posted through Global.BeginInvoke instead of running inside the
                            // current validation. It sets the script value first and then copies
                            // the result back into DefaultValue.
                            Global.BeginInvoke((Action<ParameterProperties, string>)
                                delegate(ParameterProperties parameterPropertiesPar, string sValue)
                            {
                                parameterPropertiesPar.SetValue(DefaultValueForScript_PropertyName, sValue);
                                parameterPropertiesPar.SetValue(DefaultValue_PropertyName, parameterPropertiesPar.DefaultValueForScript);
                            }, parameterPropertiesLocal, sValueActualLocal);
                        }
                    }
                    break;

                case DefaultValueForScript_PropertyName:
                    // An empty script value is replaced, through the ref parameter, by
                    // DefaultValue enclosed for the parameter's data type, connection and
                    // database. Without a data type the empty value is kept.
                    if (string.IsNullOrEmpty(sValueActual) && !string.IsNullOrEmpty(parameterPropertiesLocal.DefaultValue) && parameterPropertiesLocal.DataType != null)
                    {
                        oValueActual = DoeUtils.EncloseInScriptStringSmart(
                            parameterPropertiesLocal.DefaultValue,
                            parameterPropertiesLocal.Connection,
                            parameterPropertiesLocal.DatabaseName,
                            parameterPropertiesLocal.DataType.DataTypeStandard);
                    }
                    break;
            }

            return sError;
        }

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                // Detaches the validator attached by ActivatePropertiesValidator before the base
                // class disposes.
                ValueValidating -= OnValidateValue;
            }
            base.Dispose(bDisposing);
        }

        #endregion

        #region ICloneable members

        public object Clone()
        {
            // The constructor supplies type, name and default; AssignFrom then copies the
            // remaining properties and a separate extended properties list.
            ParameterProperties parameterProperties = new ParameterProperties(ObjectType, Name, DataType, DefaultValue);
            parameterProperties.AssignFrom(this);
            return parameterProperties;
        }

        #endregion

        #region IComparable members

        public override int CompareTo(object obj)
        {
            int n = base.CompareTo(obj);

            if (n != 0)
            {
                return n;
            }

            ParameterProperties parameterPropertiesTarget = (ParameterProperties)obj;

            // Once the base comparison ties, this returns only 0 or 1, so it tells equal from
            // different but gives no ordering.
            int nEquals = Equals(this, parameterPropertiesTarget) ? 0 : 1;

            return nEquals;
        }

        #endregion
    }
}
