using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.SellaRex;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using RaltaLia.Windows.GuiComponents;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using SellaRexHost;
using FunctionType = RaltaLia.LVDacEms.LVEmsCommon.LVEmsDfig.FunctionType;
using QState = RaltaLia.LVDacEms.LVEmsCommon.LVEmsDfig.QState;

namespace SellaRex.Tests
{
	/// <summary>Runs the tests in the order of their names; the test that closes the window last.</summary>
	public class JobOrderer : ITestCaseOrderer
	{
		/// <summary>
		/// OrderBy on a bool puts false before true, so every test except
		/// Job09_Events_ClosingTheWindowSavesTheStateForTheHost sorts first, and ThenBy orders the
		/// rest by method name. For example, Job09_Events_RefreshAsksTheHostForData (key false)
		/// runs before the closing test (key true), even though its name sorts after it.
		/// </summary>
		public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
		{
			return testCases.OrderBy(t => t.TestMethod.Method.Name == nameof(JobTests.Job09_Events_ClosingTheWindowSavesTheStateForTheHost))
				.ThenBy(t => t.TestMethod.Method.Name);
		}
	}

	/// <summary>
	/// The jobs of the instrument, run against one instrument started as the host starts it, with the
	/// stand-in acquisition server and DAI on a loopback port.
	/// </summary>
	[Collection("Instrument")]
	[TestCaseOrderer("SellaRex.Tests.JobOrderer", "SellaRex.Tests")]
	public class JobTests
	{
		/// <summary>
		/// The collection fixture, shared by every test in the "Instrument" collection, so settings
		/// a test leaves behind are seen by the next test.
		/// </summary>
		private readonly InstrumentFixture f;

		public JobTests(InstrumentFixture fixture)
		{
			f = fixture;
		}

		/// <summary>
		/// The lambda reads the setting name from a[0] instead of capturing name, so it stays
		/// capture-free as Run requires.
		/// </summary>
		private object Setting(string name)
		{
			return f.Run<object>((form, a) => form.SettingsDfig[(string)a[0]].Value, name);
		}

		/// <summary>Sets a DFIG setting as the grid does, and waits for what the DAI then receives.</summary>
		private void Set(string name, object value, string call = null)
		{
			// Clearing first means only calls caused by this change can satisfy the wait below; a
			// matching string left by an earlier change cannot.
			f.Dai.ClearCalls();
			// The assignment expression yields a[1], which becomes the lambda's object result.
			f.Run<object>((form, a) => form.SettingsDfig[(string)a[0]].Value = a[1], name, value);
			// With no call given, Set returns without waiting, so a caller that needs the effect
			// waits or checks it afterwards.
			if (call != null)
				InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains(call));
		}

		/// <summary>A click of the user on the control.</summary>
		private static object Click(Control control)
		{
			// OnClick is protected, so reflection raises the Click handlers as a user's click
			// would. It must run on the window's thread, which is why callers wrap it in f.Run. It
			// returns null to fit Run's object-returning delegate.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
			return null;
		}

