/*
 * Rearranges the installer's main window for one installer layout by rewriting the title and
 * description texts, shifting and stretching named panels, and showing or collapsing whole groups
 * of controls. Each layout method first sets texts, then moves elements through ResizeElement, and
 * only then sets visibility, all inside one try block whose failure is logged and swallowed.
 * ResizeElement reads an element's current position relative to the window and its actual size,
 * then writes Canvas coordinates and an explicit Width and Height derived from them. Because every
 * offset is added to already laid-out geometry, the window must have been measured and arranged
 * first, and a repeated call adds its offsets again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using Microsoft.VisualBasic;

namespace ToadBIInstaller
{
    class ResizeUI
    {
        /// <summary>
        /// The window every control is read from and every position is measured against;
        /// ResizeElement converts each element's origin into this window's coordinates, so it must
        /// be a visual ancestor of every element moved.
        /// </summary>
        public MainWindow m_main_window;

        public ResizeUI(MainWindow win)
        {
            // Only stores the window; nothing is measured until a layout method runs, so the
            // object can be built before the window has been laid out.
            m_main_window = win;
        }

        /// <summary>
        /// Applies the layout of ResizeToToadIntelligenceCentralWebServerInstaller; call it after
        /// the window's first layout pass, because the positions and ActualWidth/ActualHeight that
        /// ResizeElement reads are zero or stale before then.
        /// </summary>
        public void Resize(InstallerType.INSTALLER_TYPE installerType)
        {
            ResizeToToadIntelligenceCentralWebServerInstaller();
        }

        /// <summary>
        /// Changes only the title and visibility: the rallerex, ticac, tdp and decision_point
        /// panels are shown and the iis panel is collapsed, with no text rewritten and no element
        /// moved, so every control keeps the position it already has.
        /// </summary>
        private void ResizeToToadBISuiteInstaller()
        {
            m_main_window.Title = InstallerType.GetInstallerWindowTitle();

            m_main_window.icon_big_logo.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_big_title.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_big_title_info.Visibility = System.Windows.Visibility.Visible;

            m_main_window.border_rallerex.Visibility = System.Windows.Visibility.Visible;
            m_main_window.icon_rallerex.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_title_rallerex.Visibility = System.Windows.Visibility.Visible;
            m_main_window.txtblk_info_rallerex.Visibility = System.Windows.Visibility.Visible;
            m_main_window.label_rallerex_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
            m_main_window.border_rallerex_green.Visibility = System.Windows.Visibility.Visible;
            m_main_window.textblock_rallerex_option.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lable_rallerex_v_version.Visibility = System.Windows.Visibility.Visible;


            m_main_window.border_ticac.Visibility = System.Windows.Visibility.Visible;
            m_main_window.icon_ticac.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_title_ticac.Visibility = System.Windows.Visibility.Visible;
            m_main_window.txtblk_info_ticac.Visibility = System.Windows.Visibility.Visible;
            m_main_window.label_ticac_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
            m_main_window.border_ticac_green.Visibility = System.Windows.Visibility.Visible;
            m_main_window.textblock_ticac_option.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lable_ticac_v_version.Visibility = System.Windows.Visibility.Visible;


            m_main_window.border_tdp.Visibility = System.Windows.Visibility.Visible;
            m_main_window.icon_tdp.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_title_tdp.Visibility = System.Windows.Visibility.Visible;
            m_main_window.txtblk_info_tdp.Visibility = System.Windows.Visibility.Visible;
            m_main_window.label_tdp_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
            m_main_window.border_tdp_green.Visibility = System.Windows.Visibility.Visible;
            m_main_window.textblock_tdp_option.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lable_tdp_v_version.Visibility = System.Windows.Visibility.Visible;

            m_main_window.border_decision_point.Visibility = System.Windows.Visibility.Visible;
            m_main_window.icon_decision_point.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lbl_title_decision_point.Visibility = System.Windows.Visibility.Visible;
            m_main_window.txtblk_info_decision_point.Visibility = System.Windows.Visibility.Visible;
            m_main_window.label_decision_point_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
            m_main_window.border_decision_point_green.Visibility = System.Windows.Visibility.Visible;
            m_main_window.textblock_decision_point_option.Visibility = System.Windows.Visibility.Visible;
            m_main_window.lable_decision_point_v_version.Visibility = System.Windows.Visibility.Visible;

            // Collapsed, unlike Hidden, takes the iis controls out of layout so they leave no
            // empty space.
            m_main_window.border_iis.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.icon_iis.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.lbl_title_iis.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.txtblk_info_iis.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.label_iis_version_xxxx_installed.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.border_iis_green.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.textblock_iis_option.Visibility = System.Windows.Visibility.Collapsed;
            m_main_window.lable_iis_v_version.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Fills the header and the tdp and decision_point panels with new wording, pushes the
        /// header and those two panels down, then shows them; the rallerex and ticac panels are
        /// neither moved nor shown here.
        /// </summary>
        private void ResizeToToadDataPointProfessionalInstaller()
        {
            try
            {
                m_main_window.Title = InstallerType.GetInstallerWindowTitle();

                m_main_window.lbl_big_title.Content = "Toad™ Data Point Professional Installer";
                m_main_window.lbl_big_title_info.Text = "This Toad Data Point Professional Installer is used to install the following editions of Toad Data Point:\r\n     • Toad Data Point Professional\r\n     • Toad Data Point Professional with Advanced Analytics\r\n\r\n" +
                "Your Toad Data Point license key determines the edition and will enable Toad Data Point functionality accordingly.\r\n" +
                "Whether you are a new or experienced Toad user, visit Toad World at www.community.example, your one-stop resource for education, expertise and collaboration.";

                m_main_window.txtblk_info_tdp.Text = "Toad Data Point makes working with data easy.  Toad Data Point lets you access all your data so you can easily integrate data, automate reporting, and share analytics with your team.";

                // Setting Text to an empty string first clears the inlines left from earlier
                // content, so the two Adds below build the block from scratch instead of appending
                // to old text.
                m_main_window.txtblk_info_decision_point.Text = "";
                m_main_window.txtblk_info_decision_point.Inlines.Add("Toad Decision Point is an easy to use, intuitive data discovery tool that makes it easy for business users to manipulate, integrate and visualize data. ");
                // The second sentence is added as a Bold wrapping a Run, so only that part is
                // drawn in bold inside the same text block.
                m_main_window.txtblk_info_decision_point.Inlines.Add(new Bold(new Run("Your purchase of Toad Data Point entitles you to use Toad Decision Point Professional for free for one year.")));


                // Equal top and bottom offsets move an element down without changing its height;
                // the logo gets 40 more on both, so it sits 54 below its laid-out place at its own
                // height, while the title moves 14.
                double offset_left = 0, offset_top = 14, offset_right = 0, offset_bottom = 14;
                ResizeElement(m_main_window.icon_big_logo, offset_left, offset_top + 40, offset_right, offset_bottom + 40);
                ResizeElement(m_main_window.lbl_big_title, offset_left, offset_top, offset_right, offset_bottom);
                // For the description, right is 0 + 50 + 70 - 20 = 100 and bottom is 14 + 70 = 84,
                // so with top 14 it moves down 14, grows 100 wider and 70 taller: a 400 by 60
                // block becomes 500 by 130.
                ResizeElement(m_main_window.lbl_big_title_info, offset_left, offset_top, offset_right + 50 + 70 - 20, offset_bottom + 70);

                offset_left = -12; offset_top = 119; offset_right = 0; offset_bottom = 119;
                // The tdp panel drops 119. The border gets left -12 and right 10, so it starts 12
                // further left and ends 10 further right, 22 wider in all; icon, title and text
                // use -12 on both sides and slide 12 left at unchanged width.
                ResizeElement(m_main_window.border_tdp, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_tdp, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_tdp, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_tdp, -12, offset_top, -12, offset_bottom);
                // Left and right offsets both equal minus the label's own width minus 10, so the
                // label keeps its width and slides left by that much: a label 80 wide moves 90
                // left, its right edge ending 10 short of its old left edge. If the label has not
                // been laid out, ActualWidth is 0 and it moves only 10.
                ResizeElement(m_main_window.label_tdp_version_xxxx_installed, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                // The green border, option text and version text move 10 right at unchanged width,
                // since their left and right offsets match.
                ResizeElement(m_main_window.border_tdp_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_tdp_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_tdp_v_version, 10, offset_top, 10, offset_bottom);

                offset_left = -12; offset_top = 171; offset_right = 0; offset_bottom = 171;
                ResizeElement(m_main_window.border_decision_point, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_decision_point, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_decision_point, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_decision_point, -12, offset_top, -12, offset_bottom);
                // Same width-based slide as the tdp label, using the decision_point label's own
                // width.
                ResizeElement(m_main_window.label_decision_point_version_xxxx_installed, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_decision_point_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_decision_point_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_decision_point_v_version, 10, offset_top, 10, offset_bottom);


                // Visibility is set only after every ResizeElement call has returned, so if any
                // move throws, the catch below logs it and these panels keep the visibility they
                // had.
                m_main_window.icon_big_logo.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title_info.Visibility = System.Windows.Visibility.Visible;

                m_main_window.border_tdp.Visibility = System.Windows.Visibility.Visible;
                m_main_window.icon_tdp.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_title_tdp.Visibility = System.Windows.Visibility.Visible;
                m_main_window.txtblk_info_tdp.Visibility = System.Windows.Visibility.Visible;
                m_main_window.label_tdp_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
                m_main_window.border_tdp_green.Visibility = System.Windows.Visibility.Visible;
                m_main_window.textblock_tdp_option.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lable_tdp_v_version.Visibility = System.Windows.Visibility.Visible;


                m_main_window.border_decision_point.Visibility = System.Windows.Visibility.Visible;
                m_main_window.icon_decision_point.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_title_decision_point.Visibility = System.Windows.Visibility.Visible;
                m_main_window.txtblk_info_decision_point.Visibility = System.Windows.Visibility.Visible;
                m_main_window.label_decision_point_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
                m_main_window.border_decision_point_green.Visibility = System.Windows.Visibility.Visible;
                m_main_window.textblock_decision_point_option.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lable_decision_point_v_version.Visibility = System.Windows.Visibility.Visible;
            }
            catch (System.Exception exp)
            {
                // Only the message is logged and the exception is swallowed, so texts and moves
                // already applied stay in place, leaving a partly applied layout.
                Log.WriteLog("Runtime exception in ResizeToToadDataPointProfessionalEditionsInstaller, Exception.Message={0}", exp.Message);
            }
        }

        /// <summary>
        /// Reuses the tdp and decision_point text blocks for server wording, but moves the rallerex and
        /// ticac panels, which are negative offsets upward from their laid-out positions.
        /// </summary>
        private void ResizeToToadIntelligenceCentralServerInstaller()
        {
            try
            {
                // Every change in this method is made on the window's own controls, so it must run
                // on the thread that owns the window.
                m_main_window.Title = InstallerType.GetInstallerWindowTitle();

                m_main_window.lbl_big_title.Content = "Toad™ Intelligence Central Server Installer";
                m_main_window.lbl_big_title_info.Text = "The Toad Intelligence Central Server Installer installs Toad Intelligence Central and its administration tool. A copy of Toad Data Point will also be installed to enhance the ODBC driver library available to Toad Intelligence Central and to allow Toad Intelligence Central to run Toad Data Point automation scripts.";
                m_main_window.txtblk_info_tdp.Text = "Toad Intelligence Central is a server for collaborating and sharing information across your team for more efficient data provisioning and improved productivity.";
                m_main_window.txtblk_info_decision_point.Text = "Toad Intelligence Central Admin Console is the administrative front end to Toad Intelligence Central.  From this Admin Console, users can administer any Toad Intelligence Central servers within your environment.";


                double offset_left = 0, offset_top = 14, offset_right = 0, offset_bottom = 14;
                ResizeElement(m_main_window.icon_big_logo, offset_left, offset_top + 40, offset_right, offset_bottom + 40);
                // Adding 30 to both top and bottom moves the title down 44 instead of 14, still at
                // its own height.
                ResizeElement(m_main_window.lbl_big_title, offset_left, offset_top + 30, offset_right, offset_bottom + 30);
                // Here top is 14 + 30 = 44 and bottom is 14 + 70 + 30 = 114, so the description
                // moves down 44 and, as before, grows 70 taller and 100 wider.
                ResizeElement(m_main_window.lbl_big_title_info, offset_left, offset_top + 30, offset_right + 50 + 70 - 20, offset_bottom + 70 + 30);

                // A negative top moves this panel up; -129 and -77 keep the rallerex and ticac panels
                // 52 apart, the same gap as in the Data Point layout.
                offset_left = -12; offset_top = -129; offset_right = 0; offset_bottom = -129;
                // The border widens 12 to the left and 10 to the right, 22 in all, while the icon,
                // title and text beside it slide 12 left at their own width.
                ResizeElement(m_main_window.border_rallerex, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_rallerex, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_rallerex, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_rallerex, -12, offset_top, -12, offset_bottom);
                // The shift is sized from the tdp version label's width, not the rallerex one, so both
                // labels must be laid out and of similar width for alignment.
                ResizeElement(m_main_window.label_rallerex_version_xxxx_installed, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_rallerex_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_rallerex_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_rallerex_v_version, 10, offset_top, 10, offset_bottom);

                offset_left = -12; offset_top = -77; offset_right = 0; offset_bottom = -77;
                ResizeElement(m_main_window.border_ticac, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_ticac, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_ticac, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_ticac, -12, offset_top, -12, offset_bottom);
                // The ticac label's slide comes from the decision_point version label's
                // ActualWidth, so that label must be laid out too; if its width is 0 the ticac
                // label moves only 10 left.
                ResizeElement(m_main_window.label_ticac_version_xxxx_installed, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_ticac_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_ticac_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_ticac_v_version, 10, offset_top, 10, offset_bottom);


                // Only the header and the rallerex and ticac panels are made visible; tdp and
                // decision_point receive new text above but keep whatever visibility they already
                // had.
                m_main_window.icon_big_logo.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title_info.Visibility = System.Windows.Visibility.Visible;

                m_main_window.border_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.icon_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_title_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.txtblk_info_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.label_rallerex_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
                m_main_window.border_rallerex_green.Visibility = System.Windows.Visibility.Visible;
                m_main_window.textblock_rallerex_option.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lable_rallerex_v_version.Visibility = System.Windows.Visibility.Visible;

                m_main_window.border_ticac.Visibility = System.Windows.Visibility.Visible;
                m_main_window.icon_ticac.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_title_ticac.Visibility = System.Windows.Visibility.Visible;
                m_main_window.txtblk_info_ticac.Visibility = System.Windows.Visibility.Visible;
                m_main_window.label_ticac_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
                m_main_window.border_ticac_green.Visibility = System.Windows.Visibility.Visible;
                m_main_window.textblock_ticac_option.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lable_ticac_v_version.Visibility = System.Windows.Visibility.Visible;
            }
            catch (System.Exception exp)
            {
                // As in the other layouts, the exception is logged and swallowed, and steps
                // already done are kept.
                Log.WriteLog("Runtime exception in ResizeToToadIntelligenceCentralServerInstaller, Exception.Message={0}", exp.Message);
            }
        }

        /// <summary>
        /// The layout actually applied by Resize: the rallerex panel is moved and shown, while the
        /// webserver and ticac panels are moved but then collapsed.
        /// </summary>
        private void ResizeToToadIntelligenceCentralWebServerInstaller()
        {
            try
            {
                m_main_window.Title = InstallerType.GetInstallerWindowTitle();

                m_main_window.lbl_big_title.Content = "Toad™ Intelligence Central Server Installer";
                m_main_window.lbl_big_title_info.Text = "The Toad Intelligence Central Server Installer installs Toad Intelligence Central and its administration tool.";
                m_main_window.txtblk_info_tdp.Text = "Toad Intelligence Central is a server for collaborating and sharing information across your team for more efficient data provisioning and improved productivity.";
                m_main_window.txtblk_info_decision_point.Text = "Toad Intelligence Central Admin Console is the administrative front end to Toad Intelligence Central.  From this Admin Console, users can administer any Toad Intelligence Central servers within your environment.";
                // The webserver text block is filled here while its whole panel is collapsed at
                // the end of this method.
                m_main_window.txtblk_info_webserver.Text = "Toad Intelligence Central Web Server hosts Web-based applications that enable the Administrator to manage the server and the Toad users to interact with published contents via Web browsers from anywhere.";


                // Logo and title share a top and bottom of 42, so both move down 42 at unchanged
                // height; the description gets right 100 and bottom 42 + 70 = 112, so it also
                // grows 100 wider and 70 taller.
                double offset_left = 0, offset_top = 42, offset_right = 0, offset_bottom = 42;
                ResizeElement(m_main_window.icon_big_logo, offset_left, offset_top, offset_right, offset_bottom);
                ResizeElement(m_main_window.lbl_big_title, offset_left, offset_top, offset_right, offset_bottom);
                ResizeElement(m_main_window.lbl_big_title_info, offset_left, offset_top, offset_right + 50 + 70 - 20, offset_bottom + 70);

                // The rallerex panel moves up 164 from its laid-out place; with the border's
                // -12/10 pair it also grows 22 wider.
                offset_left = -12; offset_top = -164; offset_right = 0; offset_bottom = -164;
                ResizeElement(m_main_window.border_rallerex, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_rallerex, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_rallerex, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_rallerex, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.label_rallerex_version_xxxx_installed, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_tdp_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_rallerex_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_rallerex_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_rallerex_v_version, 10, offset_top, 10, offset_bottom);

                // These two text blocks use the rallerex panel's top offset so they stay level with it
                // as it moves.
                ResizeElement(m_main_window.textblock_InstallTDPAndTO_pretext, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_InstallTDPAndToadForOracle, 10, offset_top, 10, offset_bottom);

                // The webserver panel moves up 399 and the ticac panel up 15 before both are
                // collapsed below; the Canvas position and size written now are kept and apply
                // whenever those panels become visible.
                offset_left = -12; offset_top = -399; offset_right = 0; offset_bottom = -399;
                // If a panel is already collapsed when this runs, its ActualWidth and ActualHeight
                // are 0, so the size written is just the offset difference, for this border a
                // width of 0 + 10 + 12 = 22.
                ResizeElement(m_main_window.border_webserver, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_webserver, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_webserver, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_webserver, -12, offset_top, -12, offset_bottom);
                // Like the ticac label, the webserver label slides left by the decision_point
                // version label's width plus 10, not by its own width.
                ResizeElement(m_main_window.label_webserver_version_xxxx_installed, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_webserver_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_webserver_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_webserver_v_version, 10, offset_top, 10, offset_bottom);

                offset_left = -12; offset_top = -15; offset_right = 0; offset_bottom = -15;
                ResizeElement(m_main_window.border_ticac, -12, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.icon_ticac, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.lbl_title_ticac, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.txtblk_info_ticac, -12, offset_top, -12, offset_bottom);
                ResizeElement(m_main_window.label_ticac_version_xxxx_installed, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_top, -m_main_window.label_decision_point_version_xxxx_installed.ActualWidth - 10, offset_bottom);
                ResizeElement(m_main_window.border_ticac_green, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.textblock_ticac_option, 10, offset_top, 10, offset_bottom);
                ResizeElement(m_main_window.lable_ticac_v_version, 10, offset_top, 10, offset_bottom);


                // Of the three panels moved above, only rallerex is shown; webserver and ticac are
                // collapsed, and tdp and decision_point visibility is left unchanged.
                m_main_window.icon_big_logo.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_big_title_info.Visibility = System.Windows.Visibility.Visible;

                m_main_window.border_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.icon_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lbl_title_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.txtblk_info_rallerex.Visibility = System.Windows.Visibility.Visible;
                m_main_window.label_rallerex_version_xxxx_installed.Visibility = System.Windows.Visibility.Visible;
                m_main_window.border_rallerex_green.Visibility = System.Windows.Visibility.Visible;
                m_main_window.textblock_rallerex_option.Visibility = System.Windows.Visibility.Visible;
                m_main_window.lable_rallerex_v_version.Visibility = System.Windows.Visibility.Visible;          
                
                // Collapsed removes these controls from layout, so they take no space in the
                // window.
                m_main_window.border_webserver.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.icon_webserver.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.lbl_title_webserver.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.txtblk_info_webserver.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.label_webserver_version_xxxx_installed.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.border_webserver_green.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.textblock_webserver_option.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.lable_webserver_v_version.Visibility = System.Windows.Visibility.Collapsed;

                m_main_window.border_ticac.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.icon_ticac.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.lbl_title_ticac.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.txtblk_info_ticac.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.label_ticac_version_xxxx_installed.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.border_ticac_green.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.textblock_ticac_option.Visibility = System.Windows.Visibility.Collapsed;
                m_main_window.lable_ticac_v_version.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (System.Exception exp)
            {
                Log.WriteLog("Runtime exception in ResizeToToadIntelligenceCentralServerInstaller, Exception.Message={0}", exp.Message);
            }
        }

        /// <summary>
        /// Moves and resizes one element relative to where it is laid out now, treating the four
        /// offsets as shifts of its left, top, right and bottom edges in main-window coordinates.
        /// Canvas.SetLeft and SetTop position the element only when its parent is a Canvas, while
        /// Width and Height are set in any case.
        /// </summary>
        private void ResizeElement(FrameworkElement element, double offset_left, double offset_top, double offset_right, double offset_bottom)
        {
            // Transforming the point (0, 0) gives the element's top-left corner in window
            // coordinates; TransformToVisual throws InvalidOperationException when the element and
            // the window share no common visual ancestor, and that reaches the caller's catch.
            Point pointRelativeToMainWindow = element.TransformToVisual(m_main_window).Transform(new Point(0.0, 0.0));

            double left = pointRelativeToMainWindow.X + offset_left;
            double top = pointRelativeToMainWindow.Y + offset_top;

            // Window coordinates are written as Canvas coordinates, so the result lines up with
            // the measured position only when the Canvas starts at the window's origin.
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);

            // Width changes by offset_right minus offset_left and height by offset_bottom minus
            // offset_top: an element 300 wide at x = 100 with offsets -12 and 10 gets left 88 and
            // width 322, so its right edge goes from 400 to 410. Since size and position are read
            // from the current layout, calling this again after layout adds the offsets a second
            // time.
            element.Width = element.ActualWidth + offset_right - offset_left;
            element.Height = element.ActualHeight + offset_bottom - offset_top;
        }
    }
}
