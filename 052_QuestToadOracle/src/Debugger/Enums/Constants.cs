/*
 * Holds the numeric codes of the Java Debug Wire Protocol used to build and read packets: command
 * set and command numbers, type tags, class status bits, step and suspend settings, value tags and
 * thread states. A JDWP command is identified by the pair of its command set and its command
 * number, so the same command number, such as 1, means a different command in each set.
 */
using System;

namespace Quest.Toad.Oracle.Debugger.Enums
{
    internal sealed class Constants
    {
        /// <summary>
        /// Bit in the packet flags byte that marks a reply rather than a command.
        /// </summary>
        internal const Int32 JDWP_FLAGS_REPLY = 0x80;

        /// <summary>
        /// Commands of the VirtualMachine set, numbered from 1 within that set.
        /// </summary>
        internal const Int32 JDWP_CMDSET_VIRTUAL_MACHINE = 1;
        internal const Int32 JDWP_CMD_VERSION = 1;
        internal const Int32 JDWP_CMD_CLASSES_BY_SIGNATURE = 2;
        internal const Int32 JDWP_CMD_ALL_CLASSES = 3;
        internal const Int32 JDWP_CMD_ALL_THREADS = 4;
        internal const Int32 JDWP_CMD_TOP_LEVEL_THREAD_GROUPS = 5;
        internal const Int32 JDWP_CMD_DISPOSE = 6;
        internal const Int32 JDWP_CMD_ID_SIZES = 7;
        internal const Int32 JDWP_CMD_SUSPEND = 8;
        internal const Int32 JDWP_CMD_RESUME = 9;
        internal const Int32 JDWP_CMD_EXIT = 10;
        internal const Int32 JDWP_CMD_CREATE_STRING = 11;
        internal const Int32 JDWP_CMD_CAPABILITIES = 12;
        internal const Int32 JDWP_CMD_CLASS_PATHS = 13;
        internal const Int32 JDWP_CMD_DISPOSE_OBJECTS = 14;
        internal const Int32 JDWP_CMD_HOLD_EVENTS = 15;
        internal const Int32 JDWP_CMD_RELEASE_EVENTS = 16;

        /// <summary>
        /// ReferenceType commands; they apply to any class, interface or array type id.
        /// </summary>
        internal const Int32 JDWP_CMDSET_REFTYPE = 2;
        internal const Int32 JDWP_CMD_REFTYPE_SIGNATURE = 1;
        internal const Int32 JDWP_CMD_REFTYPE_CLASS_LOADER = 2;
        internal const Int32 JDWP_CMD_REFTYPE_MODIFIERS = 3;
        internal const Int32 JDWP_CMD_REFTYPE_FIELDS = 4;
        internal const Int32 JDWP_CMD_REFTYPE_METHODS = 5;
        internal const Int32 JDWP_CMD_REFTYPE_FIELD_VALUES = 6;
        internal const Int32 JDWP_CMD_REFTYPE_SOURCE_FILE = 7;
        internal const Int32 JDWP_CMD_REFTYPE_NESTED_TYPES = 8;
        internal const Int32 JDWP_CMD_REFTYPE_STATUS = 9;
        internal const Int32 JDWP_CMD_REFTYPE_INTERFACES = 10;
        internal const Int32 JDWP_CMD_REFTYPE_CLASS_OBJECT = 11;

        /// <summary>
        /// ClassType commands, which add superclass, static value setting, static invocation and
        /// instantiation.
        /// </summary>
        internal const Int32 JDWP_CMDSET_CLASSTYPE = 3;
        internal const Int32 JDWP_CMD_CLASSTYPE_SUPERCLASS = 1;
        internal const Int32 JDWP_CMD_CLASSTYPE_SET_VALUES = 2;
        internal const Int32 JDWP_CMD_CLASSTYPE_INVOKE_METHOD = 3;
        internal const Int32 JDWP_CMD_CLASSTYPE_NEW_INSTANCE = 4;

        /// <summary>
        /// The ArrayType set has a single command that creates a new array instance.
        /// </summary>
        internal const Int32 JDWP_CMDSET_ARRAYTYPE = 4;
        internal const Int32 JDWP_CMD_ARRAYTYPE_NEW_INSTANCE = 1;

        /// <summary>
        /// InterfaceType reuses the numbers of other sets, so it has no commands of its own here.
        /// </summary>
        internal const Int32 JDWP_CMDSET_INTERFACE_TYPE = 5;
        //JDWP_CMD_REFTYPE_... - same as in ReferenceType
        //JDWP_CMD_INTERFACETYPE_INVOKE_METHOD - same as in ClassType

