/*
 * Holds advanced unload options (CCSID values, DECFLOAT rounding mode, float format, implicit time
 * zone, error limit and clone flag) as attributed properties. PropertyFilter withholds the newer
 * options when the connection reports an older server major version. ForceReadOnly never locks any
 * of them.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadCOAdvancedPropZos : DB2BaseUtilObject
   {
      /// <summary>
      /// Sets MaxErr to 1 so that its starting value matches its DefaultValue attribute, which does
      /// not initialize the property by itself. The connection is kept for the version checks in
      /// PropertyFilter.
      /// </summary>
      public UnloadCOAdvancedPropZos(IConnection _conn)
      {
         Connection = _conn;
         MaxErr = 1;
      }

      /// <summary>
      /// Returns false to withhold a property, chosen by name. With no connection every property is
      /// kept, because each version test first needs a non-null connection. For example, major
      /// version 9 keeps Clone and RoundMode but withholds ImplicitTimezoneString, which needs
      /// version 10 or later.
      /// </summary>
      protected override bool PropertyFilter(PropertyDescriptor oProperty)
      {
         switch (oProperty.Name)
         {
            case "Clone":
               if (Connection != null && Connection.Version.Major < 9)
                  return false;
               break;
            case "RoundMode":
               if (Connection != null && Connection.Version.Major < 9)
                  return false;
               break;
            case "ImplicitTimezoneString":
               if (Connection != null && Connection.Version.Major < 10)
                  return false;
               break;
         }

         return true;
      }

      /// <summary>
      /// No property here is ever forced read-only, whatever the connection or the values.
      /// </summary>
      protected override bool ForceReadOnly(PropertyDescriptor oProperty)
      {
         return false;
      }

      [GlobalizedCategory("\t CCSID")]
      [GlobalizedName("SBCS")]
      [GlobalizedDescription("Keyword: CCSID")]
      [DefaultValue(0)]
      [PropertyChange(true)]
      [PropertyOrder(5)]
      public int CcsidSbcs
      {
         get;
         set;
      }

      [GlobalizedCategory("\t CCSID")]
      [GlobalizedName("Mixed DBCS")]
      [GlobalizedDescription("Keyword: CCSID")]
      [DefaultValue(0)]
      [PropertyChange(true)]
      [PropertyOrder(6)]
      public int CcsidMixedDbcs
      {
         get;
         set;
      }
      [GlobalizedCategory("\t CCSID")]
      [GlobalizedName("DBCS")]
      [GlobalizedDescription("Keyword: CCSID")]
      [DefaultValue(0)]
      [PropertyChange(true)]
      [PropertyOrder(7)]
      public int CcsidDbcs
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Decfloat rounding")]
      [GlobalizedName("Mode")]
      [GlobalizedDescription("Keyword: DECFLOAT_ROUNDMODE")]
      [DefaultValue(UnloadDecfloatRoundModeEnumZos.NONE)]
      [PropertyChange(true)]
      [PropertyOrder(8)]
      public UnloadDecfloatRoundModeEnumZos RoundMode
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Floating point format")]
      [GlobalizedName("Format")]
      [GlobalizedDescription("Keyword: FLOAT")]
      [DefaultValue(UnloadFloatFormatEnumZos.S390)]
      [PropertyChange(true)]
      [PropertyOrder(9)]
      public UnloadFloatFormatEnumZos FloatFormat
      {
         get;
         set;
      }

      /// <summary>
      /// Withheld below major version 10; its declared default is an empty string.
      /// </summary>
      [GlobalizedCategory("\t Timezone")]
      [GlobalizedName("Implicit time zone string")]
      [GlobalizedDescription("Keyword: IMPLICIT_TZ")]
      [DefaultValue("")]
      [PropertyChange(true)]
      [PropertyOrder(10)]
      public string ImplicitTimezoneString
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Unload error limit")]
      [GlobalizedName("Max errors")]
      [GlobalizedDescription("Keyword: MAXERR")]
      [DefaultValue(1)]
      [PropertyChange(true)]
      [PropertyOrder(11)]
      public int MaxErr { get; set; }

      /// <summary>
      /// Ordered 2, ahead of the CCSID group at 5, and withheld by PropertyFilter below major
      /// version 9.
      /// </summary>
      [GlobalizedCategory("\t Clone table")]
      [GlobalizedName("Unload clone data")]
      [GlobalizedDescription("Keyword: Clone")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(2)]
      public bool Clone { get; set; }
   }
}
