/*
 * Holds a pair of compared documents behind IComparedDocs. ComparedDocs stores the two document
 * objects and an update-lock counter, and routes each First/Second method to a per-document
 * virtual. Its own text methods keep no text, so AddText and ClearText only work through the
 * SetText and GetText a subclass supplies. ComparedDocsSE supplies those by casting each document
 * to ITextDocument, and brackets both documents' updates together. CompareSEDocs binds two
 * SEDocumentAdv editors to one CNSComparedDocs and points each editor's ComparedDocs back at it.
 */
using System;
using System.Diagnostics;

using Microsoft.Win32;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for ComparedDocs.
	/// </summary>
	public class ComparedDocs : IComparedDocs
	{

		#region [ -- Constructors -- ]

		public ComparedDocs()
		{
		}//ComparedDocs()

        public virtual void Dispose() {
             Dispose(true);
        }

        #endregion [ -- Constructors -- ]

        #region [ -- Protected Methods -- ]

        protected virtual void Dispose(bool disposing) {
        }
        #endregion [ -- Protected Methods -- ]

        #region [ -- Public Properties -- ]

        public virtual int UpdateLockCount
        {
            get { return m_nUpdateLockCount; }
        }//UpdateLockCount

        public virtual Object DocFirst
        {
            get { return m_docDocFirst; }
            set { m_docDocFirst = value; }
        }//DocFirst

        public virtual Object DocSecond
        {
            get { return m_docDocSecond; }
            set { m_docDocSecond = value; }
        }//DocSecond
        #endregion [ -- Public Properties -- ]

        #region [ ITextDocument Members ]
        public virtual int GetTextLengthFirst() 
        {
            return GetTextLength(DocFirst);
        }//GetTextLengthFirst()  
        
        public virtual int GetTextLengthSecond() 
        {
            return GetTextLength(DocSecond);
        }//GetTextLengthSecond()
        
        public virtual int GetTextLength(Object oDocument)
        {
            return String.Empty.Length;
        }//GetTextLength()

        public virtual String GetTextFirst() 
        {
            return GetText(DocFirst);
        }//GetText()
        
        public virtual String GetTextSecond() 
        {
            return GetText(DocSecond);
        }//GetText()
        
        public virtual String GetText(Object oDocument)
        {
            return String.Empty;
        }//GetText()

        public virtual bool SetTextFirst(String sText)
        {
            return SetText(DocFirst, sText);
        }//SetText()
        
        public virtual bool SetTextSecond(String sText)
        {
            return SetText(DocSecond, sText);
        }//SetText()

        public virtual bool SetText(Object oDocument, String sText)
        {
            return true;
        }//SetText()

        public virtual bool AddTextFirst(ref String sText)
        {
            return AddText(DocFirst, ref sText);
        }//AddText()
        
        public virtual bool AddTextSecond(ref String sText)
        {
            return AddText(DocSecond, ref sText);
        }//AddText()
        
        /// <summary>
        /// The default append is read-modify-write: it builds the combined string and hands it to
        /// SetText, so overriding GetText and SetText is enough for appends to work.
        /// </summary>
        public virtual bool AddText(Object docDocument, ref String sText)
        {
            return SetText(docDocument, GetText(docDocument) + sText);
        }//AddText()

        public virtual void ClearTextFirst()
        {
            ClearText(DocFirst);
        }//ClearText()
        
        public virtual void ClearTextSecond()
        {
            ClearText(DocSecond);
        }//ClearText()
        
        public virtual void ClearText(Object docDocument)
        {
            // Clearing is a SetText call with an empty string, so any side effects of an
            // overridden SetText apply here too.
            SetText(docDocument, String.Empty);
        }//ClearText()

        public virtual void ClearTexts()
        {
            ClearTextFirst();
            ClearTextSecond();
        }//ClearTexts()

        /// <summary>
        /// A nesting counter. Each BeginUpdate is meant to be matched by one EndUpdate, and each
        /// returns the depth after its change.
        /// </summary>
        public virtual int BeginUpdate() 
        {
            return ++m_nUpdateLockCount;
        }//BeginUpdate()

        public virtual int EndUpdate()
        {
            --m_nUpdateLockCount;
            return m_nUpdateLockCount;
        }//EndUpdate()
        #endregion [ ITextDocument Members ]

        #region [ -- Private Variables -- ]
        private Object m_docDocFirst;
        private Object m_docDocSecond;
        private int m_nUpdateLockCount = 0;
        #endregion [ -- Private Variables -- ]

	} // ComparedDocs

    public class ComparedDocsSE : ComparedDocs, IComparedDocsSE
    {
        #region [ -- Constructors -- ]

        public ComparedDocsSE() : this(null, null, 0)
        {
        }//ComparedDocsSE()

        public ComparedDocsSE(Object docFirst, Object docSecond) : this(docFirst, docSecond, 0)
        {
        }//ComparedDocsSE()

        public ComparedDocsSE(Object docFirst, Object docSecond, int nInitLength) 
        {
            this.DocFirst = docFirst;
            this.DocSecond = docSecond;
        }//ComparedDocsSE()

        #endregion [ -- Constructors -- ]
     
        #region [ -- Public IComparedDocs Methods -- ]

        public override int GetTextLength(Object oDocument)
        {
            // Each document must implement ITextDocument. Otherwise the cast throws
            // InvalidCastException, and a null document throws NullReferenceException on the call.
            return ((ITextDocument)oDocument).GetTextLength();
        }//GetTextLength()
        
        public override String GetText(Object oDocument)
        {
            return ((ITextDocument)oDocument).GetText();
        }//GetText()

        public override bool SetText(Object oDocument, String sText)
        {
            return ((ITextDocument)oDocument).SetText(sText);
        }//SetText()

        public override bool AddText(Object oDocument, ref String sText)
        {
            return ((ITextDocument)oDocument).AddText(sText);
        }//AddText()

        public override int BeginUpdate() 
        {
            // Both documents are locked in step, and their nesting depths are expected to match.
            // The assertion runs only when AssertConfig.SwitchOn is set, and the first document's
            // depth is returned.
            int nResA = ((ITextDocument)DocFirst).BeginUpdate();
            int nResB = ((ITextDocument)DocSecond).BeginUpdate();
            if (AssertConfig.SwitchOn)
                Debug.Assert(nResA == nResB, "ITextDocument.BeginUpdate(): not equal ! ");
            return nResA;
        }//BeginUpdate(). 

        public override int EndUpdate()
        {
            int nResA = ((ITextDocument)DocFirst).EndUpdate();
            int nResB = ((ITextDocument)DocSecond).EndUpdate();
            if (AssertConfig.SwitchOn)
                Debug.Assert(nResA == nResB, "ITextDocument.EndUpdate(): not equal ! ");
            return nResA;
        }//EndUpdate()
        #endregion [ --- Public IComparedDocs Methods --- ]
    } // ComparedDocsSE

    public class CompareSEDocs : CNSComparedDocs {
        #region [ -- Constructors -- ]
        /// <summary>
        /// Gives both editors a reference back to this object, so each editor can reach the shared
        /// block and region data.
        /// </summary>
        public CompareSEDocs(SEDocumentAdv syneditorFirst, SEDocumentAdv syneditorSecond)
			: base(syneditorFirst, syneditorSecond, 1024)
        {   syneditorFirst.ComparedDocs = this;
            syneditorSecond.ComparedDocs = this;
        }//CompareSEDocs()

        /// <summary>
        /// Goes to Dispose(true), which in CNSComparedDocs empties every block and region
        /// collection before the base Dispose.
        /// </summary>
        public override void Dispose() {
            Dispose(true);
        }//Dispose()
        #endregion [ -- Constructors -- ]
    }
} //namespace
