/*
 * Runs a dependency query for one database object and turns each result row into the matching
 * object node from the schema's object lists. The constructor builds the node location from the
 * object's location, its type name and the direction, picks the SQL text by object type and
 * direction, and then fills Parameters from the object's name and Parser.Extra. GetDependences
 * walks FastTable's rows and maps each row's type code to an ObjDependency. For each type it loads
 * the node list at most once per call, then picks the one node whose name and owner match the row.
 * Rows of unmapped type or with no matching node add nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
	public class ObjectDependencyTrl : SybaseShowTrl
	{
		internal const string DepUsesName = "DEPUSES";
		internal const string DepUsedByName = "DEPUSEDBY";
		internal const string FullDependencesName = "FULLDEPENDENCES";

		/// <summary>
		/// Type of the object whose dependencies are listed; selects both the SQL text and the
		/// shape of Parameters.
		/// </summary>
		ObjDependency DepType;
		/// <summary>
		/// Direction passed to the constructor, DependUses or the used-by direction.
		/// </summary>
		DependencyType m_dtype;
		/// <summary>
		/// Node whose dependencies are listed; its Name and Parser.Extra become the query
		/// parameters.
		/// </summary>
		ITrl ObjectTrl;

		/// <summary>
		/// Location takes the form &lt;object location&gt;/&lt;localized type
		/// name&gt;/DEPENDS/&lt;direction enum name&gt;, for example ending in /DEPENDS/DependUses.
		/// </summary>
		public ObjectDependencyTrl(ITrl trl, IConnection conn, ObjDependency obj, DependencyType dtype) : 
			base(trl.Location + "/" + GetObjDependencyName(obj) + "/DEPENDS/" + dtype.ToString(), conn, 
			new ShowTrlCallback(CreateControl))
		{
			this.InvalidateCache();
			
			ObjectTrl = trl;
			DepType = obj;
			this.Name = Global.GetString("Dependencies");
			m_dtype = dtype;
			
			// UDDT has its own pair of queries. Every other type shares one uses query. For the
			// used-by direction, Index has its own query and all remaining types share
			// DepUsesByName.
			if (obj == ObjDependency.UDDT)
			{
				if (dtype == DependencyType.DependUses)
				{
					this.Sql = InitSql.UDDTDepUsesName;
				}
				else
				{
					this.Sql = InitSql.UDDTDepUsesByName;
				}
			}
			else
			{
				if (dtype == DependencyType.DependUses)
				{
					this.Sql = InitSql.DepUsesName;
				}
				else
				{
					if (obj == ObjDependency.Index)
					{
						this.Sql = InitSql.IndexDepUsesName;
					}
					else
					{
						this.Sql = InitSql.DepUsesByName;
					}
				}
			}
			
			// Runs last because it reads DepType and ObjectTrl, which are assigned above.
			AddParameters();
		}

		/// <summary>
		/// Builds the parameter array the chosen SQL expects. UDDT and Index send two values, the
		/// name and then Extra[0]. Procedure always sends one qualified value, Extra[0] + "." +
		/// name, and casts ObjectTrl to ProcedureTrl, so the node must be a ProcedureTrl. Other
		/// types qualify the name only when Extra has a non-empty second item: Extra {"dbo","x"}
		/// with name "orders" gives "dbo.orders", while Extra {"dbo"} gives just "orders".
		/// </summary>
		private void AddParameters()
		{
			if (DepType == ObjDependency.UDDT)
			{
				this.Parameters = new object[] {ObjectTrl.Name, ObjectTrl.Parser.Extra[0]};
			}
			else
			{
				if (DepType == ObjDependency.Procedure)
				{
					this.Parameters = new object[] {ObjectTrl.Parser.Extra[0] + "." + ((ProcedureTrl)ObjectTrl).Name};
				}
				else
				{
					if (DepType == ObjDependency.Index)
					{
						this.Parameters = new object[] {ObjectTrl.Name, ObjectTrl.Parser.Extra[0]};
					}
					else
					{
						// Extra[1] is read only when Extra holds at least two items.
						if (ObjectTrl.Parser.Extra != null && ObjectTrl.Parser.Extra.Length > 1 && ObjectTrl.Parser.Extra[1] != string.Empty)
						{
							this.Parameters = new object[] {ObjectTrl.Parser.Extra[0] + "." + ObjectTrl.Name};
						}
						else
						{
							this.Parameters = new object[] {ObjectTrl.Name};
						}
					}
				}
			}
		}

		/// <summary>
		/// This function is called from the constructor and created the ShowTrl's control.
		/// </summary>
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			//Get the grid from the base class
			BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
			// Binds the grid returned by CheckControl to the node being shown.
			control.Trl = trl;
			return control;
		}

		/// <summary>
		/// Returns the localized display name used in the location path. Procedure, ForeignKey and
		/// Null have no case here and yield the localized "Unknown".
		/// </summary>
		public static string GetObjDependencyName(ObjDependency obj)
		{
			string retVal = Global.GetString("Unknown");
			switch (obj)
			{
				case ObjDependency.View:
					retVal = Global.GetString("View");
					break;
				case ObjDependency.Table:
					retVal = Global.GetString("Table");
					break;
				case ObjDependency.StoredProc:
					retVal = Global.GetString("StoredProc");
					break;
				case ObjDependency.Default:
					retVal = Global.GetString("Default");
					break;
				case ObjDependency.Rule:
					retVal = Global.GetString("Rule");
					break;
				case ObjDependency.Trigger:
					retVal = Global.GetString("Trigger");
					break;
				case ObjDependency.UDDT:
					retVal = Global.GetString("UDDT");
					break;
				case ObjDependency.Function:
					retVal = Global.GetString("Function");
					break;
				case ObjDependency.MaterializedView:
					retVal = Global.GetString("MaterializedView");
					break;
				case ObjDependency.Index:
					retVal = Global.GetString("Index");
					break;
				default:
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Maps a dependency row's type text, either a long name or a short code, to an
		/// ObjDependency. The string switch is exact and case-sensitive, so "TR" gives Trigger but
		/// "tr" gives Null. Callers trim first. "XP" maps to StoredProc, while "P" and "procedure"
		/// map to Procedure.
		/// </summary>
		public static ObjDependency GetObjDependency(string name)
		{
			ObjDependency retval = ObjDependency.Null;
			switch (name)
			{
				case "user table":
				case "U":
				case "S":
					retval = ObjDependency.Table;
					break;
				case "stored procedure":
				case "procedure":
				case "P":
					retval = ObjDependency.Procedure;
					break;
				case "trigger":
				case "TR":
				case "IT":
					retval = ObjDependency.Trigger;
					break;
				case "view":
				case "V":
					retval = ObjDependency.View;
					break;
				case "default":
				case "D":
					retval = ObjDependency.Default;
					break;
				case "rule":
				case "R":
					retval = ObjDependency.Rule;
					break;
				case "UDDT":
					retval = ObjDependency.UDDT;
					break;
				case "function":
				case "F":
				case "SF":
					retval = ObjDependency.Function;
					break;
				case "XP":
					retval = ObjDependency.StoredProc;
					break;
				case "foreign key reference":
				case "RI":
					retval = ObjDependency.ForeignKey;
					break;
				case "index":
				case "I":
					retval = ObjDependency.Index;
					break;
				case "RS":
					retval = ObjDependency.MaterializedView;
					break;
				default:
					retval = ObjDependency.Null;
					break;
			}
			return retval;
		}

		/// <summary>
		/// Returns every node of one object type in the schema, building the list node and calling
		/// GetTrls only on the first request for that type. Later requests within the same
		/// GetDependences call reuse the cached collection. A type with no case here is cached as
		/// null.
		/// </summary>
		private TrlCollection GetObjectTypeTrls(ObjDependency objectType, string schemaName, Dictionary<ObjDependency, TrlCollection> objectTypeTrlsCache)
		{
			TrlCollection objectTypeTrls = null;
			if (!objectTypeTrlsCache.TryGetValue(objectType, out objectTypeTrls))
			{
				switch (objectType)
				{
					case ObjDependency.Table:
						objectTypeTrls = new TableListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Procedure:
						objectTypeTrls = new ProcedureListTrl(schemaName, Connection).GetTrls();
						break;
					case ObjDependency.StoredProc:
						objectTypeTrls = new ExtendedStoredProcedureListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.View:
						objectTypeTrls = new ViewListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Trigger:
						objectTypeTrls = new TriggerListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Default:
						objectTypeTrls = new DefaultListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Rule:
						objectTypeTrls = new RuleListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.UDDT:
						objectTypeTrls = new UserDefinedDatatypeListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Function:
						objectTypeTrls = new FunctionListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.MaterializedView:
						objectTypeTrls = new MaterializedViewListTrl(schemaName, Connection).GetTrls();
						break;

					case ObjDependency.Index:
						objectTypeTrls = new IndexListTrl(schemaName, Connection).GetTrls();
						break;
				}
				objectTypeTrlsCache[objectType] = objectTypeTrls;
			}

			return objectTypeTrls;
		}

		/// <summary>
		/// The cache is created fresh for each call. Ten table rows therefore cost one table-list
		/// load, and a later call reloads the lists.
		/// </summary>
		public TrlCollection GetDependences()
		{
			var objectTypeTrlsCache = new Dictionary<ObjDependency, TrlCollection>();
			var dependences = new TrlCollection();

			foreach (FastRow fr in FastTable.Rows)
			{
				ITrl objectToAdd = null;
				string _objectName = fr["name"].ToString();
				string _objectOwner = fr["Owner"].ToString();
				// Defaults to 1 when the result has no "number" column. If the column is present
				// but its text does not parse, TryParse sets the value to 0, not 1.
				int groupNumber = 1;

				if (FastTable.Columns.Contains("number") && fr["number"] != null)
				{
					Int32.TryParse(fr["number"].ToString(), out groupNumber);
				}

				// Trimming lets padded codes such as "U " still match. ForeignKey and Null have no
				// case below, so such rows are skipped.
				switch (GetObjDependency(fr["type"].ToString().Trim()))
				{
					case ObjDependency.Table:
						{
							// SingleOrDefault gives null when no node matches and throws when two
							// or more match, so name and owner must identify at most one table.
							// Nodes without TableData never match.
							objectToAdd = GetObjectTypeTrls(ObjDependency.Table, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((TableTrl)s).TableData != null &&
																				((TableTrl)s).TableData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.Procedure:
						{
							// Procedures also compare GroupNumber with the row's group number, so
							// numbered procedures that share a name resolve to separate nodes.
							objectToAdd = GetObjectTypeTrls(ObjDependency.Procedure, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((ProcedureTrl)s).ProcedureData != null &&
																				((ProcedureTrl)s).ProcedureData.Owner == _objectOwner && ((ProcedureTrl)s).GroupNumber == groupNumber);
							break;
						}
					case ObjDependency.StoredProc:
						{
							objectToAdd = GetObjectTypeTrls(ObjDependency.StoredProc, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((ExtendedStoredProcedureTrl)s).ExtenedStoredProcedureData != null &&
																				((ExtendedStoredProcedureTrl)s).ExtenedStoredProcedureData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.View:
						{
							objectToAdd = GetObjectTypeTrls(ObjDependency.View, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((ViewTrl)s).ViewData != null &&
																				((ViewTrl)s).ViewData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.Trigger:
						{
							// Triggers compare the Owner property on the node itself rather than a
							// data object.
							objectToAdd = GetObjectTypeTrls(ObjDependency.Trigger, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((TriggerTrl)s).Owner == _objectOwner);
							break;
						}
					case ObjDependency.Default:
						{
							objectToAdd = GetObjectTypeTrls(ObjDependency.Default, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((DefaultTrl)s).DefaultData != null &&
																				((DefaultTrl)s).DefaultData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.Rule:
						{
							// Rules have no data object here, so the owner comes from
							// Parser.Extra[0], and nodes with an empty Extra never match.
							objectToAdd = GetObjectTypeTrls(ObjDependency.Rule, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName &&
																				((RuleTrl)s).Parser.Extra.Count() > 0 && ((RuleTrl)s).Parser.Extra[0] == _objectOwner);
							break;
						}
					case ObjDependency.UDDT:
						{
							// User datatypes, like rules, take their owner from Parser.Extra[0].
							objectToAdd = GetObjectTypeTrls(ObjDependency.UDDT, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName &&
																				((UserDefinedDatatypeTrl)s).Parser.Extra.Count() > 0 && ((UserDefinedDatatypeTrl)s).Parser.Extra[0] == _objectOwner);
							break;
						}
					case ObjDependency.Function:
						{
							objectToAdd = GetObjectTypeTrls(ObjDependency.Function, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((FunctionTrl)s).FunctionData != null &&
																				((FunctionTrl)s).FunctionData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.MaterializedView:
						{
							objectToAdd = GetObjectTypeTrls(ObjDependency.MaterializedView, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((MaterializedViewTrl)s).MaterializedViewData != null &&
																				((MaterializedViewTrl)s).MaterializedViewData.Owner == _objectOwner);
							break;
						}
					case ObjDependency.Index:
						{
							// Indexes are matched on the owner of their table,
							// IndexData.TableOwner.
							objectToAdd = GetObjectTypeTrls(ObjDependency.Index, Parser.Schema, objectTypeTrlsCache).SingleOrDefault(s => s.Name == _objectName && ((IndexTrl)s).IndexData != null &&
																				((IndexTrl)s).IndexData.TableOwner == _objectOwner);
							break;
						}
				}

				// Only resolved nodes are added, so the result can hold fewer items than the query
				// returned rows.
				if (objectToAdd != null) { dependences.Add(objectToAdd); }
			}

			return dependences;
		}
	}
}
