/*
 * Declares the settable options of a DB2 LUW table, on top of the base LUW table properties and
 * the comment from the two inherited interfaces. Choice-valued members use enums from
 * LuwTableEnums.cs, and related objects such as tablespaces and the security policy are held as
 * ITrl references. The interface has no access modifier, so it is internal to its assembly.
 */
namespace Quest.Toad.DB2.Doe.Table
{
    interface ILuwTableProperties
        : Quest.Toad.DB2.Doe.Base.IBaseTableProperties_LUW
        , Base.IHasComment
    {
        #region Properties

        bool AppendData { get; set; }

        string Clustering { get; set; }
        global::Quest.Toad.Trl.ITrl TablespaceForIndexes { get; set; }

        bool Cycle { get; set; }
        
        /// <summary>
        /// This type is nested in LuwTableProperties and is a different type from the two-member
        /// DataCaptureEnum in the TableZOS namespace.
        /// </summary>
        LuwTableProperties.DataCaptureEnum DataCapture { get; set; }      

        bool IsDataCompression { get; set; }

        bool IsIncludeLongvarColumns { get; set; }
        
        bool IsMDC { get; set; } 

        bool IsPartitioned { get; set; }
        
        bool IsRestrictOnDrop { get; set; }
        
        bool IsTemporal { get; set; }
            
        bool IsValueCompression { get; set; }

        bool IsVolatile { get; set; }

        LocksizeEnum Locksize { get; set; }
        
        LoggingEnum LogUOW { get; set; }

        global::Quest.Toad.Trl.ITrl TablespaceForLongData { get; set; }


        bool NotLoggedInitially { get; set; }
        
        /// <summary>
        /// The interface sets no range on this value; any check belongs to the implementing class.
        /// </summary>
        int PercentFree { get; set; }

        DorleRia.Schema.DB2.DBModel.CNS2Table_UDB.RowCompressionModeInd RowCompressionMode { get; set; }

        global::Quest.Toad.Trl.ITrl SecurityPolicy { get; set; }

        bool WithEmptyTable { get; set; }
        #endregion
    }
}
