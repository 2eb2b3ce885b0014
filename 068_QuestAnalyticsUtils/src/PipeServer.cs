/*
 * Two-way message channel over named pipes that carries PipeCommand objects as one JSON line each.
 * Each outgoing command opens a fresh client connection to PipeName, while a background listener
 * thread accepts connections on PipeName + "client" and dispatches each line it receives.
 * SendCommand with a callback stores the callback under a generated key that travels in the
 * command's Params. A reply carrying the same key is routed back to that callback, and a sweep
 * passes null to callbacks still waiting after 8 seconds. The callback table is shared by the
 * caller, listener and ping threads and is only touched under its lock.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.IO;
using System.Threading;
using Quest.Analytics.Utils.Web;
using Newtonsoft.Json;
using Quest.Talsaro.Logger;

namespace Quest.Analytics.Utils {
   public class PipeServer : IDisposable {
        public delegate void PipeCallbackDelegate(PipeCommand command);
        /// <summary>
        /// Raised for incoming commands that carry no callbackkey.
        /// </summary>
        public event   PipeCallbackDelegate PipeCallback=(e)=> { };
        public event   PipeCallbackDelegate PipeExited= (e) => { } ;
        public event PipeCallbackDelegate PipeCommandTimeOut = (e) => { };
        bool isRunning;
        Thread ListenerThread;
        Thread PingThread;
        readonly string PipeInName = string.Empty;
        readonly string PipeOutName = string.Empty;



        Guid GUID = Guid.NewGuid();
        /// <summary>
        /// Pending callbacks keyed by the callbackkey value. An entry leaves on a reply, on the
        /// final failed send or in the timeout sweep.
        /// </summary>
        readonly Dictionary<string, ActionCallBack> PipeCallBackLookup = new Dictionary<string, ActionCallBack>();
       public PipeServer(string PipeName) {
            PipeInName = PipeName;
            // Replies arrive on a separate pipe, so the peer must listen on PipeName and send to
            // PipeName + "client".
            PipeOutName = PipeName + "client";
            ListenerThread = new Thread(Listen);
            ListenerThread.IsBackground = true;
            PingThread = new Thread(Ping);
            PingThread.IsBackground = true;
        }
        /// <summary>
        /// A thread that is already alive is not started twice. The timeout sweep runs on its own
        /// timer only when startPing is true; otherwise only replies that carry a key trigger it.
        /// </summary>
        public void Start(bool startPing=false) {
            isRunning = true;
            if (!ListenerThread.IsAlive) {
                ListenerThread.Start();
            }
            if (startPing && !PingThread.IsAlive) {
                PingThread.Start();
            }
        }
        public bool SendCommand(PipeCommand cmd, Action<PipeCommand> CallBack) {
            // The key is a random prefix joined with a timestamp. It is written into Params before
            // serializing so the peer can echo it back.
            string key=Randomizer.GetRandomString(5)+DateTimeExtensions.GetTimeStamp(DateTime.Now);
            var  ActionCallBack = new ActionCallBack(cmd, CallBack);
            cmd.Params["callbackkey"] = key;
           
                // The callback is registered before sending, so a reply that arrives quickly still
                // finds it.
                lock (PipeCallBackLookup) {
                    PipeCallBackLookup[key] = ActionCallBack;
                }
            
            return SendCommand(cmd);
        }
        /// <summary>
        /// Sends nothing: every 2 seconds it expires callbacks older than 8 seconds, until
        /// isRunning turns false.
        /// </summary>
        public void Ping() {
            try
            {
                while (isRunning)
                {
                    CheckForTimeOutCallback();
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex) {
                MirandaLogger.LogError("Pipe ping ",ex);
            }
          
        }
        public bool SendCommand(PipeCommand cmd) {
            try
            {
                // The retry count travels inside Params, so it survives the recursive resend
                // below. With no key it starts at -1 and each failure adds one. The call that sees
                // 3 gives up after four attempts in all and passes null to the waiting callback.
                int MaxRetryCount = 3;
                int retryCount = -1;
                if (cmd.Params.ContainsKey("__retrycount")) {
                    Int32.TryParse(cmd.Params["__retrycount"].ToString(), out retryCount);
                }
              
                if (retryCount >= MaxRetryCount) {
                    ExecCallBack(cmd,true);
                    return false;
                }
                using (var client = new
                        NamedPipeClientStream(PipeInName)) {
                    cmd.Params["pipename"]=PipeInName;
                    // Waits at most 2000 ms for the peer; a timeout throws and takes the retry
                    // path.
                    client.Connect(2000);
                    Console.WriteLine("[Client] Pipe connection established");
                    using (var sw = new StreamWriter(client)) {
                        sw.AutoFlush = true;
                            string s = JsonConvert.SerializeObject(cmd);
                            // Set after serializing, so the peer receives the earlier SendTime
                            // while the timeout sweep measures from this moment. A failed Connect
                            // leaves it unchanged.
                            cmd.SendTime = DateTime.Now;
                        // Disposing the writer closes the pipe, which ends this one-line message
                        // for the listener on the other side.
                        sw.WriteLine(s);
                        
                    }
                }
                return true;
            }
            catch (Exception ex) {

                MirandaLogger.LogError("[PipeServer.SendCommand]"+ex.Message,ex);
                Console.WriteLine(ex.Message);
                this.PipeCommandTimeOut.Invoke(cmd);
                int retryCount = -1;
                if (cmd.Params.ContainsKey("__retrycount"))
                {
                    Int32.TryParse(cmd.Params["__retrycount"].ToString(), out retryCount);
                }
                cmd.Params["__retrycount"] = (retryCount+1);

                SendCommand(cmd);
                return false;
            }
           
        }
       /// <summary>
       /// Serves one connection at a time: it reads JSON lines until the peer closes, then waits
       /// for the next client. A malformed line or any other error ends that connection, is logged
       /// and is followed by a 100 ms pause before a new server stream is created.
       /// </summary>
       public void Listen() {
            while (isRunning) {
                    NamedPipeServerStream pipeStream = null;
                try
                    {
                        Console.WriteLine("[Listening]");
                       
                        pipeStream = new NamedPipeServerStream(PipeOutName);
                    pipeStream.WaitForConnection();

                        using (var sr = new StreamReader(pipeStream)) {
                            string json;
                            while ((json = sr.ReadLine()) != null) {
                                PipeCommand cmd = JsonConvert.DeserializeObject<PipeCommand>(json);
                                ExecCommand(cmd);
                            }
                        }
                    
                }
                catch (Exception ex)
                {
                    MirandaLogger.LogError("[PipeServer]" + ex.Message, ex);
                    Thread.Sleep(100);
                }
                finally { if (pipeStream != null) { pipeStream.Close(); } }
               
            }
            isRunning = false;
        }

        /// <summary>
        /// Replies that carry a callbackkey go to their callback and everything else is raised as
        /// PipeCallback. Exceptions from handlers are logged so the listener keeps running.
        /// </summary>
        void ExecCommand(PipeCommand cmd) {
            try
            {
                if (!ExecCallBack(cmd, false)) {
                    PipeCallback.Invoke(cmd);
                }
                
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("[PipeServer]" + ex.Message, ex);
            }

        }

        /// <summary>
        /// Returns true whenever the command carries a callbackkey, even if the key has already
        /// expired, so late replies are dropped instead of reaching PipeCallback. With isError the
        /// callback gets null, the same signal the timeout sweep uses.
        /// </summary>
        bool ExecCallBack(PipeCommand cmd, bool isError) {
            try
            {
                if (cmd.Params.ContainsKey("callbackkey"))
                {
                    string key = cmd.Params["callbackkey"].ToString();
                    ActionCallBack aback;
                    bool found;
                    lock (PipeCallBackLookup)
                    {
                        found = PipeCallBackLookup.TryGetValue(key, out aback);
                        // The entry is removed inside the lock so a reply and the sweep cannot
                        // both fire the same callback.
                        if (found) PipeCallBackLookup.Remove(key);
                    }
                    if (found)
                    {
                        if (aback != null)
                        {
                           if (isError)
                           {
                                aback.CallbackAction.Invoke(null);

                            }
                           else
                            {
                                aback.CallbackAction.Invoke(cmd);
                            }


                        }
                    }
                    CheckForTimeOutCallback();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("[PipeServer]" + ex.Message, ex);
                return false;
            }
        }
        /// <summary>
        /// Collects expired entries under the lock but invokes them after releasing it, so a
        /// callback that sends a new command can take the lock again. Example: an entry sent 9000
        /// ms ago is removed and gets null, while one sent 7000 ms ago waits for the next pass.
        /// </summary>
        void CheckForTimeOutCallback() {
            List<string> keysToRemove = new List<string>();
            List<ActionCallBack> timedOut = new List<ActionCallBack>();
            lock (PipeCallBackLookup)
            {
                foreach (var pipe in PipeCallBackLookup)
                {
                    ActionCallBack aback =pipe.Value;
                    if ((DateTime.Now - aback.Command.SendTime).TotalMilliseconds > 8000)
                    {
                        timedOut.Add(aback);
                        keysToRemove.Add(pipe.Key);
                    }
                }

                foreach (var key in keysToRemove) {
                    PipeCallBackLookup.Remove(key);
                }
            }
            foreach (var aback in timedOut) {
                aback.CallbackAction.Invoke(null);
            }
        
            
            }
        /// <summary>
        /// Aborted threads are replaced with new, unstarted ones so Start can be called again. All
        /// three events are reset to empty handlers, which drops every subscriber, while pending
        /// callbacks stay in the table.
        /// </summary>
        public void Stop() {
            try
            {
                if (ListenerThread.IsAlive) {
                    this.ListenerThread.Abort();
                    this.ListenerThread = new Thread(Listen);
                }  if (PingThread.IsAlive) {
                    this.PingThread.Abort();
                    this.PingThread = new Thread(Ping);
                }
                PipeCallback = (e) => { };
                PipeExited = (e) => { };
                PipeCommandTimeOut = (e) => { };
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("[PipeServer]" + ex.Message, ex);
            }
            finally {
                isRunning = false;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }
    }

    /// <summary>
    /// Pairs a callback with its command. The sweep reads Command.SendTime, which SendCommand
    /// refreshes on every send of the same object.
    /// </summary>
    public class ActionCallBack {
        public PipeCommand Command;
       public Action<PipeCommand> CallbackAction =(e)=> { };
       public ActionCallBack(PipeCommand cmd,Action<PipeCommand>   CallbackAction) {
            Command =cmd;
            this.CallbackAction = CallbackAction;
        }
    }
}
