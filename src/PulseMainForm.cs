using System.Windows.Forms;

namespace Agilent.SA.Pulse
{
    /// <summary>
    /// Main window: initializes the pulse application with the first argument as the measurement
    /// name, starts it when shown and stops it when closed.
    /// </summary>
    public class PulseMainForm : Form
    {
        public PulseMainForm(string[] args)
        {
            PulseApplication = new PulseApplication();
            PulseApplication.Initialize(null, args.Length > 0 ? args[0] : null);
            Text = PulseApplication.ApplicationName + " - " + PulseApplication.SelectedMeasurement.Name;
            Load += (sender, e) => PulseApplication.Start();
            FormClosed += (sender, e) => PulseApplication.Stop();
        }

        /// <summary>
        /// The application this window runs.
        /// </summary>
        public PulseApplication PulseApplication { get; private set; }
    }
}
