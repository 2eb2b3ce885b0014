// Own code: the DDL scripter's options and interfaces (the scripter scripts objects of a model on demand).
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.Common.PlInterfaces.Scripter
{
    /// <summary>The scripter's options.</summary>
    /// <summary>What the last alter scripting produced (kept in ScripterOptionInd.ScriptGenerationType).</summary>
    public enum ScriptState
    {
        StateNone,
        /// <summary>Alter scripting started; no recreate was needed yet.</summary>
        StatePreScript,
        /// <summary>The object had to be dropped and created again.</summary>
        StateRecreate,
        /// <summary>A recreate was needed but not allowed: the full drop-and-create script was returned instead.</summary>
        StateFullDropAndCreate,
        // members the DB2 plug-in (055) uses
        Run = 4,
    }

    public enum ScripterOptionInd
    {
        ALL_OBJECTS,
        ALTER_OBJECT_INSTEAD_OF_RECREATE,
        ALTER_OPTION,
        AddCheckDataUtility,
        AddReorgUtility,
        AddRunstatsUtility,
        AddSchemaInName,
        AllUtilSettings,
        AllowReset,
        CNSScriptDrop,
        COLLECT_INDEX_STATS,
        ColumnDropRestrict,
        CreateRecoveryScript,
        DEFAULT_PATH,
        DEFAULT_QUALIFIER,
        DEFAULT_SCHEMA,
        DOE_MODE,
        DROPRESTRICT,
        DisplayFullNames,
        DropCascade,
        DropDependentObjectsWithForceDropOption,
        DropTemporaryTablesInLastScript,
        EMIT_CASCADE,
        EMIT_INCLUDE_IMPLICIT_SCHEMA_OBJECTS,
        EMIT_RESTRICT,
        EMIT_SYSIBM,
        EnableCopyB4Reorg,
        EnableExtendedFormat,
        EnableRunstats,
        FORCE_CAPITALS,
        FaillScriptIfRecreate,
        FindDependencies,
        ForceScriptRecreateIfMandatory,
        ForcedGrantsForPacL,
        GENERATE_CHECKDATA,
        GENERATE_DML_COMMANDS,
        GENERATE_PERMISSION_COMMANDS,
        GENERATE_RUNSTATS,
        GENERATE_RUNSTATS_ZOS,
        GenerateInArray,
        GenerateOriginalNameCommentExpanded,
        IGNORE_QUERIES,
        Identifiers,
        IncludeDependObjInd,
        ONLYALTER_MSG,
        OPT_PERMANENTGRANT,
        OPT_TERMINATOR,
        OnlyCollectIndexStatistics,
        PRESERVE_DATA,
        QUOTE_IDENTIFIERS,
        QUOTING_TYPE_,
        REMARK_DOE_UNSUPPORTED_FEATURES,
        REMOVE_GENERATED_COLUMNS_FROM_VIEWS,
        RecoverPath,
        RecreateScriptIfAlterImpossible,
        ReorgIndex,
        STATEMENT_TERMINATOR_,
        SUPPRESS_DEFAULTS,
        ScriptCurrentPath,
        ScriptCurrentSQLID,
        ScriptGenerationType,
        ScriptPermissionsUnderUsers,
        ScriptRecoverysFolder,
        ScriptSchema,
        ScriptState,
        ScriptSyncPoints,
        ShowOrphanPrivileges,
        StatementDelimiter,
        StatementTerminator,
        StoreProcOptions,
        TEMP_TABLES,
        TERMINATOR_CHAR,
        TerminationString,
        Terminator,
        TerminatorInd,
        USE_COMPLETE_DATA_TYPES,
        USE_COMPLETE_TIMESTAMPS,
        UTILITY_SETTINGS,
        UTILITY_USETEMPTABLES,
        UseAlterTableStatementForStandAloneObjectScripts,
        UseReorgType,
        UseTempTables,
        VIEW_OPTION,
        VIEW_OPTION_ZOS,
    }

    /// <summary>The scripter's option values.</summary>
    public interface IScripterPlSettings : ICNSPLSettings
    {
        void SetOption(ScripterOptionInd index, object value);
        object GetOption(ScripterOptionInd index);
        bool GetBoolean(ScripterOptionInd index);
    }

    /// <summary>Makes scripts of the objects of a model (the scripter's entry).</summary>
    public interface IScriptFactory
    {
    }
}
