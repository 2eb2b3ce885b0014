/*
 * Builds the DECIMAL field clause from precision, scale, an EXTERNAL flag and a length; each
 * setter raises OnPropertiesUpdated when its value changes. GetScript writes these parts in order
 * and inserts the base class's script before the null or default action.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    /// <summary>
    /// Holds DECIMAL field options; precision and scale are written only when a precision is
    /// set.
    /// </summary>
    internal sealed class AttrFieldDecimal : CommonAttrField
    {
        /// <summary>
        /// Zero, the default, keeps both precision and scale out of the script.
        /// </summary>
        private int _precision;
        /// <summary>
        /// Written only alongside a positive precision, so a scale set on its own has no effect.
        /// For example, precision 0 with scale 2 writes no parentheses.
        /// </summary>
        private int _scale;
        /// <summary>
        /// When true, EXTERNAL directly follows DECIMAL.
        /// </summary>
        private bool _isExternal;
        /// <summary>
        /// Written in parentheses after EXTERNAL; zero or less is skipped.
        /// </summary>
        private int _length;

        public AttrFieldDecimal(AttrColumn colAttr) :base(colAttr)
        {
            // GetScript writes this base-class _typeName after the optional position.
            _typeName = "DECIMAL";
        }

        [PropertyOrder(4), GlobalizedCategory("Format"), GlobalizedName("Precision")]
        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                // Notification fires only when the value actually changes.
                if(value != _precision)
                {
                    _precision = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(5), GlobalizedCategory("Format"), GlobalizedName("Scale")]
        public int Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                if(value != _scale)
                {
                    _scale = value;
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

        [PropertyOrder(7), GlobalizedCategory("Format"), GlobalizedName("Length")]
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
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Order is name, position, DECIMAL, EXTERNAL, length, (precision, scale), constraints,
        /// null or default action, e.g. "AMT DECIMAL EXTERNAL (8) (10, 2)".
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

            // The length is written in parentheses and skipped when zero or negative.
            if (_length > 0)
            {
                res.Append(" (").Append(_length).Append(")");
            }

            // Precision and scale are skipped while the precision is left at its zero default.
            if (_precision > 0)
            {
                // Scale is written as held, zero included: precision 10 with scale 0 gives "(10,
                // 0)".
                res.Append(" ").Append(string.Format("({0}, {1})", _precision, _scale));
            }

            // The base class's script follows the numeric options; an empty result adds nothing.
            string constraintAccess = base.GetScript();
            if (!string.IsNullOrEmpty(constraintAccess))
            {
                res.Append(" ").Append(constraintAccess);
            }

            // The null or default action is always the last part.
            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }
    }
}
