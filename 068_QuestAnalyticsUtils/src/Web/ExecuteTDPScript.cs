/*
 * Finds code blocks between StartTag and EndTag in text, compiles each one at run time as the body
 * of a generated C# class, runs it and puts its output in place of the block. GetCode wraps the
 * body with fixed using lines, fields and helper methods. ExectuteScript compiles that source
 * against the assemblies gathered by AddAssemblies and invokes the generated method by reflection.
 * ExecuteAndUpdateContent repeats this until no start tag is left. Compiled assemblies are cached
 * process-wide by their full source text, so a block seen again is not recompiled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
    using System.Security.Permissions;
namespace Quest.Analytics.Utils.Web
{
    public class ExecuteTDPScript
    {
        /// <summary>
        /// These generated class and method names must match the reflection lookups in
        /// ExectuteScript.
        /// </summary>
        private string ClassName
        {
            get { return "TDPScriptBlock"; }
        }

        private string MethodName
        {
            get { return "ExecScript"; }
        }

        private string IncludeFileMethodName
        {
            get { return "IncludeFile"; }
        }

     

        private string WriteRespondMethodName
        {
            get { return "WriteRespond"; }

        }

        private readonly List<string> _namespaces = new List<string>();
        private readonly List<string> _assemblies = new List<string>();
        /// <summary>
        /// Shared by every instance. The key is the whole generated source, which includes
        /// BaseFolder, so the same block under two folders compiles twice. Only this class touches
        /// it, and nothing removes entries.
        /// </summary>
        private static readonly Dictionary<string, Assembly> _compiledAssemblies = new Dictionary<string, Assembly>();
        private static readonly object _compiledAssembliesLock = new object();
        private readonly string StartTag;
        private readonly string EndTag;
        public string BaseFolder = String.Empty;
        public object[] Params;

        public ExecuteTDPScript(string BaseFolder, object[] Params)
        {
            StartTag = Constants.TDPS_START_TAG;
            EndTag = Constants.TDPS_END_TAG;
            this.Params = Params;
            this.BaseFolder = BaseFolder;
            AddNamespaces();
            AddAssemblies();
        }

        /// <summary>
        /// Script bodies can use these namespaces without qualification. Each one needs a matching
        /// reference in AddAssemblies, or the generated source will not compile.
        /// </summary>
        private void AddNamespaces()
        {
            _namespaces.Add("System");
            _namespaces.Add("System.Text");
            _namespaces.Add("Quest.Analytics.WebServer.Server");
            _namespaces.Add("Quest.Analytics.WebServer");
            _namespaces.Add("System.IO");
            _namespaces.Add("Quest.Analytics.Model");
            _namespaces.Add("Quest.Analytics.Model.Enums");
            _namespaces.Add("Quest.Analytics.Application");
            _namespaces.Add("Quest.Analytics.StringResources");
            _namespaces.Add("Newtonsoft.Json");
            _namespaces.Add("System.Linq");
            _namespaces.Add("Quest.FastData");
            _namespaces.Add("Quest.Analytics.Utils");
        }

        private void AddAssemblies()
        {
            // Framework libraries are referenced by name, and application libraries by full path
            // in the entry assembly's folder.
            string appPath = WindowsUserDataEnvironment.GetAssemblyFolder();
             string DevExpress152dllfile = GetAssemblieFullName("DevExpress.Data.v13.2", appPath);
            _assemblies.Add("System.dll");
            _assemblies.Add(appPath + "\\Quest.Analytics.WebServer.dll");
            _assemblies.Add(appPath + "\\Quest.Analytics.Application.dll");
            _assemblies.Add(appPath + "\\Quest.Analytics.Model.dll");
            _assemblies.Add(appPath + "\\Quest.Analytics.Utils.dll");
            _assemblies.Add(appPath + "\\Quest.Analytics.StringResources.dll");
            _assemblies.Add(appPath + "\\MirandaLogger.dll");
            _assemblies.Add(appPath + "\\Newtonsoft.Json.dll");
            _assemblies.Add(appPath + "\\FastData.dll");
            _assemblies.Add(DevExpress152dllfile);
            _assemblies.Add(appPath + "\\fastJSON.dll");
            _assemblies.Add("System.Core.dll");
            _assemblies.Add("System.Xml.Linq.dll");
            _assemblies.Add("System.Drawing.dll");
            
        }
        /// <summary>
        /// Returns the first file in Path that matches Name*.dll, or String.Empty when none
        /// matches.
        /// </summary>
        string GetAssemblieFullName(string Name, string Path)
        {
            string dll = String.Empty;
            string[] dlls = Directory.GetFiles(Path, Name+"*.dll");
            if (dlls.Length > 0)
            {
                dll = dlls[0];
            }
            return dll;
        }

        /// <summary>
        /// A missing file gives empty content. Otherwise the whole file text is returned with every
        /// script block already replaced by its output.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string GetTextFile(string filePath)
        {
            StringBuilder content = new StringBuilder();
            if (File.Exists(filePath))
            {
                content.Append(File.ReadAllText(filePath));
            }
            ExecuteAndUpdateContent(content);
            return content.ToString();
        }
        /// <summary>
        /// Returns null for a missing file. After Write, the stream's Position is left at the end
        /// of the data.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public MemoryStream GetBinaryFile(string filePath)
        {
            MemoryStream ms = null;
            if (File.Exists(filePath))
            {
                byte[] data = File.ReadAllBytes(filePath);
                ms = new MemoryStream(data.Length);
                ms.Write(data, 0, data.Length);

            }
            return ms;
        }
        /// <summary>
        /// Each pass finds the first StartTag, measures to the next EndTag after it and replaces
        /// that whole block with the script result. Example: a StartTag at index 10 with an EndTag
        /// found 25 characters later and 2 characters long gives a 27-character block covering
        /// indexes 10 to 36. StringBuilder.Replace swaps every identical copy of the block at once.
        /// The loop ends only when no StartTag remains, including any that a script's output brings
        /// in.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void ExecuteAndUpdateContent(StringBuilder Text)
        {

            int startTagPosition = -1;
            do
            {
                startTagPosition = Text.ToString().IndexOf(StartTag);
                if (startTagPosition == -1)
                {
                    break;
                }
                int endTagPos = Text.ToString().Substring(startTagPosition, Text.ToString().Length - startTagPosition).IndexOf(EndTag);
                endTagPos += EndTag.Length;
                string dir = Text.ToString().Substring(startTagPosition, endTagPos);
                // Strips the tags, leaving only the method body.
                string codeMethod = dir.Replace(StartTag, "").Replace(EndTag, "");
                string exeReturn = ExectuteScript(codeMethod,Params);
                Text.Replace(dir, exeReturn);
            } while (startTagPosition != -1);

        }
        /// <summary>
        /// The script body runs after Params are scanned: the last IHttpRequest becomes Request and
        /// the last ViewDataBase becomes View. The body writes output through text or WriteRespond,
        /// and the generated method returns text.
        /// </summary>
        public StringBuilder GetCode(string MethodBody)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in _namespaces)
                sb.AppendLine(String.Format("using {0};", item));
            sb.AppendLine(String.Format("public class {0}{{ ", ClassName));
            sb.AppendLine("  private StringBuilder text = new StringBuilder(); ");
            sb.AppendLine("  private IHttpRequest Request; ");
            sb.AppendLine("  private ViewDataBase View; ");
            sb.AppendLine("  private object [] Params; ");
            sb.AppendLine(String.Format("  private void {0}(string fileName) {{", IncludeFileMethodName));
            // Backslashes are doubled so the folder path survives as a C# string literal in the
            // generated code.
            sb.AppendLine("   string FolderPath =\"" + BaseFolder.Replace("\\", "\\\\")+"\";");
            sb.AppendLine("     if (File.Exists(FolderPath + \"\\\\\" + fileName)) ");
            sb.AppendLine("     { ");
            // Included text goes into the output unchanged, and a missing file adds a red error
            // div. Any tags in the included text are run by the next pass of
            // ExecuteAndUpdateContent.
            sb.AppendLine("         text.Append(File.ReadAllText(FolderPath + \"\\\\\" + fileName)); ");
            sb.AppendLine("     } ");
            sb.AppendLine("     else ");
            sb.AppendLine("     { ");
            sb.AppendLine("         text.Append(\"<div style='color:red'>\"+ fileName +\" not found</div>\"); ");
            sb.AppendLine("     } ");
            sb.AppendLine("  }");
            sb.AppendLine(String.Format("  private void {0}(string s) {{ text.Append(s); }}", WriteRespondMethodName));
            sb.AppendLine(String.Format("  public string {0}(object [] Params) {{ ", MethodName));
            sb.AppendLine("    this.Params = Params; ");
            sb.AppendLine("    foreach(object obj in  this.Params) {");
            sb.AppendLine("         if(obj  is IHttpRequest) { Request =(IHttpRequest)obj; }");
            sb.AppendLine("         else if(obj  is ViewDataBase) { View =(ViewDataBase)obj; }");
            sb.AppendLine("    }");
            sb.AppendLine(MethodBody);
            sb.AppendLine("  return text.ToString();");
            sb.AppendLine("     }");
            sb.AppendLine("}");
            return sb;
        }
        /// <summary>
        /// Any failure, including compile errors joined into one message, is returned as a red HTML
        /// div instead of being thrown, so the error shows in place of the block. Returns
        /// String.Empty when the type or method is not found.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string ExectuteScript(string MethodBody, object[] Params)
        {

            try
            {
                StringBuilder sb = GetCode(MethodBody);
                CompilerParameters compilerparams = new CompilerParameters();
                compilerparams.GenerateInMemory = true;
                compilerparams.TreatWarningsAsErrors = false;
                compilerparams.GenerateExecutable = false;
                compilerparams.CompilerOptions = "/optimize";
                compilerparams.ReferencedAssemblies.AddRange(_assemblies.ToArray());


                using (CSharpCodeProvider provider = new CSharpCodeProvider())
                {
                    string source = sb.ToString();
                    Assembly compiled;
                    // Compilation runs inside the lock, so concurrent callers wait for each other.
                    // A failed compile is not cached and is tried again on the next call.
                    lock (_compiledAssembliesLock)
                    {
                        if (!_compiledAssemblies.TryGetValue(source, out compiled))
                        {
                            CompilerResults compile = provider.CompileAssemblyFromSource(compilerparams, source);

                            if (compile.Errors.HasErrors)
                            {
                                String errorMessage = "Compile error: ";
                                foreach (CompilerError ce in compile.Errors)
                                {
                                    errorMessage += ce.ErrorText;
                                }

                                throw new Exception(errorMessage);
                            }

                            compiled = compile.CompiledAssembly;
                            _compiledAssemblies[source] = compiled;
                        }
                    }

                    // A fresh instance per call keeps the text buffer and fields from carrying
                    // over between runs.
                    object t = compiled.CreateInstance(ClassName);
                    Module mod = compiled.GetModules()[0];

                    Type mt = null;
                    MethodInfo mi = null;
                    if (mod != null)
                    {
                        mt = mod.GetType(ClassName);
                    }
                    if (mt != null)
                    {
                        mi = mt.GetMethod(MethodName);

                    }
                    if (mi != null)
                    {
                      // Params is wrapped because ExecScript takes the whole array as its single
                      // argument; passed bare, it would be spread into separate arguments.
                      String tmpRes =   mi.Invoke(t, new object[] { Params }).ToString();

                        return tmpRes;

                    }
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                return "<div style='color:red'>" + ex.Message + "<br/></div>";
            }

        }


        

    }
}
