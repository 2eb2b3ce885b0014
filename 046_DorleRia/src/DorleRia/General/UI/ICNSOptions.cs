/*
 * Describes the application options object. It holds settings such as recent servers and files,
 * connection lists, license and trial data, the filter and the UI style. It can save them to a
 * file, the registry or the environment and load them back. Instance and Init take a WhoUseIt
 * value naming the host the instance serves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using DevExpress.XtraBars;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	public interface ICNSOptions
	{
		ICNSOptions Instance(WhoUseIt whoUseIt);
		void Init(WhoUseIt whoUseIt, ICNSOptions instance);
		void ForceInit(WhoUseIt whoUseIt, ICNSOptions instance, bool force);
		void SaveRegistry(string key, string file);
		void SaveEnvironment(string filename);

		ILogger ControlLogger { get; set; }
		WhoUseIt InstanceType { get; set; }
		BarManager BarManager { get; set; }
		SQLObject[] FilterObjectTypes { get; set; }

		/// <summary>
		/// An implementing class needs this attribute on its own property for XmlSerializer to see
		/// it, since attributes on interface members do not carry over to implementations.
		/// </summary>
		[XmlArrayItem("ServerName", typeof(string))]
		ArrayList ServerLastItems { get; set; }

		int ServerListCount { get; set; }
		ICNSPLSettings PLSettings { get; set; }
		SchemaCompareBase.FilterSchema Filter { get; set; }
		ArrayList RecentFiles { get; set; }
		string UserFolder { get; set; }
		int TrialDays { get; set; }
		DateTime ExpirationDate { get; set; }
		LicType License { get; set; }
		string FileName { get; set; }
		string AppName { get; set; }

		/// <summary>
		/// As with ServerLastItems, this marks the untyped ArrayList's elements as ConnectParams
		/// for XML serialization.
		/// </summary>
		[XmlArrayItem("ConnectParams", typeof(ConnectParams))]
		ArrayList ConnectionList { get; set; }

		List<ConnectParams> RegisteredConnectionList { get; set; }
		int Version { get; set; }
		ICNSSwitcher Switcher { get; }
		CNSUIOptions GeneralPageOptions { get; set; }

		Dictionary<string, int> GetIconsList();
		void ApplyStyle(string StyleNum);
		void AddServerName(string server);
		void UpdateRegisteredParameters(ConnectParams param);
		ConnectParams GetKeyParameters(ConnectParams param);
		void Save();
		void AddRecentFile(string recent);
		void LoadDefaults(ICNSPLSettings plsettings);

		event DorleRia.General.UI.Help.HelpEventHandler HelpActivated;
		event EventHandler OnApplyFilter;
		event CNSExceptionEventHandler ExceptionRaised;

		/// <summary>
		/// The overloads differ only in how much they are given; the shorter ones leave the
		/// exception type and text to the implementer.
		/// </summary>
		void DoRaiseException(object sender, Exception ex, ExceptionTypes etype, string text);
		void DoRaiseException(object sender, Exception ex, ExceptionTypes etype);
		void DoRaiseException(object sender, Exception ex);
		void LoadFrom(string fileName);
		void SaveAs(string fileName);
	}
}
