/*
 * Holds the editable settings of one table constraint (unique columns, check expression, deferral,
 * and a foreign key with its referenced database, table, columns and actions) for a properties
 * grid, where the attributes supply each entry's name, category, order and editor. The constructor
 * seeds the reference schema from the table's trl. PropertyFilter hides the foreign key entries
 * until a schema and table are chosen, and hides Initially unless Deferrable is set. Editor
 * attributes refer to other properties by string (CurrentColumns, ForeignKeyColumnList,
 * SchemaList, ReferenceSchema), and those strings match property names in this class. Source and
 * Destination render the chosen columns as text, and Clone builds a copy through a private
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Doe.Table
{
   /// <summary>
   /// Table constraint properties.
   /// </summary>
   public sealed class ConstraintProperties : FilteredObject, ICloneable
   {
      /// <summary>
      /// Taken from the table trl at construction and used by SchemaList and CurrentColumns.
      /// </summary>
      private readonly IConnection connection;
      private readonly ITrl trl;

      private ITrl referenceSchema;
      private ITrl referenceTable;
      private string checkExpression;
      private string constraintName;
      private bool deferrable;
      /// <summary>
      /// These three collections stay null until set from outside, and Source and Destination read
      /// null as empty.
      /// </summary>
      private TrlCollection unique;
      private TrlCollection foreignKeyColumns;
      private TrlCollection referenceColumns;
      /// <summary>
      /// Must be assigned through Columns before CurrentColumns is read, because that getter
      /// enumerates it without a null check.
      /// </summary>
      private List<ColumnProperties> columns;
      /// <summary>
      /// No initializer, so Match starts at the enum's zero value, while Initially and both actions
      /// get the explicit defaults below.
      /// </summary>
      private MatchEnum match;
      private InitiallyEnum initially = InitiallyEnum.Immediate;
      private ConstraintActionEnum onDeleteAction = ConstraintActionEnum.NoAction;
      private ConstraintActionEnum onUpdateAction = ConstraintActionEnum.NoAction;

      /// <summary>
      /// The constructor.
      /// </summary>
      /// <param name="trl">The table trl.</param>
      public ConstraintProperties(ITrl trl)
      {
         this.trl = trl;
         connection = trl.Connection;

         // The parser is built from the table trl and its type set to DATABASE before CreateTrl
         // runs, and the resulting trl becomes the starting reference schema.
         TrlParser parser = new TrlParser(trl);
         parser.Type = "DATABASE";
         // Set through the property rather than the field, and a non-null result lets
         // PropertyFilter show ReferenceTable right away.
         ReferenceSchema = parser.CreateTrl(connection);
      }

      /// <summary>
      /// The constraint name.
      /// </summary>
      [GlobalizedName("Constraint Name")]
      [GlobalizedCategory("Constraint")]
      [PropertyOrder(1)]
      [GlobalizedDescription("The constraint name of the column.")]
      public string ConstraintName
      {
         get
         {
            // Null and empty both read back as the localized "Unnamed", so a caller can't tell an
            // unnamed constraint from one literally named that, while the field keeps the raw
            // value.
            if (string.IsNullOrEmpty(constraintName))
            {
               return Global.GetString("Unnamed");
            }
            else
            {
               return constraintName;
            }
         }
         set
         {
            // Stored unchanged, so setting an empty string still reads back as "Unnamed".
            constraintName = value;
         }
      }

      /// <summary>
      /// The source columns string.
      /// </summary>
      [Browsable(false)]
      public string Source
      {
         get
         {
            if (foreignKeyColumns != null)
            {
               // This local hides the columns field inside the getter.
               CommaDelimitedStringCollection columns = new CommaDelimitedStringCollection();

               foreach (ITrl column in foreignKeyColumns)
               {
                  columns.Add(column.Name);
               }

               // A collection that exists but is empty gives the same empty result as a null one.
               if (columns.Count > 0)
               {
                  // For example, columns a and b give "(a,b)", since the collection's text form
                  // joins its items with commas.
                  return string.Format("({0})", columns);
               }
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// The reference columns string.
      /// </summary>
      [Browsable(false)]
      public string Destination
      {
         get
         {
            if (referenceColumns != null)
            {
               // Also hides the columns field, as in Source.
               CommaDelimitedStringCollection columns = new CommaDelimitedStringCollection();

               foreach (ITrl column in referenceColumns)
               {
                  columns.Add(column.Name);
               }

               // With no reference columns, or a missing schema or table, the result is empty, so a
               // missing schema or table is never read here.
               if (columns.Count > 0 && referenceSchema != null && referenceTable != null)
               {
                  // Once columns, schema and table all exist, referenceSchema and referenceTable are dereferenced.
                  // For example, schema s, table t and columns x and y give "s.t(x,y)".
                  return string.Format("{0}.{1}({2})", referenceSchema.Name, referenceTable.Name, columns);
               }
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// List of unique columns.
      /// </summary>
      [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.Object)]
      [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
      [GlobalizedName("Unique")]
      [GlobalizedCategory("Constraint")]
      [PropertyChange(true)]
      [PropertyOrder(3)]
      [GlobalizedDescription("Columns that must be unique.")]
      public TrlCollection Unique
      {
         get
         {
            return unique;
         }
         set
         {
            unique = value;
         }
      }

      /// <summary>
      /// The check expression.
      /// </summary>
      [GlobalizedName("Check Expression")]
      [GlobalizedCategory("Constraint")]
      [PropertyOrder(4)]
      [GlobalizedDescription("The check expression of the table.")]
      public string CheckExpression
      {
         get
         {
            return checkExpression;
         }
         set
         {
            checkExpression = value;
         }
      }

      /// <summary>
      /// Deferrable flag.
      /// </summary>
      [GlobalizedName("Deferrable")]
      [GlobalizedCategory("Constraint")]
      [PropertyChange(true)]
      [PropertyOrder(5)]
      [GlobalizedDescription("Postpone the enforcement of the constraint to the end of the transaction.")]
      public bool Deferrable
      {
         get
         {
            return deferrable;
         }
         set
         {
            deferrable = value;
         }
      }

      /// <summary>
      /// Timing of enforcement.
      /// </summary>
      [GlobalizedName("Initially")]
      [GlobalizedCategory("Constraint")]
      [PropertyOrder(6)]
      [GlobalizedDescription("INITIALLY DEFERRED causes enforcement to be postponed until the end of the transaction is reached, whereas INITIALLY IMMEDIATE causes constraint checking to be performed after each statement. INITIALLY IMMEDIATE is the default when the INITIALLY clause is not specified.")]
      public InitiallyEnum Initially
      {
         get
         {
            return initially;
         }
         set
         {
            initially = value;
         }
      }

      /// <summary>
      /// List of Schemas.
      /// </summary>
      [Browsable(false)]
      public ITrl SchemaList
      {
         get
         {
            // Read on every access, so it reflects the connection's current schema trl rather than
            // a value captured at construction.
            return connection.SchemaTrl;
         }
      }

      /// <summary>
      /// The database reference schema.
      /// </summary>
      [TrlEditor("SchemaList", TrlDisplayType.Object)]
      [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
      [GlobalizedName("References Database")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyChange(true)]
      [PropertyOrder(1)]
      [GlobalizedDescription("Database of referenced table.")]
      public ITrl ReferenceSchema
      {
         get
         {
            return referenceSchema;
         }
         set
         {
            referenceSchema = value;
         }
      }

      /// <summary>
      /// The reference table trl.
      /// </summary>
      [TrlEditor("ReferenceSchema", TrlDisplayType.Object, "TABLE", null, true)]
      [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
      [GlobalizedName("References Table")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyChange(true)]
      [PropertyOrder(2)]
      [GlobalizedDescription("Table referenced.")]
      public ITrl ReferenceTable
      {
         get
         {
            return referenceTable;
         }
         set
         {
            referenceTable = value;
         }
      }

      /// <summary>
      /// List of columns in the foreign key table.
      /// </summary>
      [Browsable(false)]
      public TrlCollection ForeignKeyColumnList
      {
         get
         {
            // With no referenced table chosen there is nothing to list, so this returns null
            // instead of an empty collection.
            if (referenceTable != null)
            {
               // Built fresh on each read from the referenced table, so the choices follow
               // whatever ReferenceTable currently holds.
               return TrlScheme.ListColumns(referenceTable);
            }

            return null;
         }
      }

      /// <summary>
      /// Source columns.
      /// </summary>
      [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.Object)]
      [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
      [GlobalizedName("Source Columns")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyChange(true)]
      [PropertyOrder(3)]
      [GlobalizedDescription("Columns in source table that reference the foreign key table.")]
      public TrlCollection ForeignKeyColumns
      {
         get
         {
            return foreignKeyColumns;
         }
         set
         {
            foreignKeyColumns = value;
         }
      }

      /// <summary>
      /// The reference table columns.
      /// </summary>
      [TrlCollectionEditor(true, "ForeignKeyColumnList", TrlDisplayType.Object)]
      [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
      [GlobalizedName("Reference Columns")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyChange(true)]
      [PropertyOrder(4)]
      [GlobalizedDescription("Columns referenced in the foreign key table.")]
      public TrlCollection ReferenceColumns
      {
         get
         {
            return referenceColumns;
         }
         set
         {
            referenceColumns = value;
         }
      }

      /// <summary>
      /// Gets a collection of the registered columns.
      /// </summary>
      /// <value>The collection of table columns.</value>
      [Browsable(false)]
      public TrlCollection CurrentColumns
      {
         get
         {
            // A new collection is built on each read, so changes to it are not kept here.
            TrlCollection columnList = new TrlCollection();

            foreach (ColumnProperties columnProperties in columns)
            {
               // Columns whose name is null or empty are skipped, so a half-filled column row does
               // not show up as a choice.
               if (!string.IsNullOrEmpty(columnProperties.ColumnName))
               {
                  // Each entry is a trl path made from the connection's type trl location, the
                  // segment "TEMP/" and the encoded column name; for example, a column named id
                  // yields that location followed by "TEMP/" and the encoded id.
                  columnList.Add(new BaseSqlTrl(connection.TypeTrl.Location +
                     "TEMP/" + TrlParser.Encode(columnProperties.ColumnName)));
               }
            }

            return columnList;
         }
      }

      /// <summary>
      /// A copy of the columns list.
      /// </summary>
      [Browsable(false)]
      public List<ColumnProperties> Columns
      {
         get
         {
            // Returns the list itself, not a copy, so edits through it change this object's
            // columns.
            return columns;
         }
         set
         {
            columns = value;
         }
      }

      /// <summary>
      /// The match clause for nulls.
      /// </summary>
      [GlobalizedName("Match")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyOrder(5)]
      [GlobalizedDescription("Match foreign key columns if null.")]
      public MatchEnum Match
      {
         get
         {
            return match;
         }
         set
         {
            match = value;
         }
      }

      /// <summary>
      /// The delete action
      /// </summary>
      [GlobalizedName("On Delete Action")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyOrder(6)]
      [GlobalizedDescription("Action to fire when data in referenced columns are deleted.")]
      public ConstraintActionEnum OnDeleteAction
      {
         get
         {
            return onDeleteAction;
         }
         set
         {
            onDeleteAction = value;
         }
      }

      /// <summary>
      /// The update action
      /// </summary>
      [GlobalizedName("On Update Action")]
      [GlobalizedCategory("Foreign Key")]
      [PropertyOrder(7)]
      [GlobalizedDescription("Action to fire when data in referenced columns are updated.")]
      public ConstraintActionEnum OnUpdateAction
      {
         get
         {
            return onUpdateAction;
         }
         set
         {
            onUpdateAction = value;
         }
      }

      /// <summary>
      /// Filters out a property from displaying in the Properties grid.
      /// </summary>
      /// <param name="oProp">The property to check.</param>
      /// <returns>True if the property should be displayed; otherwise, false.</returns>
      protected override bool PropertyFilter(PropertyDescriptor oProp)
      {
         // Returning false hides the entry; the choices follow the order in which the grid is
         // meant to be filled, schema before table before columns.
         switch (oProp.Name)
         {
            case "ReferenceTable":
               // With a schema set but no table, ReferenceTable is shown while the five foreign
               // key entries below stay hidden.
               return referenceSchema != null;
            case "ForeignKeyColumns":
            case "ReferenceColumns":
            case "Match":
            case "OnDeleteAction":
            case "OnUpdateAction":
               // All five need both schema and table, since their choices or meaning depend on the
               // referenced table.
               return referenceSchema != null && referenceTable != null;
            case "Initially":
               // Turning Deferrable off hides Initially but leaves its stored value as it was, and
               // Clone still copies it.
               return Deferrable;
         }

         // Any property not named above is always shown.
         return true;
      }

      /// <summary>
      /// Cloning constructor.
      /// </summary>
      private ConstraintProperties(IConnection connection, ITrl trl,
         ITrl referenceSchema, ITrl referenceTable, string checkExpression,
         string constraintName, bool deferrable, MatchEnum match, ConstraintActionEnum onDeleteAction,
         ConstraintActionEnum onUpdateAction, InitiallyEnum initially, TrlCollection unique,
         TrlCollection foreignKeyColumns, TrlCollection referenceColumns, List<ColumnProperties> columns)
      {
         // Every field is assigned straight from the arguments, so the copy starts with the same
         // state as the source, including a raw constraint name that may be empty.
         this.connection = connection;
         this.trl = trl;
         this.referenceSchema = referenceSchema;
         this.referenceTable = referenceTable;
         this.checkExpression = checkExpression;
         this.constraintName = constraintName;
         this.deferrable = deferrable;
         this.match = match;
         this.onDeleteAction = onDeleteAction;
         this.onUpdateAction = onUpdateAction;
         this.initially = initially;
         this.unique = unique;
         this.foreignKeyColumns = foreignKeyColumns;
         this.referenceColumns = referenceColumns;
         // The same List instance is stored, so a clone and its source share one columns list and
         // changes through either show in both.
         this.columns = columns;
      }

      /// <summary>
      /// Clones the properties.
      /// </summary>
      /// <returns>The cloued properties.</returns>
      public object Clone()
      {
         // The argument order must match the private constructor's parameters; several share a
         // type (the three TrlCollections, the two ITrl references, the two action enums), so a
         // swap would still compile.
         return new ConstraintProperties(connection, trl, referenceSchema, referenceTable, checkExpression,
            constraintName, deferrable, match, onDeleteAction, onUpdateAction, initially, unique,
            foreignKeyColumns, referenceColumns, columns);
      }
   }
}
