/*
 * Builds the dependency pages for a security label. The uses side lists the security policy that
 * the label belongs to, and the used-by side is always empty. Init creates the shared query once.
 * The constructor passes the policy name and the label name from the path as the query's two
 * parameters, in that order. QueryDone sets the captions and translates the type column of each
 * finished result.
 */
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public class SecurityLabelDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		private readonly object[] parameters;

		private static Sql sqlUsesSecLabDep;

		public static void Init()
		{
			if (sqlUsesSecLabDep == null)
			{
				// Returns the policy name once for each label with that name in that policy,
				// tagged with a fixed object-type literal.
				sqlUsesSecLabDep = new Sql(typeof(SecurityLabelDependencyTrl), "UsesSecLabDep", "SecLab Uses", "select SECPOLICYNAME AS \"NAME\", 'Security policies' AS \"OBJECT TYPE\" from SYSCAT.SECURITYPOLICIES a inner join SYSCAT.SECURITYLABELS p ON a.SECPOLICYID = p.SECPOLICYID WHERE SECPOLICYNAME = ? AND p.SECLABELNAME = ? FOR FETCH ONLY WITH UR", "DB2", "9");
			}
		}

		public SecurityLabelDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			base.HelpFile = "Toad.chm";
			base.HelpTopic = "1003";
			TrlParser trlParser = new TrlParser(trl);
			// Policy name first and label name second, matching the two placeholders in
			// sqlUsesSecLabDep.
			parameters = new object[2] { base.Parser.Extra[0], base.Parser.DatabaseObject };
			Description = "Security Label " + trlParser.Schema + '.' + trlParser.DatabaseObject;
		}

		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection trlCollection = new TrlCollection();
			// Connections of any type other than DB2 get an empty collection.
			if (Connection.Type == "DB2")
			{
				((System.Collections.Generic.List<ITrl>)trlCollection).AddRange((System.Collections.Generic.IEnumerable<ITrl>)TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsesSecLabDep, parameters, QueryDone));
			}
			return trlCollection;
		}

		protected override TrlCollection GenerateDependUsedBy()
		{
			return new TrlCollection();
		}

		public void QueryDone(object sender, EventArgs e)
		{
			// When GetDataTable returns null, nothing is changed.
			FastTable dataTable = TrlUtil.GetDataTable(sender);
			if (dataTable != null)
			{
				TrlUtil.SetColumnCaption(dataTable, "SCHEMA", DB2Captions.Schema);
				TrlUtil.SetColumnCaption(dataTable, "NAME", DB2Captions.Name);
				TrlUtil.SetColumnCaption(dataTable, "OBJECT TYPE", DB2Captions.ObjectType);
				TranslateDB2ObjectTypeName(dataTable, "OBJECT TYPE");
				dataTable.AcceptChanges();
				dataTable.AcceptChanges();
			}
		}

		public int ImageIndex => 738;

		public int SelectedImageIndex => ImageIndex;

		public int StateImageIndex => -1;
	}
}
