/*
 * Represents one rule and produces the SQL that drops it, its dependency nodes and its condition
 * text. Init registers the dependency queries per server version. GetDropSql reads the rule's
 * bindings from the rule bindings tab and gets the current user name. It unbinds every binding and
 * then drops the rule, switching with setuser to each owner that differs from the current user.
 * GetConditionExpresion strips the declaration prefix from Source, leaving what follows the as
 * keyword.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.ADO;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.DBTools;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.Rule
{
    public sealed class RuleTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlDependencies
    {
        /// <summary>
        /// Finds columns of user and system tables whose cdefault or domain equals the parameter;
        /// Init registers it for several server versions.
        /// </summary>
        public static readonly Sql ListDependsForRule = new Sql(typeof(RuleListTrl), "ListDependsForRule", "List dependences for rule");

        /// <summary>
        /// Finds user-defined types whose domain equals the parameter.
        /// </summary>
        public static readonly Sql ListUDDTDependsForRule = new Sql(typeof(RuleListTrl), "ListUDDTDependsForRule", "List dependences for rule");

        public RuleTrl(string database, string rule, string owner, object ruleData, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof (RuleTrl), database, rule, owner, ruleData, conn), conn)
        {
            
        }

        private static Regex reCondExpression = new Regex(@"^.*\sas\s(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);

        public static void Init()
        {
            // The 11.0.0 entry aliases Table in brackets, while the 12.5 and 12.5.0 entries below
            // quote it; otherwise the query is the same. Both placeholders need a value at each
            // execution.
            ListDependsForRule.Add(
                @"SELECT DISTINCT O.name as [Table], U.name as Owner,C.name as Column,'Referenced by' as DependType
                                FROM syscolumns C,
                                     sysobjects O,
                                     sysusers U
                               WHERE     (O.type = 'U' OR O.type = 'S')
                                     AND O.uid = U.uid
                                     AND C.id = O.id
                                     AND (C.cdefault = ? or C.domain = ?)
                              ", "ASE", "11.0.0");
            StringBuilder sb = new StringBuilder();
            sb.Append(@"SELECT DISTINCT O.name as 'Table', U.name as Owner,C.name as Column,'Referenced by' as DependType
                                FROM syscolumns C,
                                     sysobjects O,
                                     sysusers U
                               WHERE     (O.type = 'U' OR O.type = 'S')
                                     AND O.uid = U.uid
                                     AND C.id = O.id
                                     AND (C.cdefault = ? or C.domain = ?)
                              ");
            ListDependsForRule.Add(sb.ToString(), "ASE", "12.5");
            ListDependsForRule.Add(sb.ToString(), "ASE", "12.5.0");
            // usertype >= 100 limits the result to user-defined types, and the p join pairs each
            // with the base type that has the lowest usertype for the same type.
            ListUDDTDependsForRule.Add(
                @"select t.name as Name, b.name as Owner
                              from systypes t, sysusers b, systypes p 
                              where t.uid = b.uid and t.usertype >= 100 and t.type = p.type 
                              and p.usertype = (select min(usertype) from systypes where type = t.type ) and t.domain = ?                                  
                              ", "ASE", "11.0.0");
        }


        public override TrlCollection GetTrls()
        {
            TrlCollection lst = new TrlCollection();
            // The dependency child gets a back reference to this rule, and its location appends
            // /FULLDEPENDENCES to this node's location.
            lst.Add(new RuleDependencyTrl(Location + "/FULLDEPENDENCES", Connection) { RuleTrl = this });
            lst.Add(Tabs.SourceTab.CreateTrl(this, Connection));
            return lst;
        }

        #region ITrlImages

        public override int ImageIndex
        {
            get { return 127; }
        }

        #endregion

        public override string Description
        {
            get { return Global.GetString("Rule - ") + Parser.DatabaseObject; }
        }


        #region ITrlDrop Members

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal: a'b becomes a''b, and
        /// null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return (value + "").Replace("'", "''");
        }

        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch=false};
            CurrentUserTrl cust = new CurrentUserTrl(Parser.Schema, Connection);
            // Takes the first child of the current user node as the user name; setuser is emitted
            // only for owners different from it.
            string currentuser = ((System.Collections.Generic.List<ITrl>)cust.GetTrls())[0].Name;
            SybaseShowTrl showTrl = (SybaseShowTrl)Tabs.RuleBindingsTab.CreateTrl(this, Connection);
            foreach (Quest.FastData.FastRow row in showTrl.FastTable.Rows)
            {
                // A non-empty cell 0 gives sp_unbindrule 'object.column' from cells 1 and 0. An
                // empty one unbinds the name in cell 1 alone, the form sp_unbindrule takes for a
                // user-defined type.
                if (!String.IsNullOrEmpty((row[0]+"").ToString().Trim()))
                {
                    // Each unbind runs between setuser 'owner' and a bare setuser, which returns
                    // to the original identity, with batch terminators so each statement runs in
                    // its own batch.
                    if (!currentuser.Equals(row[2]))
                        builder.AppendLine(string.Format("setuser '{0}'\n{1}", EscapeLiteral(row[2]), Connection.BatchTerminator));
                    builder.AppendLine(string.Format("sp_unbindrule '{0}.{1}'", EscapeLiteral(row[1]), EscapeLiteral(row[0]))).AppendLine(Connection.BatchTerminator);
                    if (!currentuser.Equals(row[2]))
                        builder.AppendLine("setuser\n" + Connection.BatchTerminator);
                }
                else
                {
                    if (!currentuser.Equals(row[2]))
                        builder.AppendLine(string.Format("setuser '{0}'\n{1}", EscapeLiteral(row[2]), Connection.BatchTerminator));
                    builder.AppendLine(string.Format("sp_unbindrule '{0}'", EscapeLiteral(row[1]))).AppendLine(Connection.BatchTerminator);
                    if (!currentuser.Equals(row[2]))
                        builder.AppendLine("setuser\n" + Connection.BatchTerminator);
                }
            }

            // Extra[0] holds the rule owner. The drop runs under that owner when it differs from
            // the current user, and only after all unbinds, so the rule is no longer bound when it
            // is dropped.
            if (!currentuser.Equals(Parser.Extra[0]))
                builder.AppendLine(string.Format("setuser '{0}'\n{1}", EscapeLiteral(Parser.Extra[0]), Connection.BatchTerminator));
            builder.DropRule(Name, (Parser.Extra[0]));
            if (!currentuser.Equals(Parser.Extra[0]))
            {
                builder.AppendLine(Connection.BatchTerminator);
                builder.AppendLine("setuser");
            }
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion

        public static RuleTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner)
        {
            return new RuleTrl(databaseName, name, owner, null, conn);
        }

        /// <summary>
        /// Each access builds a new dependency node, so GetDependUses and GetDependUsedBy run a
        /// fresh lookup on every call.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Rule, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.Rule, DependencyType.DependUsedBy); }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        /// <summary>
        /// Replaces the whole Source with group 1; if the pattern does not match, Source comes back
        /// unchanged.
        /// </summary>
        public string GetConditionExpresion()
        {
            return reCondExpression.Replace(Source, "$1", 1);
        }
    }
}
