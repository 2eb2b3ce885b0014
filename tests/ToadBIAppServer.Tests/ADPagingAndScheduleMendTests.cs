using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// The V1 paged user listing and the sync schedule's rescheduling (RALLEREXService.BLL), read
    /// from the built app server's folder; no directory server is used. (The group listing has the
    /// same paging but needs System.DirectoryServices.AccountManagement, which mono lacks.)
    /// </summary>
    public class ADPagingAndScheduleMendTests
    {
        private static readonly Assembly Bll = MySQLDALMendTests.Load("RALLEREXService.BLL");
        private static readonly Assembly Entity = MySQLDALMendTests.Load("RALLEREXService.Entity");

        /// <summary>
        /// A V1 domain whose list is being loaded again (by another client's new listing) and has
        /// reached only 50 entries, while this client's ticket was already given the first 300.
        /// </summary>
        private static object ReloadingDomain(string kind, string ticket, IList list, Func<int, object> entry)
        {
            Type managerType = Bll.GetType("RALLEREXService.BLL.ActiveDirectory.ADDomainManager");
            object manager = managerType.GetProperty("Instance").GetValue(null);
            string name = "DSGV1-" + ticket;
            managerType.GetMethod("AddV1Domain").Invoke(manager, new object[] { name, "user", "key", string.Empty });
            object domain = managerType.GetProperty("Item").GetValue(manager, new object[] { name });
            domain.GetType().GetField("add" + kind + "Task", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(domain, new TaskCompletionSource<bool>().Task);
            domain.GetType().GetProperty("Ad" + kind + "List").SetValue(domain, list);
            for (int i = 0; i < 50; i++)
            {
                list.Add(entry(i));
            }
            domain.GetType().GetMethod("SetCacheAD" + kind + "DataCount").Invoke(domain, new object[] { ticket, 300 });
            return domain;
        }

        private static object ListPage(string action, string ticket)
        {
            Type actionType = Bll.GetType("RALLEREXService.BLL.ActiveDirectory.V1." + action);
            object instance = actionType.GetConstructors()[0].Invoke(new object[] { null });
            object param = Activator.CreateInstance(Entity.GetType("RALLEREXService.Entity.ActiveDirectory.QueryPageParam"));
            param.GetType().GetProperty("DomainName").SetValue(param, ticket);
            param.GetType().GetProperty("PageNumber").SetValue(param, 1);
            param.GetType().GetProperty("Authticket").SetValue(param, ticket);
            actionType.GetMethod("InitActionParameters").Invoke(instance, new[] { param });
            actionType.GetMethod("DoProcess", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(instance, null);
            return actionType.GetProperty("Result", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
        }

        [Fact]
        public void V1Users_APageAskedWhileTheListReloadsKeepsTheTicketsPosition()
        {
            Type userType = Entity.GetType("RALLEREXService.Entity.ActiveDirectory.ADUser");
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(userType));
            Func<int, object> user = i =>
            {
                object u = Activator.CreateInstance(userType);
                userType.GetProperty("ADUserName").SetValue(u, "u" + i);
                userType.GetProperty("Enabled").SetValue(u, true);
                return u;
            };
            string ticket = "mend-users-" + Guid.NewGuid().ToString("N");
            ReloadingDomain("User", ticket, list, user);

            object first = ListPage("ListADUsersAction", ticket);
            Assert.Equal(0, (int)first.GetType().GetProperty("Count").GetValue(first));
            for (int i = 50; i < 350; i++)
            {
                list.Add(user(i));
            }
            object next = ListPage("ListADUsersAction", ticket);
            var users = ((IEnumerable)next.GetType().GetProperty("Users").GetValue(next)).Cast<object>().ToList();
            Assert.Equal("u300", userType.GetProperty("ADUserName").GetValue(users[0]));
            Assert.Equal(50, users.Count);
        }

        /// <summary>
        /// A domain whose schedule has no entries never gets a trigger; rescheduling after a clock
        /// change must pass it by. xunit reports an exception that leaves the async void method
        /// as this test's failure.
        /// </summary>
        [Fact]
        public void Reschedule_AJobWithNoTriggerIsPassedBy()
        {
            Type executor = Bll.GetType("RALLEREXService.BLL.Schedule.RALLEREXScheduleExecutor");
            executor.GetMethod("RescheduleJobs").Invoke(null, new object[] { new List<string> { "mend-no-trigger" }, "MendTestGroup" });
        }
    }
}
