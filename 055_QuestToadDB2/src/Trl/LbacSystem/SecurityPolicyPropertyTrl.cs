/*
 * Shows the properties of one security policy. It selects the catalog row by policy name, gives
 * the columns readable captions, and swaps stored one-letter codes for words. All of this happens
 * in Done, before the base handler runs.
 */
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Collections.Generic;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public sealed class SecurityPolicyPropertyTrl : DB2BasePropertyListTrl
    {
        protected internal override Sql GenerateSql()
        {
            return NewSql("Security Policy Properties",
                          @"SELECT
    SECPOLICYNAME,  NOTAUTHWRITESECLABEL, CREATE_TIME, GROUPAUTHS, ROLEAUTHS, REMARKS
FROM SYSCAT.SECURITYPOLICIES
WHERE SECPOLICYNAME = ?
FOR FETCH ONLY WITH UR", "DB2", "9.5");
        }

        public SecurityPolicyPropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // The single placeholder is bound to the policy name from the location.
            Parameters = new object[] { Parser.DatabaseObject };
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            // Captions come from DB2Captions where one exists; the others come from the localized
            // string table.
            SetColumnCaptions(
                new Dictionary<string, string>
                    {
                        {"SECPOLICYNAME", DB2Captions.Name},
                        {"NOTAUTHWRITESECLABEL",  Global.GetString("Not authorized write security label")},
                        {"CREATE_TIME", DB2Captions.CreationTime},
                        {"GROUPAUTHS", Global.GetString("Group Auth")},
                        {"ROLEAUTHS", Global.GetString("Role Auth")},
                        {"REMARKS", DB2Captions.Remarks}
                    });

            // Each inner map turns a stored code into a word for that column. For example,
            // GROUPAUTHS holding U is shown as Used, and NOTAUTHWRITESECLABEL holding R as
            // Restrict.
            SetCellValues(
                new Dictionary<string, IDictionary<string, string>>
                    {
                        {"NOTAUTHWRITESECLABEL", new Dictionary<string, string>{{"O","Override"}, {"R", "Restrict"}}},
                        {"GROUPAUTHS", new Dictionary<string, string>{{"I","Ignored"}, {"U", "Used"}}},
                        {"ROLEAUTHS", new Dictionary<string, string>{{"I","Ignored"}, {"U", "Used"}}},
                        
                    });
            
            // Captions and values must be set before base.Done, so the finished grid shows them.
            base.Done(sender, args);
        }

        public override string HelpTopic
        {
            get { return "Security_Policy\\Security_Policy.htm"; }
        }
    }
}
