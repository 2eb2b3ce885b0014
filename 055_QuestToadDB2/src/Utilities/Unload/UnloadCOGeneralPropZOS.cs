/*
 * Holds the general unload options (source type and image-copy dataset, share level, padding and
 * substitution flags, output format, delimiters and parallelism), plus a modal editor that fills
 * the dataset fields. PropertyFilter and ForceReadOnly decide visibility and editability from
 * other property values and from the server major version. The editor and the Dataset setter share
 * a pipe-separated format: the editor returns "dataset|volser|seqno" and the setter splits it back
 * into Dataset, VolSer and SeqNo. Setting Dataset therefore always updates all three together.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Recover;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadCOGeneralPropZos : DB2BaseUtilObject
   {
      /// <summary>
      /// Backing field for Dataset. It starts empty rather than null, and the setter only ever
      /// stores a split part or an empty string, so the getter never returns null.
      /// </summary>
      private string dataset = string.Empty;

      /// <summary>
      /// Wraps the single TRL in a collection, which the dataset editor later passes to its dialog.
      /// Parallel is set to No to match its declared default, which also leaves NumSubtasks
      /// read-only at first.
      /// </summary>
      public UnloadCOGeneralPropZos(IConnection _conn, ITrl trl)
      {
         Connection = _conn;
         Trls = new TrlCollection(new[] {trl});
         Parallel = YesNoEnum.No;
      }

      /// <summary>
      /// Returns false to withhold a property by name and true otherwise. Version checks are
      /// skipped when there is no connection. The other cases depend only on this object's current
      /// share level, delimiter choices and source type.
      /// </summary>
      protected override bool PropertyFilter(PropertyDescriptor oProperty)
      {
         switch (oProperty.Name)
         {
            case "FormatInternal":
               if (Connection != null && Connection.Version.Major < 10)
                  return false;
               break;
            case "Spanned":
               if (Connection != null && Connection.Version.Major < 10)
                  return false;
               break;
            // Skip locked data is offered only with the default share level or ChangeIsoCS; any
            // other share level withholds it.
            case "SkipLockedData":
               if (ShareLevel != UnloadShrLevelEnumZos.Default && ShareLevel != UnloadShrLevelEnumZos.ChangeIsoCS)
                  return false;
               break;
            // Each delimiter string appears only when delimited output is on and its matching
            // delimiter choice is not Default. For example, Delimited true with ColDel left at
            // Default still withholds ColDelString.
            case "ColDelString":
               return Delimited && ColDel != UnloadColumnDelimeterTypeEnumZos.Default;
            case "CharDelString":
               return Delimited && CharDel != UnloadColumnDelimeterTypeEnumZos.Default;
            case "DecPtString":
               return Delimited && DecPt != UnloadColumnDelimeterTypeEnumZos.Default;
            // Both parallel settings need major version 11 or later, so version 10 withholds them.
            case "Parallel":
            case "NumSubtasks":
               if (Connection != null && Connection.Version.Major < 11)
                  return false;
               break;
            // The source fields apply only when unloading from an image copy; any other source
            // type withholds them.
            case "Dataset":
            case "Cataloged":
            case "VolSer":
            case "SeqNo":
               if (UnloadSource != UnloadSourceEnum.IMAGECOPY)
                  return false;
               break;
         }
         return true;
      }

      /// <summary>
      /// Locks the delimiter choices while delimited output is off and the subtask count while
      /// Parallel is No. Everything else stays editable.
      /// </summary>
      protected override bool ForceReadOnly(PropertyDescriptor oProperty)
      {
         switch (oProperty.Name)
         {
            case "ColDel":
               if (Delimited == false)
                  return true;
               break;
            case "CharDel":
               if (Delimited == false)
                  return true;
               break;
            case "DecPt":
               if (Delimited == false)
                  return true;
               break;
            case "NumSubtasks":
               if (Parallel == YesNoEnum.No)
                  return true;
               break;
         }
         return false;
      }

      /// <summary>
      /// Browsable(false) keeps the TRL collection out of the grid; ZOSDatasetList reads it to fill
      /// its dialog.
      /// </summary>
      [Browsable(false)]
      public TrlCollection Trls
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Source")]
      [GlobalizedName("Type")]
      [PropertyChange(true)]
      [GlobalizedDescription("Keyword: TABLESPACE")]
      [PropertyOrder(0)]
      public UnloadSourceEnum UnloadSource
      {
         get;
         set;
      }

      /// <summary>
      /// Edited through ZOSDatasetList, whose result comes back through this setter as one
      /// pipe-separated string.
      /// </summary>
      [Editor(typeof(ZOSDatasetList), typeof(UITypeEditor))]
      [GlobalizedCategory("\t Source")]
      [GlobalizedName("Dataset")]
      [GlobalizedDescription("Keyword: FROMCOPY")]
      [PropertyOrder(1)]
      public string Dataset
      {
         get
         {
            return dataset;
         }
         set
         {
            // Splits on the pipe: "A.B.C|VOL1|3" gives Dataset "A.B.C", VolSer "VOL1" and SeqNo
            // "3", while "A.B.C" alone clears VolSer and SeqNo. Parts beyond the third are
            // ignored.
            if (!string.IsNullOrEmpty(value))
            {
               var lines = value.Split('|');
               this.dataset = lines[0];
               VolSer = lines.Length > 1 ? lines[1] : string.Empty;
               SeqNo  = lines.Length > 2 ? lines[2] : string.Empty;
            }
            else
            {
               // Null or empty input clears all three source fields together.
               dataset = string.Empty;
               VolSer = string.Empty;
               SeqNo = string.Empty;
            }
         }
      }

      /// <summary>
      /// Also overwritten whenever Dataset is set, even when the new value has no second part.
      /// </summary>
      [GlobalizedCategory("\t Source")]
      [GlobalizedName("Volume serial identification")]
      [GlobalizedDescription("Keyword: FROMVOLUME")]
      [PropertyOrder(2)]
      public string VolSer
      {
         get;
         set;
      }

      /// <summary>
      /// Likewise overwritten by every Dataset assignment, taken from the third pipe-separated
      /// part.
      /// </summary>
      [GlobalizedCategory("\t Source")]
      [GlobalizedName("Sequence number")]
      [GlobalizedDescription("Keyword: FROMSEQNO")]
      [PropertyOrder(3)]
      public string SeqNo
      {
         get;
         set;
      }

      [GlobalizedCategory("\t General")]
      [GlobalizedName("Share level")]
      [GlobalizedDescription("Keyword: SHRLEVEL")]
      [DefaultValue(UnloadShrLevelEnumZos.Default)]
      [PropertyChange(true)]
      [PropertyOrder(4)]
      public UnloadShrLevelEnumZos ShareLevel
      {
         get;
         set;
      }

      [GlobalizedCategory("\t General")]
      [GlobalizedName("Skip locked data")]
      [GlobalizedDescription("Keyword: SKIP LOCKED DATA")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(5)]
      public bool SkipLockedData
      {
         get;
         set;
      }

      [GlobalizedCategory("\t General")]
      [GlobalizedName("Disallow string substitution")]
      [GlobalizedDescription("Keyword: NOSUBS")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(6)]
      public bool NoSubs
      {
         get;
         set;
      }

      [GlobalizedCategory("\t General")]
      [GlobalizedName("Disallow padding")]
      [GlobalizedDescription("Keyword: NOPAD")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(7)]
      public bool NoPad
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output")]
      [GlobalizedName("Output data type")]
      [GlobalizedDescription("Keyword:")]
      [DefaultValue(UnloadDataTypeEnumZos.Default)]
      [PropertyChange(true)]
      [PropertyOrder(8)]
      public UnloadDataTypeEnumZos OutputDataType
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output")]
      [GlobalizedName("DB2 internal format")]
      [GlobalizedDescription("Keyword: FORMAT")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(9)]
      public bool FormatInternal
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output")]
      [GlobalizedName("Spanned record format")]
      [GlobalizedDescription("Keyword: SPANNED")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(10)]
      public bool Spanned
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Delimited format")]
      [GlobalizedDescription("Keyword: DELIMITED")]
      [DefaultValue(false)]
      [PropertyChange(true)]
      [PropertyOrder(11)]
      public bool Delimited
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Column delimiter")]
      [GlobalizedDescription("Keyword: COLDEL")]
      [DefaultValue(UnloadColumnDelimeterTypeEnumZos.Default)]
      [PropertyChange(true)]
      [PropertyOrder(12)]
      public UnloadColumnDelimeterTypeEnumZos ColDel
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Column delimiter string")]
      [GlobalizedDescription("Keyword: COLDEL")]
      [DefaultValue("")]
      [PropertyChange(true)]
      [PropertyOrder(13)]
      public string ColDelString
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Character delimiter")]
      [GlobalizedDescription("Keyword: CHARDEL")]
      [DefaultValue(UnloadColumnDelimeterTypeEnumZos.Default)]
      [PropertyChange(true)]
      [PropertyOrder(14)]
      public UnloadColumnDelimeterTypeEnumZos CharDel
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Character delimiter string")]
      [GlobalizedDescription("Keyword: CHARDEL")]
      [DefaultValue("")]
      [PropertyChange(true)]
      [PropertyOrder(15)]
      public string CharDelString
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Decimal point delimiter")]
      [GlobalizedDescription("Keyword: DECPT")]
      [DefaultValue(UnloadColumnDelimeterTypeEnumZos.Default)]
      [PropertyChange(true)]
      [PropertyOrder(16)]
      public UnloadColumnDelimeterTypeEnumZos DecPt
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Output delimiters")]
      [GlobalizedName("Decimal point delimiter string")]
      [GlobalizedDescription("Keyword: DECPT")]
      [DefaultValue("")]
      [PropertyChange(true)]
      [PropertyOrder(17)]
      public string DecPtString
      {
         get;
         set;
      }

      /// <summary>
      /// Setting Yes unlocks NumSubtasks for editing through ForceReadOnly.
      /// </summary>
      [GlobalizedCategory("\t Parallel")]
      [GlobalizedName("Parallel")]
      [GlobalizedDescription("Keyword: PARALLEL")]
      [DefaultValue(YesNoEnum.No)]
      [PropertyChange(true)]
      [PropertyOrder(18)]
      public YesNoEnum Parallel
      {
         get;
         set;
      }

      [GlobalizedCategory("\t Parallel")]
      [GlobalizedName("Number of subtasks")]
      [GlobalizedDescription("Keyword: PARALLEL (num-tasks)")]
      [DefaultValue(0)]
      [PropertyChange(true)]
      [PropertyOrder(19)]
      public int NumSubtasks
      {
         get;
         set;
      }
   }

   /// <summary>
   /// Modal editor for Dataset that lets the user pick from a recovery-list dialog and packs the
   /// choice into the pipe-separated form the Dataset setter expects. It assumes the edited
   /// instance is an UnloadCOGeneralPropZos.
   /// </summary>
   class ZOSDatasetList : UITypeEditor
   {
      public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
      {
         return UITypeEditorEditStyle.Modal;
      }

      /// <summary>
      /// On OK it returns the joined choice, or an empty string when no dataset was picked, which
      /// the setter turns into cleared fields. Otherwise it returns the current values rejoined, so
      /// assigning the result back leaves them unchanged.
      /// </summary>
      public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
      {
         var trls   = ((UnloadCOGeneralPropZos) context.Instance).Trls;
         // The using block disposes the dialog once a result has been taken from it.
         using (RecoveryListZOSDialog dlg = new RecoveryListZOSDialog(trls, true))
         {
            DialogResult res = dlg.ShowDialog();

            if (res == DialogResult.OK)
            {
               if (!string.IsNullOrEmpty(dlg.Dataset))
               {
                  // Each part is trimmed and a missing volume or sequence number becomes empty, so
                  // a dataset "X" with no volume or sequence number gives "X||".
                  return (string.IsNullOrEmpty(dlg.Dataset) ? string.Empty : dlg.Dataset.Trim()) + "|"+
                         (string.IsNullOrEmpty(dlg.VolSer) ? string.Empty : dlg.VolSer.Trim()) + "|" +
                         (string.IsNullOrEmpty(dlg.SeqNo) ? string.Empty : dlg.SeqNo.Trim());
               }
               return string.Empty;
            }
         }

         // Reached on any result other than OK, such as Cancel.
         var inst = (UnloadCOGeneralPropZos) context.Instance;
         return inst.Dataset + "|" + inst.VolSer + "|" + inst.SeqNo;
      }
   }
}
