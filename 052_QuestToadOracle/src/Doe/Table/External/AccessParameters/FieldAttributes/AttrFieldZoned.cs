/*
 * Builds the ZONED field clause from an EXTERNAL flag and a length-of-length and maximum-length
 * pair; each setter raises OnPropertiesUpdated when its value changes. GetScript writes the type,
 * EXTERNAL, the length part, the base class's script and the null or default action, in that
 * order.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldZoned : CommonAttrField
    {
        /// <summary>
        /// When true, EXTERNAL comes before the lengths.
        /// </summary>
        private bool _isExternal;

        /// <summary>
        /// Default 1; zero or less switches the script to the single-value form.
        /// </summary>
        private int _lenOFlen = 1;

        /// <summary>
        /// Default 2; it is written in every case.
        /// </summary>
        private int _maxLen = 2;

        public AttrFieldZoned(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "ZONED";
        }

        [PropertyOrder(4), GlobalizedCategory("Format"), GlobalizedName("Len of Len")]
        public int LenOfLen
        {
            get
            {
                return _lenOFlen;
            }
            set
            {
                if(value != _lenOFlen)
                {
                    _lenOFlen = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(5), GlobalizedCategory("Format"), GlobalizedName("Max len")]
        public int MaxLen
        {
            get
            {
                return _maxLen;
            }
            set
            {
                if (_maxLen != value)
                {
                    _maxLen = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(6), GlobalizedCategory("Format"), GlobalizedName("External")]
        public bool IsExternal
        {
            get
            {
                return _isExternal;
            }
            set
            {
                if(value != _isExternal)
                {
                    _isExternal = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// The length part is never omitted here, unlike the length in the other numeric field
        /// types.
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

            if (_isExternal)
            {
                res.Append(" ").Append("EXTERNAL");
            }

            // With the defaults this writes " (1,2)", so column Z gives "Z ZONED (1,2)"; LenOfLen
            // 0 with MaxLen 5 gives " (5)".
            if (_lenOFlen > 0)
            {
                res.Append(string.Format(" ({0},{1})", _lenOFlen, _maxLen));
            }
            else
            {
                res.Append(string.Format(" ({0})", _maxLen));
            }

            // The base class's script follows the lengths and is skipped when empty.
            string constraintAccess = base.GetScript();
            if (!string.IsNullOrEmpty(constraintAccess))
            {
                res.Append(" ").Append(constraintAccess);
            }

            // The null or default action ends the clause.
            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }
    }
}
