/*
 * Renders HTML email bodies from Razor templates embedded as resources in the entry assembly,
 * through RazorEngine's shared Engine.Razor service. GetEmailDigest maps a digest interval to a
 * template key and file name. It compiles the template on first use under that key and runs the
 * cached compiled template after that.
 */
using RazorEngine;
using RALLEREXService.Entity.Setting;
using System.Reflection;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Alert;
using RazorEngine.Templating;
using System.IO;
using RALLEREXService.Entity.ThresholdPersistentModel;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Email;

namespace RALLEREXService.BLL.Email
{
    public static class TemplateManager
    {
        private const string TEMPLATE_KEY_DAILY_EMAIL_DIGEST = "TMPL_DAILY_EMAIL_DIGEST";
        private const string TEMPLATE_KEY_INSTANT_EMAIL_DIGEST = "TMPL_INSTANT_EMAIL_DIGEST";
        private const string TEMPLATE_KEY_HEALTH_EMAIL_DIGEST = "TMPL_HEALTH_EMAIL_DIGEST";

        public static string GetTemplateFile(string fileName)
        {
            string body = "";
            // The resource name is a fixed prefix plus fileName. A missing resource yields a null
            // stream, and the StreamReader constructor then throws ArgumentNullException.
            using (Stream stream = Assembly.GetEntryAssembly().GetManifestResourceStream("ToadBI.AppServer.Template." + fileName))
            using (StreamReader sr = new StreamReader(stream))
            {
                body = sr.ReadToEnd();
            }

            return body;
        }

        public static string Parse(string template, object model, string templateKey)
        {
            // Compiles the template text, caches it under templateKey, and runs it with the model
            // type left null.
            return Engine.Razor.RunCompile(template, templateKey, null, model);                                
        }

        public static string Parse(string templateKey, object model)
        {
            // Runs only a template already compiled under templateKey, for example by the overload
            // above.
            return Engine.Razor.Run(templateKey, null, model);              
        }

        /// <summary>
        /// Emails are sent out using an HTML table – and this doesn’t change 
        /// however all the HTML in the previous table has been replaced with 
        /// an inline CSS style sheet rather than using embedded style tags.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static string GetEmailDigest(EmailDigest model, IntervalDays interval)
        {
            string result = string.Empty;

            string key = string.Empty;
            string fileName =  string.Empty;

            switch(interval){
                case IntervalDays.Daily:
                    key = TEMPLATE_KEY_DAILY_EMAIL_DIGEST;
                    fileName = "dailyEmailDigest.html";
                    break;
                case IntervalDays.Healthy:
                    key = TEMPLATE_KEY_HEALTH_EMAIL_DIGEST;
                    fileName = "healthCheckEmail.html";
                    break;
                case IntervalDays.Instant:
                    key = TEMPLATE_KEY_INSTANT_EMAIL_DIGEST;
                    fileName = "instantEmailAlert.html";
                    break;
                case IntervalDays.Weekly:
                    // Weekly shares the daily key and file, so both intervals render the same
                    // template and one compile serves both.
                    key = TEMPLATE_KEY_DAILY_EMAIL_DIGEST;
                    fileName = "dailyEmailDigest.html";
                    break;
            }

            // The lookup uses the key and the EmailDigest model type. The first call for a key
            // reads the resource and compiles it; later calls skip both steps.
            if (Engine.Razor.IsTemplateCached(key, typeof(EmailDigest)))
            {
                result = Engine.Razor.Run(key, typeof(EmailDigest), model);
            }
            else
            {
                result = Engine.Razor.RunCompile(GetTemplateFile(fileName), key, typeof(EmailDigest), model);
            }

            return result;
        }
    }
}
