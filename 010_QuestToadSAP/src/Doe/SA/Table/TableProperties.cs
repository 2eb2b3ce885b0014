/*
 * Holds a table's constraint settings for a property grid: a constraint name, unique and
 * primary-key column sets, a check expression, and a foreign key made of a referenced table and
 * paired column sets. The hidden properties ColumnList, TableList and ForeignKeyColumnList supply
 * the choices that the grid editors look up by name, and each is rebuilt on every read. So setting
 * ReferenceTable changes which columns are offered for ReferencesColumns. Clone builds a new
 * instance from the same trl and copies every field across.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.SA;
using Quest.Toad.SAP.Trl.ASE.Table;

namespace Quest.Toad.SAP.Doe.SA.Table {
   /// <summary>
   /// This class holds the properties and methods used by the Properties control that will 
   /// present the user with the right interface to edit each section class defines.
   /// </summary>
   public sealed class TableProperties : FilteredObject, ICloneable
   {
      /// <summary>
      /// Cast from trl.Connection in the constructor; TableList passes it on to the table list it
      /// builds.
      /// </summary>
      readonly Connection	connection;
      readonly ITrl		   trl;
      /// <summary>
      /// Null until a table is chosen; while it is null, ForeignKeyColumnList returns null and the
      /// References Columns editor has no columns to offer.
      /// </summary>
      ITrl			   referenceTable;
      string			checkExpression;
      /// <summary>
      /// None of these collections is created here, so they stay null until a caller or the grid
      /// editor assigns them.
      /// </summary>
      TrlCollection	unique;
      TrlCollection	primaryKey;
      TrlCollection	foreignKeyColumns;
      TrlCollection	referencesColumns;
      string         constraintName;

      /// <summary>Constructor</summary>
      public TableProperties( ITrl trl ) {
         // trl must not be null, because the next line reads its Connection.
         this.trl = trl;
         connection = ( Connection ) trl.Connection;
      }

      [
      GlobalizedName( "Constraint Name" ),
      GlobalizedCategory( "Constraint" ),
      PropertyOrder( 1 ),
      GlobalizedDescription( "The constraint name of the column." )
      ]
      public string ConstraintName {
         get { return constraintName; }
         set { constraintName = value; }
      }

      ///<summary>Column list from trl.</summary>
      [Browsable( false )]
      public TrlCollection ColumnList {
         // This property is hidden from the grid, but the editor attributes of Unique, PrimaryKey
         // and ForeignKeyColumns bind to it by the string "ColumnList", so renaming it breaks
         // those editors.
         get {
            // Each read calls TrlScheme.ListColumns again; nothing is cached in this object.
            return TrlScheme.ListColumns( trl );
         }
      }

      ///<summary>Unique</summary>
      [
      TrlCollectionEditor( true, "ColumnList", TrlDisplayType.ColumnName ),
      Editor( typeof( TrlCollectionEditor ), typeof( UITypeEditor ) ),
      GlobalizedName( "Unique" ),
      GlobalizedCategory( "Constraint" ),
      PropertyChange( true ),
      PropertyOrder( 2 ),
      GlobalizedDescription( "Columns that must be unique." )
      ] 
      public TrlCollection Unique {
         get { return unique; }
         set { unique = value; }
      }

      ///<summary>Primary key</summary>
      [
      TrlCollectionEditor( true, "ColumnList", TrlDisplayType.ColumnName ),
      Editor( typeof( TrlCollectionEditor ), typeof( UITypeEditor ) ),
      GlobalizedName( "Primary Key" ),
      GlobalizedCategory( "Constraint" ),
      PropertyChange( true ),
      PropertyOrder( 2 ),
      GlobalizedDescription( "Columns in the primary key." )
      ]  
      public TrlCollection PrimaryKey {
         get { return primaryKey; }
         set { primaryKey = value; }
      }

      /// <summary>Check expression</summary>
      [
      GlobalizedName( "Check Expression" ),
      GlobalizedCategory( "Constraint" ),
      PropertyOrder( 4 ),
      GlobalizedDescription( "The check expression of the table." )
      ]
      public string CheckExpression {
         get { return checkExpression; }
         set { checkExpression = value; }
      }

      ///<summary>Table list for foreign keys.</summary>
      [Browsable( false )]
      public ITrl TableList {
         get {
            // A new TableListTrl is built on every read, from the trl's location and this object's
            // connection, so candidate reference tables come from the same location as the edited
            // table.
            return new TableListTrl( trl.Location, connection );
         }
      }

      /// <summary>Reference table</summary>
      [
      TrlEditor( "TableList", TrlDisplayType.Object ),
      Required( typeof( TrlEditor ) ),
      Editor( typeof( RequiredEditor ), typeof( UITypeEditor ) ),
      GlobalizedName( "References Table" ),
      GlobalizedCategory( "Foreign Key" ),
      PropertyChange( true ),
      PropertyOrder( 1 ),
      GlobalizedDescription( "." )
      ]
      public ITrl ReferenceTable {
         get { return referenceTable; }
         set { referenceTable = value; }
      }

      ///<summary>Column list from foreignkey table.</summary>
      [Browsable( false )]
      public TrlCollection ForeignKeyColumnList {
         get {
            // Reads the current referenceTable, so picking a different References Table changes
            // the column list offered for References Columns.
            if( referenceTable != null )
               return TrlScheme.ListColumns( referenceTable );
            else
               return null;
         }
      }

      /// <summary>Columns</summary>
      [
      TrlCollectionEditor( true, "ColumnList", TrlDisplayType.ColumnName ),
      Editor( typeof( TrlCollectionEditor ), typeof( UITypeEditor ) ),
      GlobalizedName( "Columns" ),
      GlobalizedCategory( "Foreign Key" ),
      PropertyChange( true ),
      PropertyOrder( 2 ),
      GlobalizedDescription( "Columns referenced to the foreign key table." )
      ]       
      public TrlCollection ForeignKeyColumns {
         // Chosen from this table's own columns, because the editor binds to ColumnList.
         get { return foreignKeyColumns; }
         set { foreignKeyColumns = value; }
      }

      /// <summary>Reference table columns</summary>
      [
      TrlCollectionEditor( true, "ForeignKeyColumnList", TrlDisplayType.ColumnName ),
      Editor( typeof( TrlCollectionEditor ), typeof( UITypeEditor ) ),
      GlobalizedName( "References Columns" ),
      GlobalizedCategory( "Foreign Key" ),
      PropertyChange( true ),
      PropertyOrder( 2 ),
      GlobalizedDescription( "Columns referenced to the foreign key table." )
      ]      
      public TrlCollection ReferencesColumns {
         // Chosen from ForeignKeyColumnList, that is the referenced table's columns; nothing here
         // checks that its count matches ForeignKeyColumns.
         get { return referencesColumns; }
         set { referencesColumns = value; }
      }

      #region ICloneable Members

      /// <summary>Clone a property object.</summary>
      /// <returns>A copy of the property object.</returns>
      public object Clone() {
         // The copy shares trl, its connection and the collections.
         TableProperties copy = new TableProperties( trl );
         // The referenced table is shared too, so the copy offers the same foreign key column
         // choices. Assigning a property on either object later leaves the other alone, but edits
         // made inside a shared collection show in both.
         copy.referenceTable = referenceTable;
         copy.checkExpression = checkExpression;
         copy.unique = unique;
         copy.primaryKey = primaryKey;
         copy.foreignKeyColumns = foreignKeyColumns;
         copy.referencesColumns = referencesColumns;
         copy.constraintName = constraintName;
         return copy;
      }

      #endregion
   }
}
