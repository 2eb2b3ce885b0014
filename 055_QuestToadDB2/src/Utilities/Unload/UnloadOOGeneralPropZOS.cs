/*
 * Holds per-object unload options: the record header choice with its constant type and string, and
 * an optional row limit. PropertyFilter withholds each dependent field until the option it belongs
 * to is chosen, and nothing is forced read-only.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadOOGeneralPropZos : DB2BaseUtilObject
   {
      public UnloadOOGeneralPropZos()
      {
      }

      /// <summary>
      /// Returns false for the constant type and string unless Header is Constant, and for RowLimit
      /// unless UseLimit is on. With the default OBID header, both constant fields are withheld.
      /// </summary>
      protected override bool PropertyFilter(PropertyDescriptor oProperty)
      {
         switch (oProperty.Name)
         {
            case "HeaderConstantType":
            case "HeaderConstantString":
               if (Header != UnloadHeaderEnumZos.Constant)
                  return false;
               break;
            case "RowLimit":
               if (UseLimit == false)
                  return false;
               break;
         }
         return true;
      }

      protected override bool ForceReadOnly(PropertyDescriptor oProperty)
      {
         return false;
      }

      /// <summary>
      /// OBID is the declared default; choosing Constant reveals the two fields below.
      /// </summary>
      [GlobalizedCategory("\t Unload header")]
      [GlobalizedName("Header")]
      [GlobalizedDescription("Keyword: HEADER")]
      [DefaultValue(UnloadHeaderEnumZos.OBID)]
      [PropertyChange(true)]
      [PropertyOrder(0)]
      public UnloadHeaderEnumZos Header
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Unload header")]
      [GlobalizedName("Header constant type")]
      [GlobalizedDescription("Keyword: HEADER")]
      [DefaultValue(UnloadHeaderConstantTypeEnumZos.CHARACTER)]
      [PropertyChange(true)]
      [PropertyOrder(1)]
      public UnloadHeaderConstantTypeEnumZos HeaderConstantType
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Unload header")]
      [GlobalizedName("Header constant string")]
      [GlobalizedDescription("Keyword: COLDEL")]
      [DefaultValue("")]
      [PropertyChange(true)]
      [PropertyOrder(2)]
      public string HeaderConstantString
      {
         get;
         set;
      }

      /// <summary>
      /// Only a switch: the count itself is held in RowLimit, which stays withheld while this is
      /// false.
      /// </summary>
      [GlobalizedCategory("\t Unload limit")]
      [GlobalizedName("Limit rows unloaded")]
      [GlobalizedDescription("Keyword: LIMIT")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(3)]
      public bool UseLimit
      {
         get;
         set;
      }

      /// <summary>
      /// Declared as long, so limits above the int maximum still fit.
      /// </summary>
      [GlobalizedCategory("\t Unload limit")]
      [GlobalizedName("Row limit")]
      [GlobalizedDescription("Keyword: LIMIT")]
      [DefaultValue(0)]
      [PropertyChange(true)]
      [PropertyOrder(4)]
      public long RowLimit
      {
         get;
         set;
      }
   }
}
