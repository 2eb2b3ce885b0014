/*
 * Builds the dependency pages for a security label component. The used-by side lists the security
 * policies whose component rules include the component, and the uses side is always empty. Init
 * must create the shared query before GenerateDependUsedBy runs. The constructor keeps the
 * component name from the path as the query parameter. QueryDone sets the captions and translates
 * the type column of each finished result.
 */
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public class SecurityLabelComponentDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		private readonly object[] parameters;

		/// <summary>
		/// Static and shared by all instances; null until Init runs.
		/// </summary>
		private static Sql sqlUsedSecLabDep;

		public static void Init()
		{
			// The null check keeps the first query object when Init is called again.
			if (sqlUsedSecLabDep == null)
			{
				// The query filters on the component name, and rows
				// follow the rule ordinal within each policy.
				sqlUsedSecLabDep = new Sql(typeof(SecurityLabelDependencyTrl), "UsedSecLabCompDep", "SecLabComp Uses", "SELECT p.SECPOLICYNAME AS \"NAME\", 'SecurLabToPolicie' AS \"OBJECT TYPE\", c.COMPNAME FROM SYSCAT.SECURITYPOLICIES p INNER JOIN SYSCAT.SECURITYPOLICYCOMPONENTRULES r ON r.SECPOLICYID = p.SECPOLICYID INNER JOIN SYSCAT.SECURITYLABELCOMPONENTS c ON c.COMPID = r.COMPID WHERE c.COMPNAME = ? ORDER BY p.SECPOLICYNAME, r.ORDINAL ", "DB2", "9");
			}
		}

		public SecurityLabelComponentDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			base.HelpFile = "Toad.chm";
			base.HelpTopic = "1003";
			TrlParser trlParser = new TrlParser(trl);
			// The only query parameter is the component name.
			parameters = new object[1] { trlParser.DatabaseObject };
			Description = "Security Label Component" + trlParser.Schema + '.' + trlParser.DatabaseObject;
		}

		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection trlCollection = new TrlCollection();
			// Connections of any type other than DB2 get an empty collection.
			if (Connection.Type == "DB2")
			{
				((System.Collections.Generic.List<ITrl>)trlCollection).AddRange((System.Collections.Generic.IEnumerable<ITrl>)TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedSecLabDep, parameters, QueryDone));
			}
			return trlCollection;
		}

		protected override TrlCollection GenerateDependUses()
		{
			return new TrlCollection();
		}

		public void QueryDone(object sender, EventArgs e)
		{
			// GetDataTable can return null; in that case the result is left untouched.
			FastTable dataTable = TrlUtil.GetDataTable(sender);
			if (dataTable != null)
			{
				TrlUtil.SetColumnCaption(dataTable, "SCHEMA", DB2Captions.Schema);
				TrlUtil.SetColumnCaption(dataTable, "NAME", DB2Captions.Name);
				TrlUtil.SetColumnCaption(dataTable, "OBJECT TYPE", DB2Captions.ObjectType);
				// The query fills OBJECT TYPE with a fixed literal, and this call rewrites those
				// values into display names.
				TranslateDB2ObjectTypeName(dataTable, "OBJECT TYPE");
				dataTable.AcceptChanges();
				dataTable.AcceptChanges();
			}
		}

		public int ImageIndex => 736;

		public int SelectedImageIndex => ImageIndex;

		public int StateImageIndex => -1;
	}
}
