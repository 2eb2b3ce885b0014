/*
 * Reads, for one DB2 subroutine, its package's access-plan-reuse flag and optimization profile
 * from the catalog and exposes them as editable property-grid properties with the keywords ACCESS
 * PLAN REUSE and OPTIMIZATION PROFILE. The constructor runs the query once and fills the fields;
 * the properties then read and write those fields. The profile schema and name are held as Trl
 * objects: while no profile is specified they hold placeholder Trls from DummyTrl, and switching
 * to Specified swaps placeholders for null so the required editors start empty. PropertyFilter and
 * ForceReadOnly decide visibility and editability from the same fields. Equals compares only the
 * settings; copies are made through the copy constructor behind Clone.
 */
#region Using Directives

using System;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Quest.Toad.Db;
using Quest.Toad.IniSettings;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using Quest.FastData;

#endregion

namespace Quest.Toad.DB2.Doe.PackageLUW
{
   /// <summary>
   /// This class controls the list of Package properties.
   /// Properties are what is displayed to end user.
   /// </summary>
   public sealed class SubroutinePackageAlterProperties : GlobalizedObject, ICloneable
   {
      /// <summary>
      /// Seed for the unique ID of each instance.
      /// Used to uniquely identify a package property element using GetHashCode().
      /// </summary>
      private static Int32 idSeed = 1;

      /// <summary>
      /// Unique value that gets assigned to each instance of this class.
      /// </summary>
      private readonly Int32 id;

      /// <summary>
      /// Active connection to the database
      /// </summary>
      private Db.IConnection m_connection;

      /// <summary>
      /// The Trl for _this_
      /// </summary>
      private readonly DB2.Trl.Subroutine.SubroutineTrl m_trl;

      /// <summary>
      /// Package schema name
      /// </summary>
      private readonly string m_pkgSchema;

      /// <summary>
      /// Package name
      /// </summary>
      private readonly string m_pkgName;

      /// <summary>
      /// Bool switch specifying is db is V9.7
      /// </summary>
      private bool m_isV97;

      /// <summary>
      /// Optimization profile setting
      /// </summary>
      private OptProfileEnum m_optProfile;

      /// <summary>
      /// Optimization profile schema
      /// </summary>
      private ITrl m_optProfileSchema;

      /// <summary>
      /// Optimization profile name
      /// </summary>
      private ITrl m_optProfileName;

      /// <summary>
      /// Reuse static access plans setting
      /// </summary>
      private YesNoEnum m_apreuse = YesNoEnum.No;

      /// <summary>
      /// SQL query to get package properties
      /// </summary>
      private static string strQuery = "SELECT\r\n" +
                           "        p.PKGSCHEMA, p.PKGNAME, p.APREUSE, p.OPTPROFILESCHEMA, p.OPTPROFILENAME\r\n" +
                           "      FROM SYSCAT.PACKAGES p, SYSCAT.ROUTINEDEP r\r\n" +
                           "      WHERE r.ROUTINESCHEMA = ? AND r.SPECIFICNAME = ? AND r.BTYPE = 'K' AND\r\n" +
                           "        (r.BSCHEMA, r.BNAME) = (p.PKGSCHEMA, p.PKGNAME)\r\n" +
                           "      FOR FETCH ONLY\r\n" +
                           "      WITH UR";

