/*
 * Lists the special registers of a DB2 connection: each query text returns one row per register,
 * with its name, its current value and a fixed Yes/No flag for whether it can be set. Init must
 * run first. It fills the static sqlSpecialRegisters field with one text per platform tag and
 * version, and each instance reads that field into its inherited Sql property when it is
 * constructed. CreateTrl takes a row whose first column is the register name and builds a
 * SpecialRegistersTrl child whose location is this node's Location plus that encoded name.
 * SpecialRegistersSqlLUW and SpecialRegistersSqlZOS choose among the same texts by version without
 * going through the Sql object.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Src;

namespace Quest.Toad.DB2.Trl.SpecialRegisters
{
    /// <summary>
    /// The class declares no instance fields of its own. Every query text is static and shared by
    /// all instances, so instances differ only by the trl string and connection given to the
    /// constructor.
    /// </summary>
    public sealed class SpecialRegistersListTrl : SqlTrl, ITrlImages
  {
    /// <summary>
    /// Passes trl and conn straight to SqlTrl, then sets two inherited properties. Sql is read from
    /// the static field at this moment. An instance built before Init has ever run gets null, the
    /// default of a static reference field that was never assigned.
    /// </summary>
    public SpecialRegistersListTrl(string trl, IConnection conn) : base(trl, conn)
    {
      // Description is a format string with a {0} placeholder. Nothing in this class supplies the
      // argument for it.
      Description = Global.GetString("Registers {0}");
      // Assigns the shared Sql object by reference. A later call to Init replaces the static
      // field, but the Sql this instance already holds stays the same.
      Sql = sqlSpecialRegisters;
    }

    /// <summary>
    /// Display name, looked up through Global.GetString each time the getter runs rather than
    /// stored.
    /// </summary>
    public override string Name
    {
      get { return Global.GetString("Special Registers"); }
    }

    /// <summary>
    /// Chooses one of the five LUW texts by testing the version against thresholds from newest to
    /// oldest, and the first threshold met wins. For example, a version equal to
    /// Constants.Versions.V95 fails the V10 and V97 tests, passes V95, and returns
    /// specialRegistersSqlLUWv95. Any version below V9 ends at the v8 text.
    /// </summary>
    public static string SpecialRegistersSqlLUW(DatabaseVersion version)
    {
      // The order of the tests matters. Testing V9 first would also accept V10 versions and give
      // them the older text, so a new threshold has to go above every lower one.
      if (version >= Constants.Versions.V10)
         return specialRegistersSqlLUWv100;
      else if (version >= Constants.Versions.V97)
        return specialRegistersSqlLUWv97;
      else if (version >= Constants.Versions.V95)
        return specialRegistersSqlLUWv95;
      else if (version >= Constants.Versions.V9)
        return specialRegistersSqlLUWv9;
      else
        return specialRegistersSqlLUWv8;
    }

    /// <summary>
    /// Uses the same newest-first cascade for the z/OS texts, with V11 as the top threshold and no
    /// V95 or V97 steps. For example, Constants.Versions.V10 fails V11, passes V10, and returns
    /// specialRegistersSqlZOSv10.
    /// </summary>
    public static string SpecialRegistersSqlZOS(DatabaseVersion version)
    {
      // Anything below V9 falls through to the v8 text; there is no lower bound. Placing a new
      // threshold below an older one would hide it, as in the LUW cascade.
      if (version >= Constants.Versions.V11)
        return specialRegistersSqlZOSv11;
      else if (version >= Constants.Versions.V10)
        return specialRegistersSqlZOSv10;
      else if (version >= Constants.Versions.V9)
        return specialRegistersSqlZOSv9;
      else
        return specialRegistersSqlZOSv8;
    }

    /// <summary>
    /// Builds the shared Sql object that every instance picks up in its constructor, so it has to
    /// run before the first SpecialRegistersListTrl is created. Each call makes a new object. The
    /// string fields it reads are already set, because static field initializers finish before any
    /// static method body runs.
    /// </summary>
    public static void Init()
    {
      // The constructor call seeds the object with the v8 LUW text under platform tag DB2 and
      // version 8.1, along with the owning type, a name and a caption. The Add calls below attach
      // the remaining texts, each with its own tag and version.
      sqlSpecialRegisters = new Sql(typeof(SpecialRegistersListTrl), "SpecialRegisters", "Special Registers", specialRegistersSqlLUWv8, "DB2", "8.1");
      // The DB2 version strings follow the same steps as the tests in SpecialRegistersSqlLUW, with
      // one text per step from 9.0 up to 10.0.
      sqlSpecialRegisters.Add(specialRegistersSqlLUWv9, "DB2", "9.0");
      sqlSpecialRegisters.Add(specialRegistersSqlLUWv95, "DB2", "9.5");
      sqlSpecialRegisters.Add(specialRegistersSqlLUWv97, "DB2", "9.7");
      // The text added under 10.0 is the one SpecialRegistersSqlLUW returns for V10 and later,
      // which makes it the newest DB2 entry.
      sqlSpecialRegisters.Add(specialRegistersSqlLUWv100, "DB2", "10.0");          
      // The z/OS texts use a separate platform tag, DB2ZOS, so this 8.1 entry stands apart from
      // the DB2 8.1 entry seeded above.
      sqlSpecialRegisters.Add(specialRegistersSqlZOSv8, "DB2ZOS", "8.1");
      // Init registers z/OS texts up to "11.0". SpecialRegistersSqlZOS picks among the same
      // texts by version.
      sqlSpecialRegisters.Add(specialRegistersSqlZOSv9, "DB2ZOS", "9.0");
      sqlSpecialRegisters.Add(specialRegistersSqlZOSv10, "DB2ZOS", "10.0");
      sqlSpecialRegisters.Add(specialRegistersSqlZOSv11, "DB2ZOS", "11.0");
    }

    /// <summary>
    /// Builds one child node per result row. row[0] is the first selected column, which in every
    /// text here is Register, so each child is keyed by the register's name, not its value.
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {
      // Trailing whitespace is cut before encoding, so the path segment holds only the name. For
      // example, with a Location of L and a row whose Register is CURRENT SCHEMA, the child's trl
      // is L + "/" + TrlParser.Encode("CURRENT SCHEMA"). The child gets the same connection.
      return new SpecialRegistersTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
    }

    /// <summary>
    /// Fixed index into an image list supplied elsewhere. The number is used as it stands and is
    /// not computed.
    /// </summary>
    public int ImageIndex
    {
      get { return 272; }
    }

    /// <summary>
    /// Returns ImageIndex, so the selected node shows the same image, and changing ImageIndex
    /// changes both.
    /// </summary>
    public int SelectedImageIndex
    {
      get { return ImageIndex; }
    }

    /// <summary>
    /// Returns -1, a negative index that no position in an image list can hold.
    /// </summary>
    public int StateImageIndex
    {
      get { return -1; }
    }

    /// <summary>
    /// Shared by all instances and assigned only in Init. It stays null until Init is called.
    /// </summary>
    static Sql sqlSpecialRegisters;

    /// <summary>
    /// Each VALUES row is one register: its name as a literal, its current value, and a fixed 'Yes'
    /// or 'No'. The third column therefore comes from this text, not from the database. Values that
    /// are not character strings, such as dates, times and numbers, go through char() and then cast
    /// to varchar(128), so every row gives the Value column a compatible character type. The common
    /// table expression names the columns Register, Value and Updateable. FOR FETCH ONLY WITH UR
    /// makes the query read-only at uncommitted-read isolation, and the final select adds no ORDER
    /// BY.
    /// </summary>
    private static string specialRegistersSqlLUWv8 =
    @"
      with temp1 (Register, Value, Updateable) AS  
      (  
	      VALUES 
	      ('CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG,'No'),   
	      ('CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No'),   
	      ('CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No'),   
	      ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'),   
	      ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'),   
	      ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'),   
	      ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'),   
	      ('CURRENT DEGREE', cast(char(CURRENT DEGREE) as varchar(128)), 'Yes'),   
	      ('CURRENT EXPLAIN MODE', CURRENT EXPLAIN MODE, 'Yes'),   
	      ('CURRENT EXPLAIN SNAPSHOT', CURRENT EXPLAIN SNAPSHOT, 'Yes'),   
	      ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'),   
	      ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'),   
	      ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'),   
	      ('CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes'),   
	      ('CURRENT PATH', CURRENT PATH,'Yes'),   
	      ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'),   
	      ('CURRENT REFRESH AGE', cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'),    
	      ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'),   
	      ('CURRENT SERVER', CURRENT SERVER, 'No'),   
	      ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'),   
	      ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'),   
	      ('CURRENT TIMEZONE', cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'),  
	      ('CURRENT USER', CURRENT USER, 'No'),   
	      ('SESSION_USER', SESSION_USER, 'Yes'),   
	      ('SYSTEM_USER', SYSTEM_USER, 'No')
       )  
      select Register, Value, Updateable from temp1 For fetch only with UR";   

    /// <summary>
    /// Same shape as the v8 text, with three more rows: CURRENT FEDERATED ASYNCHRONY, CURRENT
    /// IMPLICIT XMLPARSE OPTION and CURRENT OPTIMIZATION PROFILE. A register added to a newer text
    /// has to stay out of older ones, because one unknown register name makes the whole statement
    /// fail.
    /// </summary>
    private static string specialRegistersSqlLUWv9 =
       @"
      with temp1 (Register, Value, Updateable) AS  
      (  
	      VALUES 
	      ('CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No'),   
	      ('CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No'),   
	      ('CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No'),   
	      ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'),   
	      ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'),   
	      ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'),   
	      ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'),   
	      ('CURRENT DEGREE', cast(char(CURRENT DEGREE)  as varchar(128)), 'Yes'),   
	      ('CURRENT EXPLAIN MODE', CURRENT EXPLAIN MODE, 'Yes'),   
	      ('CURRENT EXPLAIN SNAPSHOT', CURRENT EXPLAIN SNAPSHOT, 'Yes'), 
	      ('CURRENT FEDERATED ASYNCHRONY', cast(char(CURRENT FEDERATED ASYNCHRONY) as varchar(128)), 'Yes'),  
	      ('CURRENT IMPLICIT XMLPARSE OPTION', CURRENT IMPLICIT XMLPARSE OPTION, 'Yes'),  
	      ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'),   
	      ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'),   
	      ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'), 
	      ('CURRENT OPTIMIZATION PROFILE', CURRENT OPTIMIZATION PROFILE, 'No'),  
	      ('CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes'),   
	      ('CURRENT PATH', CURRENT PATH,'Yes'),   
	      ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'),   
	      ('CURRENT REFRESH AGE', cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'),    
	      ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'),   
	      ('CURRENT SERVER', CURRENT SERVER, 'No'),   
	      ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'),   
	      ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'),   
	      ('CURRENT TIMEZONE', cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'),  
	      ('CURRENT USER', CURRENT USER, 'No'),   
	      ('SESSION_USER', SESSION_USER, 'Yes'),   
	      ('SYSTEM_USER',  SYSTEM_USER, 'No')
       )  
      select Register, Value, Updateable from temp1 For fetch only with UR";   

       /// <summary>
       /// Keeps every v9 row and adds CURRENT DECFLOAT ROUNDING MODE and CURRENT MDC ROLLOUT MODE.
       /// The DECFLOAT row is flagged 'No' here, while the z/OS texts flag the same register 'Yes'.
       /// </summary>
       private static string specialRegistersSqlLUWv95 =
       @"
      with temp1 (Register, Value, Updateable) AS  
      (  
	      VALUES 
	      ('CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No'),   
	      ('CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No'),   
	      ('CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No'),   
	      ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'),   
	      ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'),   
	      ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'), 
        ('CURRENT DECFLOAT ROUNDING MODE', CURRENT DECFLOAT ROUNDING MODE, 'No'),  
	      ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'),   
	      ('CURRENT DEGREE', cast(char(CURRENT DEGREE)  as varchar(128)), 'Yes'),   
	      ('CURRENT EXPLAIN MODE', CURRENT EXPLAIN MODE, 'Yes'),   
	      ('CURRENT EXPLAIN SNAPSHOT', CURRENT EXPLAIN SNAPSHOT, 'Yes'),
	      ('CURRENT FEDERATED ASYNCHRONY', cast(char(CURRENT FEDERATED ASYNCHRONY) as varchar(128)), 'Yes'),  
	      ('CURRENT IMPLICIT XMLPARSE OPTION', CURRENT IMPLICIT XMLPARSE OPTION, 'Yes'),  
	      ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'),   
	      ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'),   
	      ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'), 
        ('CURRENT MDC ROLLOUT MODE', CURRENT MDC ROLLOUT MODE, 'Yes'),  
	      ('CURRENT OPTIMIZATION PROFILE', CURRENT OPTIMIZATION PROFILE, 'No'),
	      ('CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes'),   
	      ('CURRENT PATH', CURRENT PATH,'Yes'),   
	      ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'),   
	      ('CURRENT REFRESH AGE', cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'),    
	      ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'),   
	      ('CURRENT SERVER', CURRENT SERVER, 'No'),   
	      ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'),   
	      ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'),   
	      ('CURRENT TIMEZONE', cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'),  
	      ('CURRENT USER', CURRENT USER, 'No'),   
	      ('SESSION_USER', SESSION_USER, 'Yes'),   
	      ('SYSTEM_USER',  SYSTEM_USER, 'No')
       )  
      select Register, Value, Updateable from temp1 For fetch only with UR";   

      /// <summary>
      /// Adds CURRENT LOCALE LC_MESSAGES, CURRENT LOCALE LC_TIME and CURRENT SQL_CCFLAGS to the v95
      /// rows. Each new row keeps the three-column shape, and registers that already hold strings
      /// are selected without char().
      /// </summary>
      private static string specialRegistersSqlLUWv97 =
       @"
      with temp1 (Register, Value, Updateable) AS  
      (  
	      VALUES 
	      ('CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No'),   
	      ('CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No'),   
	      ('CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No'),   
	      ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'),   
	      ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'),   
	      ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'),  
        ('CURRENT DECFLOAT ROUNDING MODE', CURRENT DECFLOAT ROUNDING MODE, 'No'),  
	      ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'),   
	      ('CURRENT DEGREE', cast(char(CURRENT DEGREE)  as varchar(128)), 'Yes'),   
	      ('CURRENT EXPLAIN MODE', CURRENT EXPLAIN MODE, 'Yes'),   
	      ('CURRENT EXPLAIN SNAPSHOT', CURRENT EXPLAIN SNAPSHOT, 'Yes'),  
 	      ('CURRENT FEDERATED ASYNCHRONY', cast(char(CURRENT FEDERATED ASYNCHRONY) as varchar(128)), 'Yes'),  
	      ('CURRENT IMPLICIT XMLPARSE OPTION', CURRENT IMPLICIT XMLPARSE OPTION, 'Yes'),  
	      ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'), 
        ('CURRENT LOCALE LC_MESSAGES', CURRENT LOCALE LC_MESSAGES, 'Yes'),
        ('CURRENT LOCALE LC_TIME', CURRENT LOCALE LC_TIME, 'Yes'),  
	      ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'),   
	      ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'), 
        ('CURRENT MDC ROLLOUT MODE', CURRENT MDC ROLLOUT MODE, 'Yes'),  
	      ('CURRENT OPTIMIZATION PROFILE', CURRENT OPTIMIZATION PROFILE, 'No'),
	      ('CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes'),   
	      ('CURRENT PATH', CURRENT PATH,'Yes'),   
	      ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'),   
	      ('CURRENT REFRESH AGE', cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'),    
	      ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'),   
	      ('CURRENT SERVER', CURRENT SERVER, 'No'), 
        ('CURRENT SQL_CCFLAGS', CURRENT SQL_CCFLAGS, 'No'),  
	      ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'),   
	      ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'),   
	      ('CURRENT TIMEZONE', cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'),  
	      ('CURRENT USER', CURRENT USER, 'No'),   
	      ('SESSION_USER', SESSION_USER, 'Yes'),   
	      ('SYSTEM_USER',  SYSTEM_USER, 'No')
       )  
      select Register, Value, Updateable from temp1 For fetch only with UR";   

      /// <summary>
      /// The newest LUW text. It adds CURRENT TEMPORAL BUSINESS_TIME and CURRENT TEMPORAL
      /// SYSTEM_TIME, both converted with char() and cast to varchar(128) like the other non-string
      /// values. A row added at the end needs a comma after the row before it, and none after
      /// itself.
      /// </summary>
      private static string specialRegistersSqlLUWv100 =
       @"
      with temp1 (Register, Value, Updateable) AS  
      (  
	      VALUES 
	      ('CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No'),   
	      ('CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No'),   
	      ('CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No'),   
	      ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'),   
	      ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'),   
	      ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'),  
          ('CURRENT DECFLOAT ROUNDING MODE', CURRENT DECFLOAT ROUNDING MODE, 'No'),  
	      ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'),   
	      ('CURRENT DEGREE', cast(char(CURRENT DEGREE)  as varchar(128)), 'Yes'),   
	      ('CURRENT EXPLAIN MODE', CURRENT EXPLAIN MODE, 'Yes'),   
	      ('CURRENT EXPLAIN SNAPSHOT', CURRENT EXPLAIN SNAPSHOT, 'Yes'),  
 	      ('CURRENT FEDERATED ASYNCHRONY', cast(char(CURRENT FEDERATED ASYNCHRONY) as varchar(128)), 'Yes'),  
	      ('CURRENT IMPLICIT XMLPARSE OPTION', CURRENT IMPLICIT XMLPARSE OPTION, 'Yes'),  
	      ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'), 
          ('CURRENT LOCALE LC_MESSAGES', CURRENT LOCALE LC_MESSAGES, 'Yes'),
          ('CURRENT LOCALE LC_TIME', CURRENT LOCALE LC_TIME, 'Yes'),  
	      ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'),   
	      ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'), 
          ('CURRENT MDC ROLLOUT MODE', CURRENT MDC ROLLOUT MODE, 'Yes'),  
	      ('CURRENT OPTIMIZATION PROFILE', CURRENT OPTIMIZATION PROFILE, 'No'),
	      ('CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes'),   
	      ('CURRENT PATH', CURRENT PATH,'Yes'),   
	      ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'),   
	      ('CURRENT REFRESH AGE', cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'),    
	      ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'),   
	      ('CURRENT SERVER', CURRENT SERVER, 'No'), 
          ('CURRENT SQL_CCFLAGS', CURRENT SQL_CCFLAGS, 'No'),  
        ('CURRENT TEMPORAL BUSINESS_TIME',  cast(char(CURRENT TEMPORAL BUSINESS_TIME) as varchar(128)), 'Yes'), 
        ('CURRENT TEMPORAL SYSTEM_TIME', cast(char(CURRENT TEMPORAL SYSTEM_TIME) as varchar(128)), 'Yes'), 
	      ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'),   
	      ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'),   
	      ('CURRENT TIMEZONE', cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'),  
	      ('CURRENT USER', CURRENT USER, 'No'),   
	      ('SESSION_USER', SESSION_USER, 'Yes'),   
	      ('SYSTEM_USER',  SYSTEM_USER, 'No')
       )  
      select Register, Value, Updateable from temp1 For fetch only with UR";   
    
   /// <summary>
   /// Builds the same three columns without a VALUES list. Each register is a separate SELECT
   /// against sysibm.sysdummy1, the one-row catalog table, and the branches are joined with UNION
   /// ALL, so each branch yields exactly one row and none are merged. Every branch must list name,
   /// value and flag in that order with compatible types, which is why non-string values go through
   /// char() and a cast to varchar(128). CURRENT SQLID, CURRENT PACKAGESET, CURRENT RULES and
   /// CURRENT PRECISION appear only in the z/OS texts. The SESSION_USER row takes its value from
   /// USER and is flagged 'No'.
   /// </summary>
   private static string specialRegistersSqlZOSv8 = 
   @"with temp1 (Register, Value, Updateable) AS    
      (    
	      select 'CURRENT APPLICATION ENCODING SCHEME', CURRENT APPLICATION ENCODING SCHEME, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No' from sysibm.sysdummy1    
	      union all    
	      select'CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No' from sysibm.sysdummy1    
	      union all    
	      select'CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT DEGREE', cast(char(CURRENT DEGREE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT LOCALE LC_CTYPE', cast(char(CURRENT LOCALE LC_CTYPE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MEMBER', CURRENT MEMBER, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT OPTIMIZATION HINT', CURRENT OPTIMIZATION HINT, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGESET', CURRENT PACKAGESET, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PATH', CURRENT PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PRECISION', CURRENT PRECISION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT REFRESH AGE',cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT RULES', CURRENT RULES, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SCHEMA', CURRENT SCHEMA, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SQLID', CURRENT SQLID, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMEZONE',  cast(char(CURRENT TIMEZONE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'SESSION_USER', USER, 'No' from sysibm.sysdummy1    
      )    
      select Register, Value, Updateable from temp1 for fetch only with UR";
    
    /// <summary>
    /// Adds CURRENT DEBUG MODE, CURRENT DECFLOAT ROUNDING MODE and CURRENT ROUTINE VERSION to the
    /// v8 branches. Each new branch needs its own union all linking it to the next one, and the
    /// last branch before the closing parenthesis has none.
    /// </summary>
    private static string specialRegistersSqlZOSv9 = 
    @"with temp1 (Register, Value, Updateable) AS    
      (    
	      select 'CURRENT APPLICATION ENCODING SCHEME', CURRENT APPLICATION ENCODING SCHEME, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No' from sysibm.sysdummy1    
	      union all    
 	      select'CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No' from sysibm.sysdummy1    
 	      union all    
 	      select'CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEBUG MODE', cast(char(CURRENT DEBUG MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all   
	      select 'CURRENT DECFLOAT ROUNDING MODE', cast(char(CURRENT DECFLOAT ROUNDING MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEGREE', cast(char(CURRENT DEGREE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT LOCALE LC_CTYPE', cast(char(CURRENT LOCALE LC_CTYPE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MEMBER', CURRENT MEMBER, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT OPTIMIZATION HINT', CURRENT OPTIMIZATION HINT, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGESET', CURRENT PACKAGESET, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PATH', CURRENT PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PRECISION', CURRENT PRECISION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT REFRESH AGE',cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT ROUTINE VERSION',cast(char(CURRENT ROUTINE VERSION) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT RULES', CURRENT RULES, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SCHEMA', CURRENT SCHEMA, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SQLID', CURRENT SQLID, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMEZONE',  cast(char(CURRENT TIMEZONE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'SESSION_USER', USER, 'No' from sysibm.sysdummy1    
      )    
      select Register, Value, Updateable from temp1 for fetch only with UR";

    /// <summary>
    /// Adds CURRENT EXPLAIN MODE and CURRENT QUERY ACCELERATION to the v9 branches, both cast to
    /// varchar(128) so they match the character type of the Value column.
    /// </summary>
    private static string specialRegistersSqlZOSv10 = 
    @"with temp1 (Register, Value, Updateable) AS    
      (    
	      select 'CURRENT APPLICATION ENCODING SCHEME', CURRENT APPLICATION ENCODING SCHEME, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No' from sysibm.sysdummy1    
	      union all    
 	      select'CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No' from sysibm.sysdummy1    
 	      union all    
 	      select'CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEBUG MODE', cast(char(CURRENT DEBUG MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all   
	      select 'CURRENT DECFLOAT ROUNDING MODE', cast(char(CURRENT DECFLOAT ROUNDING MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEGREE', cast(char(CURRENT DEGREE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
        select 'CURRENT EXPLAIN MODE', cast(char(CURRENT EXPLAIN MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1   
	      union all 
	      select 'CURRENT LOCALE LC_CTYPE', cast(char(CURRENT LOCALE LC_CTYPE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MEMBER', CURRENT MEMBER, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT OPTIMIZATION HINT', CURRENT OPTIMIZATION HINT, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGESET', CURRENT PACKAGESET, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PATH', CURRENT PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PRECISION', CURRENT PRECISION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT QUERY ACCELERATION', cast(char(CURRENT QUERY ACCELERATION) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all   
	      select 'CURRENT REFRESH AGE',cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT ROUTINE VERSION',cast(char(CURRENT ROUTINE VERSION) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT RULES', CURRENT RULES, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SCHEMA', CURRENT SCHEMA, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SQLID', CURRENT SQLID, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMEZONE',  cast(char(CURRENT TIMEZONE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'SESSION_USER', USER, 'No' from sysibm.sysdummy1    
      )    
      select Register, Value, Updateable from temp1 for fetch only with UR";

   /// <summary>
   /// The newest z/OS text, returned by SpecialRegistersSqlZOS for V11 and later. It adds CURRENT
   /// APPLICATION COMPATIBILITY, CURRENT GET_ACCEL_ARCHIVE, CURRENT TEMPORAL BUSINESS_TIME and
   /// CURRENT TEMPORAL SYSTEM_TIME to the v10 branches. Like every other text here, it keeps
   /// Register as the first column, which CreateTrl reads as row[0].
   /// </summary>
   private static string specialRegistersSqlZOSv11= 
   @"with temp1 (Register, Value, Updateable) AS    
      (    
	      select 'CURRENT APPLICATION COMPATIBILITY', CURRENT APPLICATION COMPATIBILITY, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT APPLICATION ENCODING SCHEME', CURRENT APPLICATION ENCODING SCHEME, 'Yes' from sysibm.sysdummy1    
	      union all    
        select 'CURRENT GET_ACCEL_ARCHIVE', cast(char(CURRENT GET_ACCEL_ARCHIVE) as varchar(128)), 'Yes' from sysibm.sysdummy1   
	      union all 
	      select 'CURRENT CLIENT_ACCTNG', CURRENT CLIENT_ACCTNG, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT CLIENT_APPLNAME', CURRENT CLIENT_APPLNAME, 'No' from sysibm.sysdummy1    
	      union all    
 	      select'CURRENT CLIENT_USERID', CURRENT CLIENT_USERID, 'No' from sysibm.sysdummy1    
 	      union all    
 	      select'CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEBUG MODE', cast(char(CURRENT DEBUG MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all   
	      select 'CURRENT DECFLOAT ROUNDING MODE', cast(char(CURRENT DECFLOAT ROUNDING MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT DEGREE', cast(char(CURRENT DEGREE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
        select 'CURRENT EXPLAIN MODE', cast(char(CURRENT EXPLAIN MODE) as varchar(128)), 'Yes' from sysibm.sysdummy1   
	      union all 
	      select 'CURRENT LOCALE LC_CTYPE', cast(char(CURRENT LOCALE LC_CTYPE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION', CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT MEMBER', CURRENT MEMBER, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT OPTIMIZATION HINT', CURRENT OPTIMIZATION HINT, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGESET', CURRENT PACKAGESET, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PACKAGE PATH', CURRENT PACKAGE PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PATH', CURRENT PATH, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT PRECISION', CURRENT PRECISION, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT QUERY ACCELERATION', cast(char(CURRENT QUERY ACCELERATION) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all   
	      select 'CURRENT REFRESH AGE',cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all 
	      select 'CURRENT ROUTINE VERSION',cast(char(CURRENT ROUTINE VERSION) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT RULES', CURRENT RULES, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SCHEMA', CURRENT SCHEMA, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT SQLID', CURRENT SQLID, 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TEMPORAL BUSINESS_TIME', cast(char(CURRENT TEMPORAL BUSINESS_TIME) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TEMPORAL SYSTEM_TIME', cast(char(CURRENT TEMPORAL SYSTEM_TIME) as varchar(128)), 'Yes' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'CURRENT TIMEZONE',  cast(char(CURRENT TIMEZONE) as varchar(128)), 'No' from sysibm.sysdummy1    
	      union all    
	      select 'SESSION_USER', USER, 'No' from sysibm.sysdummy1    
      )    
      select Register, Value, Updateable from temp1 for fetch only with UR";
  }
}
