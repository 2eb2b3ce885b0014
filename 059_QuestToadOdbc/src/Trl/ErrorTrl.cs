/*
 * Represents a failure as a browser node, with the exception message encoded into a dummy
 * location. Its comment shows the inner exception's message when there is one, and showing it
 * opens an ExceptionControl. Clones share the same exception object.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Trl
{
	public class ErrorTrl : BaseTrl, ITrlShow, ICloneable, ITrlComment, ITrlImages
	{
		private Exception exc;

		public ErrorTrl(Exception exc, IConnection conn) : base("dummy://none/EXCEPTION/" + TrlParser.Encode(exc.Message), conn)
		{
			this.exc = exc;
		}

#region ITrlComment Members

		public string Comment 
		{
			get 
			{
				if (exc.InnerException != null)
					return exc.InnerException.Message;
				return exc.Message;
			}
		}


#endregion

#region ITrlImages Members

		public new int ImageIndex 
		{
			get { return 330; }
		}

		public int SelectedImageIndex 
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex 
		{
			get { return -1; }
		}


#endregion

		object System.ICloneable.Clone() 
		{
			return new ErrorTrl(this.exc, this.Connection);
		}

		#region ITrlShow Members

		public Control Show() 
		{
			return new ExceptionControl(exc);
		}

		#endregion
	}
}
