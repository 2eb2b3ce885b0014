/*
 * Holds the options for the JDWP debugger, along with the small data types and static helpers used
 * to talk to a Java Debug Wire Protocol target. JdwpDebuggerSettings is reached through its static
 * Instance, which the ModuleSettings base supplies. JdwpHelper flips the byte order of big-endian
 * wire values, moves packet structs to and from raw bytes, and decodes class signatures into a
 * PL/SQL type, owner and name. It also keeps process-wide static lists of known classes, threads
 * and method line entries. JdwpLocalVariable.TypeTag reads the class list through FindClass and,
 * when the class is missing, asks the debugger to fetch it before searching again.
 */
using Quest.Toad.Settings;
using System;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quest.Toad.Oracle.Debugger.Enums;
using Quest.Toad.Trl;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.Oracle.Debugger
{
	#region Sealed Class JdwpDebuggerSettings
	/// <summary>
	/// Serializable, with a SerializationInfo constructor, so the options can be saved and restored
	/// through the ModuleSettings base.
	/// </summary>
	[Serializable]
	internal sealed class JdwpDebuggerSettings : ModuleSettings
	{
		#region Constructor(s)
		public JdwpDebuggerSettings() : base() { }
		/// <summary>
		/// Deserialization constructor; all restoring is handed to the base class.
		/// </summary>
		public JdwpDebuggerSettings(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc) : base(sinfo, sc) { }
		#endregion
		#region Public Constants
		/// <summary>
		/// Key that identifies this group of settings.
		/// </summary>
		public const String SettingId = "JdwpDebugger";
		#endregion
		#region Private Instance Variables
		/// <summary>
		/// Each field initializer below matches the DefaultValue attribute on its property, so a
		/// value equal to the default is recognised as unchanged.
		/// </summary>
		private int socketBuffer = 8192;
		private int connectionTimeout = 120000;
		private bool breakOnException = false;
		/// <summary>
		/// When false, singlePort is not meant to be used, and the range defaults below apply
		/// instead.
		/// </summary>
		private bool useSinglePort = false;
		private int singlePort = 1024;
		private int defaultPortRangeMinimum = 1024;
		private int defaultPortRangeMaximum = 65535;
		private int socketTimeout = 60000;
		private bool haltDebugRunsToCompletion = true;
		private bool excludeStandardClasses = true;
		private bool allowStepIntoJava = false;
		private bool alwaysDBMSOutput = false;
		private bool redirectJavaOutput = false;
		private int redirectJavaBuffer = 20000;
		private bool commitAfterExecution = false;
		private int commandTimeout = 300;
		private bool overrideCommandTimeout = false;
		#endregion
		#region Public Instance Properties
		#region Public Break On Exception
		[DefaultValue(false)]
		public bool BreakOnException
		{
			get { return this.breakOnException; }
			set { this.breakOnException = value; }
		}
		#endregion
		#region Public Socket Buffer
		[DefaultValue(8192)]
		public int SocketBuffer
		{
			get { return this.socketBuffer; }
			set { this.socketBuffer = value; }
		}
		#endregion
		#region Public Connection Timeout
		[DefaultValue(120000)]
		public int ConnectionTimeout
		{
			get { return this.connectionTimeout; }
			set { this.connectionTimeout = value; }
		}
		#endregion
		#region Public Use Single Port
		[DefaultValue(false)]
		public bool UseSinglePort
		{
			get { return this.useSinglePort; }
			set { this.useSinglePort = value; }
		}
		#endregion
		#region Public Single Port
		[DefaultValue(1024)]
		public int SinglePort
		{
			get { return this.singlePort; }
			set { this.singlePort = value; }
		}
		#endregion
		#region Public Default Port Range Minimum
		[DefaultValue(1024)]
		public int DefaultPortRangeMinimum
		{
			get { return this.defaultPortRangeMinimum; }
			set { this.defaultPortRangeMinimum = value; }
		}
		#endregion
		#region Public Default Port Range Maximum
		[DefaultValue(65535)]
		public int DefaultPortRangeMaximum
		{
			get { return this.defaultPortRangeMaximum; }
			set { this.defaultPortRangeMaximum = value; }
		}
		#endregion
		#region Public Socket Timeout
		[DefaultValue(60000)]
		public int SocketTimeout
		{
			get { return this.socketTimeout; }
			set { this.socketTimeout = value; }
		}
		#endregion
		#region Public Halt Debug Runs to Completion
		[DefaultValue(true)]
		public bool HaltDebugRunsToCompletion
		{
			get { return this.haltDebugRunsToCompletion; }
			set { this.haltDebugRunsToCompletion = value; }
		}
		#endregion
		#region Public Exclude Standard Classes
		[DefaultValue(true)]
		public bool ExcludeStandardClasses
		{
			get { return this.excludeStandardClasses; }
			set { this.excludeStandardClasses = value; }
		}
		#endregion
		#region Public Allow Step into Java code
		[DefaultValue(false)]
		public bool AllowStepIntoJava
		{
			get { return this.allowStepIntoJava; }
			set { this.allowStepIntoJava = value; }
		}
		#endregion
		#region Public Always use DBMS Output
		[DefaultValue(false)]
		public bool AlwaysDBMSOutput
		{
			get { return this.alwaysDBMSOutput; }
			set { this.alwaysDBMSOutput = value; }
		}
        #endregion
        #region Public Redirect Java System.out
        [DefaultValue(false)]
        public bool RedirectJavaOutput
        {
            get { return this.redirectJavaOutput; }
            set { this.redirectJavaOutput = value; }
        }
        [DefaultValue(20000)]
        public int RedirectJavaBuffer
        {
            get { return this.redirectJavaBuffer;}
            set { this.redirectJavaBuffer = value; }
        }
        #endregion
        #region Public Commit After Executions
        [DefaultValue(false)]
        public bool CommitAfterExecution
        {
            get { return this.commitAfterExecution; }
            set {this.commitAfterExecution = value;}
        }
        #endregion
        #region Public Command Timeout
        [DefaultValue(300)]
        public int CommandTimeout
        {
            get { return this.commandTimeout;}
            set { this.commandTimeout = value; }
        }
        #endregion
        #region Public Override Toad Command Timeout
        [DefaultValue (false)]
        public bool OverrideCommandTimeout
        {
            get { return this.overrideCommandTimeout; }
            set { this.overrideCommandTimeout = value; }
        }
        #endregion
        #endregion
        #region Public Static Properties
        /// <summary>
        /// Shared instance, fetched from the base by this class's Type and cast back; every caller
        /// reads and writes the same object.
        /// </summary>
        public static JdwpDebuggerSettings Instance
		{
			get { return (JdwpDebuggerSettings)GetInstance(typeof(JdwpDebuggerSettings)); }
        }
        #endregion  
    }
    #endregion
}

