using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;
using Xunit;

namespace RALLEREX.Web.Tests
{
    /// <summary>
    /// The web's repositories read the app server's answers in the form the app server gives them
    /// (rallerex/v1 and rallerex-util/v1), here from a local listener that answers as it does.
    /// </summary>
    [Collection("AppServerAddress")]
    public class AppServerWireTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly NetworkCredential cred = new NetworkCredential("hubadmin", "hubadmin");
        private HttpListenerRequest lastRequest;
        private string lastBody;

        public AppServerWireTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Repository.Repository.AppServerAddress = "http://127.0.0.1:" + port + "/";
        }

        // answers the next request with the given body, content type and headers
        private void Answer(byte[] body, string contentType, params string[] headers)
        {
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                lastRequest = context.Request;
                lastBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.ContentType = contentType;
                for (int i = 0; i + 1 < headers.Length; i += 2)
                {
                    context.Response.Headers[headers[i]] = headers[i + 1];
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }) { IsBackground = true }.Start();
        }

        private void AnswerJson(string json)
        {
            Answer(Encoding.UTF8.GetBytes(json), "application/json; charset=utf-8");
        }

        // audit: the server sends the CSV file itself, gzip-compressed, with its name
        [Fact]
        public void AuditLogIsTheGzippedFileTheServerSends()
        {
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress, true))
            {
                gzip.Write(Encoding.UTF8.GetBytes("Timestamp,Event Type\n"));
            }
            Answer(zipped.ToArray(), "text/csv", "Content-Encoding", "gzip", "Content-Disposition", "attachment; filename=\"auditLog_hub.csv\"");

            AuditLog audit = new ServerRepository().GetAuditLog(cred, "2020-01-01T00:00:00Z");

            Assert.Equal("gzip", lastRequest.Headers["Accept-Encoding"]);
            Assert.Equal("auditLog_hub.csv", audit.file_name);
            Assert.Equal("text/csv", audit.mime_type);
            Assert.Equal("Timestamp,Event Type\n", new StreamReader(new GZipStream(audit.data, CompressionMode.Decompress)).ReadToEnd());
        }

        // folders: the tree comes from {"folders": [...]} under a root
        [Fact]
        public void FolderTreeIsBuiltFromTheServersFolderList()
        {
            AnswerJson("{\"folders\":[{\"folder_id\":1,\"parent_folder_id\":-1,\"folder_name\":\"Reports\",\"visibility\":\"PUBLIC\",\"subfolders\":[{\"folder_id\":2,\"parent_folder_id\":1,\"folder_name\":\"2026\",\"subfolders\":[]}]}]}");

            RALLEREXFolder root = new FolderRepository().GetFolderStructure(cred);

            Assert.Contains("include_ids=true", lastRequest.Url.Query);
            Assert.Equal(-1, root.folder_id);
            Assert.Equal("Reports", root.children[0].label);
            Assert.Equal("2026", root.children[0].children[0].label);
        }

        // users: a user's groups are the groups listed with the user as member
        [Fact]
        public void UsersGroupsAreTheGroupsWithTheUserAsMember()
        {
            AnswerJson("{\"count\":1,\"groups\":[{\"groupname\":\"analysts\",\"fullname\":\"Analysts\",\"owner\":\"hubadmin\"}]}");

            List<UserGroupsInfo> groups = new UserRepository().UserGroupInfoByName("carol", true, cred);

            Assert.Equal("/rallerex/v1/groups", lastRequest.Url.AbsolutePath);
            Assert.Equal("carol", lastRequest.QueryString["member"]);
            Assert.Equal("analysts", Assert.Single(groups).GroupName);
        }

        // server settings: the exception list names the object types it is for
        [Fact]
        public void ExceptionListAsksForItsObjectTypes()
        {
            AnswerJson("{\"snapshots\":[],\"automations\":[],\"views\":[]}");

            ListArtifactExceptionResult result = new ServerRepository().GetArtifactExceptionStatusList(cred);

            Assert.Equal("SNAPSHOT,SCRIPT,VIEW", lastRequest.QueryString["object_types"]);
            Assert.Empty(result.AutomationExceptionList);
        }

        // objects: a type's icon is the image the server sends, with its type
        [Fact]
        public void TypeIconIsTheImageTheServerSends()
        {
            Answer(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, "image/png");

            ArtifactTypeIcon icon = new ArtifactRepository().GetArtifactTypeIcon("SCRIPT", cred);

            Assert.Equal("/rallerex/v1/types/SCRIPT/icon", lastRequest.Url.AbsolutePath);
            Assert.Equal(4, icon.Icon.Length);
            Assert.Equal("image/png", icon.IconType);
        }

        // log level: the level goes as a form, as the app server reads it
        [Fact]
        public void LogLevelIsPostedAsAForm()
        {
            AnswerJson("{}");

            new LoggingRepository().SetAppServerLoggingLevel(3, cred);

            Assert.StartsWith("application/x-www-form-urlencoded", lastRequest.ContentType);
            Assert.Equal("level=3", lastBody);
        }

        // users: disabling a user sends the empty JSON object, which the app server reads under Mono
        [Fact]
        public void DisablingAUserSendsTheEmptyJsonObject()
        {
            Answer(new byte[0], "application/json");

            new UserRepository().DisableUser("carol", cred);

            Assert.Equal("PUT", lastRequest.HttpMethod);
            Assert.Equal("/rallerex/v1/users/carol/disable", lastRequest.Url.AbsolutePath);
            Assert.Equal("{}", lastBody);
        }

        // server information: the hub's version is the string of the version object the server sends
        [Fact]
        public void ServerVersionIsReadFromTheVersionObject()
        {
            AnswerJson("{\"api_version\":\"1\",\"platform\":\"Linux\",\"rallerex_version\":{\"build\":0,\"major\":2,\"minor\":4,\"revision\":0,\"string\":\"2.4.0.0\"}}");

            var dashboard = new DashboardRepository();

            Assert.Equal("2.4.0.0", dashboard.GetRALLEREXVersion(dashboard.RallerexServiceURI + "version", cred));
        }

        // log in while the hub database is down: the server's 500 is shown as the unavailable message
        [Fact]
        public void DatabaseDownAtLogInGivesTheUnavailableMessage()
        {
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.StatusCode = 500;
                context.Response.StatusDescription = "Unable to connect to any of the specified MySQL hosts.";
                context.Response.Close();
            }) { IsBackground = true }.Start();
            var result = new LoginResultModel();

            var error = Assert.Throws<RALLEREX.Web.CustomExceptions.CustomException>(() => new UserRepository().GetUserDetails(cred));
            RALLEREX.Web.Common.ExceptionHandler.HandleWebException(result, error, string.Empty);

            Assert.Equal(RALLEREX.Web.Resources.Resources.ToadUnavailable, result.ErrorMessage);
        }

        // user activity report: the active users are listed when no time zone or page is given
        [Fact]
        public void ActiveUsersAreListedWithoutTimeZoneOrPage()
        {
            string json = "{\"totalpagenum\":1,\"users\":[{\"username\":\"bob\",\"published\":2,\"consumed\":3,\"last_login\":\"2024-01-01\",\"groups\":\"sales\"}]}";
            new Thread(() =>
            {
                try
                {
                    HttpListenerContext context = listener.GetContext();
                    lastRequest = context.Request;
                    byte[] bytes = Encoding.UTF8.GetBytes(json);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (HttpListenerException)
                {
                    // the listener is closed when the action fails before it asks the server
                }
            }) { IsBackground = true }.Start();
            var controller = new RALLEREX.Web.Controllers.ReportUserActivityController { Credential = cred };

            var result = (Microsoft.AspNetCore.Mvc.JsonResult)controller.GetRallerexActiveUsersByTime("ALL", null, null, "30D", null);

            var body = Newtonsoft.Json.Linq.JObject.FromObject(result.Value);
            Assert.Equal(1, (int)body["total"]);
            Assert.Equal("bob", (string)body["list"][0]["username"]);
            Assert.DoesNotContain("timezone", lastRequest.Url.Query);
        }

        // usage report: the time zone reaches the server with its plus sign
        [Fact]
        public void AccessHistoryTimeZoneKeepsItsPlusSign()
        {
            AnswerJson("{\"total\":4}");

            new ReportRepository().GetObjectsAccessHistory(string.Empty, string.Empty, "day", "+08:00", cred);

            Assert.Equal("+08:00", lastRequest.QueryString["timezone"]);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