		/// <summary>The user opens the menu.</summary>
		private static MenuItem Popup(MenuItem item)
		{
			// Raising Popup lets the menu's handlers update its items before one is read or
			// clicked. The item is returned so a call can chain on it, as the View-menu Checked
			// check does.
			typeof(MenuItem).GetMethod("OnPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(item, new object[] { EventArgs.Empty });
			return item;
		}

		private bool Shown(string control)
		{
			// Find searches all nested controls; [0] takes the first match and throws when the
			// name is absent.
			return f.Run<bool>((form, a) => form.DfigGraphicPanel.Controls.Find((string)a[0], true)[0].Visible, control);
		}

		/// <summary>Marks the front-panel button when its Enabled state is changed off the window's thread.</summary>
		private void WatchThread(string button)
		{
			// Installs a watcher on the named button inside the instrument's domain. Tests later
			// assert that Tag is still null.
			f.Run<object>((form, a) =>
			{
				Control control = form.DfigGraphicPanel.Controls.Find((string)a[0], true)[0];
				// InvokeRequired is true only when EnabledChanged fires on a thread other than the
				// control's, so Tag records any off-thread change of Enabled.
				control.EnabledChanged += (s, e) => { if (control.InvokeRequired) control.Tag = "changed off the window's thread"; };
				return null;
			}, button);
		}

		[Fact]
		public void Job01_Start_OpensTheControllerWritesTheSettingsAndShowsTheModule()
		{
			Assert.Contains("OpenDfig()", f.Dai.Calls);
			// Joins the text of every status-strip item with single spaces, so the check covers
			// both the serial label and the connection state.
			Assert.Equal("SN: 9063-0000 Connected", f.Run<string>((form, a) => string.Join(" ",
				form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text))));
			Assert.True(f.Run<bool>((form, a) => form.DfigSettingsPanel.Visible && form.DfigGraphicPanel.Visible && form.DiagramPanel.Visible));
			Assert.Equal("Frequency", f.Run<string>((form, a) => form.Menu.MenuItems[0].Text));
			Assert.True(f.Run<bool>((form, a) => RaltaLia.Instruments.SellaRex.SellaRex.GetApp().Module.SettingsPanel == form.DfigSettingsPanel));
			// The instrument's remoting service listens on the loopback address only.
			Assert.Equal(new[] { System.Net.IPAddress.Loopback }, System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners()
				.Where(l => l.Port == f.ClientPort).Select(l => l.Address).Distinct());
		}

