/*
 * A plain property bag for one table column: its data type and size (length, precision, scale),
 * identity, nullability, key membership, encryption and compression settings, default and check
 * constraint. It has no logic of its own.
 */
using System;
using Quest.Toad.SAP.Doe.ASE.Table;

namespace Quest.Toad.SAP.Trl.ASE.Column
{
    public sealed class ColumnData
    {
        public string Datatype { get; set; }
        public bool Variable { get; set; }// Yes or No
        public int? Precision { get; set; }
        /// <summary>
        /// 'length' in RC,'Int NULL' in ISQL
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// Decimal point e.g. 10.2 Scale='2'
        /// </summary>
        public int? Scale { get; set; }
        public bool Identity { get; set; }// 35 Yes, 254 No
        public int ColumnID { get; set; }
        public bool AllowNull { get; set; }
        public bool PartOfPK { get; set; }//127 if True,0
        /// <summary>
        /// Set independently of isEncrypted and Compressed; nothing in this class derives one from
        /// the others.
        /// </summary>
        public bool IsEncryptedOrCompressed { get; set; }
        public string EncryptionKey { get; set; }
        public bool isEncrypted { get; set; }
        public string EncryptDB { get; set; }
        public string EKUser { get; set; }
        public bool IsUserDataype { get; set; }
       
        /// <summary>
        /// Typed as object, so readers must check or cast its runtime type themselves.
        /// </summary>
        public object DefaultValue { get; set; }
        public string BindDefaultName { get; set; }
        public DefaultValueTypes DefaultValueType { get; set; } 
        public object CheckConstraint { get; set; }

        public bool Compressed { get; set; }
        public LOBCompressionColumnEnum LobCompressionLevel { get; set; }

        public bool IsLOBDatatype { get; set; }


    }
}
