/*
 * Persists and restores the DB2 compare settings as a "PLSettings" XML element, and supplies their
 * defaults, the icon lookup and the help hookup for that compare. LoadPLOptions reads the element
 * back by name, so the element names written in SavePLOptions must match the ones it looks up;
 * their order does not matter. Most values go into PLSettings through SetOption and come back out
 * through GetBoolean or GetOption. MAX_OBJECTS_PER_CLAUSE is kept on LimitationsGenerator instead.
 * The constructor subscribes to the help event, and Dispose or the finalizer removes that
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.General.UI.Help;
using static DorleRia.Schema.DB2.DBModel.CNS2Loader;
using DorleRia.General.UI.SchemaCompareBase;

namespace DorleRia.General.UI
{
    /// <summary>
    /// DB2 form of the CNS options, adding its own option names, defaults and icons to CNSOptions;
    /// IDisposable exists here so the help event subscription made in the constructor can be
    /// removed.
    /// </summary>
    public class CNS2Options : CNSOptions, IDisposable
    {
        /// <summary>
        /// The base constructor runs first, so the values assigned in this body replace whatever it
        /// set for the same members.
        /// </summary>
        public CNS2Options()
            : base()
        {
            // AppName and FileName are plain assignments; FileName names the XML file these
            // options are saved to and read from, so changing it leaves earlier saved settings
            // unread.
            AppName                     = "DB2 Schema Compare";
            FileName                    = "DB2SchemaOptions.xml";
            // The stored procedure and user defined function indicators are passed to
            // CNSFilterSwitcher, and its result becomes FilterObjectTypes; GetIconsList later
            // enumerates that result as SQLObject values to build one icon key per distinct type.
            FilterObjectTypes           = CNSFilterSwitcher.GetFilteredObjects(new DBInd[] {
                                                                                 DBInd.DBInd_SP
                                                                                ,DBInd.DBInd_UDF
                                                                             });
            // Registers Instance_OnHelp on the object returned by CNS2HelpSystem.Instance. While
            // the handler is registered, that object holds a reference to this instance, so the
            // subscription stays until Dispose(bool) removes it.
            CNS2HelpSystem.Instance.OnHelp += new Help.HelpEventHandler(Instance_OnHelp);
        }

        /// <summary>
        /// Applies each option found under a "PLSettings" child of xe; an option whose element is
        /// absent keeps whatever value PLSettings already held, such as one set by LoadDefaults.
        /// </summary>
        public override void LoadPLOptions(XmlElement xe)
        {
            // The base options are read before the DB2 ones, so base loading still happens when
            // the PLSettings element is missing and the method returns early below.
            base.LoadPLOptions(xe);

            // SelectSingleNode takes a relative XPath here, so only a direct child of xe named
            // exactly "PLSettings" is found. The name is case sensitive, and the first match wins
            // if there are several.
            XmlNode plNode = xe.SelectSingleNode("PLSettings");
            // With no PLSettings child, none of the DB2 options change. That includes
            // MAX_OBJECTS_PER_CLAUSE on LimitationsGenerator.
            if (plNode == null)
                return;

            XmlNode plOption;
            // Each boolean goes through Convert.ToBoolean on the element text, which accepts
            // "True" or "False" in any case with surrounding whitespace. Text such as "1" or "yes"
            // throws FormatException. Options applied before the throw stay applied, and the later
            // ones are never read.
            plOption = plNode.SelectSingleNode("ShowDBObjects");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.ShowDBObjects, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreForeignKeys");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreForeignKeys, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreStringUnits");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreStringUnits, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeRestrictOnDropColumn");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeRestrictOnDropColumn, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreCompress");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreCompress, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnorePermissions");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnorePermissions, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreConstraintNames");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreConstraintNames, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreColumnOrder");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreColumnOrder, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreDescriptiveHeaders");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreDescriptiveHeaders, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreWhiteSpaces");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreWhiteSpaces, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreRemarks");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreRemarks, Convert.ToBoolean(plOption.InnerText));

            // The delimiter is the only string option trimmed before storing, so an element
            // written as " ; " loads as ";". Bind, Compiler, Precompiler, Prelink and Link below
            // keep their text exactly, whitespace included.
            plOption = plNode.SelectSingleNode("StatementDelimiter");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.StatementDelimiter, plOption.InnerText.Trim());

            plOption = plNode.SelectSingleNode("IgnoreWarningMessages");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreWarningMessages, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTablespace");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTablespace, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreDataCapture");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreDataCapture, Convert.ToBoolean(plOption.InnerText));

            // The XML element name and the option index differ here: "IgnoreLockSize" maps to
            // IgnoreLocksizeTable. SavePLOptions writes the same element name, and renaming either
            // side would stop existing files from round-tripping this option.
            plOption = plNode.SelectSingleNode("IgnoreLockSize");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreLocksizeTable, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreLogging");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreLogging, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("CompareNumContainers");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.CompareNumContainers, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreCollectIndexStats");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreCollectIndexStats, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreDataOptimization");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreDataOptimization, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableDrop");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableDrop, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("DontLogTableOnRecreation");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.DontLogTableOnRecreation, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableAuditing");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableAuditing, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableObjId");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableObjId, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableEncoding");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableEncoding, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableProcedures");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableProcedures, Convert.ToBoolean(plOption.InnerText));

            // Build tool settings are stored as raw strings with no conversion, so an empty
            // element stores an empty string, which is also the default LoadDefaults gives them.
            plOption = plNode.SelectSingleNode("Bind");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.Bind, plOption.InnerText);

            plOption = plNode.SelectSingleNode("Compiler");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.Compiler, plOption.InnerText);

            plOption = plNode.SelectSingleNode("Precompiler");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.Precompiler, plOption.InnerText);

            plOption = plNode.SelectSingleNode("Prelink");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.Prelink, plOption.InnerText);

            plOption = plNode.SelectSingleNode("Link");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.Link, plOption.InnerText);

            // Another name mismatch: the "IgnoreLabels" element feeds IgnoreLabelsTable, matching
            // the name SavePLOptions writes.
            plOption = plNode.SelectSingleNode("IgnoreLabels");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreLabelsTable, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeTablespace");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeTablespace, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeTableObjId");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeTableObjId, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("UseDataPreservation");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.UseDataPreservation, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("UseRunStatsLUW");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.UseRunStatsLUW, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("UseRunStatsZOS");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.UseRunStatsZOS, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("AlwaysCollectIndexStatistics");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.AlwaysCollectIndexStatistics, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("CompareCurrentPath");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.CompareCurrentPath, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("AutoResolveConflicts");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.AutoResolveConflicts, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreRoutineExternalName");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreRoutineExternalName, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeRoutineExternalName");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeRoutineExternalName, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeSpecialRegisters");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeSpecialRegisters, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IncludeNotExistingTableSpacesInSync");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IncludeNotExistingTableSpacesInSync, Convert.ToBoolean(plOption.InnerText));

            // This value is parsed with Convert.ToInt32, which allows surrounding whitespace but
            // throws FormatException for non-numeric text and OverflowException beyond the Int32
            // range. It is stored on LimitationsGenerator rather than in PLSettings.
            plOption = plNode.SelectSingleNode("MAX_OBJECTS_PER_CLAUSE");
            if (plOption != null)
                LimitationsGenerator.MAX_OBJECTS_PER_CLAUSE = Convert.ToInt32(plOption.InnerText);

            // The element name is spelled "AlwaysGenerateDmlComands" while the index is
            // AlwaysGenerateDmlCommands; the save side uses the same element spelling, so both
            // must change together.
            plOption = plNode.SelectSingleNode("AlwaysGenerateDmlComands");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.AlwaysGenerateDmlCommands, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreRowMovements");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreRowMovements, Convert.ToBoolean(plOption.InnerText));

            // "IgnorePRIQTYSECQTY" is the XML name for IgnorePrimarySecondarySpace, and
            // SavePLOptions writes the same name.
            plOption = plNode.SelectSingleNode("IgnorePRIQTYSECQTY");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnorePrimarySecondarySpace, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("DropExisting");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.DropExisting, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreRangePartition");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreRangePartition, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("IgnoreTableOrganization");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.IgnoreTableOrganization, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("UseAdminMoveTable");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.UseAdminMoveTable, Convert.ToBoolean(plOption.InnerText));

            plOption = plNode.SelectSingleNode("GenerateDEFERForIndexes");
            if (plOption != null)
                PLSettings.SetOption(PlOptionIdx.GenerateDEFERForIndexes, Convert.ToBoolean(plOption.InnerText));
        }

        /// <summary>
        /// Writes one PLSettings element holding one child per option on the writer it is given.
        /// The caller must place it inside the element that is later handed to LoadPLOptions,
        /// because loading looks for it only as a direct child.
        /// </summary>
        public override void SavePLOptions(XmlTextWriter tw)
        {
            // Every option is written each time whatever its value, so a saved file always carries
            // the full set, and loading it overrides all matching defaults.
            tw.WriteStartElement("PLSettings");
            WriteElements.SavePLOptionsElement(tw, "ShowDBObjects",             PLSettings.GetBoolean(PlOptionIdx.ShowDBObjects));
            WriteElements.SavePLOptionsElement(tw, "CompareCurrentPath",        PLSettings.GetBoolean(PlOptionIdx.CompareCurrentPath));
            WriteElements.SavePLOptionsElement(tw, "IgnoreIndexes",             PLSettings.GetBoolean(PlOptionIdx.IgnoreIndexes));
            WriteElements.SavePLOptionsElement(tw, "IgnoreForeignKeys",         PLSettings.GetBoolean(PlOptionIdx.IgnoreForeignKeys));
            WriteElements.SavePLOptionsElement(tw, "IncludeRestrictOnDropColumn", PLSettings.GetBoolean(PlOptionIdx.IncludeRestrictOnDropColumn));
            WriteElements.SavePLOptionsElement(tw, "IgnoreStringUnits",         PLSettings.GetBoolean(PlOptionIdx.IgnoreStringUnits));
            WriteElements.SavePLOptionsElement(tw, "IgnoreCompress",            PLSettings.GetBoolean(PlOptionIdx.IgnoreCompress));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTriggers",            PLSettings.GetBoolean(PlOptionIdx.IgnoreTriggers));
            WriteElements.SavePLOptionsElement(tw, "IgnorePermissions",         PLSettings.GetBoolean(PlOptionIdx.IgnorePermissions));
            WriteElements.SavePLOptionsElement(tw, "IgnoreConstraintNames",     PLSettings.GetBoolean(PlOptionIdx.IgnoreConstraintNames));
            WriteElements.SavePLOptionsElement(tw, "IgnoreColumnOrder",         PLSettings.GetBoolean(PlOptionIdx.IgnoreColumnOrder));
            WriteElements.SavePLOptionsElement(tw, "IgnoreDescriptiveHeaders",  PLSettings.GetBoolean(PlOptionIdx.IgnoreDescriptiveHeaders));
            WriteElements.SavePLOptionsElement(tw, "IgnoreWhiteSpaces",         PLSettings.GetBoolean(PlOptionIdx.IgnoreWhiteSpaces));
            WriteElements.SavePLOptionsElement(tw, "IgnoreRemarks",             PLSettings.GetBoolean(PlOptionIdx.IgnoreRemarks));
            WriteElements.SavePLOptionsElement(tw, "IgnoreWarningMessages",     PLSettings.GetBoolean(PlOptionIdx.IgnoreWarningMessages));
            // The delimiter is written untrimmed through GetOption; LoadPLOptions trims it on the
            // way back in.
            WriteElements.SavePLOptionsElement(tw, "StatementDelimiter",        PLSettings.GetOption(PlOptionIdx.StatementDelimiter));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTablespace",          PLSettings.GetBoolean(PlOptionIdx.IgnoreTablespace));
            WriteElements.SavePLOptionsElement(tw, "IgnoreDataCapture",         PLSettings.GetBoolean(PlOptionIdx.IgnoreDataCapture));
            WriteElements.SavePLOptionsElement(tw, "IgnoreLockSize",            PLSettings.GetBoolean(PlOptionIdx.IgnoreLocksizeTable));
            WriteElements.SavePLOptionsElement(tw, "IgnoreLogging",             PLSettings.GetBoolean(PlOptionIdx.IgnoreLogging));
            WriteElements.SavePLOptionsElement(tw, "CompareNumContainers",      PLSettings.GetBoolean(PlOptionIdx.CompareNumContainers));
            WriteElements.SavePLOptionsElement(tw, "IgnoreCollectIndexStats",   PLSettings.GetBoolean(PlOptionIdx.IgnoreCollectIndexStats));
            WriteElements.SavePLOptionsElement(tw, "IgnoreDataOptimization",    PLSettings.GetBoolean(PlOptionIdx.IgnoreDataOptimization));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableDrop",           PLSettings.GetBoolean(PlOptionIdx.IgnoreTableDrop));
            WriteElements.SavePLOptionsElement(tw, "DontLogTableOnRecreation",           PLSettings.GetBoolean(PlOptionIdx.DontLogTableOnRecreation));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableAuditing",       PLSettings.GetBoolean(PlOptionIdx.IgnoreTableAuditing));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableObjId",          PLSettings.GetBoolean(PlOptionIdx.IgnoreTableObjId));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableEncoding",       PLSettings.GetBoolean(PlOptionIdx.IgnoreTableEncoding));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableProcedures",     PLSettings.GetBoolean(PlOptionIdx.IgnoreTableProcedures));
            WriteElements.SavePLOptionsElement(tw, "Bind",                      PLSettings.GetOption(PlOptionIdx.Bind));
            WriteElements.SavePLOptionsElement(tw, "Compiler",                  PLSettings.GetOption(PlOptionIdx.Compiler));
            WriteElements.SavePLOptionsElement(tw, "Precompiler",               PLSettings.GetOption(PlOptionIdx.Precompiler));
            WriteElements.SavePLOptionsElement(tw, "Prelink",                   PLSettings.GetOption(PlOptionIdx.Prelink));
            WriteElements.SavePLOptionsElement(tw, "Link",                      PLSettings.GetOption(PlOptionIdx.Link));
            WriteElements.SavePLOptionsElement(tw, "IgnoreLabels",              PLSettings.GetBoolean(PlOptionIdx.IgnoreLabelsTable));
            WriteElements.SavePLOptionsElement(tw, "IncludeTablespace",         PLSettings.GetBoolean(PlOptionIdx.IncludeTablespace));
            WriteElements.SavePLOptionsElement(tw, "IncludeTableObjId",         PLSettings.GetBoolean(PlOptionIdx.IncludeTableObjId));
            WriteElements.SavePLOptionsElement(tw, "UseDataPreservation",       PLSettings.GetBoolean(PlOptionIdx.UseDataPreservation));
            WriteElements.SavePLOptionsElement(tw, "UseRunStatsLUW",            PLSettings.GetBoolean(PlOptionIdx.UseRunStatsLUW));
            WriteElements.SavePLOptionsElement(tw, "UseRunStatsZOS",            PLSettings.GetBoolean(PlOptionIdx.UseRunStatsZOS));
            WriteElements.SavePLOptionsElement(tw, "AlwaysCollectIndexStatistics",          PLSettings.GetBoolean(PlOptionIdx.AlwaysCollectIndexStatistics));
            WriteElements.SavePLOptionsElement(tw, "AutoResolveConflicts",      PLSettings.GetBoolean(PlOptionIdx.AutoResolveConflicts));
            WriteElements.SavePLOptionsElement(tw, "IgnoreRoutineExternalName", PLSettings.GetBoolean(PlOptionIdx.IgnoreRoutineExternalName));
            WriteElements.SavePLOptionsElement(tw, "IncludeRoutineExternalName", PLSettings.GetBoolean(PlOptionIdx.IncludeRoutineExternalName));
            WriteElements.SavePLOptionsElement(tw, "IncludeSpecialRegisters",             PLSettings.GetBoolean(PlOptionIdx.IncludeSpecialRegisters));
            WriteElements.SavePLOptionsElement(tw, "IncludeNotExistingTableSpacesInSync", PLSettings.GetBoolean(PlOptionIdx.IncludeNotExistingTableSpacesInSync));
            // The clause limit is read from LimitationsGenerator, not from PLSettings, to pair
            // with how LoadPLOptions and LoadDefaults set it. LoadPLOptions parses it back with
            // Convert.ToInt32, so the written text must be an integer.
            WriteElements.SavePLOptionsElement(tw, "MAX_OBJECTS_PER_CLAUSE",    LimitationsGenerator.MAX_OBJECTS_PER_CLAUSE);
            // These four are written through GetOption, but LoadPLOptions reads them with
            // Convert.ToBoolean. The stored values must therefore render as "True" or "False" text
            // to load again.
            WriteElements.SavePLOptionsElement(tw, "AlwaysGenerateDmlComands",  PLSettings.GetOption(PlOptionIdx.AlwaysGenerateDmlCommands));
            WriteElements.SavePLOptionsElement(tw, "IgnoreRowMovements",        PLSettings.GetOption(PlOptionIdx.IgnoreRowMovements));
            WriteElements.SavePLOptionsElement(tw, "IgnorePRIQTYSECQTY",        PLSettings.GetOption(PlOptionIdx.IgnorePrimarySecondarySpace));
            WriteElements.SavePLOptionsElement(tw, "DropExisting",              PLSettings.GetOption(PlOptionIdx.DropExisting));
            WriteElements.SavePLOptionsElement(tw, "IgnoreRangePartition",      PLSettings.GetBoolean(PlOptionIdx.IgnoreRangePartition));
            WriteElements.SavePLOptionsElement(tw, "IgnoreTableOrganization",   PLSettings.GetBoolean(PlOptionIdx.IgnoreTableOrganization));
            WriteElements.SavePLOptionsElement(tw, "UseAdminMoveTable",         PLSettings.GetBoolean(PlOptionIdx.UseAdminMoveTable));
            WriteElements.SavePLOptionsElement(tw, "GenerateDEFERForIndexes",   PLSettings.GetBoolean(PlOptionIdx.GenerateDEFERForIndexes));


            // Closes the PLSettings element opened above; every SavePLOptionsElement call between
            // the two becomes one of its children.
            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes the DB2 defaults into the plsettings argument, not into the PLSettings property,
        /// and resets the clause limit on LimitationsGenerator. Options not named here, such as
        /// UseRunStatsLUW or AutoResolveConflicts, keep whatever value plsettings already had.
        /// </summary>
        public override void LoadDefaults(ICNSPLSettings plsettings)
        {
            plsettings.SetOption(PlOptionIdx.ShowDBObjects,             false);
            plsettings.SetOption(PlOptionIdx.CompareCurrentPath,        false);
            plsettings.SetOption(PlOptionIdx.IgnoreForeignKeys,         false);
            plsettings.SetOption(PlOptionIdx.IgnoreStringUnits,         false);
            plsettings.SetOption(PlOptionIdx.IncludeRestrictOnDropColumn, false);
            plsettings.SetOption(PlOptionIdx.IgnoreCompress,            false);
            plsettings.SetOption(PlOptionIdx.IgnorePermissions,         false);
            plsettings.SetOption(PlOptionIdx.IgnoreConstraintNames,     false);
            plsettings.SetOption(PlOptionIdx.IgnoreColumnOrder,         false);
            plsettings.SetOption(PlOptionIdx.IgnoreDescriptiveHeaders,  false);
            // Whitespace differences are ignored by default, unlike most other Ignore options
            // here, which default to false.
            plsettings.SetOption(PlOptionIdx.IgnoreWhiteSpaces,         true);
            plsettings.SetOption(PlOptionIdx.IgnoreRemarks,             false);
            // The default statement delimiter is a semicolon; LoadPLOptions replaces it only when
            // a StatementDelimiter element is present.
            plsettings.SetOption(PlOptionIdx.StatementDelimiter,        ";");
            plsettings.SetOption(PlOptionIdx.IgnoreWarningMessages,     false);
            plsettings.SetOption(PlOptionIdx.IgnoreTablespace,          false);
            // IgnoreTablespaceVS is set only in this method; neither LoadPLOptions nor
            // SavePLOptions in this class reads or writes it, so this default is the value it gets
            // from here.
            plsettings.SetOption(PlOptionIdx.IgnoreTablespaceVS,        true);
            plsettings.SetOption(PlOptionIdx.IgnoreDataCapture,         false);
            plsettings.SetOption(PlOptionIdx.IgnoreLocksizeTable,       false);
            plsettings.SetOption(PlOptionIdx.IgnoreLogging,             false);
            plsettings.SetOption(PlOptionIdx.CompareNumContainers,      false);
            plsettings.SetOption(PlOptionIdx.IgnoreCollectIndexStats,   false);
            plsettings.SetOption(PlOptionIdx.IgnoreDataOptimization,    false);
            plsettings.SetOption(PlOptionIdx.IgnoreTableDrop,           false);
            // DontLogTableOnRecreation, IgnoreTableObjId, IncludeTablespace and
            // UseDataPreservation below start as true, so a file without these elements leaves
            // them on.
            plsettings.SetOption(PlOptionIdx.DontLogTableOnRecreation,  true);
            plsettings.SetOption(PlOptionIdx.IgnoreTableAuditing,       false);
            plsettings.SetOption(PlOptionIdx.IgnoreTableObjId,          true);
            plsettings.SetOption(PlOptionIdx.IgnoreTableEncoding,       false);
            plsettings.SetOption(PlOptionIdx.IgnoreTableProcedures,     false);
            // The five build tool strings default to empty, the same as LoadPLOptions stores for
            // an empty element.
            plsettings.SetOption(PlOptionIdx.Bind,                      "");
            plsettings.SetOption(PlOptionIdx.Compiler,                  "");
            plsettings.SetOption(PlOptionIdx.Precompiler,               "");
            plsettings.SetOption(PlOptionIdx.Prelink,                   "");
            plsettings.SetOption(PlOptionIdx.Link,                      "");
            plsettings.SetOption(PlOptionIdx.IgnoreLabelsTable,         false);
            plsettings.SetOption(PlOptionIdx.IncludeTablespace,         true);
            plsettings.SetOption(PlOptionIdx.IncludeTableObjId,         false);
            plsettings.SetOption(PlOptionIdx.UseDataPreservation,       true);
            plsettings.SetOption(PlOptionIdx.IncludeSpecialRegisters,     true);
            plsettings.SetOption(PlOptionIdx.IgnoreRoutineExternalName,   false);
            plsettings.SetOption(PlOptionIdx.IgnoreRoutineExternalName,   true);
            plsettings.SetOption(PlOptionIdx.IncludeNotExistingTableSpacesInSync,   true);
            plsettings.SetOption(PlOptionIdx.IgnoreRowMovements,        true);
            plsettings.SetOption(PlOptionIdx.IgnorePrimarySecondarySpace,   false);
            plsettings.SetOption(PlOptionIdx.IgnoreRangePartition,              false);
            plsettings.SetOption(PlOptionIdx.IgnoreTableOrganization,              false);
            plsettings.SetOption(PlOptionIdx.UseAdminMoveTable,              false);
            plsettings.SetOption(PlOptionIdx.GenerateDEFERForIndexes,              false);

            // The clause limit is reset to 300 no matter which plsettings object is passed,
            // because it lives on LimitationsGenerator and not in plsettings.
            LimitationsGenerator.MAX_OBJECTS_PER_CLAUSE = 300;
        }

        /// <summary>
        /// Builds the icon name to index map on the first call and returns that cached sIconsList
        /// on every later call. Changes to FilterObjectTypes after the first call therefore do not
        /// show up in the result.
        /// </summary>
        public override Dictionary<string, int> GetIconsList()
        {
            // Every key starts with this prefix. For a filtered type whose ToString() gives "X",
            // the key is "DB2CnSSchemaPluginX", and a fixed entry such as "Refresh" becomes
            // "DB2CnSSchemaPluginRefresh".
            string prefix = "DB2CnSSchemaPlugin";

            // The map is built only while sIconsList is null; assigning it at the end makes later
            // calls skip straight to the return.
            if (sIconsList == null)
            {
                Dictionary<string, int> lst = new Dictionary<string, int>();

                // Each type in FilterObjectTypes gets its icon index from ImageListsColl, using
                // the DB2 switcher returned by the Switcher property.
                foreach (SQLObject type in FilterObjectTypes)
                {
                    string fullname = prefix + type.ToString();
                    // The ContainsKey check keeps a type that appears more than once from reaching
                    // Dictionary.Add, which throws on a duplicate key; the first occurrence
                    // decides the index.
                    if (lst.ContainsKey(fullname) == false)
                    {
                        lst.Add(prefix + type.ToString(), ImageListsColl.GetIconIndex(type, Switcher));
                    }
                }
                // The fixed action and status entries are added after the type entries with Add,
                // so a type name that produced one of these keys earlier would make Add throw
                // ArgumentException.
                lst.Add(prefix + "LaunchPlugin",        ImageListsColl.GetSCIconIndex(173));
                lst.Add(prefix + "NewCompare",          ImageListsColl.GetSCIconIndex(11));
                lst.Add(prefix + "Snapshot",          ImageListsColl.GetSCIconIndex(174));
                lst.Add(prefix + "Refresh",             ImageListsColl.GetSCIconIndex(17));
                lst.Add(prefix + "Equal",               ImageListsColl.GetSCIconIndex( 1));
                lst.Add(prefix + "Different",           ImageListsColl.GetSCIconIndex( 3));
                lst.Add(prefix + "Missing",             ImageListsColl.GetSCIconIndex( 4));
                lst.Add(prefix + "Added",               ImageListsColl.GetSCIconIndex( 2));
                lst.Add(prefix + "CheckAll",            ImageListsColl.GetSCIconIndex(65));
                lst.Add(prefix + "Synchronize",         ImageListsColl.GetSCIconIndex(13));
                lst.Add(prefix + "SourceDB",            ImageListsColl.GetSCIconIndex(67));
                lst.Add(prefix + "TargetDB",            ImageListsColl.GetSCIconIndex(68));

                // The dictionary is stored only after it is complete, so an exception while
                // building leaves sIconsList null and the next call tries again.
                sIconsList = lst;
            }
            return sIconsList;
        }

        # region Properties

        /// <summary>
        /// Passes the logger through to the base class. The getter adds nothing, and the setter
        /// only filters out repeat assignments.
        /// </summary>
        public override ILogger ControlLogger
        {
            get
            {
                return base.ControlLogger;
            }
            set
            {
                // The base setter runs only when the new logger differs from the current one under
                // the != operator. Assigning the same logger again therefore does nothing.
                if (base.ControlLogger != value)
                {
                    base.ControlLogger = value;
                }
            }
        }

        /// <summary>
        /// Read-only; the switcher comes from PLHelper, and GetIconsList passes it to
        /// ImageListsColl for each filtered type.
        /// </summary>
        public override ICNSSwitcher Switcher
        {
            get { return PLHelper.Switcher; }
        }

        #endregion

        /// <summary>
        /// The finalizer only runs once nothing reaches this object. While the help subscription
        /// from the constructor is in place, the help instance still references it, so Dispose is
        /// the path that removes the handler in practice.
        /// </summary>
        ~CNS2Options()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        // Implement IDisposable.
        public void Dispose()
        {
            // Explicit disposal passes true, which both removes the help handler and suppresses
            // the finalizer.
            Dispose(true);
        }

        /// <summary>
        /// Shared by Dispose and the finalizer. The handler removal runs in both cases, and only
        /// the explicit path suppresses finalization.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Unsubscribe from the event.
            CNS2HelpSystem.Instance.OnHelp -= new Help.HelpEventHandler(Instance_OnHelp);


            // The flag is true only from Dispose(). Calling GC.SuppressFinalize there keeps the
            // finalizer from running the removal a second time after explicit disposal.
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

    }
}
