/*
 * Scripts a type mapping pair: the CREATE TYPE MAPPING statement is assembled from the target's
 * local type, its server selection and its remote type with optional length and scale ranges,
 * while the ALTER produces at most a comment. The child item list adds permissions, depending on a
 * setting, and references in both directions.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using System.Linq;
    using DorleRia.Schema.Common;
    using DorleRia.Schema.Common.PlInterfaces;
    using DorleRia.Schema.Common.Pl;

    public class CNS2PairTypeMapping : CNS2TopPair<CNS2TypeMapping_UDB, CNS2PairDatabase>
    {
        #region Scripting
        /// <summary>
        /// Returns script for creating <code> this.Type_ID </code> item.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2TypeMapping_UDB tmTarget = this.GetTarget(iSB.Direction);
            // Without a target nothing is created.
            if (tmTarget == null) return string.Empty;

            iSB.Append(string.Format("CREATE TYPE MAPPING {0}\r\n", tmTarget.ScriptFullName()));
            // Forward mappings read FROM LOCAL TYPE ... TO the server, and the others read TO
            // LOCAL TYPE ... FROM it.
            iSB.Append(string.Format("  {0} LOCAL TYPE {1}\r\n  {2}",
                tmTarget.MappingDirectionForward ? "FROM" : "TO",
                tmTarget.LocalType.ShortDefinition(null, GetQuotingType()),
                tmTarget.MappingDirectionForward ? "TO" : "FROM"));
            // A server name takes precedence over a server type; VERSION is written only with a
            // server type, and WRAPPER only when a version is also set.
            if (tmTarget.ServName != null)
                iSB.Append(string.Format(" SERVER {0}", tmTarget.ServName));
            else if (tmTarget.ServType != null)
            {
                iSB.Append(string.Format(" SERVER TYPE {0}", tmTarget.ServType));
                if (tmTarget.ServVersion != null)
                {
                    iSB.Append(string.Format(" VERSION {0}", tmTarget.ServVersion));
                    if (tmTarget.WrapName != null)
                        iSB.Append(string.Format(" WRAPPER {0}", tmTarget.WrapName));
                }
            }
            iSB.Append("\r\n");
            iSB.Append(string.Format("  REMOTE TYPE {0}", tmTarget.RemoteType.ScriptFullName(GetQuotingType())));
            // Length and scale are written only when the upper length is positive; equal bounds
            // give one number and unequal bounds a range, e.g. lengths 1 to 10 with scales 0 to 2
            // give " ([1..10],[0..2])".
            if (tmTarget.RemoteUpperLen > 0)
            {
                iSB.Append(" (");
                if (tmTarget.RemoteLowerLen == tmTarget.RemoteUpperLen) iSB.Append(tmTarget.RemoteUpperLen.ToString());
                else iSB.Append(string.Format("[{0}..{1}]", tmTarget.RemoteLowerLen, tmTarget.RemoteUpperLen));
                // A negative upper scale leaves the scale part out.
                if (tmTarget.RemoteUpperScale >= 0)
                {
                    iSB.Append(",");
                    if (tmTarget.RemoteLowerScale == tmTarget.RemoteUpperScale) iSB.Append(tmTarget.RemoteUpperScale.ToString());
                    else iSB.Append(string.Format("[{0}..{1}]", tmTarget.RemoteLowerScale, tmTarget.RemoteUpperScale));
                }
                iSB.Append(")");
                // TrimEnd with an empty character array trims trailing white space from the
                // relationship before it is placed between P and S.
                if (!string.IsNullOrEmpty(tmTarget.RemotePrecScaleRelationship))
                    iSB.Append(string.Format(" P{0}S", tmTarget.RemotePrecScaleRelationship.TrimEnd(new char[] { })));
            }
            iSB.Append(StatementDelimiter);
            iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Returns script for altering differences between <code> this.Left </code> and <code> this.Right </code> of <code>CNSMultiPair</code>.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.ClearText();
            // Comment differences are scripted here only when the IncludeComments setting is off;
            // iSB + "" returns the builder's text as a string.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeComments))
            {
                if (this.NodeFirst.Comments != this.NodeSecond.Comments) iSB.Append(PrintComment(iSB));
            }
            return iSB + "";
        }
        #endregion

        /// <summary>
        /// Gives list of <code> this.Type_ID </code> child items as defined by <code>ScriptOrdinal();</code>.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList oList = base.GetItems();
            // Permissions become a child item only when the IncludeStdExt setting is off;
            // references in both directions are always added.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeStdExt)) oList.Add(this.Permissions);
            oList.Add(this.ReferencesTo);
            oList.Add(this.ReferencedBy);
            return oList;
        }

        public override SQLObject ItemType => SQLObject.TYPEMAPPING;
    }
}
