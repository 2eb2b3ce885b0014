/*
 * An exception type that carries a message and an inner exception, plus a static helper that shows
 * an error box listing the Message and Source of an exception and of every nested inner exception,
 * outermost first.
 */
using System;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
  public class PrException : Exception
  {
    public static void ShowMessageEx( Exception e)
    {
      string msgString = e.Message + "\r\n" + e.Source + "\r\n";
      if (e.InnerException != null)
      {
        Exception innerEx = e.InnerException;
        // Walks the InnerException chain until it reaches null.
        do
        {
          msgString += innerEx.Message + "\r\n" + innerEx.Source + "\r\n";
          innerEx = innerEx.InnerException;
        } while (innerEx != null);
      }
      System.Windows.Forms.MessageBox.Show(null, msgString, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
    }

    public PrException( string message, Exception inner ) : base( message, inner )
    {
    }
  }
}
