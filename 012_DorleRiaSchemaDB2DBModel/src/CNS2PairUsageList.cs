/*
 * Scripts usage lists: the ALTER compares the source and target list size, full behavior and
 * start-up activation and writes only the options that differ, while the CREATE writes every
 * option from the target. The ALTER is first assembled in a local StringBuilder, and it reaches
 * the script builder only when some option differs.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using System.Text;
    using DorleRia.Schema.Common;
    using DorleRia.Schema.Common.PlInterfaces;

    /// <summary>
    /// Pair item representing usage list objects.
    /// </summary>
    public class CNS2PairUsageList : CNS2TopPair<CNS2UsageList, CNS2PairSchema>
    {
        #region Scripting

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            CNS2UsageList ulSource = this.GetSource(iSB.Direction);
            CNS2UsageList ulTarget = this.GetTarget(iSB.Direction);

            StringBuilder oSB = new StringBuilder();
            oSB.AppendFormat("ALTER USAGE LIST {0}", Quote(ulSource.FullID));
            // The length after the header is the baseline; for example, a size changing from 100
            // to 200 appends "\r\n  LIST SIZE 200", growing the text past it so that the statement
            // is emitted.
            int iOldLen = oSB.Length;
            if (ulSource.MaxListSize != ulTarget.MaxListSize) oSB.Append("\r\n  LIST SIZE " + ulTarget.MaxListSize);
            if (ulSource.WhenFullDeactivate != ulTarget.WhenFullDeactivate) oSB.Append("\r\n  WHEN FULL " + (ulTarget.WhenFullDeactivate ? "DEACTIVATE" : "WRAP"));
            // An empty prefix gives ACTIVE ON START DATABASE, and "IN" gives INACTIVE ON START
            // DATABASE.
            if (ulSource.OnStartActive != ulTarget.OnStartActive) oSB.AppendFormat("\r\n  {0}ACTIVE ON START DATABASE", ulTarget.OnStartActive ? string.Empty : "IN");
            if (oSB.Length > iOldLen)
            {
                iSB.Append(oSB.ToString());
                iSB.Append(StatementDelimiter);
            }
            // A comment change is scripted even when no option differs.
            if (this.NodeFirst.Comments != this.NodeSecond.Comments) iSB.Append(PrintComment(iSB));
            return iSB + "";
        }

        /// <summary>
        /// Returns script for creating <code> this.Type_ID </code> item.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2UsageList ulSource = this.GetSource(iSB.Direction);
            CNS2UsageList ulTarget = this.GetTarget(iSB.Direction);

            if (ulTarget == null) return string.Empty;

            // When the source is absent, null is passed as the source text; a target object that
            // counts as user-defined is written as its text unquoted, and otherwise it is quoted.
            bool bTargetUserDefined = this.IsTargetUserDefined(ulSource?.TargetObject.ToString(), ulTarget.TargetObject.ToString());
            string sQuotedTargetObject = bTargetUserDefined ? ulTarget.TargetObject.ToString() : Quote(ulTarget.TargetObject);

            iSB.AppendFormat(null, "CREATE USAGE LIST {0}.{1} FOR {2} {3}", Quote(ulTarget.FullID.Owner), Quote(ulTarget.Name), ulTarget.TargetObject.Type.ToString().ToUpperInvariant(), sQuotedTargetObject);

            // A size of zero or less leaves out the LIST SIZE clause.
            if (ulTarget.MaxListSize > 0)
            {
                iSB.Append("\r\n  LIST SIZE ");
                iSB.Append(ulTarget.MaxListSize.ToString());
            }
            iSB.Append("\r\n  WHEN FULL " + (ulTarget.WhenFullDeactivate ? "DEACTIVATE" : "WRAP"));
            iSB.Append("\r\n  " + (ulTarget.OnStartActive ? "" : "IN") + "ACTIVE ON START DATABASE");
            iSB.Append(StatementDelimiter);
            iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        #endregion

        public override SQLObject ItemType => SQLObject.USAGELIST;
    }
}
