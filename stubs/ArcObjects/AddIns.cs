// Stand-in for the GIS host's API (ESRI.ArcGIS.Desktop.AddIns): the add-in button and entry point
// base classes. The host reaches them through ICommand and IExtension, as the real host does.
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;

namespace ESRI.ArcGIS.SystemUI
{
    /// <summary>What the host calls on a toolbar command: Enabled is asked on every update.</summary>
    public interface ICommand
    {
        bool Enabled { get; }
        void OnClick();
    }
}

namespace ESRI.ArcGIS.Desktop.AddIns
{
    public abstract class Button : ICommand
    {
        public bool Enabled { get; set; } = true;

        protected virtual void OnClick() { }
        protected virtual void OnUpdate() { }

        void ICommand.OnClick() { OnClick(); }
        bool ICommand.Enabled { get { OnUpdate(); return Enabled; } }
    }

    public abstract class AddInEntryPoint : IExtension
    {
        protected abstract bool Initialize(object hook);
        protected abstract void Shutdown();

        void IExtension.Startup(ref object initializationData) { Initialize(initializationData); }
        void IExtension.Shutdown() { Shutdown(); }
    }

    /// <summary>Marks the add-in's entry point class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute { }
}
