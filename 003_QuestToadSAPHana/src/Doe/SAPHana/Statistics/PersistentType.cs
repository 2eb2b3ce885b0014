/*
 * Persistence switch where ON is 0, unlike EnumOnOff, where On is 1.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.Statistics
{
    public enum PersistentType
    {
        ON=0,
        OFF=1
    }
}
