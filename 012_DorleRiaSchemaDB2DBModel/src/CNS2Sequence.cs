/*
 * Models a DB2 sequence definition: start, restart, increment and bound values held as normalized
 * strings, plus a cache size, cycle and order flags, and a datatype. The string setters trim their
 * input and strip zeros that follow a minus sign, so later comparisons can use plain string
 * equality. NeedRecreateTo asks for recreation when the datatype or start value differs.
 * NeedAlterTo and IsEquals compare the value and flag options, and treat any two cache sizes of 1
 * or less as the same setting. SetNoMinvalue/SetNoMaxvalue and IsNoMinValue/IsNoMaxValue share one
 * convention for unbounded ends, and OnCreated and CheckProperties supply default values.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.Pl;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Provides class for DB2 database sequence.<br />Sequence - Database object that generates unique, sequential numbers on request.
    /// </summary>
    [DataContract()]
    public abstract class CNS2Sequence : CNS2NodeSubSchema
    {
        /// <summary>
        /// Matches a minus sign and any zeros right after it, so replacing with "-" turns "-007"
        /// into "-7"; zeros without a leading minus, as in "007", are left unchanged.
        /// </summary>
        private static readonly Regex s_sRegexZeroRemoving = new Regex("-0*");

        /// <summary>
        /// The abstract base reports no database kind; CNS2Sequence_UDB and CNS2Sequence_ZOS
        /// override this.
        /// </summary>
        public override DBInd DBType
        {
            get { return DBInd.None; }
        }
        [DataMember()]
        private string m_sStart;
        [DataMember()]
        private string m_sRestart;
        [DataMember()]
        private string m_sIncrement;
        /// <summary>
        /// Any two cache values of 1 or less count as equal in NeedAlterTo and IsEquals.
        /// </summary>
        [DataMember()]
        private Int32 m_nCache;
        [DataMember()]
        private string m_sMinValue;
        [DataMember()]
        private string m_sMaxValue;
        [DataMember()]
        private Boolean m_bCycled;
        [DataMember()]
        private Boolean m_bOrdered;

        /// <summary>
        /// Created on first read of Datatype; members that read this field directly need it to be
        /// set first.
        /// </summary>
        [DataMember()]
        private CNS2Datatype m_Datatype;

        /// <summary>
        /// Check whether another object needs to higher-level alter to be in state <paramref name="newState"/>.
        /// </summary>
        /// <param name="newState">New object state.</param>
        /// <returns><b>true</b> - object needs to higher-level alter to be in state <paramref name="newState"/>; <b>false</b> - otherwise.</returns>
        public override Boolean NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            // The cast throws InvalidCastException when newState is a non-null object that is not
            // a CNS2Sequence.
            return NeedAlterTo((CNS2Sequence)newState);
        }

        private Boolean NeedAlterTo(CNS2Sequence oSeq)
        {
            if (Start != oSeq.Start
                || Restart != oSeq.Restart
                || Increment != oSeq.Increment
                || MinValue != oSeq.MinValue
                || MaxValue != oSeq.MaxValue
                || Cycled != oSeq.Cycled
                || Ordered != oSeq.Ordered
                )
                return true;
            // Example: Cache 0 against 1 gives false ^ false, so there is no alter here; Cache 20
            // against 1 gives true ^ false, so an alter is needed.
            if (Cache <= 1 ^ oSeq.Cache <= 1)//exactly one of current and requested cache values is less than or equal to 1 
            {
                return true;
            }
            // By this point both values are above 1 or both are at most 1, so only the first case
            // still needs its exact sizes compared: 20 against 50 needs an alter.
            if (Cache > 1 && Cache != oSeq.Cache)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether another object needs to higher-level recreate to be in state <paramref name="newState"/>.
        /// </summary>
        /// <param name="newState">New object state.</param>
        /// <returns><b>true</b> - object needs to higher level recreate to be in state <paramref name="newState"/>; <b>false</b> - otherwise.</returns>
        public override Boolean NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2Sequence)newState);
        }

        private Boolean NeedRecreateTo(CNS2Sequence oSecond)
        {
            // A start change is reported both here and by NeedAlterTo; the datatype is compared
            // through the root mapper with direction true.
            if (!Datatype.IsEquals(oSecond.Datatype, RootManager.Mapper, true) || Start != oSecond.Start)
            {
                return true;
            }
            return false;
        }
        public String Start
        {
            get { return m_sStart; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Example: "  -0015 " is trimmed to "-0015" and stored as "-15". Restart,
                // Increment, MinValue and MaxValue normalize their values the same way.
                m_sStart = s_sRegexZeroRemoving.Replace(value.Trim(), "-");
            }
        }

        public string Restart
        {
            get { return m_sRestart; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                m_sRestart = s_sRegexZeroRemoving.Replace(value.Trim(), "-");
            }
        }

        public string Increment
        {
            get { return m_sIncrement; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                m_sIncrement = s_sRegexZeroRemoving.Replace(value.Trim(), "-");
            }
        }

        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public Int32 Cache
        {
            get { return m_nCache; }
            set
            {
                m_nCache = value;
            }
        }

        public string MinValue
        {
            get { return m_sMinValue; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                m_sMinValue = s_sRegexZeroRemoving.Replace(value.Trim(), "-");
            }
        }

        public string MaxValue
        {
            get { return m_sMaxValue; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                m_sMaxValue = s_sRegexZeroRemoving.Replace(value.Trim(), "-");
            }
        }

        public Boolean Cycled
        {
            get { return m_bCycled; }
            set { m_bCycled = value; }
        }

        public Boolean Ordered
        {
            get { return m_bOrdered; }
            set { m_bOrdered = value; }
        }

        public CNS2Datatype Datatype
        {
            get
            {
                // Lazily creates a datatype owned by this sequence, so the getter does not return
                // null.
                if (m_Datatype == null)
                {
                    m_Datatype = new CNS2Datatype(this);
                }
                return m_Datatype;
            }
            set
            {
                m_Datatype = value;
            }
        }

        /// <summary>
        /// Reads m_Datatype directly, so the datatype must already exist. For a CHARACTER datatype
        /// the base type supplies the limits.
        /// </summary>
        public void SetNoMinvalue()
        {
            var dataTypeInd = m_Datatype.TypeInd;

            if (dataTypeInd == DataTypeInd.CHARACTER)
            {
                dataTypeInd = m_Datatype.BaseTypeInd;
            }

            // A minus sign in the increment marks a descending sequence, whose lower end is the
            // type minimum. An ascending sequence starts at its lowest value, so Start is used:
            // Start "10" with Increment "5" gives MinValue "10".
            if (Increment.Contains("-"))
            {
                m_sMinValue = dataTypeInd.DataTypeMinValue(m_Datatype.Precision);
            }
            else
            {
                m_sMinValue = m_sStart;
            }
        }

        public void SetNoMaxvalue()
        {
            var dataTypeInd = m_Datatype.TypeInd;

            if (dataTypeInd == DataTypeInd.CHARACTER)
            {
                dataTypeInd = m_Datatype.BaseTypeInd;
            }

            // Mirrors SetNoMinvalue: descending sequences use Start as the upper end, and
            // ascending ones use the type maximum, e.g. "2147483647" for INTEGER or "99999" for
            // DECIMAL with precision 5.
            if (Increment.Contains("-"))
            {
                m_sMaxValue = m_sStart;
            }
            else
            {
                m_sMaxValue = dataTypeInd.DataTypeMaxValue(m_Datatype.Precision);
            }
        }

        /// <summary>
        /// A null or empty bound counts as unbounded. Otherwise the value is compared with what
        /// SetNoMaxvalue would store, so that pair gives true as long as Start and Increment stay
        /// unchanged.
        /// </summary>
        public Boolean IsNoMaxValue()
        {
            if (string.IsNullOrEmpty(m_sMaxValue))
            {
                return true;
            }
            var dataTypeInd = m_Datatype.TypeInd;

            if (dataTypeInd == DataTypeInd.CHARACTER)
            {
                dataTypeInd = m_Datatype.BaseTypeInd;
            }

            if (Increment.Contains("-"))
            {
                return (m_sMaxValue == m_sStart);
            }

            // DataTypeMaxValue throws NotSupportedException for types other than the integer and
            // decimal kinds it handles.
            return (m_sMaxValue == dataTypeInd.DataTypeMaxValue(m_Datatype.Precision));
        }

        /// <summary>
        /// Checks against the same values that SetNoMinvalue stores, by the same rules as
        /// IsNoMaxValue.
        /// </summary>
        public Boolean IsNoMinValue()
        {
            if (string.IsNullOrEmpty(m_sMinValue))
            {
                return true;
            }
            var dataTypeInd = m_Datatype.TypeInd;

            if (dataTypeInd == DataTypeInd.CHARACTER)
            {
                dataTypeInd = m_Datatype.BaseTypeInd;
            }

            if (Increment.Contains("-"))
            {
                return (m_sMinValue == dataTypeInd.DataTypeMinValue(m_Datatype.Precision));
            }

            return (m_sMinValue == m_sStart);
        }

        public Boolean IsEquals(Object oTarget, ICNSMapper iMapper, Boolean bMapDirection)
        {
            return IsEquals(oTarget, iMapper, bMapDirection, false);
        }

        /// <summary>
        /// bIgnoreStartValue lets internal callers compare sequences that differ only in their
        /// start value. The public overload passes false.
        /// </summary>
        internal Boolean IsEquals(Object oTarget, ICNSMapper iMapper, Boolean bMapDirection, bool bIgnoreStartValue)
        {
            var oSeq = oTarget as CNS2Sequence;

            if (oSeq == null)
                throw new ArgumentException("Wrong type.", "oTarget");

            // Reads m_Datatype directly, so this throws if the datatype was never read or set.
            if (!m_Datatype.IsEquals(oSeq.Datatype, iMapper, bMapDirection))
            {
                return false;
            }

            // Values are compared as strings. Normalized forms such as "-7" and "-007" are equal,
            // but "7" and "007" are not.
            if ((!bIgnoreStartValue && Start != oSeq.Start  )
                || Restart != oSeq.Restart
                || Increment != oSeq.Increment
                || MinValue != oSeq.MinValue
                || MaxValue != oSeq.MaxValue
                || Cycled != oSeq.Cycled
                || Ordered != oSeq.Ordered
                )
                return false;
            // The same cache rule as NeedAlterTo, so equality and the alter check agree on cache
            // sizes.
            if (Cache <= 1 ^ oSeq.Cache <= 1)//exactly one of current and requested cache values is less than or equal to 1 
            {
                return false;
            }
            if (Cache > 1 && Cache != oSeq.Cache)
            {
                return false;
            }
            return true;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Sequence; }
        }

        public override void OnCreated()
        {
            // The field writes below skip the null-checking setters, which is how Restart can be
            // null, meaning no restart value. Cache keeps its default of 0.
            base.OnCreated();

            Datatype.TypeInd = DataTypeInd.INTEGER;
            m_sStart = "1";
            m_sRestart = null;
            m_sIncrement = "1";
            m_sMinValue = "1";
            m_sMaxValue = Int32.MaxValue.ToString();

        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            var oNodeTarget = iNodeTarget as CNS2Sequence;

            // A target of another type is left with only the base copy, and no exception is
            // thrown.
            if (oNodeTarget == null)
                return;

            oNodeTarget.m_sStart = m_sStart;
            oNodeTarget.m_sRestart = m_sRestart;
            oNodeTarget.m_sIncrement = m_sIncrement;
            oNodeTarget.m_nCache = m_nCache;
            oNodeTarget.m_sMinValue = m_sMinValue;
            oNodeTarget.m_sMaxValue = m_sMaxValue;
            oNodeTarget.m_bCycled = m_bCycled;
            oNodeTarget.m_bOrdered = m_bOrdered;
            // Cloned so that the target does not share the datatype instance. With no datatype
            // here, the target keeps its own.
            if (m_Datatype != null)
                oNodeTarget.m_Datatype = m_Datatype.Clone();
        }


        /// <summary>
        /// After the base checks, empty fields are filled with defaults. No messages are added to
        /// lMessages.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);

            if (string.IsNullOrEmpty(m_sIncrement))
            {
                m_sIncrement = "1";
            }
            if (string.IsNullOrEmpty(m_sMinValue))
            {
                m_sMinValue = "0";
            }
            if (string.IsNullOrEmpty(m_sStart))
            {
                m_sStart = "0";
            }
        }
    }
}
