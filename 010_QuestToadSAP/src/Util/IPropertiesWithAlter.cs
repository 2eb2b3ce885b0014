namespace Quest.Toad.SAP.Util
{
    /// <summary>
    /// The interface is to identify that the TypeConvert class providing is TIO properties interface with the IsAlter.
    /// </summary>
    public interface IPropertiesWithAlter
    {
        /// <summary>
        /// True when the properties are being edited for an alter rather than a create.
        /// </summary>
        bool IsAlter { get; set; }
    }
}
