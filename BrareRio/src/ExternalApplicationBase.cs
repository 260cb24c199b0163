using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace BrareRio
{
    /// <summary>
    /// Base of the add-in's application class: keeps the host's application and the add-in folder,
    /// loads the add-in assemblies and runs their initializers, and tells the plug-ins when the
    /// active document changes.
    /// </summary>
    public abstract class ExternalApplicationBase : IExternalApplication
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetDllDirectoryW(string lpPathName);

        private Document m_activeDocument = null;

        /// <summary>The folder of the add-in's assembly.</summary>
        protected string BasePath { get; private set; }

        protected UIControlledApplication RevitUiApplication { get; private set; }

        public Result OnStartup(UIControlledApplication application)
        {
            RevitUiApplication = application;
            BasePath = Path.GetDirectoryName(GetType().Assembly.Location);
            application.ViewActivated += onViewActivated;
            try
            {
                return subOnStartup();
            }
            catch (Exception ex)
            {
                Application.instance().logError("ExternalApplicationBase.OnStartup: Unexpected exception.", ex);
                return Result.Failed;
            }
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            application.ViewActivated -= onViewActivated;
            return Result.Succeeded;
        }

        protected abstract Result subOnStartup();

        /// <summary>Resolves the add-in's assemblies from the given folder.</summary>
        protected void registerAssemblyResolver(string path)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = Path.Combine(path, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        /// <summary>
        /// Puts the folder on the native library search path; null resets it. Only Windows has
        /// such a path: elsewhere there is nothing to set.
        /// </summary>
        protected bool SetDllDirectory(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return true;
            return SetDllDirectoryW(path);
        }

        /// <summary>Loads the assembly and runs each initializer it holds.</summary>
        protected void loadAndInitAssembly(string path)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(path);
                foreach (Type type in assembly.GetTypes().Where(t => typeof(IAssemblyInitializer).IsAssignableFrom(t) && !t.IsAbstract))
                    ((IAssemblyInitializer)Activator.CreateInstance(type)).onAssemblyLoaded(RevitUiApplication);
            }
            catch (Exception ex)
            {
                Application.instance().logError("ExternalApplicationBase: Failed to load and initialize " + path + ".", ex);
            }
        }

        protected bool createRibbonTab(string name)
        {
            try
            {
                RevitUiApplication.CreateRibbonTab(name);
                return true;
            }
            catch (Exception ex)
            {
                Application.instance().logError("ExternalApplicationBase: Failed to create the ribbon tab " + name + ".", ex);
                return false;
            }
        }

        private void onViewActivated(object sender, ViewActivatedEventArgs args)
        {
            if (args.Document == m_activeDocument)
                return;
            m_activeDocument = args.Document;
            Application.instance().onDocumentSwitched(sender as UIApplication, args.Document);
        }
    }

    /// <summary>Base of an assembly's initializer, which the loader runs once the assembly is loaded.</summary>
    public abstract class AssemblyInitializerBase : IAssemblyInitializer
    {
        void IAssemblyInitializer.onAssemblyLoaded(UIControlledApplication application)
        {
            subOnAssemblyLoaded(application);
        }

        protected abstract void subOnAssemblyLoaded(UIControlledApplication application);
    }
}