        internal const Int32 JDWP_CMDSET_METHOD = 6;
        /// <summary>
        /// Method set commands; the line table and variable table are what MethodCache retrieves.
        /// </summary>
        internal const Int32 JDWP_CMD_METHOD_LINE_TABLE = 1;
        internal const Int32 JDWP_CMD_METHOD_VARIABLE_TABLE = 2;
        internal const Int32 JDWP_CMD_METHOD_BYTE_CODES = 3;

        /// <summary>
        /// The Field set defines no commands of its own here.
        /// </summary>
        internal const Int32 JDWP_CMDSET_FIELD = 8;
        //JDWP_CMD_REFTYPE_... - same as in ReferenceType

        internal const Int32 JDWP_CMDSET_OBJECT_REFERENCE = 9;
        /// <summary>
        /// ObjectReference commands; no command numbered 4 is defined in this group.
        /// </summary>
        internal const Int32 JDWP_CMD_OBJREF_REFTYPE = 1;
        internal const Int32 JDWP_CMD_OBJREF_GET_VALUES = 2;
        internal const Int32 JDWP_CMD_OBJREF_SET_VALUES = 3;
        internal const Int32 JDWP_CMD_OBJREF_MONITOR_INFO = 5;
        internal const Int32 JDWP_CMD_OBJREF_INVOKE_METHOD = 6;
        internal const Int32 JDWP_CMD_OBJREF_DISABLE_COLLECTION = 7;
        internal const Int32 JDWP_CMD_OBJREF_ENABLE_COLLECTION = 8;
        internal const Int32 JDWP_CMD_OBJREF_IS_COLLECTED = 9;

        /// <summary>
        /// StringReference has one command, returning the text of a string object.
        /// </summary>
        internal const Int32 JDWP_CMDSET_STRING_REFERENCE = 10;
        internal const Int32 JDWP_CMD_STRINGREF_VALUE = 1;

        /// <summary>
        /// ThreadReference commands; Frames is the one ThreadCache uses to list a thread's stack.
        /// </summary>
        internal const Int32 JDWP_CMDSET_THREADREF = 11;
        internal const Int32 JDWP_CMD_THREAD_NAME = 1;
        internal const Int32 JDWP_CMD_THREAD_SUSPEND = 2;
        internal const Int32 JDWP_CMD_THREAD_RESUME = 3;
        internal const Int32 JDWP_CMD_THREAD_STATUS = 4;
        internal const Int32 JDWP_CMD_THREAD_THREAD_GROUP = 5;
        internal const Int32 JDWP_CMD_THREAD_FRAMES = 6;
        internal const Int32 JDWP_CMD_THREAD_FRAME_COUNT = 7;
        internal const Int32 JDWP_CMD_THREAD_OWNED_MONITORS = 8;
        internal const Int32 JDWP_CMD_THREAD_CURRENT_CONTENDED_MONITOR = 9;
        internal const Int32 JDWP_CMD_THREAD_STOP = 10;
        internal const Int32 JDWP_CMD_THREAD_INTERRUPT = 11;
        internal const Int32 JDWP_CMD_THREAD_SUSPEND_COUNT = 12;

        /// <summary>
        /// ThreadGroupReference commands for name, parent and children.
        /// </summary>
        internal const Int32 JDWP_CMDSET_THREADGROUPREF = 12;
        internal const Int32 JDWP_CMD_THREADGROUPREF_NAME = 1;
        internal const Int32 JDWP_CMD_THREADGROUPREF_PARENT = 2;
        internal const Int32 JDWP_CMD_THREADGROUPREF_CHILDREN = 3;

        /// <summary>
        /// ArrayReference commands for length and element values.
        /// </summary>
        internal const Int32 JDWP_CMDSET_ARRAYREF = 13;
        internal const Int32 JDWP_CMD_ARRAY_LENGTH = 1;
        internal const Int32 JDWP_CMD_ARRAY_GET_VALUES = 2;
        internal const Int32 JDWP_CMD_ARRAY_SET_VALUES = 3;

        /// <summary>
        /// ClassLoaderReference has one command listing the classes visible to a loader.
        /// </summary>
        internal const Int32 JDWP_CMDSET_CLASSLOADERREF = 14;
        internal const Int32 JDWP_CMD_CLASSLOADERREF_VISIBLE_CLASSES = 1;

        /// <summary>
        /// EventRequest commands to set a request, clear one, or clear every breakpoint.
        /// </summary>
        internal const Int32 JDWP_CMDSET_EVENT_REQUEST = 15;
        internal const Int32 JDWP_CMD_SET_COMMAND = 1;
        internal const Int32 JDWP_CMD_CLEAR_COMMAND = 2;
        internal const Int32 JDWP_CMD_CLEAR_ALL_BREAKPOINTS = 3;

