/*
 * Implements the debugger side of a JDWP session over TCP. It listens on a local port, accepts the
 * target VM's connection, checks the handshake, and then exchanges binary command, reply and event
 * packets. Each request method builds a payload in a DataStream, and SendRequest frames it with a
 * header and a fresh packet id. The caller then blocks on a named wait handle until a receiver
 * thread matches a reply to that id, or until the socket timeout passes. Receiver threads form a
 * chain that reads one packet each: replies go through the pending tables to the waiting sender,
 * and event packets are decoded one at a time and raised as this class's events. Identifier widths
 * come from one IDSizes query that CheckSizes caches, and many requests return empty defaults once
 * the VM has reported its death.
 */
using Quest.Toad.Debugger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using OutputCategory = Quest.Toad.Notification.OutputEventArgs.OutputCategory;
using Quest.Toad.Oracle.Debugger.Enums;
using Quest.Toad.Oracle.Debugger.EventArgs;
using ExceptionEventArgs = Quest.Toad.Oracle.Debugger.EventArgs.ExceptionEventArgs;
using Quest.Toad.Oracle.Debugger.Exceptions;
using Quest.Toad.Plugin;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Debugger
{
    /// <summary>
    /// One instance owns one listener, one accepted socket, its chain of receiver threads and its
    /// own packet-id counter. Its wait-handle names carry a new Guid prefix, so two instances in
    /// one process open different handles for the same packet id.
    /// </summary>
    internal sealed class JdwpTcpDebugger
    {
        #region Fields and PropertiesPublic

        /// <summary>
        /// Class patterns sent as exclusion modifiers with event and step requests, so the VM does
        /// not report events from runtime and library packages. A JDWP pattern is either an exact
        /// name or has one '*' at its start or end. So "java.*" covers classes inside the package,
        /// while "java" matches only a class of exactly that name. The array holds 22 entries, and
        /// its Length is written as the modifier count wherever the patterns are sent.
        /// </summary>
        internal string[] excludedClasses =
        {
            "java",
            "java.*",
            "javax",
            "javax.*",
            "sun",
            "sun.*",
            "sunw",
            "sunw.*",
            "com.oracle",
            "com.oracle.*",
            "com.visigenic",
            "com.visigenic.*",
            "com.inprise",
            "com.inprise.*",
            "netscape",
            "netscape.*",
            "com.sun",
            "com.sun.*",
            "oracle",
            "oracle.*",
            "org",
            "org.*"
        };

        #endregion

        #region Events

        /// <summary>
        /// These events are raised from ProcessVMEvent on a receiver thread, not on the thread that
        /// started the session. Handlers may send requests of their own, because the next receiver
        /// thread is started before the current packet is processed, so replies are still read
        /// while a handler waits.
        /// </summary>
        [field: NonSerialized]
        internal event JdwpDebugEventDelegate StartDebug;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate EndDebug;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate SingleStep;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate Breakpoint;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate Exception;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate ThreadStart;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate ThreadEnd;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate ClassPrepare;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate ClassUnload;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate MethodEntry;

        [field: NonSerialized]
        internal event JdwpDebugEventDelegate MethodExit;

        /// <summary>
        /// DisconnectUIEvents does not clear this event, unlike the others; the constructor sets it
        /// to null.
        /// </summary>
        [field: NonSerialized]
        internal event JdwpDebugEventDelegate FatalError;

        #endregion

        #region FieldsPrivate

        /// <summary>
        /// The 14 ASCII bytes exchanged before any packet; ValidateHandshake sizes its receive
        /// buffer from this string's length.
        /// </summary>
        private const string handshakeString = "JDWP-Handshake";
        private TcpListener tcpListener;
        /// <summary>
        /// Set by StartListener only after a successful Start, so it keeps its earlier value (0 at
        /// first) when every port in the range is busy.
        /// </summary>
        private int listeningPort;
        private readonly ManualResetEvent clientConnected = new ManualResetEvent(false);
        /// <summary>
        /// Set by the listener thread once a listener is running or binding has failed, so
        /// StartRestartListener returns in both cases.
        /// </summary>
        private readonly ManualResetEvent listenerStarted = new ManualResetEvent(false);
        private Thread listenerThread;
        /// <summary>
        /// Each receiver thread overwrites this when it starts its successor, so the field refers
        /// to the newest receiver in the chain.
        /// </summary>
        private Thread receiverThread;
        private readonly EventWaitHandle receiverWait = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Serializes CheckSizes, so concurrent first requests send a single IDSizes query and all
        /// of them see the same widths.
        /// </summary>
        private readonly object criticalSetup = new object();
        /// <summary>
        /// Starts signaled and resets itself after each wait, acting as a lock around
        /// ProcessVMEvent: one event packet is decoded and dispatched at a time, even though each
        /// packet arrives on its own receiver thread.
        /// </summary>
        private readonly EventWaitHandle processVMEvent = new EventWaitHandle(true, EventResetMode.AutoReset);
        /// <summary>
        /// Holds every Worker in flight, both each receiver's and each sender's; CreateWorker adds
        /// them and finally blocks remove them when their exchange ends.
        /// </summary>
        private readonly List<Worker> workerList = new List<Worker>();
        /// <summary>
        /// GetNextRequestId hands out this value and increments it atomically, so packet ids begin
        /// at 10 and rise by one per request.
        /// </summary>
        private int nextRequestId = 10;
        /// <summary>
        /// A new Guid in "N" format for each instance; GetEventName joins it with a packet id to
        /// name that request's wait handle.
        /// </summary>
        private readonly string eventNamePrefix = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Holds 0 or 1 as an int so Interlocked.Exchange can set it from the event thread. It
        /// becomes 1 on a VM death event, after which many requests return defaults without
        /// sending. A VM start event and CleanupStart set it back to 0.
        /// </summary>
        private int isDisposeVMSent;
        private IPAddress localIpAddress;
        /// <summary>
        /// The one accepted connection. Every request and every receiver thread use it; it is null
        /// before a connection is accepted and after CloseSocket.
        /// </summary>
        private Socket clientSocket;
        /// <summary>
        /// Both tables are keyed by packet id and guarded by locking pendingSendTable. A request
        /// sits in pendingSendTable from just before its bytes are sent. When its reply arrives,
        /// UpdatePending moves the reply Worker into pendingReceiveTable, where RemovePending takes
        /// it out for the waiting caller.
        /// </summary>
        private readonly Hashtable pendingSendTable = new Hashtable();
        private readonly Hashtable pendingReceiveTable = new Hashtable();
        /// <summary>
        /// Starts true, becomes false only when ValidateHandshake succeeds, and is set true again
        /// by CloseSocket; CheckConnection throws while it is true.
        /// </summary>
        private bool isDisconnected = true;
        private bool logging;

        /// <summary>
        /// Maps the VM-assigned request id of each step request to the ExecutionState it was made
        /// for, so a later step event can report which kind of step finished. It is cleared
        /// whenever the VM starts.
        /// </summary>
        private SortedList<int, ExecutionState> stepRequestLink = new SortedList<int, ExecutionState>();

        private bool isPendingRequest;
        /// <summary>
        /// The byte widths of field, method, object, reference type and frame identifiers, read
        /// once from the VM by CheckSizes. Every identifier in a payload is written and read at one
        /// of these widths, so CheckSizes must run before any identifier is handled.
        /// </summary>
        private bool sizesChecked;
        private int sizeFieldId;
        private int sizeMethodId;
        private int sizeObjectId;
        private int sizeRefTypeId;
        private int sizeFrameId;

        /// <summary>
        /// Messages localized through Global.GetString; the {0} placeholders are filled by
        /// string.Format, SendOutput or Log.
        /// </summary>
        private readonly string ERR_NOT_CONNECTED_TO_VM = Global.GetString("Not connected to the target VM");
        private readonly string LISTENER_START_ERROR = Global.GetString("Error starting client listener");
        private readonly string LISTENER_CONFIG_ERROR = Global.GetString("Unable configure tcp listener.\r\nThe localhost has no entries in DNS address list");
        private readonly string LISTENING_MESSAGE_1 = Global.GetString("Client listening on port {0}");
        private readonly string CONNECTED_MESSAGE_1 = Global.GetString("Debugger connected on port {0}");
        private readonly string REQUEST_RETURNED_NO_DATA = Global.GetString("Request returned no data");
        private readonly string REQUEST_RETURNED_NO_PACKET = Global.GetString("Request failed to receive a reply packet");
        private readonly string REPLY_RECEIVED_NO_MATCHING_SEND = Global.GetString("Received a reply packet and could not locate matching sent packet.");
        private readonly string ERR_UNKNOWN_TYPE_TAG_1 = Global.GetString("Unknown type tag encounterd when retrieving field values ({0})");
        private readonly string ERR_UNSUPPORTED_TYPE_TAG_1 = Global.GetString("Unsupported data type ({0})");
        internal readonly string COMPLEX_VALUE_NAME = Global.GetString("ComplexValue");
        internal readonly string ERR_UNABLE_TO_SET_VALUE_1 = Global.GetString("Server unable to set value for {0}.");

        /// <summary>
        /// The byte size of the marshalled header struct. It is used to read the header off the
        /// socket, and DataCheck uses it to tell a reply with a body from a bare header.
        /// </summary>
        private readonly int sizeOfHeaderPacket = Marshal.SizeOf(typeof(JdwpPacketHeader));
        /// <summary>
        /// The shared settings that supply the port range or single port, socket buffer size, reply
        /// timeout and the standard-class exclusion switch.
        /// </summary>
        private readonly JdwpDebuggerSettings settings;
        private readonly string outputCategory;

        #endregion

        #region Constructors

        /// <summary>
        /// Picks the local address to listen on from the machine's own DNS entry, taking the last
        /// address in the list. A host with no addresses makes the constructor throw
        /// InformationException, so no instance exists without an address to bind.
        /// </summary>
        internal JdwpTcpDebugger(string outputCategory, bool logging)
        {
            this.settings = JdwpDebuggerSettings.Instance;
            this.outputCategory = outputCategory;
            var entry = Dns.GetHostEntry(Environment.MachineName);
            if (entry.AddressList.Length == 0)
            {
                throw new InformationException(this.LISTENER_CONFIG_ERROR);
            }
            localIpAddress = entry.AddressList[entry.AddressList.Length - 1];
            this.logging = logging;
            stepRequestLink = new SortedList<int, ExecutionState>();
            FatalError = null;
        }

        #endregion

        #region MethodsPublic

        /// <summary>
        /// Ends the session. It shuts down both directions, closes the socket, marks the debugger
        /// disconnected so later requests throw in CheckConnection, and stops the listener. A
        /// second call finds the socket null and only repeats the flag and listener steps.
        /// </summary>
        internal void CloseSocket()
        {
            if (clientSocket != null)
            {
                clientSocket.Shutdown(SocketShutdown.Both);
                // The argument is a timeout in seconds for sending data that is still queued
                // before the socket closes.
                clientSocket.Close(5);
                clientSocket = null;
            }
            this.isDisconnected = true;
            CloseListener();
        }

        /// <summary>
        /// Stops accepting new connections; a socket that was already accepted stays open.
        /// </summary>
        internal void CloseListener()
        {
            if (tcpListener != null)
            {
                tcpListener.Stop();
                tcpListener = null;
            }
        }

        /// <summary>
        /// Sends a VM Dispose only while a handshake has succeeded and a socket exists, so a call
        /// after CloseSocket or before a connection does nothing.
        /// </summary>
        internal void StopDebugger()
        {
            if (!this.isDisconnected && clientSocket != null)
            {
                DisposeVM();
            }
        }

        /// <summary>
        /// Tears down any earlier connection, then starts a new listener thread and blocks until
        /// that thread reports either a bound port or a failed bind. ListeningPort can be read once
        /// this returns. The listener thread keeps running afterwards, blocked in the accept until
        /// the VM connects.
        /// </summary>
        internal void StartRestartListener()
        {
            CleanupStart();
            listenerStarted.Reset();
            listenerThread = Plugin.Plugin.CreateThread(ThreadStartListener);
            listenerThread.Start();
            listenerStarted.WaitOne(); // wait for the listener to be started
        }

        internal int ListeningPort
        { get { return this.listeningPort; } }

        /// <summary>
        /// Asks the VM for its version data. The reply holds a description string, the major and
        /// minor version ints, a version string and a name string, and they must be read in exactly
        /// this order because the stream has no field markers. After VM death every output is zero
        /// or empty and nothing is sent.
        /// </summary>
        internal void GetVMVersion(out int major, out int minor, out string version, out string name)
        {
            this.CheckConnection();
            if (this.isDisposeVMSent == 1)
            {
                major = minor = 0;
                version = name = string.Empty;
                return;
            }
            Worker state;
            SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.VersionNumbers, null, out state);
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream reader = new DataStream(state))
            {
                // The description string is read only to move past it; it is not returned.
                reader.ReadString();
                major = reader.ReadInt();
                minor = reader.ReadInt();
                version = reader.ReadString();
                name = reader.ReadString();
            }
        }

        /// <summary>
        /// Sends EventRequest.Set for one event kind. The payload is the kind byte, the suspend
        /// policy byte and the modifier count. That count is followed by one class pattern modifier
        /// per excluded class when the shared ExcludeStandardClasses setting is on; otherwise the
        /// count is 0. Only the error code of the reply is checked, and the new request id is not
        /// read.
        /// </summary>
        internal void RegisterEvent(EventKindType eventKind, byte suspendPolicy, bool excludeStandardClasses)
        {
            if (this.logging)
            {
                Log("RegisterEvent Kind:{0}, SP:{1}, ExcludeStd:{2}", eventKind, suspendPolicy, excludeStandardClasses);
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteByte((byte)eventKind);
                data.WriteByte(suspendPolicy);
                if (this.settings.ExcludeStandardClasses)
                {
                    data.WriteInt(this.excludedClasses.Length);
                    this.WriteExcludeClassesEvents(data);
                }
                else
                {
                    data.WriteInt(0);
                }
                SendRequest((byte)CommandSetType.EventRequest, (byte)EventRequestCommandType.Set, data, out state);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// Cancels an earlier event request by the id the VM returned from Set; the kind must be
        /// the same kind the request was made for.
        /// </summary>
        internal void ClearEvent(EventKindType eventKind, int requestId)
        {
            if (this.logging)
            {
                Log("ClearEvent Kind:{0}, RequestId:{1}", eventKind, requestId);
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteByte((byte)eventKind);
                data.WriteInt(requestId);
                SendRequest((byte)CommandSetType.EventRequest, (byte)EventRequestCommandType.Clear, data, out state);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// Replaces the contents of the shared JdwpHelper.VMClasses collection with every class the
        /// VM has loaded. Each record is a type tag byte, a reference type id, a signature string
        /// and a status int, read in that order. Each record is passed, together with the
        /// collection, to a new JdwpVMClass.
        /// </summary>
        internal void GetAllClasses()
        {
            if (this.logging)
            {
                Log("GetAllClasses");
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.AllClasses, null, out state);
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int classCount = data.ReadInt();
                // Clearing and refilling happen inside one lock, so another thread that takes the
                // same lock never sees a half-built collection.
                lock (JdwpHelper.VMClasses)
                {
                    JdwpHelper.VMClasses.Clear();
                    for (int index = 0; index < classCount; index++)
                    {
                        byte refTypeTag = data.ReadByte();
                        long typeId = data.ReadIdentifier(this.sizeRefTypeId);
                        string signature = data.ReadString();
                        int status = data.ReadInt();
                        var classInfo = new JdwpVMClass(JdwpHelper.VMClasses, refTypeTag, typeId, signature, status);

                        if (this.logging)
                        {
                            Log("VMClass: refTypeTag:{0}, typeId:{1}, signature:{2}, status:{3}", refTypeTag, typeId, signature, status);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as GetAllClasses for threads: the shared VMThreads collection
        /// is cleared and refilled under its lock from a count followed by thread object ids.
        /// </summary>
        internal void GetAllThreads()
        {
            if (this.logging)
            {
                Log("GetAllThreads");
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.AllThreads, null, out state);
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int threadCount = data.ReadInt();
                lock (JdwpHelper.VMThreads)
                {
                    JdwpHelper.VMThreads.Clear();
                    for (int index = 0; index < threadCount; index++)
                    {
                        long vmThreadId = data.ReadIdentifier(this.sizeObjectId);
                        var threadInfo = new JdwpVMThread(JdwpHelper.VMThreads, vmThreadId);
                    }
                }
            }
        }

        /// <summary>
        /// Costs one round trip per call and returns an empty string after VM death instead of
        /// throwing.
        /// </summary>
        internal string GetThreadName(long threaId)
        {
            if (this.isDisposeVMSent == 1)
            {
                return string.Empty;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threaId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ThreadReference, (byte)ThreadReferenceCommandType.Name, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadString();
            }
        }

        /// <summary>
        /// Returns the thread status and suspend status ints exactly as the VM sends them; after VM
        /// death the result is a default JdwpThreadStatus with nothing sent.
        /// </summary>
        internal JdwpThreadStatus GetThreadStatus(long threadId)
        {
            if (this.isDisposeVMSent == 1)
            {
                return new JdwpThreadStatus();
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ThreadReference, (byte)ThreadReferenceCommandType.Status, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                JdwpThreadStatus result = new JdwpThreadStatus();

                result.ThreadId = threadId;
                result.ThreadStatus = data.ReadInt();
                result.SuspendStatus = data.ReadInt();
                return result;
            }
        }

        /// <summary>
        /// Per JDWP the VM answers with an error for a thread that is not suspended, and ErrorCheck
        /// turns that error into a JdwpException.
        /// </summary>
        internal int GetThreadFrameCount(long threadId)
        {
            if (this.isDisposeVMSent == 1)
            {
                return 0;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ThreadReference, (byte)ThreadReferenceCommandType.FrameCount, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadInt();
            }
        }

        /// <summary>
        /// Fetches stack frames starting at startFrame. Per JDWP the second int is a frame count,
        /// where -1 means all remaining frames. Each record in the reply is a frame id followed by
        /// a location: tag byte, class id, method id and an 8-byte code index, read at the cached
        /// widths.
        /// </summary>
        internal void GetThreadFrames(long threadId, int startFrame, int endFrame, out List<JdwpFrame> frames)
        {
            frames = new List<JdwpFrame>();
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                data.WriteInt(startFrame);
                data.WriteInt(endFrame);
                SendRequest((byte)CommandSetType.ThreadReference, (byte)ThreadReferenceCommandType.Frames, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int countFrames = data.ReadInt();
                for (int index = 0; index < countFrames; index++)
                {
                    JdwpLocation location;
                    location = new JdwpLocation();
                    long frameId = data.ReadIdentifier(this.sizeFrameId);
                    location.TypeTag = data.ReadByte();
                    location.ClassID = data.ReadIdentifier(this.sizeRefTypeId);
                    location.MethodID = data.ReadIdentifier(this.sizeMethodId);
                    location.Index = data.ReadInt64();

                    JdwpFrame frame = new JdwpFrame(frameId, location);
                    frames.Add(frame);
                }
            }
        }

        /// <summary>
        /// For a class without source information the VM answers ABSENT_INFORMATION. That case, and
        /// a missing reply, give an empty string instead of an exception, so an empty result stands
        /// for an unknown file name.
        /// </summary>
        internal string GetSourceFileName(long refTypeId)
        {
            if (this.logging)
            {
                Log("GetSourceFileName {0}", refTypeId);
            }
            if (this.isDisposeVMSent == 1)
            {
                return string.Empty;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(refTypeId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.SourceFile, data, out state);
            }
            // Checked before ErrorCheck, which would otherwise throw for this error code.
            if (state == null || state.ErrorCode == (int)ErrorType.JDWP_ERR_ABSENT_INFORMATION)
            {
                return string.Empty;
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadString();
            }
        }

        /// <summary>
        /// Lists the methods a type declares. Each record is an id, a name, a JNI-style signature
        /// and the modifier bits, read in that order.
        /// </summary>
        internal void GetReferenceMethods(long refTypeId, out List<JdwpReferenceMethod> methods)
        {
            methods = new List<JdwpReferenceMethod>();
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(refTypeId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.Methods, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int count = data.ReadInt();
                for (int index = 0; index < count; index++)
                {
                    JdwpReferenceMethod method = new JdwpReferenceMethod();

                    method.Id = data.ReadIdentifier(this.sizeFieldId);
                    method.Name = data.ReadString();
                    method.Signature = data.ReadString();
                    method.ModBits = data.ReadInt();
                    methods.Add(method);
                }
            }
        }

        /// <summary>
        /// Lists the fields a type declares. Each record is an id, a name, a JNI-style signature
        /// and the modifier bits. The ids returned here are what the field value getters and
        /// setters send.
        /// </summary>
        internal void GetReferenceFields(long refTypeId, out List<JdwpReferenceField> fields)
        {
            fields = new List<JdwpReferenceField>();
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(refTypeId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.Fields, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int count = data.ReadInt();
                for (int index = 0; index < count; index++)
                {
                    JdwpReferenceField field = new JdwpReferenceField();

                    field.Id = data.ReadIdentifier(this.sizeFieldId);
                    field.Name = data.ReadString();
                    field.Signature = data.ReadString();
                    field.ModBits = data.ReadInt();
                    fields.Add(field);
                }
            }
        }

        /// <summary>
        /// Reads the values of a type's static fields. The request lists field ids in order, and
        /// the reply gives one tagged value per field in the same order, so values[i] belongs to
        /// fields[i]. CheckConnection runs before the empty-list test here, so a disconnected
        /// debugger throws even for an empty list.
        /// </summary>
        internal void GetReferenceFieldsValues(long refTypeId, List<JdwpReferenceField> fields,
            out List<JdwpReferenceFieldValue> values)
        {
            this.CheckConnection();
            this.CheckSizes();
            values = new List<JdwpReferenceFieldValue>();
            if (fields.Count == 0)
            {
                return;
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(refTypeId, this.sizeRefTypeId);
                data.WriteInt(fields.Count);
                foreach (JdwpReferenceField refField in fields)
                {
                    data.WriteIdentifier(refField.Id, this.sizeFieldId);
                }
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.GetValues, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int valueCount = data.ReadInt();
                for (int index = 0; index < valueCount; index++)
                {
                    JdwpReferenceFieldValue fieldValue = new JdwpReferenceFieldValue();
                    fieldValue.TypeTag = data.ReadByte();
                    // ReadUntaggedValue may send a request of its own, for String values, while
                    // this reply is still being parsed.
                    fieldValue.Value = ReadUntaggedValue(data, fieldValue.TypeTag);
                    values.Add(fieldValue);
                }
            }
        }

        /// <summary>
        /// Returns the JNI signature of a type, for example "Ljava/lang/String;", or an empty
        /// string after VM death.
        /// </summary>
        internal string GetReferenceTypeSignature(long classId)
        {
            if (this.isDisposeVMSent == 1)
            {
                return string.Empty;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.Signature, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadString();
            }
        }

        /// <summary>
        /// Resumes every thread of the VM; only the error code of the reply is checked.
        /// </summary>
        internal void DoResume()
        {
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            // A socket closed since the connection check makes the resume a silent no-op.
            if (clientSocket == null) { return; }
            Worker state;
            SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.Resume, null, out state);
            ErrorCheck(state);
        }

        /// <summary>
        /// Creates a step request for one thread and returns the request id the VM assigns, or -1
        /// when the VM is gone or no socket is open. The payload is the SingleStep kind,
        /// suspend-all, the modifier count, a Step modifier carrying the thread id, size and depth,
        /// and then one pattern modifier per excluded class. The returned id is linked to
        /// executionState so the matching step event can report which kind of step finished.
        /// </summary>
        internal int DoStep(long lastThreadId, ExecutionState executionState)
        {
            if (this.isDisposeVMSent == 1)
            {
                return -1;
            }
            this.CheckConnection();
            this.CheckSizes();
            if (clientSocket == null)
            {
                return -1;
            }
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteByte((byte)EventKindType.SingleStep);
                data.WriteByte((byte)SuspendPolicyType.All);
                data.WriteInt(1 + this.excludedClasses.Length);  // one step modifier plus one per excluded class
                data.WriteByte((byte)ModifierKindType.Step);

                data.WriteIdentifier(lastThreadId, this.sizeObjectId);
                // This is the step size; in JDWP 1 is LINE, so the step stops at the next source
                // line rather than at the next bytecode.
                data.WriteInt(1);
                // GetStepKind gives a JDWP step depth; an ExecutionState that is not a step maps
                // to byte.MaxValue and is written as the int 255.
                data.WriteInt(GetStepKind(executionState));

                // Writes the 22 pattern modifiers counted above, giving 23 modifiers in all. The
                // count and this loop both follow excludedClasses.Length, so they change together.
                WriteExcludeClassesEvents(data);

                SendRequest((byte)CommandSetType.EventRequest, (byte)EventRequestCommandType.Set, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int requestId = data.ReadInt();
                // Writes to the log only when logging is on, because Log returns at once
                // otherwise.
                Log("DoStep RequestId:{0} ExecutionState:{1}", requestId, executionState);
                this.RegisterStepKind(requestId, executionState);
                return requestId;
            }
        }

        /// <summary>
        /// Asks the VM to suspend all threads on exceptions. Per JDWP, the ExceptionOnly modifier
        /// with reference type id 0 covers every exception class, and both the caught and uncaught
        /// flags are set. Returns the request id, or 0 after VM death. It calls neither
        /// CheckConnection nor CheckSizes, so the identifier widths must already have been loaded
        /// by an earlier request.
        /// </summary>
        internal int SetBreakOnException()
        {
            if (this.isDisposeVMSent == 1)
            {
                return 0;
            }
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteByte((byte)EventKindType.Exception);
                data.WriteByte((byte)SuspendPolicyType.All);
                data.WriteInt(1); // number of event modifiers
                data.WriteByte((byte)ModifierKindType.ExceptionOnly);
                data.WriteIdentifier(0, this.sizeRefTypeId);
                data.WriteByte(1); // caught
                data.WriteByte(1); // uncaught
                SendRequest((byte)CommandSetType.EventRequest, (byte)EventRequestCommandType.Set, data, out state);
                ErrorCheck(state);
            }
            using (DataStream data = new DataStream(state))
            {
                int requestId = data.ReadInt();
                return requestId;
            }
        }

        /// <returns>
        /// Breakpoint token
        /// </returns>
        internal int SetBreakpoint(JdwpLocation location)
        {
            // Sets a suspend-all breakpoint at one exact location and returns the VM's request id,
            // which ClearBreakpoint takes as the token. A result of 0 means no breakpoint exists:
            // either the VM is gone or it answered INVALID_LOCATION.
            if (this.isDisposeVMSent == 1)
            {
                return 0;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteByte((byte)EventKindType.Breakpoint);
                data.WriteByte((byte)SuspendPolicyType.All);
                data.WriteInt(1);
                data.WriteByte((byte)ModifierKindType.LocationOnly);
                data.WriteByte(location.TypeTag);
                data.WriteIdentifier(location.ClassID, this.sizeObjectId);
                data.WriteIdentifier(location.MethodID, this.sizeMethodId);
                data.WriteInt64(location.Index);
                SendRequest((byte)CommandSetType.EventRequest, (byte)EventRequestCommandType.Set, data, out state);
            }
            // Checked before ErrorCheck, so this one error code yields 0 instead of an exception.
            if (state.ErrorCode == (int)ErrorType.JDWP_ERR_INVALID_LOCATION)
            {
                return 0; // this can occur due to optimization or partial loading  ... set the break point but don't check, 
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int requestId = data.ReadInt();
                if (this.logging)
                {
                    Log("SetBreakpoint: Token:{0}, classId:{1}, methodId:{2}, Index:{3}", requestId, location.ClassID,
                        location.MethodID, location.Index);
                }
                return requestId;
            }
        }

        /// <summary>
        /// Goes through ClearEvent, so it does nothing after VM death and throws
        /// JdwpNotConnectedException while disconnected.
        /// </summary>
        internal void ClearBreakpoint(int breakpointToken)
        {
            ClearEvent(EventKindType.Breakpoint, breakpointToken);
        }

        /// <summary>
        /// Reads a method's line table. The reply starts with the method's first and last code
        /// index, then a count of entries, each an 8-byte code index and an int line number.
        /// Several code indexes can map to the same line.
        /// </summary>
        internal void GetMethodLines(long classId, long methodId, out List<JdwpMethodLine> lines)
        {
            lines = new List<JdwpMethodLine>();

            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeObjectId);
                data.WriteIdentifier(methodId, this.sizeMethodId);
                SendRequest((byte)CommandSetType.Method, (byte)MethodCommandType.LineTable, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                // The first and last code index of the method are read to move past them; they are
                // not returned.
                data.ReadInt64();
                data.ReadInt64();
                int linesCount = data.ReadInt();
                for (int index = 0; index < linesCount; index++)
                {
                    long lineCode = data.ReadInt64();
                    int lineNumber = data.ReadInt();
                    JdwpMethodLine line = new JdwpMethodLine(lineCode, lineNumber);
                    lines.Add(line);
                }
            }
        }

        /// <summary>
        /// Reads a method's variable table. Per variable the reply gives the first code index where
        /// the variable is live, its name, its signature, the length of the live range and its
        /// slot. The slot is what GetLocalVariableValue and SetLocalVariableValues send for that
        /// variable.
        /// </summary>
        internal void GetLocalVariables(long classId, long methodId, out List<JdwpLocalVariable> variables)
        {
            variables = new List<JdwpLocalVariable>();

            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeObjectId);
                data.WriteIdentifier(methodId, this.sizeMethodId);
                SendRequest((byte)CommandSetType.Method, (byte)MethodCommandType.VariableTable, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                // The argument count is read to move past it; it is not returned.
                data.ReadInt();
                int variablesCount = data.ReadInt();
                for (int index = 0; index < variablesCount; index++)
                {
                    long codeIndex = data.ReadInt64();
                    string name = data.ReadString();
                    string signature = data.ReadString();
                    int length = (int)data.ReadInt();
                    int index1 = data.ReadInt();
                    JdwpLocalVariable line = new JdwpLocalVariable(this, name, signature, index1, codeIndex, length);
                    variables.Add(line);
                }
            }
        }

        /// <summary>
        /// Gets the object that 'this' refers to in a frame, together with its type tag. Per JDWP,
        /// static and native frames give object id 0.
        /// </summary>
        internal void GetThisObjectId(long threadId, long frameId, out long thisObjectId, out byte thisTypeTag)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                data.WriteIdentifier(frameId, this.sizeFrameId);
                SendRequest((byte)CommandSetType.StackFrame, (byte)StackFrameCommandType.ThisObject, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                thisTypeTag = data.ReadByte();
                thisObjectId = data.ReadIdentifier(this.sizeObjectId);
            }
        }

        /// <summary>
        /// Returns the runtime type of an object and its type tag, which may be a subclass of the
        /// declared type.
        /// </summary>
        internal void GetObjectReferenceType(long objectId, out long referenceType, out byte typeTag)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(objectId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ObjectReference, (byte)ObjectReferenceCommandType.ReferenceType, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                typeTag = data.ReadByte();
                referenceType = data.ReadIdentifier(this.sizeRefTypeId);
            }
        }

        /// <summary>
        /// Reports whether the VM has garbage collected the object. The id of a collected object
        /// makes further requests about that object fail with an error.
        /// </summary>
        internal bool IsCollected(long objectId)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(objectId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ObjectReference, (byte)ObjectReferenceCommandType.IsCollected, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadBool();
            }
        }

        /// <summary>
        /// The instance counterpart of GetReferenceFieldsValues: the request and reply layouts are
        /// the same, but the request is keyed by object id. An empty field list returns before
        /// CheckConnection, so that case does not throw while disconnected.
        /// </summary>
        internal void GetObjectFieldsValues(long objectId, List<JdwpReferenceField> fields,
            out List<JdwpReferenceFieldValue> values)
        {
            values = new List<JdwpReferenceFieldValue>();
            if (fields.Count == 0)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(objectId, this.sizeObjectId);
                data.WriteInt(fields.Count);
                foreach (JdwpReferenceField refField in fields)
                {
                    data.WriteIdentifier(refField.Id, this.sizeFieldId);
                }
                SendRequest((byte)CommandSetType.ObjectReference, (byte)ObjectReferenceCommandType.GetValues, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int valueCount = data.ReadInt();
                for (int index = 0; index < valueCount; index++)
                {
                    JdwpReferenceFieldValue fieldValue = new JdwpReferenceFieldValue();
                    fieldValue.TypeTag = data.ReadByte();
                    fieldValue.Value = ReadUntaggedValue(data, fieldValue.TypeTag);
                    values.Add(fieldValue);
                }
            }
        }

        /// <summary>
        /// Returns the superclass type id. Per JDWP the VM answers 0 for java.lang.Object and for
        /// interfaces, so a loop walking the hierarchy can stop at 0.
        /// </summary>
        internal long GetSuperClass(long classId)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ClassType, (byte)ClassTypeCommandType.Superclass, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                long superClassId = data.ReadIdentifier(this.sizeRefTypeId);
                return superClassId;
            }
        }

        /// <summary>
        /// Looks up loaded classes by exact JNI signature, such as "Ljava/lang/String;". Unlike
        /// GetAllClasses it does not clear VMClasses. Each match is passed with the collection to a
        /// new JdwpVMClass, using the signature given here.
        /// </summary>
        internal void GetClassesBySignature(string typeSignature)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteString(typeSignature);
                SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.ClassesBySignature, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int classCount = data.ReadInt();
                for (int index = 0; index < classCount; index++)
                {
                    byte refTypeTag = data.ReadByte();
                    long typeId = data.ReadIdentifier(this.sizeRefTypeId);
                    int status = data.ReadInt();
                    var classInfo = new JdwpVMClass(JdwpHelper.VMClasses, refTypeTag, typeId, typeSignature, status);
                }
            }
        }

        /// <summary>
        /// Returns the object id of the class's Class instance. That is an object id, not a type
        /// id, so it is read at the object width.
        /// </summary>
        internal long GetClassObjectId(long classId)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeRefTypeId);
                SendRequest((byte)CommandSetType.ReferenceType, (byte)ReferenceTypeCommandType.ClassObject, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadIdentifier(this.sizeObjectId);
            }
        }

        /// <summary>
        /// Sends VirtualMachine.Dispose without waiting for a reply. Only CheckConnection guards
        /// it, so a call while disconnected throws JdwpNotConnectedException.
        /// </summary>
        internal void DisposeVM()
        {
            this.CheckConnection();
            Worker state;
            SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.Dispose, null, out state, true);
        }

        /// <summary>
        /// Asks the VM to exit with the given code without waiting for a reply. The Worker given to
        /// ErrorCheck is non-null only if a reply arrived before RemovePending ran, and ErrorCheck
        /// ignores null. ProcessState also calls this when decoding an event fails.
        /// </summary>
        internal void TerminateVM(int exitCode)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteInt(exitCode);
                SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.Exit, data, out state, true);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// Creates a string in the target VM and returns its object id; WriteUntaggedValue uses it
        /// to turn a .NET string into a value the VM can store.
        /// </summary>
        internal long CreateString(string value)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteString(value);
                SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.CreateString, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadIdentifier(this.sizeObjectId);
            }
        }

        /// <summary>
        /// Sets static fields. fields and values are parallel lists: entry i of values holds the
        /// tag and value for field i. If values is shorter than fields, the List indexer throws
        /// ArgumentOutOfRangeException while the payload is being built, before anything is sent.
        /// Values are written untagged because the VM knows each field's type.
        /// </summary>
        internal void SetValues(long classId, List<JdwpReferenceField> fields, List<JdwpReferenceFieldValue> values)
        {
            if (fields.Count == 0)
            {
                return;
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(classId, this.sizeRefTypeId);
                data.WriteInt(fields.Count);
                for (int index = 0; index < fields.Count; index++)
                {
                    data.WriteIdentifier(fields[index].Id, this.sizeFieldId);
                    // A String value sends a CreateString request while this payload is still
                    // being built; that nested request gets its own packet id and wait handle.
                    WriteUntaggedValue(data, values[index].TypeTag, values[index].Value);
                }
                SendRequest((byte)CommandSetType.ClassType, (byte)ClassTypeCommandType.SetValues, data, out state);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// The instance counterpart of SetValues: the payload is keyed by object id, and it keeps
        /// the same parallel-list rule for fields and values.
        /// </summary>
        internal void SetObjectFieldsValues(long objectId, List<JdwpReferenceField> fields, List<JdwpReferenceFieldValue> values)
        {
            if (fields.Count == 0)
            {
                return;
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(objectId, this.sizeObjectId);
                data.WriteInt(fields.Count);
                for (int index = 0; index < fields.Count; index++)
                {
                    data.WriteIdentifier(fields[index].Id, this.sizeFieldId);
                    WriteUntaggedValue(data, values[index].TypeTag, values[index].Value);
                }
                SendRequest((byte)CommandSetType.ObjectReference, (byte)ObjectReferenceCommandType.SetValues, data, out state);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// Reads the values of locals in one frame. It returns an empty list without any traffic
        /// for an empty variable list or after VM death. Each value in the reply is tagged, and the
        /// tag is kept in the JdwpSlotValue along with the value.
        /// </summary>
        internal void GetLocalVariableValue(long threadId, long frameId, List<JdwpLocalVariable> variables,
            out List<JdwpSlotValue> values)
        {
            values = new List<JdwpSlotValue>();
            if (variables.Count == 0)
            {
                return;
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                data.WriteIdentifier(frameId, this.sizeFrameId);
                data.WriteInt(variables.Count);
                foreach (JdwpLocalVariable variable in variables)
                {
                    data.WriteInt(variable.Slot);
                    // The Object tag is written for every slot, and the reply's own tag for each
                    // value is read below.
                    data.WriteByte((byte)TagType.Object);
                }
                SendRequest((byte)CommandSetType.StackFrame, (byte)StackFrameCommandType.GetValues, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int valueCount = data.ReadInt();
                for (int index = 0; index < valueCount; index++)
                {
                    byte typeTag = data.ReadByte();
                    // A String-tagged value sends one more request to fetch its text.
                    object value = ReadUntaggedValue(data, typeTag);
                    JdwpSlotValue slotValue = new JdwpSlotValue(typeTag, value);
                    values.Add(slotValue);
                }
            }
        }

        /// <summary>
        /// Writes locals in one frame. values must be at least as long as variables, and the two
        /// are matched by index. The RefValue of each JdwpSlotValue is what gets written.
        /// </summary>
        internal void SetLocalVariableValues(long threadId, long frameId, List<JdwpLocalVariable> variables, List<JdwpSlotValue> values)
        {
            if (variables.Count == 0)
            {
                return;
            }
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(threadId, this.sizeObjectId);
                data.WriteIdentifier(frameId, this.sizeFrameId);
                data.WriteInt(variables.Count);
                for (int index = 0; index < variables.Count; index++)
                {
                    data.WriteInt(variables[index].Slot);
                    // Stack frame values are sent tagged, with the tag byte first and then the
                    // bare value, unlike field values, which are sent untagged.
                    data.WriteByte(values[index].TypeTag);
                    WriteUntaggedValue(data, values[index].TypeTag, values[index].RefValue);
                }
                SendRequest((byte)CommandSetType.StackFrame, (byte)StackFrameCommandType.SetValues, data, out state);
            }
            ErrorCheck(state);
        }

        /// <summary>
        /// Returns the element count of an array object.
        /// </summary>
        internal int GetArrayLength(long arrayId)
        {
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(arrayId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.ArrayReference, (byte)ArrayReferenceCommandType.Length, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                int length = data.ReadInt();
                return length;
            }
        }

        /// <summary>
        /// Reads a region of an array. The reply gives the element tag once, then a count. When the
        /// element tag is an object type, each value carries its own tag; primitive values are
        /// untagged and take the array's tag. Example: a region of 3 from an int array arrives as
        /// the int tag, the count 3, then three bare ints.
        /// </summary>
        internal void GetArrayValues(long arrayId, int firstIndex, int length, out List<JdwpReferenceFieldValue> values)
        {
            values = new List<JdwpReferenceFieldValue>();
            if (this.isDisposeVMSent == 1)
            {
                return;
            }
            this.CheckConnection();
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(arrayId, this.sizeObjectId);
                data.WriteInt(firstIndex);
                data.WriteInt(length);
                SendRequest((byte)CommandSetType.ArrayReference, (byte)ArrayReferenceCommandType.GetValues, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                byte arrayType = data.ReadByte();
                int valueCount = data.ReadInt();
                for (int index = 0; index < valueCount; index++)
                {
                    JdwpReferenceFieldValue fieldValue = new JdwpReferenceFieldValue();
                    // JdwpHelper.IsObjectTypeTag decides which element tags mean that each value
                    // carries its own tag.
                    if (JdwpHelper.IsObjectTypeTag(arrayType))
                    {
                        fieldValue.TypeTag = data.ReadByte();
                    }
                    else
                    {
                        fieldValue.TypeTag = arrayType;
                    }
                    fieldValue.Value = ReadUntaggedValue(data, fieldValue.TypeTag);
                    values.Add(fieldValue);
                }
            }
        }

        /// <summary>
        /// Wakes every caller still waiting for a reply by opening and setting its named handle,
        /// then forgets every pending send. A woken caller whose reply has not arrived gets null
        /// from RemovePending, and its DataCheck then throws JdwpNullStateException.
        /// </summary>
        internal void ClearPendingRequests()
        {
            lock (this.pendingSendTable)
            {
                this.Log("ClearPendingRequests");
                foreach (Worker sendState in this.pendingSendTable.Values)
                {
                    try
                    {
                        this.Log("  GetHandle {0}", this.GetEventName(sendState.RequestId));
                        // OpenExisting finds the handle that SendRequestInternal created under the
                        // same name while its owner still holds it open; a handle that is already
                        // closed raises the exception caught below.
                        var sendHandle = EventWaitHandle.OpenExisting(this.GetEventName(sendState.RequestId));
                        if (sendHandle != null)
                        {
                            this.Log("  ClearHandle {0}", this.GetEventName(sendState.RequestId));
                            sendHandle.Set();
                            sendHandle.Close();
                        }
                    }
                    catch (WaitHandleCannotBeOpenedException)
                    {
                    }
                }
                // Entries are removed even when their handle could not be opened.
                pendingSendTable.Clear();
            }
        }

        /// <summary>
        /// Drops the subscribers of every event except FatalError, so packets that still arrive are
        /// decoded but reach no handler.
        /// </summary>
        internal void DisconnectUIEvents()
        {
            this.StartDebug = null;
            this.EndDebug = null;
            this.SingleStep = null;
            this.Breakpoint = null;
            this.Exception = null;
            this.ThreadStart = null;
            this.ThreadEnd = null;
            this.ClassPrepare = null;
            this.ClassUnload = null;
            this.MethodEntry = null;
            this.MethodExit = null;
        }

        #endregion

        #region MethodsPrivate

        /// <summary>
        /// Sends a message to the notification output under this debugger's category and copies it
        /// to the log when logging is on. The message is used as a format string only when
        /// arguments are given, so literal braces in a message without arguments are not parsed as
        /// placeholders.
        /// </summary>
        internal void SendOutput(String message, params object[] args)
        {
            if (args != null && args.Length != 0)
            {
                NotificationManager.SendOutput(this, new OutputCategory(this.outputCategory), string.Format(message, args));
            }
            else
            {
                NotificationManager.SendOutput(this, new OutputCategory(this.outputCategory), message);
            }
            if (logging)
            {
                Log(message, args);
            }
        }

        /// <summary>
        /// Appends a line to JdwpDebugger.log1 under JdwpDebugger.logSync, a lock shared with other
        /// code that uses those logs. Any exception from the append, such as a placeholder with no
        /// matching argument, is caught, so a logging error does not end a debugger thread.
        /// </summary>
        private void Log(string message, params object[] args)
        {
            if (!logging)
            {
                return;
            }
            if (args != null && args.Length != 0)
            {
                lock (JdwpDebugger.logSync)
                {
                    try
                    {
                        JdwpDebugger.log1.AppendFormat(message, args);
                        JdwpDebugger.log1.AppendLine();

                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                lock (JdwpDebugger.logSync)
                {
                    try
                    {
                        JdwpDebugger.log1.AppendLine(message);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Works like Log but writes to log2, which receives the sent and received packet header
        /// traces and the outcomes of reply waits.
        /// </summary>
        private void LogRequest(string message, params object[] args)
        {
            if (!logging)
            {
                return;
            }
            if (args != null && args.Length != 0)
            {
                lock (JdwpDebugger.logSync)
                {
                    try
                    {
                        JdwpDebugger.log2.AppendFormat(message, args);
                        JdwpDebugger.log2.AppendLine();
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                lock (JdwpDebugger.logSync)
                {
                    try
                    {
                        JdwpDebugger.log2.AppendLine(message);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// thread entry for the listener thread
        /// </summary>
        private void ThreadStartListener()
        {
            // Reuses a listener left over from an earlier run when one exists; otherwise
            // StartListener binds a new port. listenerStarted is set on every path, so
            // StartRestartListener can return.
            lock (this.listenerThread)
            {
                if (tcpListener != null)
                {
                    try
                    {
                        tcpListener.Start();
                        listenerStarted.Set();
                    }
                    catch (SocketException)
                    {
                        // A listener that fails to start again is dropped, so a fresh port is
                        // searched for below.
                        tcpListener = null;
                    }
                }
                clientConnected.Reset();
                if (tcpListener == null)
                {
                    try
                    {
                        StartListener();
                    }
                    catch (Exception e)
                    {
                        Log(e.Message);
                    }
                    finally
                    {
                        listenerStarted.Set();
                    }
                }
                // Blocks until the VM connects. Any failure here is caught and dropped, including
                // a missing listener when no port could be bound, an accept error and a failed
                // handshake. In those cases no receiver starts and isDisconnected stays true until
                // StartRestartListener is called again.
                try
                {
                    clientSocket = tcpListener.AcceptSocket();

                    // Both socket buffers take the configured settings.SocketBuffer size.
                    clientSocket.SendBufferSize = this.clientSocket.ReceiveBufferSize = settings.SocketBuffer;
                    bool isConnected = ValidateHandshake();
                    if (isConnected)
                    {
                        // The first receiver thread starts only after a valid handshake; from then
                        // on each receiver starts its own successor.
                        SendOutput(this.CONNECTED_MESSAGE_1, this.listeningPort);
                        receiverThread = Plugin.Plugin.CreateThread(ThreadStartReceiver);
                        receiverThread.Start();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Tries each port from the lower bound to the upper bound, or only the single configured
        /// port, and keeps the first one that binds. A port already in use moves the search on; any
        /// other socket error stops it with JdwpException. If every port is in use, the loop ends
        /// with tcpListener null. Example: with a range of 4000 to 4002 and 4000 taken, the
        /// listener ends on 4001.
        /// </summary>
        private void StartListener()
        {
            int lower_bound = this.settings.UseSinglePort ? this.settings.SinglePort : this.settings.DefaultPortRangeMinimum;
            int upper_bound = this.settings.UseSinglePort ? this.settings.SinglePort : this.settings.DefaultPortRangeMaximum;
            for (int port = lower_bound; port <= upper_bound; port++)
            {
                try
                {
                    tcpListener = new TcpListener(localIpAddress, port);
                    // With exclusive address use, no other socket can bind this port while this
                    // listener holds it.
                    tcpListener.ExclusiveAddressUse = true;
                    tcpListener.Start();
                }
                catch (SocketException e)
                {
                    tcpListener = null;
                    if (e.ErrorCode == JdwpHelper.WSA_ADDRESS_ALREADY_IN_USE_ERROR)
                    {
                        continue;   // skip to next port number
                    }
                    throw new JdwpException(LISTENER_START_ERROR, e);
                }
                this.listeningPort = port; // if we get here, the start was successful
                this.listenerStarted.Set();
                Log(LISTENING_MESSAGE_1, this.listeningPort);
                return;
            }
        }

        /// <summary>
        /// Creates a Worker for a socket and packet id and records it in workerList under its lock;
        /// RemoveWorker drops it again.
        /// </summary>
        private Worker CreateWorker(Socket socket, int requestId)
        {
            lock (this.workerList)
            {
                var state = new Worker(socket, requestId);
                this.workerList.Add(state);
                return state;
            }
        }

        /// <summary>
        /// Removes the Worker from workerList under the same lock that CreateWorker uses.
        /// </summary>
        private void RemoveWorker(Worker worker)
        {
            lock (workerList)
            {
                workerList.Remove(worker);
            }
        }

        /// <summary>
        /// Entry point for the receiver thread.
        /// </summary>
        private void ThreadStartReceiver()
        {
            this.Log("ThreadStartReceiver {0}", Thread.CurrentThread.ManagedThreadId);
            SocketError errorCode;
            // Each receiver reads exactly one packet into its own Worker. The Worker uses id -1,
            // which GetNextRequestId never hands out because ids start at 10.
            Worker state = CreateWorker(clientSocket, -1);
            int bytesReceived = 0;
            JdwpPacketHeader tempHeader;
            tempHeader = new JdwpPacketHeader();
            // Length starts at -1. If reading fails before a header is parsed, bytesReceived,
            // which is never negative, cannot equal it, so the receiver chain stops below.
            tempHeader.Length = -1;
            try
            {
                // Receive may return fewer bytes than asked for, so the header is gathered in a
                // loop. A socket error or a closed connection is logged and ends the loop early.
                while (bytesReceived < this.sizeOfHeaderPacket)
                {
                    int received = clientSocket.Receive(state.Buffer, bytesReceived, this.sizeOfHeaderPacket - bytesReceived,
                        SocketFlags.None, out errorCode);
                    bytesReceived += received;
                    if (errorCode != SocketError.Success || received == 0)
                    {
                        this.Log("ThreadStartReceiver SocketError: {0}", errorCode);
                        return;
                    }
                }
                if (bytesReceived < this.sizeOfHeaderPacket)
                {
                    this.Log("ThreadStartReceiver bytesReceived < {0}", this.sizeOfHeaderPacket);
                    return;
                }

                // The header arrives in big-endian order and is flipped to host order before its
                // Length is used.
                tempHeader = (JdwpPacketHeader)JdwpHelper.RawDeserialize(state.Buffer, typeof(JdwpPacketHeader));
                tempHeader = JdwpHelper.EndianFlipHeader(tempHeader);
                // Rejects a length shorter than a header or longer than the Worker's buffer, so
                // the body read below cannot run past the buffer. Example: with a 1000-byte
                // buffer, a packet claiming 2000 bytes ends the chain here.
                if (tempHeader.Length < this.sizeOfHeaderPacket || state.Buffer == null || tempHeader.Length > state.Buffer.Length)
                {
                    this.Log("ThreadStartReceiver invalid packet length {0}", tempHeader.Length);
                    return;
                }
                // Size is the full packet length with the header included; DataCheck later
                // compares it with the header size.
                state.Size = tempHeader.Length;
                // Reply packets are traced to the request log, and command and event packets to
                // the general log.
                if (logging && tempHeader.Flags)
                {
                    LogRequest("ThreadStartReceiver Packet Header: Id:{0}, Reply:{1}, Length:{2}, ErrorCode:{3}",
                        tempHeader.ID, tempHeader.Flags, tempHeader.Length, tempHeader.ErrorCode);
                }
                else if (logging)
                {
                    this.Log("ThreadStartReceiver Packet Header: Id:{0}, Reply:{1}, Length:{2}, CommandSet:{3}, Command:{4}",
                        tempHeader.ID, tempHeader.Flags, tempHeader.Length, tempHeader.CommandSet, tempHeader.Command);
                }

                // Reads the body into the same buffer right after the header, so Buffer holds the
                // whole packet from offset 0, as ProcessState expects.
                while (bytesReceived < tempHeader.Length)
                {
                    int received = clientSocket.Receive(state.Buffer, bytesReceived, tempHeader.Length - bytesReceived,
                        SocketFlags.None, out errorCode);
                    bytesReceived += received;
                    if (errorCode != SocketError.Success || received == 0)
                    {
                        this.Log("ThreadStartReceiver SocketError: {0}", errorCode);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Log(e.Message);
            }
            finally
            {
                // The Worker leaves workerList here, but the local reference keeps it usable for
                // ProcessState below.
                RemoveWorker(state);
            }

            // A complete packet starts the next receiver before this packet is processed, so
            // packets keep being read while an event handler below runs or waits on a request of
            // its own. A short or failed read ends the chain, and no more packets are read on this
            // connection.
            if (bytesReceived == tempHeader.Length)
            {
                receiverThread = Plugin.Plugin.CreateThread(ThreadStartReceiver);
                receiverThread.Start();
            }
            else
            {
                this.Log("ThreadStartReceiver {0} ending chain", Thread.CurrentThread.ManagedThreadId);
            }
            // Only a complete packet is processed; a partial one is only logged.
            if (tempHeader.Length == bytesReceived)
            {
                ProcessState(state);
            }
            else
            {
                Log("ThreadStartReceiver headerLength[{0} != {1}]bytesReceived", tempHeader.Length.ToString(), bytesReceived);
            }
        }

        /// <summary>
        /// This overload always waits for a reply.
        /// </summary>
        private void SendRequest(byte commandSet, byte command, DataStream inputData, out Worker state)
        {
            SendRequest(commandSet, command, inputData, out state, false);
        }

        /// <summary>
        /// Frames a command packet. The header carries a fresh packet id, a Length equal to the
        /// header size plus inputData.Index, the command set and the command, and is flipped to
        /// big-endian. The payload bytes follow, copied from the start of inputData. Example: a
        /// payload with Index 12 makes the packet 12 bytes longer than the bare header.
        /// </summary>
        private void SendRequest(byte commandSet, byte command, DataStream inputData, out Worker state, bool noReply)
        {
            JdwpPacketHeader sendHeader;
            sendHeader = new JdwpPacketHeader();
            sendHeader.Command = commandSet;
            sendHeader.Command = command;
            int id = GetNextRequestId();
            int rawPacketSize = Marshal.SizeOf(sendHeader);
            // With no payload the packet is the header alone, as for IDSizes or Resume.
            int packetWithData = rawPacketSize + (inputData == null ? 0 : (int)inputData.Index);
            sendHeader.Length = packetWithData;
            sendHeader.ID = id;
            sendHeader.CommandSet = commandSet;
            sendHeader.Command = command;
            sendHeader = JdwpHelper.EndianFlipHeader(sendHeader);
            byte[] buffer = new byte[packetWithData];
            byte[] headerRawPacket = JdwpHelper.RawSerialize(sendHeader);
            headerRawPacket.CopyTo(buffer, 0);
            if (inputData != null)
            {
                inputData.Rewind();
                inputData.ReadRawBuffer(buffer, rawPacketSize, packetWithData - rawPacketSize);
            }
            // The sending Worker owns the outgoing bytes; the reply, if one comes, arrives in a
            // different Worker that a receiver thread creates.
            Worker sendState = CreateWorker(clientSocket, id);
            sendState.Buffer = buffer;
            sendState.Size = buffer.Length;
            SendRequestInternal(sendState, noReply, out state);
        }

        /// <summary>
        /// Sends one packet and, unless noReply is set, waits up to settings.SocketTimeout for the
        /// matching reply. receiveState is the receiver's Worker holding the reply, or null when
        /// the send failed, no reply was expected, or the wait ended before a reply was recorded.
        /// The finally block always collects any recorded reply, closes the handle and drops the
        /// sender from workerList.
        /// </summary>
        private void SendRequestInternal(Worker sendState, bool noReply, out Worker receiveState)
        {
            SocketError errorCode = SocketError.Success;
            // The handle is created and named before the bytes go out, so the receiver can open it
            // by name even if the reply arrives at once. The name joins this instance's unique
            // prefix with the request id, so ids must stay unique while their requests are pending.
            EventWaitHandle sendHandle = new EventWaitHandle(false, EventResetMode.ManualReset, this.GetEventName(sendState.RequestId));
            try
            {
                // The request is registered before its bytes go out, so a reply that comes back at
                // once finds its id in pendingSendTable; UpdatePending records replies only for
                // ids listed there.
                AddSendPending(sendState);
                int bytesSent = 0;
                // Locking the socket keeps concurrent requests from interleaving their bytes on
                // the wire, since one packet may take several Send calls.
                lock (sendState.Socket)
                {
                    // Send may accept only part of the buffer, so bytesSent accumulates and each
                    // call continues from that offset until Size bytes have gone out.
                    while ((bytesSent = bytesSent + sendState.Socket.Send(sendState.Buffer, bytesSent, sendState.Size - bytesSent,
                       SocketFlags.None, out errorCode)) < sendState.Size)
                    {
                        // trying to detect client disconnect and quit
                        if (bytesSent == 0 || errorCode != SocketError.Success)
                        {
                            receiveState = null;
                            return;
                        }
                    }
                }

                if (logging)
                {
                    JdwpPacketHeader tempHeader = (JdwpPacketHeader)JdwpHelper.RawDeserialize(sendState.Buffer, typeof(JdwpPacketHeader));
                    tempHeader = JdwpHelper.EndianFlipHeader(tempHeader);
                    LogRequest("SendRequestInternal Packet Header: Id:{0}, Reply:{1}, Length:{2}, CommandSet:{3}, Command:{4}",
                        tempHeader.ID, tempHeader.Flags, tempHeader.Length, tempHeader.CommandSet, tempHeader.Command);
                }
                if (noReply)
                {
                    this.LogRequest("NamedHandle NOREPLY {0}", sendState.RequestId);
                    return;
                }
                // A true result means ProcessState has stored the reply and then set this handle.
                if (sendHandle.WaitOne(this.settings.SocketTimeout, false))
                {
                    this.LogRequest("NamedHandle END {0}", sendState.RequestId);
                    return;
                }
                this.LogRequest("NamedHandle TIMEOUT {0}", sendState.RequestId);
            }
            finally
            {
                if (errorCode != SocketError.Success)
                {
                    this.LogRequest("SendRequestInternal SocketError: {0}", errorCode);
                }
                // RemovePending returns a reply only if UpdatePending stored one; a null here is
                // what DataCheck later reports as a missing reply packet.
                receiveState = RemovePending(sendState);
                sendHandle.Close();
                RemoveWorker(sendState);
            }
        }

        /// <summary>
        /// Sorts a received packet into one of three cases. A command packet whose command set has
        /// the 0x40 bit is a VM event and goes to ProcessVMEvent; for example the Event command set
        /// 64 gives 64 &amp; 0x40 = 0x40. A reply with a positive id is handed to its waiting
        /// sender through the pending tables and its named handle. Anything else is only logged.
        /// </summary>
        private void ProcessState(Worker state)
        {
            // A Worker that never received data has Size 0 and is ignored.
            if (state.Size == 0)
            {
                return;
            }
            JdwpPacketHeader replyHeader = (JdwpPacketHeader)JdwpHelper.RawDeserialize(state.Buffer, typeof(JdwpPacketHeader));
            // The wire order is big-endian, so the header is flipped only on little-endian hosts.
            if (BitConverter.IsLittleEndian)
            {
                replyHeader = JdwpHelper.EndianFlipHeader(replyHeader);
            }
            // Size and ErrorCode are copied onto the Worker so the waiting caller's ErrorCheck and
            // DataCheck can read them.
            state.Size = replyHeader.Length;
            state.ErrorCode = replyHeader.ErrorCode;
            if (replyHeader.Flags == false && (replyHeader.CommandSet & 0x40) == 0x40)
            {
                // vm event
                try
                {
                    // A JdwpNullStateException from a request made while decoding, which means no
                    // reply arrived, drops the event and keeps the session alive.
                    ProcessVMEvent(state);
                }
                catch (JdwpNullStateException)
                {
                }
                catch
                {
                    try
                    {
                        // Any other failure while decoding an event asks the VM to exit with code
                        // 0, which ends the session; errors from that request are ignored.
                        TerminateVM(0);
                    }
                    catch
                    {
                    }
                }
            }
            else if (replyHeader.ID > 0 && replyHeader.Flags)
            {
                EventWaitHandle receiveHandle = null;
                try
                {
                    // Opening the handle by name needs only the Modify right, which is enough to
                    // call Set.
                    receiveHandle = EventWaitHandle.OpenExisting(this.GetEventName(replyHeader.ID), EventWaitHandleRights.Modify);
                    if (receiveHandle != null)
                    {
                        // The reply is stored before Set, so the sender finds it in
                        // pendingReceiveTable as soon as it wakes.
                        UpdatePending(replyHeader.ID, state);
                        receiveHandle.Set();
                        receiveHandle.Close();
                    }
                }
                catch (WaitHandleCannotBeOpenedException err)
                {
                    // The handle cannot be opened once its sender has closed it. The reply still
                    // goes to UpdatePending, which keeps it only while the id is listed in
                    // pendingSendTable.
                    UpdatePending(replyHeader.ID, state);
                    if (this.logging)
                    {
                        Log("Exception: " + err.Message);
                    }
                }
            }
            else
            {
                if (replyHeader.Flags)
                {
                    LogRequest("Unhandled Packet!! Header: Id:{0}, Reply:{1}, Length:{2}, ErrorCode:{3}",
                        replyHeader.ID, replyHeader.Flags, replyHeader.Length, replyHeader.ErrorCode);
                }
                else
                {
                    this.LogRequest("Unhandled Packet!! Header: Id:{0}, Reply:{1}, Length:{2}, CommandSet:{3}, Command:{4}",
                        replyHeader.ID, replyHeader.Flags, replyHeader.Length, replyHeader.CommandSet, replyHeader.Command);
                }
            }
        }

        /// <summary>
        /// Decodes a composite event packet: a suspend policy byte, an event count, then for each
        /// event a kind byte, a request id and a body that depends on the kind. Start, death, class
        /// prepare, class unload, thread start, thread end and exception events are raised as they
        /// are read. Step, breakpoint, method entry and method exit events are gathered, and after
        /// the loop at most one handler fires for them.
        /// </summary>
        private void ProcessVMEvent(Worker state)
        {
            // Waits for the previous event packet to finish; the finally block releases the handle
            // even when a handler throws.
            processVMEvent.WaitOne();

            StepEventArgs stepEventArgs = null;
            List<byte> processedEvents = new List<byte>();
            try
            {
                this.CheckSizes();
                using (DataStream data = new DataStream(state))
                {
                    byte suspendPolicy = data.ReadByte();
                    int eventCount = data.ReadInt();
                    // Holds the type id of the previous ClassPrepare in this packet, so a prepare
                    // that repeats it is skipped. Example: prepares for A, A, B, A raise
                    // ClassPrepare for A, B and A. Because the value starts at 0, a first prepare
                    // with type id 0 would also be skipped.
                    long prepareClassId = 0;
                    for (int index = 0; index < eventCount; index++)
                    {
                        byte eventKindX = data.ReadByte();
                        int requestId = data.ReadInt();
                        long eventTriggeredId = 0;
                        // A kind that EventKindType does not define is logged and skipped.
                        if (Enum.IsDefined(typeof(EventKindType), eventKindX) == false)
                        {
                            if (this.logging)
                            {
                                this.Log("Skipping Undefined VM Event!! EventKind:{0}, RequestId:{1}", eventKindX, requestId);
                            }
                            continue;
                        }
                        if (this.logging)
                        {
                            this.Log("VM Event EventKind:{0}, RequestId:{1}", (EventKindType)eventKindX, requestId);
                        }
                        EventKindType eventKind = (EventKindType)eventKindX;
                        switch (eventKind)
                        {
                            case EventKindType.VMInitOrStart:
                                // A new VM start clears the death flag and forgets the step
                                // request ids from any earlier run.
                                Interlocked.Exchange(ref isDisposeVMSent, 0);
                                lock (this.stepRequestLink)
                                {
                                    this.stepRequestLink.Clear();
                                }
                                {
                                    eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                    if (this.StartDebug != null)
                                    {
                                        this.StartDebug(new DebugEventArgs(eventTriggeredId, requestId, suspendPolicy));
                                    }
                                }
                                continue;
                            case EventKindType.VMDeath:
                                // From here on, many requests return empty defaults instead of
                                // sending.
                                Interlocked.Exchange(ref isDisposeVMSent, 1);
                                {
                                    eventTriggeredId = 0; // the death event carries only the request id
                                    if (this.EndDebug != null)
                                    {
                                        this.EndDebug(new DebugEventArgs(eventTriggeredId, requestId, suspendPolicy));
                                    }
                                }
                                continue;
                            case EventKindType.SingleStep:
                            case EventKindType.Breakpoint:
                            case EventKindType.MethodEntry:
                            case EventKindType.MethodExit:
                                // a breakpoint is collapsed with a step already read from the same packet
                                if (stepEventArgs == null || eventKindX != (int)EventKindType.Breakpoint)
                                {
                                    eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                    JdwpLocation location;
                                    location = new JdwpLocation();
                                    location.TypeTag = data.ReadByte();
                                    location.ClassID = data.ReadIdentifier(this.sizeRefTypeId);
                                    location.MethodID = data.ReadIdentifier(this.sizeMethodId);
                                    location.Index = data.ReadInt64();
                                    // Only DoStep registers request ids, so breakpoint and method
                                    // events normally get ExecutionState.Closed here.
                                    stepEventArgs = new StepEventArgs(eventTriggeredId, requestId, suspendPolicy, location, eventKind,
                                        this.GetLinkedStepKind(requestId));
                                }
                                // The kind is recorded whether or not its body was read, so the
                                // dispatch below can see every kind that arrived in the packet.
                                processedEvents.Add(eventKindX);
                                continue;
                            case EventKindType.ClassPrepare:
                                {
                                    eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                    byte refTypeTag = data.ReadByte();
                                    long typeId = data.ReadIdentifier(this.sizeRefTypeId);
                                    string signature = data.ReadString();
                                    int status = data.ReadInt();
                                    if (typeId == prepareClassId)
                                    {
                                        continue;
                                    }
                                    prepareClassId = typeId;
                                    if (this.ClassPrepare != null)
                                    {
                                        this.ClassPrepare(new ClassPrepareEventArgs(eventTriggeredId, requestId, suspendPolicy, refTypeTag, typeId,
                                            signature, status));
                                    }
                                }
                                continue;
                            case EventKindType.ClassUnload:
                                {
                                    // A class unload event carries only the signature, so
                                    // eventTriggeredId stays 0 in its arguments.
                                    string classSignature = data.ReadString();
                                    if (this.ClassUnload != null)
                                    {
                                        this.ClassUnload(new ClassUnloadEventArgs(eventTriggeredId, requestId, suspendPolicy, classSignature));
                                    }
                                }
                                continue;
                            case EventKindType.ThreadEndOrDeath:
                                eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                if (this.ThreadEnd != null)
                                {
                                    this.ThreadEnd(new DebugEventArgs(eventTriggeredId, requestId, suspendPolicy));
                                }
                                continue;
                            case EventKindType.Exception:
                                {
                                    eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                    JdwpLocation location;
                                    location = new JdwpLocation();
                                    location.TypeTag = data.ReadByte();
                                    location.ClassID = data.ReadIdentifier(this.sizeRefTypeId);
                                    location.MethodID = data.ReadIdentifier(this.sizeMethodId);
                                    location.Index = data.ReadInt64();
                                    int hasCatchLocation = data.ReadByte();
                                    long catchLocationThread = data.ReadIdentifier(this.sizeObjectId);
                                    JdwpLocation catchLocation;
                                    catchLocation = new JdwpLocation();
                                    // The catch location is read last; per JDWP it is all zeros
                                    // when the exception will not be caught.
                                    catchLocation.TypeTag = data.ReadByte();
                                    catchLocation.ClassID = data.ReadIdentifier(this.sizeRefTypeId);
                                    catchLocation.MethodID = data.ReadIdentifier(this.sizeMethodId);
                                    catchLocation.Index = data.ReadInt64();
                                    if (this.Exception != null)
                                    {
                                        this.Exception(new ExceptionEventArgs(eventTriggeredId, requestId, suspendPolicy, location,
                                            catchLocationThread, catchLocation));
                                    }
                                }
                                continue;
                            case EventKindType.ThreadStart:
                                eventTriggeredId = data.ReadIdentifier(this.sizeObjectId);
                                if (this.ThreadStart != null)
                                {
                                    this.ThreadStart(new DebugEventArgs(eventTriggeredId, requestId, suspendPolicy));
                                }
                                continue;
                        }
                        // Reached only by kinds that are defined but have no case above.
                        this.Log("Unhandled VM Event - EventKind:{0}", (EventKindType)eventKindX);
                    }
                }
                // At most one handler fires, chosen in the order SingleStep, MethodEntry,
                // MethodExit, Breakpoint among the kinds seen that have subscribers. Example: a
                // packet with SingleStep then Breakpoint builds its arguments from the step;
                // SingleStep fires if it has subscribers, and otherwise Breakpoint receives the
                // step's arguments.
                if (stepEventArgs != null)
                {
                    if (processedEvents.Contains((byte)EventKindType.SingleStep) && this.SingleStep != null)
                    {
                        this.SingleStep(stepEventArgs);
                    }
                    else if (processedEvents.Contains((byte)EventKindType.MethodEntry) && this.MethodEntry != null)
                    {
                        this.MethodEntry(stepEventArgs);
                    }
                    else if (processedEvents.Contains((byte)EventKindType.MethodExit) && this.MethodExit != null)
                    {
                        this.MethodExit(stepEventArgs);
                    }
                    else if (processedEvents.Contains((byte)EventKindType.Breakpoint) && this.Breakpoint != null)
                    {
                        this.Breakpoint(stepEventArgs);
                    }
                }
            }
            finally
            {
                processVMEvent.Set();
            }
        }

        /// <summary>
        /// Fetches the identifier widths once per instance under criticalSetup, so concurrent
        /// callers wait for the one round trip. The reply holds five ints in a fixed order: field,
        /// method, object, reference type and frame id sizes. A failure throws before sizesChecked
        /// is set, so the next call tries again.
        /// </summary>
        private void CheckSizes()
        {
            lock (this.criticalSetup)
            {
                if (sizesChecked)
                {
                    return;
                }
                if (this.logging)
                {
                    this.Log("CheckSizes");
                }
                Worker state = null;
                // The IDSizes request carries no identifiers, so it can be sent before any width
                // is known.
                SendRequest((byte)CommandSetType.VirtualMachine, (byte)VirtualMachineCommandType.IDSizes, null, out state);
                ErrorCheck(state);
                DataCheck(state);
                using (DataStream data = new DataStream(state))
                {
                    this.sizeFieldId = data.ReadInt();
                    this.sizeMethodId = data.ReadInt();
                    this.sizeObjectId = data.ReadInt();
                    this.sizeRefTypeId = data.ReadInt();
                    this.sizeFrameId = data.ReadInt();
                }
                sizesChecked = true;
            }
        }

        /// <summary>
        /// Looks only at isDisconnected, not at the socket, and throws JdwpNotConnectedException
        /// while it is set.
        /// </summary>
        private void CheckConnection()
        {
            if (isDisconnected)
            {
                throw new JdwpNotConnectedException(this.ERR_NOT_CONNECTED_TO_VM);
            }
        }

        /// <summary>
        /// Takes the reply recorded for a sent request's id, if there is one, out of
        /// pendingReceiveTable; pendingSendTable is left as it is.
        /// </summary>
        private Worker RemovePending(Worker sentState)
        {
            lock (pendingSendTable)
            {
                Worker returnState = null;
                if (pendingReceiveTable.ContainsKey(sentState.RequestId))
                {
                    returnState = (Worker)pendingReceiveTable[sentState.RequestId];
                    pendingReceiveTable.Remove(sentState.RequestId);
                }
                isPendingRequest = pendingSendTable.Count != 0;
                return returnState;
            }
        }

        /// <summary>
        /// Moves an id from pendingSendTable into pendingReceiveTable together with its reply
        /// Worker. A reply whose id is not listed, such as one that arrives after
        /// ClearPendingRequests, is dropped.
        /// </summary>
        private void UpdatePending(int headerId, Worker returnState)
        {
            lock (pendingSendTable)
            {
                if (pendingSendTable.ContainsKey(headerId))
                {
                    pendingReceiveTable.Add(headerId, returnState);
                    pendingSendTable.Remove(headerId);
                }
                isPendingRequest = pendingSendTable.Count != 0;
            }
        }

        /// <summary>
        /// Adds the sender under its packet id unless that id is already listed.
        /// </summary>
        private void AddSendPending(Worker sendState)
        {
            lock (pendingSendTable)
            {
                if (pendingSendTable.ContainsKey(sendState.RequestId) == false)
                {
                    pendingSendTable.Add(sendState.RequestId, sendState);
                }
                isPendingRequest = pendingSendTable.Count != 0;
            }
        }

        /// <summary>
        /// Interlocked.Increment returns the new value, so subtracting 1 gives the value before the
        /// increment. With nextRequestId at 10, the first call returns 10 and leaves 11; concurrent
        /// callers each get a different id.
        /// </summary>
        private int GetNextRequestId()
        {
            return Interlocked.Increment(ref nextRequestId) - 1;
        }

        /// <summary>
        /// Example: prefix p and packet id 15 give the name "JDWPp-15"; the sender and ProcessState
        /// both call this method, so both build the same name.
        /// </summary>
        private string GetEventName(long myRequestId)
        {
            // The name contains a prefix unique to this instance, so the reply handler must build the
            // same name for the same id.
            return string.Format("JDWP{0}-{1}", this.eventNamePrefix, myRequestId);
        }

        /// <summary>
        /// Throws JdwpNullStateException when no reply came back; ProcessState swallows that
        /// exception while it decodes events. Throws JdwpException when the reply is no bigger than
        /// a header, so a reply of exactly the header size counts as empty.
        /// </summary>
        private void DataCheck(Worker state)
        {
            if (state == null)
            {
                this.Log(this.REQUEST_RETURNED_NO_PACKET);
                throw new JdwpNullStateException(this.REQUEST_RETURNED_NO_PACKET);
            }
            if (state.Size <= this.sizeOfHeaderPacket)
            {
                this.Log(this.REQUEST_RETURNED_NO_DATA);
                throw new JdwpException(this.REQUEST_RETURNED_NO_DATA, null);
            }
        }

        /// <summary>
        /// Turns a non-zero JDWP error code into a JdwpException after logging its message. A null
        /// Worker passes silently, so callers that need data follow it with DataCheck to catch a
        /// missing reply.
        /// </summary>
        private void ErrorCheck(Worker state)
        {
            if (state == null)
            {
                return;
            }
            if (state.ErrorCode != 0)
            {
                this.Log(JdwpHelper.GetErrorMessage(state.ErrorCode));
                throw new JdwpException((long)state.ErrorCode);
            }
        }

        /// <summary>
        /// Reads up to 14 bytes in a single Receive and accepts them only if they spell the
        /// handshake string exactly; it then echoes the string back. The result sets
        /// isDisconnected, so the session becomes usable only here. A Receive returning 0 bytes
        /// means the peer closed, and isValid stays false.
        /// </summary>
        private bool ValidateHandshake()
        {
            bool isValid = false;
            byte[] buffer = new byte[handshakeString.Length];
            int bytesRead = clientSocket.Receive(buffer);
            if (bytesRead > 0)
            {
                string responseString = Encoding.UTF8.GetString(buffer, 0, bytesRead);
                isValid = string.Compare(responseString, handshakeString, StringComparison.InvariantCulture) == 0;
                if (isValid)
                {
                    int responseBytesSent = clientSocket.Send(Encoding.UTF8.GetBytes(handshakeString));
                    // Success also requires the echo to send as many bytes as were read; a full
                    // handshake gives 14 and 14.
                    isValid = responseBytesSent == bytesRead;
                }
                if (this.logging & isValid)
                {
                    this.Log("Handshake was successful");
                }
            }

            this.isDisconnected = !isValid;
            return isValid;
        }

        private void ResetSizes()
        {
            sizesChecked = false;
            sizeFieldId = 0;
            sizeMethodId = 0;
            sizeObjectId = 0;
            sizeRefTypeId = 0;
            sizeFrameId = 0;
        }

        /// <summary>
        /// Writes one class pattern modifier per excluded class: the modifier kind byte, then the
        /// pattern string. The request's modifier count must already include these 22 modifiers.
        /// </summary>
        private void WriteExcludeClassesEvents(DataStream data)
        {
            foreach (string stdClassName in this.excludedClasses)
            {
                data.WriteByte((byte)ModifierKindType.ClassPattern);
                data.WriteString(stdClassName);
            }
        }

        /// <summary>
        /// Fetches the text of a string object with one StringReference request. ReadUntaggedValue
        /// calls it for String-tagged values, so reading many string values costs one round trip
        /// each.
        /// </summary>
        private string GetStringByReference(long stringRefId)
        {
            this.CheckSizes();
            Worker state;
            using (DataStream data = new DataStream())
            {
                data.WriteIdentifier(stringRefId, this.sizeObjectId);
                SendRequest((byte)CommandSetType.StringReference, (byte)StringReferenceCommandType.StringValue, data, out state);
            }
            ErrorCheck(state);
            DataCheck(state);
            using (DataStream data = new DataStream(state))
            {
                return data.ReadString();
            }
        }

        /// <summary>
        /// Reads one value body whose tag is already known. It returns a boxed primitive, a long
        /// object id, a string, or null for Void. Array, object, thread, thread group, class loader
        /// and class object tags all return the raw object id. A tag that TagType does not define
        /// throws JdwpException before anything is read.
        /// </summary>
        private object ReadUntaggedValue(DataStream data, byte typeTag)
        {
            if (Enum.IsDefined(typeof(TagType), typeTag) == false)
            {
                throw new JdwpException(string.Format(this.ERR_UNKNOWN_TYPE_TAG_1, typeTag), null);
            }
            // Eight bytes hold a double. A float is read into a four-byte buffer, converted through
            // JdwpHelper from the wire's byte order.
            byte[] buffer = new byte[8];
            TagType type = (TagType)typeTag;
            switch (type)
            {
                case TagType.Array:
                    return data.ReadIdentifier(this.sizeObjectId);
                case TagType.Boolean:
                    return data.ReadBool();
                case TagType.Byte:
                    return data.ReadByte();
                case TagType.Char:
                    // A Java char is a 16-bit UTF-16 code unit, so it is read as a short and cast
                    // to char.
                    return (char)data.ReadShort();
                case TagType.ClassLoader:
                    return data.ReadIdentifier(this.sizeObjectId);
                case TagType.ClassObject:
                    return data.ReadIdentifier(this.sizeObjectId);
                case TagType.Double:
                    data.ReadRawBuffer(buffer, 0, 8);
                    return JdwpHelper.DoubleIEEE(buffer);
                case TagType.Float:
                    buffer = new byte[4];
                    data.ReadRawBuffer(buffer, 0, 4);
                    return JdwpHelper.SingleIEEE(buffer);
                case TagType.Int:
                    return data.ReadInt();
                case TagType.Long:
                    return data.ReadInt64();
                case TagType.Object:
                    {
                        return data.ReadIdentifier(this.sizeObjectId);
                    }
                case TagType.Short:
                    return data.ReadShort();
                case TagType.String:
                    {
                        long stringRefId = data.ReadIdentifier(this.sizeRefTypeId);
                        // A null string reference returns the four-character text "NULL" instead
                        // of null, and no request is sent for it.
                        if (stringRefId == 0)
                        {
                            return "NULL";
                        }
                        return GetStringByReference(stringRefId);
                    }
                case TagType.ThreadGroup:
                    return data.ReadIdentifier(this.sizeObjectId);
                case TagType.Thread:
                    return data.ReadIdentifier(this.sizeObjectId);
                case TagType.Void:
                    //value was not found
                    return null;
                default:
                    throw new JdwpException(string.Format(this.ERR_UNSUPPORTED_TYPE_TAG_1, type), null);
            }
        }

        /// <summary>
        /// Writes one value body for a known tag. The value must be boxed as the exact type its
        /// case unboxes to, or the cast throws InvalidCastException; for example a boxed int under
        /// the Long tag fails, because a boxed int cannot be unboxed to long. Void writes nothing,
        /// and object-like tags other than String throw JdwpException as unsupported.
        /// </summary>
        private void WriteUntaggedValue(DataStream data, byte typeTag, object value)
        {
            if (Enum.IsDefined(typeof(TagType), typeTag) == false)
            {
                throw new JdwpException(string.Format(this.ERR_UNKNOWN_TYPE_TAG_1, typeTag), null);
            }
            TagType type = (TagType)typeTag;
            switch (type)
            {
                case TagType.Boolean:
                    data.WriteBool((bool)value);
                    return;
                case TagType.Byte:
                    data.WriteByte((byte)value);
                    return;
                case TagType.Char:
                    // A char is unboxed as char and then cast to short, so its 16 bits are written
                    // unchanged.
                    data.WriteShort((short)(char)value);
                    return;
                case TagType.Double:
                    // The double's raw IEEE bits go out as a 64-bit integer, so no precision is
                    // lost.
                    data.WriteInt64(BitConverter.DoubleToInt64Bits((Double)value));
                    return;
                case TagType.Float:
                    // GetBytes and ToInt32 both use host byte order, so the float's bit pattern
                    // reaches the int unchanged before WriteInt encodes it.
                    data.WriteInt(BitConverter.ToInt32(BitConverter.GetBytes((Single)value), 0));
                    return;
                case TagType.Int:
                    data.WriteInt((int)value);
                    return;
                case TagType.Long:
                    data.WriteInt64((long)value);
                    return;
                case TagType.Short:
                    data.WriteShort((short)value);
                    return;
                case TagType.String:
                    {
                        long newString = 0;
                        if (value != null)
                        {
                            // Each String value creates a new string object in the VM with its own
                            // round trip; a null value writes id 0, the JDWP null reference.
                            newString = CreateString(value.ToString());
                        }
                        data.WriteIdentifier(newString, this.sizeObjectId);
                        return;
                    }
                // The position of the default label does not matter in C#; Void is still matched
                // by its own case below.
                default:
                    throw new JdwpException(string.Format(this.ERR_UNSUPPORTED_TYPE_TAG_1, type), null);
                case TagType.Void:
                    // do nothing
                    return;
            }
        }

        /// <summary>
        /// Maps the three step states to JDWP step depths; any other state gives 255, which DoStep
        /// still sends.
        /// </summary>
        private byte GetStepKind(ExecutionState e)
        {
            switch (e)
            {
                case ExecutionState.StepInto:
                    return (byte)StepDepthType.Into;
                case ExecutionState.StepOut:
                    return (byte)StepDepthType.Out;
                case ExecutionState.StepOver:
                    return (byte)StepDepthType.Over;
                default:
                    return byte.MaxValue;
            }
        }

        /// <summary>
        /// Records or replaces the ExecutionState for a step request id. The ids are assigned by
        /// the VM, so if an id is reused, the newer state wins.
        /// </summary>
        private void RegisterStepKind(int requestId, ExecutionState e)
        {
            lock (this.stepRequestLink)
            {
                if (this.stepRequestLink.ContainsKey(requestId) == false)
                {
                    this.stepRequestLink.Add(requestId, e);
                }
                else
                {
                    this.stepRequestLink[requestId] = e;
                }
            }
        }

        /// <summary>
        /// An id with no record gives ExecutionState.Closed, which is what breakpoint and method
        /// events normally carry.
        /// </summary>
        private ExecutionState GetLinkedStepKind(int requestId)
        {
            lock (this.stepRequestLink)
            {
                if (this.stepRequestLink.ContainsKey(requestId))
                {
                    return this.stepRequestLink[requestId];
                }
            }
            return ExecutionState.Closed;
        }

        /// <summary>
        /// Resets the connection state before a new listen: it closes the socket and the listener,
        /// marks the debugger disconnected and clears the death flag.
        /// </summary>
        private void CleanupStart()
        {
            CloseSocket();
            CloseListener();
            isDisposeVMSent = 0;
        }

        #endregion
    }
}
