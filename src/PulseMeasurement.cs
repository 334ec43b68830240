using Agilent.SA.Application;
using Xsa.Measurement.Core;

namespace Agilent.SA.Measurements.Pulse
{
    /// <summary>
    /// The pulse measurement that PulseApplication creates and makes known.
    /// </summary>
    public class PulseMeasurement : MeasurementBase
    {
        public PulseMeasurement(string name, ApplicationBase app, MeasConfig config)
            : base(name, app, config)
        {
        }
    }
}
