/*
 * Holds the advanced option values of a DB2 for z/OS LOAD job, each tied by its description to a
 * LOAD keyword (CONTINUEIF, CCSID, FLOAT, DECFLOAT_ROUNDMODE). The constructor stores the
 * connection and seeds the continuation defaults. The two overrides of the base hooks decide, by
 * property name, which property the filter drops and which is locked. Continuation acts as a
 * switch for the four continuation fields after it, and the connection's major version decides
 * whether RoundMode passes the filter.
 */
using System.ComponentModel;
using System.Data.OleDb;
using System.Data.OleDb;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    public sealed class LoadAdvancedProp : DB2BaseUtilObject
    {
        /// <summary>
        /// The connection may be null, and PropertyFilter checks for that. Continuation and
        /// ContinuationStart are set to match their DefaultValue attributes (No and 1), so a new
        /// object starts equal to its declared defaults.
        /// </summary>
        public LoadAdvancedProp(IConnection _conn)
        {
            Connection = _conn;
            Continuation = YesNoEnum.No;
            ContinuationStart = 1;
        }
        /// <summary>
        /// Returns true for every property except RoundMode on a connection whose major version is
        /// below 9; a name that is not listed falls through to true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "RoundMode":
                    // Example: a connection reporting version 8.1 gives 8 < 9, so RoundMode is
                    // filtered out, while version 10 or a null connection keeps it. The null test
                    // runs first, so Version is never read on a missing connection.
                    if (Connection != null && Connection.Version.Major < 9)
                    {
                        return false;
                    }
                    break;
            }         
            return true;
        }
        /// <summary>
        /// Locks the four continuation detail fields while Continuation is No, and returns false
        /// for them once it is Yes and for every other property. The answer is worked out from the
        /// current Continuation value on each call, so toggling that switch changes which fields
        /// can be edited without any stored flag.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "ContinuationStart":
                    if (this.Continuation == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "ContinuationEnd":
                    if (this.Continuation == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "ContinuationStringType":
                    if (this.Continuation == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "ContinuationString":
                    if (this.Continuation == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
            }         
            return false;
        }
        #region Continuation
        /// <summary>
        /// The leading tab is part of the category text, and a tab orders before any printable
        /// character, so these categories compare ahead of names without it.
        /// </summary>
        [GlobalizedCategory("	 Continuation")]
        [GlobalizedName("Use continuation string")]
        [GlobalizedDescription("Keyword: CONTINUEIF")]
        [DefaultValue(YesNoEnum.No)]
        [PropertyChange(true)]
        [PropertyOrder(0)]
        public YesNoEnum Continuation { get; set; }
        [GlobalizedCategory("	 Continuation")]
        [GlobalizedName("Start column")]
        [GlobalizedDescription("Keyword: CONTINUEIF")]
        [DefaultValue(1)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public int ContinuationStart { get; set; }
        [GlobalizedCategory("	 Continuation")]
        [GlobalizedName("End column")]
        [GlobalizedDescription("Keyword: CONTINUEIF")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public int ContinuationEnd { get; set; }
        [GlobalizedCategory("	 Continuation")]
        [GlobalizedName("String type")]
        [GlobalizedDescription("Keyword: CONTINUEIF")]
        [DefaultValue(LoadStringTypeEnum.CHARACTER)]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public LoadStringTypeEnum ContinuationStringType { get; set; }
        [GlobalizedCategory("	 Continuation")]
        [GlobalizedName("Continuation string")]
        [GlobalizedDescription("Keyword: CONTINUEIF")]
        [DefaultValue("")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        public string ContinuationString { get; set; }
        #endregion
        #region CCSID
        [GlobalizedCategory("	 CCSID")]
        [GlobalizedName("SBCS")]
        [GlobalizedDescription("Keyword: CCSID")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        public int CcsidSbcs { get; set; }
        [GlobalizedCategory("	 CCSID")]
        [GlobalizedName("Mixed DBCS")]
        [GlobalizedDescription("Keyword: CCSID")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public int CcsidMixedDbcs { get; set; }
        [GlobalizedCategory("	 CCSID")]
        [GlobalizedName("DBCS")]
        [GlobalizedDescription("Keyword: CCSID")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public int CcsidDbcs { get; set; }
        #endregion
        #region Floating point format
        [GlobalizedCategory("	 Floating point format")]
        [GlobalizedName("Format")]
        [GlobalizedDescription("Keyword: FLOAT")]
        [DefaultValue(LoadFloatFormatEnum.S390)]
        [PropertyChange(true)]
        [PropertyOrder(8)]
        public LoadFloatFormatEnum FloatFormat { get; set; }
        #endregion
        #region Decfloat rounding
        /// <summary>
        /// Passes PropertyFilter only when there is no connection or when its major version is 9 or
        /// higher.
        /// </summary>
        [GlobalizedCategory("	 Decfloat rounding")]
        [GlobalizedName("Mode")]
        [GlobalizedDescription("Keyword: DECFLOAT_ROUNDMODE")]
        [DefaultValue(LoadDecfloatRoundModeEnum.NONE)]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        public LoadDecfloatRoundModeEnum RoundMode { get; set; }
       
        #endregion

    }
}