		[Fact]
		public void Job02_LiveAcquisition_DataPacketLightsTheEncoderLed()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			// A first packet value of 2 turns the encoder LED on; writing 0 back turns it off and
			// leaves a clean packet for later tests.
			f.Dai.Packet[0] = 2;
			InstrumentFixture.WaitFor(() => Shown("pictureBoxLedOn") && !Shown("pictureBoxLedOff"));
			f.Dai.Packet[0] = 0;
			InstrumentFixture.WaitFor(() => !Shown("pictureBoxLedOn") && Shown("pictureBoxLedOff"));
		}

		[Fact]
		public void Job02_Rule_OpenBreakerStopsTheGeneratorAndEncoderErrorStopsTheMotor()
		{
			Set("DfigType", FunctionType.DfigInGeneratorMode);
			Set("StartStop", StartStopStatus.Start);
			// The message count taken before the packet lets Skip ignore texts shown by earlier
			// tests.
			int shown = f.Probe.Messages.Count;
			f.Dai.Packet[0] = 1;
			InstrumentFixture.WaitFor(() => (StartStopStatus)Setting("StartStop") == StartStopStatus.Stop);
			InstrumentFixture.WaitFor(() => f.Probe.Messages.Skip(shown).Contains("Step1: Make sure the breaker is on position \"OFF\""));
			// The breaker stays open over the next packets: the stopped generator is not told again.
			System.Threading.Thread.Sleep(1000);
			// One second of repeated open-breaker packets must still give exactly one new message
			// after the stop.
			Assert.Single(f.Probe.Messages.Skip(shown));
			f.Dai.Packet[0] = 0;

			Set("DfigType", FunctionType.DfigInMotorMode);
			Set("StartStop", StartStopStatus.Start);
			// In motor mode a zero packet must leave the motor running for a second, so the stop
			// that follows can only come from the value 4.
			System.Threading.Thread.Sleep(1000);
			Assert.Equal(StartStopStatus.Start, Setting("StartStop"));
			f.Dai.Packet[0] = 4;
			InstrumentFixture.WaitFor(() => (StartStopStatus)Setting("StartStop") == StartStopStatus.Stop);
			InstrumentFixture.WaitFor(() => f.Probe.Messages.Contains("Encoder Errors"));
			f.Dai.Packet[0] = 0;
		}

		[Fact]
		public void Job03_DfigSettings_GridKnobAndButtonAreWrittenToTheController()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			// The DAI's call string carries the float as the instrument formats it: 12.5f is
			// expected as "SetDfigSpeedKp(12.5)".
			Set("SpeedKp", 12.5f, "SetDfigSpeedKp(12.5)");
			f.Dai.ClearCalls();
			f.Run<object>((form, a) => form.DfigGraphicPanel.FirstKnobButton.Value = 1500f);
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains("SetDfigSpeedCommand(1500)"));
			// A click on the front-panel start button must both power the DFIG and leave the
			// button checked.
			f.Run<object>((form, a) => { return Click(form.DfigGraphicPanel.ButtonStartStop); });
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains("SetDfigPower(True)"));
			Assert.True(f.Run<bool>((form, a) => form.DfigGraphicPanel.ButtonStartStop.Checked));
			// Sets SpeedKp to 25 so later tests do not start from 12.5.
			Set("SpeedKp", 25f);
		}

		[Fact]
		public void Job03_Rule_QPairInterlockForcesThePartnerOpen()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			Set("Q4", QState.OPEN);
			Set("Q1", QState.CLOSE);
			// Set clears the calls just before Q4 goes to AUTO. So the filtered list shows what
			// that one change sent: Q1's output forced OPEN, then Q4's output to AUTO, in that
			// order.
			Set("Q4", QState.AUTO, "SetDfigOutput1N(AUTO)");
			Assert.Equal(new[] { "SetDfigOutput1P(OPEN)", "SetDfigOutput1N(AUTO)" }, f.Dai.Calls.Where(c => c.StartsWith("SetDfigOutput")));
			Assert.Equal(QState.OPEN, Setting("Q1"));
			// The probe keeps every message-box text, so this notice may come from any step of
			// this test.
			Assert.Contains("you cannot use the Q Registers tab if the Emulated mode is active.", f.Probe.Messages);

			// Q2 set to AUTO stays AUTO when its partner Q5 is also set to AUTO.
			Set("Q2", QState.AUTO);
			Set("Q5", QState.AUTO, "SetDfigOutput2N(AUTO)");
			Assert.Equal(QState.AUTO, Setting("Q2"));
		}

		[Fact]
		public void Job03_Rule_FunctionChangeStopsTheMotorResetsTheSwitchesAndShowsItsSettings()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			// DFIGId is hidden under speed control and must become visible after the switch to
			// reactive control, while Q1 is hidden.
			Assert.False(f.Run<bool>((form, a) => form.SettingsDfig["DFIGId"].Visible));
			Set("StartStop", StartStopStatus.Start);
			Set("Q3", QState.CLOSE);
			// Waiting for Q3's output to go back to AUTO shows the function change has reached the
			// DAI before the grid is checked.
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL, "SetDfigOutput3N(AUTO)");
			Assert.Equal(StartStopStatus.Stop, Setting("StartStop"));
			Assert.Equal(QState.AUTO, Setting("Q3"));
			Assert.True(f.Run<bool>((form, a) => form.SettingsDfig["DFIGId"].Visible && form.SettingsDfig["SpeedKp"].Visible && !form.SettingsDfig["Q1"].Visible));
			Assert.Contains("SettingsForDataTableChanged", f.Log.Events);
		}

		[Fact]
		public void Job03_Rule_VectorControlRaisesTheAlertAndItsCancel()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			// Entering vector control sends the alert, and leaving it sends the cancel.
			Set("DfigType", FunctionType.DFIG_VECTOR_CONTROL, "SetErrorType9063(DFIG_VECTOR_ALERT)");
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL, "SetErrorType9063(DFIG_VECTOR_ALERT_CANCELLED)");
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL, "SetDfigType(DFIG_SPEED_CONTROL)");
			// Calls were cleared when switching from reactive back to speed, so this switch must
			// send no error type at all.
			Assert.DoesNotContain(f.Dai.Calls, c => c.StartsWith("SetErrorType9063"));
		}

		[Fact]
		public void Job03_Rule_VectorControlIsRefusedWithoutDualControl()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			// With dual control disabled, vector control is refused. The type stays on speed
			// control, and dual control is re-enabled at the end for the Job07 tests.
			f.Proxy.EnableDfigDual(false);
			Set("DfigType", FunctionType.DFIG_VECTOR_CONTROL);
			Assert.Equal(FunctionType.DFIG_SPEED_CONTROL, Setting("DfigType"));
			Assert.DoesNotContain("SetDfigType(DFIG_VECTOR_CONTROL)", f.Dai.Calls);
			Assert.Contains("The selected modules do not support this function.", f.Probe.Messages);
			f.Proxy.EnableDfigDual(true);
		}

		[Fact]
		public void Job04_RangeSupervision_WrongRangeLocksStartUntilTheRangesAreRight()
		{
			// With the DAI closed, a wrong range raises RangeUpdateNeeded without asking the user,
			// unlike the opened case below.
			f.Proxy.SetDAIClosed();
			WatchThread("buttonStartStop");
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL);
			f.Dai.RangeI[2] = LVEmsGlobal.InputRangeI.BIP_5A;
			// The event text is built as range selection then module index, so "DFIG 0" means the
			// DFIG range for module 0.
			InstrumentFixture.WaitFor(() => f.Log.Events.Contains("RangeUpdateNeeded DFIG 0"));
			Assert.True(f.Run<bool>((form, a) => form.SettingsDfig["StartStop"].ReadOnly && !form.DfigGraphicPanel.ButtonStartStop.Enabled));
			f.Dai.RangeI[2] = LVEmsGlobal.InputRangeI.BIP_50mA;
			InstrumentFixture.WaitFor(() => f.Run<bool>((form, a) => !form.SettingsDfig["StartStop"].ReadOnly && form.DfigGraphicPanel.ButtonStartStop.Enabled));
			// A null Tag shows every Enabled change of the start button happened on the window's
			// thread.
			Assert.Null(f.Run<object>((form, a) => form.DfigGraphicPanel.ButtonStartStop.Tag));
		}

		[Fact]
		public void Job04_Rule_WithTheDaiOpenedTheUserIsAskedFirst()
		{
			f.Proxy.SetDAIOpened(0);
			int asked = f.Probe.Messages.Count, sent = f.Log.Events.Count;
			// With the answer set to No, the question is shown but no range event is sent to the
			// host.
			f.Probe.Answer = DialogResult.No;
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			f.Dai.RangeE[3] = LVEmsGlobal.InputRangeE.BIP_100V;
			InstrumentFixture.WaitFor(() => f.Probe.Messages.Count > asked);
			Assert.DoesNotContain(f.Log.Events.Skip(sent), e => e.StartsWith("RangeUpdateNeeded"));
			// The next range check begins once the one that asked has ended.
			f.Dai.ClearCalls();
			// Polling of module 0's input ranges must resume after the asking check has ended.
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains("GetInputRangeSettingE(0)"));

			// Answering Yes lets the range check raise RangeUpdateNeeded. RangeE[3] and the DAI
			// state are then put back for later tests.
			f.Probe.Answer = DialogResult.Yes;
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL);
			InstrumentFixture.WaitFor(() => f.Log.Events.Skip(sent).Contains("RangeUpdateNeeded DFIG 0"));
			f.Dai.RangeE[3] = LVEmsGlobal.InputRangeE.BIP_10V;
			f.Proxy.SetDAIClosed();
		}

		[Fact]
		public void Job05_MenuAndFrontPanel_ViewCommandsActOnTheWindow()
		{
			// Opens top menu a[0] and then clicks its item a[1]. The indices come in through args
			// so the delegate captures nothing.
			Func<SellaRexModuleForm, object[], object> click = (form, a) =>
			{
				MenuItem item = form.Menu.MenuItems[(int)a[0]];
				Popup(item);
				item.MenuItems[(int)a[1]].PerformClick();
				return null;
			};
			// View/Settings hides the panel, then shows it again.
			f.Run<object>(click, 1, 0);
			Assert.True(f.Run<bool>((form, a) => form.DfigSettingsPanel.IsHidden && !form.DfigSettingsPanel.Visible));
			// Popup runs first so the item's Checked reflects the hidden panel before it is read.
			Assert.False(f.Run<bool>((form, a) => Popup(form.Menu.MenuItems[1]).MenuItems[0].Checked));
			f.Run<object>(click, 1, 0);
			Assert.True(f.Run<bool>((form, a) => !form.DfigSettingsPanel.IsHidden && form.DfigSettingsPanel.Visible));

			// Zoom In, Zoom Out.
			int width = f.Run<int>((form, a) => form.DiagramPanel.Controls[0].Width);
			f.Run<object>(click, 1, 2);
			// Zoom In must widen the diagram, and Zoom Out must bring it back to exactly the
			// starting width.
			Assert.True(f.Run<int>((form, a) => form.DiagramPanel.Controls[0].Width) > width);
			f.Run<object>(click, 1, 3);
			Assert.Equal(width, f.Run<int>((form, a) => form.DiagramPanel.Controls[0].Width));

			// Continuous refresh (on since the start) off, then on, the toolbar button in step.
			f.Run<object>(click, 1, 6);
			Assert.False(f.Run<bool>((form, a) => form.DfigGraphicPanel.ContRefreshButton.Checked));
			f.Dai.ClearCalls();
			// With continuous refresh off, 700 ms must pass with no RefreshDfig call; turning it
			// back on makes the call appear again.
			System.Threading.Thread.Sleep(700);
			Assert.DoesNotContain("RefreshDfig()", f.Dai.Calls);
			f.Run<object>(click, 1, 6);
			Assert.True(f.Run<bool>((form, a) => form.DfigGraphicPanel.ContRefreshButton.Checked));
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains("RefreshDfig()"));

			// Help/Contents.
			f.Run<object>(click, 2, 0);
			// Help/Contents shows its text in a message box, which the probe closes and records.
			Assert.Contains("Set Out Powers to Zero", f.Probe.Messages);
		}

		[Fact]
		public void Job05_Rule_ConnectionsFormShowsThePictureOfTheCurrentType()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			f.Run<object>((form, a) => { return Click(form.DfigGraphicPanel.Controls.Find("buttonShowConnections", true)[0]); });
			// The connections form must be visible and show a picture for the current type.
			Assert.True(f.Run<bool>((form, a) => form.ConnectionsForm.Visible && form.ConnectionsForm.Picture != null));
			f.Run<object>((form, a) => { form.ConnectionsForm.Close(); return null; });
			// Closing must leave the same form object undisposed and hidden.
			Assert.False(f.Run<bool>((form, a) => form.ConnectionsForm.IsDisposed || form.ConnectionsForm.Visible));
		}

		[Fact]
		public void Job06_Scada_ViewSequenceAndThe8960Settings()
		{
			f.Dai.ClearCalls();
			f.Run<object>((form, a) => { form.ShowScada(); return null; });
			// Switching to SCADA must send these eight calls first, in this order, ending with the
			// application-change error type.
			Assert.Equal(new[] { "Start8960()", "Set8960LoadType(12)", "Set8960ControlMode(2)", "Set8960HtType(Francis)", "Set8960HtInertia(0.2)",
				"Set8960HtVaneSpeedMax(10)", "Refresh8960()", "SetErrorType9063(SellaRex_CHANGEAPPLICATIONTOSCADA)" }, f.Dai.Calls.Take(8));
			Assert.True(f.Run<bool>((form, a) => form.ScadaPanel.Visible && !form.DiagramPanel.Visible && form.DfigSettingsPanel.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide));
			// More than one Refresh8960 shows the SCADA view keeps refreshing on its own.
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Count(c => c == "Refresh8960()") > 1);

			f.Run<object>((form, a) => form.Settings8960Dfig["HtInertia"].Value = 0.5f);
			f.Run<object>((form, a) => form.Settings8960Dfig["StartStop"].Value = StartStopStatus.Start);
			// These checks follow the grid writes with no wait, so the 8960 settings reach the DAI
			// within the call on the window's thread.
			Assert.Contains("Set8960HtInertia(0.5)", f.Dai.Calls);
			Assert.Contains("StartInFirmware(On)", f.Dai.Calls);
			f.Run<object>((form, a) => form.Settings8960Dfig["StartStop"].Value = StartStopStatus.Stop);

			f.Run<object>((form, a) => { form.ShowNormal(); return null; });
			Assert.Contains("SetErrorType9063(SellaRex_CHANGEAPPLICATIONTONORMAL)", f.Dai.Calls);
			// Returning to the normal view reverses the panels and docks the settings panel again.
			Assert.True(f.Run<bool>((form, a) => !form.ScadaPanel.Visible && form.DiagramPanel.Visible && form.DfigSettingsPanel.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRight));
		}

		[Fact]
		public void Job07_PwmRectifier_DualModuleGetsItsSettingsAndFeedsTheDcBusMeter()
		{
			DaiController dual = f.Server.Factory.Dai(1);
			Set("DfigType", FunctionType.PMSG);
			Assert.True(f.Run<bool>((form, a) => form.DfigPwmRectifierSettingsPanel.Visible && form.DfigGraphicPanel.Meter1.Visible));
			f.Proxy.SetModuleIndexForDFIGDual(1);
			// Choosing module 1 as the dual sends it vector control while the main type is PMSG.
			Assert.Contains("SetDfigType(DFIG_VECTOR_CONTROL)", dual.Calls);
			f.Run<object>((form, a) => form.SettingsPwmRectifier["DCBusVoltage"].Value = 250f);
			Assert.Contains("SetPwmRectifierDCBusVoltage(250)", dual.Calls);

			dual.Packet[0] = 8500;
			// A dual-module packet value of 8500 must show on Meter1 as 50, in volts.
			InstrumentFixture.WaitFor(() => f.Run<float>((form, a) => form.DfigGraphicPanel.Meter1.Value) == 50f);
			Assert.Equal("V", f.Run<string>((form, a) => form.DfigGraphicPanel.Meter1.Modes.CurrentUnits.CurrentSingleUnit));
		}

		[Fact]
		public void Job07_DfigMode_DualIndexKeepsTheDfigThreadRunning()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			DaiController dual = f.Server.Factory.Dai(2);
			f.Proxy.SetModuleIndexForDFIGDual(2);
			// In DFIG mode the dual module is sent the main type. The main module's packets must
			// still light the LED, so its DFIG thread keeps running.
			Assert.Contains("SetDfigType(DFIG_SPEED_CONTROL)", dual.Calls);
			f.Dai.Packet[0] = 2;
			InstrumentFixture.WaitFor(() => Shown("pictureBoxLedOn"));
			f.Dai.Packet[0] = 0;
		}

		[Fact]
		public void Job07_Rule_WrongRangeOfTheDualModuleLocksTheRectifierStart()
		{
			DaiController dual = f.Server.Factory.Dai(1);
			Set("DfigType", FunctionType.PMSG);
			f.Proxy.SetModuleIndexForDFIGDual(1);
			WatchThread("buttonStartStopPwm");
			f.Run<object>((form, a) => form.SettingsPwmRectifier["StartStop"].Value = StartStopStatus.Start);
			Assert.Contains("SetPwmRectifierPower(True)", dual.Calls);
			dual.RangeE[1] = LVEmsGlobal.InputRangeE.BIP_1000V;
			// The event for module index 1 names the dual module. Its wrong range must also stop
			// the rectifier, lock its grid entry and disable its button.
			InstrumentFixture.WaitFor(() => f.Log.Events.Contains("RangeUpdateNeeded DFIG 1"));
			Assert.True(f.Run<bool>((form, a) => (StartStopStatus)form.SettingsPwmRectifier["StartStop"].Value == StartStopStatus.Stop &&
				form.SettingsPwmRectifier["StartStop"].ReadOnly && !form.DfigGraphicPanel.ButtonStartStopPwm.Enabled));
			dual.RangeE[1] = LVEmsGlobal.InputRangeE.BIP_10V;
			InstrumentFixture.WaitFor(() => f.Run<bool>((form, a) => !form.SettingsPwmRectifier["StartStop"].ReadOnly && form.DfigGraphicPanel.ButtonStartStopPwm.Enabled));
			// A null Tag shows the rectifier button's Enabled changes stayed on the window's
			// thread.
			Assert.Null(f.Run<object>((form, a) => form.DfigGraphicPanel.ButtonStartStopPwm.Tag));
		}

		[Fact]
		public void Job08_Remote_SetSettingsRestoresWhatGetSettingsGave()
		{
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL);
			Set("SpeedKi", 30f);
			// GetSettings must report the current type and SpeedKi. The edits below change only
			// this object until SetSettings sends it back.
			SellaRexSerializable state = (SellaRexSerializable)f.Proxy.GetSettings();
			Assert.Equal((int)FunctionType.DFIG_REACTIVE_CONTROL, state.DfigType);
			Assert.Equal(30f, state.SpeedKi);
			Set("SpeedKi", 20f);
			state.SpeedCommand = 1700;
			state.PhaseAjuster = 45;
			f.Dai.ClearCalls();
			f.Proxy.SetSettings(state, "");
			InstrumentFixture.WaitFor(() => f.Dai.Calls.Contains("SetDfigSpeedKi(30)") && f.Dai.Calls.Contains("SetDfigSpeedCommand(1700)"));
			// SetSettings restores SpeedKi from 20 to 30, applies the edited speed command, and
			// writes PhaseAjuster into the rectifier grid.
			Assert.Equal(45, f.Run<int>((form, a) => form.SettingsPwmRectifier["PhaseAjuster"].Value));
		}

		[Fact]
		public void Job08_Rule_TableRowsFollowTheVisibleMetersAndSettings()
		{
			Set("DfigType", FunctionType.DFIG_SPEED_CONTROL);
			string instrument = "", name = "";
			ArrayList rows = new ArrayList();
			// Under speed control the table reports the instrument and mode names but no rows.
			f.Proxy.GetTableSetting(ref instrument, ref name, ref rows);
			Assert.Equal("SellaRex", instrument);
			Assert.Equal("Emulated mode", name);
			Assert.Empty(rows);

			Set("DfigType", FunctionType.PMSG);
			f.Proxy.GetTableSetting(ref instrument, ref name, ref rows);
			// Under PMSG the table has exactly one row, the DC bus in volts, and GetTableData
			// returns one matching record.
			Assert.Equal("P1: DC Bus: | V", string.Join(",", rows.Cast<LVRecordSetting>().Select(r => r.Name + " | " + r.Unit)));
			ArrayList data = new ArrayList();
			f.Proxy.GetTableData(ref data);
			Assert.Equal("P1: DC Bus:", ((LVRecordData)data[0]).Name);
			Assert.Single(data);
		}

		[Fact]
		public void Job08_Rule_AvailablePackagesAllowTheDfigTypes()
		{
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL);
			// With only the DFIG package for module 0, reactive control falls back to speed
			// control and three types are allowed.
			f.Proxy.AvailablePackages(new[] { Module9063Packages.Dfig }, 0);
			Assert.Equal(FunctionType.DFIG_SPEED_CONTROL, Setting("DfigType"));
			Assert.Equal(3, f.Run<int>((form, a) => form.SettingsDfig["DfigType"].AllowedEnumValues.Length));
			// With a package list holding 1, no type is allowed, and the type stays on speed
			// control.
			f.Proxy.AvailablePackages(new[] { 1 }, 0);
			Assert.Equal(FunctionType.DFIG_SPEED_CONTROL, Setting("DfigType"));
			Assert.Equal(0, f.Run<int>((form, a) => form.SettingsDfig["DfigType"].AllowedEnumValues.Length));
		}

		[Fact]
		public void Job08_Rule_StopReconnectAndConnectionState()
		{
			Set("StartStop", StartStopStatus.Start);
			f.Proxy.StopDfig();
			Assert.Equal(StartStopStatus.Stop, Setting("StartStop"));
			// A connection state for another serial number is ignored; only "9063-0000" changes
			// it.
			f.Proxy.SetConnectionState("other", LVEmsGlobal.ConnectionState.Unconnected);
			Assert.Equal(LVEmsGlobal.ConnectionState.Connected, f.Proxy.GetConnectionState());
			f.Proxy.SetConnectionState("9063-0000", LVEmsGlobal.ConnectionState.Unconnected);
			Assert.Equal(LVEmsGlobal.ConnectionState.Unconnected, f.Proxy.GetConnectionState());
			Assert.Equal("Unconnected", f.Run<string>((form, a) => form.Controls.OfType<StatusStrip>().Single().Items[1].Text));
			// Puts the connection back so later tests see it Connected.
			f.Proxy.SetConnectionState("9063-0000", LVEmsGlobal.ConnectionState.Connected);
			f.Proxy.SetACNetwork(LVEmsGlobal.ACNetwork.Net_50Hz);
			Assert.Equal(LVEmsGlobal.ACNetwork.Net_50Hz, f.Run<LVEmsGlobal.ACNetwork>((form, a) => form.SettingsDfig.GetACNetwork()));
			f.Proxy.SetLanguage("fr");
			// Joins the first app setting with the region part of the UI culture. For "fr-FR",
			// Substring(3) gives "FR", so the expected text is "fr-FR".
			Assert.Equal("fr-FR", f.Run<string>((form, a) => RaltaLia.Instruments.SellaRex.SellaRex.GetApp().Settings[0].Value + "-" + System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Substring(3)));
		}

		[Fact]
		public void Job09_Events_RefreshAsksTheHostForData()
		{
			// A click on the refresh button must raise AskingData for the host. Loaded is still in
			// the log from startup.
			f.Run<object>((form, a) => { return Click(form.DfigGraphicPanel.RefreshButton); });
			InstrumentFixture.WaitFor(() => f.Log.Events.Contains("AskingData"));
			Assert.Contains("Loaded", f.Log.Events);
		}

		[Fact]
		public void Job09_Events_ClosingTheWindowSavesTheStateForTheHost()
		{
			Set("DfigType", FunctionType.DFIG_REACTIVE_CONTROL);
			Set("SpeedKp", 33f);
			f.Dai.ClearCalls();
			// The calls were cleared just before, so after Close the DAI's last call must be
			// CloseDfig, and the state saved for the host must hold the reactive type and SpeedKp
			// 33.
			f.Proxy.Close();
			InstrumentFixture.WaitFor(() => f.Log.Events.Contains("Closing"));
			Assert.Contains("SavingState", f.Log.Events);
			Assert.Equal(33f, f.Log.SavedState.SpeedKp);
			Assert.Equal((int)FunctionType.DFIG_REACTIVE_CONTROL, f.Log.SavedState.DfigType);
			Assert.Equal("CloseDfig()", f.Dai.Calls.Last());
		}
	}
}
