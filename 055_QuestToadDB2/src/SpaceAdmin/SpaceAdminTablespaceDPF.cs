/*
 * Carries one container-level row for a tablespace on a database partition as plain settable
 * properties: the partition, tablespace and container, the page size, usable pages, file-system
 * sizes and identifiers. The constructor gives PageSize 4096, so it starts out non-zero.
 */
using System;
namespace Quest.Toad.DB2.SpaceAdmin
{
	public sealed class SpaceAdminTablespaceDPF : SpaceAdminObject
	{
		public System.Int64 Partition
		{
			get;
			set;
		}
		public string Tablespace
		{
			get;
			set;
		}
		public string TSContainer
		{
			get;
			set;
		}
		public string ContainerType
		{
			get;
			set;
		}
		public long PageSize
		{
			get;
			set;
		}
		public System.Int64 UsablePages
		{
			get;
			set;
		}
		public long FSTotalSizeInternal
		{
			get;
			set;
		}
		public long FSUsedSizeInternal
		{
			get;
			set;
		}
		public System.Int64 Accessible
		{
			get;
			set;
		}
		public System.Int64 ContainerId
		{
			get;
			set;
		}
		public string FSId
		{
			get;
			set;
		}
		public long TbspId
		{
			get;
			set;
		}
		public string SnapshotTs
		{
			get;
			set;
		}
		
		public SpaceAdminTablespaceDPF()
		{
			this.PageSize = 4096L; //set non-zero default
		}
	}
}
