/*
 * Converts page counts to bytes, KB, MB or GB, or leaves them as pages, using a page size and the
 * chosen Unit, and also converts unit values back to pages. GetFormat returns the formatter
 * itself, so passing it to string.Format routes each argument through Format. The methods that
 * take a page size store it in PageSize, so a later Format call or the one-argument
 * ConvertPagesToUnit uses the last size passed.
 */
using System;
namespace Quest.Toad.DB2.SpaceAdmin
{
	public sealed class SpaceAdminUnitFormatter : IFormatProvider, ICustomFormatter
	{
        private SpaceAdminUnitEnum m_unit;

		public SpaceAdminUnitFormatter()
		{
		}
		public SpaceAdminUnitFormatter(System.Int64 pagesize) : this()
		{
			PageSize = pagesize;
		}
        public long PageSize { get; set; }
        public SpaceAdminUnitEnum Unit { 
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
		/// The Pages unit, and any value not matched below, both show as Pages.
		/// </summary>
		public string UnitShort
		{
			get
			{
                switch (m_unit)
				{
                    case SpaceAdminUnitEnum.Bytes:
						return "Bytes";
                    case SpaceAdminUnitEnum.Kilobytes:
						return "KB";
                    case SpaceAdminUnitEnum.Megabytes:
						return "MB";
                    case SpaceAdminUnitEnum.Gigabytes:
						return "GB";
					default:
						return "Pages";
				}
			}
		}
		public object GetFormat(Type type)
		{
			return this;
		}
        public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			// The format string and provider are ignored. The argument is read through its string
			// form, negatives become 0, and text that does not parse leaves the value at 0, so the
			// output is 0 rather than the original text. For example, 2560 pages of 4096 bytes in
			// Megabytes give 10, printed with three decimals in the current culture.
			string result = Convert.ToString(arg);
			decimal pages;
            decimal unitValue = decimal.Zero;
			if (decimal.TryParse(result, out pages))
			{
				if (pages < decimal.Zero)
				{
					pages = decimal.Zero;
				}
                switch (m_unit)
				{
                    case SpaceAdminUnitEnum.Bytes:
                        unitValue = pages * this.PageSize;
						break;
                    case SpaceAdminUnitEnum.Kilobytes:
                        unitValue = pages * this.PageSize / 1024m;
						break;
                    case SpaceAdminUnitEnum.Megabytes:
                        unitValue = pages * this.PageSize / 1024m / 1024m;
						break;
                    case SpaceAdminUnitEnum.Gigabytes:
                        unitValue = pages * this.PageSize / 1024m / 1024m / 1024m;
						break;
                    case SpaceAdminUnitEnum.Pages:
                        if (pages >= 0m)
                        {
                            unitValue = pages;
                        }
                        else
                        {
                            unitValue = 0m;
                        }
						break;
				}
			}
            if (m_unit == SpaceAdminUnitEnum.Megabytes || m_unit == SpaceAdminUnitEnum.Gigabytes)
			{
				result = string.Format("{0:n3}", unitValue);
			}
			else
			{
				result = string.Format("{0:n0}", unitValue);
			}
			return result;
		}

        public Int64 ConvertUnitToPages(decimal value, Int64 pagesize)
		{
            decimal dValue = 0m;
			PageSize = pagesize;
            // Zero or negative input yields 0 pages. Convert.ToInt64 rounds to the nearest whole
            // page, with halves going to even: 10 KB at 4096 bytes per page is 2.5, which gives 2.
            if (value > decimal.Zero)
            {
                switch (this.Unit)
                {
                    case SpaceAdminUnitEnum.Bytes:
                        dValue = value / (decimal)pagesize;
                        break;
                    case SpaceAdminUnitEnum.Kilobytes:
                        dValue = value * 1024m / (decimal)pagesize;
                        break;
                    case SpaceAdminUnitEnum.Megabytes:
                        dValue = value * 1024m * 1024m / (decimal)pagesize;
                        break;
                    case SpaceAdminUnitEnum.Gigabytes:
                        dValue = value * 1024m * 1024m * 1024m / (decimal)pagesize;
                        break;
                    case SpaceAdminUnitEnum.Pages:
                        dValue = value;
                        break;
                }
            }
            return Convert.ToInt64(dValue);
		}

		public decimal ConvertBytesToUnit(Int64 value, Int64 pagesize)
		{
			decimal dValue = 0m;
			PageSize = pagesize;
            // A byte count of zero or less gives 0. The Pages case divides whole numbers and
            // truncates, so 10000 bytes at 4096 per page give 2, while the other units keep the
            // fraction.
            if (value > 0L)
            {
                switch (this.Unit)
                {
                    case SpaceAdminUnitEnum.Bytes:
                        dValue = (decimal)value;
                        break;
                    case SpaceAdminUnitEnum.Kilobytes:
                        dValue = (decimal)value / 1024m;
                        break;
                    case SpaceAdminUnitEnum.Megabytes:
                        dValue = (decimal)value / 1024m / 1024m;
                        break;
                    case SpaceAdminUnitEnum.Gigabytes:
                        dValue = (decimal)value / 1024m / 1024m / 1024m;
                        break;
                    case SpaceAdminUnitEnum.Pages:
                        dValue = (decimal)(value / pagesize);
                        break;
                }
            }
			return dValue;
		}

		/// <summary>
		/// Uses the page size last stored in PageSize.
		/// </summary>
		public decimal ConvertPagesToUnit(System.Int64 value)
		{
			return this.ConvertPagesToUnit(value, this.PageSize);
		}
		public decimal ConvertPagesToUnit(System.Int64 value, System.Int64 pagesize)
		{
            decimal dResult = decimal.Zero;
			PageSize = pagesize;
			// The byte count is value times pagesize, computed in long arithmetic before the
			// decimal division. Unlike Format, this method does not clamp negative counts to 0.
			// For example, 262144 pages of 4096 bytes in Gigabytes give 1.
			switch (this.Unit)
			{
                case SpaceAdminUnitEnum.Bytes:
                    dResult = (decimal)(value * pagesize);
                    break;
                case SpaceAdminUnitEnum.Kilobytes:
                    dResult = (decimal)(value * pagesize) / 1024m;
                    break;
                case SpaceAdminUnitEnum.Megabytes:
                    dResult = (decimal)(value * pagesize) / 1024m / 1024m;
                    break;
                case SpaceAdminUnitEnum.Gigabytes:
                    dResult = (decimal)(value * pagesize) / 1024m / 1024m / 1024m;
                    break;
                case SpaceAdminUnitEnum.Pages:
                    dResult = (decimal)value;
                    break;
			}

			return dResult;
		}

		public string GetNumericFormat()
		{
			// Returns a composite format pattern: whole numbers for Bytes and Pages, four decimals
			// for the other units.
			switch (this.Unit)
			{
                case SpaceAdminUnitEnum.Bytes:
                case SpaceAdminUnitEnum.Pages:
					return "{0:n0}";
				default:
					return "{0:n4}";
			}
		}
	}
}
