/*
 * Supplies a set of report formatting and layout icons to the plugin core. GetIconsType returns
 * the Icons enum type, whose members name these icons, and GetImageList returns the image
 * collection built by ReportImages.
 */
using Quest.Toad;
using DevExpress.Utils;
using Quest.Toad.Controls;
using Quest.Toad.ObjectView;
using Quest.Toad.Plugin;
using Quest.Toad.Properties;
using Quest.Toad.Util;


namespace Quest.Toad.DataReport
{
    public sealed class FormattingExtension : IAssemblyExtensionCore
    {
        public FormattingExtension()
        {
        }

        public object GetIconsType()
        {
            return typeof(Icons);
        }

        public ImageCollection GetImageList()
        {
            // The empty collection built here is replaced at once by the ReportImages result,
            // which is what callers receive.
            ImageCollection images = new ImageCollection();

            images = ReportImages.GetImages();

            return images;
        }

        /// <summary>
        /// The 39 members take consecutive values from 0 (FormatBold 0, FormatJustify 8,
        /// ReportSendToBack 38), so inserting or reordering members shifts the value of every later
        /// member.
        /// </summary>
        public enum Icons : int
        {

            FormatBold,
            FormatItalic,
            FormatUnderline,
            FormatForeColor,
            FormatBackColor,
            FormatAlignLeft,
            FormatCenter,
            FormatAlignRight,
            FormatJustify,
            ReportOpenFile,
            ReportSaveFile,
            ReportCut,
            ReportCopy,
            ReportPaste,
            ReportUndo,
            ReportRedo,
            ReportAlignToGrid,
            ReportAlignLeft,
            ReportAlignVerticalCenters,
            ReportAlignRight,
            ReportAlignTop,
            ReportAlignHorizontalCenters,
            ReportAlignBottom,
            ReportSizeToControlWidth,
            ReportSizeToGrid,
            ReportSizeToControlHeight,
            ReportSizeToControl,
            ReportHorizSpaceMakeEqual,
            ReportHorizSpaceIncrease,
            ReportHorizSpaceDecrease,
            ReportHorizSpaceConcatenate,
            ReportVertSpaceMakeEqual,
            ReportVertSpaceIncrease,
            ReportVertSpaceDecrease,
            ReportVertSpaceConcatenate,
            ReportCenterHorizontally,
            ReportCenterVertically,
            ReportBringToFront,
            ReportSendToBack
        }
    }
}
