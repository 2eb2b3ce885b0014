namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    #line hidden
    #line 1 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
    using RALLEREX.Web.Resources;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Net.Http.Headers;
    using RALLEREX.Web;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0cc125543cb39ef7583bc76fb5159ea11699c959", @"/Views/Home/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c6463370dc9396213056bdb278a55a420dad632", @"/Views/_ViewImports.cshtml")]
    public class Views_Home_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("rel", new global::Microsoft.AspNetCore.Html.HtmlString("stylesheet"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("href", "~/Bundle/CSS/home.min.css", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", "~/Bundle/js/security.min.js", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", "~/Bundle/js/home.min.js", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.LinkTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #pragma warning disable 1998
        public async override Task ExecuteAsync()
        {
            WriteLiteral(@"<div ng-controller='AppCtrl'>
    <cui-application-frame application-logo=""/Content/Images/rallerex-logo200x200.svg""");
            BeginWriteAttribute("application-name", " application-name=\"", 112, "\"", 157, 1);
#line 6 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
WriteAttributeValue("", 131, Resources.ApplicationName, 131, 26, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@"
                           navigation-items='navigationItems'
                           navigationpersist=""rallerex-navigation""
                           masthead-show-controls=true>
        <div cui-controls>
            <rallerex-head></rallerex-head>
        </div>
        <div cui-content>
            <div ng-view></div>
        </div>
    </cui-application-frame>
</div>

");
            DefineSection("styles", async() => {
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("link", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0cc125543cb39ef7583bc76fb5159ea11699c9595739", async() => {
                }
                );
                __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.LinkTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper);
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
#line 15 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.Href = (string)__tagHelperAttribute_1.Value;
#line default
#line hidden
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.AppendVersion = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
            }
            );
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var CONSTANTS = {};\r\n    CONSTANTS.DOWNLOAD_DATA_OBJECTS = \'");
#line 19 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                Write("DOWNLOAD_DATA_OBJECTS");

#line default
#line hidden
            WriteLiteral("\';\r\n</script>\r\n\r\n");
            DefineSection("scripts", async() => {
                WriteLiteral(@"
    <script type=""text/javascript"">
            var Constants = {};
            var getServerInfoURL = '");
#line 26 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                              Write(Url.Action("ServerInfo", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            var loginURL = '");
#line 27 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                        Write(Url.Action("Login", "Login"));

#line default
#line hidden
                WriteLiteral("\';\r\n            var loggedInUser = \'");
#line 28 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                           Write(ViewBag.LoggedinUser);

#line default
#line hidden
                WriteLiteral(@"';

            Constants.PasswordLengthMessage = '");
#line 30 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Resources.PasswordLength);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.StateSuccess = \'");
#line 31 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                  Write("success");

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.SignInLabel = \'");
#line 32 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                Write(Resources.SignInLabel);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Copyright = \'© \' + \'");
#line 33 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                        Write(Resources.Copyright);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.ApplicationName = \'");
#line 34 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                             Write(Resources.ApplicationName);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Snapshot = \'");
#line 35 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                         Write(Resources.Snapshot);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.ContributorCode = \'");
#line 36 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                               Write(Resources.ContributorCode);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.ArtifactType = \'");
#line 37 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                              Write(Resources.ArtifactType);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.ArtifactKey = \'");
#line 38 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                             Write(Resources.ArtifactKey);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Hub = \'");
#line 39 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                       Write(Resources.Hub);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.DataModeler = \'");
#line 40 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                           Write(Resources.DataModeler);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.ReportHtml = \'");
#line 41 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                         Write(Resources.ReportHtml);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.DataSet = \'");
#line 42 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                        Write(Resources.DataSet);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.RallerexView = \'");
#line 43 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                        Write(Resources.RallerexView);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.RallerexTable = \'");
#line 44 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                         Write(Resources.RallerexTable);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.TDPAutomationScript = \'");
#line 45 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                    Write(Resources.TDPAutomationScript);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.TDPWorkbook = \'");
#line 46 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                             Write(Resources.TDPWorkbook);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.TOAutomationApp = \'");
#line 47 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                Write(Resources.TOAutomationApp);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.DataReport = \'");
#line 48 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                            Write(Resources.DataReport);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Visualize = \'");
#line 49 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                           Write(Resources.Visualize);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.GenericFile = \'");
#line 50 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                              Write(Resources.GenericFile);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Done = \'");
#line 51 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                       Write(Resources.Done);

#line default
#line hidden
                WriteLiteral("\';\r\n            Constants.Error = \'");
#line 52 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                        Write(Resources.Error);

#line default
#line hidden
                WriteLiteral(@"';

            Constants.GET_ARTIFACT_SOURCE_TABLES = '");
#line 54 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                               Write(Url.Action("GetArtifactSourceTables", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_STATUS = '");
#line 55 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                       Write(Url.Action("GetArtifactStatus", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_SCHEDULE = '");
#line 56 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("GetArtifactSchedule", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_QUERY = '");
#line 57 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                      Write(Url.Action("GetArtifactQueryText", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_COLUMNS = '");
#line 58 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                        Write(Url.Action("GetArtifactColumns", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_DETAILS = '");
#line 59 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                        Write(Url.Action("GetArtifactDetails", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_LOG_SUMMARY = '");
#line 60 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                            Write(Url.Action("GetArtifactLogSummary", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_LOG_DETAILS = '");
#line 61 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                            Write(Url.Action("GetArtifactLogDetails", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_PROPERTIES = '");
#line 62 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                           Write(Url.Action("GetArtifactProperties", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_USER_DETAIL = '");
#line 63 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                   Write(Url.Action("GetUserDetail", "User"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_GROUP_DETAIL = '");
#line 64 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                    Write(Url.Action("GroupDetails", "Group"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_GROUP_MEMBERS = '");
#line 65 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                     Write(Url.Action("GroupMembers", "Group"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_ROWCOUNT = '");
#line 66 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("GetArtifactRowCount", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_EXECUTION = '");
#line 67 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                    Write(Url.Action("ArtifactExecution", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_REFRESH = '");
#line 68 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                    Write(Url.Action("ArtifactRefresh", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_EXECUTION_STATUS = '");
#line 69 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                            Write(Url.Action("ArtifactExecutionStatus", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_EXECUTION_CANCEL = '");
#line 70 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                             Write(Url.Action("ArtifactCancelExecution", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_EXECUTION_LIST = '");
#line 71 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                           Write(Url.Action("ArtifactExecutionList", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_LOCKEDBY = '");
#line 72 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("GetArtifactLockedby", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_ARTIFACT_CANMANAGE = '");
#line 73 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                          Write(Url.Action("GetArtifactLUserCanManage", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_EXECUTION_NOTIFICATION = '");
#line 74 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                                  Write("EXECUTION_MANUALLY");

#line default
#line hidden
                WriteLiteral(@"';
            Constants.ARTIFACT_REFRESH_NOTIFICATION = '");
#line 75 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                                 Write("REFRESH_MANUALLY");

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_VIEW_PARAMETERS = '");
#line 76 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                       Write(Url.Action("GetViewParameters", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.TO_ARTIFACT_EXECUTION = '");
#line 77 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("TOArtifactExecution", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.GET_ARTIFACT_EDIT_SCHEDULES = '");
#line 78 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                               Write(Url.Action("GetArtifactEditSchedules", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.UPDATE_ARTIFACT_SCHEDULES = '");
#line 79 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                              Write(Url.Action("UpdateArtifactSchedules", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.GET_ARTIFACT_MODIFIED = '");
#line 80 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("GetArtifactModified", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.LIST_TAGS = '");
#line 81 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                 Write(Url.Action("ListTags", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.GET_USER_AND_GROUP_LIST = '");
#line 82 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                           Write(Url.Action("GetUserAndGroupList", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.UPDATE_ARTIFACT_PROPERTIES = '");
#line 83 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                             Write(Url.Action("UpdateArtifactProperties", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.UPDATE_VIEW_PARAMETERS = '");
#line 84 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                          Write(Url.Action("UpdateViewParameters", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.GET_ARTIFACT_AUTHENTICATION = '");
#line 85 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                               Write(Url.Action("GetArtifactAuthentication", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.SAVE_ARTIFACT_AUTHENTICATION = '");
#line 86 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                                Write(Url.Action("SaveArifactAuthentication", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.STOP_SCRIPT_RUNNING = '");
#line 87 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                       Write(Url.Action("StopScriptRunning", "Home"));

#line default
#line hidden
                WriteLiteral(@"';
			Constants.MOVE_FOLDER = '");
#line 88 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                               Write(Url.Action("MoveFolder", "Folder"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.CREATE_FOLDER = '");
#line 89 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                 Write(Url.Action("CreateFolder", "Folder"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.HAS_ACTIVE_CONNECTIVITY_LISENCE = '");
#line 90 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                                  Write(Url.Action("HasActiveConnectivityLicense", "License"));

#line default
#line hidden
                WriteLiteral(@"';
            Constants.REFRESH_DROPDOWN_LIST = '");
#line 91 "C:\Web\RALLEREX.Web.Common\Views\Home\Index.cshtml"
                                         Write(Url.Action("RefreshDorpdownList", "Home"));

#line default
#line hidden
                WriteLiteral("\';\r\n    </script>\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0cc125543cb39ef7583bc76fb5159ea11699c95928353", async() => {
                }
                );
                __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_2.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0cc125543cb39ef7583bc76fb5159ea11699c95930296", async() => {
                }
                );
                __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_3.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = true;
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n");
            }
            );
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
