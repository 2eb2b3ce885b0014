using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Editor.SpecialRegisters
{
    /// <summary>
    /// Wrapper Type for Special Registers Dialog
    /// </summary>
    public enum PropertiesEnum
    {
        /// <summary>
        /// Test Special Register Value
        /// </summary>
        [GlobalizedName("Test")]
        Test,
        /// <summary>
        /// Deploy Special Register Value
        /// </summary>
        [GlobalizedName("Deploy")]
        Deploy,
        /// <summary>
        /// Invalid Special Register Value
        /// </summary>
        [GlobalizedName("Invalid Value")]
        Invalid
    }
}
