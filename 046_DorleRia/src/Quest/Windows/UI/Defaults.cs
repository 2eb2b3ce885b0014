using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
    /// <summary>
    /// This class dynamically adjust UI defaults based on the users
    /// current Windows DPI setting. Values were originally pixel based
    /// on the the standard 96 DPI.  By using these functions, the padding/sizes
    /// are adjusted to new DPI settings
    /// </summary>
    public class Defaults
    {
        /// <summary>
        /// The return value holds the horizontal base units in the low word and the vertical ones
        /// in the high word. Every property read calls it again, so nothing is cached.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDialogBaseUnits();

        /// <summary>
        /// GetDialogBaseUnits; under Mono, whose user32 stand-in has no such entry, the base units of the
        /// usual system font (8 x 16 pixels) that Windows returns at 96 DPI.
        /// </summary>
        private static int DialogBaseUnits()
        {
            try { return GetDialogBaseUnits(); }
            catch (System.EntryPointNotFoundException) { return (16 << 16) | 8; }
            catch (System.DllNotFoundException) { return (16 << 16) | 8; }
        }

        #region Constants/Member Variables

        /// <summary>
        /// All constants below are dialog units, not pixels. They only reach callers through the
        /// two converters.
        /// </summary>
        private const int HORIZ_ARRANGED_BUTTON_SPACE = 4;
        private const int VERT_ARRANGED_BUTTON_SPACE = 4;

        private const int HORIZ_GROUP_CONTROLS_SPACE = 4;
        private const int VERT_GROUP_CONTROLS_SPACE = 4;

        private const int HORIZ_GROUP_PADDING_SPACE = 7;
        private const int VERT_GROUP_PADDING_SPACE = 7;

        private const int HORIZ_CONTROL_MARGIN = 21;
        private const int VERT_CONTROL_MARGIN = 1;

        private const int HORIZ_CONTROL_BUTTON_SPACE = 7;
        private const int COMMON_CONTROL_HEIGHT = 14;

        private const int FORM_HORIZ_BORDER_SPACE = 7;
        private const int FORM_VERT_BORDER_SPACE = 7;

        private const int STANDARD_WIZARD_WIDTH = 320;
        private const int STANDARD_WIZARD_HEIGHT = 232;

        #endregion

        #region Public properties

        public static int ButtonHeight
        {
            get { return ConvertToPixelVertical(COMMON_CONTROL_HEIGHT); }
        }

        public static int ButtonHorizontalSpace
        {
            get { return ConvertToPixelHorizontal(HORIZ_ARRANGED_BUTTON_SPACE); }
        }

        public static int ButtonVerticalSpace
        {
            get { return ConvertToPixelVertical(VERT_ARRANGED_BUTTON_SPACE); }
        }

        public static int ControlHorizontalSpace
        {
            get { return ConvertToPixelHorizontal(HORIZ_GROUP_CONTROLS_SPACE); }
        }

        public static int ControlVerticalSpace
        {
            get { return ConvertToPixelVertical(VERT_GROUP_CONTROLS_SPACE); }
        }

        public static int FormVerticalPadding
        {
            get { return ConvertToPixelVertical(FORM_VERT_BORDER_SPACE); }
        }

        public static int FormHorizontalPadding
        {
            get { return ConvertToPixelHorizontal(FORM_HORIZ_BORDER_SPACE); }
        }

        public static int GroupVerticalPadding
        {
            get { return ConvertToPixelVertical(VERT_GROUP_PADDING_SPACE); }
        }

        public static int GroupHorizontalPadding
        {
            get { return ConvertToPixelHorizontal(HORIZ_GROUP_PADDING_SPACE); }
        }

        public static int ControlVerticalMargin
        {
            get { return ConvertToPixelVertical(VERT_CONTROL_MARGIN); }
        }

        public static int ControlHorizontalMargin
        {
            get { return ConvertToPixelHorizontal(HORIZ_CONTROL_MARGIN); }
        }

        public static int ControlButtonSpace
        {
            get { return ConvertToPixelHorizontal(HORIZ_CONTROL_BUTTON_SPACE); }
        }

        public static int WizardWidth
        {
            get { return ConvertToPixelHorizontal(STANDARD_WIZARD_WIDTH); }
        }

        public static int WizardHeight
        {
            // Only the height adds the caption height on top of the scaled value. The width has no
            // matching term.
            get { return ConvertToPixelVertical(STANDARD_WIZARD_HEIGHT) + SystemMetrics.CaptionHeight; }
        }

        #endregion Public properties

        #region Private methods

        private static int ConvertToPixelHorizontal(int DLU)
        {
            //Horizontal Dialog Units (DLU), which are used to express distances and sizes
            //independently of the physical pixel dimensions of the display, are equal to
            //one-fourth of the average character width in pixels of the system font.

            int StrVal = DialogBaseUnits();
            // This keeps the low 16 bits, the horizontal base units.
            int BaseUnits = (System.UInt16)(65535 & StrVal);
            // DLU * BaseUnits / 4 uses integer division, so the fraction is dropped before the
            // double. With base units 8 and DLU 7, 56 / 4 = 14, then 14 / 1.27 = 11.02, which is
            // returned as 11.
            double PixelVal = (DLU * BaseUnits / 4);

            // The cast truncates toward zero, and a DLU of 0 gives 0 pixels.
            return (int)(PixelVal / 1.27);
        }

        private static int ConvertToPixelVertical(int DLU)
        {
            //Vertical Dialog Units, which are used to express distances and sizes
            //independently of the physical pixel dimensions of the display, are
            //equal to the average character height in pixels divided by 8.
            int StrVal = DialogBaseUnits();
            // This shifts the high word down to get the vertical base units.
            int BaseUnits = StrVal >> 16;
            // The same integer truncation applies here. Base units 16 and DLU 14 give 224 / 8 =
            // 28, then 28 / 1.27 = 22.05, which is returned as 22.
            double PixelVal = (DLU * BaseUnits / 8);
            
            return (int)(PixelVal / 1.27);
        }

        #endregion
    }
}
