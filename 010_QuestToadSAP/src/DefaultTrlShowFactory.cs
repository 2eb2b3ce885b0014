/*
 * Chooses the view object for a TRL, which is either the TRL itself when it can show itself or,
 * for a list TRL, a placeholder that shows a "please select" message. Any other TRL gets null. The
 * message names the list's object type, and a previous message control is reused when one is
 * passed in.
 */
using System.Windows.Forms;
using Quest.Toad.Presentation;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP
{
	public sealed class DefaultTrlShowFactory : ViewFactory
	{
		/// <summary>
		/// The TRL is returned as is when it implements ITrlShow, wrapped in MessageShowTrl when it
		/// is only an ITrlList, and null otherwise.
		/// </summary>
		protected override object ImplementView(System.Type type, ITrl trl, object context)
		{
			ITrlShow result = trl as ITrlShow;

			if (result == null)
			{
				if (trl is ITrlList)
					return new MessageShowTrl(trl);
			}

			return result;
		}

		protected override System.Type[] GetSupportedTypes()
		{
			return new System.Type[] { typeof(ITrlShow) };
		}

		internal class MessageShowTrl : ITrlShowExtended
		{
			private ITrl _trl;

			public MessageShowTrl(ITrl trl)
			{
				_trl = trl;
			}
			public Control Show()
			{
				return Show(null);
			}
			public Control Show(Control previous)
			{
				// The type code is lowercased for the message, and four codes are given spaced
				// names, so "STOREDPROC" reads as "stored procedure" while "TABLE" reads as
				// "table". The checks below compare the original uppercase code exactly.
				string type = _trl.Parser.Type.ToLower();
				if (_trl.Parser.Type.Equals("SERVERROLE"))
				{
					type = "server role";
				}

				if (_trl.Parser.Type.Equals("STOREDPROC"))
				{
					type = "stored procedure";
				}

				if (_trl.Parser.Type.Equals("ENCRYPTIONKEY"))
				{
					type = "encryption key";
				}

				if (_trl.Parser.Type.Equals("REMOTESERVER"))
				{
					type = "remote server";
				}

				string message = Quest.Toad.Util.Global.GetString("Please select a {0} to view details.", type);

				// An existing ExceptionControl only has its text updated and is returned, which
				// avoids creating a new control on every call.
				if (previous is Quest.Toad.Exceptions.ExceptionControl)
				{
					((Quest.Toad.Exceptions.ExceptionControl)previous).Message = message;
					return previous;
				}

				return new Quest.Toad.Exceptions.ExceptionControl(message);
			}
		}
	}
}
