/*
 * Builds a display label for a pair of matched routine parameters, where either side may be
 * absent. A side with a placeholder name is shown by its sequence number instead. Unless
 * extensions are suppressed, the data types of both sides are appended, and a mismatch between
 * them is shown.
 */
using System.Text;

using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2PairParameter : CNS2Pair<CNS2Parameter, CNSPair>
	{
        #region overridables implementation

        public override SQLObject ItemType
		{
			get{return SQLObject.ObjRoutineParameter;}
		}

        public override string GetFriendlyName(bool bNoExtensions)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // When the first node has a placeholder name, it is shown as "[parameter N]" and
                // joined by "/" to the second node's real name, e.g. SeqNo 2 and "P_ID" give
                // "[parameter 2]/P_ID". The mirror case puts the real first name before the
                // placeholder.
                if (NodeFirst != null)
                {
                    if (CNS2Node.IsFakeName(NodeFirst.Name))
                    {
                        sb.AppendFormat("[parameter {0}]", NodeFirst.SeqNo);

                        if (NodeSecond != null && !CNS2Node.IsFakeName(NodeSecond.Name))
                        {
                            sb.Append("/");
                            sb.Append(NodeSecond.Name);
                        }
                    }
                    else if (NodeSecond != null && CNS2Node.IsFakeName(NodeSecond.Name))
                    {
                        sb.Append(NodeFirst.Name);
                        sb.Append("/");
                        sb.AppendFormat("[parameter {0}]", NodeSecond.SeqNo);
                    }
                }
                else
                    if (CNS2Node.IsFakeName(NodeSecond.Name))
                        sb.AppendFormat("[parameter {0}]", NodeSecond.SeqNo);

                // Nothing was written when neither side has a placeholder name, so the base label
                // without extensions is used instead.
                if (sb.Length == 0)
                    sb.Append(base.GetFriendlyName(true));

                if (!bNoExtensions)
                {
                    string sTypeName = NodeFirst == null ? null : NodeFirst.Datatype.GetFriendlyName();
                    string sTypeName2 = NodeSecond == null ? null : NodeSecond.Datatype.GetFriendlyName();

                    // When exactly one side has a type, it is shown alone. When both do, INTEGER
                    // and BIGINT give " ( INTEGER <> BIGINT )", while equal types are shown once.
                    if (sTypeName != null ^ sTypeName2 != null)
                    {
                        sb.AppendFormat(" ( {0} )", sTypeName ?? sTypeName2);
                    }
                    else if (sTypeName != null)
                    {
                        if (sTypeName != sTypeName2)
                            sb.AppendFormat(" ( {0} <> {1} )", sTypeName, sTypeName2);
                        else
                            sb.AppendFormat(" ( {0} )", sTypeName);
                    }
                }

                return sb.ToString();
            }
            catch
            {
                return base.GetFriendlyName(true);
            }
        }

	    #endregion
	}
}
