/*
 * Scripts DB2 roles. Create writes CREATE ROLE for the target role in the Header section, then
 * grants and, when present, its comment. Alter writes only the comment, and only when the remarks
 * differ. The z/OS and LUW subclasses add nothing.
 */
using System;
using System.Linq;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2PairRole : CNS2TopPair
    {
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2Role oRoleTarget = (CNS2Role)GetTarget(iSB.Direction);

            if (null == oRoleTarget)
                return String.Empty;

            iSB.AppendFormat("Header", "CREATE ROLE {0}{1}", oRoleTarget.NameQuoted,StatementDelimiter);

            // Grants are skipped in Extension generation mode.
            if (iSB.GenerationMode != ScriptGenerationMode.Extension)
            {
                // With this setting on, the grant script comes from the target role for the current
                // sync direction, cast to CNS2GrantHolder. Otherwise the usual create-only
                // permissions are used.
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.SyncScriptGrantOnRole))
                {
                    string script = ((CNS2GrantHolder)GetTarget(iSB.Direction)).Script(true);
                    iSB.Append(script);
                }
                else
                    ScriptPermissions(iSB, true, false); //create only
            }
            
            // The comment is written only when the target role has one.
            if (!String.IsNullOrEmpty(oRoleTarget.Comments))
            {
                iSB.Append(PrintComment(iSB));
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// InitBuilder is not called here, so the result is whatever the builder already holds plus
        /// any comment.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if( NonEqualRemarks() )
                iSB.Append(PrintComment(iSB));
            return iSB.BuiltScript;
        }    

        public override SQLObject ItemType
        {
            get { return SQLObject.ROLE; }
        }
    

    }



    public class CNS2PairRole_ZOS : CNS2PairRole
    { 
    }

    public class CNS2PairRole_LUW : CNS2PairRole
    {
    }
}
