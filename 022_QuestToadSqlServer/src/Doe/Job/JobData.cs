/*
 * Carries the settings of one job: identity, owner, category, enabled flag, start step, mail,
 * pager and net targets each with its own condition, and whether to write the application log or
 * delete the job, each with a condition too. Every member is a plain get/set pair except
 * TargetServers, which has only a getter and creates its list on first read.
 */
using System;
using Quest.Toad.Db;
using System.Collections.Generic;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.Trl.Jobs;
using System.Windows.Forms;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Doe;

namespace Quest.Toad.SqlServer.Doe.Job
{
	/// <summary>
	/// Structure for set job properties
	/// </summary>
	internal sealed class JobData
	{
		private string name;
		private string owner;
		private string category;
		/// <summary>
		/// Held apart from category; nothing here keeps the name and the id in step, and null means
		/// no id has been set.
		/// </summary>
		private Nullable<int> nnCategoryID;
		private string description;
		/// <summary>
		/// Each Use flag is independent of its address string and its condition; setting UseMail
		/// does not check that Mail is filled in.
		/// </summary>
		private bool enabled;
		private bool useMail;
		private bool usePager;
		private bool useNet;
		private string mail;
		private string pager;
		private string net;
		private bool deleteJob;
		/// <summary>
		/// Backs the ApplicationLog property; the field and property names differ.
		/// </summary>
		private bool writeApplicationLog;
		/// <summary>
		/// Defaults to 0 until set; no range check is made against the job's steps.
		/// </summary>
		private int startStep;
		/// <summary>
		/// Each condition field starts at the enum's zero value until set, whether or not the
		/// matching Use flag is on.
		/// </summary>
		private Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen mailCondition;
		private Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen pagerCondition;
		private Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen netCondition;
		private Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen applicationLogCondition;
		private Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen deleteCondition;
		/// <summary>
		/// Left null until TargetServers is first read.
		/// </summary>
		private List<JobServerInfo> targetServers;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }
        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
		public Nullable<int> CategoryID
		{
			get { return this.nnCategoryID; }
			set { this.nnCategoryID = value; }
		}
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }
        public bool UseMail
        {
            get { return this.useMail; }
            set { this.useMail = value; }
        }
        public bool UsePager
        {
            get { return this.usePager; }
            set { this.usePager = value; }
        }
        public bool UseNet
        {
            get { return this.useNet; }
            set { this.useNet = value; }
        }
        public string Mail
        {
            get { return this.mail; }
            set { this.mail = value; }
        }
        public string Pager
        {
            get { return this.pager; }
            set { this.pager = value; }
        }
        public string Net
        {
            get { return this.net; }
            set { this.net = value; }
        }
        public bool DeleteJob
        {
            get { return this.deleteJob; }
            set { this.deleteJob = value; }
        }
        public bool ApplicationLog
        {
            get { return this.writeApplicationLog; }
            set { this.writeApplicationLog = value; }
        }
		public Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen MailCondition
        {
			get { return this.mailCondition; }
			set { this.mailCondition = value; }
        }
		public Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen PagerCondition
        {
			get { return this.pagerCondition; }
			set { this.pagerCondition = value; }
        }
		public Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen NetCondition
        {
			get { return this.netCondition; }
			set { this.netCondition = value; }
        }
		public Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen ApplicationLogCondition
        {
			get { return this.applicationLogCondition; }
			set { this.applicationLogCondition = value; }
        }
		public Quest.Toad.SqlServer.Doe.Common.Enums.EnumNotifyWhen DeleteCondition
        {
			get { return this.deleteCondition; }
			set { this.deleteCondition = value; }
        }
        public int StartStep
        {
            get { return this.startStep; }
            set { this.startStep = value; }
        }
		/// <summary>
		/// No setter: callers fill the list returned here, and once it exists each read returns the
		/// same list, so changes made through one read are seen by the next.
		/// </summary>
		public List<JobServerInfo> TargetServers
        {
			get 
			{ 
                // A fresh JobData therefore gives an empty list, never null, on its first read.
                if ( this.targetServers == null )
                {
					this.targetServers = new List<JobServerInfo>();
                }

                return this.targetServers;
			}
        }
	}
}
