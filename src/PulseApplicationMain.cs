using System;
using Agilent.Sa.SystemBase;
namespace Agilent.SA.Pulse
{
    // This class provides the Main entry point for the Application
    // The app is normally called through Framework.exe, only using the DoMain here to set the title or what-not.
    class PulseApplicationMain : ApplicationMainBase
    {
        /// <summary>
        /// Standard Main entry point called by the OS
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Hands startup to the base class with this type and the pulse main form; nothing
            // app-specific happens here.
            ApplicationMainBase.DoMain<PulseApplicationMain, PulseMainForm>(args);
        }
    }
}
