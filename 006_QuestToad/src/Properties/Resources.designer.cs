using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Quest.Toad.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Quest.Toad.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string EditCatalogEntryDescription
        {
            get
            {
                return ResourceManager.GetString("EditCatalogEntryDescription", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap green_arrow_right
        {
            get
            {
                object obj = ResourceManager.GetObject("green-arrow-right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ImportProfileDescription
        {
            get
            {
                return ResourceManager.GetString("ImportProfileDescription", resourceCulture);
            }
        }

        internal static string ManualConfigurationDescription
        {
            get
            {
                return ResourceManager.GetString("ManualConfigurationDescription", resourceCulture);
            }
        }
        
        internal static string RemoveCatalogEntryDescription
        {
            get
            {
                return ResourceManager.GetString("RemoveCatalogEntryDescription", resourceCulture);
            }
        }
    }
}
