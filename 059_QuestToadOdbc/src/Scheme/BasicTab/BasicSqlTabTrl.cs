/*
 * Shows a tab whose SQL statement and parameters come from the version of a tab definition that
 * suits the connection. The constructor picks that version once, then takes the statement from its
 * SqlOrSchema and the name from the definition. When no parameters were set from outside,
 * Parameters builds them from the parser's schema, object and first extra value. PreExecuteCommand
 * can switch the connection's schema before the command runs. CreateControl shows the result as a
 * property view or as a grid, depending on the definition's CardView flag.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	[Serializable]
	public sealed class BasicSqlTabTrl : ShowListTrl, ITrlSchemeDefinition
	{
		readonly BasicTabDefinition definition;
		readonly DataVersion version;

		public BasicSqlTabTrl(BasicTabDefinition definition, string location, IConnection connection) : this(definition, location, connection, null)
		{
		}

		public BasicSqlTabTrl(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createTrlCallback)
			: base(location, connection, CreateControl, createTrlCallback)
		{
			this.definition = definition;

			// The version is chosen once here and kept in a readonly field, so the statement, the
			// parameters and SetSchemaFirst all come from the same version.
			version = definition.Definition.GetVersion(connection);

			Statement = version.SqlOrSchema;

			Name = definition.Name;
		}

		public override object[] Parameters
		{
			get
			{
				// Parameters set from outside win over the ones built from the parser.
				if (base.Parameters != null)
				{
					//Override parameters.
					return base.Parameters;
				}
				else
				{
					Dictionary<string, object> subst = new Dictionary<string, object>();
					subst["Schema"] = Parser.Schema;
					subst["Object"] = Parser.DatabaseObject;
					// Owner is null when Extra is null or empty; with Extra = { "dbo" } it becomes
					// "dbo".
					subst["Owner"] = Parser.Extra != null && Parser.Extra.Length > 0 ? Parser.Extra[0] : null;
					return version.GetParameters(subst);
				}
			}
			set
			{
				base.Parameters = value;
			}
		}

		protected override void PreExecuteCommand(IDbConnection dbconnection)
		{
			// The schema is changed only when the chosen version asks for it.
			if (version.SetSchemaFirst)
			{
				Connection.ChangeSchema(dbconnection, Parser.Schema);
			}
		}

		static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasicSqlTabTrl tabTrl = trl as BasicSqlTabTrl;

			if (tabTrl != null && tabTrl.definition.CardView)
			{
				BasePropertyViewControl createControl = BasePropertyViewControl.CheckControl(trl, oldControl);

				createControl.Trl = trl;

				return createControl;
			}
			else
			{
				BaseGridViewControl createControl = BaseGridViewControl.CheckControl(trl, oldControl, tabTrl.CreateTrlCallback);

				// The handler is attached only to a newly created control, so a reused control
				// does not get a second subscription each time it is shown.
				if (createControl != oldControl)
				{
					createControl.Grid.ColumnsPopulated += new EventHandler(BasicOdbcTabTrl.Grid_ColumnsPopulated);
				}

				createControl.Trl = trl;

				return createControl;
			}
		}

		public BaseTrlDefinition Definition
		{
			get { return definition; }
		}
	}
}
