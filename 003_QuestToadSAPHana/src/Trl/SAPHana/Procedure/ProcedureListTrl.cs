/*
 * Lists the procedures of one schema and represents each as a ProcedureTrl node. Init registers
 * the procedure and parameter queries, and CreateTrl turns each row into ProcedureData, which
 * ProcedureTrl keeps for the result-view lookup. ProcedureTrl derives the security mode from its
 * source text and builds HanaParameter objects from its parameter list. It also places the
 * procedure tab, parameters and dependencies ahead of the base children. ProcedureProperties tags
 * comment and parameter fields with display attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Drw;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.ColumnView;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Procedure
{
	public sealed class ProcedureListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
	{
		/// <summary>
		/// The field is static, so all instances share one value, and each new list overwrites it
		/// with its own schema.
		/// </summary>
		private static string m_schema;
		public static readonly Sql SqlListProcedureParameters = new Sql(typeof(ProcedureListTrl), "SqlListProcedureParameters", "List procedure parameters.");

		public ProcedureListTrl(string schema, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ProcedureListTrl), schema, null, null, null, conn), conn)
		{
			m_schema = schema;
			Sql = CommonSql.ListProcedures;
			// The schema is the only parameter and fills the SCHEMA_NAME placeholder of
			// ListProcedures.
			Parameters = new object[] { schema };
		}

		public static void Init()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("select p.PROCEDURE_NAME,p.SCHEMA_NAME,p.PROCEDURE_OID,o.OWNER_NAME,");
			// SQLSCRIPT2 is reported as SQLSCRIPT; every other procedure type passes through
			// unchanged.
			builder.AppendLine("CASE");
            builder.AppendLine("  WHEN p.PROCEDURE_TYPE = 'SQLSCRIPT2' THEN 'SQLSCRIPT'");
            builder.AppendLine("  ELSE p.PROCEDURE_TYPE");
            builder.AppendLine("END PROCEDURE_TYPE,");
            builder.AppendLine("p.DEFAULT_SCHEMA_NAME,p.READ_ONLY");
            builder.AppendLine("from PROCEDURES p");
            // The left join keeps procedures that have no matching OWNERSHIP row; for those,
            // OWNER_NAME is null.
            builder.AppendLine("left join OWNERSHIP o on o.OBJECT_TYPE='PROCEDURE' AND p.SCHEMA_NAME = o.SCHEMA_NAME and p.PROCEDURE_NAME = o.OBJECT_NAME");
            builder.AppendLine("WHERE p.SCHEMA_NAME = {{StringQuote(?)}} order by p.PROCEDURE_NAME asc");

			CommonSql.ListProcedures.Add(builder.ToString(), "SAP Hana", "1.0.0");

			// The parameters are the schema, then the procedure name. Rows come back ordered by
			// POSITION, which is the order in which ObtainProcedureParameters builds them.
			string procedureParameters = "select pp.POSITION,pp.SCHEMA_NAME,pp.PROCEDURE_NAME,pp.PROCEDURE_OID,pp.PARAMETER_NAME,pp.PARAMETER_TYPE,pp.DATA_TYPE_ID, pp.DATA_TYPE_NAME,pp.LENGTH,pp.SCALE,pp.TABLE_TYPE_SCHEMA,pp.TABLE_TYPE_NAME,pp.HAS_DEFAULT_VALUE,pp.IS_NULLABLE from PROCEDURE_PARAMETERS pp where pp.SCHEMA_NAME = {{StringQuote(?)}} and pp.PROCEDURE_NAME = {{StringQuote(?)}} order by pp.POSITION asc";
			SqlListProcedureParameters.Add(procedureParameters, "SAP Hana", "1.0.0");
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			string schemaName = string.Empty;
			string procedureName = string.Empty;
			string ownerName = string.Empty;
			string definition = string.Empty;
			bool readonlyType = false;
			string defaultSchema = string.Empty;
            string procedureType = string.Empty;
			int procedureID = 0;

			// Each column is read only when it is non-null; otherwise it keeps its default of
			// empty text, 0 or false. TryParse yields 0 or false on text it can't parse, so a
			// READ_ONLY of TRUE gives true but 1 gives false.
			if (row["SCHEMA_NAME"] != null) schemaName = row["SCHEMA_NAME"].ToString();
			if (row["PROCEDURE_NAME"] != null) procedureName = row["PROCEDURE_NAME"].ToString();
			if (row["OWNER_NAME"] != null) ownerName = row["OWNER_NAME"].ToString();
			if (row["PROCEDURE_OID"] != null) int.TryParse(row["PROCEDURE_OID"].ToString(), out procedureID);
            if (row["DEFAULT_SCHEMA_NAME"] != null) defaultSchema = row["DEFAULT_SCHEMA_NAME"].ToString();
            if (row["PROCEDURE_TYPE"] != null) procedureType = row["PROCEDURE_TYPE"].ToString();
            if (row["READ_ONLY"] != null) bool.TryParse(row["READ_ONLY"].ToString(), out readonlyType);

            ProcedureData procedureData = new ProcedureData
            {
                SchemaName = schemaName,
                ProcedureID = procedureID,
                ProcedureName = procedureName,
                DefaultSchemaName = defaultSchema,
                ReadOnly = readonlyType,
                ProcedureType = procedureType
            };

			// ownerName goes to the node but not into ProcedureData.
			return new ProcedureTrl(schemaName, procedureName, ownerName, procedureData, Connection);
		}

		public override string Description
		{
			get { return "List of Procedures"; }
		}

		public override String Name
		{
			get { return "Procedures"; }
		}

		/// <summary>
		/// These members describe the folder: it sits in a schema, has no parent description or
		/// subfolder, and uses the procedure image for both the normal and selected states.
		/// </summary>
		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		public int ImageIndex
		{
			get { return (int) ImageType.PROCEDURE; }
		}

		public int SelectedImageIndex
		{
			get { return (int) ImageType.PROCEDURE; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}
	}

	/// <summary>
	/// Property-grid model with four string fields in this order: parameters, procedure comment,
	/// comment before the parameters and comment after the parameters.
	/// </summary>
	public sealed class ProcedureProperties
	{
		[GlobalizedName("Parameters"),
		GlobalizedCategory("Parameters"),
		PropertyOrder(1),
		GlobalizedDescription("The procedure parameters."),
		DisplayName("Parameters")]
		public string Parameters { get; set; }

		[GlobalizedName("ProcedureComment"),
		GlobalizedCategory("Comments"),
		PropertyOrder(2),
		GlobalizedDescription("The procedure comment."),
		DisplayName("Procedure Comment")]
		public string ProcedureComments { get; set; }

		[GlobalizedName("CommentBeforeParameters"),
		GlobalizedCategory("Comments"),
		PropertyOrder(3),
		GlobalizedDescription("Comments before parameter definition."),
		DisplayName("Parameter Comment")]
		public string ParameterComments { get; set; }

		[GlobalizedName("CommentAfterParameters"),
		GlobalizedCategory("Comments"),
		PropertyOrder(4),
		GlobalizedDescription("Comments after parameter definition."),
		DisplayName("Parameter Comment After")]
		public string ParameterCommentsAfter { get; set; }
	}

	public sealed class ProcedureTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlDependencies
	{
		/// <summary>
		/// Null when the node is built through GetObjectTrl, so members that read it need a
		/// fallback, as ResultView has.
		/// </summary>
		private ProcedureData m_Data;
		private string resultView;

		public ProcedureTrl(string schema, string name, string owner, object data, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ProcedureTrl), schema, name, owner, data, conn), conn)
		{
			Name = name;
			// The cast throws if data is neither null nor a ProcedureData.
			m_Data = (ProcedureData) data;
		}

		public ProcedureData ProcedureData
		{
			get
			{
				return m_Data;
			}
		}

		public ITrl Parameters
		{
			get
			{
				// A new parameters node is built on each read; it is not cached.
				return ProcedureTab.CreateParametersTrl(this, Connection);
			}
		}

		public override string SubFolder
		{
			get
			{
				// System procedures go under a localized System Procedures subfolder; other
				// procedures get no subfolder.
				return SystemObject ? Global.GetString("System Procedures") : null;
			}
		}

		public override String Description
		{
			get { return Global.GetString("Procedure - ") + Parser.DatabaseObject; }
		}

		public ColumnViewTrl View
		{
			get
			{
				// Builds a fresh column view list for this procedure's schema and invalidates its
				// cache. It then returns the first view whose Procedure matches this object's
				// name, ignoring case, or null if none matches.
				ColumnViewListTrl viewList = new ColumnViewListTrl(Parser.Schema, Connection);
				viewList.InvalidateCache();
				ITrl viewTrl = ((List<ITrl>)viewList.GetTrls()).Find(param => (param as ColumnViewTrl).ViewData.Procedure.Equals(TrlScheme.ObjectName(this), StringComparison.InvariantCultureIgnoreCase));
				return viewTrl as ColumnViewTrl;
			}
		}

		public Procedure_Security Security
		{
			get
			{
				// The 13 skips the length of SQL SECURITY plus its trailing space. For example,
				// SQL SECURITY INVOKER gives INVOKER, any other following word gives DEFINER, and
				// no such clause gives Default; the search runs on uppercased source, so case
				// doesn't matter.
				int idx = Source.ToUpper().IndexOf("SQL SECURITY ");
				if (idx != -1)
				{
					string defferences = Source.ToUpper().Substring(idx + 13);
					return defferences.StartsWith("INVOKER") ? Procedure_Security.INVOKER : Procedure_Security.DEFINER;
				}
				else
					return Procedure_Security.Default;
			}
		}

		public string ResultView
		{
			get
			{
				// The query runs once per node: afterwards resultView holds at least empty text,
				// so later reads reuse it even when no view was found.
				if (resultView == null)
				{
					string sql = InitSql.ProcedureResultView.String(Connection, false);
					// Uses the schema and name from ProcedureData when present, and falls back to
					// the parser schema and the node Name when the data is null.
					using (IDataReader reader = Connection.Query(sql, new object[] { ProcedureData != null ? ProcedureData.SchemaName : Parser.Schema, ProcedureData != null ? ProcedureData.ProcedureName : Name }))
					{
						resultView = string.Empty;

						while (reader.Read())
						{
							string schemaName = reader.GetString(0);
							string viewName = reader.GetString(1);
							schemaName = (Connection.Scheme.NeedsQuoteInSql(Connection, schemaName)) ? Connection.Scheme.Quote(Connection, schemaName, true) : schemaName;
							viewName = (Connection.Scheme.NeedsQuoteInSql(Connection, viewName)) ? Connection.Scheme.Quote(Connection, viewName, true) : viewName;

							// Each row overwrites the previous one, so with several rows the last
							// one is kept. For example, schema S and view V give S.V, with each
							// part quoted if needed.
							resultView = string.Format("{0}.{1}", schemaName, viewName);
						}
					}
				}

				return !string.IsNullOrEmpty(resultView) ? resultView : null;
			}
		}

		/// <summary>
		/// Builds one HanaParameter per row of the parameters node's table, setting the name,
		/// direction, type from DATA_TYPE_NAME, length and scale. The casts throw unless Parameters
		/// returns a ParameterListTrl and the connection is a SAPHanaConnection.
		/// </summary>
		public List<IDataParameter> ObtainProcedureParameters()
		{
			List<IDataParameter> lstParameters = new List<IDataParameter>();

			FastTable parameterDataTable = ((ParameterListTrl)Parameters).FastTable;
			string paramName = string.Empty;
			string paramType = string.Empty;

			foreach (FastRow row in parameterDataTable.Rows)
			{
				paramName = row["PARAMETER_NAME"].ToString();
				paramType = row["PARAMETER_TYPE"].ToString();
				IDataParameter param = new HanaParameter();
				param.ParameterName = paramName;

				// Direction matching ignores case; any other PARAMETER_TYPE leaves the parameter's
				// default direction.
				if (paramType.Equals("IN", StringComparison.InvariantCultureIgnoreCase))
					param.Direction = ParameterDirection.Input;
				else if (paramType.Equals("OUT", StringComparison.InvariantCultureIgnoreCase))
					param.Direction = ParameterDirection.Output;
				else if (paramType.Equals("INOUT", StringComparison.InvariantCultureIgnoreCase))
					param.Direction = ParameterDirection.InputOutput;

				((SAPHanaConnection)Connection).SetParametersType(param, row["DATA_TYPE_NAME"].ToString());

				// A missing or unparsable LENGTH or SCALE becomes 0, and the scale is then
				// narrowed to a byte.
				int size = 0, scale = 0;
				if (row["LENGTH"] != null) int.TryParse(row["LENGTH"].ToString(), out size);
				if (row["SCALE"] != null) int.TryParse(row["SCALE"].ToString(), out scale);
				((HanaParameter)param).Size = size;
				((HanaParameter)param).Scale = (Byte)scale;
				lstParameters.Add(param);
			}
			return lstParameters;
		}

		public override int ImageIndex
		{
			get
			{
				return (int) ImageType.PROCEDURE;
			}
		}
		public string GetDropSql(object options)
		{
			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection);
			builder.Batch = false;
			// Batch is switched off before building, and the statement names the procedure by Name
			// within the parser's schema.
			builder.DropProcedure(Name, Parser.Schema);

			return builder.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		public object Clone()
		{
			// The copy takes its owner from Parser.Extra[0] and shares the same ProcedureData
			// instance rather than a copy.
			return new ProcedureTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), m_Data, Connection);
		}

		public static ProcedureTrl GetObjectTrl(IConnection conn, string schema, string name, string owner)
		{
			// Builds a node without ProcedureData, so ProcedureData reads null on it.
			return new ProcedureTrl(schema, name, owner, null, conn);
		}

		public ObjectDependencyTrl DependUsesTrl
		{
			get
			{
				// Each read creates a new dependency node; DependUsedByTrl differs only in its
				// DependencyType.
				return new ObjectDependencyTrl(this, Connection, ObjDependency.PROCEDURE, DependencyType.DependUses);
			}
		}

		public ObjectDependencyTrl DependUsedByTrl
		{
			get
			{
				return new ObjectDependencyTrl(this, Connection, ObjDependency.PROCEDURE, DependencyType.DependUsedBy);
			}
		}

		public Quest.Toad.Trl.TrlCollection GetDependUses()
		{
			return DependUsesTrl.GetDependences();
		}

		public Quest.Toad.Trl.TrlCollection GetDependUsedBy()
		{
			return DependUsedByTrl.GetDependences();
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection trls = base.GetTrls();
			// The three inserts put the procedure tab, the parameters and the full dependency
			// nodes at indexes 0 to 2, ahead of every base child. The dependency node's location
			// is this node's Location plus /FULLDEPENDENCES.
			trls.Insert(0, ProcedureTab.CreateTrl(this, Connection));
			trls.Insert(1, ProcedureTab.CreateParametersTrl(this, Connection));
			trls.Insert(2, new Dependency.ProcedureDependencyTrl(Location + "/FULLDEPENDENCES", Connection) { ProcedureTrl = this });
			
			return trls;
		}
	}
}
