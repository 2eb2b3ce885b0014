/*
 * Exercises the running app server end to end over HTTP and, where a case needs data the API
 * cannot create, seeds the hub database first with SQL. Each test builds new clients from the
 * shared hub, so credentials can change from call to call, while the database and the server's
 * settings persist across tests within a run. Get and Send block on the async calls and return
 * parsed JSON or the raw response. The scheduler tests poll the database or the file system
 * because the server does that work in the background.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// One test a job of the app server, over HTTP, as the hub user hubadmin.
    /// </summary>
    [Collection("hub")]
    public class JobTests
    {
        private readonly AppServerFixture hub;

        public JobTests(AppServerFixture hub)
        {
            this.hub = hub;
        }

        /// <summary>
        /// Checks for 200 before parsing, so an error status fails with the status code and not
        /// with a JSON parse error.
        /// </summary>
        private static JToken Get(HttpClient client, string uri)
        {
            HttpResponseMessage response = client.GetAsync(uri).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// HttpClient.DeleteAsync takes no content, so DELETE requests with a JSON body are built
        /// here as an HttpRequestMessage.
        /// </summary>
        private static HttpResponseMessage Send(HttpClient client, HttpMethod method, string uri, string json)
        {
            var request = new HttpRequestMessage(method, uri) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            return client.SendAsync(request).Result;
        }

        [Fact]
        public void LogIn_WithTheHubPasswordGivesTheServerVersion()
        {
            JToken version = Get(hub.Client(), "rallerex/v1/version");
            // The version sits nested under rallerex_version.string in the response object.
            Assert.Equal("2.4.0.0", (string)version["rallerex_version"]["string"]);
        }

        [Fact]
        public void LogIn_WithAWrongPasswordOrNoneIsRefused()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, hub.Client(AppServerFixture.AdminUser, "wrong").GetAsync("rallerex/v1/version").Result.StatusCode);
            // Client(null) sends no Authorization header, so this is the anonymous case.
            HttpResponseMessage anonymous = hub.Client(null).GetAsync("rallerex/v1/version").Result;
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
            // The first word of the WWW-Authenticate challenge is the scheme, which must be Basic
            // for clients to answer with a password.
            Assert.Equal("Basic", anonymous.Headers.WwwAuthenticate.ToString().Split(' ')[0]);
        }

        [Fact]
        public void Users_ListAndDetailsComeFromTheHub()
        {
            // Created as hubadmin through the hub procedure; the detail call below expects the new
            // user's role to be STANDARD, since no role is passed here.
            hub.Sql("CALL hub_create_user('carol', 'Carol C', 'carol@example.com', 'carolpw1')");
            JToken users = Get(hub.Client(), "rallerex/v1/users");
            Assert.Contains(users["users"], u => (string)u["user_name"] == "carol");
            JToken carol = Get(hub.Client(), "rallerex/v1/users/carol");
            Assert.Equal("Carol C", (string)carol["full_name"]);
            Assert.Equal("STANDARD", (string)carol["role"]);
        }

        [Fact]
        public void Groups_ACreatedGroupIsListedWithItsOwner()
        {
            HttpResponseMessage created = Send(hub.Client(), HttpMethod.Post, "rallerex/v1/groups", "{\"groupname\":\"reviewers\",\"fullname\":\"Reviewers\"}");
            // Creation answers 201, and the listing then has to show the creating user, hubadmin,
            // as the owner.
            Assert.Equal(HttpStatusCode.Created, created.StatusCode);
            JToken groups = Get(hub.Client(), "rallerex/v1/groups");
            Assert.Contains(groups["groups"], g => (string)g["groupname"] == "reviewers" && (string)g["owner"] == AppServerFixture.AdminUser);
        }

        [Fact]
        public void Groups_RemovingMembersReadsTheDeleteBody()
        {
            // a DELETE with the JSON body, as the web sends it: the members reach the group's check
            HttpResponseMessage removed = Send(hub.Client(), HttpMethod.Delete, "rallerex/v1/groups/nosuchgroup/members", "{\"members\":[\"carol\"]}");
            // nosuchgroup is never created by any test, so NotFound is the expected answer.
            Assert.Equal(HttpStatusCode.NotFound, removed.StatusCode);
        }

        [Fact]
        public void Keys_DroppingASharedKeyReadsTheDeleteBody()
        {
            // DELETE keys with its JSON body, as the web's ArtifactRepository.DropSharedKey sends it: the key reaches the action's check
            HttpResponseMessage dropped = Send(hub.Client(), HttpMethod.Delete, "rallerex/v1/keys", "{\"artifact_key\":\"a.b.c\",\"shared_key_name\":\"k\"}");
            Assert.Equal(HttpStatusCode.BadRequest, dropped.StatusCode);
        }

        [Fact]
        public void Objects_APublicObjectIsListedForAnotherUserWithItsTags()
        {
            // Registers orders under data_hubadmin, shares it as PUBLIC and tags it sales, all in
            // one command, so dave can see an object that hubadmin owns.
            hub.Sql("CALL hub_register_object('data_hubadmin', 'orders', 'DATASET', 'Orders'); CALL hub_share_object('data_hubadmin', 'orders', 'Orders', 'PUBLIC', 0); CALL ui_tag_add('data_hubadmin', 'orders', 'sales')");
            hub.Sql("CALL hub_create_user('dave', 'Dave D', '', 'davepw12')");
            // Logs in as dave himself, so the listing is checked from a user who neither owns nor
            // manages the object.
            JToken artifacts = Get(hub.Client("dave", "davepw12"), "rallerex/v1/artifacts?visible_to_user=dave");
            // dave must see orders as visible but not as a manager, because hubadmin owns it.
            Assert.Contains(artifacts["artifacts"], a => (string)a["key"] == "orders" && (bool)a["is_visible"] && !(bool)a["is_manager"]);
            Assert.Contains(Get(hub.Client(), "rallerex/v1/tags")["tags"], t => (string)t == "sales");
        }

        [Fact]
        public void Folders_ACreatedFolderIsInTheTree()
        {
            // The folder name goes both in the path query and in the JSON body; the tree response
            // is an object with a property per top-level folder.
            HttpResponseMessage created = Send(hub.Client(), HttpMethod.Post, "rallerex/v1/folders?path=Finance", "{\"folder_name\":\"Finance\"}");
            Assert.Equal(HttpStatusCode.Created, created.StatusCode);
            Assert.NotNull(Get(hub.Client(), "rallerex/v1/folders")["Finance"]);
        }

        [Fact]
        public void Audit_IsACsvOfTheHubEvents()
        {
            // Written through hubadmin's connection, so the CSV row below expects hubadmin in its
            // User column.
            hub.Sql("CALL hub_add_audit_entry(NULL, 'TEST_EVENT', 'written by the tests', NULL, NULL, NULL)");
            HttpResponseMessage response = hub.Client().GetAsync("rallerex/v1/audit").Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string csv = response.Content.ReadAsStringAsync().Result;
            Assert.Contains("Timestamp,Event Type,Event Description,User,Database", csv);
            // After the timestamp, the row's fields follow the header order: event type,
            // description, then user.
            Assert.Contains("TEST_EVENT,written by the tests,hubadmin", csv);
        }

        [Fact]
        public void Utilities_TellTheDatabasePortAndKeepTheLogLevel()
        {
            // The util route answers the database port as plain text, which must equal the port
            // the hub was started on.
            Assert.Equal(hub.DbPort.ToString(), hub.Client().GetStringAsync("rallerex-util/v1/RALLEREXServerProxyPort").Result);
            var form = new StringContent("level=5", Encoding.UTF8, "application/x-www-form-urlencoded");
            // The level is sent both in the query and as a form field, then read back; the server
            // keeps 5 for the rest of the run.
            Assert.Equal(HttpStatusCode.OK, hub.Client().PostAsync("rallerex-util/v1/LoggingLevel?level=5", form).Result.StatusCode);
            Assert.Equal("5", hub.Client().GetStringAsync("rallerex-util/v1/LoggingLevel").Result);
        }

        [Fact]
        public void ActiveDirectory_SavedDomainsAreListedForAHubUser()
        {
            JToken domains = Get(hub.Client(), "rallerex-ad/v2/domains");
            // A fresh hub has no saved domains, so the count is 0, and a wrong password is refused
            // on this route as well.
            Assert.Equal(0, (int)domains["count"]);
            Assert.Equal(HttpStatusCode.Unauthorized, hub.Client(AppServerFixture.AdminUser, "wrong").GetAsync("rallerex-ad/v2/domains").Result.StatusCode);
        }

        [Fact]
        public void Automation_TheSchedulerAnswersWhetherAScriptRuns()
        {
            // A SOAP 1.1 envelope asking whether hubadmin's script nightly is running; no such
            // script is ever scheduled.
            string envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><IsScriptRunning xmlns=\"http://tempuri.org/\">" +
                "<scriptId xmlns:a=\"http://schemas.datacontract.org/2004/07/ToadComunicationService\"><a:Owner>hubadmin</a:Owner><a:ScriptId>nightly</a:ScriptId></scriptId>" +
                "</IsScriptRunning></s:Body></s:Envelope>";
            var request = new HttpRequestMessage(HttpMethod.Post, "rallerex-automation/v1/") { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            // The SOAPAction header names the operation the service dispatches to.
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/IToadAutomationService/IsScriptRunning\"");
            HttpResponseMessage response = hub.Client().SendAsync(request).Result;
            string answer = response.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains(":Code>0</", answer);
            Assert.Contains("nightly is not running", answer);
        }

        [Fact]
        public void Objects_TypeIconsAndRunningExecutionsAreAnswered()
        {
            HttpResponseMessage icon = hub.Client().GetAsync("rallerex/v1/types/SCRIPT/icon").Result;
            Assert.Equal(HttpStatusCode.OK, icon.StatusCode);
            // The SCRIPT type icon answers 200 with an empty body, and running executions come
            // back as a JSON array.
            Assert.Empty(icon.Content.ReadAsByteArrayAsync().Result);
            JToken executions = JToken.Parse(hub.Client().GetStringAsync("rallerex/v1/artifacts/execution").Result);
            Assert.Equal(JTokenType.Array, executions.Type);
        }

        [Fact]
        public void Scheduler_ThePlugInStartsWithTheServerAndStoresItsKey()
        {
            // ExecuteScalar returns a boxed value, so the count is kept as object and converted on
            // every check; polling runs at most 60 times at 500 ms, about 30 seconds, and stops
            // once the count is non-zero.
            object keys = 0L;
            for (int i = 0; i < 60 && System.Convert.ToInt64(keys) == 0; i++)
            {
                System.Threading.Thread.Sleep(500);
                // No default database is set here, because the query names its schema itself.
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection($"server=127.0.0.1;port={hub.DbPort};user={AppServerFixture.AdminUser};password={AppServerFixture.AdminPassword}"))
                {
                    connection.Open();
                    keys = new MySql.Data.MySqlClient.MySqlCommand("SELECT COUNT(*) FROM _toad_automation.toad_auto_get_public_keys WHERE key_name = 'default' AND key_type = 'RSA'", connection).ExecuteScalar();
                }
            }
            // Exactly one default RSA key must exist, so a duplicate stored key fails as well.
            Assert.Equal(1L, System.Convert.ToInt64(keys));
        }

        [Fact]
        public void Scheduler_ADueScriptRunsInTheDesktopProgramAndCopiesItsFile()
        {
            // a published script with a Copy File activity, run now (the README's CALL): the server's scheduler starts DesktopStart's Toad.exe with it
            string target = System.IO.Path.Combine(hub.Root, "copied");
            // The workflow XAML copies InitService.xml from the test's app copy into Root/copied.
            string xoml = "<ns0:ToadAutomationScript x:Name=\"Script1\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:ns0=\"clr-namespace:Quest.Toad.Automation;Assembly=Quest.Toad.Automation\""
                + " xmlns:ns1=\"clr-namespace:Quest.Toad.Workflow.Activities;Assembly=Quest.Toad.Automation\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">"
                + "<ns1:DefaultDescriptionActivity x:Name=\"DefaultDescription1\" ScriptName=\"copier\" /><ns1:CopyFileActivity x:Name=\"Copy_1\" SourceFileName=\"" + System.IO.Path.Combine(hub.Root, "net48", "InitService.xml") + "\" DestinationFolder=\"" + target + "\" /></ns0:ToadAutomationScript>";
            // The XAML is stored as escaped text inside Source, so its angle brackets and quotes
            // do not break the outer document.
            string script = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"copier.xoml\"><Source>" + System.Security.SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>";
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection($"server=127.0.0.1;port={hub.DbPort};user={AppServerFixture.AdminUser};password={AppServerFixture.AdminPassword};database=hub_information_schema"))
            {
                connection.Open();
                // Registers the object, stores the script as an automation artifact, then sets its
                // initial schedule, all in one command and in that order.
                var publish = new MySql.Data.MySqlClient.MySqlCommand("CALL hub_register_object('data_hubadmin', 'copier', 'SCRIPT', ''); " +
                    "CALL _toad_automation.toad_auto_add_artifact('hubadmin', 'copier', 'copier.tas', '', @script, 'SCRIPT', 'Toad', ''); " +
                    "CALL _toad_automation.toad_auto_set_script_schedule_initial('hubadmin', 'copier', NULL, 1)", connection);
                // The document goes in as UTF-8 bytes through a parameter, so no quoting inside
                // the SQL text is needed.
                publish.Parameters.AddWithValue("@script", Encoding.UTF8.GetBytes(script));
                publish.ExecuteNonQuery();
            }
            string copied = System.IO.Path.Combine(target, "InitService.xml");
            // Waits up to 120 seconds for the copy; if the file never appears, ReadAllText below
            // throws and the test fails.
            for (int i = 0; i < 120 && !System.IO.File.Exists(copied); i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
            // The copied text must be the app's InitService.xml, which names the desktop program's
            // path.
            Assert.Contains("DesktopStart/bin/Debug/net48/Toad.exe", System.IO.File.ReadAllText(copied));
        }

        [Fact]
        public void Objects_ADropdownListIsReadWithItsValues()
        {
            // AllowUserVariables is needed because @id here is a server user variable that the
            // procedure fills, not a command parameter; without it the connector rejects @id as a
            // parameter with no value.
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection($"server=127.0.0.1;port={hub.DbPort};user={AppServerFixture.AdminUser};password={AppServerFixture.AdminPassword};database=hub_information_schema;AllowUserVariables=true"))
            {
                connection.Open();
                // The last argument is SQL run for the new list, with {id} standing for its id;
                // doubled quotes escape quotes inside the string literal.
                new MySql.Data.MySqlClient.MySqlCommand("CALL hub_dropdown_list_create(@id, 'regions', NULL, NULL, 100, NULL, 'INSERT INTO hub_information_schema.hub_dropdown_list_value VALUES ({id}, ''North''), ({id}, ''South'')')", connection).ExecuteNonQuery();
            }
            JToken list = Get(hub.Client(), "rallerex/v1/dropdownlists/regions");
            // Values must come back in insertion order: North, then South.
            Assert.Equal(new[] { "North", "South" }, list["value_list"].ToObject<string[]>());
        }
    }
}
