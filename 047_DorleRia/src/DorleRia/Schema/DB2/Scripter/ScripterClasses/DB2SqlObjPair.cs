using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.Scripter.Properties;

namespace DorleRia.Schema.DB2.Scripter.ScripterClasses
{
    //-----------------------------------------------------------------------------
    /// <summary>
    /// The class DB2SqlObjPair is responsible to keep object instance pairs. 
    /// </summary>
    //-----------------------------------------------------------------------------
    public class DB2SqlObjPair : IDB2SqlObjPair
    {
        //-----------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iKeyObject">Key object.</param>
        /// <param name="iRefObject">Ref. object.</param>
        /// <param name="indReferenceKind">Reference kind.</param>
        /// <param name="indImpactActionFinal">Final impact action.</param>
        /// <param name="sImpactCommentFinal">Final impact comment.</param>
        /// <param name="indImpactAction">Impact action.</param>
        /// <param name="sImpactComment">Impact comment.</param>
        //-----------------------------------------
        public DB2SqlObjPair(
                         NodeId iKeyObject
                        ,NodeId iRefObject
                        ,ReferencesKindInd indReferenceKind
                        ,ActionImpactInd indImpactActionFinal
                        ,string           sImpactCommentFinal
                        ,ActionImpactInd indImpactAction
                        ,string           sImpactComment
        ) {
            // The final impact comment is accepted but not stored; ImpactCommentFinal
            // returns the plain ImpactComment instead.
            this.impactActionFinal = indImpactActionFinal; // ActionImpactInd
            this.KeyObject         = iKeyObject        ; // NodeId
            this.RefObject         = iRefObject        ; // NodeId
            this.ReferenceKind     = indReferenceKind  ; // ReferencesKindInd
            this.ImpactAction      = indImpactAction   ; // ActionImpactInd
            this.ImpactComment     = sImpactComment    ; // string
        } // constructor ()


        //-----------------------------------------
        /// <summary>
        /// Property for object path for key object.
        /// There is a difference between the str.
        /// representation of object paths for 
        /// 57 and 58 compare sessions and in some
        /// other cases too!
        /// </summary>
        //---------------------------------------------
        public string KeyObjectStr {
            // Throws NullReferenceException when KeyObject is null, unlike RefObjectStr, which
            // guards against a null object.
            get { return this.KeyObject.ToString() ; } // get
        } // KeyObjectStr

        //-----------------------------------------
        /// <summary>
        /// Property for object path for ref. object.
        /// There is a difference between the str.
        /// representation of object paths for 
        /// 57 and 58 compare sessions and in some
        /// other cases too!
        /// </summary>
        //---------------------------------------------
        public string RefObjectStr
        {
            get
            {
                // A pair may have no referenced object; callers then get an empty string rather
                // than null.
                if (this.RefObject != null)
                    return this.RefObject.ToString() ;
                return string.Empty ;
            } // get
        } // RefObjectStr
        

        #region IDB2SqlObjPair Members

        public NodeId                KeyObject              {get; set;}
        //-----------------------------------------
        // ImpactActionFinal            
        private ActionImpactInd      impactActionFinal;
        public ActionImpactInd       ImpactActionFinal { 
            // Returns the final impact action passed to the constructor.
            get { 
                return this.impactActionFinal ; 
            } // get
        } // ImpactActionFinal
        //-----------------------------------------
        // ImpactCommentFinal            
        public string                ImpactCommentFinal       { 
            // Mirrors ImpactComment; the two always stay equal because this property has no
            // setter.
            get {
                return this.ImpactComment ; 
            } // get
        } // ImpactCommentFinal
        //-----------------------------------------
        public NodeId                RefObject                {get; set;}
        public ReferencesKindInd     ReferenceKind            {get; set;}
        public ActionImpactInd       ImpactAction             {get; set;}
        public string                ImpactComment            {get; set;}
        #endregion        
    } // class DB2SqlObjPair
} // namespace DorleRia.Schema.DB2.Scripter.ScripterClasses
