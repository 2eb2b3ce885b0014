/*
 * Holds index settings that are edited together, where every value starts as an "unchanged"
 * marker. The strings begin as GlobalString.Unchanged, and the nullable flags begin null, which
 * the grid shows as <Unchanged>. The nested converter turns Bufferpool and PieceSizeValue into
 * drop-down lists headed by the same marker. It reads bufferpool names through Connection and
 * chooses piece sizes by the current PieceSizeUnit. Clone copies the values into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
// ReSharper disable RedundantAttributeUsageProperty

namespace Quest.Toad.DB2.Doe.Index
{
    internal class IndexPropertiesZOSMulti : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// The leading space and tab set the category order: after the shared space, a tab sorts
        /// before 'P', so General comes ahead of Piece Size under an ordinal sort of names.
        /// </summary>
        private const string GeneralCatagory = " \tGeneral";
        private const string PieceSizeCatagory = " Piece Size";

        #region members

        /// <summary>
        /// GetBufferpools needs this when the bufferpool list is opened; the parameterless
        /// constructor leaves it null.
        /// </summary>
        [Browsable(false)]
        public IConnection Connection { get; set; }

        #endregion

        #region constructors

        public IndexPropertiesZOSMulti()
        { }

        /// <summary>
        /// Initialize a new instance of the IndexPropertiesZOSMulti class.
        /// </summary>
        public IndexPropertiesZOSMulti(IConnection connection)
        {
            Connection = connection;
        }

        #endregion

        #region properties

        private string m_bufferpool = GlobalString.Unchanged;
        [GlobalizedName("Bufferpool")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(1)]
        [TypeConverter(typeof(IndexZOSConverterMulti))]
        public string Bufferpool
        {
            get { return m_bufferpool; }
            set { m_bufferpool = value; }
        }

        /// <summary>
        /// Null means no new value has been picked; any non-null value is an explicit choice.
        /// </summary>
        private Nullable<MultiTrueFalseEnum> m_compress;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Compress")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(3)]
        public Nullable<MultiTrueFalseEnum> Compress
        {
            get { return m_compress; }
            set { m_compress = value; }
        }

        private Nullable<MultiTrueFalseEnum> m_canCopy;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Copy")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(3)]
        public Nullable<MultiTrueFalseEnum> CanCopy
        {
            get { return m_canCopy; }
            set { m_canCopy = value; }
        }

        private Nullable<MultiTrueFalseEnum> m_clustered;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Clustered")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(3)]
        public Nullable<MultiTrueFalseEnum> Clustered
        {
            get { return m_clustered; }
            set { m_clustered = value; }
        }

        private Nullable<MultiTrueFalseEnum> m_padded;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Padded")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(3)]
        public Nullable<MultiTrueFalseEnum> Padded
        {
            get { return m_padded; }
            set { m_padded = value; }
        }

        private Nullable<MultiTrueFalseEnum> m_close;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Datasets eligible for close")]
        [GlobalizedCategory(GeneralCatagory)]
        [PropertyOrder(3)]
        public Nullable<MultiTrueFalseEnum> Close
        {
            get { return m_close; }
            set { m_close = value; }
        }

        /// <summary>
        /// Not nullable, so it starts at the enum's zero value. GetPieceSizes reads it to choose
        /// the list for PieceSizeValue, so changing the unit changes which sizes are offered but
        /// does not clear a value already chosen.
        /// </summary>
        private PieceSizeUnitIndexMulti m_pieceSizeUnit;
        [Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Piece size unit")]
        [GlobalizedCategory(PieceSizeCatagory)]
        [PropertyOrder(1)]
        public PieceSizeUnitIndexMulti PieceSizeUnit
        {
            get { return m_pieceSizeUnit; }
            set { m_pieceSizeUnit = value; }
        }

        private string m_pieceSizeValue = GlobalString.Unchanged;
        [GlobalizedName("Piece size value")]
        [GlobalizedCategory(PieceSizeCatagory)]
        [PropertyOrder(2)]
        [TypeConverter(typeof(IndexZOSConverterMulti))]
        public string PieceSizeValue
        {
            get { return m_pieceSizeValue; }
            set { m_pieceSizeValue = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Both overrides ignore the descriptor: no property is forced read-only, and each one
        /// passes the filter, whatever the current values.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
        {
            return false;
        }

        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor property)
        {
            return true;
        }

        /// <summary>
        /// Built with the parameterless constructor, so Connection is not carried over and stays
        /// null on the copy. Every other field is copied one by one: strings by reference, nullable
        /// enums and the unit by value.
        /// </summary>
        public object Clone()
        {
            IndexPropertiesZOSMulti returnValue = new IndexPropertiesZOSMulti();

            returnValue.m_bufferpool = m_bufferpool;
            returnValue.m_close = m_close;
            returnValue.m_compress = m_compress;
            returnValue.m_canCopy = m_canCopy;
            returnValue.m_clustered = m_clustered;
            returnValue.m_padded = m_padded;
            returnValue.m_pieceSizeUnit = m_pieceSizeUnit;
            returnValue.m_pieceSizeValue = m_pieceSizeValue;
            return returnValue;
        }

        #endregion

        #region Nested type: IndexZOSConverter

        /// <summary>
        /// Marks the property as having a fixed list of choices; a property other than the two
        /// handled names gets null from GetStandardValues.
        /// </summary>
        private class IndexZOSConverterMulti : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Casts the grid's selected object to this class; the property name then decides
                // which list to build.
                IndexPropertiesZOSMulti target = (IndexPropertiesZOSMulti)context.Instance;

                switch (context.PropertyDescriptor.Name)
                {
                    case "Bufferpool":
                        return GetBufferpools(target);
                    case "PieceSizeValue":
                        return GetPieceSizes(target);
                }

                return null;
            }

            private StandardValuesCollection GetBufferpools(IndexPropertiesZOSMulti props)
            {
                // Get the path where the bufferpool trl file resides.
                var typeTrl = props.Connection.TypeTrl;
                // Location is joined directly to the name, so it must end with a path separator
                // for "BUFFERPOOL" to name an entry inside it.
                string bufferpoolPath = typeTrl.Location + "BUFFERPOOL";

                // Initialize a list that will be sourced by the standard values collection.
                BufferPoolListTrl oBufferPoolListTrl = new BufferPoolListTrl(bufferpoolPath, props.Connection);

                List<string> aItems = new List<string> { GlobalString.Unchanged }; // Add the "Unchanged" choice to the top of the list.

                aItems.AddRange(oBufferPoolListTrl.GetTrls().Select(trl => trl.Name).ToList()); // Add the items to the existing list.

                return new StandardValuesCollection(aItems);
            }

            private StandardValuesCollection GetPieceSizes(IndexPropertiesZOSMulti props)
            {
                // Each list holds powers of two after the unchanged marker. K runs from 256 to
                // 268435456 (21 sizes), and M runs from 1 to 262144 (19 sizes). The two lists end
                // at the same amount, since 268435456 / 1024 = 262144, and the K list starts at
                // 256 K, a quarter of the first M entry.
                if (props.PieceSizeUnit == PieceSizeUnitIndexMulti.K)
                {
                    return new StandardValuesCollection(
                        new[]
						{
							GlobalString.Unchanged,
							"256",
							"512",
							"1024",
							"2048",
							"4096",
							"8192",
							"16384",
							"32768",
							"65536",
							"131072",
							"262144",
							"524288",
							"1048576",
							"2097152",
							"4194304",
							"8388608",
							"16777216",
							"33554432",
							"67108864",
							"134217728",
							"268435456"
						}
                        );
                }
                if (props.PieceSizeUnit == PieceSizeUnitIndexMulti.M)
                {
                    return new StandardValuesCollection(
                        new[]
						{
							GlobalString.Unchanged,
							"1",
							"2",
							"4",
							"8",
							"16",
							"32",
							"64",
							"128",
							"256",
							"512",
							"1024",
							"2048",
							"4096",
							"8192",
							"16384",
							"32768",
							"65536",
							"131072",
							"262144"
						}
                        );
                }

                // Reached for any unit other than K and M, and offers nine sizes from 1 to 256.
                return new StandardValuesCollection(
                    new[]
					{
						GlobalString.Unchanged,
						"1",
						"2",
						"4",
						"8",
						"16",
						"32",
						"64",
						"128",
						"256"
					}
                    );
            }
        }

        #endregion
    }
}
