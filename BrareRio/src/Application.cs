/*
 * Application is one lazily created object that the whole add-in shares through instance(). It
 * keeps the registered plug-ins and a stack of documents: callers push a document before their
 * work and pop it afterwards, and RevitDocument reads the top of the stack. Document switches are
 * passed on to the plug-ins. Each log call writes one line, tagged with its level, to standard
 * error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BrareRio
{
    /// <summary>
    /// The add-in's central object: its log, the registered plug-ins, and the stack of documents
    /// that the running command or updater works on.
    /// </summary>
    public sealed class Application
    {
        /// <summary>
        /// Created on the first call to instance(); after that every caller gets this same object,
        /// with its plug-in list and document stack.
        /// </summary>
        private static Application s_instance = null;

        private readonly List<ApplicationPlugin> m_plugins = new List<ApplicationPlugin>();
        /// <summary>
        /// A stack lets nested work restore the outer document: push A, then push B, and
        /// RevitDocument is B; one pop makes it A again. Each push needs its own matching pop.
        /// </summary>
        private readonly Stack<Document> m_documentContext = new Stack<Document>();

        private Application()
        {
        }

        public static Application instance()
        {
            if (s_instance == null)
                s_instance = new Application();

            return s_instance;
        }

        /// <summary>The document of the innermost running command or updater, or null.</summary>
        public Document RevitDocument
        {
            get { return m_documentContext.Count > 0 ? m_documentContext.Peek() : null; }
        }

        public void pushRevitDocumentContext(Document document)
        {
            m_documentContext.Push(document);
        }

        public void popRevitDocumentContext()
        {
            // Popping an empty stack does nothing, where Stack.Pop would throw
            // InvalidOperationException, so an extra pop just leaves the stack empty.
            if (m_documentContext.Count > 0)
                m_documentContext.Pop();
        }

        public void addPlugin(ApplicationPlugin plugin)
        {
            // Registering the same plug-in twice keeps only one entry. Contains compares with
            // Equals, which is reference equality unless the plug-in class overrides it.
            if (!m_plugins.Contains(plugin))
                m_plugins.Add(plugin);
        }

        /// <summary>Tells every plug-in that the given document is now the active one.</summary>
        internal void onDocumentSwitched(UIApplication uiApp, Document document)
        {
            // Plug-ins are told in the order they were added.
            foreach (ApplicationPlugin plugin in m_plugins)
                plugin.subOnDocumentSwitched(uiApp, document);
        }

        public void logMessage(string message)
        {
            log("MESSAGE", message);
        }

        public void logWarning(string message)
        {
            log("WARNING", message);
        }

        public void logWarning(string message, object item)
        {
            log("WARNING", message + " " + describe(item));
        }

        public void logError(string message)
        {
            log("ERROR", message);
        }

        public void logError(string message, Exception exception)
        {
            // Concatenation uses the exception's ToString, which includes its type, message and
            // stack trace.
            log("ERROR", message + " " + exception);
        }

        public void logError(string message, object item)
        {
            log("ERROR", message + " " + describe(item));
        }

        public void logCritical(string message)
        {
            log("CRITICAL", message);
        }

        private static string describe(object item)
        {
            Element element = item as Element;
            // An element is written as its integer id and name, for example (element 42 "Wall").
            // Other values go through Convert.ToString, which turns null into an empty string.
            return element != null ? string.Format("(element {0} \"{1}\")", element.Id.IntegerValue, element.Name) : Convert.ToString(item);
        }

        private static void log(string level, string message)
        {
            Console.Error.WriteLine("[BiMTOOLS] {0}: {1}", level, message);
        }
    }

    /// <summary>A part of the add-in that the application tells about document switches.</summary>
    public abstract class ApplicationPlugin
    {
        protected ApplicationPlugin()
        {
            // GetType() gives the derived plug-in's type, so this is the folder of that plug-in's
            // assembly, not of this base class's assembly.
            BasePath = Path.GetDirectoryName(GetType().Assembly.Location);
        }

        /// <summary>The folder of the plug-in's assembly.</summary>
        public string BasePath { get; private set; }

        public virtual void subOnDocumentSwitched(UIApplication uiApp, Document doc)
        {
        }
    }

    public static class CurrentProcess
    {
        public static class Information
        {
            public static bool Is64Bit()
            {
                // This tells whether the process runs as 64-bit, not whether the operating system
                // is 64-bit.
                return Environment.Is64BitProcess;
            }
        }
    }
}
