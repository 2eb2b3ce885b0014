/*
 * Holds the loader's nested helper types. These are query descriptors with version bounds and
 * reference fields, a query list that totals index weights, and ActionItem accessors that forward
 * to a wrapped object. A per-policy label dictionary parses security policy strings by component.
 * The QueryInd enumeration splits its numbers into common (from 1), authorization (from 109),
 * options (from 128) and reference (from 10000) ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>DB2 CNS Loader</summary>
	public sealed partial class CNS2Loader : Common.Pl.CNSLoader
	{
		#region Internal classes

		[System.Diagnostics.DebuggerDisplay("{QueryIndex}")]
		private class Query
		{
			public readonly QueryInd QueryIndex;
			public readonly IList<string> TextSplitted;
			public readonly IList<string> Limitations;
			/// <summary>
			/// Weight counted into QAlgotythm.IndexLength. The initializer value 1 is always
			/// replaced by the constructor argument.
			/// </summary>
			public readonly int IndexDelta = 1;

			public Query(QueryInd indQuery, IList<string> ilistTextSplitted, IList<string> ilistLimitations, int nIndexDelta)
			{
				QueryIndex = indQuery;
				TextSplitted = ilistTextSplitted;
				Limitations = ilistLimitations;
				IndexDelta = nIndexDelta;
			}
		}

		[System.Diagnostics.DebuggerDisplay("{QueryIndex}")]
		internal class QueryParms
		{
			public readonly QueryInd QueryIndex;
			public readonly string Text;
			/// <summary>
			/// Starts as an empty array, so the two-argument constructor never leaves Parameters
			/// null.
			/// </summary>
			public readonly string[] Parameters = new string[0];
			public readonly int IndexDelta = 1;

			public QueryParms(QueryInd indDataTable, string sText)
			{
				QueryIndex = indDataTable;
				Text = sText;
			}

			public QueryParms(QueryInd indDataTable, string sText, string[] arParms)
				: this(indDataTable, sText)
			{
				Parameters = arParms;
			}

			/// <summary>
			/// The chained three-argument constructor already sets Parameters. With the shorter
			/// constructors MinVersion and MaxVersion stay null and IndexDelta stays 1.
			/// </summary>
			public QueryParms(QueryInd indDataTable, string sText, string[] arParms, Common.PlInterfaces.ICNSVersion iMinVersion, Common.PlInterfaces.ICNSVersion iMaxVersion, int nIndexDelta)
				: this(indDataTable, sText, arParms)
			{
				Parameters = arParms;
				MinVersion = iMinVersion;
				MaxVersion = iMaxVersion;
				IndexDelta = nIndexDelta;
			}

			/// <summary>
			/// Not readonly, so QueryReferenceParms constructors can assign the version bounds
			/// after the base chain runs.
			/// </summary>
			public Common.PlInterfaces.ICNSVersion MinVersion;
			public Common.PlInterfaces.ICNSVersion MaxVersion;
		}

		[System.Diagnostics.DebuggerDisplay("{QueryIndex}")]
		private class QueryReferenceParms : QueryParms
		{
			public readonly String[] DepObjFields;
			public readonly String[] RefObjFields;
			public readonly IList<Common.PlInterfaces.SQLObject> PossibleDepTypes;
			public readonly IList<Common.PlInterfaces.SQLObject> PossibleRefTypes;
			public readonly bool Mutual;

			public QueryReferenceParms(QueryInd indDataTable, string sText, string[] arParms, string[] arDepObjFields, string[] arRefObjFields)
				: base(indDataTable, sText, arParms)
			{
				DepObjFields = arDepObjFields;
				RefObjFields = arRefObjFields;
			}

			/// <summary>
			/// Chains to the seven-argument constructor, which chains to the five-argument one and
			/// then to the base. Mutual stays false in every constructor except the eight-argument
			/// one.
			/// </summary>
			public QueryReferenceParms(QueryInd indDataTable, string sText, string[] arParms, Common.PlInterfaces.ICNSVersion iMinVersion, Common.PlInterfaces.ICNSVersion iMaxVersion, string[] arDepObjFields, string[] arRefObjFields, IList<Common.PlInterfaces.SQLObject> ilistPossibleDepTypes, IList<Common.PlInterfaces.SQLObject> ilistPossibleRefTypes)
				: this(indDataTable, sText, arParms, arDepObjFields, arRefObjFields, ilistPossibleDepTypes, ilistPossibleRefTypes)
			{
				MinVersion = iMinVersion;
				MaxVersion = iMaxVersion;
			}
			public QueryReferenceParms(QueryInd indDataTable, string sText, string[] arParms, string[] arDepObjFields, string[] arRefObjFields, IList<Common.PlInterfaces.SQLObject> ilistPossibleDepTypes, IList<Common.PlInterfaces.SQLObject> ilistPossibleRefTypes)
				: this(indDataTable, sText, arParms, arDepObjFields, arRefObjFields)
			{
				PossibleDepTypes = ilistPossibleDepTypes;
				PossibleRefTypes = ilistPossibleRefTypes;
			}

			public QueryReferenceParms(QueryInd indDataTable, string sText, string[] arParms, string[] arDepObjFields, string[] arRefObjFields, IList<Common.PlInterfaces.SQLObject> ilistPossibleDepTypes, IList<Common.PlInterfaces.SQLObject> ilistPossibleRefTypes, bool bMutual)
				: this(indDataTable, sText, arParms, arDepObjFields, arRefObjFields, ilistPossibleDepTypes, ilistPossibleRefTypes)
			{
				Mutual = bMutual;
			}
		}

		/// <summary>
		/// List of queries whose IndexLength is the running sum of their IndexDelta values. For
		/// example, adding queries with deltas 1, 1 and 3 gives 5. Add hides List.Add rather than
		/// overriding it, so only calls made through a QAlgotythm-typed reference update the sum.
		/// </summary>
		private class QAlgotythm : List<Query>
		{
			public double IndexLength;

			public void Add(Query oQuery)
			{
				base.Add(oQuery);
				IndexLength += oQuery.IndexDelta;
			}

			/// <summary>
			/// Linear scan by query index, unlike List.Contains, which would compare Query objects.
			/// </summary>
			public bool Contains(QueryInd key)
			{
				return this.Any(item => item.QueryIndex == key);
			}

			public IList<Query> ToList()
			{
				// Returns an array copy. Later additions do not show in it, and Add on the
				// returned IList throws NotSupportedException because arrays are fixed size.
				return this.ToArray();
			}
		}

		#endregion

		public struct CollectionColumns
		{
			public string Name;
			public string Type;
		}

		public struct ActionBlock
		{
			public string Name;
			public StepsToGenerate Step;
			public ActionType Type;
		}

		public partial class ActionItem
		{
			public Common.PlInterfaces.SQLObject SQLType
			{
				get
				{
					// Unmodified items read the type from the wrapped object's key and throw
					// ArgumentNullException when there is none. Modified items return TypeMod, or
					// Unknown when TypeMod is 0.
					if (!b_AreModified)
					{
                        if (t_Object != null)
							return t_Object.KeyObject.Type;
						throw new ArgumentNullException();
					}
					else
					{
						if (TypeMod != 0)
							return TypeMod;
						return Common.PlInterfaces.SQLObject.Unknown;
					}
				}
				set
				{
					// Assignments are silently ignored unless the item is modified.
					if (b_AreModified)
						TypeMod = value;
				}
			}

			/// <summary>
			/// This and the getters below forward to t_Object whatever b_AreModified holds, and
			/// throw ArgumentNullException when it is null.
			/// </summary>
			public Common.PlInterfaces.ActionImpactInd ImpactAction
			{
				get
				{
                    if (t_Object != null)
					    return t_Object.ImpactAction;
				    throw new ArgumentNullException();
				}
			}

			public string ImpactComment
			{
				get
				{
                    if (t_Object != null)
					    return t_Object.ImpactComment;
				    throw new ArgumentNullException();
				}
			}

            public Common.PlInterfaces.ActionImpactInd ImpactActionFinal
            {
                get
                {
                    if (t_Object != null)
                        return t_Object.ImpactActionFinal;
                    throw new ArgumentNullException();
                }
            }

            public string ImpactCommentFinal
            {
                get
                {
                    if (t_Object != null)
                        return t_Object.ImpactCommentFinal;
                    throw new ArgumentNullException();
                }
            }

			public Common.PlInterfaces.ReferencesKindInd ReferenceKind
			{
				get
				{
                    if (t_Object != null)
					    return t_Object.ReferenceKind;
				    throw new ArgumentNullException();
				}
			}

			public Common.PlInterfaces.NodeId RefObject
			{
				get
				{
                    if (t_Object != null)
				        return t_Object.RefObject;
				    throw new ArgumentNullException();
				}
			}

			public Common.PlInterfaces.NodeId KeyObject
			{
				get
				{
                    if (t_Object != null)
					    return t_Object.KeyObject;
				    throw new ArgumentNullException();
				}
			}

			public string KeyObjectStr
			{
				get
				{
                    // String form of the same key that KeyObject returns.
                    if (t_Object != null)
                        return t_Object.KeyObject.ToString();
					throw new ArgumentNullException();
				}
			}


		}

		/// <summary>
		/// Groups security label components under their policy id as rows arrive.
		/// </summary>
		private class SecurityPolicyLabelsDictionary
		{
			public readonly Dictionary<int, PolicyEntry> SecurityPolicies = new Dictionary<int, PolicyEntry>();

			public void AddEntry(int nId, string sComponent, string sName)
			{
				PolicyEntry oPolicy;
				// The first row for an id fixes its Name. Later rows with the same id only append
				// their component, and repeated component names are appended again.
				if (SecurityPolicies.ContainsKey(nId))
				{
					oPolicy = SecurityPolicies[nId];
				}
				else
				{
					oPolicy = new PolicyEntry { Name = sName, Id = nId };
					SecurityPolicies.Add(oPolicy.Id, oPolicy);
				}
				oPolicy.Components.Add(sComponent);
			}

			[System.Diagnostics.DebuggerDisplay("{Id} {Name}")]
			public class PolicyEntry
			{
				public int Id;
				public string Name;
				public readonly List<string> Components = new List<string>();
				/// <summary>
				/// Splits the policy string into groups at each colon.
				/// </summary>
				private static readonly System.Text.RegularExpressions.Regex s_regexElementGroups = new System.Text.RegularExpressions.Regex(@"[^:]+");
				/// <summary>
				/// Splits a group into elements at commas and parentheses.
				/// </summary>
				private static readonly System.Text.RegularExpressions.Regex s_regexElements = new System.Text.RegularExpressions.Regex(@"[^,\)\(]+");

				/// <summary>
				/// Group i is keyed by Components[i], so components must be in the same order as
				/// the groups. For example, with components P, Q, R, "A:(x,y):z" maps P to [A], Q
				/// to [x, y] and R to [z]. A group with no elements, such as "()", is skipped but
				/// still uses up its component index. More groups than components throws
				/// ArgumentOutOfRangeException, and two equal component names make SortedList.Add
				/// throw ArgumentException. The result is ordered by component name, not by
				/// position.
				/// </summary>
				public SortedList<string, List<string>> ParseSecpol(string sSecpolAsChar)
				{
					var result = new SortedList<string, List<string>>();
					var matchGroups = s_regexElementGroups.Matches(sSecpolAsChar);
					var assert = General.SysInterfaces.AssertConfig.SwitchOn;
					for (var iGroup = 0; iGroup < matchGroups.Count; ++iGroup)
					{
						var matchGroup = matchGroups[iGroup];
						var matchElems = s_regexElements.Matches(matchGroup.Value);
						if (matchElems.Count > 0)
						{
							var lstComponents = new List<string>();
							result.Add(Components[iGroup], lstComponents);
							foreach (System.Text.RegularExpressions.Match match in matchElems)
							{
								lstComponents.Add(match.Value);
							}
						}
					}
					return result;
				}
			}
		}

		#region Enumerations

		#region Nested type: QueryInd

		/// <summary>
		/// Queries.Parse maps the QueryInd attribute of the XML query files to these members by
		/// name, so renaming a member breaks those files. IsAuth depends on the values 109 and 128.
		/// </summary>
		public enum QueryInd
		{
			None = 0,

			#region COMMON queries

			/// <summary>
			/// Implicit numbering from 1 runs up to UsageLists, which gets 108, so this range has
			/// no free value left below UserAuth.
			/// </summary>
			DBParameters = 1,
			Type,
			StorageGroups,
			DatabaseSets,
			DatasetsTemplates,
			DBPartitionGroups,
			Bufferpools,
			BufferpoolsDbPartitions,
			Tablespaces,
			Exists_SNAP_GET_functions,
			Spaces_DbPartitionNums,
			Snap_Get_Tbsp,
			Snap_Get_Tbsp_Part,
			TablespaceParts,
			Wrappers,
			RServers,
			EventMonitors,
			Events,
			EventTables,
			EventTableColumns,
			Schemas,
			Plans,
			PlansPkList,
			PlansDBRMs,
			PlansEnvironments,
			PackagesEnvironments,
			TypeMappings,
			FunctionMappings,
			SecurityLabelComponents,
			SecurityLabelComponentElements,
			SecurityPolicies,
			SecurityPolicyComponentRules,
			SecurityPoliciesDictionary,
			SecurityLabels,
			Variables,
			Datatypes,
			DatatypesAttrs,
			Aliases,
			Synonyms,
			Nicknames,
			Tables,
			TablesPartExpressions,
			TablesParts,
			Routines,
			ProcVersions,
			FuncVersions,
			RoutineSources,
			Methods,
			Modules,
			ModuleVariables,
			ModuleConditions,
			ModuleDatatypes,
			ModuleCursorTypes,
			ModuleRowTypes,
			ModuleRowTypeFields,
			ModuleRoutines,
			ModuleRoutineParams,
			Views,
			TableSources,
			TablePeriods,
			Sequences,
			Packages,
			Collections,
			RoutineParams,
			MethodParams,
			RoutinePackage,
			ProcFederated,
			Columns,
			ColumnsFldProc,
			Dimensions,
			Indexes,
			IndexParts,
			IndexXMLPatterns,
			IndexedColumns,
			IndexXMLPatternsZOS,
			Checks,
			Checks_KeySeqs,
			Keys,
			FKeys,
			FKeyColumns,
			Triggers,
			IndexExtensions,
			Transforms,
			AuditPolicies,
			Roles,
			TrustedContexts,
			AttributesOfTrustedContexts,
			UsersOfTrustedContexts,
			HistogramTemplate,

			ServiceClass,
			Threshold,
			WorkLoad,
			WorkLoadConnectParams,
			WorkActionSets,
			WorkAction,
			WorkClassSet,
			WorkClass,
			WorkClassAttribute,

			Databases,
			DatabasesPaths,
			DatabasesTS,
			DatabasesTSContainers,

			CursorTypes,
			RowTypes,
			RowTypeFields,

			MasksPermissions,

			PlSqlPackage,

			UsageLists,
			#endregion

			#region AUTH queries

			/// <summary>
			/// Members run 109 to 127. A member added after RemoteServerAuth would get 128, the
			/// same value as UserOptions, and IsAuth would treat it as an option.
			/// </summary>
			UserAuth = 109,
			DBAuth,
			SchemaAuth,
			TabAuth,
			RoutineAuth,
			ColAuth,
			IndexAuth,
			SequenceAuth,
			PackageAuth,
			ResAuth,
			PlanAuth,
			SecurityLabelAccess,
			WorkLoadAuth,
			TBSpaceAuth,
			RoleAuth,
			SetSessionUserAuth,
			VariableAuth,
			ModuleAuth,
			RemoteServerAuth,
			#endregion

			#region OPTIONS queries
			/// <summary>
			/// Options run from 128 (UserOptions) to 136 (ProcParmOptions).
			/// </summary>
			UserOptions = 128,
			RServerOptions,
			WrapOptions,
			FnMappingOptions,
			TabOptions,
			IndexOptions,
			ProcOptions,
			ColOptions,
			ProcParmOptions,

			#endregion

			/// <summary>
			/// Reference queries count up from 10000, ending at 10087 with
			/// References_PlSqlPackage2PlSqlPackage.
			/// </summary>
			References_TABDEP_UDB = 10000,
			References_TRIGDEP_UDB,
			References_TablesByFKeys,
			References_Aliases,
			References_Sequence2Type,
			References_SYSSEQUENCESDEP_ZOS,
			References_ColumnTypes,
			References_SYSAUXRELS_ZOS,
			References_Index2Table,
			References_INDEXDEP_UDB,
			References_SYSVIEWDEP_ZOS,
			References_SYSPACKDEP_ZOS,
			References_SYSCONSTDEP_ZOS,
			References_SourceFunctions_ZOS,
			References_ROUTINEDEP_UDB,
			References_ColumnScope_UDB,
			References_REFERENCEColumns,
			References_AttributeTypes,
			References_REFERENCEAttributes,
			References_ParameterTypes,
			References_Hierarchies_UDB,
			References_IndexExtensions_UDB,
			References_PACKAGEDEP1_UDB,
			References_PACKAGEDEP2_UDB,
			References_PACKAGEDEP3_UDB,
			References_Table2Space,
			References_Table2SpaceMutual,
			References_TableParts2Spaces,
			References_Index2Space,
			References_Space2DBPG_LUW,
			References_TrustedContext2Role_ZOS,
			References_TSpaceAndIndexes2StorageGroup_ZOS,
			References_DataBase2Tablespace_ZOS,
			References_TSpaceIndexeDatabase2Bufferpool,
			References_Plan2All_ZOS,
			References_Collection2Package_ZOS,
			References_Collection2Routine_ZOS,
			References_WorkLoad2ServiceClass,
			References_SYSVIEWDEP_ZOS_Part2,
			References_TSpace2Bufferpool,
			References_Index2Bufferpool,
			References_Database2Bufferpool,
			References_TSpace2StorageGroup_ZOS,
			References_Indexes2StorageGroup_ZOS,
			References_Database2StorageGroup_ZOS,
			References_Synonyms2Tables_ZOS,
			References_Routines2Types,
			References_SYSPACKDEP_ZOS_Part2,
			References_SYSFEDERATEDOBJECTWS,
			References_SYSFEDERATEDOBJECTSN,
			References_SQLRoutines_ZOS,
			References_Trigger2View_ZOS,
			References_MaskPermission2Tables,
			References_UsageList2TableIndex,
			References_TSpace2StorageGroup,
			References_Constraint2Table,
			References_Check2Table,
			References_FK2Table,
			References_FK2PK,
			References_ModuleAlias2Module,
			References_SequenceAlias2Sequence,
			References_Versioning2Table,
			References_Table2SecurityPolicy,
			References_Table2SecurityLabel,
			References_SecurityLabel2SecurityPolicy,
			References_SecurityPolicy2SecurityLabelComponent,
			References_SYSDEPENDENCIES,
			References_PlSqlPackage2Table,
			References_Datatype2Table,
			References_Constraint2Index,
			References_Transform2Func,
			References_Routine2Transform,
			References_ProcVersions,
			References_Deps2Module,
			References_Var2UDB,
			References_Transform2StructuredType,
			References_Table2CloneTable,
			References_SourcedFunctions,
			References_Table2ArchiveTable,
			References_CursorType2RowType,
			References_Contraint2Routine_UDB,
			References_FK2PKTable,
			References_Routine2Constraint_UDB,
			References_MaskPermission2Function,
			References_DistinctType2RowType,
			References_Plan2Collection_ZOS,
			References_Table2AuditPolicy,
			References_PlSqlPackage2PlSqlPackage,
			/// <summary>
			/// Pinned to the next free values after the reference range, so adding reference
			/// members above would collide with these.
			/// </summary>
			DatabasesTemplates = 10088,
			ColumnsSequence = 10089,
		}
		#endregion

		#region Nested type: StepsToGenerate
		public enum StepsToGenerate
		{
			/// <summary>
			/// Implicit values 0, 1 and 2.
			/// </summary>
			One,
			Two,
			Three
		}
		#endregion

		public enum ActionType
		{
			Unknown,
			Column,
			Function,
			Table,
			Procedure
		}

		#endregion

		#region Delegates

		/// <summary>
		/// Receives the current count; AbortLoad below takes no arguments. Both return a bool.
		/// </summary>
		public delegate bool OverLimit(int currentCount);

		public delegate bool AbortLoad();

		#endregion
	}
}
