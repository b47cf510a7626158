using System;
using System.Xml.XPath;
using System.Diagnostics;

using Core.solmeren.com;
using Core.solmeren.state.manager;

namespace Core.solmeren.state.application
{
    /// <summary>
    /// Represents a Microsoft Windows Explorer instance.
    /// </summary>
    class ExplorerApplication : LocalApplication
    {

        public ExplorerApplication(Process process)
            : base(process)
        {
        }

        public override void eventFromStateManager(ApplicationEvent e)
        {
            throw new Exception("The method or operation is not implemented."); 
        }

        public override Process getProcess()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void end()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void start()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public override String FriendlyApplicationName { get { return "File Explorer"; } }
    }
}
