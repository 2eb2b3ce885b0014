using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    public sealed class LoadPartZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Gives each partition empty field and criteria collections and empty dataset names, so
        /// they are never null. PartDDName stays null.
        /// </summary>
        public LoadPartZOS()
        {
            PartFieldSpecifications = new List<LoadObjFieldSpec>();
            PartSelectionCriteria = new LoadCriteriaProp();

            PartDataset = string.Empty;
            UseDiscardDataset = false;
            DiscardDataset = string.Empty;
        }

        /// <summary>
        /// Fieldspecification part property
        /// </summary>
        public List<LoadObjFieldSpec> PartFieldSpecifications { get; set; }

        /// <summary>
        /// Selection criteria part property
        /// </summary>
        public LoadCriteriaProp PartSelectionCriteria { get; set; }

        /// <summary>
        /// Part dataset
        /// </summary>
        public string PartDataset { get; set; }

        /// <summary>
        /// Part ddname
        /// </summary>
        public string PartDDName { get; set; }

        /// <summary>
        /// Use discard dataset part property
        /// </summary>
        public bool UseDiscardDataset { get; set; }

        /// <summary>
        /// Discard dataset part property
        /// </summary>
        public string DiscardDataset { get; set; }

        /// <summary>
        /// One-based; MakePartitions numbers partitions from 1.
        /// </summary>
        public int PartNumber { get; set; }
    }
}
