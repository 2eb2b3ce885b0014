/*
 * Collects the copy settings for one tablespace: its name, LOB flag, partition count and list, and
 * a copy type. It also owns a dataset options object and a general options object. CopySettings
 * copies only those two owned objects onto another instance.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public sealed class CopyObjPropZOS : DB2BaseUtilObject
    {
        public CopyObjPropZOS()
            : base()
        {
            // Whatever Connection holds after the base constructor runs is what the dataset
            // options receive.
            DatasetProperties = new CopyDatasetsZOS(Connection);
            GeneralProperties = new CopyObjGeneralPropZOS();
        }
        /// <summary>
        /// The target's sub-objects must already exist, which the constructor ensures.
        /// TablespaceName, IsLOB, NumParts, Partitions and CopyType are not copied.
        /// </summary>
        internal void CopySettings(CopyObjPropZOS TargetObj)
        {
            DatasetProperties.CopyTo(TargetObj.DatasetProperties);
            GeneralProperties.CopyTo(TargetObj.GeneralProperties);
        }

        public string TablespaceName { get; set; }
        public bool IsLOB { get; set; }
        public int NumParts { get; set; }
        /// <summary>
        /// This list is not created by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public List<CopyPartZOS> Partitions { get; set; }
        public CopyDatasetsZOS DatasetProperties { get; set; }
        public CopyObjGeneralPropZOS GeneralProperties { get; set; }

        [GlobalizedCategory("\t Copy Specification"), GlobalizedName("Copy type")]
        [PropertyOrder(0)]
        public CopyObjCopyTypeEnum CopyType { get; set; }
    }
}
