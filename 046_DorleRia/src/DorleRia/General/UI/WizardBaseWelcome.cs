// Own code: the welcome page of a compare-tool wizard.
namespace DorleRia.General.UI
{
    public class WizardBaseWelcome : WizardBaseSC
    {
        /// <summary>The picture on the left of a welcome page.</summary>
        public System.Drawing.Image LeftBackground
        {
            get { return BackgroundImage; }
            set { BackgroundImage = value; BackgroundImageLayout = System.Windows.Forms.ImageLayout.None; }
        }
    }
}
