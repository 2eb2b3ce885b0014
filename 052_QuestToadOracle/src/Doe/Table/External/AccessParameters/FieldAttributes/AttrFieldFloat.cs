/*
 * Builds the FLOAT field clause from an EXTERNAL flag and a length; both setters raise
 * OnPropertiesUpdated when the value changes. GetScript writes name, position, type and these
 * options, then the base class's script and the null or default action, each only when non-empty.
 */
using System.Linq;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldFloat : CommonAttrField
    {
        /// <summary>
        /// When true, EXTERNAL is written right after FLOAT.
        /// </summary>
        private bool _isExternal;

        /// <summary>
        /// Zero, the default, leaves the length out of the script.
        /// </summary>
        private int _length;

        public AttrFieldFloat(AttrColumn colAttr) : base(colAttr)
        {
            // GetScript writes this base-class _typeName after any position.
            _typeName = "FLOAT";
        }

        [PropertyOrder(4), GlobalizedCategory("Format"), GlobalizedName("External")]
        public bool IsExternal
        {
            get
            {
                return _isExternal;
            }
            set
            {
                // The update is raised only on an actual change.
                if (value != _isExternal)
                {
                    _isExternal = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(5), GlobalizedCategory("Format"), GlobalizedName("Length")]
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                if (value != _length)
                {
                    _length = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Order is name, position, FLOAT, EXTERNAL, length, constraints, null or default action,
        /// e.g. "F1 FLOAT EXTERNAL (12)".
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

            // The length is written in parentheses and omitted when zero or negative.
            if (_length > 0)
            {
                res.Append(" (").Append(_length).Append(")");
            }

            // The base class's script goes after the length. With no position, options, base
            // script or action, the result is just "F1 FLOAT" for column F1.
            string constraintAccess = base.GetScript();
            if (!string.IsNullOrEmpty(constraintAccess))
            {
                res.Append(" ").Append(constraintAccess);
            }

            // The null or default action always comes last.
            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }
    }
}
