using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace DorleRia.General.UI
{

    // --<< LookAndFeelEx >>------ 04/06/2011 04:56:31 PM ------

    //
    // This is a utility class for determining the look and visual styling of our controls.
    // This is a singleton and since it's non trivial we don't think you should modify it.
    //
    //================================================================================
    public class LookAndFeelEx
    //================================================================================
    {

        #region Constant Data

        private static LookAndFeelEx instance;

        #endregion Constant Data

        //
        // Importing the Windows theme DLL for standard operating system functionality
        //
        [DllImport("UxTheme.dll")]
        private static extern int GetCurrentThemeName(byte[] pszThemeFileName, int dwMaxNameChars, byte[] pszColorBuff, int cchMaxColorChars, byte[] pszSizeBuff, int cchMaxSizeChars);

        // Constructor.
        static LookAndFeelEx()
        {
            // The static constructor runs once per AppDomain, under the runtime's guarantee,
            // before Instance is first used.
            instance = new LookAndFeelEx();
        }


        /// <summary>
        /// Starts as Flat. Style must change for StyleChanged to fire.
        /// </summary>
        private LookAndFeelExStyle exStyle = LookAndFeelExStyle.Flat;

        public event EventHandler StyleChanged;



        public LookAndFeelEx()
        //--------------------
        {
        }

        protected static void RaiseStyleChanged(object sender, EventArgs e)
        //--------------------------------------------------------------------
        {
            // StyleChanged is an instance event, but it is raised through the static singleton, so
            // subscribers must attach to Instance.
            if (instance.StyleChanged != null)
            {
                instance.StyleChanged(sender, e);
            };

        }  // RaiseStyleChanged


        //
        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        static private void SetStyle(LookAndFeelExStyle style)
        //---------------------------
        {

        }  // SetStyle


        #region Accessor Implementation

        /// <summary>
        /// The singleton instance of look and feel
        /// </summary>
        //---------------------------------------------------------------------------------
        static public LookAndFeelEx Instance
        //---------------------------------------
        {
            get { return instance; }

        }  // Instance


        /// <summary>
        /// The style that is used for painting the UI
        /// Possible values are as follows:
        /// LookAndFeelExStyle.XP, .Flat
        /// </summary>
        //---------------------------------------------------------------------------------
        static public LookAndFeelExStyle Style
        //--------------------------------
        {
            get { return instance.exStyle; }

            set
            {
                // The wait cursor is restored in the finally block, including on the early return
                // for an unchanged style.
                Cursor cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;


                try
                {
                    // Setting the current style again raises no event.
                    if (value == instance.exStyle)
                        return;

                    instance.exStyle = value;

                    SetStyle(value);

                    // Raised only after exStyle and SetStyle have run, so handlers read the new
                    // Style.
                    RaiseStyleChanged(instance, EventArgs.Empty);

                }
                finally
                {
                    Cursor.Current = cur;

                }

            }

        }  // Style

        #endregion



        #region Method Implementation

        /// <summary>
        /// Determine whether a visual (XP style) theme is active.
        /// </summary>
        static public bool IsXPTheme()
        //---------------------------------
        {
            int result = 0;
            // Each buffer is 256 bytes and is passed as its length in wide characters. The names
            // are not used, only the result.
            int maxlen = 256;
            byte[] currentTheme = new byte[maxlen];
            byte[] colorBuffer = new byte[maxlen];
            byte[] sizeBuffer = new byte[maxlen];
            try
            {
                // The catch covers a missing UxTheme.dll or entry point, as on systems without
                // theming; those count as not themed.
                result = GetCurrentThemeName(currentTheme, maxlen / 2, colorBuffer, maxlen / 2, sizeBuffer, maxlen / 2);
            }
            catch
            {
                return false;
            }

            // GetCurrentThemeName returns S_OK (0) only when a visual style is active. Any failure
            // HRESULT counts as no theme.
            return result == 0;

        }  // IsXPTheme


        #endregion

    }  // LookAndFeel

}  // name space
