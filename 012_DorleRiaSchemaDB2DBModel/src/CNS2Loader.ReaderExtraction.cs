/*
 * Fills the DB2 database model from the rows of one catalog query, keyed by a query kind. A loader
 * registered for the database type and query kind takes precedence: its extractor reads every row.
 * Otherwise hard-coded branches for UDB LUW and z/OS handle each kind. Several kinds rebuild one
 * object from consecutive rows: a sequence or column-position value says whether a row continues
 * the current object or starts a new one. Each failing row goes to CatchFillingModelException, and
 * a count of errors raises one progress warning at the end. Static tables map numeric catalog type
 * codes to model data types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;

using DorleRia.General.SysInterfaces;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

using DorleRia.Schema.DB2.DBModel.Base.Loader;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders;

namespace DorleRia.Schema.DB2.DBModel
{
	public sealed partial class CNS2Loader : CNSLoader
	{		
		/// <summary>
		/// The reader must be positioned before its first row and is consumed to the end; rows are
		/// expected in catalog order, with multi-row objects kept together.
		/// </summary>
		private void DirectExtractQuery(IDataReader iCnsReader, QueryInd indDT, CNS2Database oDBParent, CNSPLProgress plProgress)
		{
			// Reset on entry so the warning at the end reflects only this query.
			m_nErrorsOccuredDuringExtractionCount = 0;
			//load the extractor if there is any:
			AbstractLoader loader = this.GetRegisteredLoader(oDBParent.DBType, indDT);
			// These parent holders and the shared text builder carry state across rows, because
			// one table, view or routine text can span several consecutive rows.
			CNS2Table_ZOS tableCurrentNodeParent = null;
			StringBuilder textSourceBuilder = new StringBuilder(c_nStringBuilderStartingSize);
			CNS2View_ZOS viewCurrentNodeParent = null;
			CNS2Routine_ZOS routineCurrentNodeParent = null;
			// A registered loader wins even when the database type is UDB LUW or z/OS, so none of
			// the hard-coded branches below run.
			if (loader != null)
			{
				//there is a loader
				ExtractRecord extractor = loader.GetExtractor(indDT);
				//extractor did not load extractors corectly
				if (extractor == null) throw new ApplicationException(string.Format(@"Cannot locate extractor for: {0}", indDT));

				//before extracting the data that corespond to this type - we must be able to clear some data beforehand
				try
				{
					// BeforeExtract sits inside the try, so AfterExtract still runs if
					// BeforeExtract or the reader throws.
					loader.BeforeExtract(indDT, oDBParent);

					//go to the extraction
					while (iCnsReader.Read())
					{
						// Each row is guarded on its own, so one bad row is reported and the loop
						// moves on to the next.
						try
						{
							extractor(iCnsReader);
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
				}
				finally
				{
					loader.AfterExtract(indDT);
				}
			}
			#region UDB
			else if (oDBParent.DBType == DBInd.UDB_LUW)
			{
				#region Catches
				//next section is all hard coded
				//check for the query type
				//act on it properly
				if (indDT == QueryInd.Columns)
				{
					// Columns are loaded first, so the pass below can tell which views still have
					// no columns at all.
					while (iCnsReader.Read())
					{
						try
						{
							ExtractDataRow_UDB(oDBParent, indDT, iCnsReader);
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}

					#region EXTEND: Views that are invalid - find their columns via their text
					//check the views that are invalid and have 0 columns and fill them from the catalog text
					if (oDBParent.Schemas != null && oDBParent.Schemas.Count > 0)
					{
						// Invalid views get no column rows from the catalog, so their column names
						// are recovered from the column list in their catalog text.
						foreach (CNS2Schema oSchema in oDBParent.Schemas)
						{
							NodeCollection apCollectionsViews = null;
							oSchema.CollectionPack.TryGetValue(SQLObject.View, out apCollectionsViews);

							// A schema without a view collection is skipped and the next
							// schema is examined.
							if (apCollectionsViews == null) continue;

							foreach (CNS2View_UDB vCurrent in apCollectionsViews)
							{
								//process only invalid views that do not have any columns
								if (vCurrent.Invalid && vCurrent.Columns.Count == 0)
								{
									// Example: with catalog text "V (A, B) AS " once the body is
									// removed, '(' is at index 2 so the start is 3, and ')' is at
									// 7 so the length is 4, giving "A, B". That becomes "A,B" and
									// then the names A and B.
									string sTemp = vCurrent.CatalogText;

									//skip if the catalog text is malformed
									if (!sTemp.Contains(vCurrent.Body)) continue;

									//remove the body and from within that fetch the list of columns
									sTemp = sTemp.Replace(vCurrent.Body, string.Empty);
									int nStartIndx = sTemp.IndexOf('(') + 1;
									// This value is a length for Substring, not an end index. If
									// ')' is missing, LastIndexOf gives -1 and the length is
									// negative, so the check below skips the view.
									int nEndIndx = sTemp.LastIndexOf(')') - nStartIndx;

									// A length that is not positive skips this view only.
									if (nEndIndx <= 0) continue;

									sTemp = sTemp.Substring(nStartIndx, nEndIndx);
									//remove spaces:
									sTemp = sTemp.Replace(" ", string.Empty);
									// fix double quotes in case there are any:
									sTemp = sTemp.Replace("\"", string.Empty);

									//now fill the columns - what we get does not have any quotes - so we need to find them straight
									string[] arColumnNames = sTemp.Split(',');
									// Consecutive or trailing commas produce empty entries, and
									// those are dropped.
									foreach (string sColName in arColumnNames)
									{
										//if this column name is really whitespace then ignore it
										if (sColName.Length == 0) continue;
										//fill the node:
										NodeId ndIdCol = NodeId.Create(oSchema.Name, SQLObject.Schema, vCurrent.Name, SQLObject.View, sColName, SQLObject.Column);
										// Each name becomes a column node under schema, view and
										// column, created and added to the model in one step.
										oDBParent.CreateAddNode(ndIdCol);
									}
								}
							}
						}
					}
					#endregion
				}
				//handle primary keys:
				else if (indDT == QueryInd.Keys)
				{
					//while criteria compliant:
					CNS2Constraint_UDB constraintCurrentNodeParent = null;
					// Key rows come one per key column. COLSEQ 1 starts a new constraint, and
					// higher values append columns to the constraint built from the previous rows.
					while (iCnsReader.Read())
					{
						try
						{
							// The cast requires COLSEQ to arrive as a 16-bit integer; any other
							// type throws and is reported for this row.
							if (constraintCurrentNodeParent != null && (short)iCnsReader["COLSEQ"] > 1)
							{
								constraintCurrentNodeParent.KeyColumns.Add((string)iCnsReader["COLNAME"]);
							}
							else
							{
								// TABTYPE "T" places the constraint under a table and "N" under a
								// nickname. Any other value throws, and the row is reported
								// through the catch below.
								string sTABTYPE = (string)iCnsReader["TABTYPE"];
								SQLObject objType;
								switch (sTABTYPE)
								{
									case "T":
										objType = SQLObject.Table;
										break;
									case "N":
										objType = SQLObject.Nick;
										break;
									default:
										throw new ArgumentException(String.Concat(iCnsReader["TABTYPE"]?.ToString() ?? "", " is wrong type of table"));
								}
								NodeId idNodeConstr = NodeId.Create(((string)iCnsReader["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((string)iCnsReader["TABNAME"]).TrimEndDB2Name(), 
									objType, ((string)iCnsReader["CONSTNAME"]).TrimEndDB2Name(), 
									((int)iCnsReader["ISPRIMARY"]) == 1 ? SQLObject.PrimaryKey : SQLObject.UniqueConstraint);
								constraintCurrentNodeParent = (CNS2Constraint_UDB)oDBParent.CreateNode(idNodeConstr);
								oDBParent.Add(constraintCurrentNodeParent);
								constraintCurrentNodeParent.Comments = NotDBNullAndEmptyString(iCnsReader["REMARKS"]);
								constraintCurrentNodeParent.KeyColumns.Add(((string)iCnsReader["COLNAME"]).TrimEndDB2Name());
								// The "as" cast yields null when INDNAME is DBNull.
								constraintCurrentNodeParent.Index.Name = iCnsReader["INDNAME"] as string;
								if (iCnsReader["INDSCHEMA"] != DBNull.Value)
								{
									constraintCurrentNodeParent.Index.Schema = ((string)iCnsReader["INDSCHEMA"]).TrimEnd();
								}
								// PERIODPOLICY is read only from server major version 10 onward;
								// the value "O" marks that period overlaps are not allowed.
								if (oDBParent.Connection.ServerVersion.Major >= 10)
								{
									constraintCurrentNodeParent.PeriodOverlapsNotAllowed = "O".Equals(iCnsReader["PERIODPOLICY"]);
								}
								// ENFORCED is read only when the server version compares at or
								// above "10.5". Only "Y" sets Enforced to true.
								if (Connection.ServerVersion.CompareTo("10.5") >= 0)
								{
									constraintCurrentNodeParent.Enforced = Equals("Y", iCnsReader["ENFORCED"]);
								}
							}
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
				}
				#endregion
				else
				{
					// Every other UDB query kind is handled row by row by ExtractDataRow_UDB.
					while (iCnsReader.Read())
					{
						try
						{
							ExtractDataRow_UDB(oDBParent, indDT, iCnsReader);
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
				}
			}
			#endregion
			#region ZOS
			else if (oDBParent.DBType == DBInd.ZOS)
			{
				#region Catches
				// z/OS keys follow the same pattern as UDB, but COLSEQ above 1 also examines
				// PERIOD, on server version 10 and later only.
				if (indDT == QueryInd.Keys)
				{
					CNS2Constraint_ZOS ipsTemp = null;
					while (iCnsReader.Read())
					{
						try
						{
							if (ipsTemp != null && (short)iCnsReader["COLSEQ"] > 1)
							{
								//add another Primary key to the list :
								ipsTemp.KeyColumns.Add((string)iCnsReader["COLNAME"]);
								if (oDBParent.Connection.ServerVersion.Major >= 10)
								{
									string period = (string)iCnsReader["PERIOD"];
									// A PERIOD of "B" or "C" on any continuation column marks the
									// key as not allowing overlaps.
									if ("B".Equals(period) || "C".Equals(period))
									{
										ipsTemp.PeriodOverlapsNotAllowed = true;
									}
								}
							}
							else
							{
								NodeId idNodeConstr = NodeId.Create(((string)iCnsReader["TBCREATOR"]).TrimEndDB2Name(), SQLObject.Schema,
									((string)iCnsReader["TBNAME"]).TrimEndDB2Name(), SQLObject.Table,
									((string)iCnsReader["CONSTNAME"]).TrimEndDB2Name(),
									((string)iCnsReader["TYPE"]) == "P" ? SQLObject.PrimaryKey : SQLObject.UniqueConstraint);
								ipsTemp = (CNS2Constraint_ZOS)oDBParent.CreateNode(idNodeConstr);
								oDBParent.Add(ipsTemp);
								string ixName = (string)iCnsReader["IXNAME"];
								// An empty IXNAME means no index is recorded. The index schema is
								// stored only when the index owner differs from the constraint's
								// schema owner.
								if (ixName != string.Empty)
								{
									//if it is the same schema then save only the name as the owner is the schema
									if (((string)iCnsReader["IXOWNER"]).TrimEnd() != idNodeConstr.Parent.Owner)
									{
										ipsTemp.Index.Schema = ((string)iCnsReader["IXOWNER"]).TrimEndDB2Name();
									}
									ipsTemp.Index.Name = ixName;
								}
								//now the column names:
								ipsTemp.KeyColumns.Add((string)iCnsReader["COLNAME"]);
							}
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
				}
				else if (indDT == QueryInd.TableSources)
				{
					// Example: rows (T1, SEQNO 1, "CREATE"), (T1, SEQNO 2, " TABLE") and (T2,
					// SEQNO 1, ...) build "CREATE TABLE". That text is handed to T1 only when T2's
					// first row arrives.
					while (iCnsReader.Read())
					{
						try
						{
							// Servers below version 10 return the text in TEXT; later ones return
							// it in STATEMENT.
							string body = (string)iCnsReader[Connection.ServerVersion.Major < 10 ? "TEXT" : "STATEMENT"];
							if (tableCurrentNodeParent != null && iCnsReader["SEQNO"] != DBNull.Value && Convert.ToInt32(iCnsReader["SEQNO"]) > 1)
							{
								textSourceBuilder.Append(body);
							}
							else
							{
								if (tableCurrentNodeParent != null)
								{
									//save the old text
									if (textSourceBuilder.Length > 0)
									{
										SetText(tableCurrentNodeParent, textSourceBuilder);
									}
									// A fresh builder is allocated instead of clearing the old
									// one, so the builder passed to SetText is not changed
									// afterwards.
									textSourceBuilder = new StringBuilder(c_nStringBuilderStartingSize);
									tableCurrentNodeParent = null;
								}
								// Clears any text left by an earlier row whose table was never
								// found, so that text does not leak into this object.
								textSourceBuilder.Length = 0;
								textSourceBuilder.Append(body);

								NodeId idNodeParent = NodeId.Create(((string)iCnsReader["CREATOR"]).TrimEndDB2Name(), SQLObject.Schema,
									((string)iCnsReader["NAME"]).TrimEndDB2Name(), SQLObject.Table);
								// The table must already be in the model. If it is not, FindNode's
								// result is used right away on the next line and the row fails
								// into the catch.
								tableCurrentNodeParent = (CNS2Table_ZOS)oDBParent.FindNode(idNodeParent);
								tableCurrentNodeParent.FuncPath = (string)iCnsReader["PATHSCHEMAS"];
								// Maintenance codes other than S, U and F leave the table's
								// Maintenance unchanged.
								switch ((string)iCnsReader["MAINTENANCE"])
								{
									case "S"://system-maintained table
										tableCurrentNodeParent.Maintenance = CNS2Table.MaintenanceInd.SYSTEM;
										break;
									case "U"://user-maintained table
										tableCurrentNodeParent.Maintenance = CNS2Table.MaintenanceInd.USER;
										break;
									case "F"://ext cat. data
										tableCurrentNodeParent.Maintenance = CNS2Table.MaintenanceInd.FEDERATED_TOOL;
										break;
									default:
										break;
								}
							}
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
					//the last thing to do:
					if (tableCurrentNodeParent != null && textSourceBuilder.Length > 0)
					{
						SetText(tableCurrentNodeParent, textSourceBuilder);
					}
				}
				else if (indDT == QueryInd.Views)
				{
					while (iCnsReader.Read())
					{
						try
						{
							string body = (string)iCnsReader[Connection.ServerVersion.Major < 10 ? "TEXT" : "STATEMENT"];
							if (viewCurrentNodeParent != null && iCnsReader["SEQNO"] != DBNull.Value && Convert.ToInt32(iCnsReader["SEQNO"]) > 1)
							{
								textSourceBuilder.Append(body);
							}
							else
							{
								if (viewCurrentNodeParent != null)
								{
									//save the old text
									if (textSourceBuilder.Length > 0)
									{
										SetText(viewCurrentNodeParent, textSourceBuilder);
									}
									textSourceBuilder = new StringBuilder(c_nStringBuilderStartingSize);
									viewCurrentNodeParent = null;
								}
								textSourceBuilder.Append(body);

								NodeId idNodeParent = NodeId.Create(((string)iCnsReader["CREATOR"]).TrimEndDB2Name(), SQLObject.Schema,
									((string)iCnsReader["NAME"]).TrimEndDB2Name(), SQLObject.View);
								// Unlike tables and routines, views are created and added here
								// rather than looked up.
								viewCurrentNodeParent = (CNS2View_ZOS)oDBParent.CreateAddNode(idNodeParent);
								//is created correctly
								viewCurrentNodeParent.FuncPath = (string)iCnsReader["PATHSCHEMAS"];
								viewCurrentNodeParent.Qualifier = ((string)iCnsReader["QUALIFIER"]).TrimEndDB2Name();
								viewCurrentNodeParent.Comments = NotDBNullAndEmptyString(iCnsReader["REMARKS"]);
							}
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
					//the last thing to do:
					if (viewCurrentNodeParent != null && textSourceBuilder.Length > 0)
					{
						SetText(viewCurrentNodeParent, textSourceBuilder);
					}
				}
				else if (indDT == QueryInd.RoutineSources)
				{
					while (iCnsReader.Read())
					{
						try
						{
							string body = "";
							// TEXT is preferred when it is non-empty, then CREATESTMT; if both are
							// missing, an empty string is appended.
							if (iCnsReader["TEXT"] != DBNull.Value && !string.IsNullOrEmpty(iCnsReader["TEXT"].ToString()))
							{
								body = (string)iCnsReader["TEXT"];
							}
							else if (iCnsReader["CREATESTMT"] != DBNull.Value)
							{
								body = (string)iCnsReader["CREATESTMT"];
							}

							if (routineCurrentNodeParent != null && iCnsReader["SEQNO"] != DBNull.Value && Convert.ToInt32(iCnsReader["SEQNO"]) > 1)
							{
								textSourceBuilder.Append(body);
							}
							else
							{
								if (routineCurrentNodeParent != null)
								{
									//save the old text
									if (textSourceBuilder.Length > 0)
									{
										SetText(routineCurrentNodeParent, textSourceBuilder);
									}
									textSourceBuilder = new StringBuilder(c_nStringBuilderStartingSize);
									routineCurrentNodeParent = null;
								}
								textSourceBuilder.Length = 0;
								textSourceBuilder.Append(body);

								NodeId idNodeParent;
								// The trimmed VERSION becomes the fifth part of the node id, so
								// routines that differ only by version stay distinct.
								string sSpecific = iCnsReader["VERSION"].ToString().TrimEnd();
								string routineName = ((string)iCnsReader["SPECIFICNAME"]).TrimEndDB2Name();
								// Only the first character of ROUTINETYPE is checked: 'F' gives a
								// function, and anything else gives a procedure.
								SQLObject functionKind = ((string)iCnsReader["ROUTINETYPE"])[0] == 'F' ? SQLObject.Function : SQLObject.Procedure;
								idNodeParent = NodeId.Create(((string)iCnsReader["SCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, routineName, functionKind, sSpecific);
								routineCurrentNodeParent = (CNS2Routine_ZOS)oDBParent.FindNode(idNodeParent);
								// A missing routine throws a resource message rather than failing
								// on null, and the row is reported by the catch.
								if (routineCurrentNodeParent == null)
								{
									throw new ApplicationException(PLHelper.GetResString("LogExc_CannotFindParentObject"));
								}
								routineCurrentNodeParent.FuncPath = NotDBNullString(iCnsReader["PATHSCHEMAS"]);
							}
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
					//the last thing to do:
					if (routineCurrentNodeParent != null && textSourceBuilder.Length > 0)
					{
						SetText(routineCurrentNodeParent, textSourceBuilder);
					}
				}
				#endregion
				else
				{
					while (iCnsReader.Read())
					{
						try
						{
							ExtractDataRow_ZOS(oDBParent, indDT, iCnsReader);
						}
						catch (Exception exc)
						{
							CatchFillingModelException(iCnsReader, exc);
						}
					}
				}

				// Runs after every z/OS trigger row has been read. Each trigger in every schema
				// has its catalog text parsed and then fixed, and the result becomes its Body.
				if (indDT == QueryInd.Triggers)
				{
					foreach (CNS2Schema schemaCurrent in oDBParent.Schemas)
					{
						foreach (CNS2Trigger_ZOS triggerCurrent in schemaCurrent.Triggers)
						{
							//save the old text - parse it to remove the special characters
							string sOldText = triggerCurrent.CatalogText;
							TextsParser.ParseText(triggerCurrent.ItemType, triggerCurrent.DBType, ref sOldText, out sOldText, triggerCurrent);
							string sNewText = TextsParser.FixText(sOldText, triggerCurrent.ItemType);
							triggerCurrent.Body = sNewText;
						}
					}
				}
			}
			#endregion
			// One error gives a singular message and more give a message with the count; the
			// counter is then cleared.
			if (m_nErrorsOccuredDuringExtractionCount > 0)
			{
				if (m_nErrorsOccuredDuringExtractionCount == 1)
				{
					plProgress.SendSingleWarning(string.Format("{0}: Error has occured during extraction of query \"{1}\".\r\n\t See logfile for more details.",
						Connection.Parameters, indDT));
				}
				else
				{
					plProgress.SendSingleWarning(string.Format("{0}: {2} errors have occured during extraction of query \"{1}\".\r\n\t See logfile for more details.",
					Connection.Parameters, indDT, m_nErrorsOccuredDuringExtractionCount));
				}
				m_nErrorsOccuredDuringExtractionCount = 0;
			}
		}

		/// <summary>
		/// Gets the type from the UDB system tables
		/// </summary>
		/// <param name="typeId">The type identifier.</param>
		/// <returns></returns>
		public static DataTypeInd GetLuwType(int typeId)
		{
			// Example: GetLuwType(20) finds Bigint in the UDB table; a code with no entry returns
			// DataTypeInd.Invalid instead of throwing.
			DataTypeInd indType;
			if (s_dictTypesUDB.TryGetValue(typeId, out indType)) return indType;
			return DataTypeInd.Invalid;
		}

		/// <summary>
		/// Same lookup against the z/OS table, so the same number can mean different types on the
		/// two platforms.
		/// </summary>
		public static DataTypeInd GetZosType(int typeId)
		{
			DataTypeInd indType;
			if (s_dictTypesZOS.TryGetValue(typeId, out indType)) return indType;
			return DataTypeInd.Invalid;
		}

		/// <summary>
		/// Runs once before the class is first used. It builds the limiter and part regular
		/// expressions for each version tag, then fills the type tables.
		/// </summary>
		static CNS2Loader()
		{
			s_regexV828Limiters = GetVersionLimitersRegex("v828min");
			s_regexV828Part = GetVersionPartRegex("v828min");

			s_regexV9OnlyLimiters = GetVersionLimitersRegex("v9only");
			s_regexV9OnlyPart = GetVersionPartRegex("v9only");
			s_regexV9PartLimiters = GetVersionLimitersRegex("v9part");
			s_regexV9Part = GetVersionPartRegex("v9part");


			s_regexV95OnlyLimiters = GetVersionLimitersRegex("v95only");
			s_regexV95Only = GetVersionPartRegex("v95only");
			s_regexV95PartLimiters = GetVersionLimitersRegex("v95part");
			s_regexV95Part = GetVersionPartRegex("v95part");

			s_regexV97OnlyLimiters = GetVersionLimitersRegex("v97only");
			s_regexV97Only = GetVersionPartRegex("v97only");
			s_regexV97PartLimiters = GetVersionLimitersRegex("v97part");
			s_regexV97Part = GetVersionPartRegex("v97part");

			s_regexV10PartLimiters = GetVersionLimitersRegex("v10part");
			s_regexV10Part = GetVersionPartRegex("v10part");

			// The type tables are filled here, so GetLuwType and GetZosType find them ready on
			// first call.
			InitStatic();
		}

		/// <summary>
		/// INIT STATIC
		/// </summary>
		private static void InitStatic()
		{
			#region EXTEND - DataType Translation
			// Keys are the numeric type codes read from the UDB catalog. Each key appears once,
			// because a duplicate key would make the initializer throw.
			s_dictTypesUDB = new Dictionary<int, DataTypeInd>
				//hard code datatypes - those values cannot conflict and their numerical values cannot be changed
				//inspect them only from within the DB itself as it was done for each of them
			{
				{20, DataTypeInd.Bigint}
 				,{124, DataTypeInd.BLOB}
 				,{112, DataTypeInd.Boolean}
 				,{60, DataTypeInd.Char}
 				,{44, DataTypeInd.CLOB}
 				,{128, DataTypeInd.NChar}
 				,{100, DataTypeInd.Date}
 				,{16, DataTypeInd.Decimal}
 				,{8, DataTypeInd.Double}
 				,{24, DataTypeInd.Integer}
 				,{52, DataTypeInd.LONG_VARCHAR}
 				,{10, DataTypeInd.Real}
 				,{1, DataTypeInd.Reference}
 				,{28, DataTypeInd.Smallint}
 				,{104, DataTypeInd.Time}
 				,{108, DataTypeInd.Timestamp}
 				,{56, DataTypeInd.VarChar}
 				,{76, DataTypeInd.DBCLOB}
 				,{92, DataTypeInd.Graphic}
 				,{88, DataTypeInd.GRAPHIC_VARYING}
 				,{84, DataTypeInd.LONG_VARGRAPHIC}
 				,{144, DataTypeInd.XML}
 				,{4, DataTypeInd.DECFLOAT}
 				,{148, DataTypeInd.DATALINK}
 				,{156, DataTypeInd.Array}
 				,{158, DataTypeInd.Cursor}
			};

			// z/OS catalog codes use a separate numbering, so this table shares no lookups with
			// the UDB one.
			s_dictTypesZOS = new Dictionary<int, DataTypeInd>
			{
				{492, DataTypeInd.Bigint}
 				,{912, DataTypeInd.BINARY}
 				,{908, DataTypeInd.VARBINARY}
 				,{996, DataTypeInd.DECFLOAT}
 				,{988, DataTypeInd.XML}
 				,{496, DataTypeInd.Integer}
 				,{500, DataTypeInd.Smallint}
 				,{480, DataTypeInd.Float}
 				,{484, DataTypeInd.Decimal}
 				,{452, DataTypeInd.Char}
 				,{448, DataTypeInd.VarChar}
 				,{456, DataTypeInd.LONG_VARCHAR}
 				,{384, DataTypeInd.Date}
 				,{388, DataTypeInd.Time}
 				,{392, DataTypeInd.Timestamp}
 				,{408, DataTypeInd.CLOB}
 				,{404, DataTypeInd.BLOB}
 				,{904, DataTypeInd.ROWID}
 				,{468, DataTypeInd.Graphic}
 				,{464, DataTypeInd.GRAPHIC_VARYING}
 				,{472, DataTypeInd.LONG_VARGRAPHIC}
 				,{412, DataTypeInd.DBCLOB}
 				,{2448, DataTypeInd.TIMESTAMP_TZ}
			};
			#endregion
		}
	}
}
