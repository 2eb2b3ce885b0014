/*
 * Holds the attributes of one database sequence for a property grid: start value, min and max,
 * increment, cycle, cache size and order. For an existing sequence, the constructor reads them
 * from the first row of a sequence-info query built from the object's location. For a new
 * sequence, the field defaults stand. The min, max and cache setters pass text through
 * grepStringDefault, so those properties hold either a plain number or the NOMINVALUE, NOMAXVALUE
 * or NOCACHE keyword. StartWith only accepts edits while the object describes a new sequence.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Design;

using Quest.FastData;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Doe;
using Quest.Toad.Notification;



namespace Quest.Toad.Oracle.Doe.Sequence
{
    #region SequenceAttributes

    public sealed class SequenceAttributes : GlobalizedObject
    {
        #region Member Variables

        private ITrl _itrl;
        private bool _cycle;
        private bool _order;
        /// <summary>
        /// True while describing a sequence that does not exist yet; when false, the StartWith
        /// setter ignores new values.
        /// </summary>
        private bool _newSequence = true;

        #endregion

        #region constructor(s)
        /// <summary>
        /// The owner comes from the parsed trl in both modes. Only when newSequwnce is false are
        /// the live values loaded, replacing the defaults.
        /// </summary>
        public SequenceAttributes(ITrl itrl, bool newSequwnce)
        {
            _itrl = itrl;
            _newSequence = newSequwnce;
            TrlParser p = new TrlParser(_itrl);
            _sequenceOwner = p.Schema;
            if (!_newSequence)
            {
                SequenceTrl trl = _itrl as SequenceTrl;
                // The info query is addressed as the sequence's location plus /SEQUENCEINFO on the
                // same connection, and only row 0 is read.
                ITrl seqTrl = new SequencesInfoTrl(trl.Location + "/" + "SEQUENCEINFO", trl.Connection);
                FastTable queryInfo = (seqTrl as BaseSqlTrl).FastTable;
                _sequenceName = trl.Name;
                // Last Number is written to the field directly because the StartWith setter
                // ignores values once _newSequence is false.
                _startWith = queryInfo.Rows[0]["Last Number"].ToString();
                // These go through the setters so grepStringDefault normalizes them; for example,
                // a blank min value becomes NOMINVALUE.
                MinValue = queryInfo.Rows[0]["Min Value"].ToString();
                MaxValue = queryInfo.Rows[0]["Max Value"].ToString();
                // An increment that does not convert falls back to 0.
                this.IncrementBy = ToDecimal(queryInfo.Rows[0]["Increment By"], 0);
                this.Cycle = ToBool(queryInfo.Rows[0]["Cycled"]);
                this.NumberToCache = queryInfo.Rows[0]["Cache Size"].ToString();
                // A cache size of 0 is shown as the NOCACHE keyword, which the script builders
                // test for. The setter alone would have kept "0".
                if (this.NumberToCache == "0")
                    this.NumberToCache = "NOCACHE";
                this.Order = ToBool(queryInfo.Rows[0]["Ordered"]);
            }
        }

        #endregion

        #region Properties

        private string _sequenceName = "";
        [Browsable(false)]
        public string SequenceName
        {
            get
            {
                return _sequenceName;
            }
            set
            {
               _sequenceName = value;
            }
        }

        private string _sequenceOwner = "";
        [Browsable(false)]
        public string SequenceOwner
        {
            get
            {
                return _sequenceOwner;
            }
            set
            {
               _sequenceOwner = value;
            }
        }

        private string _startWith = "1";
        [PropertyOrder(10), 
        GlobalizedCategory("Sequence Attributes"),
        GlobalizedName("Start With")]
        public string StartWith
        {
            get
            {
                return _startWith;
            }
            set
            {
                // Edits to Start With are dropped silently for an existing sequence.
                if (_newSequence)
                    _startWith = value;
            }
        }

        private string _minValue = "1";
        [PropertyOrder(20)]
        [Editor(typeof(MinValueEditor), typeof(UITypeEditor))]
        [GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Min Value")]
        public string MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                // Text from the grid or the editor is normalized. "NOMINVALUE" has no digits, so
                // it maps back to the keyword, while "-5" stays "-5".
                _minValue = grepStringDefault(value, "NOMINVALUE");
            }
        }

        /// <summary>
        /// A new sequence starts with this large numeric maximum rather than NOMAXVALUE.
        /// </summary>
        private string _maxValue = "999999999999999999999999999";
        [PropertyOrder(30), 
        GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Max Value")]
        [Editor(typeof(MaxValueEditor), typeof(UITypeEditor))]
        public string MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = grepStringDefault(value, "NOMAXVALUE");
            }
        }

        private decimal _incrementBy = 1;
        [PropertyOrder(40), 
        GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Increment By")]
        public decimal IncrementBy
        {
            get
            {
                return _incrementBy;
            }
            set
            {
                _incrementBy = value;
            }
        }

        [PropertyOrder(50), 
        GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Cycle")]
        public bool Cycle	
        {
            get
            {
                return _cycle;
            }
            set
            {
                _cycle = value;
            }
        }

        private string _numberToCache = "20";
        [PropertyOrder(60)]
        [Editor(typeof(CacheValueEditor), typeof(UITypeEditor))]
        [GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Cache")]
        public string NumberToCache
        {
            get
            {
                return _numberToCache;
            }
            set
            {
                // "NOCACHE" has no digits and stays the keyword, while "0" stays "0" here, unlike
                // in the constructor.
                _numberToCache = grepStringDefault(value, "NOCACHE");
            }
        }

        [PropertyOrder(70), 
        GlobalizedCategory("Sequence Attributes"), 
        GlobalizedName("Order")]
        public bool Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Converts a query cell with Convert.ToDecimal and returns defaultValue whenever the
        /// conversion throws, for example on non-numeric text.
        /// </summary>
        private static decimal ToDecimal(object curValue, decimal defaultValue)
        {
            decimal retVal = 0;
            try
            {
                retVal = Convert.ToDecimal(curValue);
            }
            catch
            {
                retVal = defaultValue;
            }

            return retVal;
        }
        /// <summary>
        /// Treats a cell as true when its text contains an upper-case T or Y anywhere. So "Y" and
        /// "TRUE" give true, while "N" gives false. A null cell also gives false, because the
        /// caught exception leaves retVal empty.
        /// </summary>
        private static bool ToBool(object curValue)
        {
            string retVal = "";
            try
            {
                retVal = curValue.ToString();
            }
            catch
            {
            }
            return !String.IsNullOrEmpty(retVal) && (retVal.IndexOfAny(new char[] { 'T', 'Y' }) >= 0);
             
        }
        /// <summary>
        /// Keeps only digits and '-' from str; if nothing is left or the result does not convert to
        /// a number, the keyword in pattern is returned instead. E.g. "1,000" becomes "1000", and
        /// "abc" becomes the keyword.
        /// </summary>
        private string grepStringDefault(string str, string pattern)
        {
            char[] c = str.ToCharArray();
            string s = "0123456789-";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < c.Length; ++i)
                if (s.Contains(c[i].ToString()))
                    sb.Append(c[i]);

            string t = sb.ToString();
            if (String.IsNullOrEmpty(t))
                return pattern;

            // Text that does not parse as a number falls back to the keyword.
            decimal r;
            // AllowLeadingSign means a minus after a digit fails to parse, so "12-3" yields the
            // keyword, and so does "-" on its own.
            bool stest = decimal.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r);
            if (stest)
                return r.ToString(CultureInfo.InvariantCulture);
            else
                return pattern;
        }
        #endregion
    }
    #endregion
}
