// Stand-in for the analyzer framework that loads Pulse. The framework can't be had here, so this
// holds only the members Pulse calls, each keeping what the application hands it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Common.DR;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace Agilent.Sa.SystemBase
{
    public abstract class ApplicationMainBase
    {
        /// <summary>Creates the main form with the arguments and runs it.</summary>
        public static void DoMain<TMain, TForm>(string[] args) where TMain : ApplicationMainBase where TForm : Form
        {
            Application.Run((TForm)Activator.CreateInstance(typeof(TForm), new object[] { args }));
        }
    }
}

namespace Agilent.SA.Application
{
    public interface IApplicationInfo
    {
    }

    public class SharingInfo
    {
        public SharingInfo(string scpi)
        {
            Scpi = scpi;
        }

        public string Scpi { get; private set; }
    }

    /// <summary>Keeps a copy of the state sharing table an application configures.</summary>
    public static class StateSharing
    {
        public static Dictionary<string, SharingInfo> Table { get; private set; }

        public static void Configure(ApplicationBase app, Dictionary<string, SharingInfo> table)
        {
            Table = new Dictionary<string, SharingInfo>(table);
        }
    }

    public class ModeTriggerParamFactory
    {
        public ModeTriggerParamFactory(DataDictionary dictionary, ScpiExtender extender)
        {
        }
    }

    public class StateFactoryManager : IDisposable
    {
        private readonly DataDictionary _dictionary;

        public StateFactoryManager(DataDictionary dictionary, ScpiExtender extender)
        {
            _dictionary = dictionary;
        }

        public void Add(object factory, bool register)
        {
            _dictionary.Factories.Add(factory);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Base of an application that the framework loads, initializes, starts and stops.</summary>
    public class ApplicationBase
    {
        private readonly List<MeasurementBase> _knownMeasurements = new List<MeasurementBase>();
        protected Dictionary<string, SharingInfo> _sharingTable = new Dictionary<string, SharingInfo>();
        protected ScpiExtender _scpiExtender = new ScpiExtender();

        public string ApplicationName { get; set; }
        public int HelpContext { get; set; }
        public ScpiExtender ScpiExtender { get { return _scpiExtender; } }
        public DataDictionary DataDictionary { get; } = new DataDictionary();
        public DependencyResolver DependencyResolver { get; } = new DependencyResolver();
        public ScpiTree ScpiTree { get; } = new ScpiTree();
        public MeasurementBase SelectedMeasurement { get; private set; }
        public bool AmplitudeCorrectionsOn { get; private set; }
        public bool Running { get; private set; }

        /// <summary>Puts the external gain parameters into the data dictionary, then builds the SCPI tree.</summary>
        public virtual void Initialize(IApplicationInfo appInfo, string measName)
        {
            foreach (string name in new[] { "ExtGainPreampDb", "ExtGainMsDb", "ExtGainBtsDb", "ExtGainMsLossDb", "ExtGainBtsLossDb" })
            {
                DataDictionary[name] = new RelativeAmplitudeParameter { Enabled = true };
            }
            DataDictionary["ExtGainEnum"] = new EnumParameter();
            AddScpi(ScpiTree);
        }

        public void Start()
        {
            DoStart();
        }

        public void Stop()
        {
            DoStop();
        }

        protected void AddMeasurement(MeasurementBase meas)
        {
            _knownMeasurements.Add(meas);
        }

        /// <summary>Selects the known measurement named measName, else meas.</summary>
        protected void SetDefaultOrSelectedMeasurement(MeasurementBase meas, string measName)
        {
            SelectedMeasurement = _knownMeasurements.Find(known => known.Name == measName) ?? meas;
        }

        protected virtual void AddScpi(ScpiTree theTree)
        {
        }

        protected void AddInitPauResCommands(ScpiTree theTree)
        {
            theTree.Add(":INITiate:PAUSe");
            theTree.Add(":INITiate:RESume");
        }

        protected virtual void DoStart()
        {
            Running = true;
        }

        protected virtual void DoStop()
        {
            Running = false;
        }

        protected void SetAmplitudeCorrectionStates(bool on)
        {
            AmplitudeCorrectionsOn = on;
        }
    }
}

namespace Keysight.SA.Data
{
    /// <summary>The application's parameters by name, and the factories registered with it.</summary>
    public class DataDictionary
    {
        private readonly Dictionary<string, object> _entries = new Dictionary<string, object>();

        public List<object> Factories { get; } = new List<object>();

        /// <summary>The entry of that name; null when there is none.</summary>
        public object this[string name]
        {
            get
            {
                _entries.TryGetValue(name, out object entry);
                return entry;
            }
            set
            {
                _entries[name] = value;
            }
        }
    }
}

namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiTree : List<string>
    {
    }

    public class ScpiExtender
    {
    }
}

namespace Xsa.Measurement.Core
{
    public class MeasConfig
    {
        public bool SupportExternalMixing { get; set; }
        public bool UseExtGainBtsMs { get; set; }
        public bool UseCFStep { get; set; }
        public bool SupportAmpcor { get; set; }
        public bool SupportAuxWB { get; set; }
    }
}

namespace Agilent.SA.InstInterfaces
{
    public interface IRelativeAmplitudeParameter
    {
        bool Enabled { get; set; }
    }

    public interface IEnumParameter
    {
        object Value { get; set; }
    }

    public class RelativeAmplitudeParameter : IRelativeAmplitudeParameter
    {
        public bool Enabled { get; set; }
    }

    public class EnumParameter : IEnumParameter
    {
        public object Value { get; set; }
    }
}

namespace Agilent.SA.Types
{
    public enum ExtGain
    {
        ExternalPreamp
    }
}

namespace Agilent.SA.Utils
{
    /// <summary>The appSettings of the calling assembly's .config file.</summary>
    public class AssemblySettings
    {
        /// <summary>The setting of that key; empty when there is none.</summary>
        public string this[string key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(Assembly.GetCallingAssembly().Location).AppSettings.Settings[key];
                return setting == null ? "" : setting.Value;
            }
        }
    }

    public static class IoUtils
    {
        /// <summary>Licence check for external mixing: this stand-in always refuses.</summary>
        public static bool ExtMixerIsLicensed
        {
            get
            {
                return false;
            }
        }
    }
}

namespace Agilent.SA.Measurements
{
    public class MeasurementBase
    {
        public MeasurementBase(string name, ApplicationBase app, MeasConfig config)
        {
            Name = name;
            Config = config;
        }

        public string Name { get; private set; }
        public MeasConfig Config { get; private set; }
        public string RelationKey { get; private set; }

        public void ConstructRelationWithMac(string key)
        {
            RelationKey = key;
        }
    }

    public class CorrectionStateDepInfo : DepInfo
    {
        public CorrectionStateDepInfo(DataDictionary dictionary)
        {
        }
    }
}

namespace Common.DR
{
    public class DepInfo
    {
    }

    public class PureSuperiorDepInfo : DepInfo
    {
        public PureSuperiorDepInfo(DataDictionary dictionary, string name, bool superior)
        {
        }
    }

    public class DependencyResolver : List<DepInfo>
    {
        public bool Initialized { get; private set; }

        public void Init()
        {
            Initialized = true;
        }
    }
}