namespace Quest.Toad.Oracle.Debugger
{
	#region Internal class JdwpFrame
	/// <summary>
	/// Immutable pairing of a frame ID from the target with the code location that frame is stopped
	/// at.
	/// </summary>
	internal sealed class JdwpFrame
	{
		#region Private Instance Variables
		private JdwpLocation location;
		private long frameID;
		#endregion
		#region Constructor(s)
		public JdwpFrame(long frameID, JdwpLocation location)
		{
			this.frameID = frameID;
			this.location = location;
		}
		#endregion
		#region Instance Properties
		internal JdwpLocation Location
		{
			get { return this.location; }
		}
		internal long FrameID
		{
			get { return this.frameID; }
		}
		#endregion
	}
	#endregion
}

namespace Quest.Toad.Oracle.Debugger
{
    /// <summary>
    /// Value type with public fields, so assigning or passing it copies all four members.
    /// </summary>
    public struct JdwpLocation
    {
        public byte TypeTag;
        public long ClassID;
        public long MethodID;
        public long Index;
        public override String ToString()
        {
            // Prints the members in a different order from their declaration: class, method, tag,
            // then index.
            return String.Format("ClassId: {0}, MethodId: {1}, TypeTag: {2}, Index: {3}", new Object[] { ClassID, MethodID, TypeTag, Index });
        }
    }
}
namespace Quest.Toad.Oracle.Debugger
{
    #region Sealed Class JdwpHelper
    /// <summary>
    /// Static-only helper; the private constructor blocks instances.
    /// </summary>
    internal sealed class JdwpHelper
    {
        #region Constants
        /// <summary>
        /// Capacity hint for the StringBuilders used by the signature decoders.
        /// </summary>
        private const int MAX_PATH = 260;
        /// <summary>WSAEADDRINUSE: the listening port is already taken.</summary>
        public const int WSA_ADDRESS_ALREADY_IN_USE_ERROR = 10048;
        /// <summary>
        /// Prefix that marks an exception pseudo-class under the L$Oracle owner in DecodeSignature.
        /// </summary>
        private const string DECODE_EXCEPTION = "EXCEPTION";
        private const string OWNER_SYS = "SYS";
        /// <summary>
        /// Fallback tag returned by JdwpLocalVariable.TypeTag when the type's class cannot be
        /// found.
        /// </summary>
        internal const byte JDWP_TYPETAG_CLASS = 1;
        /// <summary>
        /// These five tags are the ones IsObjectTypeTag accepts.
        /// </summary>
        private const byte JDWP_TAG_OBJECT = 76;
        private const byte JDWP_TAG_CLASS_OBJECT = 99;
        private const byte JDWP_TAG_THREAD_GROUP = 103;
        private const byte JDWP_TAG_CLASSLOADER = 108;
        private const byte JDWP_TAG_THREAD = 116;
        #endregion
        #region Public Static Fields
        /// <summary>
        /// Indexed by (int)ClassType, so the order must stay in step with that enum;
        /// DecodeSignature matches these names case-insensitively from index 1, so "Unknown" is
        /// never matched.
        /// </summary>
        private static String[] PLSQLTypes = {
			"Unknown",
			"Procedure",
			"Function",
			"Package",
			"PackageBody",
			"Block",
			"Java Source",
			"Exception",
            "Trigger",
        };
        /// <summary>
        /// Parallel to PLSQLTypes, with the same length and order, but in the upper-case spelling
        /// used for declarations.
        /// </summary>
        private static String[] PLSQLDeclarationTypes = {
			"UNKNOWN",
			"PROCEDURE",
			"FUNCTION",
			"PACKAGE",
			"PACKAGE BODY",
			"BLOCK",
			"JAVA SOURCE",
			"EXCEPTION",
            "TRIGGER"
        };
        /// <summary>
        /// Process-wide caches shared by every caller; FindClass holds a lock on VMClasses while it
        /// scans.
        /// </summary>
        internal static List<JdwpVMClass> VMClasses = new List<JdwpVMClass>();
        internal static List<JdwpVMThread> VMThreads = new List<JdwpVMThread>();
								#endregion
        #region Constructor(s)
        #region Private Constructor
        private JdwpHelper() { }
        #endregion
        #endregion
        #region Public Static Properties
        /// <summary>
        /// Shared list of code-index to line-number pairs.
        /// </summary>
        internal static List<JdwpMethodLine> MethodLineTable = new List<JdwpMethodLine>();
        #endregion
        #region Internal Static Methods
        /// <summary>
        /// Indexes straight into the array, so a ClassType value outside 0..8 throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static string GetPLSQLType(ClassType type)
        {
            return PLSQLTypes[(int)type];
        }
        internal static string GetPLSQLDeclarationType(ClassType type)
        {
            return PLSQLDeclarationTypes[(int)type];
        }
        internal static String GetErrorMessage(long errorCode)
        {
			// Starts with a localized fallback text that contains the code.
			String result = Toad.Util.Global.GetString("No description found for error {0}", new Object[] { errorCode });
			try
			{
				// The code is narrowed to int and cast to ErrorType; the enum's ToString replaces
				// the fallback, and if anything throws, the empty catch keeps the fallback.
				result = ((ErrorType)(int)errorCode).ToString();
			}
			catch
			{
			}
			return result;
        }
		private static void SwapBytes(byte[] source, byte[] destination, int size)
		{
			byte[] sourceClone = (byte[])source.Clone();
			Array.Reverse(sourceClone);
			sourceClone.CopyTo(destination, 0);
		}
		/// <summary>
		/// Reverses the byte order of a 64-bit value.
		/// </summary>
		internal static long EndianFlip(long value)
		{
			// Builds the bytes from the lowest to the highest byte regardless of host, then
			// reverses them. On a little-endian host, BitConverter reads the result as the
			// byte-swapped value.
			byte[] flipBytes = { (byte)value, (byte) (value >> 8), (byte) (value >> 16), (byte) (value >>24),
								(byte) (value >> 32), (byte) (value >> 40), (byte) (value >> 48), (byte) (value >> 56)};
			Array.Reverse(flipBytes);
			return (long) BitConverter.ToUInt64(flipBytes, 0);
		}
		internal static short EndianFlip(short value)
		{
			byte[] flipBytes = { (byte)value, (byte) (value >> 8) };
			Array.Reverse(flipBytes);
			// Example: 0x0102 becomes bytes [02,01], which reverse to [01,02] and read back on a
			// little-endian host as 0x0201.
			return (short) ((UInt16) BitConverter.ToUInt16(flipBytes, 0));
		}
		internal static int EndianFlip(int value)
		{
			byte[] flipBytes = { (byte)value, (byte) (value >> 8), (byte) (value >> 16), (byte) (value >>24) };
			Array.Reverse(flipBytes);
			// Example: 0x01020304 becomes [04,03,02,01], which reverse to [01,02,03,04] and read
			// back as 0x04030201.
			return (int) ((UInt32) BitConverter.ToUInt32(flipBytes, 0));
		}
		internal static uint EndianFlip(uint value)
		{
			byte[] flipBytes = { (byte)value, (byte) (value >> 8), (byte) (value >> 16), (byte) (value >>24) };
			Array.Reverse(flipBytes);
			return (uint) BitConverter.ToUInt32(flipBytes, 0);
		}
		internal static ushort EndianFlip(ushort value)
		{
			byte[] flipBytes = { (byte)value, (byte) (value >> 8) };
			Array.Reverse(flipBytes);
			return (ushort) BitConverter.ToUInt16(flipBytes, 0);
		}
		internal static ulong EndianFlip(ulong value)
		{
			byte[] flipBytes = { (byte)value, (byte) (value >> 8), (byte) (value >> 16), (byte) (value >>24),
								(byte) (value >> 32), (byte) (value >> 40), (byte) (value >> 48), (byte) (value >> 56)};
			Array.Reverse(flipBytes);
			return BitConverter.ToUInt64(flipBytes, 0);
		}
		/// <summary>
		/// Converts the header's numeric fields between wire order and host order; the struct is
		/// passed by value, so the caller must use the returned copy.
		/// </summary>
		internal static JdwpPacketHeader EndianFlipHeader(JdwpPacketHeader flipObject)
		{
			// Flip JdwpPacketHeader
			flipObject.ID		= EndianFlip(flipObject.ID);
			flipObject.Length	= EndianFlip(flipObject.Length);
			// ErrorCode is flipped only when Flags is set; otherwise it is left as received.
			if (flipObject.Flags)
			{
				flipObject.ErrorCode = EndianFlip(flipObject.ErrorCode);
			}
			return flipObject;
		}
		/// <summary>
		/// Reads a struct of type myType from the start of rawData by copying it into unmanaged
		/// memory and marshaling it back.
		/// </summary>
		internal static object RawDeserialize(byte[] rawData, Type myType)
		{
			int rawSize = Marshal.SizeOf(myType);
			// Too few bytes for the marshaled size gives null rather than a partial struct.
			if (rawSize > rawData.Length)
				return null;
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			// Only the first rawSize bytes are copied; any trailing bytes are ignored.
			Marshal.Copy(rawData, 0, buffer, rawSize);
			object retobj = Marshal.PtrToStructure(buffer, myType);
			Marshal.FreeHGlobal(buffer);
			return retobj;
		}
		/// <summary>
		/// Serialize an object
		/// </summary>
		/// <param name="myObject">Object to serialize</param>
		internal static byte[] RawSerialize(object myObject)
		{
			// The unmanaged size decides the length of the returned array.
			int rawSize = Marshal.SizeOf(myObject);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			// false because the buffer is freshly allocated and holds no old structure to release.
			Marshal.StructureToPtr(myObject, buffer, false);
			byte[] rawDatas = new byte[rawSize];
			Marshal.Copy(buffer, rawDatas, 0, rawSize);
			Marshal.FreeHGlobal(buffer);
			return rawDatas;
		}
		#region DecodeType(String signature, out String owner, out String name)
		/// <summary>
		/// Decodes a JVM name
		/// </summary>
		/// <param name="signature">Type name</param>
		/// <param name="owner">Type owner</param>
		/// <param name="name">Type short name</param>
		internal static void DecodeType(String signature, out String owner, out String name)
		{
            // Null or empty input leaves both outputs null.
            owner = name = null;
			if (signature!=null && signature.Length>0)
			{
				StringBuilder strName = new StringBuilder(MAX_PATH);
				StringBuilder strOwner = new StringBuilder(MAX_PATH);
				StringBuilder strType = new StringBuilder(MAX_PATH);
				DecodeStateType decodeState = DecodeStateType.Initial;
				// The signature is walked from its last character backwards. Characters before the
				// first ';' are skipped. Each '/' then moves the state from name to owner, owner
				// to type, and type to finished. Other characters are inserted at the front of the
				// current builder, so each part comes out in its original order.
				foreach (char chr in new IterReverse(signature))
				{
					// The loop stops on the character after the third '/' from the end.
					if (decodeState==DecodeStateType.Finished) { break; }
					switch (chr)
					{
						case ';':
							if (decodeState==DecodeStateType.Initial)
							{
								decodeState = DecodeStateType.GetName;
							}
							break;
						case '/':
							switch (decodeState)
							{
								case DecodeStateType.GetName:
									decodeState = DecodeStateType.GetOwner;
									break;
								case DecodeStateType.GetOwner:
									decodeState = DecodeStateType.GetType;
									break;
								case DecodeStateType.GetType:
									decodeState = DecodeStateType.Finished;
									break;
							}
							break;
						default:
							switch (decodeState)
							{
								case DecodeStateType.GetName:
									strName.Insert(0, chr);
									break;
								case DecodeStateType.GetOwner:
									strOwner.Insert(0, chr);
									break;
								case DecodeStateType.GetType:
									strType.Insert(0, chr);
									break;
							}
							break;
					}
				}
				// Example: "L$Oracle/Procedure/SCOTT/FOO;" gives name FOO and owner SCOTT, because
				// the signature starts with "L$Oracle".
				if (strType.ToString()=="L$Oracle" || signature.StartsWith("L$Oracle"))
				{
					owner = strOwner.ToString();
					name = strName.ToString();
				}
				// Any other signature falls back to the whole text minus its first character, with
				// an empty owner. For example, "Ljava/lang/String;" gives name
				// "java/lang/String;", trailing ';' included.
				if (name==null)
				{
					name = signature.Substring(1, signature.Length-1);
					owner = String.Empty;
				}
			}
		}
		#endregion
		#region DecodeSignature(String signature, out ClassType type, out String owner, out String name, out Boolean isJava)
		/// <summary>
		/// Decodes a signature sent by the target JVM
		/// </summary>
		/// <param name="signature">Signature</param>
		/// <param name="type">Type: Procedure, Function, Package, PackageBody, Block, JavaSource, Unknown, Exception</param>
		/// <param name="owner">Owner</param>
		/// <param name="name">Name</param>
		/// <param name="isJava">True if the element is part of a Java program</param>
		internal static void DecodeSignature(String signature, out ClassType type, out String owner, out String name, out Boolean isJava)
		{
            // Defaults, which stay in place for a null or empty signature: Unknown type, null
            // owner and name, not Java.
            type = ClassType.Unknown;
            owner = name = null;
			isJava = false;
			if (signature!=null && signature.Length>0)
			{
				StringBuilder strName = new StringBuilder(MAX_PATH);
				StringBuilder strOwner = new StringBuilder(MAX_PATH);
				StringBuilder strType = new StringBuilder(MAX_PATH);
				DecodeStateType decodeState = DecodeStateType.Initial;
				// Same reverse state machine as DecodeType; the difference is that the type
				// segment is checked against PLSQLTypes when its closing '/' is reached.
				foreach (char chr in new IterReverse(signature))
				{
					if (decodeState==DecodeStateType.Finished) { break; }
					switch (chr)
					{
						case ';':
							if (decodeState==DecodeStateType.Initial)
							{
								decodeState = DecodeStateType.GetName;
							}
							break;
						case '/':
							switch (decodeState)
							{
								case DecodeStateType.GetName:
									decodeState = DecodeStateType.GetOwner;
									break;
								case DecodeStateType.GetOwner:
									decodeState = DecodeStateType.GetType;
									break;
								case DecodeStateType.GetType:
									decodeState = DecodeStateType.Finished;
									// Example: "L$Oracle/Procedure/SCOTT/FOO;" builds type text
									// "Procedure", which matches index 1 and so sets (ClassType)1,
									// which GetPLSQLType maps back to "Procedure", along with
									// owner SCOTT and name FOO. A type segment with no match
									// leaves name null.
									for(int j=1; j<PLSQLTypes.Length; j++)
									{
										if (String.Compare(PLSQLTypes[j], strType.ToString(), StringComparison.InvariantCultureIgnoreCase)==0)
										{
											name = strName.ToString();
											owner = strOwner.ToString();
											type = (ClassType) j;
											break;
										}
									}
									break;
							}
							break;
						default:
							switch (decodeState)
							{
								case DecodeStateType.GetName:
									strName.Insert(0, chr);
									break;
								case DecodeStateType.GetOwner:
									strOwner.Insert(0, chr);
									break;
								case DecodeStateType.GetType:
									strType.Insert(0, chr);
									break;
							}
							break;
					}
				}
				// A signature with only one '/' leaves the text before it in strOwner. So
				// "L$Oracle/EXCEPTION…;" lands here and is reported as an exception owned by SYS.
				if (String.Compare(strOwner.ToString(), "L$Oracle", System.StringComparison.InvariantCulture)==0
					&& strName.ToString().StartsWith(DECODE_EXCEPTION))
				{
					owner = OWNER_SYS;
					name = strName.ToString();
					type = ClassType.Exception;
					return;
				}
				// A signature that was not decoded is treated as Java. For example,
				// "Ljava/lang/String;" has only two slashes, so name becomes "java/lang/String;",
				// owner is empty and type is JavaSource.
				if (name==null)
				{
					isJava = true;
					name = signature.Substring(1, signature.Length-1);
					owner = String.Empty;
					type = ClassType.JavaSource;
				}
			}
		}
		#endregion

