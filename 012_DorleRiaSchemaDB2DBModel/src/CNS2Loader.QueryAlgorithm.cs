/*
 * Turns DB2 catalog rows into model datatypes and tablespace kinds, cuts routine bodies out of
 * source text with the SQL PL parser, and assembles the catalog queries for a server type and
 * version. CreateAlgo walks the UDB or z/OS query table and filters each entry by version range,
 * load mode and limitations. A registered loader may replace or drop an entry. The surviving text
 * is then formatted with parameters and the schema name, and the version-marked blocks are trimmed
 * with the static regexes. Reference queries are wrapped in an outer SELECT, and each limitation
 * string replaces the WHERE markers to give one query text. FindRefQuery and ReferenceQueries
 * choose among reference query entries.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;


	using DorleRia.General.SysInterfaces;
	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;
	using DorleRia.Schema.DB2.DBModel.Properties;
	using Quest.QP5;
	using Quest.Toad.Parser;

	public sealed partial class CNS2Loader : CNSLoader
	{
		/// <summary>
		/// System types are decoded from the catalog id, length, scale, subtype and CCSID. User
		/// types are classified by the first METATYPE letter on servers at or above Version12, and
		/// otherwise recorded as specialType with a plain schema.name reference.
		/// </summary>
		private static void FillDatatype_ZOS(CNS2Datatype oDt, IDataRecord row, string sSchemaNullName, bool bIdMinus1,
			CNS2Node schema)
		{
			// The cast unboxes directly, so the column must arrive as a boxed int; any other
			// numeric type throws InvalidCastException.
			if ((int)row["TYPEISSYSTEM"] == 1)
			{
				FillSysType_ZOS(oDt, row["DATATYPEID"], bIdMinus1, row["LENGTH"], row["SCALE"], row["SUBTYPE"],
					row["CCSID"]);
			}
			else
			{
				if (schema.Connection.ServerVersion.CompareTo(DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.AbstractLoader.Version12)>= 0 )
				{
					var typemetatype = (string) row["METATYPE"];
					// Reads only the first character, so an empty METATYPE string would throw.
					switch (typemetatype[0])
					{
						case 'R':
							oDt.TypeInd = DataTypeInd.DistinctType;
							break;
						default:
							// The security label type returns before Custom is set, so it carries
							// no schema/type reference.
							if ((string) row["TYPENAME"] == "DB2SECURITYLABEL" && (string) row["TYPESCHEMA"] == "SYSPROC")
							{
							    oDt.TypeInd = DataTypeInd.SecurityLabel;
							    return;
							}
						    // The source type id is looked up in the UDB dictionary; ids not
						    // present map to unknownType rather than throwing.
						    var nSourceTypeInd = Convert.ToInt32(NotDBNull(row["SOURCETYPEID"]));
							// 'R' was already handled by the outer switch, so this inner switch
							// only sees the remaining letters.
							switch (typemetatype[0])
							{
								case 'A':
									oDt.TypeInd = DataTypeInd.ARRAY; // ARRAY
									oDt.BaseTypeInd = s_dictTypesUDB.ContainsKey(nSourceTypeInd)
										? s_dictTypesUDB[nSourceTypeInd]
										: DataTypeInd.unknownType;
									break;
								case 'C':
									oDt.TypeInd = DataTypeInd.RowType;
									break;
								case 'F':
									oDt.TypeInd = DataTypeInd.cursorType;
									break;
								default:
									oDt.TypeInd = DataTypeInd.specialType;
									oDt.BaseTypeInd = s_dictTypesUDB.ContainsKey(nSourceTypeInd)
										? s_dictTypesUDB[nSourceTypeInd]
										: DataTypeInd.unknownType;
									break;
							}

							break;
					}

					if (row["TYPENAME"] != DBNull.Value)
					{
						// The reference starts at the schema node; when the row has a non-null
						// TYPEMODULENAME, the type is nested under a module node inside that
						// schema.
						var objectId = NodeId.Create(
							CNSTextHelper.TrimEndDB2Name((string) row["TYPESCHEMA"]),
							SQLObject.SCHEMA,
							null);
						object v;
						// TryGetRowValue keeps rows that lack the TYPEMODULENAME column from
						// failing.
						if (TryGetRowValue(row, "TYPEMODULENAME", out v) && v != DBNull.Value)
						{
							objectId = NodeId.Create(objectId,
								NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) v),
									SQLObject.MODULE,
									null));
						}

						// A distinct type is referenced with the ROWTYPE object kind; every other
						// user type uses DATATYPE.
						oDt.Custom = NodeId.Create(objectId,
							NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) row["TYPENAME"]),
								oDt.TypeInd == DataTypeInd.DistinctType
									? SQLObject.ROWTYPE
									: SQLObject.DATATYPE,
								null));
					}
				}
				else
				{
					// On servers below Version12 every user type becomes specialType without
					// looking at METATYPE.
					oDt.TypeInd = DataTypeInd.specialType;
					oDt.SetCustom((string)row["TYPESCHEMA"], (string)row["TYPENAME"]);
				}
			}
		}

		/// <summary>
		/// Fills TypeInd, Precision, Scale and Subtype from raw catalog values, adjusting the kinds
		/// that z/OS stores with a different encoding.
		/// </summary>
		private static void FillSysType_ZOS(CNS2Datatype oType, object oTYPEID, bool bIdMinus1, object oLENGTH, object oSCALE,
			object oSUBTYPE, object oCCSID)
		{
			// With bIdMinus1 the id is shifted down before lookup, e.g. catalog id 5 reads entry
			// 4.
			oType.TypeInd = s_dictTypesZOS[bIdMinus1 ? Convert.ToInt32(oTYPEID) - 1 : Convert.ToInt32(oTYPEID)];
			oType.Precision = Convert.ToInt32(oLENGTH);
			// A packedDecimal with length 4 becomes fixDec, and any other length becomes floatNum.
			if (oType.TypeInd == DataTypeInd.packedDecimal)
			{
				if (oType.Precision == 4)
				{
					oType.TypeInd = DataTypeInd.fixDec;
				}
				else
				{
					oType.TypeInd = DataTypeInd.floatNum;
				}
			}

			// decFloat length is converted to digits: length 8 gives precision 16, and any other
			// length gives 34.
			if (oType.TypeInd == DataTypeInd.decFloat)
			{
				if (oType.Precision == 8)
				{
					oType.Precision = 16;
				}
				else
				{
					oType.Precision = 34;
				}
			}

			oType.Scale = Convert.ToInt32(oSCALE);
			// The check is on BaseTypeInd; for the graphic kinds the scale is reduced by 4, e.g.
			// 10 becomes 6.
			if (oType.BaseTypeInd == DataTypeInd.tsGraphic || oType.BaseTypeInd == DataTypeInd.vGraphic ||
				oType.BaseTypeInd == DataTypeInd.cGraphic)
			{
				oType.Scale -= 4;
			}

			// Subtype letters other than B, M or S leave Subtype unchanged.
			if (oSUBTYPE != null)
			{
				switch (((string)oSUBTYPE)[0])
				{
					case 'B':
						oType.Subtype = CNS2Datatype.SubtypeInd.BIT;
						break;

					case 'M':
						oType.Subtype = CNS2Datatype.SubtypeInd.MIXED;
						break;

					case 'S':
						oType.Subtype = CNS2Datatype.SubtypeInd.SBCS;
						break;
				}

				// Only on servers with Major above 11, a parsable CCSID of 1200 or 1208 overrides
				// the subtype taken from the letter. Other CCSIDs keep it.
				if (oCCSID != null && oType.Parent.Connection.ServerVersion.Major > 11)
				{
					int n;
					if (int.TryParse(oCCSID.ToString(), out n))
					{
						switch (n)
						{
							case 1200:
								oType.Subtype = CNS2Datatype.SubtypeInd.CCSID_1200;
								break;

							case 1208:
								oType.Subtype = CNS2Datatype.SubtypeInd.CCSID_1208;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Used as a Regex MatchEvaluator. It puts a CRLF before each matched fragment so that the
		/// fragment starts a new line.
		/// </summary>
		private static string FormatMaskExpressionMatchEvaluator(Match match)
		{
			return "\r\n" + match.Value;
		}

		/// <summary>
		/// 'I' and 'K' only set bMemberCluster and report Undefined. Unknown letters also give
		/// Undefined with the flag false.
		/// </summary>
		private static CNS2Tablespace.TypeInd SwitchSpaceType_ZOS(object oType, out bool bMemberCluster)
		{
			bMemberCluster = false;
			switch (((string) oType)[0])
			{
				case 'I':
				case 'K':
					bMemberCluster = true;
					return CNS2Tablespace.TypeInd.Undefined;

				case 'L':
					return CNS2Tablespace.TypeInd.LARGE;

				case 'O':
					return CNS2Tablespace.TypeInd.LOB;

				case 'R':
					return CNS2Tablespace.TypeInd.RANGE;

				case 'G':
					return CNS2Tablespace.TypeInd.GROWTH;

				case 'P':
					return CNS2Tablespace.TypeInd.IMPLICITFORXML;

				default:
					return CNS2Tablespace.TypeInd.Undefined;
			}
		}

		/// <summary>
		/// For types other than G, P, O and R, a nonzero partition count gives Partitioned. Zero
		/// partitions with a nonzero segment size gives Segmented, e.g. parts 0 and segsize 4.
		/// Non-numeric counts make Int16.Parse throw.
		/// </summary>
		private static CNS2Tablespace.SubTypeInd TSSubType_ZOS(object oType, object oParts, object oSegsize)
		{
			if (oType.ToString() != "G" && oType.ToString() != "P" && oType.ToString() != "O" && oType.ToString() != "R")
			{
				if (
					Int16.Parse(oParts.ToString()) == 0)
				{
					if (Int16.Parse(oSegsize.ToString()) != 0)
					{
						return CNS2Tablespace.SubTypeInd.Segmented;
					}
				}
				else
					return CNS2Tablespace.SubTypeInd.Partitioned;
			}
			// Also reached for zero partitions with segment size 0.
			return CNS2Tablespace.SubTypeInd.Undefined;
		}

		/// <summary>
		/// Parses the collected routine source and stores everything from the routine-body item
		/// onward as Body. If parsing fails, the whole text goes to Text instead and the exception
		/// is logged.
		/// </summary>
		private void SetText(CNS2Routine_ZOS oRoutine, StringBuilder sbText)
		{
			if (oRoutine == null)
			{
				return;
			}

			// An empty builder sets Body to empty, but parsing is still attempted and may
			// overwrite it.
			if (sbText.Length == 0)
			{
				oRoutine.Body = string.Empty;
			}

			var fullRoutineText = sbText.ToString();
			// The builder is cleared so the caller can reuse it for the next routine.
			sbText.Length = 0;

			try
			{
				Shell.Init(0L);
				ParserShell.SetQp5SystemMessage();

				using (var oShell = new Shell(Language.SqlPl))
				{
					oShell.SetParseInfoVersion(ParseInfoVersion.Db2v101);
					TextsParser.FixText(fullRoutineText, oRoutine.ItemType);

					// Only the last chunk is searched for the body; Last throws when there are no
					// chunks, and the catch handles that.
					using (var oChunk = oShell.Chunks(fullRoutineText).Cast<Chunk>().Last())
					{
						var item = oChunk.SelectSingleItem(Routinebody);
						// The body runs from the item's offset to the end of the full text.
						oRoutine.Body = TextsParser.FixText(fullRoutineText.Substring(item.Offset), oRoutine.ItemType);
					}
				}
			}

			catch (Exception ex)
			{
				oRoutine.Text = TextsParser.FixText(fullRoutineText, oRoutine.ItemType);
				RootManager.PLLogger.LogException(ex);
			}
		}

		/// <summary>
		/// Scans the query table from the end and returns the last reference entry for indQuery
		/// whose range contains the version; MinVersion is inclusive and MaxVersion exclusive. If
		/// no range matches, the earliest entry with that index is returned, and null if there is
		/// none.
		/// </summary>
		private static QueryReferenceParms FindRefQuery(ICNSConnection iConnection, DBInd indDB,
			QueryInd indQuery)
		{
			var qq = indDB == DBInd.UDB ? QueriesUDB : QueriesZOS;
			QueryReferenceParms qRefPrev = null;

			if (iConnection.CompatibleVersion == null)
			{
				iConnection.UpdateCompatibleVersion();
			}

			// The compatible version is refreshed once when missing and takes priority over the
			// server version.
			var iVersion = iConnection.CompatibleVersion ?? iConnection.ServerVersion;
			for (var i = qq.Length - 1; i >= 0; i--)
			{
				if (qq[i] is QueryReferenceParms && qq[i].QueryIndex == indQuery)
				{
					qRefPrev = (QueryReferenceParms)qq[i];
					if (qRefPrev.MinVersion == null || iVersion.CompareTo(qRefPrev.MinVersion) >= 0)
					{
						if (qRefPrev.MaxVersion == null || iVersion.CompareTo(qRefPrev.MaxVersion) < 0)
						{
							return qq[i] as QueryReferenceParms;
						}
					}
				}
			}

			return qRefPrev;
		}

		/// <summary>
		/// Yields every QueryInd from c_nReferencesQueriesIndex up to the highest enum value that
		/// IsReferenceQuery accepts, in ascending order.
		/// </summary>
		private static IEnumerable<QueryInd> ReferenceQueries()
		{
			var queryIndices = Enum.GetValues(typeof (QueryInd));

			// Integers in gaps between enum members are also cast and tested.
			for (var i = c_nReferencesQueriesIndex; i <= (int) queryIndices.GetValue(queryIndices.GetUpperBound(0)); i++)
			{
				var queryInd = (QueryInd) i;
				if (IsReferenceQuery(queryInd))
				{
					yield return queryInd;
				}
			}
		}

		/// <summary>
		/// Matches both the opening --#&gt;version and the closing --#&lt;version marker, so
		/// replacing it with empty keeps the enclosed SQL.
		/// </summary>
		private static Regex GetVersionLimitersRegex(string version)
		{
			return new Regex(string.Format(@"--#[><]{0}", version), RegexOptions.Singleline);
		}

		private static Regex GetVersionPartRegex(string version)
		{
			// The lazy .*? stops at the nearest closing marker, and Singleline lets it span
			// newlines; replacing the match removes the whole marked block.
			return new Regex(string.Format(@"--#>{0}.*?--#<{0}", version), RegexOptions.Singleline);
		}

		/// <summary>
		/// Returns one Query per accepted index. For each entry, the first applicable one in table
		/// order wins, and its text is fully resolved for the given version and options.
		/// </summary>
		private static QAlgotythm CreateAlgo(CNS2Loader cnsLoader, DBInd indDB2ServerType, string sSchemaNameSingleQuoted,
			ICNSVersion iVersion, LimitationsPack packLimitations, bool bIncludeSystemGrantors, bool bIncludeSystemObjects)
		{
			var oAlgo = new QAlgotythm();

			QueryParms[] arrQueries;

			switch (indDB2ServerType)
			{
				case DBInd.UDB:
					arrQueries = QueriesUDB;
					break;

				case DBInd.zOS:
					arrQueries = QueriesZOS;
					break;

				default:
					throw new ApplicationException(string.Format(Resources.Exc_UnknownServerType, indDB2ServerType));
			}

			for (var i = 0; i < arrQueries.Length; i++)
			{
				var oQueryParms = arrQueries[i];

				// Without limitations, parameterless entries are skipped, except
				// DatasetsTemplates.
				if (packLimitations == null && oQueryParms.QueryIndex != QueryInd.DatasetsTemplates &&
					((oQueryParms.Parameters == null || oQueryParms.Parameters.Length == 0)))
				{
					continue;
				}

				var qInd = oQueryParms.QueryIndex;

				// Reference queries are built only when limitations are given.
				if (packLimitations == null && IsReferenceQuery(qInd))
				{
					continue;
				}

				// MinVersion is inclusive and MaxVersion exclusive, e.g. MaxVersion 10 excludes a
				// 10.1 server.
				if (oQueryParms.MinVersion != null && iVersion.CompareTo(oQueryParms.MinVersion) < 0)
				{
					continue;
				}

				if (oQueryParms.MaxVersion != null && iVersion.CompareTo(oQueryParms.MaxVersion) >= 0)
				{
					continue;
				}

				// Later table entries with an index already added are ignored.
				if (oAlgo.Contains(qInd))
				{
					continue;
				}

				Base.Loader.Loaders.AbstractLoader loader = cnsLoader.GetRegisteredLoader(indDB2ServerType, qInd);
				if (loader != null)
				{
					// A registered loader may supply its own query for this version; null drops
					// the index.
					oQueryParms = loader.GetQuery(qInd, iVersion);
					if (oQueryParms == null)
					{
						continue;
					}
				}

				if (packLimitations == null)
				{
					// non-query queries for schema comparison
					switch (indDB2ServerType)
					{
						case DBInd.UDB:
							switch (oQueryParms.QueryIndex)
							{
								case QueryInd.StorageGroups:
								case QueryInd.DatabaseSets:
								case QueryInd.TablespaceParts:
								case QueryInd.Plans:
								case QueryInd.PlansPkList:
								case QueryInd.PlansDBRMs:
								case QueryInd.PlansEnvironments:
								case QueryInd.PackagesEnvironments:
								case QueryInd.SecurityLabelComponents:
								case QueryInd.SecurityLabelComponentElements:
								case QueryInd.SecurityPolicies:
								case QueryInd.SecurityPolicyComponentRules:
								case QueryInd.SecurityPoliciesDictionary:
								case QueryInd.SecurityLabels:
								case QueryInd.Collections:
								case QueryInd.Roles:
								case QueryInd.WorkLoad:
								case QueryInd.WorkLoadConnectParams:
								case QueryInd.Databases:
								case QueryInd.PlanAuth:
								case QueryInd.WorkLoadAuth:
								case QueryInd.RoleAuth:
									continue;
							}

							break;

						case DBInd.zOS:
							QueryInd query = oQueryParms.QueryIndex;
							// These ranges rely on the declaration order of QueryInd members.
							if ((query >= QueryInd.DatabasesTemplates && query <= QueryInd.StorageGroups) ||
								(query >= QueryInd.Collections && query <= QueryInd.ColumnsSequence) ||
								query == QueryInd.PackageAuth || query == QueryInd.PlanAuth)
							{
								continue;
							}

							break;
					}
				}

				if ((packLimitations != null) && !packLimitations.ContainsKey(qInd))
				{
					continue;
				}

				string query1 = oQueryParms.Text;
				if (oQueryParms.Parameters != null)
				{
					// Formatting runs twice, so placeholders meant for the schema name must
					// survive the first pass as {0}.
					query1 = string.Format(query1, oQueryParms.Parameters);
				}

				if (qInd != QueryInd.SecurityLabels)
				{
					// SecurityLabels text is not given the schema name.
					query1 = string.Format(query1, sSchemaNameSingleQuoted);
				}

				// Each pair below keeps a version block by stripping only its markers when the
				// condition holds, and deletes the whole block otherwise. For example, on 9.5 the
				// 9.5-only blocks stay and the 9.1-only blocks go.
				switch (iVersion.CompareTo("8.2.8")>=0)
				{
					case true:
						query1 = s_regexV828Limiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV828Part.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.Major == 9 && iVersion.Minor <= 1)
				{
					case true:
						query1 = s_regexV9OnlyLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV9OnlyPart.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.Major >= 9)
				{
					case true:
						query1 = s_regexV9PartLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV9Part.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.Major == 9 && iVersion.Minor == 5)
				{
					case true:
						query1 = s_regexV95OnlyLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV95Only.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.CompareTo(CNSVersion.V9_5) >= 0)
				{
					case true:
						query1 = s_regexV95PartLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV95Part.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.Major == 9 && iVersion.Minor == 7)
				{
					case true:
						query1 = s_regexV97OnlyLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV97Only.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.CompareTo(CNSVersion.V9_7) >= 0)
				{
					case true:
						query1 = s_regexV97PartLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV97Part.Replace(query1, string.Empty);
						break;
				}

				switch (iVersion.Major >= 10)
				{
					case true:
						query1 = s_regexV10PartLimiters.Replace(query1, string.Empty);
						break;
					default:
						query1 = s_regexV10Part.Replace(query1, string.Empty);
						break;
				}

				// Removing the exclusion block lets system grantors through.
				if (bIncludeSystemGrantors)
				{
					query1 = s_regexExcludeSystemGrantors.Replace(query1, string.Empty);
				}

				if (bIncludeSystemObjects)
				{
					// The system-objects block is replaced with nothing, which drops that filter.
					const string sSubstInclSystemObjects = @"";
					query1 = s_regexSystemObjects.Replace(query1, sSubstInclSystemObjects);
				}

				if (IsReferenceQuery(qInd))
				{
					// References-only wrapping exists only for z/OS; a UDB query keeps its inner
					// text in that mode.
					var bGetReferencesOnly = (packLimitations != null) && packLimitations.ContainsOnlyReferences;
					if (bGetReferencesOnly)
					{
						switch (indDB2ServerType)
						{
							case DBInd.zOS:
								// The trailing FOR READ ONLY WITH UR is cut off by its length
								// before wrapping, then appended again after the optional WHERE.
								// The inner text must end with exactly that clause.
								query1 =
									string.Format(
										@"SELECT base_refs.dtype, base_refs.dschema, base_refs.dname, base_refs.btype,
  CASE WHEN base_refs.bschema = base_refs.dschema THEN '-' ELSE base_refs.bschema END AS bschema,
  base_refs.bname, base_refs.dver AS d_ext_str_0, base_refs.bver AS b_ext_str_0, 
  base_refs.dver as dver, base_refs.bver as bver, base_refs.mutual
  FROM ( {0}) base_refs",
										query1.Remove(query1.Length - @"FOR READ ONLY WITH UR".Length,
											@"FOR READ ONLY WITH UR".Length));

								if (!bIncludeSystemObjects)
								{
									query1 += @" WHERE ( base_refs.dschema IS NULL OR base_refs.dschema NOT LIKE 'SYS%')" +
												@"AND ( base_refs.bschema IS NULL OR base_refs.bschema NOT LIKE 'SYS%')";
								}

								query1 += @" FOR READ ONLY WITH UR";
								break;
						}
					}
					else
					{
						switch (indDB2ServerType)
						{
							case DBInd.UDB:
								// The wrapper renames columns to the d_/b_ ext slots. For routines
								// it prefers the routine name over the version string.
								query1 =
									string.Format(@"SELECT base_refs.dtype, base_refs.dschema, base_refs.dname, base_refs.btype,
  CASE WHEN base_refs.bschema = base_refs.dschema THEN '-' ELSE base_refs.bschema END AS bschema,
  base_refs.bname, COALESCE(base_refs.droutinename, base_refs.dver) AS d_ext_str_0, COALESCE(base_refs.broutinename, base_refs.bver) AS b_ext_str_0,
  base_refs.dparcount AS d_ext_int_0, base_refs.bparcount AS b_ext_int_0, base_refs.mutual
  FROM ({0}) base_refs",
										query1.Remove(query1.Length - @"FOR READ ONLY WITH UR".Length,
											@"FOR READ ONLY WITH UR".Length));

								if (!bIncludeSystemObjects)
								{
									query1 += @" WHERE ( base_refs.dschema IS NULL OR base_refs.dschema NOT IN ('SYSIBM', 'SYSFUN') )
  AND ( base_refs.bschema IS NULL OR base_refs.bschema NOT IN ('SYSIBM', 'SYSFUN') )";
								}

								query1 += @" FOR READ ONLY WITH UR";
								break;
							case DBInd.zOS:
								query1 =
									string.Format(@"SELECT base_refs.dtype, base_refs.dschema, base_refs.dname, base_refs.btype,
    CASE WHEN base_refs.bschema = base_refs.dschema THEN '-' ELSE base_refs.bschema END AS bschema,
  base_refs.bname, COALESCE(SYSIBM.RTRIM(base_refs.droutinename), base_refs.dver) AS d_ext_str_0,
  COALESCE(SYSIBM.RTRIM(base_refs.broutinename), base_refs.bver) AS b_ext_str_0, base_refs.dparcount AS d_ext_int_0, base_refs.bparcount AS b_ext_int_0,
  base_refs.dver as dver, base_refs.bver as bver, base_refs.mutual
  FROM ({0}) base_refs",
										query1.Remove(query1.Length - @"FOR READ ONLY WITH UR".Length,
											@"FOR READ ONLY WITH UR".Length));

								if (!bIncludeSystemObjects)
								{
									query1 += @" WHERE ( base_refs.dschema IS NULL OR base_refs.dschema NOT LIKE 'SYS%')" +
												@"AND ( base_refs.bschema IS NULL OR base_refs.bschema NOT LIKE 'SYS%')";
								}

								query1 += @" FOR READ ONLY WITH UR";
								break;
						}
					}
				}

				var arrQueryTexts = new List<string>();
				if (packLimitations != null)
				{
					if (packLimitations.ContainsKey(qInd))
					{
						foreach (var pack in packLimitations.GetLimitations(qInd))
						{
							var sQuery = query1;
							// Matches are replaced from last to first, so each edit leaves earlier
							// match positions valid. Every limitation string yields its own query
							// text, and an empty one just removes the marker.
							var matches = s_regexWHERE.Matches(query1);
							for (var ii = matches.Count - 1; ii >= 0; ii--)
							{
								var match = matches[ii];
								if (match.Success)
								{
									sQuery = sQuery.Remove(match.Index, match.Length);
									if (!string.IsNullOrEmpty(pack))
									{
										sQuery = sQuery.Insert(match.Index, pack);
									}
								}
							}

							// In limitation mode the schema-compare-only blocks are removed; in
							// the other mode the scripter-only blocks are removed.
							arrQueryTexts.Add(s_regexSchemaCompareOnly.Replace(sQuery, string.Empty));
						}
					}
				}
				else
				{
					arrQueryTexts.Add(s_regexScripterOnly.Replace(query1, string.Empty));
				}

				for (var ii = 0; ii < arrQueryTexts.Count; ii++)
				{
					// Any markers still left in the text are stripped so none reach the server.
					arrQueryTexts[ii] = s_regexAllMarkers.Replace(arrQueryTexts[ii], string.Empty);
				}

				oAlgo.Add(new Query(oQueryParms.QueryIndex, arrQueryTexts,
					packLimitations != null ? packLimitations.GetLimitations(qInd) : null, oQueryParms.IndexDelta));
			}

			return oAlgo;
		}
	}
}
