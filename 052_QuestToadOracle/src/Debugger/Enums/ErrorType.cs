/*
 * Maps JDWP error codes, plus several negative values, to members that each carry a human-readable
 * message in a GlobalizedName attribute. The enum is int-based with explicit values, so an integer
 * code can be cast straight to ErrorType. A code with no member still casts without error, but it
 * gives an unnamed value whose ToString is just the number. Members are grouped by numeric range:
 * thread errors in the tens, class and member IDs in the twenties, frames in the thirties,
 * monitors in the fifties, class-file and redefinition errors from 60, general errors from 99 and
 * extended codes from 500.
 */
using System;
using System.Linq;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Debugger.Enums
{
    enum ErrorType
    {
        /// <summary>
        /// Negative members such as this one and -1 lie outside the non-negative numbering used by
        /// the other codes. A test written as code != JDWP_ERR_NONE counts them as errors, whereas
        /// code &gt; 0 would miss them.
        /// </summary>
        [GlobalizedName("Not connected to the VM")]
        JDWP_ERR_NOT_CONNECTED_TO_VM = -2,
        /// <summary>
        /// -1 is an ordinary member with its own value. Casting some other unknown number, such as
        /// 600, does not turn it into this value.
        /// </summary>
        [GlobalizedName("Undefined JDWP error code")]
        JDWP_ERR_UNDEFINED = -1,
        /// <summary>
        /// Zero is the default for any ErrorType field or array element, so an unset result reads
        /// as no error.
        /// </summary>
        [GlobalizedName("None")]
        JDWP_ERR_NONE = 0,
        /// <summary>
        /// Codes 10 to 14 cover thread and thread-group problems; 15 to 19 have no members.
        /// </summary>
        [GlobalizedName("Passed thread is not a valid thread or has exited")]
        JDWP_ERR_INVALID_THREAD = 10,
        [GlobalizedName("Thread group invalid")]
        JDWP_ERR_INVALID_THREAD_GROUP = 11,
        [GlobalizedName("Invalid priority")]
        JDWP_ERR_INVALID_PRIORITY = 12,
        [GlobalizedName("If the specified thread has not been suspended by an event")]
        JDWP_ERR_THREAD_NOT_SUSPENDED = 13,
        [GlobalizedName("Thread already suspended")]
        JDWP_ERR_THREAD_SUSPENDED = 14,
        [GlobalizedName("If this reference type has been unloaded and garbage collected")]
        JDWP_ERR_INVALID_OBJECT = 20,
        [GlobalizedName("Invalid class")]
        JDWP_ERR_INVALID_CLASS = 21,
        [GlobalizedName("Class has been loaded but not yet prepared")]
        JDWP_ERR_CLASS_NOT_PREPARED = 22,
        [GlobalizedName("Invalid method")]
        JDWP_ERR_INVALID_METHODID = 23,
        [GlobalizedName("Invalid location")]
        JDWP_ERR_INVALID_LOCATION = 24,
        [GlobalizedName("Invalid field")]
        JDWP_ERR_INVALID_FIELDID = 25,
        [GlobalizedName("Invalid jframeID")]
        JDWP_ERR_INVALID_FRAMEID = 30,
        [GlobalizedName("There are no more Java or JNI frames on the call stack")]
        JDWP_ERR_NO_MORE_FRAMES = 31,
        [GlobalizedName("Information about the frame is not available")]
        JDWP_ERR_OPAQUE_FRAME = 32,
        [GlobalizedName("Operation can only be performed on current frame")]
        JDWP_ERR_NOT_CURRENT_FRAME = 33,
        [GlobalizedName("The variable is not an appropriate type for the function used")]
        JDWP_ERR_TYPE_MISMATCH = 34,
        [GlobalizedName("Invalid slot")]
        JDWP_ERR_INVALID_SLOT = 35,
        [GlobalizedName("Item already set")]
        JDWP_ERR_DUPLICATE = 40,
        [GlobalizedName("Desired element not found")]
        JDWP_ERR_NOT_FOUND = 41,
        [GlobalizedName("Invalid monitor")]
        JDWP_ERR_INVALID_MONITOR = 50,
        [GlobalizedName("This thread doesn't own the monitor")]
        JDWP_ERR_NOT_MONITOR_OWNER = 51,
        [GlobalizedName("The call has been interrupted before completion")]
        JDWP_ERR_INTERRUPT = 52,
        /// <summary>
        /// Codes 60 to 71 are contiguous, with no gaps, and all concern loading or redefining a
        /// class file; several of their messages mention canUnrestrictedlyRedefineClasses.
        /// </summary>
        [GlobalizedName("The virtual machine attempted to read a class file and determined that the file is malformed or otherwise cannot be interpreted as a class file")]
        JDWP_ERR_INVALID_CLASS_FORMAT = 60,
        [GlobalizedName("A circularity has been detected while initializing a class")]
        JDWP_ERR_CIRCULAR_CLASS_DEFINITION = 61,
        [GlobalizedName("The verifier detected that a class file, though well formed, contained some sort of internal inconsistency or security problem")]
        JDWP_ERR_FAILS_VERIFICATION = 62,
        [GlobalizedName("Adding methods has not been implemented")]
        JDWP_ERR_ADD_METHOD_NOT_IMPLEMENTED = 63,
        [GlobalizedName("Schema change has not been implemented")]
        JDWP_ERR_SCHEMA_CHANGE_NOT_IMPLEMENTED = 64,
        [GlobalizedName("The state of the thread has been modified, and is now inconsistent")]
        JDWP_ERR_INVALID_TYPESTATE = 65,
        [GlobalizedName("A direct superclass is different for the new class version, or the set of directly implemented interfaces is different and canUnrestrictedlyRedefineClasses is false")]
        JDWP_ERR_HIERARCHY_CHANGE_NOT_IMPLEMENTED = 66,
        [GlobalizedName("The new class version does not declare a method declared in the old class version and canUnrestrictedlyRedefineClasses is false")]
        JDWP_ERR_DELETE_METHOD_NOT_IMPLEMENTED = 67,
        [GlobalizedName("A class file has a version number not supported by this VM")]
        JDWP_ERR_UNSUPPORTED_VERSION = 68,
        [GlobalizedName("The class name defined in the new class file is different from the name in the old class object")]
        JDWP_ERR_NAMES_DONT_MATCH = 69,
        [GlobalizedName("The new class version has different modifiers and canUnrestrictedlyRedefineClasses is false")]
        JDWP_ERR_CLASS_MODIFIERS_CHANGE_NOT_IMPLEMENTED = 70,
        [GlobalizedName("A method in the new class version has different modifiers than its counterpart in the old class version and canUnrestrictedlyRedefineClasses is false")]
        JDWP_ERR_METHOD_MODIFIERS_CHANGE_NOT_IMPLEMENTED = 71,
        /// <summary>
        /// 99 stands alone before the 100 series; 72 to 98 have no members.
        /// </summary>
        [GlobalizedName("The functionality is not implemented in this virtual machine")]
        JDWP_ERR_NOT_IMPLEMENTED = 99,
        [GlobalizedName("Invalid pointer")]
        JDWP_ERR_NULL_POINTER = 100,
        [GlobalizedName("Desired information is not available")]
        JDWP_ERR_ABSENT_INFORMATION = 101,
        [GlobalizedName("The specified event type id is not recognized")]
        JDWP_ERR_INVALID_EVENT_TYPE = 102,
        [GlobalizedName("Illegal argument")]
        JDWP_ERR_ILLEGAL_ARGUMENT = 103,
        [GlobalizedName("The function needed to allocate memory and no more memory was available for allocation")]
        JDWP_ERR_OUT_OF_MEMORY = 110,
        [GlobalizedName("Debugging has not been enabled in this virtual machine.  JVMDI cannot be used")]
        JDWP_ERR_ACCESS_DENIED = 111,
        [GlobalizedName("The virtual machine is not running")]
        JDWP_ERR_VM_DEAD = 112,
        [GlobalizedName("An unexpected internal error has occurred")]
        JDWP_ERR_INTERNAL = 113,
        /// <summary>
        /// 115 follows 113 directly. 114 has no member, so casting 114 yields an unnamed value.
        /// </summary>
        [GlobalizedName("The thread being used to call this function is not attached to the virtual machine. Calls must be made from attached threads")]
        JDWP_ERR_UNATTACHED_THREAD = 115,
        /// <summary>
        /// The 500 series skips 501 and 505. ToString on a cast of 505 returns "505" rather than a
        /// member name.
        /// </summary>
        [GlobalizedName("Invalid object type id or class tag")]
        JDWP_ERR_INVALID_TAG = 500,
        [GlobalizedName("Previous invoke not complete")]
        JDWP_ERR_ALREADY_INVOKING = 502,
        [GlobalizedName("Index is invalid")]
        JDWP_ERR_INVALID_INDEX = 503,
        [GlobalizedName("The length is invalid")]
        JDWP_ERR_INVALID_LENGTH = 504,
        [GlobalizedName("The string is invalid")]
        JDWP_ERR_INVALID_STRING = 506, 
        [GlobalizedName("The class loader is invalid")]
        JDWP_ERR_INVALID_CLASS_LOADER = 507,
        [GlobalizedName("The array is invalid")]
        JDWP_ERR_INVALID_ARRAY = 508,
        [GlobalizedName("Unable to load the transport")]
        JDWP_ERR_TRANSPORT_LOAD = 509,
        [GlobalizedName("Unable to initialize the transport")]
        JDWP_ERR_TRANSPORT_INIT = 510,
        [GlobalizedName("Native Method")]
        JDWP_ERR_NATIVE_METHOD = 511,
        [GlobalizedName("The count is invalid")]
        JDWP_ERR_INVALID_COUNT = 512,
        /// <summary>
        /// The last two members use the JDWP_ERROR_ prefix rather than JDWP_ERR_, so a search or
        /// filter on "JDWP_ERR_" misses them. Their values, -10001 and -10002, sit far below the
        /// other negatives.
        /// </summary>
        [GlobalizedName("Non-JDWP connection attempt")]
        JDWP_ERROR_NON_JDWP_CONNECTION = -10001,
        [GlobalizedName("Invalid JDWP handle")]
        JDWP_ERROR_INVALID_JDWP_HANDLE = -10002
    }
}
