/*
 * Holds the name and setting of one function mapping option. The two-argument constructor rejects
 * null for either value, while the parameterless one leaves both null until they are set.
 */
using System;

namespace Quest.Toad.DB2.DB
{
    public sealed class DBFunctionMappingOption
    {
        public DBFunctionMappingOption(String option, String setting)
        {
            if (option == null)
                throw new ArgumentNullException("option");
            if (setting == null)
                throw new ArgumentNullException("setting");

            this.FunctionMappingOption = option;
            this.FunctionMappingSetting = setting;
        }

        public DBFunctionMappingOption()
            : base()
        {
        }

        public String FunctionMappingOption { get; set; }
        public String FunctionMappingSetting { get; set; }

    }
}
