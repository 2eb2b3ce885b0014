/*
 * Describes a filter over DB2 LUW packages: each property is mapped by its SqlFilterColumn
 * attribute to a catalog column, and its GlobalizedName, category and PropertyOrder attributes set
 * how it is labelled and ordered. Enum criteria default to Any, and their members carry SqlLiteral
 * codes for the column values. The copy constructor clones every nested filter-info object so that
 * copies stay independent, and Clone and Equals build on it. Serialization in both directions is
 * handed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable()]
	public sealed class PackageFilterInfoLUW : DB2SqlFilterInfo
	{
		#region Cost
		/// <summary>
		/// Nested filter objects are readonly and exposed through getter-only properties, so
		/// callers change their contents in place but never swap them; only the constructors assign
		/// them.
		/// </summary>
		private readonly StringFilterInfo  boundby  = new StringFilterInfo();
		private readonly StringFilterInfo  definer = new StringFilterInfo();
		private ValidEnum       valid       = ValidEnum.Any;
		private readonly NumberFilterInfo  totalSect   = new NumberFilterInfo();
		private IsolationEnum       isolation       = IsolationEnum.Any;
		private BlockingEnum       blocking       = BlockingEnum.Any;
		private ExplainSnapshotEnum       explainSnapshot       = ExplainSnapshotEnum.Any;
		private readonly DateTimeFilterInfo lastBindTime  = new DateTimeFilterInfo();
		private ReoptvarEnum       reoptvar       = ReoptvarEnum.Any;
		private readonly StringFilterInfo  pkgversion    = new StringFilterInfo();
		#endregion 
		#region Enumerations

		/// <summary>
		/// Member values are distinct bits so several levels can be combined, for example CS | RR
		/// gives 3; Any is 0, meaning no bit is set.
		/// </summary>
		[Flags]
		[Serializable]
		public enum IsolationEnum
		{
			[GlobalizedName("Any")]
			Any=0x0000,
			[GlobalizedName("Cursor stability")]
			[SqlLiteral("'CS'")]
			CS=0x0001,
			[GlobalizedName("Repeatable read ")]
			[SqlLiteral("'RR'")]
			RR=0x0002,
			[GlobalizedName("Read stability ")]
			[SqlLiteral("'RS'")]
			RS=0x0004,
			[GlobalizedName("Uncommitted read")]
			[SqlLiteral("'UR'")]
			UR=0x0008,
		}

		[Flags]
		[Serializable]
		public enum BlockingEnum
		{
			[GlobalizedName("Any")]
			Any=0x0000,
			[GlobalizedName("Block all cursors")]
			[SqlLiteral("'B'")]
			BlockAllCursors=0x0001,
			[GlobalizedName("No blocking ")]
			[SqlLiteral("'N'")]
			NoBlocking=0x0002,
			[GlobalizedName("Block unambiguous cursors")]
			[SqlLiteral("'U'")]
			BlockUnambiguousCursors=0x0004,
		}

		[Flags]
		[Serializable]
		public enum ExplainSnapshotEnum
		{     
			[GlobalizedName("Any")]
			Any=0x0000,
			[GlobalizedName("No")]
			[SqlLiteral("'N'")]
			No=0x0001,
			[GlobalizedName("Yes (static) ")]
			[SqlLiteral("'Y'")]
			Yes=0x0002,
			[GlobalizedName("All (static and dynamic)")]
			[SqlLiteral("'A'")]
			All=0x0004,
		}

		[Flags]
		[Serializable]
		public enum ReoptvarEnum
		{
			[GlobalizedName("Any")]
			Any=0x0000,
			[GlobalizedName("Not reoptimized ")]
			[SqlLiteral("'N'")]
			No=0x0001,
			[GlobalizedName("Reoptimized at every OPEN or EXECUTE")]
			[SqlLiteral("'A'")]
			Always=0x0002,
			[GlobalizedName("Reoptimized only at first OPEN or EXECUTE")]
			[SqlLiteral("'O'")]
			First=0x0004,
		}

		[Flags]
		[Serializable]
		public enum ValidEnum
		{
			[GlobalizedName( "Any")]
			Any=0,
			[GlobalizedName ( "Not Valid")]
			[SqlLiteral("'N'")]
			No=0x0001,
			[GlobalizedName ( "Valid")]
			[SqlLiteral("'Y'")]
			Yes=0x0002,
			[GlobalizedName ( "Inoperative")]
			[SqlLiteral("'X'")]
			Inoperative=0x0004,
		}
		#endregion

		/// <summary>
		/// The second SqlFilterColumn argument is a LOWER() form of the column, the same pattern
		/// GetColumnName uses for PKGNAME when not case sensitive.
		/// </summary>
		[GlobalizedName ( "Bound By" )]
		[SqlFilterColumn ( "BOUNDBY", "LOWER(BOUNDBY)" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(3)]
		public StringFilterInfo Boundby
		{
			get { return boundby; }
		}

		[GlobalizedName ( "Definer" )]
		[SqlFilterColumn ( "DEFINER", "LOWER(DEFINER)" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(1)]
		public StringFilterInfo Definer
		{
			get { return definer; }
		}

		[GlobalizedName ( "Valid" )]
		[SqlFilterColumn ( "VALID" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(4)]
		public ValidEnum Valid
		{
			get { return valid; }
			set { valid=value; }
		}

		[GlobalizedName ( "Number of Sections " )]
		[SqlFilterColumn ( "TOTAL_SECT" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(7)]
		public NumberFilterInfo TotalSect
		{
			get { return totalSect; }
		}

		[GlobalizedName ( "Isolation Level" )]
		[SqlFilterColumn ( "ISOLATION" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(5)]
		public IsolationEnum Isolation
		{
			get { return isolation; }
			set { isolation=value; }
		}

		[GlobalizedName ( "Cursor Blocking" )]
		[SqlFilterColumn ( "BLOCKING" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(6)]
		public BlockingEnum Blocking
		{
			get { return blocking; }
			set { blocking=value; }
		}

		[GlobalizedName ( "EXPLSNAP bind option" )]
		[SqlFilterColumn ( "EXPLAIN_SNAPSHOT" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(9)]
		public ExplainSnapshotEnum ExplainSnapshot
		{
			get { return explainSnapshot; }
			set { explainSnapshot=value; }
		}

		[GlobalizedName ( "Last Bind DateTime" )]
		[SqlFilterColumn ( "LAST_BIND_TIME" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(8)]
		public DateTimeFilterInfo LastBindTime
		{
			get { return lastBindTime; }
		}

		[GlobalizedName ( "Path is reoptimized " )]
		[SqlFilterColumn ( "REOPTVAR" )]
		[GlobalizedCategory( "Additional Fields" )]
		[PropertyOrder(10)]
		public ReoptvarEnum Reoptvar
		{
			get { return reoptvar; }
			set { reoptvar=value; }
		}

		[GlobalizedName ( "Version" )]
		[SqlFilterColumn ( "PKGVERSION", "LOWER(PKGVERSION)" )]
		[PropertyOrder(2)]
		public StringFilterInfo Pkgversion
		{
			get { return pkgversion; }
		}

		/// <summary>
		/// Chooses the package-name expression from the inherited CaseSensitive flag: true gives
		/// "PKGNAME", false gives "LOWER(PKGNAME)".
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "PKGNAME" : "LOWER(PKGNAME)";
		}

		public PackageFilterInfoLUW( )
		{ }

		/// <summary>
		/// Nested filter objects are cloned rather than shared, so editing the copy's Definer
		/// leaves the source unchanged; enum fields are value types and are assigned directly.
		/// </summary>
		public PackageFilterInfoLUW( PackageFilterInfoLUW copy )
			: base( copy )
		{
			boundby = (StringFilterInfo)copy.boundby.Clone( );
			definer = (StringFilterInfo)copy.definer.Clone( );
			valid = copy.valid;
			totalSect = (NumberFilterInfo)copy.totalSect.Clone( );
			isolation = copy.isolation;
			blocking = copy.blocking;
			explainSnapshot = copy.explainSnapshot;
			lastBindTime = (DateTimeFilterInfo)copy.lastBindTime.Clone( );
			reoptvar = copy.reoptvar;
			pkgversion = (StringFilterInfo)copy.pkgversion.Clone( );
		}

		/// <summary>
		/// Field initializers run before this body, so every readonly filter object already exists
		/// when CustomDeserializer fills the instance.
		/// </summary>
		public PackageFilterInfoLUW( SerializationInfo sinfo, StreamingContext sc )
		{
			ModuleSettings.CustomDeserializer( this, sinfo, sc );
		}

		/// <summary>
		/// Goes through the copy constructor, so the result carries its own clones of every nested
		/// filter.
		/// </summary>
		public override object Clone( )
		{
			return new PackageFilterInfoLUW(this);
		}

		/// <summary>
		/// Returning the base hash stays consistent with Equals, because two instances are equal
		/// only when base.Equals already holds for them.
		/// </summary>
		public override int GetHashCode( )
		{
			return base.GetHashCode();
		}

		public override bool Equals( object obj )
		{
			// The base comparison runs first; only if it succeeds are the package-specific fields
			// compared.
			if( !base.Equals(obj) ){ return false;}
			// The as cast yields null for an object of another type, and the null test below then
			// makes Equals return false.
			PackageFilterInfoLUW other = obj as PackageFilterInfoLUW;
			return (
				other != null  &&
				boundby.Equals(other.boundby) &&
				definer.Equals(other.definer) &&
				valid.Equals(other.valid) &&
				totalSect.Equals( other.totalSect) &&
				isolation.Equals(other.isolation) &&
				blocking.Equals(other.blocking) &&
				explainSnapshot.Equals(other.explainSnapshot) &&
				lastBindTime.Equals(other.lastBindTime) &&
				reoptvar.Equals(other.reoptvar) &&
				pkgversion.Equals(other.pkgversion)
				);
		}

		/// <summary>
		/// Serialization is delegated to ModuleSettings, the counterpart of the deserializing
		/// constructor above.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			ModuleSettings.CustomSerializer( this, info, context );
		}
	}
}
