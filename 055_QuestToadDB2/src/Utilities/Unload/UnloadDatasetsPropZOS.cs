/*
 * Holds the output and punch template names for an unload, taking the starting output template
 * from the shared load/unload settings. It also builds, on demand, a list of dataset templates for
 * the connection.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadDatasetsPropZos : DB2BaseUtilObject
   {
      private readonly LoadUnloadSettingsZOS m_settings;

      /// <summary>
      /// Falls back to QCUNLDDN only when the stored template is null; an empty stored name is kept
      /// as it is.
      /// </summary>
      public UnloadDatasetsPropZos(IConnection connection)
      {
         Connection = connection;

         m_settings = DB2Settings.Instance.ZOSSettings.LoadUnloadSettings;

         if (m_settings.UnloadTemplate == null)
         {
            OutputTemplate = "QCUNLDDN";
         }
         else
         {
            OutputTemplate = m_settings.UnloadTemplate;
         }
      }

      [GlobalizedCategory(" Templates")]
      [GlobalizedName("Unload output")]
      [GlobalizedDescription("Keyword: UNLDDN")]
      [PropertyEditorType(typeof(TemplateSelectionControl))]
      [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
      [PropertyOrder(0)]
      public string OutputTemplate
      {
         get;
         set;
      }

      [GlobalizedCategory(" Templates")]
      [GlobalizedName("Load control output")]
      [GlobalizedDescription("Keyword: PUNCHDDN")]
      [PropertyEditorType(typeof(TemplateSelectionControl))]
      [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
      [PropertyOrder(1)]
      public string PunchTemplate
      {
         get;
         set;
      }


      /// <summary>
      /// Kept out of the grid and out of XML serialization. Each read builds a fresh list named
      /// from the connection's type TRL location plus ZOSTEMPLATES, so Connection must be set
      /// before it is read.
      /// </summary>
      [Browsable(false)]
      [XmlIgnore]
      public ITrl TemplateList
      {
         get
         {
            var trl = Connection.TypeTrl;
            var trlName = trl.Location + "ZOSTEMPLATES";

            var dstl = new Trl.DatasetTemplate.DatasetTemplateListTrl(trlName, Connection);

            return dstl;
         }
      }
   }
}
