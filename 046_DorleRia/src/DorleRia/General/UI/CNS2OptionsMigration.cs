using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI {
	/// <summary>
	/// Summary description for CNS2OptionsMigration.
	/// </summary>
	public class CNS2OptionsMigration : CNS2Options {

        #region [ -- Constructors -- ]

        public CNS2OptionsMigration() 
        {
            // Migration mode keeps its options in its own file under its own application name.
            AppName = "DB2 Migration";
            FileName = "DB2MigrationOptions.xml";
        }

        #endregion [ -- Constructors -- ]

    } // class CNS2OptionsMigration

} // namespace DorleRia.General.UI
