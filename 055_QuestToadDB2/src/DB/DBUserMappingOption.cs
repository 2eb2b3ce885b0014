using System;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// One option name and value pair for a user mapping.
    /// </summary>
    public sealed class DBUserMappingOption
    {
        /// <summary>
        /// Initializes the instance of the DBUserMappingOption class.
        /// </summary>
        /// <param name="option">
        /// Sets the UserMappingOption property to option.
        /// </param>
        /// <param name="setting">
        /// Sets the UserMappingSetting property of setting.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// option or setting is null.
        /// </exception>
        public DBUserMappingOption(string option, string setting)
        {
            if (option == null) throw new ArgumentNullException("option");
            if (setting == null) throw new ArgumentNullException("setting");
            UserMappingOption = option;
            UserMappingSetting = setting;
        }

        /// <summary>
        /// Parameterless for XML serialization; both properties stay null until set.
        /// </summary>
        public DBUserMappingOption()
        {
            
        }

        public string UserMappingOption { get; set; }

        public string UserMappingSetting { get; set; }
    }
}
