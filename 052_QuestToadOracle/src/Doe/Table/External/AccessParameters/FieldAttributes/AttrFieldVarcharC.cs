/*
 * Builds the VARCHARC field clause, and is also the base of AttrFieldVarchar, AttrFieldVarRaw and
 * AttrFieldVarRawC, which only replace _typeName. GetScript always writes either a length pair or
 * a single maximum length after the type.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal class AttrFieldVarcharC : BaseAttrField
    {
        /// <summary>
        /// Length-of-length part, default 2; zero or less drops it from the script.
        /// </summary>
        protected int _lenOFlen = 2;

        /// <summary>
        /// Maximum length, default 1000; it is written in every case.
        /// </summary>
        protected int _maxLen = 1000;

        /// <summary>
        /// Subclass constructors run after this one and overwrite _typeName.
        /// </summary>
        public AttrFieldVarcharC(AttrColumn colAttr) : base(colAttr)
        {
            _typeName = "VARCHARC";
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
                }
            }
        }

        /// <summary>
        /// No base-class script is added between the lengths and the null or default action.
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

            // With the defaults this writes "VARCHARC (2,1000)", with no space after the comma;
            // LenOfLen 0 gives "VARCHARC (1000)".
            if (_lenOFlen > 0)
            {
                res.Append(" ").Append(string.Format("({0},{1})", _lenOFlen, _maxLen));
            }
            else
            {
                res.Append(" ").Append(string.Format("(" + "{0})", _maxLen));
            }

            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();

        }
    }
}