        #region JavaSourceExists(Object type, String owner, String name)
        internal static bool JavaSourceExists(Object type, String owner, String name)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region JavaShortName(String owner, String name)
        internal static String JavaShortName(String owner, String name)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region DoubleIEEE(Byte[] array)
        /// <summary>
        /// The whole array is reversed, so for an 8-byte input this is a full byte-order flip.
        /// Input shorter than 8 bytes throws ArgumentException from BitConverter.
        /// </summary>
        internal static double DoubleIEEE(byte[] array)
		{
			// Copies into a new array, so the caller's bytes are not changed. For input longer
			// than 8 bytes, the double is read from the reversed last 8 bytes.
			byte[] shifted = new Byte[array.Length];
			for (int i=0; i<array.Length; i++)
			{
				byte byt = array[i];
				shifted[array.Length-1-i] = byt;
			}
			return BitConverter.ToDouble(shifted, 0);
		}
		#endregion
		#region SingleIEEE(Byte[] array)
		/// <summary>
		/// Reverses a clone of the whole array, leaving the caller's bytes untouched; at least 4
		/// bytes are required, and with more than that, the value comes from the reversed tail.
		/// </summary>
		internal static float SingleIEEE(byte[] array)
		{
			byte[] arrayClone = (byte[])array.Clone();
			Array.Reverse(arrayClone);
			return BitConverter.ToSingle(arrayClone, 0);
		}
		#endregion
		#endregion
		#region Internal methods
		#region FindClass(String signature)
		/// <summary>
		/// Linear search under a lock on the shared list; returns the first class whose signature
		/// is equal, or null.
		/// </summary>
		internal static JdwpVMClass FindClass(String signature)
		{
			lock (VMClasses)
			{
				foreach (JdwpVMClass oClass in VMClasses)
				{
					// String == is an ordinal, case-sensitive comparison.
					if (oClass.Signature==signature)
					{
						return oClass;
					}
				}
			}
			return null;
		}
        #endregion
        #region IsObjectTypeTag(byte typeTag)
        /// <summary>
        /// True only for the five object-like tag constants declared above; every other tag,
        /// primitive or unknown, gives false.
        /// </summary>
        internal static bool IsObjectTypeTag(byte typeTag)
        {
            switch (typeTag)
            {
                case JDWP_TAG_OBJECT:
                case JDWP_TAG_CLASS_OBJECT:
                case JDWP_TAG_THREAD_GROUP:
                case JDWP_TAG_CLASSLOADER:
                case JDWP_TAG_THREAD:
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Gives the name used in TRL references for a class type.
        /// </summary>
        internal static string GetTrlType(ClassType classType)
        {
            switch (classType)
            {
                case ClassType.Function:
                    return TrlScheme.SchemeHandler("oracle")
                        .ResolveTrlName(null, Db.ToadObjectType.Function);
                case ClassType.Procedure:
                    return TrlScheme.SchemeHandler("oracle")
                        .ResolveTrlName(null, Db.ToadObjectType.Procedure);
                case ClassType.Package:
                    return TrlScheme.SchemeHandler("oracle")
                        .ResolveTrlName(null, Db.ToadObjectType.Package);
                // A package body resolves to the same object type as the package.
                case ClassType.PackageBody:
                    return TrlScheme.SchemeHandler("oracle")
                        .ResolveTrlName(null, Db.ToadObjectType.Package);
                // Every other type uses its display name from PLSQLTypes.
                default:
                    return GetPLSQLType(classType);
            }
        }

		#endregion
	}
    #endregion
}
namespace Quest.Toad.Oracle.Debugger
{
    #region Public class JdwpLocalVariable
    /// <summary>
    /// Describes one local variable of a method: its slot, the code range where it is valid, and
    /// its type signature. The type tag is resolved lazily.
    /// </summary>
    internal sealed class JdwpLocalVariable
    {
        #region Constructor(s)
        public JdwpLocalVariable() { }