      /// <summary>
      /// Loads the package properties of a subroutine
      /// <param name="trl">The trl of Subroutine used to get properties </param>
      /// </summary>
      public SubroutinePackageAlterProperties( DB2.Trl.Subroutine.SubroutineTrl trl )
      {
         // The seed starts at 1 and is incremented first, so the first instance gets 2; this id is
         // all GetHashCode returns, and it never changes after construction.
         id = ++idSeed;

         m_trl = trl;
         // Going through the Connection setter also computes m_isV97, and it has to come before
         // the DummyTrl reads below because DummyTrl dereferences m_connection.
         this.Connection = trl.Connection;

         // Both start as placeholders, so with no catalog row or a null profile neither field is
         // null; the OptimizationProfile setter and Equals treat null and placeholder differently.
         m_optProfileSchema = DummyTrl;
         m_optProfileName = DummyTrl;

         IFastDataAdapter fda = null;
         FastTable dt = new FastTable();
         // Bound in order to the two ? markers: the routine schema and the specific name parsed
         // from the subroutine's Trl.
         object[] parms = { ( (BaseTrl)trl ).Parser.Schema, ( (BaseTrl)trl ).Parser.DatabaseObject };

         // The connection is rolled back before and after the read, and released in the finally
         // block even when Fill throws.
         IDbConnection con = Connection.DbWithoutTransaction();
         this.Connection.RollbackConnection( con );
         try
         {
            fda = Connection.Adapter( con, strQuery, parms );
            fda.Fill( dt );
            Connection.RollbackConnection( con );
         }
         finally
         {
            Connection.Release( con );
         }

         // Only the first row is used; with no rows the package schema and name stay null and the
         // settings keep their defaults (No, placeholders, and the default OptProfileEnum value).
         if ( dt.Rows.Count >= 1 )
         {
            FastRow dr = dt.Rows[ 0 ];
            // Any APREUSE other than exactly "Y" maps to No; a DBNull value gives an empty string
            // here and so also No.
            m_apreuse = ( ( dr[ "APREUSE" ].ToString() == "Y" ) ? YesNoEnum.Yes : YesNoEnum.No );
            // The profile counts as Specified only when both columns are non-null; if either is
            // null the placeholders stay.
            if ( dr[ "OPTPROFILESCHEMA" ] != DBNull.Value && dr[ "OPTPROFILENAME" ] != DBNull.Value )
            {
               // Trailing blanks are trimmed before encoding, and the name URI extends the schema
               // URI: schema S and name P give TypeTrlPath + "OPTIMIZATIONPROFILE/" + encoded S,
               // then that + "/" + encoded P.
               string uri = m_connection.TypeTrlPath +
                            @"OPTIMIZATIONPROFILE/" +
                            TrlParser.Encode( dr[ "OPTPROFILESCHEMA" ].ToString().TrimEnd() );
               m_optProfileSchema = new DB2.Trl.OptimizationProfileListTrl( uri, m_connection );
               uri += "/" + TrlParser.Encode( dr[ "OPTPROFILENAME" ].ToString().TrimEnd() );
               m_optProfileName = new BaseTrl( uri, m_connection );
               m_optProfile = OptProfileEnum.Specified;
            }

            // Unlike the profile values, the package schema and name are stored untrimmed.
            m_pkgSchema = dr[ "PKGSCHEMA" ].ToString();
            m_pkgName = dr[ "PKGNAME" ].ToString();
         }
      }

      /// <summary>
      /// Active connection to the database
      /// </summary>
      [Browsable( false )]
      public Toad.Db.IConnection Connection
      {
         get
         {
            return m_connection;
         }
         set
         {
            m_connection = value;
            // The new value is dereferenced at once, so it must not be null; the V9.7 flag is
            // recomputed on every assignment.
            m_isV97 = m_connection.Version >= Constants.Versions.V97;
         }
      }

      /// <summary>
      /// Package schema name
      /// </summary>
      [Browsable( false )]
      public string PackageSchema
      {
         get
         {
            return m_pkgSchema;
         }
      }

      /// <summary>
      /// Package name
      /// </summary>
      [Browsable( false )]
      public string PackageName
      {
         get
         {
            return m_pkgName;
         }
      }

      /// <summary>
      /// Dummy Trl instance used for default trl values
      /// </summary>
      [Browsable( false )]
      public ITrl DummyTrl
      {
         get
         {
            // Each call builds a fresh object, so checks against the placeholder, as in the
            // OptimizationProfile setter, depend on ITrl.Equals rather than reference identity.
            return new BaseTrl( m_connection.TypeTrlPath );
         }
      }

      /// <summary>
      /// Reuse static access plans setting
      /// </summary>
      [GlobalizedName( "Reuse static access plans" )]
      [GlobalizedCategory( "Alter" )]
      [PropertyOrder( 1 )]
      [GlobalizedDescription( "Keyword: ACCESS PLAN REUSE" )]
      public YesNoEnum Apreuse
      {
         get
         {
            return m_apreuse;
         }
         set
         {
            m_apreuse = value;
         }
      }

