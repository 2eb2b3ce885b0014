/*
 * Byte codes used in the debugger's JDWP packets: command-set and command numbers for the packet
 * header, plus the event-modifier kinds, suspend policies and step depths used when setting event
 * requests. The values are fixed by the protocol, so they must not be renumbered, and the gaps
 * must stay.
 */
namespace Quest.Toad.Oracle.Debugger.Enums
{
    /// <summary>
    /// The JDWP command set numbers sent in a command packet header.
    /// </summary>
    enum CommandSetType : byte
    {
        VirtualMachine = 1,
        ReferenceType = 2,
        ClassType = 3,
        ArrayType = 4,
        InterfaceType = 5,
        Method = 6,
        /// <summary>
        /// The protocol assigns no command set to 7, so Field is 8 and the numbering jumps.
        /// </summary>
        Field = 8,
        ObjectReference = 9,
        StringReference = 10,
        ThreadReference = 11,
        ThreadGroupReference = 12,
        ArrayReference = 13,
        ClassLoaderReference = 14,
        EventRequest = 15,
        StackFrame = 16,
        ClassObjectReference = 17,
        /// <summary>
        /// 64 is the set of event packets the VM sends to the debugger, not a set the debugger
        /// sends commands to.
        /// </summary>
        Event = 64
    }

    /// <summary>
    /// Commands of the VirtualMachine set; VersionNumbers is the JDWP Version command.
    /// </summary>
    enum VirtualMachineCommandType : byte
    {
        VersionNumbers = 1,
        ClassesBySignature = 2,
        AllClasses = 3,
        AllThreads = 4,
        TopLevelThreadGroups = 5,
        Dispose = 6,
        IDSizes = 7,
        Suspend = 8,
        Resume = 9,
        Exit = 10,
        CreateString = 11,
        Capabilities = 12,
        ClassPaths = 13,
        DisposeObjects = 14,
        HoldEvents = 15,
        ReleaseEvents = 16
    }

    enum ReferenceTypeCommandType : byte
    {
        Signature = 1,
        ClassLoader = 2,
        Modifiers = 3,
        Fields = 4,
        Methods = 5,
        GetValues = 6,
        SourceFile = 7,
        NestedTypes = 8,
        Status = 9,
        Interfaces = 10,
        ClassObject = 11
    }

    enum ClassTypeCommandType : byte
    {
        Superclass = 1,
        SetValues = 2,
        InvokeMethod = 3,
        NewInstance = 4
    }

    enum MethodCommandType : byte
    {
        LineTable = 1,
        VariableTable = 2,
        Bytecodes = 3,
        IsObsolete = 4
    }

    enum ObjectReferenceCommandType : byte
    {
        ReferenceType = 1,
        GetValues = 2,
        SetValues = 3,
        /// <summary>
        /// The protocol assigns no command to 4 in this set; the gap has to stay.
        /// </summary>
        MonitorInfo = 5,
        InvokeMethod = 6,
        DisableCollection = 7,
        EnableCollection = 8,
        IsCollected = 9
    }

    enum StringReferenceCommandType : byte
    {
        StringValue = 1
    }

    enum ThreadReferenceCommandType : byte
    {
        Name = 1,
        Suspend = 2,
        Resume = 3,
        Status = 4,
        ThreadGroup = 5,
        Frames = 6,
        FrameCount = 7
    }

    enum ArrayReferenceCommandType : byte
    {
        Length = 1,
        GetValues = 2,
        SetValues = 3
    }

    enum EventRequestCommandType : byte
    {
        Set = 1,
        Clear = 2,
        ClearAllBreakpoints = 3
    }

    enum StackFrameCommandType : byte
    {
        GetValues = 1,
        SetValues = 2,
        ThisObject = 3,
        PopFrames = 4
    }
}

namespace Quest.Toad.Oracle.Debugger.Enums
{
    /// <summary>
    /// JDWP event request modifier kinds (the modKind byte of EventRequest.Set).
    /// </summary>
    enum ModifierKindType : byte
    {
        /// <summary>
        /// A modifier kind goes out as one byte ahead of that modifier's own data in an
        /// EventRequest.Set packet.
        /// </summary>
        Count = 1,
        Conditional = 2,
        ThreadOnly = 3,
        ClassOnly = 4,
        ClassPattern = 5,
        ClassExclude = 6,
        LocationOnly = 7,
        ExceptionOnly = 8,
        FieldOnly = 9,
        Step = 10,
        InstanceOnly = 11
    }

    /// <summary>
    /// JDWP suspend policies of an event request.
    /// </summary>
    enum SuspendPolicyType : byte
    {
        /// <summary>
        /// Sent as one byte; None suspends no threads when the event fires.
        /// </summary>
        None = 0,
        EventThread = 1,
        All = 2
    }

    /// <summary>
    /// JDWP step depths of a step request.
    /// </summary>
    enum StepDepthType : int
    {
        /// <summary>
        /// Backed by int because the step modifier writes its depth as a four-byte value; Into
        /// enters called methods, Over steps past them, and Out runs to the caller.
        /// </summary>
        Into = 0,
        Over = 1,
        Out = 2
    }
}
