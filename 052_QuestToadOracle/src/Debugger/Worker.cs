/*
 * Holds the state of one request on the debugger socket: the socket, the request id, a byte buffer
 * first sized from the socket buffer setting, the number of bytes in use and an error code.
 * Setting Size larger than the buffer grows the buffer while keeping the bytes already held.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace Quest.Toad.Oracle.Debugger
{
    internal sealed class Worker
    {
        private byte[] buffer;
        private int size;
        private Socket socket;
        private int requestId;
        private int errorCode;

        public Worker(Socket socket, int requestId) 
        {
            this.socket = socket;
            this.buffer = new byte[JdwpDebuggerSettings.Instance.SocketBuffer];
            this.requestId = requestId;
        }

        internal byte[] Buffer 
        {
            get { return buffer;  }
            set { buffer = value; }
        }

        /// <summary>
        /// Never shrinks the buffer; e.g. with 4096 bytes, setting 6000 makes a 6000-byte array
        /// holding the old 4096 bytes first.
        /// </summary>
        internal int Size 
        {
            get { return size; }
            set
            {
                size = value;
                if (size > buffer.Length)
                {
                    byte[] tmp = new byte[size];
                    buffer.CopyTo(tmp, 0);
                    buffer = tmp;
                }
            }
        }

        internal Socket Socket 
        {
            get { return socket; }
        }

       
        internal int RequestId 
        {
            get { return requestId; }
        }
    

        internal int ErrorCode 
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
    }
}
