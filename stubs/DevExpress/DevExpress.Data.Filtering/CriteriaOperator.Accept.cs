// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public partial class CriteriaOperator
    {
        /// <summary>
        /// A criteria kept only as text is visited through the properties it names: when the visitor drops one of
        /// them the whole criteria is dropped (default), otherwise the criteria comes back unchanged.
        /// </summary>
        public virtual T Accept<T>(IClientCriteriaVisitor<T> visitor)
        {
            foreach (Match m in Regex.Matches(Text ?? string.Empty, @"\[([^\]]+)\]"))
            {
                var result = visitor.Visit(new OperandProperty(m.Groups[1].Value));
                if (ReferenceEquals(result, null))
                    return default(T);
            }
            return this is T ? (T)(object)this : default(T);
        }
    }
}
