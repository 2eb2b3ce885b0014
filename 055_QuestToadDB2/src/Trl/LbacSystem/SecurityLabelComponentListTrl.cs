/*
 * Lists the security label components of a database and creates a child node for each one. Init
 * registers the SECURITYLABELCOMPONENT type with factories for this list and for single
 * components. The public constructor builds the list path from the connection's type path and a
 * schema placeholder. GenerateSql supplies the query and CreateTrl turns each row into a component
 * node. Done replaces the type codes with names before the base handling runs.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	[DB2InitStep(InitPriority.High)]
	public sealed class SecurityLabelComponentListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable
	{
		public SecurityLabelComponentListTrl(Quest.Toad.Db.IConnection conn)
			: this(TrlUtil.CombineLocation(new string[3]
			{
				conn.TypeTrlPath,
				"SECURITYLABELCOMPONENT",
				"QUEST_SCHEMA_PLACE_HOLDER"
			}), conn)
		{
		}

		private SecurityLabelComponentListTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(GlobalString.SecurityLabelComponents, 736, "83", trl, conn)
		{
		}

		protected internal override Quest.Toad.Db.Sql GenerateSql()
		{
			// The column order matters: CreateTrl reads the name from column 0, and the extra
			// column keys 1 to 3 line up with type, creation time and remarks.
			string sql = @"
SELECT
    {{Count(Start)}} COMPNAME, COMPTYPE, CREATE_TIME, REMARKS {{Count(End)}}
FROM SYSCAT.SECURITYLABELCOMPONENTS
{{Filter}}
{{Count(Start)}}ORDER BY COMPNAME {{Count(End)}}
FOR FETCH ONLY WITH UR";
			return new Quest.Toad.Db.Sql(typeof(SecurityLabelComponentListTrl), "SecurityLabelComponentList", "Security Label Component List", sql, "DB2", "9.5");
		}

		public static void Init()
		{
			// The list factory ignores its schema argument, so every list is built on the
			// placeholder path.
			DB2ObjectTypeInfo.Register("SECURITYLABELCOMPONENT", GlobalString.SecurityLabelComponent, GlobalString.SecurityLabelComponents, (DB2ObjectTypeInfo.CreateObjectListTrlDelegate)((IConnection conn, string schema) => new SecurityLabelComponentListTrl(conn)), (DB2ObjectTypeInfo.CreateObjectTrlDelegate)((string trl, IConnection conn) => new SecurityLabelComponentTrl(trl, conn)));
		}

		protected override ITrl CreateTrl(Quest.FastData.FastRow row)
		{
			// Column 0 holds the component name. Trailing whitespace is trimmed before the name is
			// encoded into the child path.
			string componentName = ((object)row[0]).ToString().TrimEnd(new char[0]);
			return new SecurityLabelComponentTrl(Location + "/" + TrlParser.Encode((object)componentName), Connection);
		}

		public override string ParentDescription => GlobalString.Security;

		protected override void Done(object sender, EventArgs args)
		{
			// COMPTYPE codes A, S and T are shown as Array, Set and Tree.
			TrlUtil.SetCellValues(base.FastTable, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
			{
				{
					"COMPTYPE",
					(System.Collections.Generic.IDictionary<string, string>)new System.Collections.Generic.Dictionary<string, string>
					{
						{
							"A",
							Global.GetString("Array")
						},
						{
							"S",
							Global.GetString("Set")
						},
						{
							"T",
							Global.GetString("Tree")
						}
					}
				}
			});
			base.Done(sender, args);
		}

		List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> availableColumns = new List<TrlExtraColumn>();
				availableColumns.Add(new SimpleExtraColumn(DB2Captions.Type, "1", false));
				availableColumns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "2", false));
				availableColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "3", false));
				return availableColumns;
			}
		}
	}
}
