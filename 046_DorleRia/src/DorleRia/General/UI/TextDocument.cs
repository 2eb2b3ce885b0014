using System;
using System.Text;
using DorleRia.General.SysInterfaces;
using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for TextDocument.
	/// </summary>
	public class TextDocument: ITextDocument
	{
        /// <summary>
        /// Construcor. Initializes m_sbuilder.
        /// </summary>
        public TextDocument()
        {
            this.sbuilder= new StringBuilder();
        }

        #region Public properties

        /// <summary>
        /// The document is its own ITextDocument. Update locking is not tracked, so the lock count
        /// is always 0.
        /// </summary>
        public virtual ITextDocument Document { get { return this; } }
        public virtual int UpdateLockCount { get { return 0; } }
        #endregion

        #region Public methods

        #region text methods
        /// <summary>
        /// Gets the text length.
        /// </summary>
        /// <returns></returns>
        public virtual int GetTextLength() { return this.sbuilder.Length; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <returns></returns>
        public virtual String GetText() { return this.sbuilder.ToString(); }

        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public virtual bool SetText(string sText) 
        {
            // A null string yields an empty document.
            this.sbuilder= new StringBuilder(sText);
            return true;
        }
        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public virtual bool SetText(ref string sText) 
        {
            this.sbuilder= new StringBuilder(sText);
            return true;
        }

        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public virtual bool AddText(string sText) 
        {
            // Appending null leaves the text unchanged.
            this.sbuilder.Append(sText);
            return true;
        }
        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public virtual bool AddText(ref string sText) 
        {
            this.sbuilder.Append(sText);
            return true;
        }

        /// <summary>
        /// Clears the text.
        /// </summary>
        public virtual void ClearText()
        {
            // The builder is replaced rather than cleared, so a reference to the old builder keeps
            // its text.
            this.sbuilder = new StringBuilder();
        }
        #endregion

        #region update methods

        /// <summary>
        /// Text changes take effect at once, so both update calls do nothing and always return 0.
        /// </summary>
        public virtual int BeginUpdate()
        {
            return 0;
        }
        public virtual int EndUpdate()
        {
            return 0;
        }

        #endregion

        #endregion Public methods

        #region Protected atributes
        protected StringBuilder sbuilder;
        #endregion
    }

    /// <summary>
    /// TextDocument used StringBuilder of SE2005 to compute text length 
    /// </summary>
    public class TextDocumentSE: TextDocument, ITextDocument
    {
        /// <summary>
        /// The length is counted by SEDocumentAdv.GetStringLengthInSE rather than taken from
        /// sbuilder.Length. The whole text is copied to a string on each call, so the cost grows
        /// with its size.
        /// </summary>
        public override int GetTextLength()
        {
            string sSEString= this.sbuilder.ToString();
            return SEDocumentAdv.GetStringLengthInSE(ref sSEString);
        }
    }
}
