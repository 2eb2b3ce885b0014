/*
 * Provides a drop-down editor for a procedure's list of returned result-set numbers.
 * PropertyValue's setter parses text such as "(1,3)" with GetList into a sorted list and shows one
 * spin-edit row per number, limited to whole numbers 1 to 32767. The Add, Remove and cell-edit
 * handlers keep m_resultSetList sorted and in step with the grid rows. Until SaveChanges is called
 * the getter returns the text it was given, unchanged; afterwards it returns the list rebuilt by
 * GetString.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.FastData;

#endregion

namespace Quest.Toad.DB2.Doe.Procedure
{
   /// <summary>
   /// List of Result Sets property
   /// </summary>
   public sealed class ResultSetsPropertyControl : BaseUserImageListControl, IPropertyEditor
   {
      /// <summary>
      /// True if properties have been saved.
      /// </summary>
      private bool m_bSaved;

      /// <summary>
      /// Result sets value as it was passed in
      /// </summary>
      private string m_resultSets;

      #region Designer Fields

      private System.ComponentModel.IContainer components;
      private DevExpress.XtraEditors.SimpleButton btnAdd;
      private DevExpress.XtraEditors.SimpleButton btnRemove;
      private Quest.Toad.TreeList.ToadTreeList resultSetList;
      private DevExpress.XtraTreeList.Columns.TreeListColumn ResultSetNumber;
      private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;

      #endregion

      /// <summary>
      /// List of Result Sets editor's own copy
      /// </summary>
      private List<int> m_resultSetList = new List<int>();

      /// <summary>
      /// Initializes a new instance of the ResultSetsPropertyControl class.
      /// </summary>
      public ResultSetsPropertyControl()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Method used to Dispose of all native resources.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if ( disposing )
         {
            if ( components != null )
            {
               components.Dispose();
            }

            // Handlers wired in InitializeComponent are unhooked here so the disposed control's
            // methods are no longer held by its child controls.
            btnAdd.Click -= btnAdd_Click;
            btnRemove.Click -= btnRemove_Click;

            resultSetList.CellValueChanged -= resultSetList_CellValueChanged;
            Load -= ResultSetsPropertyControl_Load;
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Sets property instance to edit. Not used in this case.
      /// </summary>
      object IPropertyEditor.Instance
      {
         // The edited object is ignored; the editor works only from PropertyValue.
         set { }
      }

      /// <summary>
      /// Gets or sets a value of Result Sets property
      /// </summary>
      public object PropertyValue
      {
         get
         {
            // Before saving, the original text is returned even if it held unparseable parts;
            // after saving it is normalized, e.g. "( 3, 1 )" comes back as "(1,3)".
            return m_bSaved ? GetString( m_resultSetList ) : m_resultSets;
         }
         set
         {
            // A value that is not a string becomes null, which GetList turns into an empty list.
            m_resultSets = value as string;
            m_resultSetList = GetList( m_resultSets );

            resultSetList.BeginUpdate();
            foreach ( int i in m_resultSetList )
            {
               resultSetList.AppendNode( new object[] { i }, null );
            }
            resultSetList.EndUpdate();
            // Remove is enabled only when there is something to remove.
            btnRemove.Enabled = m_resultSetList.Count > 0;
         }
      }

      /// <summary>
      /// Gets property's caption.
      /// </summary>
      public string Caption
      {
         get
         {
            return "Edit Returned Result Sets List";
         }
      }

      /// <summary>
      /// Saves current changes.
      /// </summary>
      public void SaveChanges()
      {
         m_bSaved = true;
      }

      /// <summary>
      /// Entire list of Result Sets gets converted to a List of type Int.
      /// </summary>
      /// <param name="sets">Result set numbers as text</param>
      /// <returns>The full list of Result Sets broken up into seperate elements
      /// of type List list type Int32.
      /// </returns>
      public static List<int> GetList( string sets )
      {
         // One outer pair of parentheses is stripped, the rest split on commas and spaces, and
         // empty or non-numeric pieces skipped. " (3, 1,x) " gives pieces "3", "", "1", "x" and
         // the result [1, 3]; duplicates are kept, and null or empty input gives an empty list.
         List<int> result = new List<int>();
         if ( !string.IsNullOrEmpty( sets ) )
         {
            string s = sets.Trim();
            if ( s.StartsWith( "(" ) && s.EndsWith( ")" ) )
            {
               s = s.Substring( 1, s.Length - 2 );
            }

            string[] values = s.Split( ',', ' ' );
            int intVal;
            foreach ( string strVal in values )
            {
               if ( !string.IsNullOrEmpty( strVal.Trim() ) && int.TryParse( strVal, out intVal ) )
               {
                  result.Add( intVal );
               }
            }
         }
         result.Sort();
         return result;
      }

      /// <summary>
      /// ResultSet is a List of Int32's and is converted to a string which is used
      /// in the SQL CREATE PROCEDURE string
      /// </summary>
      /// <param name="sets">The entire list of Result Sets and gets converted to a 
      /// string type.
      /// </param>
      /// <returns>The entire list of Result Sets and converted to a string type.</returns>
      public static string GetString( List<int> sets )
      {
         // An empty list gives an empty string, not "()"; [1, 3] gives "(1,3)", which GetList
         // reads back to the same list.
         string sql = string.Empty;
         if ( sets.Count > 0 )
         {
            sql += "(";
            for ( int i = 0; i < sets.Count; i++ )
            {
               if ( i > 0 )
               {
                  sql += ",";
               }
               sql += sets[i].ToString();
            }
            sql += ")";
         }
         return sql;
      }

      /// <summary>
      /// Sets the size of the form hosting the editor when it is displayed.
      /// </summary>
      private void ResultSetsPropertyControl_Load( object sender, EventArgs e )
      {
         Form form = FindForm();
         if ( form != null )
         {
            // The host form is given a fixed 200 by 250 size when the control loads.
            form.Size = new System.Drawing.Size( 200, 250 );
         }
      }

      /// <summary>
      /// Event handler for the Add button to start a new Result Set value.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnAdd_Click( object sender, EventArgs e )
      {
         // Any open cell edit is committed first, so the list reflects it before the new value is
         // computed.
         resultSetList.EndCurrentEdit();
         resultSetList.BeginUpdate();

         int newResultSet = 1;
         if ( m_resultSetList.Count > 0 )
         {
            // The list is kept sorted, so its last element is the largest: [1, 4] gives 5, and an
            // empty list gives 1.
            newResultSet = m_resultSetList[ m_resultSetList.Count - 1 ] + 1;
         }
         m_resultSetList.Add( newResultSet );

         resultSetList.AppendNode( new object[] { newResultSet }, null );

         resultSetList.EndUpdate();

         // The new row gets the focus and its editor is opened so the value can be typed straight
         // away.
         resultSetList.FocusedNode = resultSetList.Nodes[ resultSetList.Nodes.Count - 1 ];
         resultSetList.Focus();
         resultSetList.ShowEditor();

         btnRemove.Enabled = true;
      }

      /// <summary>
      /// Event handler for the Remove button method to remove values from the Result Set value.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnRemove_Click( object sender, EventArgs e )
      {
         resultSetList.EndCurrentEdit();
         resultSetList.BeginUpdate();

         // The first selected node is taken on each pass until the selection is empty; List.Remove
         // drops the first matching number from the backing list.
         while ( resultSetList.Selection.Count > 0 )
         {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = resultSetList.Selection[ 0 ];
            m_resultSetList.Remove( (int)node[ 0 ] );
            resultSetList.Nodes.Remove( node );
         }

         resultSetList.EndUpdate();
         resultSetList.Focus();

         btnRemove.Enabled = m_resultSetList.Count > 0;
      }

      private void resultSetList_CellValueChanged( object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e )
      {
         resultSetList.EndCurrentEdit();
         resultSetList.BeginUpdate();

         // The list is rebuilt from every row with duplicates dropped, then sorted and the rows
         // recreated: editing 1 to 3 in rows [1, 3] leaves the single row 3.
         m_resultSetList.Clear();

         foreach ( DevExpress.XtraTreeList.Nodes.TreeListNode node in resultSetList.Nodes )
         {
            int resultSet = (int)node[ 0 ];
            if ( !m_resultSetList.Contains( resultSet ) )
            {
               m_resultSetList.Add( resultSet );
            }
         }

         m_resultSetList.Sort();

         resultSetList.Nodes.Clear();
         foreach ( int i in m_resultSetList )
         {
            resultSetList.AppendNode( new object[] { i }, null );
         }
         resultSetList.EndUpdate();
      }

      #region Component Designer generated code

      /// <summary>
      /// The spin editor accepts only integers from 1 to 32767, and MultiSelect lets Remove delete
      /// several rows at once.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ResultSetsPropertyControl ) );
         this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
         this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
         this.resultSetList = new Quest.Toad.TreeList.ToadTreeList();
         this.ResultSetNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
         this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
         ( (System.ComponentModel.ISupportInitialize)( this.resultSetList ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemSpinEdit1 ) ).BeginInit();
         this.SuspendLayout();
         // 
         // btnAdd
         // 
         resources.ApplyResources( this.btnAdd, "btnAdd" );
         this.globalImageListManager.SetGlobalImages( this.btnAdd, null );
         this.helpTopicProvider.SetHelpFile( this.btnAdd, "" );
         this.helpTopicProvider.SetHelpTopic( this.btnAdd, "" );
         this.btnAdd.Name = "btnAdd";
         this.btnAdd.TabStop = false;
         this.btnAdd.Click += new System.EventHandler( this.btnAdd_Click );
         // 
         // btnRemove
         // 
         resources.ApplyResources( this.btnRemove, "btnRemove" );
         this.globalImageListManager.SetGlobalImages( this.btnRemove, null );
         this.helpTopicProvider.SetHelpFile( this.btnRemove, "" );
         this.helpTopicProvider.SetHelpTopic( this.btnRemove, "" );
         this.btnRemove.Name = "btnRemove";
         this.btnRemove.TabStop = false;
         this.btnRemove.Click += new System.EventHandler( this.btnRemove_Click );
         // 
         // resultSetList
         // 
         resources.ApplyResources( this.resultSetList, "resultSetList" );
         this.resultSetList.Columns.AddRange( new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ResultSetNumber} );
         this.resultSetList.CustomizationFormBounds = new System.Drawing.Rectangle( 496, 296, 208, 158 );
         this.globalImageListManager.SetGlobalImages( this.resultSetList, null );
         this.helpTopicProvider.SetHelpFile( this.resultSetList, "" );
         this.helpTopicProvider.SetHelpTopic( this.resultSetList, "" );
         this.resultSetList.Name = "resultSetList";
         this.resultSetList.OptionsBehavior.AllowIncrementalSearch = true;
         this.resultSetList.OptionsBehavior.AutoNodeHeight = false;
         this.resultSetList.OptionsSelection.EnableAppearanceFocusedCell = false;
         this.resultSetList.OptionsSelection.MultiSelect = true;
         this.resultSetList.OptionsView.ShowIndicator = false;
         this.resultSetList.OptionsView.ShowRoot = false;
         this.resultSetList.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1} );
         this.resultSetList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
         this.resultSetList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler( this.resultSetList_CellValueChanged );
         // 
         // ResultSetNumber
         // 
         resources.ApplyResources( this.ResultSetNumber, "ResultSetNumber" );
         this.ResultSetNumber.ColumnEdit = this.repositoryItemSpinEdit1;
         this.ResultSetNumber.FieldName = "ResultSetNumber";
         this.ResultSetNumber.Name = "ResultSetNumber";
         this.ResultSetNumber.OptionsColumn.AllowMove = false;
         this.ResultSetNumber.OptionsColumn.AllowSort = false;
         this.ResultSetNumber.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
         // 
         // repositoryItemSpinEdit1
         // 
         resources.ApplyResources( this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1" );
         this.repositoryItemSpinEdit1.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
         this.repositoryItemSpinEdit1.IsFloatValue = false;
         this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString( "repositoryItemSpinEdit1.Mask.EditMask" );
         this.repositoryItemSpinEdit1.MaxValue = new decimal( new int[] { 32767, 0, 0, 0 } );
         this.repositoryItemSpinEdit1.MinValue = new decimal( new int[] { 1, 0, 0, 0 } );
         this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
         // 
         // ResultSetsPropertyControl
         // 
         resources.ApplyResources( this, "$this" );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add( this.resultSetList );
         this.Controls.Add( this.btnAdd );
         this.Controls.Add( this.btnRemove );
         this.helpTopicProvider.SetHelpFile( this, "" );
         this.helpTopicProvider.SetHelpTopic( this, "" );
         this.Name = "ResultSetsPropertyControl";
         this.Load += new System.EventHandler( this.ResultSetsPropertyControl_Load );
         ( (System.ComponentModel.ISupportInitialize)( this.resultSetList ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.repositoryItemSpinEdit1 ) ).EndInit();
         this.ResumeLayout( false );
      }

      #endregion

   }
}
