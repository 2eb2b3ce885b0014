/*
 * Lists what uses one audit policy by running eight queries against SYSCAT.AUDITUSE, one per kind
 * of object: databases, authorities, users, roles, groups, tables, MQ tables and trusted contexts.
 * Init must run before GenerateDependUsedBy, because the queries live in static fields that stay
 * null until Init runs. The constructor takes the policy name from the location and binds it as
 * the single ? parameter of every query. GenerateDependUses returns an empty collection.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security {
	sealed class AuditPolicyDependencyTrl : DB2DependencyTrl, ITrlImages {

		/// <summary>
		/// Shared by every instance. Each query returns Schema, Name and an OBJECT TYPE label,
		/// ordered by label, then schema, then name.
		/// </summary>
		static Sql sqlUsedByDatabases; // Database
		static Sql sqlUsedByAuthorities; // Authority
		static Sql sqlUsedByUsers; // User
		static Sql sqlUsedByRoles; // Role
		static Sql sqlUsedByGroups; // Group
		static Sql sqlUsedByTables; // Table
		static Sql sqlUsedByMQTables; // MQ Table
		static Sql sqlUsedByTrustedContexts; // Trusted Context

		public static void Init() {
			// The CASE repeats the OBJECTTYPE test from the WHERE clause, so every returned row
			// gets the label and none gets NULL.
			sqlUsedByDatabases = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByDatabases", "UsedBy Databases",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				" WHEN OBJECTTYPE = ' ' THEN 'Database' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = ' ' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlUsedByAuthorities = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByAuthorities", "UsedBy Authorities",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				" WHEN OBJECTTYPE = 'g' THEN 'Authority' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'g' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			// Users, roles and groups all have OBJECTTYPE 'i' and are told apart only by
			// SUBOBJECTTYPE: 'U', 'R' or 'G'.
			sqlUsedByUsers = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByUsers", "UsedBy Users",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				"   WHEN SUBOBJECTTYPE = 'U' THEN 'User' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'i' AND SUBOBJECTTYPE = 'U' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlUsedByRoles = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByRoles", "UsedBy Roles",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				"   WHEN SUBOBJECTTYPE = 'R' THEN 'Role' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'i' AND SUBOBJECTTYPE = 'R' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlUsedByGroups = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByGroups", "UsedBy Groups",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				"   WHEN SUBOBJECTTYPE = 'G' THEN 'Group' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'i' AND SUBOBJECTTYPE = 'G' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlUsedByTables = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByTables", "UsedBy Tables",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				" WHEN OBJECTTYPE = 'T' THEN 'Table' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'T' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlUsedByMQTables = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByMQTables", "UsedBy MQTables",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				" WHEN OBJECTTYPE = 'S' THEN 'MQTable' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'S' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");

			// Trusted contexts use OBJECTTYPE 'x' and, like tables and MQ tables, are filtered on
			// OBJECTTYPE alone.
			sqlUsedByTrustedContexts = new Sql(typeof(AuditPolicyDependencyTrl), "UsedByTrustedContexts", "UsedBy TrustedContexts",
				" SELECT SYSIBM.RTRIM(objectschema) as Schema, SYSIBM.RTRIM(objectname) as Name, " +
				" CASE " +
				" WHEN OBJECTTYPE = 'x' then 'TrustedContext' " +
				" END " +
				" AS \"OBJECT TYPE\" " +
				" FROM SYSCAT.AUDITUSE WHERE auditpolicyname = ? AND OBJECTTYPE = 'x' " +
				" ORDER BY 3, 1, 2 ASC " +
				" FOR FETCH ONLY WITH UR", "DB2", "8.1");
		}

		/// <summary>
		/// Shared by all eight queries, each of which has exactly one ? marker.
		/// </summary>
		private readonly object[] parameters;

		public AuditPolicyDependencyTrl(string trl, IConnection conn)
			: base(trl, conn) {
			// The DatabaseObject part of this node's own location serves as the policy name, both
			// for the query parameter and for the description.
			TrlParser parser = new TrlParser(trl);
			parameters = new object[] {
				parser.DatabaseObject
			};
			Description = "Audit Policy Dependencies " + parser.DatabaseObject;
		}

		/// <summary>
		/// Passed to every dependency query as its completion callback; it does nothing.
		/// </summary>
		public void QueryDone(object sender, EventArgs e) {
		}

		protected override TrlCollection GenerateDependUsedBy() {
			TrlCollection result = new TrlCollection();

			// Each query gets its own location suffix, SQL1 to SQL8. The AddRange order sets the
			// listing order: databases first, trusted contexts last.
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByDatabases, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByAuthorities, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByUsers, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByRoles, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByGroups, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6", Connection, sqlUsedByTables, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL7", Connection, sqlUsedByMQTables, parameters, new QueryDoneProcessing(this.QueryDone)));
			result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL8", Connection, sqlUsedByTrustedContexts, parameters, new QueryDoneProcessing(this.QueryDone)));

			return result;
		}

		protected override TrlCollection GenerateDependUses() {
			// No query is defined for what the policy uses, so the result is always empty.
			return new TrlCollection();
		}

		public int ImageIndex {
			get {
				// The same index that AuditPolicyTrl sets and AuditPolicyListTrl passes to its
				// base.
				return 740;
			}
		}

		public int SelectedImageIndex {
			get {
				return ImageIndex;
			}
		}

		public int StateImageIndex {
			get {
				// Returns -1 in place of a state image index.
				return -1;
			}
		}
	}
}
