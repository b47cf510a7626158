using System;
using System.Windows.Forms;
using Core.solmeren;

namespace SOLMEREN
{
    /// <summary>
    /// The client's start: the Frontend form, with an .aml file or an abcp: link as its argument.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            log4net.Config.BasicConfigurator.Configure();
            Application.Run(new Frontend());
        }
    }
}
