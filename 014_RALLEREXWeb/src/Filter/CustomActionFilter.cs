/*
 * An MVC action filter that reads the controller and action names before the action runs, then
 * continues with the base behaviour. A static map pairs controller names with feature page names,
 * and a comma-separated key string is built from it once.
 */
using log4net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace RALLEREX.Web.Filter {
    /// <summary>
    /// Filter before and after Action
    /// To add some logic to apply before and after Action
    /// </summary>
    public class CustomActionFilter : ActionFilterAttribute   {

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        //<Controller, FeaturePage  > page map
        private static Dictionary<string, string> ControllerFeatureMapping = new Dictionary<string, string>
        {
            {"Home","HomePage"},
            {"Report","ReportsPage"},
            {"User","UsersPage"},
            {"Group","GroupsPage"},
            {"License","LicensingPage"},
            {"SettingServer","ServerPage"},
            {"CodeQuality","ToadOracle.CodeQuality"},
            {"CodeAnalysis","ToadOracle.CodeAnalysis"},
            {"CodeTester","ToadOracle.CodeTester"} ,
            {"TeamCoding","ToadOracle.TeamCoding"} ,
            {"DBHealthCheck","ToadOracle.DBHealthCheck"}
        };

        /// <summary>
        /// This relies on ControllerFeatureMapping being declared above it, because static
        /// initializers run in source order. If the two were swapped, this line would see null and
        /// the type initializer would fail.
        /// </summary>
        private static string ControllerKeys = string.Join(",", ControllerFeatureMapping.Keys) + ",";
        public override void OnActionExecuting(ActionExecutingContext filterContext) {
            // The filter assumes a controller action. For any other descriptor kind the as-cast
            // yields null, and reading ControllerName then throws.
            var actionDescriptor = filterContext.ActionDescriptor as ControllerActionDescriptor;
            string controllerName = actionDescriptor.ControllerName;
            string actionName = actionDescriptor.ActionName;

            base.OnActionExecuting(filterContext);
        }

    }

}
