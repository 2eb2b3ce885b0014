/*
 * Starts the web host either as a Windows service or in the console, serving through Kestrel or
 * HTTP.sys as chosen by the Server key in appsettings.json. Main decides the run mode, resolves
 * the content root, reads Server, IP and Port, and configures the chosen server on the builder
 * from BuildWebHost before building and running it. If Server matches neither name, no listener
 * settings are added here.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace RALLEREX.Web
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            IPAddress ipAddress;
            // Service mode is the default; an attached debugger or a --console argument switches
            // to a console run.
            var isService = true;
            if (Debugger.IsAttached || args.Contains("--console"))
            {
                isService = false;
            }

            var pathToContentRoot = Directory.GetCurrentDirectory();

            if (isService)
            {
                // In service mode the content root is the executable's folder, so appsettings.json
                // is found beside the program.
                var pathToExe = Process.GetCurrentProcess().MainModule.FileName;
                pathToContentRoot = Path.GetDirectoryName(pathToExe);
            }

            // The file is not optional, so startup throws if appsettings.json is missing.
            var config = new ConfigurationBuilder().SetBasePath(pathToContentRoot).AddJsonFile("appsettings.json").Build();

            var builder = BuildWebHost(args, pathToContentRoot);
            string server = config["Server"];
            string ip = config["IP"] == null ? IPAddress.Any.ToString() : config["IP"];
            string port = config["Port"] == null ? "5000" : config["Port"]; 
            if (string.Equals(server, "Kestrel", StringComparison.OrdinalIgnoreCase))
            {
                // 如果直接使用 localhost 地址，只能侦听 127.0.0.1 这样只能提供本机访问，要开放给其它机型访问，需要换成 IPAddress.Any 地址
                if ("localhost".Equals(ip, StringComparison.OrdinalIgnoreCase))
                {
                    ip = IPAddress.Any.ToString();
                }

                // Only literal addresses parse here, so any host name other than localhost throws.
                ipAddress = IPAddress.Parse(ip);
                builder.ConfigureKestrel((context, options) =>
                {
                    bool useHttps = false;
                    var kestrelOption = config.GetSection("Kestrel");

                    if (kestrelOption.Exists())
                    {
                        if (kestrelOption.GetSection("Certificates").Exists())
                        {
                            useHttps = true;
                        }

                        if (!kestrelOption.GetSection("EndpointDefaults").Exists()||
                            string.IsNullOrEmpty(kestrelOption.GetSection("EndpointDefaults").GetValue<string>("Protocols")))
                        {
                            // Sets HTTP/1.1 as the endpoint default in the loaded settings, before
                            // Load, whenever no protocol is configured.
                            kestrelOption["EndpointDefaults:Protocols"] = HttpProtocols.Http1.ToString();
                        }
                        
                        options.Configure(kestrelOption).Load();
                    }

                    // This listener is added on top of any endpoints loaded from the Kestrel
                    // section, using HTTPS only when certificates are configured.
                    options.Listen(ipAddress, int.Parse(port), listenOptions => 
                    {
                        if (useHttps)
                        {
                            listenOptions.UseHttps();
                        }    
                    });
                });
            }
            else if (string.Equals(server, "HTTP.sys", StringComparison.OrdinalIgnoreCase))
            {
                // 开放其它机型访问只需将 ip 改成 * 即可
                if (IPAddress.Any.ToString().Equals(ip, StringComparison.OrdinalIgnoreCase))
                {
                    ip = "*";
                }

                string serverUrl = "http://" + ip + ":" + port;
                builder.UseHttpSys(options =>
                {
                    options.UrlPrefixes.Add(serverUrl);
                });
            }

            var host = builder.Build();
            if (isService)
            {
                host.RunAsService();
            }
            else
            {
                host.Run();
            }
        }

        public static IWebHostBuilder BuildWebHost(string[] args,string path) =>
            WebHost.CreateDefaultBuilder(args)
            .UseContentRoot(path)
            .CaptureStartupErrors(true)
            .UseSetting(WebHostDefaults.DetailedErrorsKey, "true")
            .UseStartup<Startup>();
    }
}
