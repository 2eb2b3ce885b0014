/*
 * Defines a DevExpress text editor and its repository item for money values, registered together
 * under the name AseMoneyEdit. Both static constructors call Register, which adds the registration
 * only when the name is missing. Whichever type is used first registers the pair, and later calls
 * do nothing. Each repository item accepts null input and shows the grid's null text for null,
 * DBNull and SQL null values. It also hands itself to GridSettings for money setup and reacts to
 * the 0 key.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Quest.Toad.Grid;

namespace Quest.Toad.SAP.Editors
{
  /// <summary>
  /// Hidden from the designer toolbox.
  /// </summary>
  [ToolboxItem ( false )]
  public class AseMoneyEditor : TextEdit
    {
    /// <summary>
    /// Автоматическая ссылка на RepositoryItem, т.е. чтобы он всегда залинкован был
    /// </summary>
    static AseMoneyEditor ()
      {
      RepositoryItemAseMoneyEdit.Register ();
      }
    /// <summary>
    /// Ctor
    /// </summary>
    public AseMoneyEditor ()
      {
      Cursor = System.Windows.Forms.Cursors.IBeam;
      }

    /// <summary>
    /// Name
    /// </summary>
    public override string EditorTypeName
      {
      get
        {
        // Returns the same name as the repository item, which is how DevExpress pairs the editor
        // with its registration.
        return RepositoryItemAseMoneyEdit.EditorName;
        }
      }

    } //eoc

  /// <summary>
  /// Repository
  /// </summary>
  public class RepositoryItemAseMoneyEdit : RepositoryItemTextEdit
    {
    /// <summary>
    /// Name
    /// </summary>
    protected internal const string EditorName = "AseMoneyEdit";

    /// <summary>
    /// Регистрация
    /// </summary>
    protected internal static void Register ()
      {
      // The check stops a second registration when both static constructors run.
      if ( !EditorRegistrationInfo.Default.Editors.Contains ( EditorName ) )
        {
        EditorRegistrationInfo.Default.Editors.Add ( new EditorClassInfo ( EditorName ,
                                                                           typeof ( AseMoneyEditor ) ,
                                                                           typeof ( RepositoryItemAseMoneyEdit ) ,
                                                                           typeof ( TextEditViewInfo ) ,
                                                                           new TextEditPainter () ,
                                                                           true ,
                                                                           EditImageIndexes.TextEdit ,
                                                                           typeof ( DevExpress.Accessibility.TextEditAccessible ) ) );
        }
      }

    /// <summary>
    /// Ctor
    /// </summary>
    static RepositoryItemAseMoneyEdit ()
      {
      Register ();
      }

    /// <summary>
    /// Ctor
    /// </summary>
    public RepositoryItemAseMoneyEdit ()
      {
      AllowNullInput = DefaultBoolean.True;
      // The null text is copied from GridSettings once, when the item is built.
      NullText = GridSettings.Instance.NullText;
      GridSettings.Instance.SetMoneyRepository ( this );
      CustomDisplayText += customDisplayNullText;
      KeyDown += NumericEditors_KeyDown;
      }

    /// <summary>
    /// Отображение Null-значений
    /// NullText должен быть
    /// </summary>
    private static void customDisplayNullText ( object sender , DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e )
      {
      // Values of System.Data.SqlTypes types count as null through INullable.IsNull. The text
      // shown is the sender item's own NullText, and a sender that is not a RepositoryItem leaves
      // the display text unchanged.
      if ( ( e.Value is INullable && ( ( INullable ) e.Value ).IsNull )
           || e.Value is DBNull || e.Value == null )
        {
        var it = sender as RepositoryItem;
        if ( it != null ) e.DisplayText = it.NullText;
        }
      }

    /// <summary>
    /// Name
    /// </summary>
    public override string EditorTypeName
      {
      get
        {
        return EditorName;
        }
      }
    /// <summary>
    /// Only 0 on the main row or the keypad, with no Shift, Ctrl or Alt, marks the editor modified
    /// and turns its validation on. sender must be a BaseEdit because of the direct cast.
    /// </summary>
    void NumericEditors_KeyDown ( object sender , System.Windows.Forms.KeyEventArgs e )
      {
      if ( e.Modifiers == 0 )
        {
        if ( e.KeyData == System.Windows.Forms.Keys.NumPad0 || e.KeyData == System.Windows.Forms.Keys.D0 )
          {
          ( ( BaseEdit ) sender ).IsModified = true;
          ( ( BaseEdit ) sender ).CausesValidation = true;
          }
        }
      }

    } //eoc
}//eons
