using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Filter;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// The meaning of stateCode is defined by the implementer that raises StateChanged.
	/// </summary>
	/// <summary>
	/// Supplies the registered connection list on demand; implementations hold it through the
	/// RegisteredListHandler property.
	/// </summary>
	public delegate System.Collections.Generic.List<ConnectParams> InitRegisteredListHandler();

	/// <summary>
	/// Interface to handle Compare
	/// </summary>
	public interface ISchemaCompare 
	{
		bool NewProject();

		void ShowAbout();

		/// <summary>
		/// Read and write property, so implementations have to accept assignment and not only
		/// report state.
		/// </summary>
		bool CheckedAll 
		{
			get;
			set;
		}

		void Exit();
		
		void RefreshData();

		bool Synchronize();

		void Open(String filename);

		void ShowOptionsDialog();

		void PrepareMenuForTOAD();

		/// <summary>
		/// Fills a DevExpress bar container with recent entries; the bool result is left to the
		/// implementation.
		/// </summary>
		bool RecreateRecentList(BarLinkContainerItem item);

		void MakeSnapshot();

		bool Save();

		bool SaveAs(String file);

		SchemaCompareBase.FilterSchema Filter
		{
			get;
		}
		
		string FileName
		{
			get;
		}

		bool IsProjectModified
		{
			get;
		}

		void PageSetup();

		void PrintPreview();

		void Print();

		void ScriptWiward();

		event StateEventHandler StateChanged;
		
		DBInd DBIndex
		{
			get;
		}

		DorleRia.General.UI.Filter.IFilterPanel FilteredPanel
		{
			get;
			set;
		}


		CNSParameters LinkParameters
		{
			get;
			set;
		}

		InitRegisteredListHandler RegisteredListHandler
		{
			get;
			set;
		}

		TOADSettingsMethodInvoker UpdateTOADSettings
		{
			get;
			set;
		}
	}
}
