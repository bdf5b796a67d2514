// Stand-in for the GIS host's API (ArcObjects esriSystem): class ids, variant arrays and the
// extension entry the host starts add-ins through. Plain objects, only the members the add-in calls.
namespace ESRI.ArcGIS.esriSystem
{
    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }

    public interface IVariantArray { }

    public class VarArrayClass : IVariantArray { }

    public interface ITrackCancel { }

    /// <summary>What the host calls on an extension (add-in entry points) at start and end.</summary>
    public interface IExtension
    {
        void Startup(ref object initializationData);
        void Shutdown();
    }
}
