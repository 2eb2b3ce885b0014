/*
 * Builds a snapshot of cluster members, caching facilities and their hosts from query tables, then
 * derives counts, alert lists and CPU and memory totals from it. Load must run first: it fills
 * Members, CachingFacilities and Hosts, which LoadCFResources and LoadNetworkResources then read
 * and enrich through each object's HomeHost.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class PureScaleModel
    {
        #region Properties

        #region Data
        public bool IsPureScale { get; set; }
        public List<Member> Members { get; set; }

        public List<Host> Hosts { get; set; }

        public List<CachingFacility> CachingFacilities { get; set; }

        public List<InstanceAlert> Alerts { get; set; }

        #endregion

        #region Computed

        /// <summary>
        /// Evaluates ObjectsWithAlerts, so it is false when there are neither members nor caching
        /// facilities.
        /// </summary>
        public bool HasAlerts => ObjectsWithAlerts != null && ObjectsWithAlerts.Count() > 0;

        public int ActiveHostsCount => Hosts != null ? Hosts.Count(m => m.State == HostStateEnum.Active) : 0;
        public int HostsCount => Hosts != null ? Hosts.Count() : 0;

        public int ActiveMembersCount => Members != null ? Members.Count(m => m.State == MemberStateEnum.Started) : 0;
        public int MembersCount => Members != null ? Members.Count() : 0;

        public CachingFacility PrimaryCF => CachingFacilities?.Where(cf => cf.State == CachingFacilityStateEnum.Primary).FirstOrDefault();

        /// <summary>
        /// Takes the first caching facility in any non-primary state, so with several non-primary
        /// ones only the first is returned.
        /// </summary>
        public CachingFacility SecondaryCF => CachingFacilities?.Where(cf => cf.State != CachingFacilityStateEnum.Primary).FirstOrDefault();

        /// <summary>
        /// Gathers flagged members, caching facilities and hosts as one sequence; Union drops items
        /// that compare equal.
        /// </summary>
        public IEnumerable<IAlertable> ObjectsWithAlerts => MembersAndCFs?.Where(m => m.HasAlert == true).Select(m => m as IAlertable).Union(Hosts.Where(h => h.HasAlert == true).Select(h => h as IAlertable));
        public IEnumerable<MemberBase> MembersAndCFs
        {
            get
            {
                // With no members, only the caching facilities are returned, or null if those are
                // missing too.
                if (Members == null)
                {
                    return CachingFacilities?.Cast<MemberBase>();
                }

                return Members.Cast<MemberBase>().Union(CachingFacilities.Cast<MemberBase>());
            }
        }

        /// <summary>
        /// Any state other than Started counts as down, so this is the complement of
        /// ActiveMembersCount.
        /// </summary>
        public IEnumerable<Member> MembersDown => Members.Where(m => m.State != MemberStateEnum.Started);

        public int TotalMemoryPercUsage { get; set; }

        public int TotalCPUPercUsage { get; set; }


        public int TotalCPU { get; set; }

        public int TotalUsedCPU { get; set; }

        public int TotalMemory { get; set; }

        public int TotalUsedMemory { get; set; }

        #endregion
        #endregion


        #region Loading

        public void Load(FastTable table)
        {
            List<Member> members = new List<Member>();
            List<CachingFacility> CfList = new List<CachingFacility>();

            foreach (IFastRow row in table.Rows)
            {
                string type = row["TYPE"].ToString().ToUpper();

                switch (type)
                {
                    case "MEMBER":
                        Member member = new Member();
                        member.Assign(row);
                        members.Add(member);
                        break;
                    case "CF":
                        CachingFacility cf = new CachingFacility();
                        cf.Assign(row);
                        CfList.Add(cf);
                        break;
                    default:
                        throw new System.InvalidOperationException($"{type} is invalid");
                }
            }

            CachingFacilities = CfList;
            Members = members;
            // One host per host name, keeping the first member's HomeHost instance; caching
            // facility hosts are not included.
            Hosts = this.Members.GroupBy(m => m.HomeHost.HostName).Select(g =>g.First().HomeHost).ToList();

            double total_cpu = 0;
            double total_used_cpu = 0;
            double total_memory = 0;
            double total_used_memory = 0;

            foreach (Host host in Hosts)
            {
                total_cpu += host.CpuSpeed;
                // Used CPU is weighted by speed: a 2000 host at 50% adds 1000.
                total_used_cpu += host.CpuSpeed * (host.CpuUsageTotal / 100d);

                total_memory += host.MemoryTotal ?? 0;

                // A host with a total but no utilization adds to total memory only, which lowers
                // the percentage.
                if (host.MemoryTotal != null && host.MemoryUtilization != null)
                {
                    total_used_memory = total_used_memory + (double)host.MemoryTotal * ((double)host.MemoryUtilization / (double)100);
                }
            }

            TotalCPU = (int)System.Math.Round(total_cpu);
            TotalUsedCPU = (int)System.Math.Round(total_used_cpu);
            // For hosts 2000 at 50% and 1000 at 20%: 1200 / 3000 gives 40; the zero check yields 0
            // when there are no hosts.
            TotalCPUPercUsage = total_cpu == 0 ? 0 : (int)System.Math.Round(total_used_cpu / total_cpu  * 100);

            TotalMemoryPercUsage = total_memory == 0 ? 0 : (int) System.Math.Round( (total_used_memory / total_memory) * 100);

            TotalMemory = (int)System.Math.Round(total_memory);
            TotalUsedMemory = (int)System.Math.Round(total_used_memory);
        }

        public void LoadCFResources(FastTable cfResourcesTable)
        {
            List<CachingFacilityResourcesInfo> cfResources = CachingFacilityResourcesInfo.Read(cfResourcesTable);

            foreach (CachingFacilityResourcesInfo res in cfResources)
            {
                // Rows are matched to caching facilities by Id; rows without a match are skipped.
                CachingFacility cf = CachingFacilities.Find(c => c.Id == res.Id);

                if (cf != null)
                {
                    cf.HomeHost.Assing(res);
                }
            }
        }

        public void LoadNetworkResources(List<NetworkResources> networkResources)
        {

            // Only member hosts get network data; if two members share a host, the later member's
            // list replaces the earlier one.
            foreach (Member member in Members)
            {
                Host host = member.HomeHost;
                if (host != null)
                {
                    host.NetworkResources = networkResources.Where(r => r.Id == member.Id).ToList();
                }
            }
        }

        #endregion
    }
}
