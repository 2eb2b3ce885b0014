/*
 * Configuration states. NoStepsConfigured is 4, and Invalid and Valid alias NotAllValid and
 * AllStepsValid.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ConfiguredStatus
    {
        AllStepsValid = 0,
        NotAllValid = 1,
        Disabled = 2,
        ConnectionInvalid = 3,
        NoStepsConfigured,
        Invalid = NotAllValid,
        Valid = AllStepsValid
    }
}
