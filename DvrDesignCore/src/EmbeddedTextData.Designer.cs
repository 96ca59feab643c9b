using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace DvrDesign.Core
{
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class EmbeddedTextData
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal EmbeddedTextData()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new ResourceManager("DvrDesign.Core.EmbeddedTextData", typeof(EmbeddedTextData).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string VRI_InfoFormaz_RischioBasso_rtf
        {
            get { return ResourceManager.GetString("VRI_InfoFormaz_RischioBasso_rtf", resourceCulture); }
        }

        internal static string VRI_InfoFormaz_RischioElevato_rtf
        {
            get { return ResourceManager.GetString("VRI_InfoFormaz_RischioElevato_rtf", resourceCulture); }
        }

        internal static string VRI_InfoFormaz_RischioMedio_rtf
        {
            get { return ResourceManager.GetString("VRI_InfoFormaz_RischioMedio_rtf", resourceCulture); }
        }
    }
}
