/*
 * Holds the editable definition of one DB2 structured-type method and renders it as SQL text.
 * Plain properties store the method's options, while Overridden, IsOverridden and IsInherited keep
 * a localized status string and two flags in step with each other. Setting ReturnTypeTrl resets a
 * cached property node that ReturnTypePropertyTrl rebuilds on demand. FullName produces a one-line
 * signature, and GetDefinitionClause produces the multi-line METHOD clause, leaving out the
 * external-routine options when Language is SQL.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.BuiltinType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public sealed class Method : IMethod 
	{
		#region IMethod Members
		public string Name
		{
			get 
			{
				return m_name;
			}
			set 
			{
				// An empty char array makes TrimEnd strip trailing white space; if that would
				// leave nothing, the untrimmed value is kept, so "GETX  " becomes "GETX" but "   "
				// stays "   ".
				m_name = value.TrimEnd(new char[] {}).Length != 0 ? value.TrimEnd(new char[] {}) : value;
			}
		}

		public string SpecificName
		{
			get 
			{
				return m_specificName;
			}
			set 
			{
				m_specificName = value;
			}
		}

		public MethodLanguages Language
		{
			get
			{
				return m_language;
			}
			set
			{
				m_language = value;
			}
		}

		public bool IsOverridden
		{
			get 
			{
				return m_isOverridden;
			}
			set 
			{
				m_isOverridden = value;
				// Rebuilds the status text after the flag changes, so Overridden always reflects
				// the newest flag values.
				getOverriden();
			}
		}

		public string OwnerTypeSchema
		{
			get;
			set;
		}

		public string OwnerTypeName
		{
			get;
			set;
		}

		public bool IsSelfAsResult
		{
			get 
			{
				return m_isSelfResult;
			}
			set 
			{
				m_isSelfResult = value;
			}
		}

		public BoolOptionValues ReturnTypeIsAsLocator
		{
			get
			{
				return m_returnTypeIsAsLocator;
			}
			set
			{
				m_returnTypeIsAsLocator = value;
			}
		}

		public string ReturnTypeExpression
		{
			get
			{
				// SELF AS RESULT takes precedence over any return type options; with neither, the
				// expression is empty.
				if (m_isSelfResult)
					return "SELF AS RESULT";

				if (m_returnTypeOptions != null)
					return m_returnTypeOptions.TypeExpression;

				return string.Empty;
			}
		}

		public bool IsDeterministic
		{
			get 
			{
				return m_deterministic;
			}
			set 
			{
				m_deterministic = value;
			}
		}

		public bool IsNullCall
		{
			get;
			set;
		}

		public bool ExternalAction
		{
			get 
			{
				return m_externalAction;
			}
			set 
			{
				m_externalAction = value;
			}
		}

		public SQLActions SQLAction
		{
			get 
			{
				return m_sqlAction;
			}
			set 
			{
				m_sqlAction = value;
			}
		}

		public ParameterCCSIDs ParameterCCSID
		{
			get 
			{
				return m_parameterCCSID;
			}
			set 
			{
				m_parameterCCSID = value;
			}
		}

		public bool InheritSpecialRegisters
		{
			get;
			set;
		}

		public ParameterStyles ParameterStyle
		{
			get 
			{
				return m_parameterStyle;
			}
			set 
			{
				m_parameterStyle = value;
			}
		}

		public bool Fenced
		{
			get 
			{
				return m_fenced;
			}
			set 
			{
				m_fenced = value;
			}
		}

		public bool ThreadSafe
		{
			get;
			set;
		}

		public bool Scratchpad
		{
			get;
			set;
		}

		public int ScratchpadLength
		{
			get;
			set;
		}

		public bool FinalCall
		{
			get;
			set;
		}

		public bool AllowParallel
		{
			get;
			set;
		}

		public bool DBInfo
		{
			get;
			set;
		}

		public bool IsInherited
		{
			get 
			{
				return m_isInherited;
			}
			set 
			{
				m_isInherited = value;
				getOverriden();
			}
		}

		public string Overridden
		{
			get 
			{
				return m_overridden;
			}
			set 
			{
				m_overridden = value;
				// Both flags are derived directly from the given text instead of calling
				// getOverriden, so the string is kept as given; any other text, such as the
				// "Introduced" string, clears both flags.
				m_isOverridden = (m_overridden == Global.GetString("Overridden"));
				m_isInherited = (m_overridden == Global.GetString("Inherited"));
			}
		}

		public BindingList<DBMethodParam> Parameters
		{
			get 
			{
				return m_params;
			}
			set 
			{
				m_params = value;
			}
		}

		public DBTypeOptions ReturnTypeOptions
		{
			get
			{
				return m_returnTypeOptions;
			}
			set
			{
				m_returnTypeOptions = value;
			}
		}

		[XmlIgnore]
		public ITrl ReturnTypeTrl
		{
			get
			{
				return m_returnTypeTrl;
			}
			set
			{
				m_returnTypeTrl = value;
				// Drops the cached property node so the next read of ReturnTypePropertyTrl builds
				// one for the new return type.
				m_returnTypePropertyTrl = null;
			}
		}

		[XmlIgnore]
		public ITrl ReturnTypePropertyTrl
		{
			get
			{
				// The node class is picked by the runtime class of the return type node and
				// located at its location plus "/PROPERTIES". If none of the three classes match,
				// the cache stays null and the check runs again on every read.
				if (m_returnTypePropertyTrl == null && m_returnTypeTrl != null)
				{
					BuiltinTypeTrl builtinTrl = m_returnTypeTrl as BuiltinTypeTrl;
					if (builtinTrl != null)
						m_returnTypePropertyTrl = new BuiltinTypePropertyTrl(m_returnTypeTrl.Location + "/PROPERTIES", m_returnTypeTrl.Connection);

					DistinctTypeTrl distinctTrl = m_returnTypeTrl as DistinctTypeTrl;
					if (distinctTrl != null)
						m_returnTypePropertyTrl = new DistinctTypePropertyTrl(m_returnTypeTrl.Location + "/PROPERTIES", m_returnTypeTrl.Connection);

					StructuredTypeTrl structuredTrl = m_returnTypeTrl as StructuredTypeTrl;
					if (structuredTrl != null)
						m_returnTypePropertyTrl = new StructuredTypePropertyTrl(m_returnTypeTrl.Location + "/PROPERTIES", m_returnTypeTrl.Connection);
				}
				return m_returnTypePropertyTrl;
			}
		}

		public string FullName
		{
			get 
			{
				StringBuilder parms = new StringBuilder();
				StringBuilder fullName = new StringBuilder();
				// Produces, for example, "GETX(A INTEGER, B CHAR(10)) RETURNS INTEGER"; it uses
				// each parameter's TypeExpression and adds no AS LOCATOR text, unlike
				// GetDefinitionClause.
				foreach(DBMethodParam parm in m_params)
				{
					if (parms.Length > 0) {
						parms.Append(", ");
					}
					parms.Append(parm.Name);
					parms.Append(" " + parm.TypeExpression);
				}

				fullName.Append(m_name);
				fullName.Append("(");
				fullName.Append(parms);
				fullName.Append(")");
				fullName.Append(" RETURNS ");
				fullName.Append(ReturnTypeExpression);
				return fullName.ToString();
			}
		}
		#endregion

		#region Local Properties

		string m_name = string.Empty;

		string m_specificName = string.Empty;

		MethodLanguages m_language;

		bool m_isOverridden;

		bool m_isSelfResult;

		bool m_externalAction;

		/// <summary>
		/// New methods start as READS SQL DATA, parameter style SQL, deterministic and fenced.
		/// </summary>
		SQLActions m_sqlAction = SQLActions.ReadSqlData;

		ParameterCCSIDs m_parameterCCSID;

		ParameterStyles m_parameterStyle = ParameterStyles.SQL;

		bool m_deterministic = true;

		bool m_fenced = true;

		bool m_isInherited;

		string m_overridden = string.Empty;

		BindingList<DBMethodParam> m_params;

		DBTypeOptions m_returnTypeOptions;

		BoolOptionValues m_returnTypeIsAsLocator;

		ITrl m_returnTypeTrl;

		ITrl m_returnTypePropertyTrl;
		#endregion

		#region Constructors
		public Method()
		{
			// Ensures FullName and GetDefinitionClause can enumerate parameters on a new instance;
			// the setter can still replace the list.
			m_params = new BindingList<DBMethodParam>();
		}
		#endregion

		#region Helper Functions

		/// <summary>
		/// Values not listed give null, which appears as empty text after "LANGUAGE " in the
		/// clause.
		/// </summary>
		static string MethodLanguageToString(MethodLanguages language) 
		{
			switch (language)
			{
				case MethodLanguages.C:
					return "C";
				case MethodLanguages.Java:
					return "JAVA";
				case MethodLanguages.OLE:
					return "OLE";
				case MethodLanguages.SQL:
					return "SQL";
			}
			return null;
		}

		static string SQLActionToString(SQLActions sqlAction) 
		{
			switch (sqlAction)
			{
				case SQLActions.NoSql:
					return "NO SQL";
				case SQLActions.ContainsSql:
					return "CONTAINS SQL";
				case SQLActions.ReadSqlData:
					return "READS SQL DATA";
				case SQLActions.ModifiesSqlData:
					return "MODIFIES SQL DATA";
			}
			return null;
		}

		private void getOverriden()
		{
			// Overridden wins over inherited; when neither flag is set the method counts as
			// introduced.
			m_overridden = m_isOverridden ? Global.GetString("Overridden") : 
				(m_isInherited ? Global.GetString("Inherited") : Global.GetString("Introduced"));
		}

		public string GetDefinitionClause(string schemaStr, string typeNameStr)
		{
			StringBuilder result = new StringBuilder();
			// The clause begins with a line break so it can follow earlier text of a type
			// definition.
			result.AppendFormat("{0}METHOD {1}(", Environment.NewLine, Name);

			StringBuilder parms = new StringBuilder();
			foreach(DBMethodParam parm in Parameters)
			{
				if (parms.Length > 0)
					parms.Append(", ");
				parms.Append(parm.Name);
				parms.Append(" ");
				parms.Append(parm.TypeOptions.TypeExpression);
				if (parm.IsAsLocator == BoolOptionValues.Yes)
					parms.Append(" AS LOCATOR");
			}
			result.Append(parms.ToString());
			result.Append(") ");

			string typeStr = string.Format("{0}.{1}", schemaStr, typeNameStr);
			// A self-returning method is qualified with the given schema and type name, for
			// example "S.T SELF AS RESULT"; AS LOCATOR is added independently of which branch was
			// taken.
			result.AppendFormat("{0}RETURNS {1}{2}", Environment.NewLine,
				(IsSelfAsResult) ? string.Format("{0} SELF AS RESULT", typeStr) : ((ReturnTypeOptions != null) ? ReturnTypeOptions.TypeExpression : string.Empty),
				(m_returnTypeIsAsLocator == BoolOptionValues.Yes) ? " AS LOCATOR" : string.Empty);

			if (m_specificName.Length != 0)
				result.AppendFormat("{0}SPECIFIC {1}", Environment.NewLine, m_specificName);

			result.AppendFormat("{0}LANGUAGE {1}", Environment.NewLine, MethodLanguageToString(Language));
			// The style is chosen from the language alone: Java gets DB2GENERAL and other external
			// languages get SQL; the ParameterStyle property is not read here.
			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				result.Append((Language == MethodLanguages.Java) ? "PARAMETER STYLE DB2GENERAL" : "PARAMETER STYLE SQL");
			}

			result.AppendFormat((m_deterministic) ? 
				string.Format("{0}DETERMINISTIC", Environment.NewLine) : 
				string.Format("{0}NOT DETERMINISTIC", Environment.NewLine));
			// Without IsNullCall an SQL method emits no null-input clause, while other languages
			// state RETURNS NULL ON NULL INPUT explicitly.
			if (IsNullCall)
			{
				result.Append(Environment.NewLine);
				result.Append("CALLED ON NULL INPUT");
			}
			else if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				result.Append("RETURNS NULL ON NULL INPUT");
			}

			result.AppendFormat((m_externalAction) ? 
				string.Format("{0}EXTERNAL ACTION", Environment.NewLine) : 
				string.Format("{0}NO EXTERNAL ACTION", Environment.NewLine));
			// The action text comes from the SQLActions mapping and is emitted for every language.
			result.AppendFormat("{0}{1}", Environment.NewLine, SQLActionToString(SQLAction));

			// The next five blocks apply only to external languages; an SQL method's clause ends
			// after the SQL action, apart from INHERIT SPECIAL REGISTERS.
			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				if (Fenced)
				{
					result.Append("FENCED ");
					// The thread-safety setting is read only for fenced methods; NOT FENCED is
					// written without it.
					if (ThreadSafe)
						result.Append("THREADSAFE");
					else
						result.Append("NOT THREADSAFE");
				}
				else
				{
					result.Append("NOT FENCED");
				}
			}

			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				if (Scratchpad)
					result.AppendFormat("SCRATCHPAD {0}", ScratchpadLength);
				else
					result.Append("NO SCRATCHPAD");
			}

			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				if (FinalCall)
					result.Append("FINAL CALL");
				else
					result.Append("NO FINAL CALL");
			}

			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				if (AllowParallel)
					result.Append("ALLOW PARALLEL");
				else
					result.Append("DISALLOW PARALLEL");
			}

			if (Language != MethodLanguages.SQL)
			{
				result.Append(Environment.NewLine);
				if (DBInfo)
					result.Append("DBINFO");
				else
					result.Append("NO DBINFO");
			}

			// Unlike the preceding options, this one is added for every language, including SQL.
			if (InheritSpecialRegisters)
			{
				result.Append(Environment.NewLine);
				result.Append("INHERIT SPECIAL REGISTERS");
			}

			return result.ToString();
		}
		#endregion
	}
}
