/*
 * Drives the component list of a bootstrapper UI. RefreshUI redraws each component's row from the
 * option state held in m_reminder_view_model. UninstallAll and rallerex_option_click turn a user
 * request into engine string variables followed by Detect and Plan calls. Each component's state
 * is held twice: as OptionText on its package info object and as an *_option_text property on the
 * view model. The two action methods write both copies, but RefreshUI reads only the view model
 * and the click handler reads only the package info, so the two must always be changed together.
 * Every method here catches its own exceptions, logs the stack frame by frame and shows the
 * message through BootstrapperDispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using Microsoft.VisualBasic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;
using System.Windows.Media;

namespace ToadBIInstaller
{
    public partial class ToadBIBA : BootstrapperApplication
    {
        //操作前before，刷新UI的颜色
        private void RefreshUI(int a)
        {
            // Redraws the status column of all seven components (rallerex, ticac, tdp, decision_point,
            // iis, webserver, toadfororacle) from the option text each one holds in the view
            // model. The int argument is not read. For every component, Install and Upgrade show
            // green labels with an active white option link, Remove shows black labels with an
            // active link, and None shows black labels with the link disabled. Any other option
            // value leaves that component's controls exactly as they were.
            try
            {
                // This guard makes 21 checks, three in-progress values for each of the seven
                // components. If even one component is mid-operation, the whole redraw is skipped,
                // including EnableControl. That keeps controls switched off by DisableControl
                // switched off. Example: after rallerex_option_click sets rallerex to Installing,
                // a call here returns at once even if the other six components are all None.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Installing
                    || m_reminder_view_model.rallerex_option_text == OptionTextType.Removing
                    || m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Installing
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Removing
                    || m_reminder_view_model.ticac_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Installing
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Removing
                    || m_reminder_view_model.tdp_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Installing
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Removing
                    || m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.iis_option_text == OptionTextType.Installing
                    || m_reminder_view_model.iis_option_text == OptionTextType.Removing
                    || m_reminder_view_model.iis_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Installing
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Removing
                    || m_reminder_view_model.webserver_option_text == OptionTextType.Upgrading
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Installing
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Removing
                    || m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrading
                    )
                {
                    return;
                }

                // EnableControl runs before the per-component branches. Because later assignments
                // win, the IsEnabled values set below, including false for a None option, are the
                // ones the option links end up with.
                EnableControl(0);

                // Install and Upgrade set the same state text, colors and link state. They differ
                // only in the image and in the installed version text: Install blanks it, and
                // Upgrade keeps whatever was already shown.
                if (m_reminder_view_model.rallerex_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.rallerex_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_rallerex_version.Foreground = Brushes.Green;
                    m_main_window.lable_rallerex_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_rallerex_option.IsEnabled = true;
                    m_main_window.textblock_rallerex_option.Foreground = Brushes.White;

                    m_reminder_view_model.rallerex_option_image = m_image_install;
                    // An Install means nothing is on the machine yet for this component, so the
                    // installed version column is emptied.
                    m_reminder_view_model.rallerex_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.rallerex_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.rallerex_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_rallerex_version.Foreground = Brushes.Green;
                    m_main_window.lable_rallerex_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_rallerex_option.IsEnabled = true;
                    m_main_window.textblock_rallerex_option.Foreground = Brushes.White;

                    // The installed version text is not written in the Upgrade case, so the
                    // previously displayed version stays visible next to the green labels.
                    m_reminder_view_model.rallerex_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.rallerex_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.rallerex_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_rallerex_version.Foreground = Brushes.Black;
                    m_main_window.lable_rallerex_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_rallerex_option.IsEnabled = true;
                    m_main_window.textblock_rallerex_option.Foreground = Brushes.White;

                    m_reminder_view_model.rallerex_option_image = m_image_remove;
                    // For Remove, the installed version column is filled from PackageVersion on
                    // the package info, not from InstalledVersion. A null PackageVersion shows as
                    // an empty string; otherwise its ToString form is displayed.
                    m_reminder_view_model.rallerex_installed_version_text = m_rallerex_package_info.PackageVersion != null ? m_rallerex_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.rallerex_option_text == OptionTextType.None)
                {
                    m_reminder_view_model.rallerex_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_rallerex_version.Foreground = Brushes.Black;
                    m_main_window.lable_rallerex_new_old_state.Foreground = Brushes.Black;
                    // The None branch sets no Foreground on the option link. The link keeps the
                    // color it last had, for example the white from an earlier Install pass, while
                    // it is disabled.
                    m_main_window.textblock_rallerex_option.IsEnabled = false;

                    // Only rallerex clears its option image on None. For the other six components the
                    // previous Install, Upgrade or Remove image stays in place when the option
                    // falls back to None.
                    m_reminder_view_model.rallerex_option_image = null;
                }


                // Each component block below is checked on its own. An option value outside the
                // four handled ones leaves only that row untouched, while the remaining rows are
                // still redrawn.
                if (m_reminder_view_model.ticac_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.ticac_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_ticac_version.Foreground = Brushes.Green;
                    m_main_window.lable_ticac_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_ticac_option.IsEnabled = true;
                    m_main_window.textblock_ticac_option.Foreground = Brushes.White;

                    m_reminder_view_model.ticac_option_image = m_image_install;
                    m_reminder_view_model.ticac_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.ticac_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.ticac_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_ticac_version.Foreground = Brushes.Green;
                    m_main_window.lable_ticac_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_ticac_option.IsEnabled = true;
                    m_main_window.textblock_ticac_option.Foreground = Brushes.White;

                    m_reminder_view_model.ticac_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.ticac_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.ticac_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_ticac_version.Foreground = Brushes.Black;
                    m_main_window.lable_ticac_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_ticac_option.IsEnabled = true;
                    m_main_window.textblock_ticac_option.Foreground = Brushes.White;

                    m_reminder_view_model.ticac_option_image = m_image_remove;
                    // Same null check as for rallerex: a null PackageVersion leaves the ticac
                    // installed version column empty.
                    m_reminder_view_model.ticac_installed_version_text = m_ticac_package_info.PackageVersion != null ? m_ticac_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.ticac_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.ticac_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_ticac_version.Foreground = Brushes.Black;
                    m_main_window.lable_ticac_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_ticac_option.IsEnabled = false;
                }


                // The tdp row follows the same mapping; the state text values New, Same and Older
                // correspond to Install or Upgrade, Remove and None.
                if (m_reminder_view_model.tdp_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.tdp_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_tdp_version.Foreground = Brushes.Green;
                    m_main_window.lable_tdp_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_tdp_option.IsEnabled = true;
                    m_main_window.textblock_tdp_option.Foreground = Brushes.White;

                    m_reminder_view_model.tdp_option_image = m_image_install;
                    m_reminder_view_model.tdp_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.tdp_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_tdp_version.Foreground = Brushes.Green;
                    m_main_window.lable_tdp_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_tdp_option.IsEnabled = true;
                    m_main_window.textblock_tdp_option.Foreground = Brushes.White;

                    m_reminder_view_model.tdp_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.tdp_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_tdp_version.Foreground = Brushes.Black;
                    m_main_window.lable_tdp_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_tdp_option.IsEnabled = true;
                    m_main_window.textblock_tdp_option.Foreground = Brushes.White;

                    m_reminder_view_model.tdp_option_image = m_image_remove;
                    // Same null check: a null PackageVersion on the tdp package info gives an
                    // empty installed version column.
                    m_reminder_view_model.tdp_installed_version_text = m_tdp_package_info.PackageVersion != null ? m_tdp_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.tdp_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.tdp_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_tdp_version.Foreground = Brushes.Black;
                    m_main_window.lable_tdp_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_tdp_option.IsEnabled = false;
                }


                // The decision_point row uses the same green-for-Install-or-Upgrade,
                // black-for-Remove-or-None coloring.
                if (m_reminder_view_model.decision_point_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.decision_point_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_decision_point_version.Foreground = Brushes.Green;
                    m_main_window.lable_decision_point_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_decision_point_option.IsEnabled = true;
                    m_main_window.textblock_decision_point_option.Foreground = Brushes.White;

                    m_reminder_view_model.decision_point_option_image = m_image_install;
                    m_reminder_view_model.decision_point_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.decision_point_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.decision_point_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_decision_point_version.Foreground = Brushes.Green;
                    m_main_window.lable_decision_point_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_decision_point_option.IsEnabled = true;
                    m_main_window.textblock_decision_point_option.Foreground = Brushes.White;

                    m_reminder_view_model.decision_point_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.decision_point_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.decision_point_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_decision_point_version.Foreground = Brushes.Black;
                    m_main_window.lable_decision_point_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_decision_point_option.IsEnabled = true;
                    m_main_window.textblock_decision_point_option.Foreground = Brushes.White;

                    m_reminder_view_model.decision_point_option_image = m_image_remove;
                    // Same null check: a null PackageVersion on the decision_point package info
                    // gives an empty installed version column.
                    m_reminder_view_model.decision_point_installed_version_text = m_decision_point_package_info.PackageVersion != null ? m_decision_point_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.decision_point_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.decision_point_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_decision_point_version.Foreground = Brushes.Black;
                    m_main_window.lable_decision_point_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_decision_point_option.IsEnabled = false;
                }


                // The iis row is redrawn with the same rules.
                if (m_reminder_view_model.iis_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.iis_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_iis_version.Foreground = Brushes.Green;
                    m_main_window.lable_iis_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_iis_option.IsEnabled = true;
                    m_main_window.textblock_iis_option.Foreground = Brushes.White;

                    m_reminder_view_model.iis_option_image = m_image_install;
                    m_reminder_view_model.iis_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.iis_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.iis_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_iis_version.Foreground = Brushes.Green;
                    m_main_window.lable_iis_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_iis_option.IsEnabled = true;
                    m_main_window.textblock_iis_option.Foreground = Brushes.White;

                    m_reminder_view_model.iis_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.iis_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.iis_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_iis_version.Foreground = Brushes.Black;
                    m_main_window.lable_iis_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_iis_option.IsEnabled = true;
                    m_main_window.textblock_iis_option.Foreground = Brushes.White;

                    m_reminder_view_model.iis_option_image = m_image_remove;
                    // Same null check: a null PackageVersion on the iis package info gives an
                    // empty installed version column.
                    m_reminder_view_model.iis_installed_version_text = m_iis_package_info.PackageVersion != null ? m_iis_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.iis_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.iis_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_iis_version.Foreground = Brushes.Black;
                    m_main_window.lable_iis_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_iis_option.IsEnabled = false;
                }


                // The webserver row is redrawn with the same rules.
                if (m_reminder_view_model.webserver_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.webserver_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_webserver_version.Foreground = Brushes.Green;
                    m_main_window.lable_webserver_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_webserver_option.IsEnabled = true;
                    m_main_window.textblock_webserver_option.Foreground = Brushes.White;

                    m_reminder_view_model.webserver_option_image = m_image_install;
                    m_reminder_view_model.webserver_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.webserver_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.webserver_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_webserver_version.Foreground = Brushes.Green;
                    m_main_window.lable_webserver_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_webserver_option.IsEnabled = true;
                    m_main_window.textblock_webserver_option.Foreground = Brushes.White;

                    m_reminder_view_model.webserver_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.webserver_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.webserver_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_webserver_version.Foreground = Brushes.Black;
                    m_main_window.lable_webserver_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_webserver_option.IsEnabled = true;
                    m_main_window.textblock_webserver_option.Foreground = Brushes.White;

                    m_reminder_view_model.webserver_option_image = m_image_remove;
                    // Same null check: a null PackageVersion on the webserver package info gives
                    // an empty installed version column.
                    m_reminder_view_model.webserver_installed_version_text = m_webserver_package_info.PackageVersion != null ? m_webserver_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.webserver_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.webserver_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_webserver_version.Foreground = Brushes.Black;
                    m_main_window.lable_webserver_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_webserver_option.IsEnabled = false;
                }


                // The toadfororacle row is the last of the seven and is redrawn with the same
                // rules.
                if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Install)
                {
                    m_reminder_view_model.toadfororacle_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_toadfororacle_version.Foreground = Brushes.Green;
                    m_main_window.lable_toadfororacle_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_toadfororacle_option.IsEnabled = true;
                    m_main_window.textblock_toadfororacle_option.Foreground = Brushes.White;

                    m_reminder_view_model.toadfororacle_option_image = m_image_install;
                    m_reminder_view_model.toadfororacle_installed_version_text = string.Empty;
                }
                else if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Upgrade)
                {
                    m_reminder_view_model.toadfororacle_new_old_state_text = PackageNewOldState.New;
                    m_main_window.lable_toadfororacle_version.Foreground = Brushes.Green;
                    m_main_window.lable_toadfororacle_new_old_state.Foreground = Brushes.Green;
                    m_main_window.textblock_toadfororacle_option.IsEnabled = true;
                    m_main_window.textblock_toadfororacle_option.Foreground = Brushes.White;

                    m_reminder_view_model.toadfororacle_option_image = m_image_upgrade;
                }
                else if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.Remove)
                {
                    m_reminder_view_model.toadfororacle_new_old_state_text = PackageNewOldState.Same;
                    m_main_window.lable_toadfororacle_version.Foreground = Brushes.Black;
                    m_main_window.lable_toadfororacle_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_toadfororacle_option.IsEnabled = true;
                    m_main_window.textblock_toadfororacle_option.Foreground = Brushes.White;

                    m_reminder_view_model.toadfororacle_option_image = m_image_remove;
                    // Same null check: a null PackageVersion on the toadfororacle package info
                    // gives an empty installed version column.
                    m_reminder_view_model.toadfororacle_installed_version_text = m_toadfororacle_package_info.PackageVersion != null ? m_toadfororacle_package_info.PackageVersion.ToString() : string.Empty;
                }
                else if (m_reminder_view_model.toadfororacle_option_text == OptionTextType.None)
                {
                    // The same four-way mapping as rallerex, but this None branch leaves the option
                    // image unchanged.
                    m_reminder_view_model.toadfororacle_new_old_state_text = PackageNewOldState.Older;
                    m_main_window.lable_toadfororacle_version.Foreground = Brushes.Black;
                    m_main_window.lable_toadfororacle_new_old_state.Foreground = Brushes.Black;
                    m_main_window.textblock_toadfororacle_option.IsEnabled = false;
                }

            }
            catch (Exception e)
            {
                // Passing true asks StackTrace for file and line information where debug symbols
                // allow it. Each frame is logged on its own line, and a frame that comes back null
                // is logged as the text null.
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(e, true);

                for (int i = 0; i < trace.FrameCount; i++)
                {
                    StackFrame one = trace.GetFrame(i);
                    Log.WriteLog("RefreshUI() catch exception: {0}", one == null ? "null" : one.ToString());
                }

                // The full exception text is logged after the per-frame lines, so the log holds
                // both the frame list and the complete message with inner exceptions.
                Log.WriteLog("RefreshUI() catch exception:\r\n{0}", e.ToString());

                // BootstrapperDispatcher.Invoke runs ShowErrorMessage on the dispatcher's thread
                // and waits for it to finish before the return below.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), e.Message);
                return;
            }
        }


        //一键卸载所有
        private void UninstallAll(int a)
        {
            // The int argument is not read. Nine feature and trial key variables are set to no.
            // InstallIIS and the two VC redistributable variables are not written here and keep
            // whatever values they already hold.
            try
            {
                Log.WriteLog("UninstallAll");

                base.Engine.StringVariables["InstallTeamServer"] = "no";
                base.Engine.StringVariables["InstallAdminConsole"] = "no";
                base.Engine.StringVariables["InstallDataPoint"] = "no";
                base.Engine.StringVariables["InstallDecisionPoint"] = "no";
                base.Engine.StringVariables["InstallWebServer"] = "no";
                base.Engine.StringVariables["InstallToadForOracle"] = "no";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";

                // Each component is marked Removing both on its package info and in the view
                // model. The view model value makes RefreshUI skip its redraws while the uninstall
                // runs. The package info value means a later rallerex_option_click falls through
                // to its else branch instead of starting another action.
                m_rallerex_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.rallerex_option_text = OptionTextType.Removing;

                m_ticac_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.ticac_option_text = OptionTextType.Removing;

                m_tdp_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.tdp_option_text = OptionTextType.Removing;

                m_decision_point_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.decision_point_option_text = OptionTextType.Removing;

                m_iis_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.iis_option_text = OptionTextType.Removing;

                m_webserver_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.webserver_option_text = OptionTextType.Removing;

                m_toadfororacle_package_info.OptionText = OptionTextType.Removing;
                m_reminder_view_model.toadfororacle_option_text = OptionTextType.Removing;

                // Detect comes before planning so the engine works from the current package
                // states. Plan is then called twice: first with Modify, then with Uninstall.
                base.Engine.Detect();
                base.Engine.Plan(LaunchAction.Modify);
                base.Engine.Plan(LaunchAction.Uninstall);

                // IS_UNINSTALL is set only after all three engine calls have returned without
                // throwing. If any of them throws, the catch below runs and the flag keeps its
                // previous value, although the components are already marked Removing.
                IS_UNINSTALL = true;
            }
            catch (Exception e)
            {
                // Same frame-by-frame logging as in RefreshUI, tagged with this method's name so
                // the log shows which method failed.
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(e, true);

                for (int i = 0; i < trace.FrameCount; i++)
                {
                    StackFrame one = trace.GetFrame(i);
                    Log.WriteLog("UninstallAll() catch exception: {0}", one == null ? "null" : one.ToString());
                }

                Log.WriteLog("UninstallAll() catch exception:\r\n{0}", e.ToString());

                // The error dialog is shown synchronously on the dispatcher thread, the same way
                // as in RefreshUI.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), e.Message);
                return;
            }
        }




        //tic标题点击事件
        public void rallerex_option_click()
        {
            // Handles a click on the rallerex option link and starts an Install, Upgrade or Remove of
            // the central server depending on the current option text. Any other value only
            // enables the controls again.
            try
            {
                // The 64-bit check comes first and returns before any engine variable is written
                // or any control is disabled. A refused click therefore leaves the engine
                // variables from the previous action in place.
                if (IsShowNeed64BitOSMessage())
                {
                    string need_64bit_os_message = "The Toad Intelligence Central installer is not compatible with the version of Windows you are running. Toad Intelligence Central is a 64-bit program and can only be installed on a 64-bit (x64) version of Windows.";
                    m_main_window.ShowNeed64BitOSMessage(need_64bit_os_message);
                    return;
                }


                // All seven component variables are set to yes and the three trial key variables
                // to no before the option is examined. These values are in effect on every path
                // below, including the else branch that plans nothing.
                base.Engine.StringVariables["InstallTeamServer"] = "yes";
                base.Engine.StringVariables["InstallAdminConsole"] = "yes";
                base.Engine.StringVariables["InstallDataPoint"] = "yes";
                base.Engine.StringVariables["InstallDecisionPoint"] = "yes";
                base.Engine.StringVariables["InstallIIS"] = "yes";
                base.Engine.StringVariables["InstallWebServer"] = "yes";
                base.Engine.StringVariables["InstallToadForOracle"] = "yes";
                base.Engine.StringVariables["InstallWriteTdpTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "no";
                base.Engine.StringVariables["InstallWriteProfessionalEditionsDecisionPointTrialKey"] = "no";
                // Each VC redistributable variable is set to no when its registry check returns
                // true and to yes when it returns false, checked separately for x64 and x86.
                base.Engine.StringVariables["InstallVCRedistX64"] = RegistryOperator.IsVCRedist2015or2017X64Installed() ? "no" : "yes";
                base.Engine.StringVariables["InstallVCRedistX86"] = RegistryOperator.IsVCRedist2015or2017X86Installed() ? "no" : "yes";
                // The view name is used only to build the operation message in the three action
                // branches below.
                string view_name = "Toad™ Intelligence Central";

                if (m_rallerex_package_info.OptionText == OptionTextType.Install)
                {
                    // The message is built from OptionText before it is switched to Installing, so
                    // it names the requested action: the current option value, a space, then
                    // view_name.
                    m_OperationMessage = m_rallerex_package_info.OptionText + " " + view_name;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    // Both copies of the state move to Installing. The view model copy is what
                    // keeps RefreshUI from redrawing, and so from re-enabling controls, while the
                    // install runs.
                    m_rallerex_package_info.OptionText = OptionTextType.Installing;
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Installing;
                    // DisableControl runs before the engine is asked to detect and plan. The
                    // controls come back only through EnableControl, which RefreshUI does not
                    // reach while rallerex stays Installing.
                    DisableControl();

                    m_main_window.ShowInnodbBufferPoolSizeWarning();

                    // Install and Upgrade both switch the professional editions TDP trial key
                    // variable back to yes and plan LaunchAction.Install. Upgrade differs only in
                    // stopping services and clearing the installed version data first.
                    base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "yes";
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_rallerex_package_info.OptionText == OptionTextType.Upgrade)
                {
                    // As with Install, the message is taken from the Upgrade value before it
                    // becomes Upgrading.
                    m_OperationMessage = m_rallerex_package_info.OptionText + " " + view_name;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_rallerex_package_info.OptionText = OptionTextType.Upgrading;
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Upgrading;
                    DisableControl();


                    // Every rallerex service is stopped before the upgrade is planned. The installed
                    // version and product code are then cleared, so the package info no longer
                    // describes the version being replaced.
                    ServiceOperator so = new ServiceOperator();
                    so.StopAllRallerexServices();
                    m_rallerex_package_info.InstalledVersion = null;
                    m_rallerex_package_info.InstalledProductCode = string.Empty;

                    // The warning is shown after the services are stopped and before the engine
                    // detects and plans.
                    m_main_window.ShowInnodbBufferPoolSizeWarning();

                    base.Engine.StringVariables["InstallWriteProfessionalEditionsTDPTrialKey"] = "yes";
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Install);
                }
                else if (m_rallerex_package_info.OptionText == OptionTextType.Remove)
                {
                    // The message is taken from the Remove value before it becomes Removing.
                    m_OperationMessage = m_rallerex_package_info.OptionText + " " + view_name;
                    InstallerType.SetOperationMessage(m_OperationMessage);
                    m_rallerex_package_info.OptionText = OptionTextType.Removing;
                    m_reminder_view_model.rallerex_option_text = OptionTextType.Removing;
                    // Controls are disabled before Detect and Plan, as in the other two branches.
                    DisableControl();


                    //安装会校验必须输入一个非空字符串TeamServer，Remove的时候不需要检验输入，设为no
                    base.Engine.StringVariables["InstallTeamServer"] = "no";
                    // Remove plans LaunchAction.Modify rather than Uninstall. The other component
                    // variables are still yes from the block above; only InstallTeamServer has
                    // been switched to no.
                    base.Engine.Detect();
                    base.Engine.Plan(LaunchAction.Modify);
                }
                else
                {
                    // For any other option, such as a value already in progress, EnableControl is
                    // dispatched with 0 and nothing is planned. The engine variables written above
                    // stay as they were set.
                    BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<int>(EnableControl), 0);
                    return;
                }
            }
            catch (Exception e)
            {
                // Same frame-by-frame logging as the other two methods, tagged with this handler's
                // name.
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(e, true);

                for (int i = 0; i < trace.FrameCount; i++)
                {
                    StackFrame one = trace.GetFrame(i);
                    Log.WriteLog("rallerex_option_click() catch exception: {0}", one == null ? "null" : one.ToString());
                }

                Log.WriteLog("rallerex_option_click() catch exception:\r\n{0}", e.ToString());
                // The error is shown on the dispatcher thread. Any controls already disabled in
                // the branch that threw are not re-enabled here.
                BootstrapperDispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(m_main_window.ShowErrorMessage), e.Message);
                return;
            }
        }
    }
}
