/*
 * Event kind codes stored as bytes. VMDisconnected is 100, apart from the low run, and the members
 * are not listed in numeric order.
 */
namespace Quest.Toad.Oracle.Debugger.Enums
{
    enum EventKindType : byte
    {
        VMDisconnected = 100,
        SingleStep = 1,
        Breakpoint = 2,
        FramePop = 3,
        Exception = 4,
        UserDefined = 5,
        ThreadStart = 6,
        ThreadEndOrDeath = 7,
        ClassPrepare = 8,
        ClassUnload = 9,
        ClassLoad = 10,
        FieldAccess = 20,
        FieldModification = 21,
        ExceptionCatch = 30,
        MethodEntry = 40,
        MethodExit = 41,
        VMInitOrStart = 90,
        VMDeath = 99,
    }
}
