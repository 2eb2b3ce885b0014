// Stand-in for DevExpress.Data (not served): a criteria expression kept as its text.
namespace DevExpress.Data.Filtering
{
    public partial class CriteriaOperator
    {
        protected CriteriaOperator(string text)
        {
            Text = text;
        }

        /// <summary>The expression in criteria-language text ([Column], 'text', numbers, operators, functions).</summary>
        public string Text { get; private set; }

        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return criteria == null ? null : new CriteriaOperator(criteria);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
