/*
 * Translates a value of the shared SQLObject enum into the CNS2Loader.QueryInd value this DB2
 * loader works with, through one private static lookup inside the partial CNS2Loader class. The
 * lookup is a plain switch that reads and writes no fields, so it can be called at any time and in
 * any order. Several object kinds fold onto the same QueryInd value. A number of kinds, and every
 * value without its own case, come back as QueryInd.None, so a caller cannot tell from None alone
 * whether the kind was listed here or not.
 */
using System;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : DorleRia.Schema.Common.Pl.CNSLoader
    {
        /// <summary>
        /// Gets its result by direct case lookup on the argument alone. A SQLObject member added
        /// later without a case here still compiles and falls through to the default branch, so it
        /// returns None rather than raising an error; a new kind that needs a query must get an
        /// explicit case.
        /// </summary>
        private static CNS2Loader.QueryInd ConvertSQLObjectToQuery(DorleRia.Schema.Common.PlInterfaces.SQLObject sqlType)
        {
            // Each case returns immediately, and stacked case labels share one return. No path
            // leaves the switch without a value, so the method needs no return after it.
            switch (sqlType)
            {
                // NA gets None, the same result the default branch gives for any unlisted value.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.NA:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Variable:
                    return CNS2Loader.QueryInd.Variables;
                // RemoteServer maps to RServers. TrustedContextWrapper further down returns this
                // same RServers value, so the two kinds are indistinguishable once converted.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.RemoteServer:
                    return CNS2Loader.QueryInd.RServers;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Database:
                    return CNS2Loader.QueryInd.Databases;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.DatabaseSet:
                    return CNS2Loader.QueryInd.DatabaseSets;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Schema:
                    return CNS2Loader.QueryInd.Schemas;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.UserAuth:
                    return CNS2Loader.QueryInd.UserAuth;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Role:
                    return CNS2Loader.QueryInd.Roles;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Type:
                    return CNS2Loader.QueryInd.Type;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TrustedContext:
                    return CNS2Loader.QueryInd.TrustedContexts;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.UserOption:
                    return CNS2Loader.QueryInd.UserOptions;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Tablespace:
                    return CNS2Loader.QueryInd.Tablespaces;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TablespacePart:
                    return CNS2Loader.QueryInd.TablespaceParts;
                // The plural TrustedContextWrappers gets None, while the singular
                // TrustedContextWrapper on the next case gets RServers. The two similar names
                // therefore lead to different results, and swapping them changes which kind has a
                // query.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TrustedContextWrappers:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TrustedContextWrapper:
                    return CNS2Loader.QueryInd.RServers;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Wrapper:
                    return CNS2Loader.QueryInd.Wrappers;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Bufferpool:
                    return CNS2Loader.QueryInd.Bufferpools;
                // PEL has no matching QueryInd here and returns None.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.PEL:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TypeMapping:
                    return CNS2Loader.QueryInd.TypeMappings;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.FunctionMapping:
                    return CNS2Loader.QueryInd.FunctionMappings;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.DBPartitionGroup:
                    return CNS2Loader.QueryInd.DBPartitionGroups;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.DBEventMonitor:
                    return CNS2Loader.QueryInd.EventMonitors;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.StorageGroup:
                    return CNS2Loader.QueryInd.StorageGroups;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Plan:
                    return CNS2Loader.QueryInd.Plans;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Collection:
                    return CNS2Loader.QueryInd.Collections;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.SecurityLabel:
                    return CNS2Loader.QueryInd.SecurityLabels;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.SecurityLabelComponent:
                    return CNS2Loader.QueryInd.SecurityLabelComponents;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.SecurityPolicy:
                    return CNS2Loader.QueryInd.SecurityPolicies;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.HistogramTemplate:
                    return CNS2Loader.QueryInd.HistogramTemplate;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.ServiceClass:
                    return CNS2Loader.QueryInd.ServiceClass;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Threshold:
                    return CNS2Loader.QueryInd.Threshold;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.WorkActionSet:
                    return CNS2Loader.QueryInd.WorkActionSets;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.WorkClassSet:
                    return CNS2Loader.QueryInd.WorkClassSet;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Workload:
                    return CNS2Loader.QueryInd.WorkLoad;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.AuditPolicy:
                    return CNS2Loader.QueryInd.AuditPolicies;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Table:
                    return CNS2Loader.QueryInd.Tables;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.View:
                    return CNS2Loader.QueryInd.Views;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Trigger:
                    return CNS2Loader.QueryInd.Triggers;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Index:
                    return CNS2Loader.QueryInd.Indexes;
                // Procedure and Function share Routines through stacked labels, so both kinds of
                // routine come back as the same value.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Procedure:
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Function:
                    return CNS2Loader.QueryInd.Routines;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Transform:
                    return CNS2Loader.QueryInd.Transforms;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Alias:
                    return CNS2Loader.QueryInd.Aliases;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Nickname:
                    return CNS2Loader.QueryInd.Nicknames;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Method:
                    return CNS2Loader.QueryInd.Methods;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Package:
                    return CNS2Loader.QueryInd.Packages;
                // Body returns None, while Spec, listed next, returns Datatypes, so the two
                // members end up on different paths.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Body:
                    return CNS2Loader.QueryInd.None;
                // Spec, UNB, UDT and the singular Synonym all return Datatypes. The plural
                // Synonyms below returns the separate Synonyms value, so the singular and plural
                // members are not interchangeable here.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Spec:
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.UNB:
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.UDT:
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Synonym:
                    return CNS2Loader.QueryInd.Datatypes;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.CursorType:
                    return CNS2Loader.QueryInd.CursorTypes;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.RowType:
                    return CNS2Loader.QueryInd.RowTypes;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Sequence:
                    return CNS2Loader.QueryInd.Sequences;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.Synonyms:
                    return CNS2Loader.QueryInd.Synonyms;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.IndexExtention:
                    return CNS2Loader.QueryInd.IndexExtensions;
                // MTI returns None, unlike its neighbours IndexExtention and MO, which each have a
                // value.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.MTI:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.MO:
                    return CNS2Loader.QueryInd.Modules;
                // TC maps to Columns. TC is the only member in this switch that returns Columns.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TC:
                    return CNS2Loader.QueryInd.Columns;
                // IX returns None, whereas Index above returns Indexes, so these two members do
                // not share a result.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.IX:
                    return CNS2Loader.QueryInd.None;
                // PK and UK both give Keys through stacked labels, while FKC below has its own
                // FKeys value.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.PK:
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.UK:
                    return CNS2Loader.QueryInd.Keys;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.FKC:
                    return CNS2Loader.QueryInd.FKeys;
                // CC maps to Checks and WC to WorkClass; WorkClass is a different value from the
                // WorkClassSet that WorkClassSet maps to above.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.CC:
                    return CNS2Loader.QueryInd.Checks;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.WC:
                    return CNS2Loader.QueryInd.WorkClass;
                // IS, TRRC, TODC and SOUC each have an explicit case, yet all of them return None,
                // exactly as the default branch would.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.IS:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TRRC:
                    return CNS2Loader.QueryInd.None;
                // SLDA maps to SecurityLabelAccess, a value separate from the SecurityLabels and
                // SecurityLabelComponents that SecurityLabel and SecurityLabelComponent return
                // above.
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.SLDA:
                    return CNS2Loader.QueryInd.SecurityLabelAccess;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.TODC:
                    return CNS2Loader.QueryInd.None;
                case DorleRia.Schema.Common.PlInterfaces.SQLObject.SOUC:
                    return CNS2Loader.QueryInd.None;
                // Catches any member without a case and any integer cast to SQLObject that matches
                // no named member. Both return None instead of throwing, so out-of-range input is
                // folded into the same result as the listed no-query kinds.
                default:
                    return CNS2Loader.QueryInd.None;
            }
        }
    }
}
