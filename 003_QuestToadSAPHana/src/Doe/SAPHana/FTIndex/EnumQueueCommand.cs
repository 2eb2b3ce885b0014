/*
 * Names four queue commands, implicitly numbered 0 through 3 in declaration order.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    public enum EnumQueueCommand
    {
        FLUSH,
        SUSPEND,
        ACTIVATE,
        DEACTIVATE
    }
}
