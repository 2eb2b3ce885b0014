/*
 * Edits a subpartition template: a property grid shows its attributes and an editable grid lists
 * its subpartition records. ActivateControl must run before any handler, since each handler reads
 * _parentAttrs. Every change to the record list edits that ArrayList in place. This covers Add,
 * Delete, Auto Add, the tablespace actions and a Quantity change raised through PropertiesUpdated.
 * After the change the grid is rebound by setting DataSource to null and back. The columns are
 * then re-applied from _baseView, and the Value column is hidden for hash subpartitioning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

namespace Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate
{
   /// <summary>
   /// Template for Subpartitions
   /// </summary>
   public sealed partial class SubPartitionTemplateControl : UserControl
   {
      #region Members

      /// <summary>
      /// Template view built once in CustomInit; InitGrid copies its three columns, captions and
      /// tablespace editor onto the live view.
      /// </summary>
      private GridView _baseView;
      private AttrPartitionParentObject _parentAttrs;
      private string _parentObjectName = "";

      /// <summary>
      /// Last Quantity seen, so the PropertiesUpdated handler resizes the record list only when
      /// Quantity actually changes.
      /// </summary>
      private int _quantityPrevious;

      /// <summary>
      /// Combo-box editor for the Tablespace column; its items are added in ActivateControl.
      /// </summary>
      private DevExpress.XtraEditors.Repository.RepositoryItemComboBox TableSpaceNameEditor;

      #endregion

      #region .Ctor

      /// <summary>
      /// CustomInit must follow InitializeComponent because it configures subpartListGrid's main
      /// view, which must already exist.
      /// </summary>
      public SubPartitionTemplateControl()
      {
         InitializeComponent();
         CustomInit();
      }

      #endregion

      #region Properties

      public GridView gridViewSubPartitions
      {
         // Assumes the grid's main view is a GridView; the cast throws otherwise.
         get { return (GridView)subpartListGrid.GridControl.MainView; }
      }

      public Grid.ToadGridControl SubPartitionsTemplateGrid
      {
         get { return subpartListGrid; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// The template attributes are both the property grid's selection and the record grid's data
      /// source, so edits made in either land on the same objects.
      /// </summary>
      public void ActivateControl( AttrPartitionParentObject parentAttrs, string parentObjectName )
      {
         _parentAttrs = parentAttrs;
         _parentObjectName = parentObjectName;
         
         partitionAttrGrid.SelectedObject = _parentAttrs.AttrSubPartitionTemplate;

         subpartListGrid.DataSource = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;

         // Tablespace choices for the combo box come from the parent attributes' tablespace list.
         TableSpaceNameEditor.Items.AddRange(_parentAttrs.ArrTablespaces.ToArray());

         _quantityPrevious = _parentAttrs.AttrSubPartitionTemplate.Quantity;
         // Subscribing here lets Quantity edits in the property grid add or remove records through
         // AttrSubPartitionTemplate_PropertiesUpdated.
         _parentAttrs.AttrSubPartitionTemplate.PropertiesUpdated += AttrSubPartitionTemplate_PropertiesUpdated;

         InitGrid();
         setEnableDisableBtns();

         setVisibleGridColumns();
      }

      /// <summary>
      /// Clears the selection and focuses the row whose data-source index is given; negative
      /// indexes are ignored.
      /// </summary>
      public void SelectRecord( int index )
      {
         AttrSubpartition tempAttrs = _parentAttrs.AttrSubPartitionTemplate;
         if ( index >= 0 && index <= tempAttrs.SubpartitionRecordList.Count )
         {
            gridViewSubPartitions.ClearSelection();
            gridViewSubPartitions.FocusedRowHandle = gridViewSubPartitions.GetRowHandle( index );
         }
      }

      #endregion

      #region Event Handlers

      /// <summary>
      /// Example: with Quantity going from 2 to 5 and 2 records, 3 blank records are added. Going
      /// from 5 to 2 with 5 records, only 2 of them blank, numToRemove is 3 but is capped to 2, so
      /// 3 records remain. Records holding data are never removed here.
      /// </summary>
      private void AttrSubPartitionTemplate_PropertiesUpdated( object sender, EventArgs e )
      {
         if ( _quantityPrevious != _parentAttrs.AttrSubPartitionTemplate.Quantity )
         {
            _quantityPrevious = _parentAttrs.AttrSubPartitionTemplate.Quantity;
            if ( _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count < _quantityPrevious )
            {
               int itms = _quantityPrevious - _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count;

               for(int ix=0; ix<itms; ix++)
               {
                  AttrSubpartitionRecord rec = new AttrSubpartitionRecord( _parentAttrs );
                  _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Add( rec );
               }
            }
            else
            {
               // Only records whose suffix and tablespace are both empty may be removed when
               // Quantity shrinks.
               ArrayList exemptList = new ArrayList();
               for ( int i = 0; i < _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count; i++ )
               {
                  AttrSubpartitionRecord rec = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList[i] as AttrSubpartitionRecord;
                  if ( rec != null )
                  {
                     if ( string.IsNullOrEmpty( rec.SubPartSuffixName ) && string.IsNullOrEmpty( rec.TablespaceName ) )
                     {
                        exemptList.Add( rec );
                     }
                  }
               }

               // Zero when the list already matches Quantity, so nothing is removed in that case.
               int numToRemove = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count - _quantityPrevious;

               if ( exemptList.Count < numToRemove )
               {
                  numToRemove = exemptList.Count;
               }

               // Blank records are removed in list order, so the earliest blank ones go first.
               for ( int i = 0; i < numToRemove; i++ )
               {
                  _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Remove( exemptList[i] );
               }
            }
            // Clearing DataSource before reassigning the same ArrayList forces the grid to rebind
            // and show the changed list.
            subpartListGrid.DataSource = null; // for grid refresh

            subpartListGrid.DataSource = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;
         }

         // Runs even when Quantity is unchanged, so edits to other template properties still
         // refresh the grid, columns and visibility.
         partitionAttrGrid.Refresh();

         InitGrid();
         setEnableDisableBtns();

         setVisibleGridColumns();
      }

      private int focusedRowIndex
      {
         get
         {
            // Maps the focused row handle to its data-source index, falling back to the handle
            // itself if that mapping is negative. The result is -1 when the focused handle is
            // negative, that is, when no data row is focused.
            int retval = -1;
            if ( gridViewSubPartitions.FocusedRowHandle >= 0 )
            {
               retval = gridViewSubPartitions.GetDataSourceRowIndex(
                   gridViewSubPartitions.FocusedRowHandle );

               if ( retval < 0 )
               {
                  retval = gridViewSubPartitions.FocusedRowHandle;
               }
            }
            return retval;
         }
         set
         {
            if ( value >= 0 && value < _parentAttrs.ParentObjectColumnsList.Count )
            {
               gridViewSubPartitions.FocusedRowHandle = gridViewSubPartitions.GetRowHandle( value );
            }
         }
      }

      #region Grid Management

      /// <summary>
      /// The field names set here are the keys setVisibleGridColumns uses to look up Columns, so
      /// renaming one means changing both places.
      /// </summary>
      private void CustomInit()
      {
         subpartListGrid.AllowGroup = Grid.SettingOverride.Yes;
         _baseView = new GridView();
         TableSpaceNameEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
         _baseView.Columns.AddRange(
             new GridColumn[]
             {
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
             } );
         GridColumn gc = _baseView.Columns[0];
         gc.FieldName = "SubPartSuffixName";
         gc.Caption = Global.GetString( "Suffix to Partition Name" );
         gc.VisibleIndex = 0;

         gc = _baseView.Columns[1];
         gc.FieldName = "TablespaceName";
         gc.Caption = Global.GetString( "Tablespace" );
         gc.VisibleIndex = 1;
         gc.ColumnEdit = TableSpaceNameEditor;

         gc = _baseView.Columns[2];
         gc.FieldName = "SubPartValue";
         gc.Caption = Global.GetString( "Value" );
         gc.VisibleIndex = 2;

         // Menus, filtering, the group panel and multi-row selection are turned off on the live
         // view.
         gridViewSubPartitions.OptionsMenu.EnableColumnMenu = false;
         gridViewSubPartitions.OptionsMenu.EnableFooterMenu = false;
         gridViewSubPartitions.OptionsMenu.EnableGroupPanelMenu = false;
         gridViewSubPartitions.OptionsView.ShowGroupPanel = false;
         gridViewSubPartitions.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
         gridViewSubPartitions.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;

         gridViewSubPartitions.OptionsCustomization.AllowFilter = false;

         gridViewSubPartitions.OptionsBehavior.Editable = true;
         gridViewSubPartitions.OptionsView.ShowFooter = false;
         gridViewSubPartitions.OptionsSelection.MultiSelect = false;
         gridViewSubPartitions.OptionsSelection.EnableAppearanceFocusedCell = false;
         gridViewSubPartitions.OptionsNavigation.UseTabKey = true;

         gridViewSubPartitions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      }

      private void InitGrid()
      {
         // Called after each rebind in this class so the live view carries _baseView's columns
         // before setVisibleGridColumns looks them up by field name.
         gridViewSubPartitions.Synchronize( _baseView );
         gridViewSubPartitions.OptionsNavigation.UseTabKey = true;
      }

      #endregion

      #region Button Clicks

      /// <summary>
      /// Appends one blank record to the template once the partition and subpartition-column checks
      /// pass.
      /// </summary>
      private void buttonAdd_Click( object sender, System.EventArgs e )
      {
         if ( !CheckIsPartitionsAndSubPartitionsExists() )
         {
            return;
         }

         AttrSubpartitionRecord newRecord = new AttrSubpartitionRecord( _parentAttrs );
         _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Add( newRecord );

         subpartListGrid.DataSource = null;
         subpartListGrid.DataSource = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;

         InitGrid();
         setEnableDisableBtns();
         setVisibleGridColumns();
      }

      /// <summary>
      /// Removes the focused record only when its index lies inside the list; with no focused data
      /// row, nothing happens.
      /// </summary>
      private void buttonDelete_Click( object sender, System.EventArgs e )
      {
         int i = -1;

         i = focusedRowIndex;
         if ( i >= 0 && i < _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Count )
         {
            _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.RemoveAt( i );

            subpartListGrid.DataSource = null;
            subpartListGrid.DataSource = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;

            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
         }
      }

      /// <summary>
      /// The action chosen in the dialog decides how tablespace names change. Every path, including
      /// a choice that matches no case, ends with a rebind.
      /// </summary>
      private void buttonTablespaces_Click( object sender, System.EventArgs e )
      {
         EnumTablespaceActionsChoice choice = TablespaceActionsChoice.DoSelectAction();

         ArrayList subpartitionList = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;

         switch ( choice )
         {
            case EnumTablespaceActionsChoice.ClearTablespaceNames:
               for ( int i = 0; i < subpartitionList.Count; i++ )
               {
                  AttrSubpartitionRecord rec = subpartitionList[i] as AttrSubpartitionRecord;
                  if ( rec != null )
                  {
                     rec.TablespaceName = string.Empty;
                  }
               }
               break;
            // Example: records with tablespaces "", "A" and "" and the second row selected leave
            // "A" in all three, because every empty tablespace takes the selected record's value.
            case EnumTablespaceActionsChoice.FillBlankTablespacesWithSelected:
               int selectedSubpartsIndex = -1;

               // The source row is the first selected row's data index, or the focused row when
               // that mapping fails or nothing is selected.
               if ( gridViewSubPartitions.SelectedRowsCount > 0 )
               {
                  selectedSubpartsIndex = GetDataSourceRowIndexFromSelectedRows( 0 );
                  if ( selectedSubpartsIndex < 0 )
                  {
                     selectedSubpartsIndex = focusedRowIndex;
                  }
               }
               else
               {
                  selectedSubpartsIndex = focusedRowIndex;
               }

               if ( selectedSubpartsIndex >= 0 )
               {
                  AttrSubpartitionRecord rec = subpartitionList[selectedSubpartsIndex] as AttrSubpartitionRecord;

                  if ( rec != null )
                  {
                     string selectedTablespace = rec.TablespaceName;

                     for ( int i = 0; i < subpartitionList.Count; i++ )
                     {
                        rec = subpartitionList[i] as AttrSubpartitionRecord;
                        if ( rec != null && string.IsNullOrEmpty( rec.TablespaceName ) )
                        {
                           rec.TablespaceName = selectedTablespace;
                        }
                     }
                  }
               }
               break;
            // After OK in the tablespace dialog, each selected row whose data index resolves to 0
            // or more gets the entered tablespace.
            case EnumTablespaceActionsChoice.AssignTablespaceToSelectedSubpartitions:
               TableSpaceEditor editor = new TableSpaceEditor();

               string tableSpace = editor.EditValueModal( _parentAttrs.Trl );
               if ( editor.DialogResult == DialogResult.OK )
               {
                  int selectedSubPartsIndex = -1;

                  if ( gridViewSubPartitions.SelectedRowsCount > 0 )
                  {
                     int[] selectedSubpartIndexes = gridViewSubPartitions.GetSelectedRows();
                     for ( int i = 0; i < selectedSubpartIndexes.Length; i++ )
                     {
                        // i is a position in the selected-rows array, turned into a data-source
                        // index by the helper.
                        selectedSubPartsIndex = GetDataSourceRowIndexFromSelectedRows( i );
                        if ( selectedSubPartsIndex >= 0 )
                        {
                           AttrSubpartitionRecord rec = subpartitionList[selectedSubPartsIndex] as AttrSubpartitionRecord;
                           rec.TablespaceName = tableSpace;
                        }
                     }
                  }
               }
               break;
            // After OK, every record gets the entered tablespace, replacing any existing names.
            case EnumTablespaceActionsChoice.AssignTablespaceToAllSubpartitions:
               TableSpaceEditor modalEditor = new TableSpaceEditor();

               string tableSpaceModal = modalEditor.EditValueModal( _parentAttrs.Trl );
               if ( modalEditor.DialogResult == DialogResult.OK )
               {
                  for ( int i = 0; i < subpartitionList.Count; i++ )
                  {
                     AttrSubpartitionRecord rec = subpartitionList[i] as AttrSubpartitionRecord;
                     if ( rec != null )
                     {
                        rec.TablespaceName = tableSpaceModal;
                     }
                  }
               }
               break;
            default:
               break;
         }
         subpartListGrid.DataSource = null;
         subpartListGrid.DataSource = subpartitionList;

         InitGrid();
         setEnableDisableBtns();

         setVisibleGridColumns();
      }

      /// <summary>
      /// Replaces the whole record list with the records returned by the pattern dialog. Only a
      /// Cancel result aborts; any other result proceeds.
      /// </summary>
      private void buttonAutoAdd_Click( object sender, System.EventArgs e )
      {
         if ( !CheckIsPartitionsAndSubPartitionsExists() )
         {
            return;
         }

         SubpartitionPatternInput input = SubpartitionPatternInput.ShowDialogCustom(
             _parentAttrs.ArrTablespaces, _parentObjectName, "_SP" );
         if ( input.DialogResult == DialogResult.Cancel )
         {
            return;
         }

         // Cleared only after the dialog returns without Cancel, so cancelling keeps the existing
         // records.
         _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Clear();

         IList<AutoAddRecord> recordList = input.Records;

         foreach ( AutoAddRecord autoRec in recordList )
         {
            AttrSubpartitionRecord rec = new AttrSubpartitionRecord( _parentAttrs );
            rec.SubPartSuffixName = autoRec.Name;
            rec.TablespaceName = autoRec.TablespaceName;
            _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList.Add( rec );
         }

         subpartListGrid.DataSource = null;
         subpartListGrid.DataSource = _parentAttrs.AttrSubPartitionTemplate.SubpartitionRecordList;

         InitGrid();
         setEnableDisableBtns();
         setVisibleGridColumns();
      }

      /// <summary>
      /// Shared precondition for Add and Auto Add. At least one partition must exist. Subpartition
      /// columns are demanded only when the action type is Create. Each failed check shows a
      /// message and returns false.
      /// </summary>
      private bool CheckIsPartitionsAndSubPartitionsExists()
      {
         if ( _parentAttrs.AttrPartition.PartitionsList.Count == 0 )
         {
            ConfirmationForm.Show( ConfirmationButtons.OK, Global.GetString( "Information" ), Global.GetString( "You must enter some partitons first." ) );
            return false;
         }

         if ( _parentAttrs.AttrPartition.SubpartitionColumns.Length == 0 && _parentAttrs.ActionType == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create )
         {
            ConfirmationForm.Show( ConfirmationButtons.OK, Global.GetString( "Information" ), Global.GetString( "You must enter subpartion columns first." ) );
            return false;
         }

         return true;
      }

      private void setEnableDisableBtns()
      {
      }

      /// <summary>
      /// Hash subpartitions hide the Value column with VisibleIndex -1; other types show it third.
      /// Suffix and tablespace are put back in positions 0 and 1 either way.
      /// </summary>
      private void setVisibleGridColumns()
      {
         if ( _parentAttrs.AttrSubPartitionTemplate.SubPartitionsType == EnumSubPartitionType.Hash )
         {
            gridViewSubPartitions.Columns["SubPartValue"].VisibleIndex = -1;
            gridViewSubPartitions.Columns["SubPartSuffixName"].VisibleIndex = 0;
            gridViewSubPartitions.Columns["TablespaceName"].VisibleIndex = 1;
         }
         else
         {
            gridViewSubPartitions.Columns["SubPartSuffixName"].VisibleIndex = 0;
            gridViewSubPartitions.Columns["TablespaceName"].VisibleIndex = 1;
            gridViewSubPartitions.Columns["SubPartValue"].VisibleIndex = 2;
         }
      }

      /// <summary>
      /// Re-applies the template columns when the grid control loads.
      /// </summary>
      private void subpartListGrid_Load( object sender, EventArgs e )
      {
         InitGrid();
      }

      /// <summary>
      /// rowHandle is a position in the GetSelectedRows array, not a grid row handle; it must be
      /// less than SelectedRowsCount, or the array index throws.
      /// </summary>
      private int GetDataSourceRowIndexFromSelectedRows( int rowHandle )
      {
         int retVal = -1;

         retVal = gridViewSubPartitions.GetDataSourceRowIndex(
             gridViewSubPartitions.GetSelectedRows()[rowHandle] );

         return retVal;
      }

      #endregion

      #endregion
   }
}
