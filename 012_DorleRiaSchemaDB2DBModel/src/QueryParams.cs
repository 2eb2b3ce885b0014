/*
 * Carries the options for one catalog query: platform, loading and filtering flags, a database
 * version, a set of named specifics and a table of named SQL fragments to splice into query text.
 * ProcessField and ProcessVersion decide which WherePart entries apply under these options, and
 * the indexer maps an object kind to a one-character type code. The constructor registers
 * SchemaCompareTablespace as yielding null, and SetSpecific("SchemaCompare") swaps in a join, so
 * that call must come before the fragment is read.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel
{
	public class QueryParams
	{
		public int CountConditionInWhere
		{
			get { return _countConditionInWhere; }
			set { _countConditionInWhere = value; }
		}

		/// <summary>
		/// Default limit of 500 conditions per WHERE text, which WhereBuilder.GetWhereGeneral uses
		/// to split large requests into batches.
		/// </summary>
		private int _countConditionInWhere = 500;

		private Dictionary<string, Func<string>> _insertInQuery = new Dictionary<string, Func<string>>();
		private HashSet<string> _specific = new HashSet<string>();
		public QueryParams()
		{
			// Tablespace is partition oriented in SYSIBM.SYSTABLES (DB2ZOS). 
			// SchemaCompareTablespace is used as a workaround to specify DB2ZOS-specific join
			SetSpecific("SchemaCompareTablespace", () => null);
		}

		public bool IsLuw { get; set; }

		public bool LoadNodes { get; set; }

		public bool PermissionsUnderUsers { get; set; }

		/// <summary>
		/// Records the key for Specific and ProcessField. Only "SchemaCompare" also replaces the
		/// SchemaCompareTablespace fragment with a join on SYSIBM.SYSTABLES, and a repeated key is
		/// ignored by the set.
		/// </summary>
		public void SetSpecific(string key)
		{
			_specific.Add(key);
			if (key == "SchemaCompare")
			{
				_insertInQuery["SchemaCompareTablespace"] = () => "INNER JOIN SYSIBM.SYSTABLES T ON " +
					" t.dbname = ts.dbname AND t.tsname = ts.name AND t.type = 'T' AND ts.type = ' ' and ts.partitions > 0";
			}
		}

		/// <summary>
		/// Adds or overwrites a fragment, but unlike the one-argument form it leaves the specifics
		/// set unchanged.
		/// </summary>
		public void SetSpecific(string key, Func<string> func)
		{
			if (_insertInQuery.ContainsKey(key))
			{
				_insertInQuery[key] = func;
			}
			else
			{
				_insertInQuery.Add(key, func);
			}
		}

		public Dictionary<string, Func<string>> InsertInQuery
		{
			get { return _insertInQuery; }
		}

		public bool LoadBaseRefs { get; set; }

		public bool LoadChildrenRefs { get; set; }

		public bool Strong { get; set; }
		public bool ExcludeSystem { get; set; }
		public bool ExcludeSystemGrantors { get; set; }
		public bool FullDb { get; set; }
		public Version DbVersion { get; set; }
		public HashSet<SQLObject> TypeList { get; set; }
		public string SysAccTables { get; set; }

		/// <summary>
		/// ExcludeSystem is answered from the property, not from the set, so
		/// SetSpecific("ExcludeSystem") does not change the result; null or empty gives false.
		/// </summary>
		public bool Specific(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			if (value == "ExcludeSystem")
			{
				return ExcludeSystem;
			}
			return _specific.Contains(value);
		}
		
		/// <summary>
		/// The codes for Function and Procedures depend on IsLuw, and Schema and unlisted kinds
		/// give null.
		/// </summary>
		public string this[SQLObject sqlObject]
		{
			get
			{
				switch (sqlObject)
				{
					case SQLObject.Alias2:
						return "G";
					case SQLObject.AliasType:
						return "R";
					case SQLObject.Function:
						return IsLuw ? "R" : "L";
					case SQLObject.Method:
					case SQLObject.Module:
						return "C";
					case SQLObject.Procedures:
						return IsLuw ? "U" : " ";
					case SQLObject.ForeignKey:
						return "F";
					case SQLObject.PrimaryKey:
						return "P";
					case SQLObject.Table:
						return "T";
					case SQLObject.View:
						return "V";
					case SQLObject.Trigger:
						return "*";
					case SQLObject.Constraint:
						return "E";
					case SQLObject.Index:
						return "I";
					case SQLObject.Column:
						return "M";
					case SQLObject.VariableAssociated:
						return "m";
					case SQLObject.Alias:
						return "A";
					case SQLObject.Name:
						return "N";
					case SQLObject.Package:
						return "^";
					case SQLObject.Privilege:
						return ")";
					case SQLObject.Domain4:
						return "<";
					case SQLObject.Sequence:
						return "Q";
					case SQLObject.TypeMapping:
						return "#";
					case SQLObject.Sqlj:
						return "&";
					case SQLObject.Buffer:
						return "!";
					case SQLObject.Synonym:
						return "S";
					case SQLObject.UniqueConstraint:
						return "B";
					case SQLObject.Xsrobject:
						return "K";
					case SQLObject.Variable:
						return "v";
					case SQLObject.Parameter:
						return "$";
					case SQLObject.Schema:
						return null;
					case SQLObject.Domain3:
						return ">";
				}
				return null;
			}

		}

		static readonly HashSet<string> _processWhereTypes = new HashSet<string>
		{
			null,
			"General", 
			"PermissionsUnderUsers",
			"!PermissionsUnderUsers",
		};

		public bool ProcessVersion(WherePart f)
		{
			// A part is dropped when DbVersion is at or above MaxVersion or below MinVersion; for
			// example, MinVersion 9.0 with DbVersion 8.1 drops it.
			if ((f.MaxVersion != null && f.MaxVersion <= DbVersion) || (f.MinVersion != null && f.MinVersion > DbVersion))
			{
				return false;
			}
			return true;
		}
		public bool ProcessField(WherePart f)
		{
				// Only parts with no WhereType, with General, or with either PermissionsUnderUsers
				// form pass, and the last two must also agree with the flag.
				if (!_processWhereTypes.Contains(f.WhereType)) return false;
				if (f.WhereType == "PermissionsUnderUsers" && !PermissionsUnderUsers) return false;
				if (f.WhereType == "!PermissionsUnderUsers" && PermissionsUnderUsers) return false;

				if (!ProcessVersion(f)) return false;

				string spec = f.Specific;
				if (spec != null)
				{
					// A leading '!' negates the test: "!X" passes only when X is absent, and "X"
					// passes only when X is present.
					string negative = spec[0] == '!' ? spec.Substring(1) : null;
					if (negative == null)
					{
						if (!_specific.Contains(spec)) return false;
					}
					else
					{
						if (_specific.Contains(negative)) return false;
					}
				}
				return true;
		}

		public QueryParams Clone()
		{
			// The clone shares the fragment table and the specifics set with its source, so
			// SetSpecific on either one affects both. DbVersion, TypeList and
			// CountConditionInWhere are not copied.
			return new QueryParams()
			{
				_insertInQuery = _insertInQuery,
				_specific = _specific,
				ExcludeSystem = ExcludeSystem,
				ExcludeSystemGrantors = ExcludeSystemGrantors,
				IsLuw = IsLuw,
				LoadBaseRefs = LoadBaseRefs,
				LoadChildrenRefs = LoadChildrenRefs,
				LoadNodes = LoadNodes,
				PermissionsUnderUsers = PermissionsUnderUsers,
				Strong = Strong,
				SysAccTables = SysAccTables,
			};
		}
	}
}
