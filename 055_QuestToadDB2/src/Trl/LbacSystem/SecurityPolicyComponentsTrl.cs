/*
 * Lists the label components of one security policy in the order the policy defines them. It joins
 * the policy to its component rules and to the component names, then sorts by the rule's ordinal.
 * Captions are set when the query finishes, before the base handler runs.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public sealed class SecurityPolicyComponentsTrl : DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            return NewSql("Security Policy Components", @"
SELECT r.ORDINAL, c.COMPNAME
FROM SYSCAT.SECURITYPOLICIES p
INNER JOIN SYSCAT.SECURITYPOLICYCOMPONENTRULES r
  ON r.SECPOLICYID = p.SECPOLICYID
INNER JOIN SYSCAT.SECURITYLABELCOMPONENTS c
  ON c.COMPID = r.COMPID
WHERE p.SECPOLICYNAME = ?
ORDER BY r.ORDINAL
FOR FETCH ONLY WITH UR
", "DB2", "9.5");
        }

        /// <summary>
        /// The captions are set first so they are in place when base.Done finishes the grid.
        /// </summary>
        protected override void Done(object sender, System.EventArgs args)
        {
            SetColumnCaptions(
                new Dictionary<string, string>
                    {
                        {"ORDINAL", Util.Global.GetString("Ordinal")},
                        {"COMPNAME", Util.Global.GetString("Component")},
                    });

            base.Done(sender, args);
        }

        public SecurityPolicyComponentsTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Util.Global.GetString("Components");
            // The single placeholder is bound to the policy name taken from the location.
            Parameters = new object[] {Parser.DatabaseObject};
        }

        public override string HelpTopic
        {
            get { return "Security_Policies\\Security_Policy_Components.htm"; }
        }
    }
}
