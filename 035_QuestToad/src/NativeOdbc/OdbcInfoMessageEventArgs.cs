/*
 * Carries one message string for an event; Message and ToString both return it unchanged,
 * including null.
 */
using System;

namespace Quest.Toad.NativeOdbc
{
	public sealed class OdbcInfoMessageEventArgs : EventArgs
	{
		string msg = null;

		public OdbcInfoMessageEventArgs(string msg)
		{
			this.msg = msg;
		}

		public string Message
		{
			get
			{
				return msg;
			}
		}

		public override string ToString()
		{
			return msg;
		}
	}
     
}
