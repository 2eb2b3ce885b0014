/*
 * Writes CREATE, ALTER and DROP USER MAPPING statements for a compared DB2 user mapping, naming
 * the quoted authorization id and server. Create reads the target node and drop reads the source
 * node, and each returns empty when that node is absent. Alter either falls back to recreation
 * through the base class or writes an ALTER carrying only the option clause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [Serializable]
    public class CNS2PairUserMapping : CNS2TopPair<CNS2UserMapping_UDB, CNS2PairDatabase>
    {
        #region ISyncScriptable Members

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var target = GetTarget(iSB.Direction);
            if (target == null)
                return String.Empty;

            // The options clause follows the SERVER line at indent 2, and the statement delimiter
            // closes it.
            iSB.Append(String.Format("CREATE USER MAPPING FOR {0}\r\n  SERVER {1}\r\n"
                , Quote(target.Authid), Quote(target.Server)));
            iSB.Append(ScriptOptions(iSB, 2));

            iSB.Append(StatementDelimiter);
            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var source = GetSource(iSB.Direction);
            if (source == null)
                return String.Empty;

            iSB.Append(String.Format("DROP USER MAPPING FOR {0}\r\n  SERVER {1}", Quote(source.Authid), Quote(source.Server)));

            iSB.Append(StatementDelimiter);
            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {

            iSB.InitBuilder();

            // When the pair needs recreation, the base alter produces the script and no ALTER
            // statement is written.
            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            // An ALTER is written only when the mapping exists on both sides.
            if (NodeFirst == null || NodeSecond == null)
                return String.Empty;

            var source = GetSource(iSB.Direction);

            iSB.Append(String.Format("ALTER USER MAPPING FOR {0} SERVER {1}\r\n"
                , Quote(source.Authid), Quote(source.Server)));
            
            iSB.Append(ScriptOptions(iSB, 2, true));

            iSB.Append(StatementDelimiter);
            return iSB.BuiltScript;
        }
        #endregion

        #region ICNSPair Members
        public override ICNSItemsList GetItems()
        {
            var lst = base.GetItems();

            // Permissions are listed as child items only when RetainComparedAuth is off; both
            // reference lists are always added.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.RetainComparedAuth))
                ((IList)lst).Add(Permissions);

            ((IList)lst).Add(ReferencesTo);//physical reference
            ((IList)lst).Add(ReferencedBy);//logical reference
            return lst;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.USER_MAPPING;
            }
        }
        #endregion
    }
}
