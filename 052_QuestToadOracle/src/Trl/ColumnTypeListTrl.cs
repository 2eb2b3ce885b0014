/*
 * Describes the column data types offered for an Oracle connection as a tree of nodes. GetTrls on
 * the list returns one ColumnTypeTrl per type name, and each of those carries the attribute nodes
 * that apply to that type. Every node gets its URI by adding one segment to the list's Location,
 * and every node shares the list's connection. Callers walk from the list to a type and then to
 * that type's attributes, and the type nodes hold their child collections fixed from construction.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{ 
   /// <summary>
   /// Sealed list node with no state of its own beyond what BaseTrl keeps from the constructor; all
   /// its children are made in GetTrls.
   /// </summary>
   public sealed class ColumnTypeListTrl : BaseTrl, ITrlList
   { 
      public ColumnTypeListTrl(string uri,IConnection conn) : base(uri,conn)
      {
      }

      #region ITrlList Members

      /// <summary>
      /// Builds a new tree on every call, with eleven attribute nodes and then 36 type nodes in
      /// array order, so repeated calls return new objects rather than a cached set. Types fall
      /// into groups by the attributes they get. INTEGER, INT and SMALLINT are the only ones with
      /// AUTO_INCREMENT. LONGRAW, RAW, ROWID and UROWID get only PRIMARY KEY. CLOB, NCLOB, BLOB and
      /// BFILE get an empty collection. DATE gets PRIMARY KEY and DEFAULT.
      /// </summary>
      public TrlCollection GetTrls()
      {
         // Each attribute node is one instance placed in several type collections, and its path
         // hangs off the list, not off a type. With Location "L", LENGTH is "L/LENGTH" whether it
         // is reached from VARCHAR2 or from NUMBER.
         BaseTrl unsigned = new BaseTrl(this.Location+"/UNSIGNED",this.Connection);
         BaseTrl autoIncrement = new BaseTrl(this.Location+"/AUTO_INCREMENT",this.Connection);
         BaseTrl zeroFill = new BaseTrl(this.Location+"/ZEROFILL",this.Connection);
         BaseTrl charType = new BaseTrl(this.Location+"/CHARTYPE",this.Connection);
         BaseTrl binary = new BaseTrl(this.Location+"/BINARY",this.Connection);
         // The segment keeps its space, which gives "L/PRIMARY KEY".
         BaseTrl primaryKey = new BaseTrl(this.Location+"/PRIMARY KEY",this.Connection);
         BaseTrl characterType = new BaseTrl(this.Location+"/CHARACTERTYPE",this.Connection);
         BaseTrl length = new BaseTrl(this.Location+"/LENGTH",this.Connection);
         BaseTrl decimals = new BaseTrl(this.Location+"/DECIMALS",this.Connection);
         BaseTrl quote = new BaseTrl(this.Location+"/QUOTE",this.Connection);
         BaseTrl defaultValue = new BaseTrl(this.Location+"/DEFAULT",this.Connection);
         IConnection conn = Connection;

         // Character types split on one member. VARCHAR2, NVARCHAR2, MSLABEL and VARCHAR take
         // BINARY, while CHAR and NCHAR take CHARTYPE in its place. URITYPE, CHARVARYING,
         // CHARACTER, CHARCTERVARYING, the four NATIONAL names and NCHARVARYING get only CHARTYPE
         // and CHARACTERTYPE, with no PRIMARY KEY or DEFAULT.
         TrlCollection trls = new TrlCollection(new ITrl[] {
            new ColumnTypeTrl(new TrlCollection(new ITrl[] { primaryKey, defaultValue, length, binary, quote, characterType }), this.Location + "/VARCHAR2", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] { primaryKey, defaultValue, length, charType, quote, characterType }), this.Location + "/CHAR", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] { primaryKey, defaultValue, length, decimals, unsigned, zeroFill }), this.Location + "/NUMBER", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] { primaryKey, defaultValue, length, unsigned, zeroFill, autoIncrement }), this.Location + "/INTEGER", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] { primaryKey, defaultValue }),this.Location + "/DATE", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location+"/LONG", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey }), this.Location+"/LONGRAW", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey }), this.Location+"/RAW", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey, defaultValue, length, binary, quote, characterType }), this.Location+"/NVARCHAR2", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey }), this.Location+"/ROWID", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, charType, quote, characterType}), this.Location + "/NCHAR", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, binary, quote, characterType}), this.Location + "/MSLABEL", conn),
            new ColumnTypeTrl(new TrlCollection(), this.Location+"/CLOB", conn),
            new ColumnTypeTrl(new TrlCollection(), this.Location+"/NCLOB", conn),
            new ColumnTypeTrl(new TrlCollection(), this.Location+"/BLOB", conn),
            new ColumnTypeTrl(new TrlCollection(), this.Location+"/BFILE", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location + "/FLOAT", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey }), this.Location+"/UROWID", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location + "/BINARY_DOUBLE", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location + "/BINARY_FLOAT", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl[] {charType, characterType}), this.Location + "/URITYPE", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType, characterType}), this.Location+"/CHARVARYING", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType, characterType}), this.Location+"/CHARACTER", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType, characterType}), this.Location+"/CHARCTERVARYING", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location+"/DECIMAL", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location+"/DOUBLEPRECISION", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, unsigned, zeroFill, autoIncrement}), this.Location+"/INT", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType,characterType}), this.Location+"/NATIONALCHAR", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType,characterType}), this.Location+"/NATIONALCHARVARYING", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType,characterType}), this.Location+"/NATIONALCHARACTER", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType,characterType}), this.Location+"/NATIONALCHARACTERVARYING", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {charType,characterType}), this.Location+"/NCHARVARYING", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location+"/NUMERIC", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, decimals, unsigned, zeroFill}), this.Location+"/REAL", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, unsigned, zeroFill, autoIncrement}), this.Location+"/SMALLINT", conn),
            new ColumnTypeTrl(new TrlCollection(new ITrl [] {primaryKey, defaultValue, length, binary, quote, characterType }), this.Location+"/VARCHAR", conn) });

         return trls;
      }

      #endregion
   }
}
