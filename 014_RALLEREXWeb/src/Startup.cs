/*
 * Builds the ASP.NET Core host. It copies the app server address into static fields, registers
 * session, cookie authentication, an admin policy, MVC with filters and Newtonsoft JSON, and
 * SignalR, then lays out the request pipeline. Configure also sets up log4net, exposes the
 * notification hub context through a static field, and changes certificate validation for outgoing
 * HttpWebRequest calls. It then starts two threads: one activates the telemetry wrapper with
 * retries, and one deletes cached artifact folders. The ApplicationStopping hook deactivates that
 * wrapper and waits for its queue to flush.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using log4net;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;
using RALLEREX.Web.Common;
using RALLEREX.Web.Controllers;
using RALLEREX.Web.Filter;
using RALLEREX.Web.Interfaces;
using RALLEREX.Web.Middleware;
using RALLEREX.Web.Models;
using RALLEREX.Web.Notification;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;

namespace RALLEREX.Web
{
    public class Startup
    {
        private ILog log;

        private readonly IConfiguration _config;

        /// <summary>
        /// The static addresses are set here, before any request runs, so later repository and REST
        /// helper calls see the configured AppServer value.
        /// </summary>
        public Startup(IConfiguration config)
        {
            _config = config;
            // The app server's address (no registry to find its install off Windows).
            Repository.Repository.AppServerAddress = _config["AppServer"];
            RALLEREX.Web.Security.RestURIHelper.BaseAddress = _config["AppServer"];
        }

        /// <summary>
        /// Assigned in Configure after the endpoints are mapped, so code outside a hub can push
        /// messages to clients; it is null until Configure has run.
        /// </summary>
        public static IHubContext<NotificationHub> NotificationHub;

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSignalR();
            services.AddSingleton<IApplicationState, ApplicationState>();
            services.AddDistributedMemoryCache();
            // The session idle timeout is fixed at one hour and does not follow the SessionTimeout
            // setting used for the auth cookie.
            services.AddSession(options => {
                options.IdleTimeout = TimeSpan.FromHours(1);
                options.Cookie.HttpOnly = true;
                });

            services.AddAuthentication("Cookies")
                .AddCookie(options => {
                    options.Cookie.HttpOnly = true;
                    options.Cookie.Name = "RALLEREX_AUTH_COOKIE";
                    // SessionTimeout is read as minutes and falls back to 60 when the key is
                    // missing.
                    options.ExpireTimeSpan = TimeSpan.FromMinutes(ConfigurationBinder.GetValue<int>(_config, "SessionTimeout", 60));
                    options.LoginPath = new PathString("/Login/Index");
                    options.LogoutPath = new PathString("/Login/LogOff");
                    options.AccessDeniedPath = new PathString("/Error/Error");
                    // The handler resolves this events type from the container, which is why it is
                    // also registered as scoped just below.
                    options.EventsType = typeof(CustomCookieAuthenticationEvents);
                });
            services.AddScoped<CustomCookieAuthenticationEvents>();

            services.AddAuthorization(options => {
                options.AddPolicy("AdminRoleUser", policy => policy.Requirements.Add(new AdminRoleRequirement()));
                });
            services.AddRouting();
            services.AddControllersWithViews(
                config => {
                    config.Filters.Add<CustomActionFilter>();
                    config.Filters.Add<HandleJsonExceptionAttribute>();
                })
                .AddNewtonsoftJson(options => {
                // Every controller JSON response goes through RALLEREXContractResolver, which changes
                // property naming for all but a few model types.
                options.SerializerSettings.ContractResolver = new RALLEREXContractResolver();
            });
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, ILoggerFactory loggerFactory, IHostApplicationLifetime applicationLifetime, IApplicationState state)
        {
            applicationLifetime.ApplicationStopping.Register(OnShutdown);

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();                
            }
            else
            {
                app.UseExceptionHandler("/Error/Error");
            }

            ConfigLog4Net(env, loggerFactory);
            // log is assigned only here, after log4net is configured; both background threads
            // started below write to it, so they must start after this line.
            this.log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            app.UseStatusCodePages();
            app.UseStaticFiles(new StaticFileOptions
            {
                OnPrepareResponse = ctx =>
                {
                    // max-age 1 year
                    ctx.Context.Response.Headers.Append(HeaderNames.CacheControl, "public,max-age=31536000");
                }
            });
            // Routing comes before session, authentication and authorization, and all of them come
            // before UseEndpoints, so the selected endpoint's metadata, such as the admin policy,
            // is known when authorization runs.
            app.UseRouting();
            app.UseFistMiddleware();
            app.UseSession();
            app.UseAuthentication();
            app.UseAuthorization();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllerRoute("Default",
                                             "{controller}/{action}/{id?}",
                                             new {controller = "Login", action = "Index"}
                );
                endpoints.MapHub<NotificationHub>("/notificationHub");
            });
            NotificationHub = app.ApplicationServices.GetRequiredService<IHubContext<NotificationHub>>();

            log.Info("Application Start......");
            // The delegate accepts a server certificate when there are no policy errors, or when
            // the sender is an HttpWebRequest whose URI is a loopback address, even if validation
            // reported errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) =>
                sslPolicyErrors == SslPolicyErrors.None || (sender is HttpWebRequest request && request.RequestUri.IsLoopback);
            new Thread(StartReactive).Start();
            new Thread(DeleteCacheFiles).Start();

            BackupSessionValue(state);
        }

        /// <summary>
        /// Set session value to application state for get values in other thread.
        /// </summary>
        private void BackupSessionValue(IApplicationState state)
        {
            // GetValue without a default gives 0 for a missing key, unlike the 60-minute fallback
            // used for the cookie expiry.
            state.SessionTimeout = ConfigurationBinder.GetValue<int>(_config, "SessionTimeout");
            state.RememberMeInterval = ConfigurationBinder.GetValue<int>(_config, "RememberMeInterval");
        }

        private static void ConfigLog4Net(IWebHostEnvironment env, ILoggerFactory loggerFactory)
        {
            GlobalContext.Properties["LogFile"] = ConfigUtils.LogFilePath;
            string log4NetFile = env.ContentRootPath + "/log4net.config";
            loggerFactory.AddLog4Net(log4NetFile);
        }

        private void OnShutdown()
        {
            CloseReactive();
        }

        private static void CloseReactive()
        {
            ReactiveWrapper.Instance.Deactivate(true);
        }

        /// <summary>
        /// Try to activate reactive, retry while the web service can not be reached, until success or reach max retry count.
        /// </summary>
        private void StartReactive()
        {
            log.Info("Try to start reactive.");
            // Each failed attempt is followed by a two-minute sleep. ActivateReactive returns
            // false only for a WebException while tryCount is below 10, so the loop makes at most
            // 11 attempts (0 to 10) with up to 20 minutes of sleeping.
            for (int i = 0; !ActivateReactive(i); i++)
            {
                // Sleep a while if failed to activate.
                Thread.Sleep(TimeSpan.FromMinutes(2));
            }
        }

        /// <summary>
        /// Returns true on success, on any failure that is not a WebException, and on the attempt
        /// with tryCount 10. Only network failures are retried, and the thread ends either way.
        /// </summary>
        private bool ActivateReactive(int tryCount)
        {
            const int maxTryCount = 10;
            try
            {
                log.Info("Activate Reactive: " + tryCount);
                var reactive = ReactiveWrapper.Instance;
                reactive.Activate();
            }
            catch (Exception e)
            {
                log.Error("Failed to activate Reactive.", e);

                // If access webservice failed, keep retry. Only try 10 times at max.
                if (e is System.Net.WebException && tryCount < maxTryCount)
                    return false;
            }
            return true;
        }

        private void DeleteCacheFiles()
        {
            // path is declared outside the loop so the catch can log which folder failed; the
            // first failure ends the loop and leaves any later folder in place.
            var paths = new String[] { ArtifactContentController.RawDataPath, ArtifactContentController.TDMReportsPath };
            string path = "";
            try
            {
                foreach (string s in paths)
                {
                    path = s;
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }
            }
            catch (Exception error)
            {
                log.Error("Failed to delete folder: " + path, error);
            }
        }
    }
}