      /// <summary>
      /// Simple filter on individual enum elements
      /// </summary>
      public bool FilterOptProfileEnum( OptProfileEnum optProfile )
      {
         // Every value other than Specified passes; Specified is offered only when the DB2
         // connection reports that optimization profiles exist, which requires m_connection to be
         // a DB2ToadConnection.
         return optProfile != OptProfileEnum.Specified ||
                ( (DB2ToadConnection)m_connection ).OptimizationProfilesExist();
      }

      /// <summary>
      /// Optimization profile setting
      /// </summary>
      [TypeConverter( typeof( Toad.DB2.GlobalizedProperties.EnumFilteredConverter ) )]
      [Toad.DB2.GlobalizedProperties.EnumFilter( "FilterOptProfileEnum" )]
      [GlobalizedName( "Optimization profile" )]
      [GlobalizedCategory( "Alter" )]
      [PropertyChange( true )]
      [PropertyOrder( 2 )]
      [GlobalizedDescription( "Keyword: OPTIMIZATION PROFILE" )]
      public OptProfileEnum OptimizationProfile
      {
         get
         {
            return m_optProfile;
         }
         set
         {
            // Choosing Specified turns placeholders into null so the required schema and name
            // editors start empty; choosing anything else puts placeholders back only where null.
            // Real Trls survive both ways: Specified with schema S, then another value, then
            // Specified again still shows S.
            m_optProfile = value;
            if ( m_optProfile == OptProfileEnum.Specified )
            {
               if ( m_optProfileSchema != null && m_optProfileSchema.Equals( DummyTrl ) )
               {
                  m_optProfileSchema = null;
               }
               if ( m_optProfileName != null && m_optProfileName.Equals( DummyTrl ) )
               {
                  m_optProfileName = null;
               }
            }
            else
            {
               if ( m_optProfileSchema == null )
               {
                  m_optProfileSchema = DummyTrl;
               }
               if ( m_optProfileName == null )
               {
                  m_optProfileName = DummyTrl;
               }
            }
         }
      }

      /// <summary>
      /// Optimization profile schema list
      /// </summary>
      [Browsable( false )]
      public ITrl OptimizationProfileSchemaList
      {
         get
         {
            // A new list Trl is rooted at TypeTrl.Location + "OPTIMIZATIONPROFILE" on each read,
            // and its cache is invalidated before it is handed to the editor.
            DB2.Trl.OptimizationProfileSchemaListTrl list = new DB2.Trl.OptimizationProfileSchemaListTrl( m_connection.TypeTrl.Location + "OPTIMIZATIONPROFILE", m_connection );
            list.InvalidateCache();
            return list;
         }
      }

      /// <summary>
      /// Optimization profile schema
      /// </summary>
      [TrlEditor( "OptimizationProfileSchemaList", TrlDisplayType.TreeView )]
      [Required( typeof( TrlEditor ) )]
      [Editor( typeof( RequiredEditor ), typeof( UITypeEditor ) )]
      [GlobalizedName( "Optimization profile schema" )]
      [GlobalizedCategory( "Alter" )]
      [PropertyOrder( 3 )]
      [GlobalizedDescription( "Keyword: OPTIMIZATION PROFILE" )]
      public ITrl OptimizationProfileSchema
      {
         get
         {
            return m_optProfileSchema;
         }
         set
         {
            m_optProfileSchema = value;
         }
      }

      /// <summary>
      /// Optimization profile name
      /// </summary>
      [TrlEditor( "OptimizationProfileSchema", TrlDisplayType.TreeView )]
      [Required( typeof( TrlEditor ) )]
      [Editor( typeof( RequiredEditor ), typeof( UITypeEditor ) )]
      [GlobalizedName( "Optimization profile name" )]
      [GlobalizedCategory( "Alter" )]
      [PropertyOrder( 4 )]
      [GlobalizedDescription( "Keyword: OPTIMIZATION PROFILE" )]
      public ITrl OptimizationProfileName
      {
         // The TrlEditor attribute takes OptimizationProfileSchema as its source, so the name is
         // picked beneath whatever schema Trl is set; ForceReadOnly locks it while that schema is
         // null.
         get
         {
            return m_optProfileName;
         }
         set
         {
            m_optProfileName = value;
         }
      }

