/*
 * Wraps a raw ODBC handle of one fixed handle type in a SafeHandle that owns it: the handle starts
 * at zero, WrapHandle stores the value obtained elsewhere, and ReleaseHandle frees it through
 * SQLFreeHandle.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Quest.Toad.NativeOdbc
{
	public sealed class OdbcHandle : SafeHandle
	{
		private readonly IntPtr _badHandle;
		private readonly OdbcAPI.HANDLETYPE _handleType;

		public OdbcHandle(OdbcAPI.HANDLETYPE handleType)
			: base(IntPtr.Zero, true)
		{
			_handleType = handleType;
			_badHandle = IntPtr.Zero;
		}

		public IntPtr Handle
		{
			get
			{
				return handle;
			}
		}

		public void WrapHandle(IntPtr inputhandle)
		{
			handle = inputhandle;
		}

		/// <summary>
		/// SafeHandle calls this only while IsInvalid is false; on success it zeroes the handle
		/// before calling OdbcDriverManager.ReliaseHandle, and on failure it keeps the value and
		/// returns false.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			Debug.WriteLine("OdbcHandle - ReleaseHandle(" + handle.ToString() + "/" + _handleType.ToString() + ") ThreadId:" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			OdbcAPI.RETURNCODE ret = OdbcAPI.SQLFreeHandle(_handleType, handle);

			if (ret.Equals(OdbcAPI.RETURNCODE.SUCCESS))
			{
				handle = _badHandle;
				OdbcDriverManager.ReliaseHandle(this);
				return true;
			}
			else
			{
				Debug.WriteLine("OdbcHandle - Problem with SQLFreeHandle of type " + this._handleType.ToString());
				return false;
			}
			
		}

		public override bool IsInvalid
		{
			get
			{
				return handle.Equals(_badHandle);
			}
		}

		public OdbcAPI.HANDLETYPE HandleType
		{
			get
			{
				return _handleType;
			}
		}
	}
}
