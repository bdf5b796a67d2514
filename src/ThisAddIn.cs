using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Output;
using OliviaAddIn.Internal;
using OliviaDef;

namespace OliviaAddIn
{
	/// <summary>
	/// Helper class to allow consumers to reference the AddIn.  
	/// </summary>
	internal static class ThisAddIn
	{
		internal static string Name
		{
			get { return "OLIVIA AddIn"; }
		}

        internal static string AddInID
        {
            get { return "{0718b3b3-5422-4d80-97ad-f72b18a3e476}"; }
        }

		internal static string Company
		{
			get { return "Raldeto Tecnología"; }
		}

		internal static string Version
		{
			get { return "1.1.0.7"; }
		}

		internal static string Description
		{
			get { return "Add-In de ArcMap para la herramienta de optimización de la limpieza viaria, OLIVIA."; }
		}

		internal static string Author
		{
			get { return "Raldeto Tecnología"; }
        }

        internal static string Date
		{
			get { return "10/12/2018"; }
		}

		/// <summary>
		/// A utility method to get UID from a string
		/// </summary>
		/// <param name="id">String</param>
		/// <returns>UID</returns>
		internal static UID ToUID(this string id)
		{
			// Wraps a class-ID string in an ArcObjects UID, as needed when looking items up by ID.
			UID uid = new UIDClass();
			uid.Value = id;
			return uid;
		}

		/// <summary>
		/// Unique Identifiers for AddIn items, e.g. a Button in a ribbon.
		/// </summary>
		internal class IDs
		{
			/// <summary>
			/// Unique id for the start button.
			/// </summary>
			internal static string ButtonInicio
			{
				get { return "Raldeto_Tecnología_OliviaAddIn_ButtonInicio"; }
			}
		}
	}

	/// <summary>
	/// This is a singleton class with static properties and methods to provide 
	/// easy access to the ArcMap application object and commonly used properties.
	/// </summary>
	internal static class ArcMap
	{
		private static IDocumentEvents_Event s_docEvent;
		private static IApplication s_app = null;

		/// <summary>
		/// The ArcMap application object
		/// </summary>
		/// <value>The application.</value>
		public static IApplication Application
		{
			// Resolved lazily and cached on first use. If no hook is registered yet, this returns
			// null and tries again on the next call.
			get
			{
				//The application object is obtained from the hook of the AddInStartupObject that hosts the AddIn.
				if (null == s_app)
					s_app = AddInStartupObject.GetHook<IMxApplication>() as IApplication;

				return s_app;
			}
		}

		/// <summary>
		/// The current MxDocument
		/// </summary>
		/// <value>The document.</value>
		public static IMxDocument Document
		{
			get
			{
				// Null when the application hook is not available, rather than throwing.
				if (Application != null)
					return Application.Document as IMxDocument;
				else
					return null;
			}
		}

		/// <summary>
		/// The ArcMap application object as a IMxApplication object.
		/// </summary>
		/// <value>The this application.</value>
		public static IMxApplication ThisApplication
		{
			get
			{
				return Application as IMxApplication;
			}
		}

		/// <summary>
		/// Gets the dockable window manager.
		/// </summary>
		/// <value>The dockable window manager.</value>
		public static IDockableWindowManager DockableWindowManager
		{
			get
			{
				return Application as IDockableWindowManager;
			}
		}


		/// <summary>
		/// The document events for the current document.
		/// </summary>
		/// <value>The events.</value>
		public static IDocumentEvents_Event Events
		{
			get
			{
				// Re-reads the current document on every access, so a newly opened document's
				// events are returned.
				s_docEvent = Document as IDocumentEvents_Event;
				return s_docEvent;
			}
		}
	}
}

namespace OliviaAddIn.Internal
{
	/// <summary>
	/// Entry point of the AddIn, keeps the hooks passed by the host application.
	/// </summary>
	[DebuggerNonUserCode]
	[StartupObject]
	public sealed class AddInStartupObject : AddInEntryPoint
	{
		/// <summary>
		/// The first instance to initialize becomes the shared holder; later instances only add
		/// their hooks to it.
		/// </summary>
		private static AddInStartupObject _sAddInHostManager;
		private List<object> m_addinHooks = null;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public AddInStartupObject()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool Initialize(object hook)
		{
			// Only the first instance returns true. Duplicate hooks are not added twice.
			bool createSingleton = _sAddInHostManager == null;
			if (createSingleton)
			{
				_sAddInHostManager = this;
				m_addinHooks = new List<object>();
				m_addinHooks.Add(hook);
			}
			else if (!_sAddInHostManager.m_addinHooks.Contains(hook))
				_sAddInHostManager.m_addinHooks.Add(hook);

			return createSingleton;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void Shutdown()
		{
			// Clears the static holder so a later Initialize starts a new hook list.
			_sAddInHostManager = null;
			m_addinHooks = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static T GetHook<T>() where T : class
		{
			if (_sAddInHostManager != null)
			{
				foreach (object o in _sAddInHostManager.m_addinHooks)
				{
					if (o is T)
						return o as T;
				}
			}

			return default(T);
		}

		public static AddInStartupObject GetThis()
		{
			return _sAddInHostManager;
		}
	}
}
