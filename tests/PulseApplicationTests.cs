/*
 * Tests PulseApplication against the stub framework. A helper builds an application and
 * initializes it for the measurement "PULS". Each test then reads back what the stubs recorded:
 * data dictionary entries and factories, the SCPI tree, the sharing table, the dependency resolver
 * and the Running and corrections flags. The window test runs the assembly's entry point and
 * closes the form from the first Idle event, so that the message loop ends and the test can
 * continue.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Pulse;
using Agilent.SA.Types;
using Xunit;

namespace Pulse.Tests
{
    /// <summary>
    /// One test a job of the pulse application, through the classes the framework loads.
    /// </summary>
    public class PulseApplicationTests
    {
        private static PulseApplication Initialized()
        {
            PulseApplication app = new PulseApplication();
            app.Initialize(null, "PULS");
            return app;
        }

        [Fact]
        public void MainOpensWindowTitledWithFallbackMeasurementStartedUntilClosed()
        {
            PulseMainForm shown = null;
            bool runningWhileShown = false;
            EventHandler onIdle = null;
            // The handler removes itself from Idle first, so it acts only once; onIdle is set to
            // null beforehand so that the lambda can refer to itself.
            onIdle = (sender, e) =>
            {
                Application.Idle -= onIdle;
                shown = (PulseMainForm)Application.OpenForms[0];
                runningWhileShown = shown.PulseApplication.Running;
                // Running is read before closing because closing raises FormClosed, which calls
                // Stop; the later assertion expects it false.
                shown.Close();
            };
            Application.Idle += onIdle;
            // "XYZ" names no known measurement, so SetDefaultOrSelectedMeasurement falls back to
            // the measurement it is passed, and the expected title ends in "PULS".
            typeof(PulseMainForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "XYZ" } });
            Assert.Equal("Pulse2 - PULS", shown.Text);
            Assert.True(runningWhileShown);
            Assert.False(shown.PulseApplication.Running);
        }

        [Fact]
        public void InitializeSelectsPulseAndConfiguresSharingTriggerAndResolver()
        {
            // OpenExeConfiguration reads the assembly path plus ".config", so AssemblySettings
            // finds ApplicationVersion 7.1; the expected relation key is "Pulse." followed by that
            // value.
            File.WriteAllText(typeof(PulseApplication).Assembly.Location + ".config",
                "<configuration><appSettings><add key=\"ApplicationVersion\" value=\"7.1\" /></appSettings></configuration>");
            PulseApplication app = Initialized();
            Assert.Equal("PULS", app.SelectedMeasurement.Name);
            Assert.Equal("Pulse.7.1", app.SelectedMeasurement.RelationKey);
            // The stub's ExtMixerIsLicensed is always false, so external mixing is expected to be
            // off.
            Assert.False(app.SelectedMeasurement.Config.SupportExternalMixing);
            Assert.Equal("[:SENSe]:POWer[:RF]:MW:PATH", StateSharing.Table["Microwave Path Control"].Scpi);
            // StateFactoryManager.Add appends every factory whatever its register flag, so exactly
            // one added factory is expected.
            Assert.IsType<ModeTriggerParamFactory>(Assert.Single(app.DataDictionary.Factories));
            Assert.Equal(2, app.DependencyResolver.Count);
            Assert.True(app.DependencyResolver.Initialized);
        }

        [Fact]
        public void InitializeAddsInitPauseAndResumeCommands()
        {
            // A sequence comparison, so both the order of the two commands and the absence of any
            // other command are checked.
            Assert.Equal(new[] { ":INITiate:PAUSe", ":INITiate:RESume" }, Initialized().ScpiTree);
        }

        [Fact]
        public void StartLeavesOnlyPreampGainOnAndTurnsCorrectionsOnStopTurnsThemOff()
        {
            PulseApplication app = Initialized();
            app.Start();
            Assert.True(((IRelativeAmplitudeParameter)app.DataDictionary["ExtGainPreampDb"]).Enabled);
            foreach (string name in new[] { "ExtGainMsDb", "ExtGainBtsDb", "ExtGainMsLossDb", "ExtGainBtsLossDb" })
            {
                Assert.False(((IRelativeAmplitudeParameter)app.DataDictionary[name]).Enabled);
            }
            Assert.Equal(ExtGain.ExternalPreamp, ((IEnumParameter)app.DataDictionary["ExtGainEnum"]).Value);
            Assert.True(app.AmplitudeCorrectionsOn);
            Assert.True(app.Running);
            app.Stop();
            Assert.False(app.AmplitudeCorrectionsOn);
            Assert.False(app.Running);
        }

        [Fact]
        public void StartSkipsAbsentEntryAndEntryOfAnotherType()
        {
            PulseApplication app = Initialized();
            // A null entry and an entry of a different type must both be passed over by Start; the
            // other gains are still turned off and corrections still turned on.
            app.DataDictionary["ExtGainPreampDb"] = null;
            app.DataDictionary["ExtGainEnum"] = "not an enum parameter";
            app.Start();
            Assert.False(((IRelativeAmplitudeParameter)app.DataDictionary["ExtGainMsDb"]).Enabled);
            Assert.True(app.AmplitudeCorrectionsOn);
        }
    }
}
