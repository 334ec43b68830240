using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Xsa.Measurement.Core;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Pulse;
using Agilent.SA.Types;
using Common.DR;

namespace Agilent.SA.Pulse
{
    /// <summary>
    /// Application shell for the pulse measurement; Initialize must run after construction, before
    /// any start or stop.
    /// </summary>
    public class PulseApplication : ApplicationBase
    {
        public PulseApplication()
        {
            ApplicationName = "Pulse2";

            HelpContext = 0;
        }

        /// <summary>
        /// This method should be called after construction
        /// </summary>
        /// <param name="appInfo">Framework services</param>
        /// <param name="measName">Name of the measurement that we should initialize to/default as</param>
        public override void Initialize(IApplicationInfo appInfo, string measName)
        {
            base.Initialize(appInfo, measName);

            //Determine what behavior should be used
            MeasConfig measConfig = new MeasConfig()
            {
                SupportExternalMixing = Utils.IoUtils.ExtMixerIsLicensed,
                UseExtGainBtsMs = false,  // Set to true if the measurement should support SignalPathLoss
                UseCFStep = false,        // Set to true if this measurement should support CFStep
                SupportAmpcor = true,     // If true, this measurement will support Ampcorrecton state
                SupportAuxWB = true       // If true, this measurement will support AuxWB
            } ;

            // Create the measurement
            PulseMeasurement PulsMeasObj = new PulseMeasurement("PULS", this, measConfig);

            // Construct relation with Mac
            AssemblySettings assemblySettings = new AssemblySettings();
            // Reads the version from assembly settings so the relation key is "Pulse." followed by
            // that value; an empty setting leaves the key as just "Pulse.".
            string version = assemblySettings["ApplicationVersion"];            
            PulsMeasObj.ConstructRelationWithMac("Pulse." + version);

            // Make the measurement known to the application
            AddMeasurement(PulsMeasObj);

            // Select the selected measurement if that is known, otherwise default to the pulse measurement
            SetDefaultOrSelectedMeasurement(PulsMeasObj, measName);
            // Configure state sharing

            //The names here are generally either a DataDictionary name, where the data dictionary name is equal
            //To the equivalent scpi name, OR maybe the data dictionary name with "Enum" or "Parameter"
            //If you are unsure, a trick you can do is an optional argument to the StateSharing.Configure
            //In the call below (first argument is the SA application, second one this dictionary).  Note that
            //You shouldn't try to access state sharing's DataDictionary field, but you can use either the ShowNames
            //or ShowScpi.  Here's an example:  StateSharing.ShowScpi();
            _sharingTable.Add("Microwave Path Control", new SharingInfo("[:SENSe]:POWer[:RF]:MW:PATH"));

            // Must follow the table entries above, since Configure receives the finished table;
            // entries added after this call are not passed in.
            StateSharing.Configure(this, _sharingTable);

            //Always call this last.
            using (StateFactoryManager manager = new StateFactoryManager(DataDictionary, base.ScpiExtender))
            {
                // Trigger parameters are registered inside the using block so the manager is
                // disposed once registration is done, before the dependency resolver is built.
                manager.Add(new ModeTriggerParamFactory(DataDictionary, _scpiExtender), true);
            }

            //Call this when all configuration is done.  Setting the measurement and such
            //Are not allowed to be changed after this function has been called.
            InitializeDependencyResolver();
        }

        protected override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            base.AddInitPauResCommands(theTree);
        }

        /// <summary>
        /// This is how we can add our measurement specific DR info to the already existant
        /// Set of DR.  You shouldn't ever add any DR information already added by
        /// The base application, though you will add a lot in here
        /// </summary>
        private void InitializeDependencyResolver()
        {
            // Measurement-specific entries only; anything the base application already added must
            // not be added again. Init runs last so both entries are included.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AmpcorTableEditorState", false));
            DependencyResolver.Add(new Measurements.CorrectionStateDepInfo(DataDictionary));
            DependencyResolver.Init();
        }

        /// <summary>
        /// Each parameter is looked up by name and skipped if absent or of another type, so start
        /// never throws on a missing entry.
        /// </summary>
        protected override void DoStart()
        {
            IRelativeAmplitudeParameter extGainPreampDb = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            if (extGainPreampDb != null)
            {
                // Only the preamp gain stays enabled; the four MS and BTS gain and loss settings
                // are disabled so no other external gain applies while this application runs.
                extGainPreampDb.Enabled = true;
            }
            IRelativeAmplitudeParameter extGainMsDb = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            if (extGainMsDb != null)
            {
                extGainMsDb.Enabled = false;
            }
            IRelativeAmplitudeParameter extGainBtsDb = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            if (extGainBtsDb != null)
            {
                extGainBtsDb.Enabled = false;
            }
            IRelativeAmplitudeParameter extGainMsLossDb = DataDictionary["ExtGainMsLossDb"] as IRelativeAmplitudeParameter;
            if (extGainMsLossDb != null)
            {
                extGainMsLossDb.Enabled = false;
            }
            IRelativeAmplitudeParameter extGainBtsLossDb = DataDictionary["ExtGainBtsLossDb"] as IRelativeAmplitudeParameter;
            if (extGainBtsLossDb != null)
            {
                extGainBtsLossDb.Enabled = false;
            }
            IEnumParameter extGainEnum = DataDictionary["ExtGainEnum"] as IEnumParameter;
            if (extGainEnum != null)
            {
                // Selects the preamp as the active external gain, matching the one setting left
                // enabled above.
                extGainEnum.Value = ExtGain.ExternalPreamp;
            }

            // Corrections are turned on before the base start, so they are already on by the time
            // the base start runs.
            SetAmplitudeCorrectionStates(true);
            base.DoStart();
        }


        protected override void DoStop()
        {
            // Mirrors DoStart: corrections are turned off before the base stop runs.
            SetAmplitudeCorrectionStates(false);
            base.DoStop();
        }

    }
}
