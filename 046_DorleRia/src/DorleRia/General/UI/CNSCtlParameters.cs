/*
 * Holds the settings the compare editors need before they are configured: the assembly whose name
 * is passed to them, the default syntax language and an optional language-definition stream. The
 * virtual properties only read and write the three fields, and a subclass may override them.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using DorleRia.General.SysInterfaces;
using System.Reflection;

namespace DorleRia.General.UI
{
	public class CNSCtlParameters : ICNSCtlParameters
	{
		private SyntaxLanguages.Language m_synlanguageDefault = SyntaxLanguages.Language.Plain;
		private Assembly m_asmbInstance = null;
		private System.IO.Stream m_ToadLanguageStream;

		#region ControlParameters INTERFACE Member

		public virtual Assembly InstanceAssembly
		{
			get
			{
				return m_asmbInstance;
			}
			set
			{
				m_asmbInstance = value;
			}
		}

		public virtual SyntaxLanguages.Language DefaultSynLanguage
		{
			get
			{
				return m_synlanguageDefault;
			}
			set
			{
				m_synlanguageDefault = value;
			}
		}

		public virtual System.IO.Stream ToadLanguageStream
		{
			get
			{
				return m_ToadLanguageStream;
			}
			set
			{
				m_ToadLanguageStream = value;
			}
		}

		#endregion
	}
}
