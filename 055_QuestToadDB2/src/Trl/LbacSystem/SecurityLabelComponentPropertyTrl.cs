/*
 * Shows the properties of one security label component as a property list. GenerateSql selects the
 * row for the component name passed as its parameter. GenerateColumnCaptions renames the name and
 * type columns. GenerateCellValues maps the type codes A, S and T to Array, Set and Tree.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public sealed class SecurityLabelComponentPropertyTrl : DB2BasePropertyListTrl
	{
		public SecurityLabelComponentPropertyTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(trl, conn)
		{
		}

		protected internal override Quest.Toad.Db.Sql GenerateSql()
		{
			string sql = @"SELECT COMPNAME, COMPTYPE, CREATE_TIME, REMARKS
FROM SYSCAT.SECURITYLABELCOMPONENTS
WHERE COMPNAME = ?
FOR FETCH ONLY WITH UR";
			return new Quest.Toad.Db.Sql(GetType(), GetType().FullName, "Security Label Component Properties", sql, "DB2", "9.5");
		}

		/// <summary>
		/// Only the name and type columns are given captions here; creation time and remarks are
		/// not listed.
		/// </summary>
		protected override System.Collections.Generic.IDictionary<string, string> GenerateColumnCaptions()
		{
			return new System.Collections.Generic.Dictionary<string, string>
			{
				{
					"COMPNAME",
					DB2Captions.Name
				},
				{
					"COMPTYPE",
					DB2Captions.Type
				}
			};
		}

		protected override System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, string>> GenerateCellValues()
		{
			return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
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
			};
		}
	}
}
