/*
 * Builds the display name of a structured-type field pair, replacing placeholder names with the
 * field's sequence number and optionally appending the data types of both sides. Any exception
 * falls back to the base name without type suffix.
 */
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Structured type field pair.
    /// </summary>
    public class CNS2PairField : CNS2Pair<CNS2Field, CNS2PairRowType>
    {
        /// <summary>
        /// Pair type.
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.Field; }
        }

        /// <summary>
        /// Friendly name.
        /// </summary>
        /// <param name="bNoExtensions"></param>
        /// <returns></returns>
        public override string GetFriendlyName(bool bNoExtensions)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                if (NodeFirst != null)
                {
                    // A fake first name becomes [field N], and a real second name is added after a
                    // slash, e.g. [field 3]/ADDR. A real first name paired with a fake second name
                    // gives ADDR/[field 3]. When neither name is fake, the builder stays empty.
                    if (CNS2Node.IsFakeName(NodeFirst.Name))
                    {
                        sb.AppendFormat("[field {0}]", NodeFirst.SeqNo);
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
                        sb.AppendFormat("[field {0}]", NodeSecond.SeqNo);
                    }
                }
                else
                {
                    if (CNS2Node.IsFakeName(NodeSecond.Name))
                    {
                        sb.AppendFormat("[field {0}]", NodeSecond.SeqNo);
                    }
                }

                // An empty builder here means no placeholder was involved, so the base class name
                // is used.
                if (sb.Length == 0)
                {
                    sb.Append(base.GetFriendlyName(true));
                }

                if (!bNoExtensions)
                {
                    // For the type suffix, one side present gives ( INTEGER ), both present and
                    // differing gives ( INTEGER <> BIGINT ), and both equal gives the single type.
                    string t1dt = (NodeFirst == null) ? null : NodeFirst.Datatype.GetFriendlyName();
                    string t2dt = (NodeSecond == null) ? null : NodeSecond.Datatype.GetFriendlyName();

                    if (t1dt != null && t2dt == null || t1dt == null && t2dt != null)
                    {
                        sb.AppendFormat(" ( {0} )", t1dt == null ? t2dt : t1dt);
                    }
                    else if (t1dt != null)
                    {
                        if (t1dt != t2dt)
                        {
                            sb.AppendFormat(" ( {0} <> {1} )", t1dt, t2dt);
                        }
                        else
                        {
                            sb.AppendFormat(" ( {0} )", t1dt);
                        }
                    }
                }

                return sb.ToString();
            }
            catch
            {
                return base.GetFriendlyName(true);
            }
        }
    }
}
