/*
 * Registers the help topics for this product variant. A lazily created singleton of the subclass
 * is exposed through a static property that hides the base one. The FillTopics override adds
 * context keys that map each screen to a topic number inside one compiled help file. The base list
 * is filled first and this list is added after it, so lookups through Topics see both sets.
 */
using DorleRia.General.UI.Help;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for CNS2HelpSystem.
	/// </summary>
    public class CNS2HelpSystem : HelpSystem
	{		
        /// <summary>
        /// Hides the inherited Instance with new, so callers get this subclass only when they reach
        /// it through the CNS2HelpSystem type. The backing m_Instance is not declared in this
        /// class. The object is built on the first read, and the same one is returned on every
        /// later read.
        /// </summary>
        public static new HelpSystem Instance
		{
			get
			{
                if (m_Instance == null)
                {
                    m_Instance = new CNS2HelpSystem();
                }

                return m_Instance;
			}
		} 
		
		#region List of Topics
		protected override void FillTopics()
		{
            base.FillTopics();
            // Each entry pairs a key string with a topic number, the help file name and a caption.
            // Several screens share a caption but keep separate numbers, such as Set connection
            // page at 235 and at 227.
            this.Topics.Add("EE2AC9CC-3995-4205-8247-3BE7F1265D4A", new HelpItem("206", "TS340.chm", "Schema compare main"));
            this.Topics.Add("80F9BF03-8A18-4c5a-B1AA-03A114C92B94", new HelpItem("204", "TS340.chm", "Snapshot creation"));
            this.Topics.Add("8A79EE4B-D180-409d-BE47-D0A482FF995E", new HelpItem("220", "TS340.chm", "New project"));
            this.Topics.Add("E19A3356-C807-49f9-AF7C-384E1FD63DB9", new HelpItem("219", "TS340.chm", "Synch direction page"));
            this.Topics.Add("779EEB94-4BD1-40ca-9D9E-74BD32248970", new HelpItem("222", "TS340.chm", "Schema Compare options"));
            this.Topics.Add("E7A9A14A-4223-44a6-9045-9653E0535D48", new HelpItem("235", "TS340.chm", "Set connection page"));
            this.Topics.Add("4CB0D293-D49A-4fed-BDDB-1D5B5A954BE1", new HelpItem("242", "TS340.chm", "Select objects page"));
            this.Topics.Add("665A152D-1BD2-405b-AD12-A01B4A86D8C7", new HelpItem("237", "TS340.chm", "Review objects page"));
            this.Topics.Add("EB4E15C3-436C-4b59-B38F-AE9BD8DD354D", new HelpItem("243", "TS340.chm", "Save project page"));
            this.Topics.Add("22AF7238-E6CF-4609-B14A-A6AA23B3B4E3", new HelpItem("240", "TS340.chm", "Monitor progress page"));
            this.Topics.Add("5F659A2F-5342-4904-A383-C310828BF884", new HelpItem("238", "TS340.chm", "Resolve conflicts page"));
            this.Topics.Add("CF7168FD-5F9D-4dbd-BE78-3C6C8A24309F", new HelpItem("241", "TS340.chm", "Finish page"));
            this.Topics.Add("4989DD45-85C5-4a82-B288-03245356E15D", new HelpItem("239", "TS340.chm", "Execution options page"));
            this.Topics.Add("90F9FFEE-1603-417c-BBE6-CEC587626F88", new HelpItem("236", "TS340.chm", "Customize migration page"));
            // This key maps to topic 238, the same number as the earlier Resolve conflicts entry,
            // so two keys open one topic.
            this.Topics.Add("7250CC47-C735-4748-846B-2541FC36E250", new HelpItem("238", "TS340.chm", "Resolve conflicts page"));
            this.Topics.Add("47F3E6B9-E355-4b5d-A3E7-048924271919", new HelpItem("227", "TS340.chm", "Set connection page"));
            this.Topics.Add("29007EE0-5BBA-40e3-B41F-EDDACEBB3BA1", new HelpItem("229", "TS340.chm", "Review objects page"));
            this.Topics.Add("0ECEFFA5-A217-42ab-8CCF-B2AA5E6F9C5F", new HelpItem("232", "TS340.chm", "Monitor progress page"));
            this.Topics.Add("8F01497B-05C0-4f2a-8660-D61DD8CAB7DF", new HelpItem("230", "TS340.chm", "Resolve conflicts page"));
            this.Topics.Add("677F2D12-F667-48a6-96D4-9EE482EEB9BA", new HelpItem("231", "TS340.chm", "Execution options page"));
            this.Topics.Add("A84DF384-3D94-4b64-B936-436573415CAD", new HelpItem("228", "TS340.chm", "Customize migration page"));
            this.Topics.Add("FC67F207-BA1B-444a-95AB-6A01CBB74ABA", new HelpItem("234", "TS340.chm", "comparison report page"));
            this.Topics.Add("43AB9230-B466-4a2e-AEBC-AC681C6A0383", new HelpItem("233", "TS340.chm", "Finish page"));
        }

		#endregion
	}
}
