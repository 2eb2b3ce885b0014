// Stand-in for RazorEngine (not served): Engine.Razor with RunCompile, Run and IsTemplateCached,
// handing the templates on to Handlebars.Net (the templates use its {{...}} syntax).
using System;
using System.Collections.Concurrent;
using HandlebarsDotNet;
using RazorEngine.Templating;

namespace RazorEngine
{
    public static class Engine
    {
        public static IRazorEngineService Razor { get; } = new RazorEngineService();
    }
}

namespace RazorEngine.Templating
{
    public interface IRazorEngineService
    {
        /// <summary>
        /// Compiles the template, caches it under the name and runs it on the model.
        /// </summary>
        string RunCompile(string templateSource, string name, Type modelType = null, object model = null);

        /// <summary>
        /// Runs the template cached under the name on the model.
        /// </summary>
        string Run(string name, Type modelType = null, object model = null);

        bool IsTemplateCached(string name, Type modelType);
    }

    internal class RazorEngineService : IRazorEngineService
    {
        private readonly ConcurrentDictionary<string, HandlebarsTemplate<object, object>> templates = new ConcurrentDictionary<string, HandlebarsTemplate<object, object>>();

        public string RunCompile(string templateSource, string name, Type modelType = null, object model = null)
        {
            var template = Handlebars.Compile(templateSource);
            templates[name] = template;
            return template(model);
        }

        public string Run(string name, Type modelType = null, object model = null)
        {
            if (!templates.TryGetValue(name, out var template))
            {
                throw new InvalidOperationException("No template is cached under the name " + name);
            }
            return template(model);
        }

        public bool IsTemplateCached(string name, Type modelType)
        {
            return templates.ContainsKey(name);
        }
    }
}
