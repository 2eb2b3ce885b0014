using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    /// <summary>
    /// Base for LUW utility generators; holds the pairs and action type, and derives the root
    /// manager, settings and file naming rules from the first pair.
    /// </summary>
    public abstract class LuwUtilitieModel<T> : UtilitieModel<T>
    {

        /// <summary>
        /// The format constants are compared by value in the FileExtension switch, so renaming one
        /// changes which extension it maps to.
        /// </summary>
        private const string _importTypeFile = "IMPORT";

        private const string _exportTypeFile = "EXPORT";

        private const string _exportTypeDelFile = "EXPORTDEL";

        private const string _exportTypeMessage = "MESSAGE";

        /// <summary>
        /// List of the pars to generate script
        /// </summary>
        protected internal IList<ICNSPair> Pairs { get; private set; }

        /// <summary>
        /// Type of the utilitie
        /// </summary>
        public ScriptActionType ActionType { get; private set; }

        /// <summary>
        /// RootManager
        /// </summary>
        public ICNSRootManager RootManager => Pairs[0].RootManager;

        /// <summary>
        /// .ixf file
        /// </summary>
        public string ImportTypeFile => _importTypeFile;
        /// <summary>
        /// .ixf file
        /// </summary>
        public string ExportTypeFile => _exportTypeFile;
        /// <summary>
        /// .del file
        /// </summary>
        public string ExportTypeDelFile => _exportTypeDelFile;
        /// <summary>
        /// .txt file
        /// </summary>
        public string ExportTypeMessage => _exportTypeMessage;

        /// <summary>
        /// .ixf path
        /// </summary>
        public string IxfFile => "ixf";
        /// <summary>
        /// .del path
        /// </summary>
        public string DelFile => "del";

        /// <summary>
        /// .txt path
        /// </summary>
        public string MsgFile => "txt";

        /// <summary>
        /// String var that gets name from %PATH_VAR%
        /// </summary>
        public string PathVar => "%DATA_PATH%";

        /// <summary>
        /// Settings of the utilities templates
        /// </summary>
        public UtilTemplateSettings TemplateSettings => RootManager.PLSettings.GetOption(PlOptionIdx.UtilTemplateSettings) as UtilTemplateSettings;

        
        /// <summary>
        /// If database is not partitioned, all paths not useful
        /// </summary>
        public bool IsDatabasePartition
        {
            get
            {
                // A live first-server connection with no partition numbers means a non-partitioned
                // database for actions that read the first server.
                if ((RootManager.ServerFirst as CNS2Database).Connection.Connection != null && (RootManager.ServerFirst as CNS2Database).PartitionsNumbers.Count == 0)
                {
                    if (ActionType == ScriptActionType.UtilitiesExportSchema ||
                        ActionType == ScriptActionType.UtilitiesMigrateData)
                    {
                        return false;
                    }
                }

                // Export actions that read the execution server decide partitioning from that
                // server instead.
                if ((RootManager.ServerForExecute as CNS2Database).PartitionsNumbers.Count == 0)
                {
                    if (ActionType == ScriptActionType.UtilitiesExportStateData ||
                        ActionType == ScriptActionType.UtilitiesExportSchemaData)
                    {
                        return false;
                    }
                }

                // Any combination not matched above counts as partitioned, so the default leans
                // toward the load-oriented path.
                return true;
            }
        }

        /// <summary>
        /// Pairs must hold at least one element, since RootManager reads Pairs[0] and the trace
        /// below already calls it.
        /// </summary>
        protected LuwUtilitieModel(IList<ICNSPair> pairsList, ScriptActionType actionType)
        {
            Pairs = pairsList;
            ActionType = actionType;
            Trace.TraceInformation($"Utilitie '{actionType}'");
            Trace.TraceInformation($"Database '{RootManager.DBType}'");
            Trace.TraceInformation($"Total pairs '{pairsList.Count}'");
        }

        /// <summary>
        /// Return object with detailed info about specified columns
        /// </summary>
        /// <param name="table">node for processing</param>
        /// <returns></returns>
        public TableColumnsOptions FillColumnsOptions(ICNSNode table)
        {
            // Only CNS2Table nodes carry column details; any other node type fails here with an
            // exception rather than returning empty options.
            CNS2Table cnsTable = table as CNS2Table;
            if (cnsTable == null)
            {
                Trace.TraceError("Can't cast table to CNS2Table");
                throw new ArgumentNullException();
            }

            var resultOptions = new TableColumnsOptions();
            foreach (CNS2Column column in cnsTable.Columns)
            {
                if (column == null)
                {
                    Trace.TraceError("Can't cast column to CNS2Column");
                    throw new ArgumentNullException("Can't cast column to type CNS2Column");
                }

                // Each flag is set once and then skipped, so only the first matching column is
                // traced.
                if (!resultOptions.IsHiddenColumn && column.Hidden)
                {
                    resultOptions.IsHiddenColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an Hidden ({column.Name}) column");
                }
                
                if (!resultOptions.IsXmlColumn && column.Datatype.TypeInd == DataTypeInd.Xml)
                {
                    resultOptions.IsXmlColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an Xml ({column.Name}) column");
                }

                // Because && binds tighter than ||, graphic and binary LOB columns re-enter this
                // block even after the flag is set.
                if (!resultOptions.IsLobColumn && column.Datatype.TypeInd == DataTypeInd.Character_LOB ||
                    column.Datatype.TypeInd == DataTypeInd.Dbcs_Graphic_LOB ||
                    column.Datatype.TypeInd == DataTypeInd.Binary_LOB)
                {
                    resultOptions.IsLobColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an Lob ({column.Name}) column");
                }

                // Same precedence here: any column with a sequence enters the block regardless of
                // the flag.
                if (!resultOptions.IsIdentityColumn && column.Identity || column.IdSequence != null)
                {
                    resultOptions.IsIdentityColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an Identity ({column.Name}) or sequence column");
                }

                if (!resultOptions.IsAlwGeneratedColumn && column.GeneratedAlways)
                {
                    resultOptions.IsAlwGeneratedColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an Always generated ({column.Name}) column");
                }
                
                // Unlike the other flags, this one is set for every generated column and is not
                // part of the early-exit check below.
                if (column.GenerateType != CNS2Column.GenerateTypeInd.None)
                {
                    resultOptions.IsGeneratedColumn = true;
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has an generated ({column.Name}) column");
                }

                // Stop scanning once every tracked flag is set, since later columns cannot change
                // the result.
                if (resultOptions.IsAlwGeneratedColumn && resultOptions.IsHiddenColumn && resultOptions.IsIdentityColumn
                    && resultOptions.IsLobColumn && resultOptions.IsXmlColumn)
                {
                    Trace.TraceInformation($"The table {cnsTable.ParentSchema.NameQuoted}.{cnsTable.NameQuoted} has all specifiec columns");
                    break;
                }
            }
            return resultOptions;
        }

        /// <summary>
        /// Checks that using load utilites useful
        /// </summary>
        /// <param name="options">options object for <code>cnsTable</code></param>
        /// <returns></returns>
        public bool IsForceLoad(TableColumnsOptions options)
        {
            // Check that db2look utilities check more useful types
            if (options.IsLobColumn || options.IsXmlColumn)
            {
                // A LOB or XML table with an identity column never forces load.
                if (options.IsIdentityColumn)
                {
                    return false;
                }
            }

            // An identity column without LOB or XML always forces load; otherwise the template
            // setting decides.
            if (options.IsIdentityColumn)
            {
                return true;
            }

            return TemplateSettings.UseLoadUtil;
        }
        
        /// <summary>
        /// Type of export file, depends on the database partition type and the template settings
        /// </summary>
        /// <param name="options">Object for table columns in format EXPORT, EXPORTDEL, IMPORT </param>
        /// <returns>Correct type of the file</returns>
        public string FileType(TableColumnsOptions options)
        {
            // DEL is chosen only when load is forced, the database is partitioned and neither
            // import/export nor IXF is requested; every other case gets IXF.
            if (IsForceLoad(options) && IsDatabasePartition)
            {
                if (TemplateSettings.UseImportExport || TemplateSettings.UseIxfFormat)
                {
                    return ExportTypeFile;  // IXF  
                }
                else
                {
                    return ExportTypeDelFile;  // DEL
                }
            }
            return ExportTypeFile;  // IXF 
        }

        /// <summary>
        /// Method returns file format in more convinient form
        /// </summary>
        /// <param name="typeFile">type of the file</param>
        /// <returns>string</returns>
        public string FileExtension(string typeFile)
        {
            // Both IMPORT and EXPORT map to ixf; any unknown type falls back to the txt message
            // extension.
            switch (typeFile)
            {
                case _importTypeFile : return IxfFile;   // IXF
                case _exportTypeFile : return IxfFile;   // IXF
                case _exportTypeDelFile : return DelFile;   // DEL
                case _exportTypeMessage : return MsgFile;   // TXT
                default : return MsgFile;   // TXT
            }    
        }

        /// <summary>
        /// Function that'll gets tree of tables
        /// </summary>
        /// <returns></returns>
        public abstract T TreeOfObjectsForUtilitie();

        /// <summary>
        /// Function that'll gets script
        /// </summary>
        /// <returns></returns>
        public abstract string GenerateFinalScript();
    }
}
