/*
 * Tracks offset-based blocks and regions for a pair of compared text documents, on top of
 * ComparedDocsSE. Each document has four ICNSOffsetBlocks collections: blocks, block
 * correspondences, regions and region correspondences. The constructor creates them empty, and
 * Dispose, ClearText, SetText and the Clear methods empty them. AppendBlock marks a region over
 * new text, appends the text, then records a block at its last offset. AddRegion builds a region
 * from a start marker and a later stop marker, carrying the pending region name per document
 * between calls. Any document object that is not DocSecond is handled as the first document.
 */
using System;
using System.Collections;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for CNSComparedDocs.
	/// </summary>
	public class CNSComparedDocs : ComparedDocsSE, ICNSComparedDocs
	{
        /// <summary>
        /// Name of the single block that SetText places over the whole text.
        /// </summary>
        public const string c_sDefaultTextBlockName = "Default_AllTextBlock";

		#region [ -- Constructors -- ]

		public CNSComparedDocs(object docFirst, object docSecond) : this(docFirst, docSecond, 0)
		{
		}//CNSComparedDocs()

        /// <summary>
        /// Every collection is created here, so the properties return non-null until a caller
        /// assigns null through a setter.
        /// </summary>
        public CNSComparedDocs(object docFirst, object docSecond, int nInitLength) : base(docFirst, docSecond, nInitLength)
		{
            m_blocksFirst = new CNSOffsetBlocks();
            m_blocksSecond = new CNSOffsetBlocks();
            m_correspondencesFirst = new CNSOffsetBlocks();
            m_correspondencesSecond = new CNSOffsetBlocks();
            m_regionsFirst = new CNSOffsetBlocks();
            m_regionsSecond = new CNSOffsetBlocks();
            m_correspondRegsFirst = new CNSOffsetBlocks();
            m_correspondRegsSecond = new CNSOffsetBlocks();
        }//CNSComparedDocs()

        public override void Dispose() 
        {
            Dispose(true);
        }//Dispose()

        #endregion [ -- Constructors -- ]

        #region [ -- Protected Methods -- ]
        protected override void Dispose(bool disposing) 
        {
            // Collections are emptied through IDictionary, so any ICNSOffsetBlocks assigned
            // through a setter must also implement IDictionary or the cast throws. With disposing
            // false, only the base Dispose runs.
            if(disposing)
            {
                ((IDictionary)this.m_blocksFirst).Clear();
                ((IDictionary)this.m_blocksSecond).Clear();
                ((IDictionary)this.m_correspondencesFirst).Clear();
                ((IDictionary)this.m_correspondencesSecond).Clear();
                ((IDictionary)this.m_regionsFirst).Clear();
                ((IDictionary)this.m_regionsSecond).Clear();
                ((IDictionary)this.m_correspondRegsFirst).Clear();
                ((IDictionary)this.m_correspondRegsSecond).Clear();
            }//if(disposing)

            base.Dispose(disposing);
        }//Dispose()
        #endregion [ -- Protected Methods -- ]

        #region [ -- Public Properties -- ]

        /// <summary>
        /// Setters swap in the given collection reference as is; the old collection's entries are
        /// not carried over.
        /// </summary>
        public virtual ICNSOffsetBlocks BlocksFirst
        {
            get {
                return m_blocksFirst;
            }
            set
            {
                this.m_blocksFirst = value;
            }
        }//get/set
        
        public virtual ICNSOffsetBlocks BlocksSecond
        {
            get {
                return m_blocksSecond;
            }
            set
            {
                this.m_blocksSecond = value;
            }
        }//get/set

        public virtual ICNSOffsetBlocks CorrespondencesFirst
        {
            get {
                return m_correspondencesFirst;
            }
            set
            {
                this.m_correspondencesFirst = value;
            }
        }//get/set
        
        public virtual ICNSOffsetBlocks CorrespondencesSecond
        {
            get {
                return m_correspondencesSecond;
            }
            set
            {
                this.m_correspondencesSecond = value;
            }
        }//get/set

        #endregion [ -- Public Properties -- ]

        #region [ -- Public Methods -- ]

        /// <summary>
        /// Setting the text first drops every block and region for that document, since their
        /// offsets referred to the old text. Then one default block ending at the last character is
        /// added, with no parent and no correspondence; a 10-character text gets a block ending at
        /// offset 9. Empty text returns false and leaves no block, even when the base SetText
        /// succeeded.
        /// </summary>
        public override bool SetText(Object oDocument, String sText)
        {
            ClearBlocks(oDocument);
            ClearRegions(oDocument);
            bool bRes = base.SetText(oDocument, sText);
            int nLen = GetTextLength(oDocument);
            if(nLen<=0)   return false;
            ICNSOffsetBlock ioffsetblockComments = AddBlock(oDocument, c_sDefaultTextBlockName, nLen-1, false, null);
            return bRes && null!=ioffsetblockComments;
        }//SetText()

        /// <summary>
        /// Appends by rewriting the whole text through base.SetText. That skips this class's
        /// SetText override, so existing blocks and regions survive the append.
        /// </summary>
        public override bool AddText(Object oDocument, ref String sText) 
        {
            return base.SetText(oDocument, base.GetText(oDocument) + sText);
        }//AddText()

        public virtual bool AppendBlocks(ref String sText1, ref String sText2, String sName,
            ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
            ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
            String sLabel1, String sLabel2,
            out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2)
        {
            ioffsetblock1 = null;
            ioffsetblock2 = null;
            // Null and empty texts both count as absent.
            bool bFirst = null != sText1 && sText1.Length>0;
            bool bSecond = null != sText2 && sText2.Length>0;

            // A correspondence link needs a block on both sides, so the correspondence flag is
            // removed from both states when either text is absent.
            if(!bFirst || !bSecond)
            {
                ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.ICN_AddBlockCorrespond);
                ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.ICN_AddBlockCorrespond);
            }//if(!bFirst || !bSecond)

            if(bFirst)
                ioffsetblock1 = AppendBlock(DocFirst, ref sText1, sName,
                    ioffsetblocks_States1, ioffsetblockParent1, sLabel1);

            if(bSecond)
                ioffsetblock2 = AppendBlock(DocSecond, ref sText2, sName,
                    ioffsetblocks_States2, ioffsetblockParent2, sLabel2);

            // With both texts, success needs both blocks; with one text, only that block; with
            // neither, the result is false.
            if(bFirst && bSecond)
                return null!=ioffsetblock1 && null!=ioffsetblock2;
            else
                return (bFirst && null!=ioffsetblock1) || (bSecond && null!=ioffsetblock2);
        }//AppendBlocks()

        /// <summary>
        /// Same as the full overload, with empty labels on both sides.
        /// </summary>
        public virtual bool AppendBlocks(ref String sText1, ref String sText2, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
            ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
            out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2) 
        {
            return AppendBlocks(ref sText1, ref sText2, sName, 
                ioffsetblocks_States1, ioffsetblocks_States2,
                ioffsetblockParent1, ioffsetblockParent2,
                String.Empty, String.Empty,
                out ioffsetblock1, out ioffsetblock2);
        }//AppendBlocks()

        /// <summary>
        /// Both sides share one label and have no parents. The same local receives both out blocks,
        /// so only the success flag reaches the caller.
        /// </summary>
        public virtual bool AppendBlocks(ref String sText1, ref String sText2, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
            String sLabel)
        {
            ICNSOffsetBlock ioffsetblock;
            return AppendBlocks(ref sText1, ref sText2, sName, 
                ioffsetblocks_States1, ioffsetblocks_States2,
                null, null, sLabel, sLabel,
                out ioffsetblock, out ioffsetblock);
        }//AppendBlocks()

        /// <summary>
        /// These shortcuts bind AppendBlock to one document.
        /// </summary>
        public virtual ICNSOffsetBlock AppendBlockFirst(ref String sText, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            return AppendBlock(DocFirst, ref sText, sName,
                ioffsetblocks_States, ioffsetblockParent, sLabel);
        }//AppendBlockFirst()

        public virtual ICNSOffsetBlock AppendBlockSecond(ref String sText, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            return AppendBlock(DocSecond, ref sText, sName,
                ioffsetblocks_States, ioffsetblockParent, sLabel);
        }//AppendBlockSecond()

        public virtual ICNSOffsetBlock AppendBlock(Object oDocument, ref String sText, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            ICNSOffsetBlocks iblocks;
            ICNSOffsetBlocks iblocksCorrespond;
            // Any object other than DocSecond, null included, selects the first document's
            // collections.
            if(oDocument==DocSecond)
            {
                iblocks = BlocksSecond;
                iblocksCorrespond = CorrespondencesSecond;
            }
            else
            {
                iblocks = BlocksFirst;
                iblocksCorrespond = CorrespondencesFirst;
            }//if(oDocument==DocSecond)...else

            int nStart = GetTextLength(oDocument);
            // The end is predicted with SEDocumentAdv's own length measure: an existing length of
            // 100 plus a measured 20 gives a region over offsets 100 to 119.
            int nStop = nStart + SEDocumentAdv.GetStringLengthInSE(ref sText);
            // When the document and the text are both empty, nStop is 0 and there is no last
            // offset, so null is returned before anything is added.
            if(nStop<=0)   return null;
            // The region is added before the text, using offsets computed from the length before
            // appending. AddRegion does nothing unless ICN_AddRegion is set.
            AddRegion(oDocument, nStart, nStop-1, sName,
                ioffsetblocks_States, ioffsetblockParent, sLabel);
            AddText(oDocument, ref sText);
            // Length is read again after appending, so the block ends at the last character
            // actually in the document rather than at the predicted end.
            nStop = GetTextLength(oDocument);
            ICNSOffsetBlock ioffsetblock = null;
            // A block is recorded only with ICN_AddBlock. Without it the method returns null, even
            // though the text and region were added.
            if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlock))
            {
                ioffsetblock = iblocks.AddBlock(nStop - 1, sName,
                    ioffsetblocks_States, ioffsetblockParent);
                if(null==ioffsetblock)   return null;

                if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
                {
                    // A failed correspondence insert makes the method return null, although the
                    // block stays in the block collection.
                    if(null==iblocksCorrespond.AddBlock(ioffsetblock))
                        return null;
                }//if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
            }//if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlock))

            return ioffsetblock;            
        }//AppendBlock()

        /// <summary>
        /// ClearText() -  очищает документы.
        /// </summary>
        public override void ClearText(Object oDocument) 
        {
            // base.ClearText ends in the SetText override above with an empty string. That call
            // drops blocks and regions and returns false without adding the default block.
            base.ClearText(oDocument);
            ClearBlocks(oDocument);
            ClearRegions(oDocument);
		}//ClearText()

        public virtual void ClearBlocksFirst() 
        {
            ClearBlocks(DocFirst);
        }//ClearBlocksFirst()

        public virtual void ClearBlocksSecond() 
        {
            ClearBlocks(DocSecond);
        }//ClearBlocksSecond()

        /// <summary>
        /// Clears blocks and their correspondence collection together, skipping null collections;
        /// regions are handled separately by ClearRegions.
        /// </summary>
        public virtual void ClearBlocks(Object oDocument) 
        {
            if(oDocument==DocSecond)
            {
                if(null!=m_blocksSecond)
                    ((IDictionary)m_blocksSecond).Clear();
                if(null!=m_correspondencesSecond)
                    ((IDictionary)m_correspondencesSecond).Clear();
            }
            else
            {
                if(null!=m_blocksFirst)
                    ((IDictionary)m_blocksFirst).Clear();
                if(null!=m_correspondencesFirst)
                    ((IDictionary)m_correspondencesFirst).Clear();
            }//if(oDocument==DocSecond)...else
        }//ClearBlocks()

        #endregion [ -- Public Methods -- ]

        #region [ ICNSComparedDocs Members ]
        public virtual bool HighlightExtended 
		{
			get { return m_bHighlightExtended; }
			set { m_bHighlightExtended = value; }
		}//HighlightExtended
        
        /// <summary>
        /// Region collections hold the start and stop markers built by AddRegion. The
        /// correspondence collections hold those markers that were added with
        /// ICN_AddBlockCorrespond.
        /// </summary>
        public virtual ICNSOffsetBlocks RegionsFirst 
		{
            get {
                return m_regionsFirst;
            }
            set
            {
                this.m_regionsFirst = value;
            }
		}//RegionsFirst
        
        public virtual ICNSOffsetBlocks RegionsSecond
        {
            get {
                return m_regionsSecond;
            }
            set
            {
                this.m_regionsSecond = value;
            }
        }//RegionsSecond

        public virtual ICNSOffsetBlocks CorrespondRegsFirst 
        {
            get {
                return m_correspondRegsFirst;
            }
            set
            {
                this.m_correspondRegsFirst = value;
            }
        }//CorrespondRegsFirst
        
        public virtual ICNSOffsetBlocks CorrespondRegsSecond 
        {
            get {
                return m_correspondRegsSecond;
            }
            set
            {
                this.m_correspondRegsSecond = value;
            }
        }//CorrespondRegsSecond

        /// <summary>
        /// Uses the same pairing rule as AppendBlocks, but a side counts as present when its stop
        /// offset is above zero. Stop offsets 0 and 15 add only the second region and strip the
        /// correspondence flag from both states.
        /// </summary>
        public virtual bool AddRegions(int nStartOffset1, int nStopOffset1, int nStartOffset2, int nStopOffset2, String sName,
            ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
            ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
            String sLabel1, String sLabel2,
            out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2)            
        {
            ioffsetblock1 = null;
            ioffsetblock2 = null;
            bool bFirst = nStopOffset1 > 0;
            bool bSecond = nStopOffset2 > 0;

            if(!bFirst || !bSecond)
            {
                ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.ICN_AddBlockCorrespond);
                ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.ICN_AddBlockCorrespond);
            }//if(!bFirst || !bSecond)

            if(bFirst)
                ioffsetblock1 = AddRegion(DocFirst, nStartOffset1, nStopOffset1, sName,
                    ioffsetblocks_States1, ioffsetblockParent1, sLabel1);

            if(bSecond)
                ioffsetblock2 = AddRegion(DocSecond, nStartOffset2, nStopOffset2, sName,
                    ioffsetblocks_States2, ioffsetblockParent2, sLabel2);

            if(bFirst && bSecond)
                return null!=ioffsetblock1 && null!=ioffsetblock2;
            else
                return (bFirst && null!=ioffsetblock1) || (bSecond && null!=ioffsetblock2);
        }//AddRegions()

        public virtual ICNSOffsetBlock AddRegionFirst(int nStartOffset, int nStopOffset, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            return AddRegion(DocFirst, nStartOffset, nStopOffset, sName,
                ioffsetblocks_States,  ioffsetblockParent, sLabel);
        }//AddRegionFirst()

        public virtual ICNSOffsetBlock AddRegionSecond(int nStartOffset, int nStopOffset, String sName, 
            ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            return AddRegion(DocSecond, nStartOffset, nStopOffset, sName,
                ioffsetblocks_States,  ioffsetblockParent, sLabel);
        }//AddRegionSecond()

        /// <summary>
        /// A region is stored as two marker blocks in one collection: a start marker at
        /// nStartOffset and a stop marker at nStopOffset. Start and stop may come in separate
        /// calls. The name given at start is kept per document and used for the stop marker,
        /// whatever sName the stop call passes.
        /// </summary>
        public virtual ICNSOffsetBlock AddRegion(Object oDocument, int nStartOffset, int nStopOffset,
            String sName, ICNSOffsetBlock_States ioffsetblocks_States,
            ICNSOffsetBlock ioffsetblockParent, String sLabel)
        {
            ICNSOffsetBlocks iregions;
            ICNSOffsetBlocks iregionsCorrespond;
            if(oDocument==DocSecond)
            {
                iregions = RegionsSecond;
                iregionsCorrespond = CorrespondRegsSecond;
            }
            else
            {
                iregions = RegionsFirst;
                iregionsCorrespond = CorrespondRegsFirst;
            }//if(oDocument==DocSecond)...else

            ICNSOffsetBlock ioffsetblock = null;
            // Without ICN_AddRegion nothing is added and null is returned.
            if(0 == ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddRegion))
                return null;

            if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_StartAddRegion))
            {
                // The start marker is stored without the stop flag, so each marker carries only
                // its own role.
                ICNSOffsetBlock_States ioffsetblocks_StatesX = ioffsetblocks_States & ~(ICNSOffsetBlock_States.ICN_StopAddRegion);
                ioffsetblock = iregions.AddBlock(nStartOffset, sName,
                    ioffsetblocks_StatesX, ioffsetblockParent, sLabel);
                // The opening name is recorded even when AddBlock returned null.
                if(oDocument==DocSecond)
                    m_sOpeningRegionNameSecond = sName;
                else
                    m_sOpeningRegionNameFirst = sName;

                if(null!=ioffsetblock && 0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
                {
                    iregionsCorrespond.AddBlock(ioffsetblock);
                }//if(null!=ioffsetblock && 0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
            }//if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_StartAddRegion))

            if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_StopAddRegion))
            {
                // A stop is ignored when no region is open for this document, such as a stop with
                // no prior start, or a second stop after the first one closed the region.
                if((oDocument==DocSecond && m_sOpeningRegionNameSecond!=String.Empty)
                    || (oDocument!=DocSecond && m_sOpeningRegionNameFirst!=String.Empty))
                {
                    ICNSOffsetBlock_States ioffsetblocks_StatesX = ioffsetblocks_States & ~(ICNSOffsetBlock_States.ICN_StartAddRegion);
                    ioffsetblock = iregions.AddBlock(nStopOffset,
                        (oDocument==DocSecond) ? m_sOpeningRegionNameSecond : m_sOpeningRegionNameFirst,
                        ioffsetblocks_StatesX, ioffsetblockParent, sLabel);
                    if(null!=ioffsetblock)
                    {
                        // The open name is cleared only once the stop marker is stored, so a
                        // failed stop leaves the region open for another try.
                        if(oDocument==DocSecond)
                            m_sOpeningRegionNameSecond = String.Empty;
                        else
                            m_sOpeningRegionNameFirst = String.Empty;

                        if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
                        {
                            iregionsCorrespond.AddBlock(ioffsetblock);
                        }//if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_AddBlockCorrespond))
                    }//if(null!=ioffsetblock)
                }//if(oDocument==DocSecond && m_sOpeningRegionNameSecond!=String.Empty)...
            }//if(0 != ((ICNSOffsetBlock_States)ioffsetblocks_States & ICNSOffsetBlock_States.ICN_StopAddRegion))

            // With both flags in one call, the stop marker is returned; with only the start flag,
            // the start marker; null when nothing was stored.
            return ioffsetblock;
        }//AddRegion()

        public virtual void ClearRegionsFirst() 
        {
            ClearRegions(DocFirst);
        }//ClearRegionsFirst()
        
        public virtual void ClearRegionsSecond() 
        {
            ClearRegions(DocSecond);
        }//ClearRegionsSecond()
        
        /// <summary>
        /// Besides emptying both region collections, this forgets any open region name, so a later
        /// stop cannot close a region begun in the old text.
        /// </summary>
        public virtual void ClearRegions(Object oDocument) 
        {
            if(oDocument==DocSecond)
            {
                m_sOpeningRegionNameSecond = String.Empty;
                if(null!=m_regionsSecond)
                    ((IDictionary)m_regionsSecond).Clear();
                if(null!=m_correspondRegsSecond)
                    ((IDictionary)m_correspondRegsSecond).Clear();
            }
            else
            {
                m_sOpeningRegionNameFirst = String.Empty;
                if(null!=m_regionsFirst)
                    ((IDictionary)m_regionsFirst).Clear();
                if(null!=m_correspondRegsFirst)
                    ((IDictionary)m_correspondRegsFirst).Clear();
            }//if(oDocument==DocSecond)...else
        }//ClearRegions()

        #endregion [ ICNSComparedDocs Members ]

        #region [ -- Private Methods -- ]
        /// <summary>
        /// Used by SetText. Here the correspondence goes to the other document's collection: a
        /// block in the second document is added to CorrespondencesFirst, and one in the first to
        /// CorrespondencesSecond.
        /// </summary>
        private ICNSOffsetBlock AddBlock(Object oDocument, String sName, int nEndOffset, bool bHasCorrespondBlock, ICNSOffsetBlock ioffsetblockParent)
        {
            ICNSOffsetBlocks iblocks;
            ICNSOffsetBlocks iblocksCorrespond;
            if (oDocument == DocSecond)
            {
                iblocks = BlocksSecond;
                iblocksCorrespond = CorrespondencesFirst;
            }
            else
            {
                iblocks = BlocksFirst;
                iblocksCorrespond = CorrespondencesSecond;
            }//if(oDocument==DocSecond)...else

            // This AddBlock overload takes no state flags and no label.
            ICNSOffsetBlock ioffsetblock = iblocks.AddBlock(nEndOffset, sName, ioffsetblockParent);
            if (null == ioffsetblock) return null;

            if (bHasCorrespondBlock)
            {
                if (null == iblocksCorrespond.AddBlock(ioffsetblock))
                    return null;
            }//if(bHasCorrespondBlock)

            return ioffsetblock;
        }//AddBlock()
        #endregion [ -- Private Methods -- ]
        #region [ -- Private Variables -- ]
        private bool m_bHighlightExtended;
        private ICNSOffsetBlocks m_blocksFirst;
        private ICNSOffsetBlocks m_blocksSecond;
        private ICNSOffsetBlocks m_correspondencesFirst;
        private ICNSOffsetBlocks m_correspondencesSecond;

        private ICNSOffsetBlocks m_regionsFirst;
        private ICNSOffsetBlocks m_regionsSecond;
        private ICNSOffsetBlocks m_correspondRegsFirst;
        private ICNSOffsetBlocks m_correspondRegsSecond;
        /// <summary>
        /// Name of the region whose start marker was added and whose stop marker has not been yet;
        /// String.Empty means no region is open.
        /// </summary>
        private string m_sOpeningRegionNameFirst = String.Empty;
        private string m_sOpeningRegionNameSecond = String.Empty;
        #endregion [ -- Private Variables -- ]
    }//CNSComparedDocs
}