        /// <summary>
        /// The debugger passed here is used only when TypeTag has to fetch an unknown class; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public JdwpLocalVariable(JdwpTcpDebugger debugger, String name, String typeSignature, int slot, long codeIndex, long length)
        {
            this.debugger = debugger;
            this.name = name;
            this.typeSignature = typeSignature;
            this.slot = slot;
            this.codeIndex = codeIndex;
            this.length = length;
        }

        #endregion
        #region Instance Properties
        internal String Name
        {
            get { return name; }
        }
        internal String TypeSignature
        {
            get { return typeSignature; }
        }
        internal int Slot
        {
            get { return slot; }
            set { this.slot = value; }
        }
        internal long CodeIndex
        {
            get { return codeIndex; }
        }
        internal long Length
        {
            get { return length; }
        }
        internal byte TypeTag
        {
            get
            {
                // Zero means the tag has not been resolved yet.
                if (typeTag == 0)
                {
                    JdwpVMClass typeClass = JdwpHelper.FindClass(this.typeSignature);
                    if (typeClass == null)
                    {
                        // On a cache miss, the debugger is asked for classes with this signature,
                        // and the shared list is searched again.
                        debugger.GetClassesBySignature(this.typeSignature);
                        typeClass = JdwpHelper.FindClass(this.typeSignature);
                    }
                    if (typeClass != null)
                    {
                        // The found tag is cached, so later reads skip the lookup.
                        this.typeTag = typeClass.RefTypeTag;
                    }
                    else
                    {
                        // Nothing is cached here, so the next read tries the lookup again.
                        return JdwpHelper.JDWP_TYPETAG_CLASS;
                    }
                }
                return this.typeTag;
            }
            set 
            { 
                this.typeTag = value; 
            }
        }
        #endregion
        #region Instance Variables
        private JdwpTcpDebugger debugger;
        private String name;
        private String typeSignature;
        private int slot;
        private long codeIndex;
        private long length;
        private byte typeTag;
        #endregion
    }
    #endregion
}
namespace Quest.Toad.Oracle.Debugger
{
    #region Public class JdwpMethodLine
    /// <summary>
    /// Immutable pairing of a bytecode index with the source line that starts there.
    /// </summary>
    public class JdwpMethodLine
    {   
        #region Public Constructor(s)
        public JdwpMethodLine(long lineCodeIndex, long lineNumber)
        {
            this.lineCodeIndex = lineCodeIndex;    
            this.lineNumber = lineNumber;
        }
        #endregion

