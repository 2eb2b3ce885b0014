/*
 * Holds the DEFAULT or CONSTANT clause of a global variable: its kind, whether it is NULL, and the
 * value text. ToString renders these as clause text, and PropertyFilter hides Value whenever NULL
 * is chosen.
 */
namespace Quest.Toad.DB2.Doe.VariableZOS
{
    using System;
    using System.ComponentModel;
    using System.Text;

    using Quest.Toad.DB2.Common;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Properties;

    internal class VariableDefaultValueProperty : BaseObjectProperties
    {
        #region Constants
        private const string STR_GENERAL = " General";
        #endregion

        #region  Variables
        private DefaultOrConstantEnum _defaultOrConstant;
        private NoYesEnum _defaultIsNull;
        private string _value;
        #endregion

        #region Custom Attributes

        /// <summary>
        /// Not shown in the grid; VariableProperty sets it from the source object's IsConstant
        /// flag.
        /// </summary>
        [Browsable(false),
         GlobalizedName("Default Type"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(1),
         PropertyChange(true),
         Description("DEFAULT or CONSTANT value type of the global variable.")]

        public DefaultOrConstantEnum DefaultOrConstant
        {
            get
            {
                return _defaultOrConstant;
            }
            set
            {
                _defaultOrConstant = value;
            }
        }

        [GlobalizedName("Is Null"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(2),
         PropertyChange(true),
         Description("Specifies NULL as the default value for the global variable.")]

        public NoYesEnum DefaultIsNull
        {
            get
            {
                return _defaultIsNull;
            }
            set
            {
                _defaultIsNull = value;
                // Choosing Yes discards the stored value; switching back to No does not restore
                // it.
                if (value == NoYesEnum.Yes)
                {
                    _value = null;
                }
            }
        }

        [GlobalizedName("Value"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(3),
         Description("Default value for the global variable.")]

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        #endregion

        #region Properties

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string name = oProp.Name;
            // Hides only the Value property, and only when DefaultIsNull is not No; every other
            // property is shown.
            return name == null || !(name == "Value") || DefaultIsNull == NoYesEnum.No;
        }

        /// <summary>
        /// Builds the clause as kind keyword plus value. For example, Default with No and value 0
        /// gives "DEFAULT (0)", and Constant with Yes gives "CONSTANT NULL". The value text is
        /// inserted unchanged inside the parentheses.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stmt = new StringBuilder();
            switch (_defaultOrConstant)
            {
                case DefaultOrConstantEnum.Default:
                    stmt.Append("DEFAULT ");
                    break;
                case DefaultOrConstantEnum.Constant:
                    stmt.Append("CONSTANT ");
                    break;
            }

            switch (_defaultIsNull)
            {
                case NoYesEnum.No:
                    stmt.Append("(" + _value + ")");
                    break;
                case NoYesEnum.Yes:
                    stmt.Append("NULL");
                    break;
            }

            return stmt.ToString();
        }

        #endregion
    }
}