      #region Overrides
      /// <summary>
      /// Property filter
      /// </summary>
      protected override bool PropertyFilter( PropertyDescriptor property )
      {
         // Below V9.7 this returns false for every property, including Apreuse.
         if ( !m_isV97 )
         {
            return false;
         }

         switch ( property.Name )
         {
            case "OptimizationProfileSchema":
            case "OptimizationProfileName":
               // Schema and name pass only while the setting is Specified; every other property
               // passes.
               return m_optProfile == OptProfileEnum.Specified;
         }
         return true;
      }

      /// <summary>
      /// Forcibly enforce read-only for certain properties
      /// </summary>
      /// <param name="property"></param>
      /// <returns></returns>
      protected override bool ForceReadOnly( PropertyDescriptor property )
      {
         // After switching to Specified the schema is null, so the name stays read-only until a
         // schema is chosen.
         if ( property.Name == "OptimizationProfileName" && m_optProfileSchema == null )
         {
            return true;
         }
         return false;
      }

      public override int GetHashCode()
      {
         return id;
      }

      public override bool Equals( object obj )
      {
         SubroutinePackageAlterProperties properties = obj as SubroutinePackageAlterProperties;
         if ( properties == null )
         {
            return false;
         }

         // Package schema, package name, the subroutine Trl and the connection play no part in
         // equality.
         if ( m_apreuse != properties.m_apreuse ||
              m_optProfile != properties.m_optProfile )
         {
            return false;
         }

         // The profile Trls are compared only when Specified, and by Name alone; otherwise any
         // placeholders or leftover values are ignored.
         if ( m_optProfile == OptProfileEnum.Specified )
         {
            if ( ( m_optProfileSchema == null && properties.m_optProfileSchema != null ) ||
                 ( m_optProfileSchema != null && properties.m_optProfileSchema == null ) )
            {
               return false;
            }
            if ( m_optProfileSchema == null )
            {
               // When both schemas are null the result is true without looking at the names.
               return true;
            }
            if ( m_optProfileSchema.Name != properties.m_optProfileSchema.Name )
            {
               return false;
            }

            if ( ( m_optProfileName == null && properties.m_optProfileName != null ) ||
                 ( m_optProfileName != null && properties.m_optProfileName == null ) )
            {
               return false;
            }
            if ( m_optProfileName == null )
            {
               return true;
            }
            if ( m_optProfileName.Name != properties.m_optProfileName.Name )
            {
               return false;
            }
         }

         return true;
      }

      #endregion Overrides

      #region ICloneable Members
      /// <summary>
      /// Deep copy constructor.
      /// </summary>
      /// <param name="properties">package properties</param>
      public SubroutinePackageAlterProperties( SubroutinePackageAlterProperties properties )
      {
         // The copy gets its own new id, so it hashes differently from its source.
         id = ++idSeed;

         m_trl = ( (DB2.Trl.Subroutine.SubroutineTrl)properties.m_trl.Clone() );
         // The field is set directly, skipping the Connection setter, so the version flag is
         // copied at 431 rather than recomputed; the connection object itself is shared.
         m_connection = properties.m_connection;

         m_pkgSchema = properties.m_pkgSchema;
         m_pkgName = properties.m_pkgName;
         m_isV97 = properties.m_isV97;

         m_apreuse = properties.m_apreuse;
         m_optProfile = properties.m_optProfile;
         // When Specified, fresh Trls are built from the source's Locations so the copy shares no
         // Trl objects; otherwise placeholders are used and any real Trls the source keeps while
         // not Specified are not carried over.
         if ( properties.m_optProfile == OptProfileEnum.Specified )
         {
            m_optProfileSchema = ( properties.m_optProfileSchema != null ) ?
                                 ( new DB2.Trl.OptimizationProfileListTrl( properties.m_optProfileSchema.Location, m_connection ) ) :
                                 ( null );
            m_optProfileName = ( properties.m_optProfileName != null ) ?
                               ( new BaseTrl( properties.m_optProfileName.Location, m_connection ) ) :
                               ( null );
         }
         else
         {
            m_optProfileSchema = DummyTrl;
            m_optProfileName = DummyTrl;
         }
      }

      /// <summary>
      /// Creates a new instance of the properties as a copy of this instance.
      /// </summary>
      /// <returns>
      /// A new instance of the properties.
      /// </returns>
      public Object Clone()
      {
         // Delegates to the copy constructor, so the clone has the same settings but a new id.
         return new SubroutinePackageAlterProperties( this );
      }

      #endregion ICloneable Members

   }
}
