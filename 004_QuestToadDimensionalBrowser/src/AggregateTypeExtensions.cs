/*
 * Supplies the option lists and lookups that decide which aggregate functions, date parts, icons
 * and display formats a column may use. GetAggregates maps a column's data type to one of the
 * aggregate arrays, and ResolveCaption turns each aggregate into a localized caption. The two
 * ResolveIconIndex overloads give image indexes for data types and aggregates.
 * IsColumnHasAggregates and IsColumnHasDisplayFormat decide from a fact column's calculation type
 * or data type whether those settings apply.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser
{
  public static class AggregateTypeExtensions
  {
    /// <summary>
    /// Lists every aggregate, with None first so that "no aggregate" is always offered.
    /// </summary>
    public static readonly AggregateType[] All = new []
    {
      AggregateType.None, AggregateType.Sum, AggregateType.Count, AggregateType.CountDistinct, 
      AggregateType.Min, AggregateType.Max, AggregateType.Mean, AggregateType.Median, AggregateType.StdDev
    };

    /// <summary>
    /// Holds the same members in the same order as All, since every aggregate applies to numeric
    /// columns.
    /// </summary>
    public static readonly AggregateType[] NumericAggregates = new[]
    {
      AggregateType.None, AggregateType.Sum, AggregateType.Count, AggregateType.CountDistinct, 
      AggregateType.Min, AggregateType.Max, AggregateType.Mean, AggregateType.Median, AggregateType.StdDev
    };

    /// <summary>
    /// Leaves out Sum, Mean, Median and StdDev, which need numeric values; only counting and
    /// min/max remain.
    /// </summary>
    public static readonly AggregateType[] OtherAggregates = new[]
    {
      AggregateType.None, AggregateType.Count, AggregateType.CountDistinct, AggregateType.Max, AggregateType.Min
    };

    /// <summary>
    /// Date parts run from coarsest to finest; TimeParts is the tail of this list starting at Hour.
    /// </summary>
    public static readonly DateOptionView[] DateParts = new []
    {
      DateOptionView.Year, DateOptionView.Quarter, DateOptionView.Month, DateOptionView.Day, 
      DateOptionView.Hour, DateOptionView.Minute, DateOptionView.Second
    };
    
    public static readonly DateOptionView[] TimeParts = new []
    {
      DateOptionView.Hour, DateOptionView.Minute, DateOptionView.Second
    };
    
    /// <summary>
    /// Each known aggregate maps to a localized string; any value outside the switch falls back to
    /// its raw enum member name.
    /// </summary>
    public static string ResolveCaption(this AggregateType type) {
      switch(type) {
        case AggregateType.None:
          return Global.GetString("None");
        case AggregateType.Sum:
          return Global.GetString("Sum");
        case AggregateType.Count:
          return Global.GetString("Count");
        case AggregateType.CountDistinct:
          return Global.GetString("Count Distinct");
        case AggregateType.Max:
          return Global.GetString("Max");
        case AggregateType.Min:
          return Global.GetString("Min");
        case AggregateType.Mean:
          return Global.GetString("Mean");
        case AggregateType.Median:
          return Global.GetString("Median");
        case AggregateType.StdDev:
          return Global.GetString("Standard Deviation");
      }
      return System.Enum.GetName(typeof(AggregateType), type);
    }

    /// <summary>
    /// Decimal, Float, Smallint and Tinyint are not among the numeric cases here, so they fall
    /// through to the default index 730 and not 731.
    /// </summary>
    public static int ResolveIconIndex(this DataType dataType)
    {
      switch (dataType)
      {
        case DataType.String: //special cases, currently no sorting group icon for those
          return 244;
        case DataType.Boolean:
          return 729;
        case DataType.Number:
        case DataType.FoundNumber:
        case DataType.CompositeNumber:
        case DataType.BigInteger:
        case DataType.Integer:
          return 731;
      }
      return 730;
    }

    /// <summary>
    /// None and any unlisted value give -1, and every real aggregate shares index 87.
    /// </summary>
    public static int ResolveIconIndex(this AggregateType type) {
      switch(type) {
        case AggregateType.None:
          return -1;
        case AggregateType.Sum:
        case AggregateType.Count:
        case AggregateType.CountDistinct:
        case AggregateType.Max:
        case AggregateType.Min:
        case AggregateType.Mean:
        case AggregateType.Median:
        case AggregateType.StdDev:
          return 87;
      }
      return -1; 
    }

    /// <summary>
    /// Any data type not listed, including values added to the enum later, throws
    /// ArgumentOutOfRangeException and gets no fallback list.
    /// </summary>
    public static AggregateType[] GetAggregates(this DataType type)
    {
      switch (type)
      {
        case DataType.Number:
        case DataType.FoundNumber:
        case DataType.CompositeNumber:
        case DataType.BigInteger:
        case DataType.Integer:
        case DataType.Decimal:
        case DataType.Float:
        case DataType.Smallint:
        case DataType.Tinyint:
          return NumericAggregates;
        case DataType.DateTime:
        case DataType.Date:
        case DataType.Time:
        case DataType.Timestamp:
        case DataType.Boolean:
        case DataType.String:
        case DataType.Currency:
        case DataType.Timespan:
        case DataType.Xml:
          return OtherAggregates;
        default:
          throw new System.ArgumentOutOfRangeException(nameof(type), type, null);
      }
    }

    /// <summary>
    /// Property and SimpleAggregate columns return false; every other calculation type returns
    /// true.
    /// </summary>
    public static bool IsColumnHasAggregates(this FactColumn column)
    {
      switch (column.CalcType)
      {
        case CalculationTypes.Property:
        case CalculationTypes.SimpleAggregate:
          return false;
      }

      return true;
    }

    /// <summary>
    /// Returns true only for the listed integer, number, boolean and string types.
    /// </summary>
    public static bool IsColumnHasDisplayFormat(this FactColumn column)
    {
      switch(column.DataType) {
        case DataType.BigInteger:
        case DataType.CompositeNumber:
        case DataType.FoundNumber:
        case DataType.Integer:
        case DataType.Number:
        case DataType.Boolean:
        case DataType.String:
          return true;
      }
      return false;
    }
  }
}
