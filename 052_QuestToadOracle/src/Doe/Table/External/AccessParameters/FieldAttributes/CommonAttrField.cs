/*
 * Extends the base field with delimiter options. A field is either enclosed by delimiters or
 * terminated by a string, and the EnclosedBy and TerminatedBy setters keep these two modes
 * mutually exclusive. GetScript builds an ENCLOSED BY clause in enclosed mode. In terminated mode
 * it builds a TERMINATED BY clause, optionally followed by an enclosure. SetPropertyVisible hides
 * the inputs of the inactive mode and defers to the base class for position and null/default
 * properties.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.External.Editors;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using ExternalTableEnum = Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal class CommonAttrField : BaseAttrField
    {
        #region Constructors

        public CommonAttrField(Columns.AttrColumn colAtr)
            : base(colAtr)
        {
        }

        #endregion Constructors

        #region Options

        /// <summary>
        /// terminate by
        /// </summary>
        [PropertyOrder(20), GlobalizedCategoryAttribute("Terminated by"), GlobalizedNameAttribute("Terminated by value"), Editor(typeof(TerminatedByEditor), typeof(UITypeEditor))]
        public string TerminatedByString
        {
            get
            {
                // Each read also sets the static TerminatedByString on TerminatedByEditor to the
                // WHITESPACE constant before the field's own value is returned.
                TerminatedByEditor.TerminatedByString = WHITESPACE;
                return _terminatedByString;
            }
            set
            {
                if (value != _terminatedByString)
                {
                    _terminatedByString = value;
                }
            }
        }

        /// <summary>
        /// enclose by
        /// </summary>
        [PropertyOrder(10), GlobalizedCategoryAttribute("Base options"), GlobalizedNameAttribute("Enclosed by")]
        public bool EnclosedBy
        {
            get { return _enclosedBy; }
            set
            {
                if (value != _enclosedBy)
                {
                    _enclosedBy = value;

                    // Setting one mode flag flips the other, so after any change through these two
                    // setters exactly one of them is true.
                    _terminatedBy = !_enclosedBy;

                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// terminate by
        /// </summary>
        [PropertyOrder(10), GlobalizedCategoryAttribute("Base options"), GlobalizedNameAttribute("Terminated by")]
        public bool TerminatedBy
        {
            get { return _terminatedBy; }
            set
            {
                if (value != _terminatedBy)
                {
                    _terminatedBy = value;

                    _enclosedBy = !_terminatedBy;

                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// terminate by  option
        /// </summary>
        [PropertyOrder(30), GlobalizedCategoryAttribute("Terminated by options"), GlobalizedNameAttribute("Enclosed by")]
        public ExternalTableEnum.ExternalTableEnclosedByEnum TerminatedEnclosedBy
        {
            get { return _terminatedEncloseBy; }
            set
            {
                if (value != _terminatedEncloseBy)
                {
                    _terminatedEncloseBy = value;

                    // The update is raised because, in terminated mode, FirstEnclosedValue and
                    // SecondEnclosedByValue become visible only when this option is not None.
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Enclosed by first enclose by value
        /// </summary>
        [GlobalizedCategoryAttribute("Base options"), GlobalizedNameAttribute("First enclosure delimiter"), PropertyOrder(50)]
        public string FirstEnclosedValue
        {
            get { return _firstEnclosedVal; }
            set
            {
                if (value != _firstEnclosedVal)
                {
                    // Required for any enclosure output: CreateEnclosedby returns an empty string
                    // when this value is empty, even if the second delimiter is set.
                    _firstEnclosedVal = value;
                }
            }
        }

        /// <summary>
        /// Enclosed by second enclose by value
        /// </summary>
        [PropertyOrder(60), GlobalizedCategoryAttribute("Base options"), GlobalizedNameAttribute("Second enclosure delimiter")]
        public string SecondEnclosedByValue
        {
            get { return _secondEnclosedVal; }
            set
            {
                if (value != _secondEnclosedVal)
                {
                    _secondEnclosedVal = value;
                }
            }
        }

        #endregion Options

        #region Overrides

        public override string GetScript()
        {
            string retVal = string.Empty;

            // Enclosed mode takes precedence. An empty result means the delimiter or terminator
            // string that the active mode needs is blank.
            if (_enclosedBy)
            {
                retVal = CreateEnclosedby();
            }
            else if (_terminatedBy)
            {
                retVal = CreateTerminatedBy();
            }
            return retVal;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return SetPropertyVisible(oProp.Name);
        }

        protected override bool SetPropertyVisible(string propertyName)
        {
            bool retVal = true;

            switch (propertyName)
            {
                case "FirstEnclosedValue":
                case "SecondEnclosedByValue":
                    // Delimiter inputs are needed in enclosed mode, and in terminated mode when an
                    // enclosure option other than None is chosen.
                    retVal = _enclosedBy || ExternalTableEnum.ExternalTableEnclosedByEnum.None != _terminatedEncloseBy;
                    break;

                case "TerminatedBy":
                case "TerminatedByString":
                case "TerminatedEnclosedBy":
                    // In enclosed mode the terminator inputs are hidden; in the same way,
                    // EnclosedBy is hidden in terminated mode.
                    retVal = !_enclosedBy;
                    break;

                case "EnclosedBy":
                    retVal = !_terminatedBy;
                    break;

                default:
                    retVal = base.SetPropertyVisible(propertyName);
                    break;
            }

            return retVal;
        }

        #endregion Overrides

        #region Helpers

        /// <summary>
        /// Create the enclosed script
        /// </summary>
        private string CreateEnclosedby()
        {
            if (string.IsNullOrEmpty(_firstEnclosedVal))
            {
                return string.Empty;
            }
            // Delimiters are appended verbatim: a first delimiter ( and a second delimiter ) give
            // "ENCLOSED BY ( AND )".
            StringBuilder sb = new StringBuilder("ENCLOSED BY");

            sb.Append(" ").Append(_firstEnclosedVal);

            if (!string.IsNullOrEmpty(_secondEnclosedVal))
            {
                sb.Append(" ").Append("AND").Append(" ").Append(_secondEnclosedVal);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Create the terminate by script
        /// </summary>
        private string CreateTerminatedBy()
        {
            if (string.IsNullOrEmpty(_terminatedByString))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder("TERMINATED BY");

            sb.Append(" ").Append(_terminatedByString);

            // Example: terminator ',', OptionallyEnclosedBy and first delimiter '"' give
            // "TERMINATED BY ',' OPTIONALLY ENCLOSED BY '"'". Any other non-None option leaves out
            // OPTIONALLY, and a blank first delimiter leaves out the whole enclosure part.
            if (ExternalTableEnum.ExternalTableEnclosedByEnum.None != _terminatedEncloseBy && !string.IsNullOrEmpty(_firstEnclosedVal))
            {
                if (ExternalTableEnum.ExternalTableEnclosedByEnum.OptionallyEnclosedBy == _terminatedEncloseBy)
                {
                    sb.Append(" ").Append("OPTIONALLY");
                }
                sb.Append(" ").Append(CreateEnclosedby());
            }

            return sb.ToString();
        }

        #endregion Helpers

        #region Class members

        protected bool _terminatedBy;
        /// <summary>
        /// Enclosed mode is the default, so a new field starts with _terminatedBy false and the
        /// terminator inputs hidden.
        /// </summary>
        protected bool _enclosedBy = true;
        protected ExternalTableEnum.ExternalTableEnclosedByEnum _terminatedEncloseBy;

        protected string _terminatedByString = string.Empty;
        protected string _firstEnclosedVal = string.Empty;
        protected string _secondEnclosedVal = string.Empty;

        protected const string WHITESPACE = "WHITESPACE";

        #endregion Class members
    }
}
