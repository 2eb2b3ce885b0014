/*
 * Describes the space a database uses on one device for display in a property grid. Name and
 * DisplayName are hidden from browsing. Size, its unit and the data or log storage kind appear
 * together in the Size category, ordered 1 to 3, with globalized labels and descriptions.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
namespace Quest.Toad.SAP.Doe.ASE.Database
{
    public sealed class DeviceConfiguration
    {
        [Browsable( false )]
        public string Name { get; set; }

        [Browsable( false )]
        public string DisplayName { get; set; }

        [GlobalizedName( "Size to use on device" )]
        [GlobalizedCategory( "Size" )]
        [PropertyOrder( 1 )]
        [GlobalizedDescription( "The amount of space to use on the device." )]
        public int Size { get; set; }

        [GlobalizedName( "Unit of measure" )]
        [GlobalizedCategory( "Size" )]
        [PropertyOrder( 2 )]
        [GlobalizedDescription( "The unit of measure." )]
        [System.ComponentModel.DisplayName( "Unit of Measure" )]
        public UnitOfMeasure SizeModifier { get; set; }

        [GlobalizedName( "Device type" )]
        [GlobalizedCategory( "Size" )]
        [PropertyOrder( 3 )]
        [GlobalizedDescription( "Data stored on the device." )]
        [System.ComponentModel.DisplayName( "Storage" )]
        public StorageType DeviceType { get; set; }

        /// <summary>
        /// Whether the device holds data or log.
        /// </summary>
        public enum StorageType
        {
            Data,
            Log
        }

        public enum UnitOfMeasure
        {
            KB,
            MB,
            GB,
            TB
        }
    }
}
