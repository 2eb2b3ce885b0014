/*
 * Builds the Oracle NUMBER field clause from the column name, an optional position, the type,
 * COUNTED when IsCounted is set, and the null or default action.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldOracleNumber : BaseAttrField
    {
        /// <summary>
        /// False by default; when true, COUNTED follows the type name.
        /// </summary>
        private bool _isCounted;

        public AttrFieldOracleNumber(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "Oracle NUMBER";
        }

        [PropertyOrder(4), GlobalizedCategory("Format"), GlobalizedName("Counted")]
        public bool IsCounted
        {
            get
            {
                return _isCounted;
            }
            set
            {
                if(value != _isCounted)
                {
                    _isCounted = value;
                }
            }
        }

        /// <summary>
        /// No base-class script is inserted here, so only the position, COUNTED and the action are
        /// optional. Example: column N with IsCounted and nothing else gives "N Oracle NUMBER
        /// COUNTED".
        /// </summary>
        public override string GetScript()
        {
            StringBuilder res = new StringBuilder(_columnAttr.ColumnName);
            string specifyPosition = GetSpecifyPositionScript();
            string actionNullOrDefault = GetWhenNullOfDefaultScript();

            if (!string.IsNullOrEmpty(specifyPosition))
            {
                res.Append(" ").Append(specifyPosition);
            }

            res.Append(" ").Append(_typeName);

            if (_isCounted)
            {
                res.Append(" ").Append("COUNTED");
            }

            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }
    }
}
