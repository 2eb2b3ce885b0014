/*
 * Converts space amounts between DB2 pages and bytes, KB, MB or GB, using the chosen Unit and a
 * page size. As an IFormatProvider and ICustomFormatter, it can be passed to string.Format so that
 * a page count prints in the chosen unit. Each Convert method also stores the page size it is
 * given in PageSize, so later Format calls use that value. Units step by 1024 at each level.
 */
using System;

namespace Quest.Toad.DB2.SpaceAdminZOS
{
 public sealed class SpaceAdminZosUnitFormatter : IFormatProvider, ICustomFormatter
 {
  public SpaceAdminZosUnitFormatter()
  {
  }

  public SpaceAdminZosUnitFormatter(int pagesize) : this()
  {
   this.PageSize = pagesize;
  }

  public long PageSize { get; set; }

  public SpaceAdminUnitEnum Unit
  {
   get
   {
    return m_unit;
   }
   set
   {
    m_unit = value;
   }
  }

  /// <summary>
  /// Pages, and any enum value not listed, falls through to "Pages".
  /// </summary>
  public string UnitShort
  {
   get
   {
    switch (m_unit)
    {
     case SpaceAdminUnitEnum.Bytes: return "Bytes";

     case SpaceAdminUnitEnum.Kilobytes: return "KB";

     case SpaceAdminUnitEnum.Megabytes: return "MB";

     case SpaceAdminUnitEnum.Gigabytes: return "GB";
    }

    return "Pages";
   }
  }

  /// <summary>
  /// Returns itself for every requested type, so string.Format sends all arguments to Format, not
  /// just numbers.
  /// </summary>
  public object GetFormat(Type type)
  {
   return this;
  }

  /// <summary>
  /// The format string is ignored. Arg is read as a page count. A value that fails to parse leaves
  /// convertedValue at 0, so it prints as "0". For example, 10 pages with PageSize 4096 in
  /// Kilobytes gives 40960/1024 = "40".
  /// </summary>
  public string Format(string format, object arg, IFormatProvider formatProvider)
  {
   string svalue = arg.ToString();
   decimal value, convertedValue = 0;
   if (decimal.TryParse(svalue, out value))
   {
    // Negative counts are clamped so that they display as zero.
    if (value < 0)
    {
     value = 0;
    }

    switch (m_unit)
    {
     case SpaceAdminUnitEnum.Bytes:
      convertedValue = value * PageSize;
      break;

     case SpaceAdminUnitEnum.Kilobytes:
      convertedValue = (value * PageSize / 1024);
      break;

     case SpaceAdminUnitEnum.Megabytes:
      convertedValue = (value * PageSize / 1024 / 1024);
      break;

     case SpaceAdminUnitEnum.Gigabytes:
      convertedValue = (value * PageSize / 1024 / 1024 / 1024);
      break;

     case SpaceAdminUnitEnum.Pages:
      if (value < 0)
      {
       convertedValue = 0;
      }
      else
      {
       convertedValue = value;
      }
      break;
    }
   }

   // MB and GB show three decimals, because small amounts would otherwise round to 0. Other units
   // show whole numbers with group separators.
   if (m_unit == SpaceAdminUnitEnum.Megabytes || m_unit == SpaceAdminUnitEnum.Gigabytes)
    svalue = string.Format("{0:n3}", convertedValue);
   else
    svalue = string.Format("{0:n0}", convertedValue);

   return svalue;
  }

  /// <summary>
  /// Values of zero or below return 0. Integer division truncates: 5000 Bytes with page size 4096
  /// gives 1 page.
  /// </summary>
  public long ConvertUnitToPages(long _value, long _pagesize)
  {
   long result = 0;

   this.PageSize = _pagesize;
   if (_value > 0)
   {
    switch (this.Unit)
    {
     case SpaceAdminUnitEnum.Bytes:
      result = _value / _pagesize;
      break;

     case SpaceAdminUnitEnum.Kilobytes:
      result = _value * 1024 / _pagesize;
      break;

     case SpaceAdminUnitEnum.Megabytes:
      result = _value * 1024 * 1024 / _pagesize;
      break;

     case SpaceAdminUnitEnum.Gigabytes:
      result = _value * 1024 * 1024 * 1024 / _pagesize;
      break;

     case SpaceAdminUnitEnum.Pages:
      result = _value;
      break;
    }
   }
   
   return result;
  }

  /// <summary>
  /// Returns a boxed long for Bytes and Pages and a double for KB, MB and GB, so callers must
  /// handle both types. A non-positive input returns 0L.
  /// </summary>
  public object ConvertBytesToUnit(long _value, long _pagesize)
  {
   object result = 0L;
   this.PageSize = _pagesize;
   if (_value > 0)
   {
    switch (this.Unit)
    {
     case SpaceAdminUnitEnum.Bytes:
      result = _value;
      break;

     case SpaceAdminUnitEnum.Kilobytes:
      result = _value / (double)1024;
      break;

     case SpaceAdminUnitEnum.Megabytes:
      result = _value / (double)1024 / 1024;
      break;

     case SpaceAdminUnitEnum.Gigabytes:
      result = _value / (double)1024 / 1024 / 1024;
      break;

     case SpaceAdminUnitEnum.Pages:
      result = _value / _pagesize;
      break;
    }
   }

   return result;
  }

  public object ConvertPagesToUnit(long _value)
  {
   return this.ConvertPagesToUnit(_value, this.PageSize);
  }

  /// <summary>
  /// Unlike the other conversions, this has no positive-value guard. The page product is computed
  /// as a long before the division: 256 pages at 4096 give 1,048,576 bytes, which is 1.0 MB.
  /// </summary>
  public object ConvertPagesToUnit(long _value, long _pagesize)
  {
   object result = 0L;

   this.PageSize = _pagesize;

   switch (this.Unit)
   {
    case SpaceAdminUnitEnum.Bytes:
     result = _value * _pagesize;
     break;

    case SpaceAdminUnitEnum.Kilobytes:
     result = _value * _pagesize / (double)1024;
     break;

    case SpaceAdminUnitEnum.Megabytes:
     result = _value * _pagesize / (double)1024 / 1024;
     break;

    case SpaceAdminUnitEnum.Gigabytes:
     result = _value * _pagesize / (double)1024 / 1024 / 1024;
     break;

    case SpaceAdminUnitEnum.Pages:
     result = _value;
     break;
   }
   
   return result;
  }

  private SpaceAdminUnitEnum m_unit;
 }
}
