/*
 * Builds the CHAR field clause of an external table's access parameters from property values, and
 * hides date options that do not apply to the chosen date format. The DateFormat, DateMask, Length
 * and TrimType setters raise OnPropertiesUpdated when their value changes. GetScript reads the
 * fields in a fixed order. For a non-None date format it calls CreateDateFormat, which calls
 * CreateDateOrTimeOrTimeStampExtension for Date, Time and Timestamp. SetPropertyVisible, reached
 * through PropertyFilter, decides from the current DateFormat which date properties the grid
 * shows, and passes every other name to the base class.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal sealed class AttrFieldChar : CommonAttrField
    {
        /// <summary>
        /// Selected date format. None keeps the whole DATE_FORMAT clause out of the script, and the
        /// value also decides which date properties are visible.
        /// </summary>
        private ExternalTableDateFormatEnum _dateFormat;
        /// <summary>
        /// Starts empty, so no MASK is written until one is entered. A non-empty mask is written
        /// inside double quotes.
        /// </summary>
        private string _dateMask = string.Empty;
        /// <summary>
        /// None suppresses the trim keyword; any other value is written as its enum member name in
        /// upper case.
        /// </summary>
        private ExternalTableTrimTypeEnum _trimType;
        /// <summary>
        /// Read only by CreateDateFormat, for formats other than Date, Time and Timestamp.
        /// </summary>
        private ExternalTableIntervalTypeEnum _intervalType;
        /// <summary>
        /// Read only when DateFormat is Timestamp, to pick the time-zone phrase.
        /// </summary>
        private ExternalTableTimeZoneEnum _timeStampTimeZone;
        /// <summary>
        /// Field length; only values above zero reach the script, as "(n)" after CHAR.
        /// </summary>
        private int _length;
        /// <summary>
        /// Read only when DateFormat is Time; when true it adds WITH TIMEZONE.
        /// </summary>
        private bool _withTimeZone;

        public AttrFieldChar(AttrColumn colAttr) :base(colAttr)
        {
            // _typeName is a base-class field that GetScript writes after the optional position.
            _typeName = "CHAR";
        }

        [PropertyOrder(4), GlobalizedCategory("Date format"), GlobalizedName("Date format")]
        public ExternalTableDateFormatEnum DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                // The notification fires only on a real change, so assigning the current value
                // does nothing.
                if (value != _dateFormat)
                {
                    _dateFormat = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(6), GlobalizedCategory("Date format"), GlobalizedName("Date mask")]
        public string DateMask
        {
            get
            {
                return _dateMask;
            }
            set
            {
                if(value != _dateMask)
                {
                    _dateMask = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(7), GlobalizedCategory("Option"), GlobalizedName("Length")]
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

        [PropertyOrder(8), GlobalizedCategory("Option"), GlobalizedName("Trim")]
        public ExternalTableTrimTypeEnum TrimType
        {
            get { return _trimType; }
            set
            {
                if(value != _trimType)
                {
                    _trimType = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Shares order 5 and the display name "With Time Zone" with TimeStampTimeZone;
        /// SetPropertyVisible shows at most one of the two, depending on DateFormat.
        /// </summary>
        [PropertyOrder(5), GlobalizedCategory("Date format"), GlobalizedName("With Time Zone")]
        public bool WithTimeZone
        {
            get
            {
                return _withTimeZone;
            }
            set
            {
                if(value != _withTimeZone)
                {
                    _withTimeZone = value;
                }
            }
        }

        /// <summary>
        /// WithTimeZone adds WITH TIMEZONE and WithLocalTimeZone adds WITH LOCAL TIMEZONE; other
        /// values add nothing.
        /// </summary>
        [PropertyOrder(5), GlobalizedCategory("Date format"), GlobalizedName("With Time Zone")]
        public ExternalTableTimeZoneEnum TimeStampTimeZone
        {
            get
            {
                return _timeStampTimeZone;
            }
            set
            {
                if (value != _timeStampTimeZone)
                {
                    _timeStampTimeZone = value;
                }
            }
        }

        [PropertyOrder(5), GlobalizedCategory("Date format"), GlobalizedName("Type of interval")]
        public ExternalTableIntervalTypeEnum IntervalType
        {
            get { return _intervalType; }
            set
            {
                if (value != _intervalType)
                {
                    _intervalType = value;
                }
            }
        }

        /// <summary>
        /// Parts are name, position, CHAR, length, the base script, trim, date format, then the
        /// null or default action, each preceded by one space and skipped when empty. Example:
        /// column D with Length 10, DateFormat Date, DateMask YYYY-MM-DD and no other options gives
        /// D CHAR (10) DATE_FORMAT DATE MASK "YYYY-MM-DD".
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
                res.Append(" ").Append(string.Format("({0})", _length));
            }

            // The base class's script goes between the length and the trim keyword; an empty
            // result adds nothing.
            string constraintAccess = base.GetScript();
            if (!string.IsNullOrEmpty(constraintAccess))
            {
                res.Append(" ").Append(constraintAccess);
            }

            if (_trimType != ExternalTableTrimTypeEnum.None)
            {
                // The keyword comes from the enum member name in upper case, so renaming a member
                // changes the generated text.
                res.Append(" ").Append(_trimType.ToString().ToUpper());
            }

            if (_dateFormat != ExternalTableDateFormatEnum.None)
            {
                res.Append(" ").Append(CreateDateFormat());
            }

            if (!string.IsNullOrEmpty(actionNullOrDefault))
            {
                res.Append(" ").Append(actionNullOrDefault);
            }
            return res.ToString();
        }

        /// <summary>
        /// Keeps a property in the grid when SetPropertyVisible returns true for its name.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return SetPropertyVisible(oProp.Name);
        }

        /// <summary>
        /// Each date-dependent property is shown only for the formats that read it; unlisted names
        /// fall back to the base rule. Example: with DateFormat Timestamp, TimeStampTimeZone and
        /// DateMask are shown, while IntervalType and WithTimeZone are hidden.
        /// </summary>
        protected override bool SetPropertyVisible(string propertyName)
        {
            var res = true;

            // The case labels must match the property names exactly, because the names come from
            // PropertyDescriptor.Name.
            switch (propertyName)
            {
                case "IntervalType":
                    res = (ExternalTableDateFormatEnum.Interval == _dateFormat);
                    break;
                case "WithTimeZone":
                    res = (ExternalTableDateFormatEnum.Time == _dateFormat);
                    break;
                case "TimeStampTimeZone":
                    res = (ExternalTableDateFormatEnum.Timestamp == _dateFormat);
                    break;
                case "DateMask":
                    res = (ExternalTableDateFormatEnum.Date == _dateFormat) || (ExternalTableDateFormatEnum.Time == _dateFormat) || (ExternalTableDateFormatEnum.Timestamp == _dateFormat);
                    break;
                default:
                    res = base.SetPropertyVisible(propertyName);
                    break;
            }

            return res;
        }

        /// <summary>
        /// Starts with DATE_FORMAT and the upper-cased format name, adds a time-zone phrase or the
        /// interval type, and ends with an optional mask. Example: Timestamp with WithLocalTimeZone
        /// and mask X gives DATE_FORMAT TIMESTAMP WITH LOCAL TIMEZONE MASK "X".
        /// </summary>
        private string CreateDateFormat()
        {
            StringBuilder res = new StringBuilder("DATE_FORMAT");
            res.Append(" ").Append(_dateFormat.ToString().ToUpper());

            if (ExternalTableDateFormatEnum.Date == _dateFormat || ExternalTableDateFormatEnum.Time == _dateFormat ||
                ExternalTableDateFormatEnum.Timestamp == _dateFormat)
            {
                string fromat = CreateDateOrTimeOrTimeStampExtension();
                if (!string.IsNullOrEmpty(fromat))
                {
                    res.Append(" ").Append(fromat);
                }
            }
            else
            {
                // Reached for every format except Date, Time and Timestamp. None never gets here,
                // because GetScript filters it out first.
                res.Append(" ").Append(_intervalType.ToString().ToUpper());
            }

            // The mask is added for any format, as long as it is non-empty.
            if (!string.IsNullOrEmpty(_dateMask))
            {
                res.Append(" ").Append("MASK").Append(" ");
                res.Append(string.Format("\"{0}\"", _dateMask));
            }
            return res.ToString();
        }

        /// <summary>
        /// Time uses the WithTimeZone flag and Timestamp uses TimeStampTimeZone. Date always gets
        /// an empty string, which CreateDateFormat then skips.
        /// </summary>
        private string CreateDateOrTimeOrTimeStampExtension()
        {
            string res = string.Empty;

            if ((ExternalTableDateFormatEnum.Time == _dateFormat && _withTimeZone) || (ExternalTableDateFormatEnum.Timestamp == _dateFormat && (ExternalTableTimeZoneEnum.WithTimeZone == _timeStampTimeZone)))
            {
                res += "WITH TIMEZONE";
            }
            else if ((ExternalTableDateFormatEnum.Timestamp == _dateFormat && (ExternalTableTimeZoneEnum.WithLocalTimeZone == _timeStampTimeZone)))
            {
                res += "WITH LOCAL TIMEZONE";
            }

            return res;
        }
    }
}
