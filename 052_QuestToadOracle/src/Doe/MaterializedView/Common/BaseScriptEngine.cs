/*
 * Abstract base for script generators: each subclass builds its text in the StringBuilder the
 * constructor creates, and returns the result from GetScript. A static helper turns an extent plus
 * a storage unit into size text with a unit suffix.
 */
using System.Text;

using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.Common;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public abstract class BaseScriptEngine
    {
        #region Fields (1)

        protected StringBuilder _scriptInfo;

        #endregion Fields

        #region Constructors (1)

        public BaseScriptEngine()
        {
            _scriptInfo = new StringBuilder();
        }

        #endregion Constructors

        #region Methods (2)

        // Public Methods (2) 

        public static string GetUnitsValue(string extent, EnumStorageUnit units)
        {
            int ext;
            if (int.TryParse(extent, out ext))
            {
                if (units == EnumStorageUnit.Gigabyte)
                {
                    // Gigabytes are turned into megabytes. For example, extent "2" with Gigabyte
                    // becomes 2 * 1024 = "2048M".
                    int extM = ext * 1024;
                    return string.Format("{0}M", extM);
                }
                // Any other unit keeps the number as typed and appends the first character of the
                // unit's enum name.
                return string.Format("{0}{1}", extent, units.ToString()[0]);
            }
            // Text that does not parse as an int is returned unchanged, with no suffix.
            return extent;
        }

        public abstract string GetScript();

        #endregion Methods
    }
}
