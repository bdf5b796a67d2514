namespace OliviaAddIn.Properties
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed resource class for looking up the add-in images.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("OliviaAddIn.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap areas
        {
            get { return (Bitmap)ResourceManager.GetObject("areas", resourceCulture); }
        }

        internal static Bitmap Asset_tracking_and_management
        {
            get { return (Bitmap)ResourceManager.GetObject("Asset-tracking-and-management", resourceCulture); }
        }

        internal static Bitmap back
        {
            get { return (Bitmap)ResourceManager.GetObject("back", resourceCulture); }
        }

        internal static Bitmap barridomec
        {
            get { return (Bitmap)ResourceManager.GetObject("barridomec", resourceCulture); }
        }

        internal static Bitmap camion_de_basura_tsr_6000
        {
            get { return (Bitmap)ResourceManager.GetObject("camion-de-basura-tsr-6000", resourceCulture); }
        }

        internal static Bitmap carrito
        {
            get { return (Bitmap)ResourceManager.GetObject("carrito", resourceCulture); }
        }

        internal static Bitmap CLEANAIR_5_front
        {
            get { return (Bitmap)ResourceManager.GetObject("CLEANAIR-5-front", resourceCulture); }
        }

        internal static Bitmap clock1
        {
            get { return (Bitmap)ResourceManager.GetObject("clock1", resourceCulture); }
        }

        internal static Bitmap clock2
        {
            get { return (Bitmap)ResourceManager.GetObject("clock2", resourceCulture); }
        }

        internal static Bitmap contenedor
        {
            get { return (Bitmap)ResourceManager.GetObject("contenedor", resourceCulture); }
        }

        internal static Bitmap document_open_data
        {
            get { return (Bitmap)ResourceManager.GetObject("document-open-data", resourceCulture); }
        }

        internal static Bitmap documentinfo
        {
            get { return (Bitmap)ResourceManager.GetObject("documentinfo", resourceCulture); }
        }

        internal static Bitmap electrical_sensor1600
        {
            get { return (Bitmap)ResourceManager.GetObject("electrical_sensor1600", resourceCulture); }
        }

        internal static Bitmap folder_gdb
        {
            get { return (Bitmap)ResourceManager.GetObject("folder-gdb", resourceCulture); }
        }

        internal static Bitmap folder_important
        {
            get { return (Bitmap)ResourceManager.GetObject("folder-important", resourceCulture); }
        }

        internal static Bitmap folder_nw
        {
            get { return (Bitmap)ResourceManager.GetObject("folder-nw", resourceCulture); }
        }

        internal static Bitmap garden
        {
            get { return (Bitmap)ResourceManager.GetObject("garden", resourceCulture); }
        }

        internal static Bitmap mapa
        {
            get { return (Bitmap)ResourceManager.GetObject("mapa", resourceCulture); }
        }

        internal static Bitmap parquimetro
        {
            get { return (Bitmap)ResourceManager.GetObject("parquimetro", resourceCulture); }
        }

        internal static Bitmap plan
        {
            get { return (Bitmap)ResourceManager.GetObject("plan", resourceCulture); }
        }

        internal static Bitmap play
        {
            get { return (Bitmap)ResourceManager.GetObject("play", resourceCulture); }
        }

        internal static Bitmap restr
        {
            get { return (Bitmap)ResourceManager.GetObject("restr", resourceCulture); }
        }

        internal static Bitmap restricc
        {
            get { return (Bitmap)ResourceManager.GetObject("restricc", resourceCulture); }
        }

        internal static Bitmap sand
        {
            get { return (Bitmap)ResourceManager.GetObject("sand", resourceCulture); }
        }

        internal static Bitmap save
        {
            get { return (Bitmap)ResourceManager.GetObject("save", resourceCulture); }
        }

        internal static Bitmap system_help
        {
            get { return (Bitmap)ResourceManager.GetObject("system-help", resourceCulture); }
        }

        internal static Bitmap Wooden_Map
        {
            get { return (Bitmap)ResourceManager.GetObject("Wooden-Map", resourceCulture); }
        }
    }
}