        #region Public Properties
        public long LineCodeIndex
        {
            get { return this.lineCodeIndex; }
        }
        public long LineNumber
        {
            get { return this.lineNumber; }
        }
        #endregion

        #region Fields...
        private long lineCodeIndex;
        private long lineNumber;
        #endregion
    }
    #endregion
}
namespace Quest.Toad.Oracle.Debugger
{
	#region Public class JdwpReferenceField
	/// <summary>
	/// Describes a field of a reference type by its target ID, name, signature and modifier bits.
	/// JdwpReferenceMethod reuses the same shape for methods.
	/// </summary>
	internal class JdwpReferenceField
	{
		#region Constructor(s)
        public JdwpReferenceField() { }

        public JdwpReferenceField(long id, String name, String signature, long modBits)
		{
            this.id = id;
            this.name = name;
            this.signature = signature;
            this.modBits = modBits;
		}
		#endregion
		#region Instance Properties
		internal long Id
		{
            get { return this.id; }
            set { this.id = value; }
        }
        internal String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        internal String Signature
        {
            get { return this.signature; }
            set { this.signature = value; }
        }
        internal long ModBits
        {
            get { return this.modBits; }
            set { this.modBits = value; }
        }
		#endregion
	    #region Instance Variables
	    private long id;
	    private string name;
	    private string signature;
	    private long modBits;
	    #endregion
	}
	#endregion
	#region Public class JdwpReferenceFieldValue
	/// <summary>
	/// A value read from the target, paired with the tag that says how to interpret Value.
	/// </summary>
	internal sealed class JdwpReferenceFieldValue
	{
		#region Constructor(s)
        public JdwpReferenceFieldValue() { }
        public JdwpReferenceFieldValue(byte typeTag, object value)
		{
			this.typeTag = typeTag;
			this.value = value;
		}
		#endregion
		#region Instance Properties
		public byte TypeTag
		{
			get { return this.typeTag; }
			set { this.typeTag = value; }
		}
		public Object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
		#endregion
		#region Instance Variables
        private byte typeTag;
        private object value;
		#endregion
	}
	#endregion
	#region Public class JdwpReferenceMethod
	/// <summary>
	/// Adds no members; it exists only to tell methods apart from fields by type.
	/// </summary>
	internal sealed class JdwpReferenceMethod : JdwpReferenceField
    {
        #region Constructor(s)
        public JdwpReferenceMethod() { }
        public JdwpReferenceMethod(long id, string name, string signature, long modBits)
            : base(id, name, signature, modBits)
        {
        }
        #endregion
    }
    #endregion
}
namespace Quest.Toad.Oracle.Debugger
{
	#region Public class JdwpSlotValue
	/// <summary>
	/// A local variable's value; the tag is fixed when the object is built, while the value can be
	/// replaced within the assembly.
	/// </summary>
	public sealed class JdwpSlotValue
	{
		#region Constructor(s)
		public JdwpSlotValue(byte typeTag, Object refValue) 
		{
			this.typeTag = typeTag;
			this.refValue = refValue;
		}
		#endregion
		#region Instance Properties
		public byte TypeTag
		{get { return this.typeTag; }}
		internal Object RefValue
		{
			get { return this.refValue; }
			set { this.refValue = value; }
		}
		#endregion
		#region Instance Variables
		private byte typeTag;
		private Object refValue;
		#endregion
	}
	#endregion
}

namespace Quest.Toad.Oracle.Debugger
{
    #region JdwpSourceLine class
    /// <summary>
    /// The constructor keeps the class ID it is given.
    /// </summary>
    internal sealed class JdwpSourceLine
    {

        #region Constructor
        public JdwpSourceLine(List<JdwpSourceLine> list, long lineCodeIndex, 
            long lineNumber, long classId, long methodId)
        {
            this.classId = classId;
        }
        #endregion

        public override string ToString()
        {
            // Returns the default text for the object, its type name.
            return base.ToString();
        }

        #region Private fields

        private long classId;
        #endregion
    }
    #endregion JdwpSourceLine class
}
