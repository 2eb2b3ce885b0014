// The two views that come compiled: registered by their paths so MVC finds them.
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Home_Index), @"mvc.1.0.view", @"/Views/Home/Index.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_SettingServer_Index), @"mvc.1.0.view", @"/Views/SettingServer/Index.cshtml")]
