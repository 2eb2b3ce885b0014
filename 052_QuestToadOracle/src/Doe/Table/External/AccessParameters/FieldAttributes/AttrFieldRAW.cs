/*
 * Builds the RAW field clause from the column name, an optional position, the type, an optional
 * length and the null or default action.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldRaw : BaseAttrField
    {
        /// <summary>
        /// Only positive values reach the script.
        /// </summary>
        private int _length;

        public AttrFieldRaw(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "RAW";
        }

        [PropertyOrder(4), GlobalizedCategory("Format"), GlobalizedName("Length")]
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                if(value != _length)
                {
                    _length = value;
                }
            }
        }

        /// <summary>
        /// No base-class script is added between the type and the null or default action.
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
            if (_length > 0)
            {
                // The length follows RAW with no space: length 16 gives "RAW(16)", unlike the
                // spaced "(n)" written by the numeric types.
                res.Append(string.Format("({0})", _length));
            }

            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }
    }
}
