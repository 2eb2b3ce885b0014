/*
 * Helper types for the dimensional browser, grouped as nested and standalone classes.
 * CriteriaHelper and RemoveCriteriaVisitor walk a DevExpress filter criteria tree: one lists every
 * field name it uses, the other rebuilds the tree without any branch that touches a given field.
 * Extension methods turn grids into FastTables for export, resolve a FactColumn from a tree node
 * tag, and fill and sync aggregate check menus in both the bar and popup-menu styles. Publish
 * hands tables to a method found by reflection in a separately loaded assembly. The two formatters
 * render dates and numbers either from a column's display properties or from the grid-wide
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Quest.Analytics.Utils;
using Quest.Toad.Db;
using Quest.FastData;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Util;
using Quest.Toad.Grid;
using DevExpress.Utils.Menu;

namespace Quest.Toad.DimensionalBrowser
{
  public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
  {
    #region Nested Types

        /// <summary>
        /// Immutable pairing of a fact column with the caption of the node it is shown under; both
        /// fields are set once in the constructor.
        /// </summary>
        private sealed class SubFactColumn
        {
            public readonly FactColumn Column;
            public readonly String     NodeCaption;

            public SubFactColumn(FactColumn column, string nodeCaption)
            {
                Column = column;
                NodeCaption = nodeCaption;
            }
        }

        internal static class CriteriaHelper
        {
            #region Methods

            /// <summary>
            /// A new visitor is made for every call, so the field name stored in the visitor is
            /// never shared between concurrent or nested removals.
            /// </summary>
            public static CriteriaOperator RemoveCriteriaByFieldName(string fieldToRemove, CriteriaOperator op)
            {
                var criteriaVisitor = new RemoveCriteriaVisitor();
                return criteriaVisitor.RemoveCriteriaByFieldName(fieldToRemove, op);
            }

            /// <summary>
            /// Walks the tree depth-first, left operand before right, and returns names in the
            /// order met. Duplicates are kept, so "[A] = 1 Or [A] = 2" gives A twice. Constants,
            /// and any node type not listed, add nothing. A null op matches none of the type tests
            /// and yields an empty list.
            /// </summary>
            public static List<string> GetOperandNames(CriteriaOperator op)
            {
                var fieldNames = new List<string>();

                if (op is JoinOperand)
                {
                    var join = (JoinOperand)op;
                    fieldNames.AddRange(GetOperandNames(join.Condition));
                    fieldNames.AddRange(GetOperandNames(join.AggregatedExpression));
                } else if (op is OperandProperty)
                {
                    var op1 = (OperandProperty)op;
                    fieldNames.Add(op1.PropertyName);
                } else if (op is AggregateOperand)
                {
                    var agg = (AggregateOperand)op;
                    fieldNames.AddRange(GetOperandNames(agg.CollectionProperty));
                    fieldNames.AddRange(GetOperandNames(agg.Condition));
                    fieldNames.AddRange(GetOperandNames(agg.AggregatedExpression));
                } else if (op is FunctionOperator)
                {
                    var func = (FunctionOperator)op;
                    foreach (var operand in func.Operands)
                    {
                        fieldNames.AddRange(GetOperandNames(operand));
                    }
                } else if (op is GroupOperator)
                {
                    var grp = (GroupOperator)op;
                    foreach (var item in grp.Operands)
                    {
                        fieldNames.AddRange(GetOperandNames(item));
                    }
                } else if (op is InOperator)
                {
                    var io = (InOperator)op;
                    fieldNames.AddRange(GetOperandNames(io.LeftOperand));
                    foreach (var item in io.Operands)
                    {
                        fieldNames.AddRange(GetOperandNames(item));
                    }
                } else if (op is UnaryOperator)
                {
                    var uo = (UnaryOperator)op;
                    fieldNames.AddRange(GetOperandNames(uo.Operand));
                } else if (op is BinaryOperator)
                {
                    var bo = (BinaryOperator)op;
                    fieldNames.AddRange(GetOperandNames(bo.LeftOperand));
                    fieldNames.AddRange(GetOperandNames(bo.RightOperand));
                } else if (op is BetweenOperator)
                {
                    var bo = (BetweenOperator)op;
                    fieldNames.AddRange(GetOperandNames(bo.TestExpression));
                    fieldNames.AddRange(GetOperandNames(bo.BeginExpression));
                    fieldNames.AddRange(GetOperandNames(bo.EndExpression));
                }

                return fieldNames;
            }

            #endregion Methods
        }

        /// <summary>
        /// A null result from any Visit means the subtree depended on the removed field. The null
        /// travels upward until a GroupOperator drops that operand. For example, removing B from
        /// "[A] = 1 And [B] = 2" nulls the B comparison, and the group is rebuilt as an And holding
        /// only "[A] = 1". Removing A as well empties the group, so the whole criteria becomes
        /// null.
        /// </summary>
        internal class RemoveCriteriaVisitor : IClientCriteriaVisitor<CriteriaOperator>
        {
            #region Fields

            /// <summary>
            /// Overwritten by each call to RemoveCriteriaByFieldName before the tree is visited.
            /// Every Visit method reads it.
            /// </summary>
            private string _fieldToRemove = String.Empty;

            #endregion Fields

            #region Methods

            public CriteriaOperator RemoveCriteriaByFieldName(string fieldToRemove, CriteriaOperator op)
            {
                // An empty or null field name returns null, which callers get as "no criteria",
                // not as the unchanged op.
                if (String.IsNullOrEmpty(fieldToRemove))
                    return null;

                _fieldToRemove = fieldToRemove;

                return op.Accept(this);

            }

            public CriteriaOperator Visit(JoinOperand theOperand)
            {
                // Both parts are visited before either is checked, so the whole subtree is always
                // walked.
                var conditionOp = theOperand.Condition.Accept(this);
                var aggregateExpression = theOperand.AggregatedExpression.Accept(this);

                // A join is kept only when neither its condition nor its aggregated expression
                // referred to the field.
                if (conditionOp == null || aggregateExpression == null)
                    return null;

                return new JoinOperand(theOperand.JoinTypeName, conditionOp, theOperand.AggregateType,
                    aggregateExpression);

            }

            /// <summary>
            /// Ordinal, case-sensitive match on the exact property name, so "[a]" survives when the
            /// field to remove is "A".
            /// </summary>
            public CriteriaOperator Visit(OperandProperty theOperand)
            {
                if (theOperand.PropertyName == _fieldToRemove)
                    return null;

                return theOperand;

            }

            public CriteriaOperator Visit(AggregateOperand theOperand)
            {
                // The `as` cast turns any rewritten collection property that is no longer a plain
                // property into null, which drops the aggregate.
                var property = theOperand.CollectionProperty.Accept(this) as OperandProperty;
                var condition = theOperand.Condition.Accept(this);
                var aggregate = theOperand.AggregatedExpression.Accept(this);

                if (condition == null || aggregate == null || property == null)
                    return null;

                return new AggregateOperand(property, aggregate, theOperand.AggregateType, condition);

            }

            /// <summary>
            /// Unlike a group, a function cannot lose an argument and stay meaningful. One removed
            /// operand nulls the whole call. A function with no operands, such as Today(), refers to
            /// no field and is kept as it is.
            /// </summary>
            public CriteriaOperator Visit(FunctionOperator theOperator)
            {
                var operands = new List<CriteriaOperator>();

                foreach (var operand in theOperator.Operands)
                {
                    var op = operand.Accept(this);
                    if (op == null)
                    {
                        return null;
                    }
                    operands.Add(op);
                }

                if (operands.Count == 0)
                    return theOperator;

                return new FunctionOperator(theOperator.OperatorType, operands);
            }

            /// <summary>
            /// Constant values never name a field, so they pass through untouched.
            /// </summary>
            public CriteriaOperator Visit(OperandValue theOperand)
            {
                return theOperand;
            }

            /// <summary>
            /// This is the only node that drops failed operands and keeps the rest, which lets an
            /// And or Or shrink instead of disappearing. An empty result returns null so the parent
            /// treats the whole group as removed.
            /// </summary>
            public CriteriaOperator Visit(GroupOperator theOperator)
            {
                var operands = new List<CriteriaOperator>();

                foreach (var operand in theOperator.Operands)
                {
                    var op = operand.Accept(this);
                    if (op != null)
                    {
                        operands.Add(op);
                    }
                }

                if (operands.Count == 0)
                    return null;

                return new GroupOperator(theOperator.OperatorType, operands);
            }

            /// <summary>
            /// List items are filtered like group operands. For "[B] In (1, 2)", removing B nulls
            /// the left operand, so the whole In is removed even though its values survive.
            /// </summary>
            public CriteriaOperator Visit(InOperator theOperator)
            {
                var leftOperand = theOperator.LeftOperand.Accept(this);

                var operands = new List<CriteriaOperator>();

                foreach (var operand in theOperator.Operands)
                {
                    var op = operand.Accept(this);
                    if (op != null)
                    {
                        operands.Add(op);
                    }
                }

                // With no values left there is nothing to test against, so the In is dropped as
                // well.
                if (leftOperand == null)
                    return null;
                if (operands.Count == 0)
                    return null;

                return new InOperator(leftOperand, operands);
            }

            /// <summary>
            /// "Not [B] = 2" with B removed returns null rather than a Not with no operand.
            /// </summary>
            public CriteriaOperator Visit(UnaryOperator theOperator)
            {
                var operand = theOperator.Operand.Accept(this);
                if (operand == null)
                {
                    return null;
                }
                return new UnaryOperator(theOperator.OperatorType, operand);
            }

            /// <summary>
            /// "[A] &gt; [B]" with either side removed is dropped as a whole, because a comparison
            /// needs both sides.
            /// </summary>
            public CriteriaOperator Visit(BinaryOperator theOperator)
            {
                var leftoperand = theOperator.LeftOperand.Accept(this);
                var rightoperand = theOperator.RightOperand.Accept(this);

                if (leftoperand == null || rightoperand == null)
                    return null;

                return new BinaryOperator(leftoperand, rightoperand, theOperator.OperatorType);
            }

            /// <summary>
            /// All three expressions are required. Removing a field used only as a bound still
            /// drops the range test.
            /// </summary>
            public CriteriaOperator Visit(BetweenOperator theOperator)
            {
                var testoperand = theOperator.TestExpression.Accept(this);
                var beginop = theOperator.BeginExpression.Accept(this);
                var endop = theOperator.EndExpression.Accept(this);

                if (testoperand == null || beginop == null || endop == null)
                    return null;

                return new BetweenOperator(testoperand, beginop, endop);
            }

            #endregion Methods
        }

        /// <summary>
        /// Holds only the grid of a detail view. The row view passed in is not kept.
        /// </summary>
        private class DetailInfo
        {
            #region Properties

            public ResizeableToadGridControl Grid
            {
                get;
            }

            #endregion Properties

            #region Constructors

            public DetailInfo(ResizeableToadGridControl grid, DataRowView rowView)
            {
                Grid = grid;
            }

            #endregion Constructors
        }

        /// <summary>
        /// Bundles the state needed while loading a saved view. The readonly fields are fixed at
        /// construction, while AvailableCols, CountCol, Engine and ManualRefresh can be replaced
        /// later. ManualRefresh is not set by the constructor, so it starts false.
        /// </summary>
        private class CurrentDataForLoad
        {
            #region Fields

            public MirandaList<FactColumn>          AvailableCols;
            public readonly Dictionary<string, FactColumn> AvailableDictionary;
            public          FactColumn              CountCol;
            public readonly XmlDocument             Doc;
            public readonly bool                    EditedConnection;
            public readonly string                  File;
            public DimEngine                        Engine;
            public bool                             ManualRefresh;

            #endregion Fields

            #region Constructors

            public CurrentDataForLoad(string file, DimEngine engine, MirandaList<FactColumn> availableCols, FactColumn countCol, XmlDocument doc, Dictionary<string, FactColumn> availableDictionary, bool editedConnection)
            {
                File = file;
                Engine = engine;
                AvailableCols = availableCols;
                CountCol = countCol;
                Doc = doc;
                AvailableDictionary = availableDictionary;
                EditedConnection = editedConnection;
            }

            #endregion Constructors
        }

    #endregion Nested Types
  }

  /// <summary>
  /// Calls into an assembly loaded at run time, so there is no compile-time reference to the
  /// publishing wizard type.
  /// </summary>
  internal static class ToadExternalCalls
  {
    /// <summary>
    /// Method provides opening of PublishingWizard window with LocalDb connection.
    /// </summary>
    /// <param name="engine">Engine holding the last command and the DB connection.</param>
    /// <param name="tables">Tables to export.</param>
    /// <exception cref="ArgumentNullException">When engine is null.</exception>
    public static void Publish(DimEngine engine, IList<FastTable> tables)
    {
      if (engine == null)
        throw new ArgumentNullException(nameof(engine));

      // Get form PublishingDialogWizard.
      var assembly = Global.AssemblyLoader.GetAssembly("ToadLocalDB.dll", true);
      // The type and method are looked up by name, so renaming either in the loaded assembly
      // breaks this call at run time rather than at build.
      var type = assembly.GetType("Quest.Toad.CloudDB.Publishing.PublishingWizardAero");

      // ExactBinding requires this exact parameter list (string, string, List<FastTable>,
      // IConnection). The flags also allow a non-public static method to be found.
      var method = type.GetMethod("PublishDimViewerDatasets", BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.ExactBinding, null, new[] {typeof (string), typeof (string), typeof (List<FastTable>), typeof (IConnection)}, null);

      var connection = engine.Connection;
      // The method is static, so the target is null. The argument order is the SQL, the schema
      // label, the tables and the connection. Invoke needs tables to be a List<FastTable> at run
      // time, not just any IList.
      method.Invoke(null, new object[] {engine.Sql, connection.Scheme.SchemaLabel, tables, connection});
    }
  }

  internal static class UIDimentionalExtensions
  {
    #region Methods

    /// <summary>
    /// Sorts the caller's list in place with ResizeableToadGridControlComparer, so the caller sees
    /// the new order afterwards. A grid whose Index is 0 gets its 1-based position after sorting;
    /// for example, the third grid with Index 0 is exported with TableIndex 3.
    /// </summary>
    public static List<FastTable> GetFastTables(this List<ResizeableToadGridControl> grids)
    {
      var result = new List<FastTable>(grids.Count);

      var comparer = new ResizeableToadGridControlComparer();

      grids.Sort(comparer);

      for (var i = 0; i < grids.Count; i++)
      {
        var grid = grids[i];

        var table = grid.GetFastTableForExport();

        table.TableName = grid.NameForExport;
        table.TableIndex = grid.Index;
        if (table.TableIndex == 0) {
          table.TableIndex = i+1;
        }

        result.Add(table);
      }

      return result;
    }

    /// <summary>
    /// The table schema follows the view's column order. A FactColumn column with formatting turned
    /// on is declared as string, so the formatted text can be stored in it rather than the raw
    /// value.
    /// </summary>
    public static FastTable GetFastTable(this ToadGridControl grid, string tableName, Func<string, string> prepareColumnCaptionFunc = null)
    {
      // With no function given, captions are used unchanged.
      prepareColumnCaptionFunc = prepareColumnCaptionFunc ?? (caption => caption);

      var table = new FastTable();
      foreach (GridColumn t in grid.GridView.Columns)
      {
        var columnType = t.ColumnType;

        var column = t.Tag as FactColumn;
        if (column != null && column.DisplayProperties.ApplyFormatting)
        {
          columnType = typeof(string);
        }

        var caption = prepareColumnCaptionFunc(t.GetCaption());

        table.Columns.Add(new FastColumn(caption, columnType));
      }

      // The schema is built first because GetTableForExport receives the table by ref and fills it
      // against those columns.
      grid.GetTableForExport(ref table);

      // An empty name leaves whatever name the table already has after GetTableForExport.
      if (!String.IsNullOrEmpty(tableName))
      {
        table.TableName = tableName;
      }

      return table;
    }

    public static FactColumn GetFactColumn(this TreeListNode node)
    {
      return GetFactColumn(node.Tag);
    }

    /// <summary>
    /// A LinkedNode tag yields its CurrentColumn. If that is null, or the tag is of another type,
    /// the tag is tried as a FactColumn directly, and anything else gives null.
    /// </summary>
    public static FactColumn GetFactColumn(object tag)
    {
      return (tag as LinkedNode)?.CurrentColumn ?? tag as FactColumn;
    }

    /// <summary>
    /// Adds one check item per aggregate type and stores the AggregateType in its Tag. A click
    /// clears every item and then checks only the clicked one, so the menu acts like a radio group
    /// before the handler receives the chosen type.
    /// </summary>
    internal static void FillAggregateBarItems(this BarSubItem groupItem, Action<AggregateType> itemClickHandler)
    {
      foreach (var item in AggregateTypeExtensions.All)
      {
        var barItem = new BarCheckItem(groupItem.Manager, false) {Caption = item.ResolveCaption(), Tag = item};
        barItem.ItemClick += (sender, args) =>
        {
          ClearItemsChecked(groupItem);
          barItem.Checked = true;
          itemClickHandler((AggregateType) barItem.Tag);
        };
        groupItem.AddItem(barItem);
      }
    }

    /// <summary>
    /// Expects a menu filled by FillAggregateBarItems, because every link is cast to BarCheckItem
    /// and every Tag to AggregateType. Types not allowed for the column's data type are hidden and
    /// all items are unchecked. Then the item equal to column.Aggregate is checked, even if it was
    /// just hidden.
    /// </summary>
    internal static void SetAggregate(this BarSubItem barSubItem, FactColumn column)
    {
      var aggregates = AggregateTypeExtensions.GetAggregates(column.DataType);
      foreach (BarItemLink link in barSubItem.ItemLinks)
      {
        ((BarCheckItem) link.Item).Checked = false;
        link.Item.Visibility = aggregates.Contains((AggregateType) link.Item.Tag) ? BarItemVisibility.Always : BarItemVisibility.Never;
      }

      var aggLink = barSubItem.ItemLinks.FirstOrDefault(link =>
      {
        var agg = (AggregateType) link.Item.Tag;
        return (column.Aggregate == agg);
      });

      if (aggLink != null)
      {
        ((BarCheckItem) aggLink.Item).Checked = true;
      }
    }

    /// <summary>
    /// The cast assumes every link in the sub item is a BarCheckItem.
    /// </summary>
    private static void ClearItemsChecked(BarSubItem barSubItem)
    {
      foreach (BarItemLink link in barSubItem.ItemLinks)
      {
        ((BarCheckItem) link.Item).Checked = false;
      }
    }

    #endregion Methods

    #region Update Toad 6.5
    /// <summary>
    /// Popup-menu counterpart of the bar version above, with the same Tag and radio-style click
    /// behaviour.
    /// </summary>
    internal static void FillAggregateBarItems(this DXSubMenuItem groupItem, Action<AggregateType> itemClickHandler)
    {
      foreach (var item in AggregateTypeExtensions.All)
      {
        var barItem = new DXMenuCheckItem(item.ResolveCaption(), false) { Tag = item };
        barItem.Click += (sender, args) =>
        {
          ClearItemsChecked(groupItem);
          barItem.Checked = true;
          itemClickHandler((AggregateType)barItem.Tag);
        };
        groupItem.Items.Add(barItem);
      }
    }
    /// <summary>
    /// The foreach cast throws if the sub menu holds any item that is not a DXMenuCheckItem.
    /// </summary>
    private static void ClearItemsChecked(DXSubMenuItem groupItem)
    {
      foreach (DXMenuCheckItem link in groupItem.Items)
      {
        link.Checked = false;
      }
    }
    /// <summary>
    /// Same visibility and checking rules as the bar version; only the item types differ.
    /// </summary>
    internal static void SetAggregate(this DXSubMenuItem groupItem, FactColumn column)
    {
      var aggregates = AggregateTypeExtensions.GetAggregates(column.DataType);
      foreach (DXMenuCheckItem item in groupItem.Items)
      {
        item.Checked = false;
        item.Visible = aggregates.Contains((AggregateType)item.Tag) ? true : false;
      }

      var aggLink = groupItem.Items.FirstOrDefault(item =>
      {
        var agg = (AggregateType)item.Tag;
        return (column.Aggregate == agg);
      });

      if (aggLink != null)
      {
        ((DXMenuCheckItem)aggLink).Checked = true;
      }
    }
    #endregion Update Toad 6.5
  }

  #region Format CurrencySymbol

  /// <summary>
  /// Reformats only values whose string form matches "yyyy-MM-dd HH:mm:ss" exactly under the
  /// invariant culture; anything else is returned as Convert.ToString gives it. A DateTime argument
  /// is first turned to text with the current culture, so it is reformatted only when that text has
  /// this exact shape.
  /// </summary>
  internal class CustomDateFormatter : IFormatProvider, ICustomFormatter
  {
    #region Fields

    private readonly FactColumnDisplayProperties _displayProperty;

    #endregion Fields

    #region Constructors

    public CustomDateFormatter(FactColumnDisplayProperties formattingDetails)
    {
      _displayProperty = formattingDetails;
    }

    #endregion Constructors

    #region Methods

    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      // The column's own FormatString applies when formatting is on. Otherwise the grid-wide
      // DateTimeFormat is used. If the chosen format is empty, a matching value is still returned
      // unchanged.
      if (_displayProperty.ApplyFormatting)
      {
        DateTime dateValue;
        var isDate = DateTime.TryParseExact(Convert.ToString(arg), "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);

        if (!String.IsNullOrEmpty(_displayProperty.FormatString) && isDate)
        {
          return dateValue.ToString(_displayProperty.FormatString,CultureInfo.InvariantCulture);
        }

        return Convert.ToString(arg);
      }
      else
      {
        DateTime dateValue;
        var isDate = DateTime.TryParseExact(Convert.ToString(arg), "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);

        if (!String.IsNullOrEmpty(GridSettings.Instance.DateTimeFormat) && isDate)
        {
          return dateValue.ToString(GridSettings.Instance.DateTimeFormat, CultureInfo.InvariantCulture);
        }

        return Convert.ToString(arg);
      }
    }

    /// <summary>
    /// Returning itself for every requested type makes String.Format route all arguments through
    /// Format.
    /// </summary>
    public object GetFormat(Type formatType)
    {
      return this;
    }

    #endregion Methods
  }

  public class CustomNumberFormatter : IFormatProvider, ICustomFormatter
  {
    #region Fields

    private readonly FactColumnDisplayProperties _displayProperty;

    #endregion Fields

    #region Constructors

    public CustomNumberFormatter(FactColumnDisplayProperties formattingDetails)
    {
      _displayProperty = formattingDetails;
    }

    #endregion Constructors

    #region Methods

    public object GetFormat(Type type)
    {
      return this;
    }

    // Note: This function is called each time a numeric type object must 
    //       be converted to a string.
    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      string columnValueAfterFormatting = null;
      if (arg != null)
      {
        if (_displayProperty != null && _displayProperty.ApplyFormatting)
        {
          var parse = TryParseNumber(arg.ToString());
          if (!parse)
          {
            // Not anchored, so a match anywhere counts, such as "1.5E+03"; an uppercase E never
            // passes TryParseNumber.
            const string expRegex = @"[+-]?\d(\.\d+)?[Ee][+-]?\d+";
            parse = Regex.IsMatch(arg.ToString(), expRegex);
          }
          if (parse)
          {
            return GetValidNumbericString(arg.ToString());
          }
          columnValueAfterFormatting = arg.ToString();
        }
        else
        {
          try
          {
            var flt = (double)arg;
            columnValueAfterFormatting = flt.ToString(!String.IsNullOrEmpty(GridSettings.Instance.NumberFormat) ? GridSettings.Instance.NumberFormat : "N2");
          }
          catch (Exception)
          {
            columnValueAfterFormatting = arg.ToString();
          }
        }
      }
      return columnValueAfterFormatting;
    }

    /// <summary>
    /// Double.TryParse uses the current culture; text it rejects is returned as given. The parsed
    /// value is formatted with the column's separator, abbreviation and precision settings before
    /// currency marks are added.
    /// </summary>
    private string GetValidNumbericString(String input)
    {
      double number;
      if (!Double.TryParse(input, out number))
      {
        return input;
      }
      var displayValue = String.Empty;
      displayValue = input.FormatNumber((decimal)number, _displayProperty.UseCommaSeparator, _displayProperty.UseAbbreviate, _displayProperty.Precision);
      displayValue = SetCurrencyPrefixOrSuffix(displayValue);

      return displayValue;
    }
    /// <summary>
    /// The prefix and the suffix are each applied only when non-empty, and either can be used
    /// without the other.
    /// </summary>
    public string SetCurrencyPrefixOrSuffix(string value)
    {
      var tempValue = value;

      if (!_displayProperty.CurrencyPrefix.Equals(String.Empty))
      {
        tempValue = tempValue.SetPrefix(_displayProperty.CurrencyPrefix);
      }
      if (!_displayProperty.CurrencySuffix.Equals(String.Empty))
      {
        tempValue = tempValue.SetSuffix(_displayProperty.CurrencySuffix);
      }
      return tempValue;
    }

    /// <summary>
    /// Accepts an optional minus and an optional literal "e+", then plain digits or a decimal.
    /// "-12.5" matches and "1,234" does not. Every part is optional, so an empty string also
    /// matches; Double.TryParse then rejects it, and it comes back unchanged.
    /// </summary>
    public bool TryParseNumber(string number)
    {
      var regex = new Regex(@"^(-)?(e\+)?([0-9]*|\d*\.\d{1}?\d*)$");
      return regex.IsMatch(number);
    }
    #endregion Methods
  }

  #endregion Format CurrencySymbol
}