        /// <summary>
        /// StackFrame commands; GetValues reads local variable slots of a frame.
        /// </summary>
        internal const Int32 JDWP_CMDSET_STACK_FRAME = 16;
        internal const Int32 JDWP_CMD_STACK_GET_VALUES = 1;
        internal const Int32 JDWP_CMD_STACK_SET_VALUES = 2;
        internal const Int32 JDWP_CMD_STACK_THIS_OBJECT = 3;

        /// <summary>
        /// Event set 64 carries commands sent by the VM itself; 100 is the composite event packet.
        /// </summary>
        internal const Int32 JDWP_CMDSET_EVENT = 64;
        internal const Int32 JDWP_CMD_COMPOSITE_EVENT = 100;

        /// <summary>
        /// Type tags that say whether a reference type id is a class, an interface or an array.
        /// </summary>
        internal const Int32 JDWP_TYPETAG_CLASS = 1;
        internal const Int32 JDWP_TYPETAG_INTERFACE = 2;
        internal const Int32 JDWP_TYPETAG_ARRAY = 3;

        /// <summary>
        /// Class status values are bit flags and combine, e.g. verified, prepared and initialized
        /// together give 0x0007.
        /// </summary>
        internal const Int32 JDWP_CLASS_STATUS_VERIFIED = 0x0001;
        internal const Int32 JDWP_CLASS_STATUS_PREPARED = 0x0002;
        internal const Int32 JDWP_CLASS_STATUS_INITIALIZED = 0x0004;
        internal const Int32 JDWP_CLASS_STATUS_ERROR = 0x0008;

        /// <summary>
        /// Step depth for step requests; 0xff lies outside the 0 to 2 range used by into, over and
        /// out.
        /// </summary>
        internal const Int32 JDWP_STEP_DEPTH_NONE = 0xff;
        internal const Int32 JDWP_STEP_DEPTH_INTO = 0;
        internal const Int32 JDWP_STEP_DEPTH_OVER = 1;
        internal const Int32 JDWP_STEP_DEPTH_OUT = 2;

        /// <summary>
        /// Step size: the smallest possible step or one source line.
        /// </summary>
        internal const Int32 JDWP_STEP_SIZE_MIN = 0;
        internal const Int32 JDWP_STEP_SIZE_LINE = 1;

        /// <summary>
        /// Suspend policy: suspend nothing, only the event thread, or every thread.
        /// </summary>
        internal const Int32 JDWP_SUSPEND_POLICY_NONE = 0x00;
        internal const Int32 JDWP_SUSPEND_POLICY_EVENT_THREAD = 0x01;
        internal const Int32 JDWP_SUSPEND_POLICY_ALL = 0x02;

        /// <summary>
        /// Value tags are the ASCII codes of the JDWP signature characters, e.g. 76 is 'L' for an
        /// object and 73 is 'I' for an int.
        /// </summary>
        internal const Int32 JDWP_TAG_CONSTANT_ARRAY = 91;
        internal const Int32 JDWP_TAG_CONSTANT_BYTE = 66;
        internal const Int32 JDWP_TAG_CONSTANT_CHAR = 67;
        internal const Int32 JDWP_TAG_CONSTANT_OBJECT = 76;
        internal const Int32 JDWP_TAG_CONSTANT_FLOAT = 70;
        internal const Int32 JDWP_TAG_CONSTANT_DOUBLE = 68;
        internal const Int32 JDWP_TAG_CONSTANT_INT = 73;
        internal const Int32 JDWP_TAG_CONSTANT_LONG = 74;
        internal const Int32 JDWP_TAG_CONSTANT_SHORT = 83;
        internal const Int32 JDWP_TAG_CONSTANT_VOID = 86;
        internal const Int32 JDWP_TAG_CONSTANT_BOOLEAN = 90;
        internal const Int32 JDWP_TAG_CONSTANT_STRING = 115;
        internal const Int32 JDWP_TAG_CONSTANT_THREAD = 116;
        internal const Int32 JDWP_TAG_CONSTANT_THREAD_GROUP = 103;
        internal const Int32 JDWP_TAG_CONSTANT_CLASS_LOADER = 108;
        internal const Int32 JDWP_TAG_CONSTANT_CLASS_OBJECT = 99;

        /// <summary>
        /// Thread status values as JDWP reports them, from zombie through waiting.
        /// </summary>
        internal const Int32 JDWP_THREAD_STATUS_ZOMBIE = 0;
        internal const Int32 JDWP_THREAD_STATUS_RUNNING = 1;
        internal const Int32 JDWP_THREAD_STATUS_SLEEPING = 2;
        internal const Int32 JDWP_THREAD_STATUS_MONITOR = 3;
        internal const Int32 JDWP_THREAD_STATUS_WAIT = 4;

        /// <summary>
        /// Suspend status is a bit flag; this bit set means the thread is suspended.
        /// </summary>
        internal const Int32 JDWP_SUSPEND_STATUS_SUSPENDED = 0x1;
    }
}
