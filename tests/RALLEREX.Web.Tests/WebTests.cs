using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using DevExpress.Data.Filtering;
using Newtonsoft.Json.Linq;
using RALLEREX.Web.Common;
using RALLEREX.Web.Controllers;
using RALLEREX.Web.Filter;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using RALLEREX.Web.PluginApplication;
using RALLEREX.Web.Repository;
using RALLEREX.Web.Util;
using Xunit;

namespace RALLEREX.Web.Tests
{
    [Collection("AppServerAddress")]
    public class WebTests
    {
        // log in: requests carry the user's name and password as Basic credentials
        [Fact]
        public void RequestsCarryTheUsersCredentials()
        {
            var request = WebRequest.Create("http://127.0.0.1:1/rallerex/v1/users");
            AuthenticatedRestHelper.Write(request, RequestMethod.PUT, new NetworkCredential("admin", "secret"));
            Assert.Equal("PUT", request.Method);
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:secret")), request.Headers[HttpRequestHeader.Authorization]);
        }

        // the app server's address comes from the setting
        [Fact]
        public void ServiceAddressesFollowTheSetting()
        {
            Repository.Repository.AppServerAddress = "http://127.0.0.1:8066/";
            var repository = new Repository.Repository();
            Assert.Equal("http://127.0.0.1:8066/rallerex/v1/", repository.RallerexServiceURI);
            Assert.Equal("http://127.0.0.1:8066/rallerex-ad/v2/", repository.RallerexADServiceURI);
        }

        // log in: the web's version must match the app server's major.minor, and be at least the minimum
        [Fact]
        public void VersionsCompareByMajorMinor()
        {
            Assert.Equal(0, VersionUtils.CompareMajorMinorVersion("2.4.0.0", "2.4.1.7"));
            Assert.True(VersionUtils.CompareMajorMinorVersion("2.4.0.0", "2.5.0.0") < 0);
            Assert.True(VersionUtils.CompareRallerexVersion("2.3.9.0", "2.4.0.0") < 0);
        }

        // admin pages: only the ADMIN role passes
        [Fact]
        public void OnlyAdminRoleIsAdmin()
        {
            Assert.True(RoleManager.isAdminRole("admin"));
            Assert.False(RoleManager.isAdminRole("POWER"));
            Assert.False(RoleManager.isAdminRole(null));
        }

        // browse objects: artifacts are filed under their folder paths
        [Fact]
        public void ArtifactsAreFiledByFolder()
        {
            var tree = new ArtifactRepository().CreateTreeStructure(new List<ArtifactInfo>
            {
                new ArtifactInfo { key = "`db`.`a`", name = "a", folder = "$root/sales/2024" },
                new ArtifactInfo { key = "`db`.`b`", name = "b", folder = "" }
            });
            var nodes = tree.CUITreeData;
            Assert.Contains(nodes, n => n.label == "sales");
            Assert.Contains(nodes, n => n.label == Constants.NO_FOLDER_ASSIGNED_FOLDER && n.children.Exists(c => c.label == "b"));
        }

        // AD import: packed rows become dictionaries keyed by the first row
        [Fact]
        public void PackedRowsAreUnpacked()
        {
            var rows = Compress.unpack(new List<List<object>> { new List<object> { "name" }, new List<object> { "bob" } });
            Assert.Equal(2, rows.Count);
            Assert.Equal("bob", rows[1]["name"]);
        }

        // run/refresh: cancelling a task signals its token and calls back
        [Fact]
        public void CancellingATaskSignalsItsToken()
        {
            var source = new CancellationTokenSource();
            CancelableBackgroundTask called = null;
            var task = new CancelableBackgroundTask { ID = "t1", TokenSource = source, CancelTaskCallback = t => called = t };
            task.Cancel();
            Assert.True(source.IsCancellationRequested);
            Assert.Same(task, called);
        }

        // filtered download: a grid filter becomes a MySQL condition with quoted values
        [Fact]
        public void FilterBecomesMySqlCondition()
        {
            var generator = new MySQLFilterClauseGenerator();
            Assert.Equal("((`Name` = 'O''Brien') AND (`City` LIKE CONCAT('%', 'x', '%')))",
                generator.Process(CriteriaOperator.Parse("[Name] = 'O''Brien' And Contains([City], 'x')")));
            Assert.Equal("((`Age` BETWEEN 1 AND 5) OR (NOT (`Id` IN (1, 2))))",
                generator.Process(CriteriaOperator.Parse("[Age] Between(1, 5) Or [Id] Not In (1, 2)")));
            Assert.Equal("(`Note` IS NULL)", generator.Process(CriteriaOperator.Parse("[Note] Is Null")));
            Assert.Equal(string.Empty, generator.Process(CriteriaOperator.Parse("")));
            Assert.Throws<CriteriaParserException>(() => CriteriaOperator.Parse("[Name] = "));
        }

        // log level: the web's loggers follow the level picked, clamped to the known levels
        [Fact]
        public void LoggingLevelIsSetOnTheWebsLoggers()
        {
            log4net.LogManager.GetLogger(typeof(WebTests)).Info("start");
            var controller = new LoggingController();
            controller.SetWebServerLoggingLevel("5");
            Assert.All(log4net.LogManager.GetAllRepositories(), r => Assert.Equal(log4net.Core.Level.Debug, r.Threshold));
            controller.SetWebServerLoggingLevel("9");
            Assert.All(log4net.LogManager.GetAllRepositories(), r => Assert.Equal(log4net.Core.Level.All, r.Threshold));
        }

        // usage report CSV: fields with commas or quotes are quoted
        [Fact]
        public void CsvFieldsAreEscaped()
        {
            Assert.Equal("\"a,b\"", "a,b".EscapeCsv());
            Assert.Equal("\"say \"\"hi\"\"\"", StringUtils.EscapeCsv("say \"hi\""));
            Assert.Equal("plain", "plain".EscapeCsv());
        }

        // usage reports: values are read from the reply by name
        [Fact]
        public void JsonValuesAreFoundByName()
        {
            var body = JObject.Parse("{\"used\": 3, \"unused\": 5}");
            Assert.Equal("5", body.Children().GetJsonValue("unused"));
            Assert.Null(body.Children().GetJsonValue("missing"));
        }

        // usage reports: a value after a nested object is still found
        [Fact]
        public void JsonValuesAfterANestedObjectAreFound()
        {
            var body = JObject.Parse("{\"range\": {\"unit\": \"day\"}, \"total\": 7}");
            Assert.Equal("7", body.Children().GetJsonValue("total"));
            Assert.Equal("day", body.Children().GetJsonValue("unit"));
        }

        // links: the application path is scheme, host and base path, without the page or query
        [Fact]
        public void ApplicationPathIsTheBasePath()
        {
            var context = new Microsoft.AspNetCore.Http.DefaultHttpContext();
            context.Request.Scheme = "http";
            context.Request.Host = new Microsoft.AspNetCore.Http.HostString("hub.example.com", 8080);
            context.Request.PathBase = "/rallerex";
            context.Request.Path = "/Report/Index";
            context.Request.QueryString = new Microsoft.AspNetCore.Http.QueryString("?id=5");
            Assert.Equal("http://hub.example.com:8080/rallerex/", PathUtils.FullyQualifiedApplicationPath(context.Request));
        }
    }
}
