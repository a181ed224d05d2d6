/*
 * Hosts one instrument window that drives a device through an IEmsDaiController, shows its meters,
 * and lets the user edit three settings groups in docked panels. The constructor builds the
 * settings objects and the meter panel. OnLoad then fetches the controller for module9063Index,
 * opens it, builds the settings panels through Initialize and enters the normal view, and only
 * after that do the connection, controller and schematic forms exist. Outside callers push
 * measurements, report connection state and switch between a diagram view and a scada view, with
 * the scadaView flag choosing where data and refresh requests go. A 500 ms timer keeps asking for
 * fresh readings, and closing stops it, sends a Stop and closes the device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using System.Windows.Forms;
using System.Resources;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.LVDacEms;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.SellaRex
{
	public class SellaRexModuleForm : LVModuleForm, ITranslatableContainer
	{
		protected SellaRexSettingsPanel settingsPanel;
		protected SellaRexSettings8960Panel settings8960Panel;
		protected SellaRexPwmRectifierSettingsPanel settingsPwmRectifierPanel;
		protected SellaRexGraphicPanel dfigGraphic;
		private SellaRexSettings settings;
		private SellaRexSettings8960 settings8960;
		private SellaRexPwmRectifierSettings settingsPwmRectifier;
		private SellaRexConnectionsForm connectionsForm;
		private SellaRexControllerForm controllerForm;
		private SellaRexPwmControllerForm pwmControllerForm;
		private SellaRexSchematicForm schematicForm;
		private SellaRexDiagramPanel diagramPanel;
		private SellaRexScadaPanel scadaPanel;
		/// <summary>
		/// Defaults to 0, which is the index OnLoad uses if SetModule9063Index has not run before
		/// the form loads; OnClosing reads it again to find the same controller.
		/// </summary>
		private int module9063Index;
		/// <summary>
		/// True between ShowScada and ShowNormal; UpdateData and OnRefreshTick branch on it to pick
		/// the scada panel or the meter graphic.
		/// </summary>
		private bool scadaView;
		/// <summary>
		/// Holds the enum's zero value until SetConnectionState accepts a report whose serial
		/// number matches this form's.
		/// </summary>
		private LVEmsGlobal.ConnectionState connectionState;
		/// <summary>
		/// A System.Timers.Timer with no synchronizing object, so its Elapsed handler runs on a
		/// pool thread, not the UI thread.
		/// </summary>
		private System.Timers.Timer timerRefresh;
		private IEmsDaiController moduleEms;
		/// <summary>
		/// Controller for the dual module, replaced on each SetModule9063DualIndex call, including
		/// with index -1.
		/// </summary>
		private IEmsDaiController moduleDualEms;
		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem fileCloseMenu;
		private System.Windows.Forms.MenuItem viewMenu;
		private System.Windows.Forms.MenuItem settingsMenu;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem contentsMenu;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;
		private System.Windows.Forms.MenuItem viewRefreshMenu;
		private System.Windows.Forms.MenuItem viewContinuousRefreshMenu;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMeters;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuZoomIn;
		private System.Windows.Forms.MenuItem menuZoomOut;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectState;
		/// <summary>
		/// Dock states saved by ShowScada and put back by ShowNormal; before any scada view they
		/// stay DockRight, matching where Initialize first places the panels.
		/// </summary>
		private DockState settingsDockState = DockState.DockRight;
		private DockState settingsPwmRectifierDockState = DockState.DockRight;
		/// <summary>
		/// Empty until SetModule9063Index reads the module's serial number; SetConnectionState
		/// ignores every report whose serial differs from this value.
		/// </summary>
		private string serialNumber = "";

		/// <summary>
		/// The order matters here: the settings objects must exist before the SettingsChanged
		/// handlers are attached, and the meter panel and timer must exist before OnLoad calls
		/// ShowNormal, which starts the timer.
		/// </summary>
		public SellaRexModuleForm(IntPtr hParent) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Initialize settings
			//
			this.settings = new SellaRexSettings();
			this.settings8960 = new SellaRexSettings8960();
			this.settingsPwmRectifier = new SellaRexPwmRectifierSettings();

			// 
			// Association de composants
			//
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			// base.Initialize() runs only the base class version; this class's Initialize override
			// needs moduleEms, so it is not run until OnLoad.
			this.mainMenu.EnableItemEvents();
			
			//
			// Initalise la fenetre principale
			//
			base.Initialize();

			//
			// Initialize special form handling
			//
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);

			// Added the observer.
			settings["DfigType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			// The PWM rectifier's StartStop also lands in OnSettingsChanged under the same name,
			// and that case does nothing.
			settings["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			settingsPwmRectifier["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

			// Creation des sous-fenetres
			dfigGraphic = new SellaRexGraphicPanel();
			dfigGraphic.DockAreas = DockAreas.Document;
			// The meter graphic lives in the separate bottom dock panel, so ShowScada can hide all
			// the meters at once by hiding dockPanelMeters.
			dfigGraphic.Show(dockPanelMeters, DockState.Document);
			
			// Timer de rafraichissement continu des mesures
			this.timerRefresh = new System.Timers.Timer();
			// Each tick after Start sends a refresh request through the settings objects, two per
			// tick in normal view and three in scada view.
			this.timerRefresh.Interval = 500;
			this.timerRefresh.Elapsed += new ElapsedEventHandler(OnRefreshTick);

			// Evenements d'activation/desactivation permettant de
			// faire remonter la fenetre du Dfig au premier plan
			this.Activated += new EventHandler(SellaRexModuleForm_Activated);
			this.Deactivate += new EventHandler(SellaRexModuleForm_Deactivate);
		}

		#region Override du module
		public override void OnTranslate(object sender, EventArgs e)
		{
			// The base translation runs first so the title read from LKEY_102 is the value left on
			// Text.
			base.OnTranslate (sender, e);
			
			// Language not managed by generic loader
			Type stringType = typeof (global::RaltaLia.Instruments.SellaRex.Resources.Translation.Strings);
			LVThreadSafe.SetPropertyFromResKey (this, stringType, "LKEY_102", "Text", null);
		}
		#endregion

		#region ITranslatableContainer Membres
		public ResourceManager GetRessMgr()
		{
			// Returns the translation resources of the assembly that holds this form.
			return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}
		#endregion

		#region Classe 8960 de l'instrument
		// Proprietes de l'ecran de parametrage du Dfig
		public SellaRexSettingsPanel DfigSettingsPanel
		{
			get 
			{
				return this.settingsPanel;
			}
		}

		public SellaRexSettings8960Panel DfigSettings8960Panel
		{
			get 
			{
				return this.settings8960Panel;
			}
		}

		public SellaRexPwmRectifierSettingsPanel DfigPwmRectifierSettingsPanel
		{
			get 
			{
				return this.settingsPwmRectifierPanel;
			}
		}

		// Proprietes pour la gestion des settings
		public SellaRexSettings SettingsDfig
		{
			get
			{
				return this.settings;
			}
		}

		public SellaRexSettings8960 Settings8960Dfig
		{
			get
			{
				return this.settings8960;
			}
		}
		
		public SellaRexPwmRectifierSettings SettingsPwmRectifier
		{
			get
			{
				return this.settingsPwmRectifier;
			}
		}

		// fenetre d'affichage des mesures
		public SellaRexGraphicPanel DfigGraphicPanel
		{
			get
			{
				return this.dfigGraphic;
			}
		}

		// Forms pour determiner les connections et les etats du controler
		public SellaRexConnectionsForm ConnectionsForm
		{
			get
			{
				return this.connectionsForm;
			}
		}

		public SellaRexControllerForm ControllerForm
		{
			get
			{
				return this.controllerForm;
			}
		}

		public SellaRexPwmControllerForm PwmControllerForm
		{
			get
			{
				return this.pwmControllerForm;
			}
		}

		public SellaRexSchematicForm SchematicForm
		{
			get
			{
				return this.schematicForm;
			}
		}

		// Diagram du dfig, pour selectionner un meter
		public SellaRexDiagramPanel DiagramPanel
		{
			get
			{
				return this.diagramPanel;
			}
		}

		// Scada pour la vue en mode simple
		public SellaRexScadaPanel ScadaPanel
		{
			get
			{
				return this.scadaPanel;
			}
		}

		// Make sure we release the parent form on unload so that it actually disappear from the sequencer
		public void releaseParent()
		{
			// Sets the owner value back to zero, undoing the link the constructor made to hParent.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
		}

		// Fait les settings de table lors du Report Instruments Settings
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref System.Collections.ArrayList setting)
		{
			LVRecordSetting recordSetting = new LVRecordSetting();
			// The caller's list is emptied first, so it holds only the rows from this call.
			setting.Clear();

			// Recupere le nom del instrument
			instrument = SellaRex.GetApp().GetType().Name;

			// Recupere le nom complet de l'instrument
			instrumentName = Instruments.SellaRex.Resources.Translation.Strings.LKEY_120;

			// Recupere les metre units actifs dans le diagramme			
			if (this.dfigGraphic.Meter1.Visible)
			{
				// Rows come in a fixed order, meters 1 to 3 and then five named settings, each
				// added only if visible; GetTableData uses the same tests and order, so row n of
				// both lists names the same item as long as visibility does not change between the
				// two calls.
				recordSetting = new LVRecordSetting(instrument, this.dfigGraphic.Meter1.MeterName + ": " + this.dfigGraphic.Meter1.Description, this.dfigGraphic.Meter1.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(recordSetting);
			}
			
			// Recupere les metre units actifs dans le diagramme
			if (this.dfigGraphic.Meter2.Visible)
			{
				recordSetting = new LVRecordSetting(instrument, this.dfigGraphic.Meter2.MeterName + ": " + this.dfigGraphic.Meter2.Description, this.dfigGraphic.Meter2.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(recordSetting);
			}

			// Recupere les metre units actifs dans le diagramme
			if (this.dfigGraphic.Meter3.Visible)
			{
				recordSetting = new LVRecordSetting(instrument, this.dfigGraphic.Meter3.MeterName + ": " + this.dfigGraphic.Meter3.Description, this.dfigGraphic.Meter3.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(recordSetting);
			}

			// Recupere les parametres qui ne sont pas des metres
			if (settings["SwitchingFrequency"].Visible)
			{
				// Settings rows carry fixed unit strings, while meter rows take the meter's
				// current unit.
				recordSetting = new LVRecordSetting(instrument, settings["SwitchingFrequency"].DisplayName, "Hz", "");
				setting.Add(recordSetting);
			}

			if (settings["DutyCycle"].Visible)
			{
				recordSetting = new LVRecordSetting(instrument, settings["DutyCycle"].DisplayName, "%", "");
				setting.Add(recordSetting);
			}

			if (settings["Frequency"].Visible)
			{
				recordSetting = new LVRecordSetting(instrument, settings["Frequency"].DisplayName, "Hz", "");
				setting.Add(recordSetting);
			}

			if (settings["AccRampDfig"].Visible)
			{
				recordSetting = new LVRecordSetting(instrument, settings["AccRampDfig"].DisplayName, "s", "");
				setting.Add(recordSetting);
			}

			if (settings["DecRampDfig"].Visible)
			{
				recordSetting = new LVRecordSetting(instrument, settings["DecRampDfig"].DisplayName, "s", "");
				setting.Add(recordSetting);
			}
		}

		// Fait les mesures lors du Report Instruments Data
		public void GetTableData(ref System.Collections.ArrayList data)
		{
			// Recupere l'information de mesures pour chaque meter actif
			data.Clear();

			Meter meter;
			string precision;

			if (dfigGraphic.Meter1.Visible)
			{
				meter = dfigGraphic.Meter1;
				precision = meter.Precision;
				// The value is formatted with the meter's own precision string and parsed back by
				// AddRecord, so the stored float is the rounded display value; for example, with
				// precision "F2", 12.3456 is stored as 12.35.
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}

			if (dfigGraphic.Meter2.Visible)
			{
				meter = dfigGraphic.Meter2;
				precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}

			if (dfigGraphic.Meter3.Visible)
			{
				meter = dfigGraphic.Meter3;
				precision = meter.Precision;
				AddRecord(ref data, meter.MeterName + ": " + meter.Description, meter.Value.ToString(precision));
			}

			if (this.settings["SwitchingFrequency"].Visible)
			{
				// Settings values go through their plain ToString, so a value that does not read
				// as a number is stored as 0 by AddRecord.
				AddRecord(ref data, settings["SwitchingFrequency"].DisplayName, settings["SwitchingFrequency"].Value.ToString());
			}

			if (this.settings["DutyCycle"].Visible)
			{
				AddRecord(ref data, settings["DutyCycle"].DisplayName, settings["DutyCycle"].Value.ToString());
			}

			if (this.settings["Frequency"].Visible)
			{
				AddRecord(ref data, settings["Frequency"].DisplayName, settings["Frequency"].Value.ToString());
			}

			if (this.settings["AccRampDfig"].Visible)
			{
				AddRecord(ref data, settings["AccRampDfig"].DisplayName, settings["AccRampDfig"].Value.ToString());
			}

			if (this.settings["DecRampDfig"].Visible)
			{
				AddRecord(ref data, settings["DecRampDfig"].DisplayName, settings["DecRampDfig"].Value.ToString());
			}
		}

		// Updates the data displayed by the process
		public void UpdateData(float[] data)
		{
			if(this.scadaView)
			{
				// Only one view receives the data at a time, chosen by scadaView.
				this.scadaPanel.SetMeterData(data);
			}
			else
			{
				dfigGraphic.SetMeterData(data, false);
			}
		}

		// Updates the data displayed by the process
		public void UpdateDataScada(float[] data)
		{
			this.scadaPanel.SetMeterDataScada(data);
		}

		// Updates the data displayed by the process
		public void Update8960DataScada(float[] data)
		{
			this.scadaPanel.SetMeter8960DataScada(data);
		}

		// Updates the data displayed by the process
		public void UpdateDataPmsg(float[] data)
		{
			// Always goes to the meter graphic with the second argument set to true, even while
			// the scada view is shown.
			dfigGraphic.SetMeterData(data, true);
		}

		// Process the command request from the Dfig display 
		public void OnMeterToolbarButton(string id)
		{
			this.ProcessCommand(id);
		}

		// Stop the Dfig 
		public void StopDfig()
		{
			settings["StartStop"].Value = StartStopStatus.Stop;
		}

		// Reconnect the current Dfig
		public void ReconnectDfig()
		{
			// The flag is set before StartStop changes, so whatever reacts to the Stop already
			// sees it set.
			this.SettingsDfig.FctChanged = true;
			settings["StartStop"].Value = StartStopStatus.Stop;
		}

		// Indique les packages 9063 disponibles
		public void AvailablePackages(int[] packages9063, int packages8960)
		{
			this.SettingsDfig.SetPackages(packages9063);
		}

		// Reports an error to the module
		public void RaiseError(LVEmsGlobal.ErrorType error)
		{
			// Needs moduleEms, which is set in OnLoad or SetModule9063Index.
			moduleEms.SetErrorType9063(error);
		}

		public void SetModule9063DualIndex(int index)
		{
			SellaRexModule module = SellaRex.GetApp().Module;
			IFactory moduleServer = module.AcqFactory;

			settingsPwmRectifier.SetModule9063Index(index);
			module.SetModule9063DualIndex(index);

			// The controller is fetched even when the index is -1; only the serial number lookup
			// below is skipped in that case.
			this.moduleDualEms = (IEmsDaiController)moduleServer.GetMultiInstanceOf(typeof(IEmsDaiController), index);

			// Identify the EMS SN
			if (index != -1)
			{
				settingsPwmRectifierPanel.SetSerialNumber(this.moduleDualEms.GetModuleSerialNumber());
			}

			// Check the Dfig type to run the setup over the correct thread
			if ((LVEmsDfig.FunctionType)settings["DfigType"].Value == LVEmsDfig.FunctionType.PMSG)
			{
				// One thread set is stopped before the other is started, so the PMSG and regular
				// threads are never started together by this method.
				module.StopThreads();
				module.StartThreadsPMSG();

				// The written setting tells the rectifier side which mode the threads were
				// switched to.
				settingsPwmRectifier.WriteSetting("PMSG");
			}
			else
			{
				module.StopThreadsPMSG();
				module.StartThreads();

				settingsPwmRectifier.WriteSetting("DFIG");
			}
		}

		public void EnableDfigDual(bool value)
		{
			this.settings.EnableDfigDual(value);
		}

		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			// The settings come from the application's main form and not from this instance, so
			// this method changes whatever form SellaRex.GetApp().MainForm returns.
			SellaRexModuleForm mainForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
			SellaRexSettings dfigSettings = mainForm.SettingsDfig;

			dfigSettings.SetACNetwork(network);
			this.diagramPanel.SetACNetwork(network);
			// connectionsForm is created at the end of OnLoad, so this method must not run before
			// the form has loaded.
			this.connectionsForm.SetACNetwork(network);

			this.Refresh();
		}

		public void SetModule9063Index(int index)
		{
			SellaRexModuleForm mainForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
			SellaRexSettings dfigSettings = mainForm.SettingsDfig;

			LVModule module = SellaRex.GetApp().Module;
			IFactory moduleServer = module.AcqFactory;

			this.moduleEms = (IEmsDaiController)moduleServer.GetMultiInstanceOf(typeof(IEmsDaiController), index);
			module9063Index = index;
			// The stored serial number is the key SetConnectionState matches against, and the
			// status bar is set to Connected here without waiting for a report.
			serialNumber = moduleEms.GetModuleSerialNumber();
			toolStripStatusLabelSerialNumber.Text = Instruments.SellaRex.Resources.Translation.Strings.SerialNumberPrefix + serialNumber;
			toolStripStatusLabelConnectState.Text = Instruments.SellaRex.Resources.Translation.Strings.StateConnected;
			toolStripStatusLabelConnectState.ForeColor = Color.Black;

			dfigSettings.SetModule9063Index(module9063Index);
		}

		public delegate void SetConnectionStateThreadSafe(string sn, LVEmsGlobal.ConnectionState state);

		public void SetConnectionState(string sn, LVEmsGlobal.ConnectionState state)
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks until the UI thread has run this same method, so the status labels
				// are only touched on the thread that owns them.
				SetConnectionStateThreadSafe d = new SetConnectionStateThreadSafe(this.SetConnectionState);
				this.Invoke(d, new object[] { sn, state });
			}
			else
			{
				if (serialNumber == sn)
				{
					connectionState = state;
					// Any state other than Connected is shown as unconnected in red.
					if (state == LVEmsGlobal.ConnectionState.Connected)
					{
						toolStripStatusLabelConnectState.Text = Instruments.SellaRex.Resources.Translation.Strings.StateConnected;
						toolStripStatusLabelConnectState.ForeColor = Color.Black;
					}
					else
					{
						toolStripStatusLabelConnectState.Text = Instruments.SellaRex.Resources.Translation.Strings.StateUnconnected;
						toolStripStatusLabelConnectState.ForeColor = Color.Red;
					}
				}
			}
		}

		public delegate LVEmsGlobal.ConnectionState GetConnectionStateThreadSafe();

		public LVEmsGlobal.ConnectionState GetConnectionState()
		{
			if (this.InvokeRequired)
			{
				GetConnectionStateThreadSafe d = new GetConnectionStateThreadSafe(this.GetConnectionState);
				// The call waits for the UI thread, so calling it from a thread the UI thread is
				// waiting on would deadlock.
				return (LVEmsGlobal.ConnectionState)this.Invoke(d, new object[] { });
			}
			else
			{
				return connectionState;
			}
		}

		public void SetModule8960Index(int index)
		{
			settings8960.SetModule8960Index(index);
			// scadaPanel is created in OnLoad, so this also needs the form to be loaded.
			scadaPanel.SetModule8960Index(index);
		}

		public void ShowScada()
		{
			// Make sure the diagram doens't appear
			diagramPanel.Hide();
			dockPanelMeters.Hide();
			
			// Remember position
			this.settingsDockState = settingsPanel.DockState;
			// The current dock states are saved before being forced to auto-hide, so ShowNormal
			// can put the panels back where the user left them.
			this.settingsPanel.DockState = DockState.DockRightAutoHide;

			this.settingsPwmRectifierDockState = settingsPwmRectifierPanel.DockState;
			this.settingsPwmRectifierPanel.DockState = DockState.DockRightAutoHide;

			this.settings8960Panel.DockState = DockState.DockRightAutoHide;

			// Show the scada
			settings8960Panel.Show();
			scadaPanel.Show(dockPanel, DockState.Document);

			this.scadaView = true;

			settings8960.WriteSetting("ScadaView");

			// Entering either view always turns continuous refresh on, whatever state it was in
			// before.
			SelectStartOrStopMeter();
		}

		public void ShowNormal()
		{
			// Make sure the scada doens't appear
			this.scadaPanel.Hide();

			// Display the diagram
			diagramPanel.Show(dockPanel, DockState.Document);
			dockPanelMeters.Show();

			// The null checks let ShowNormal run even if the panels were not built; OnLoad calls
			// it only after Initialize, so they exist then.
			if(settingsPanel != null)
			{
				settingsPanel.DockState = settingsDockState;
			}

			if(settingsPwmRectifierPanel != null)
			{
				settingsPwmRectifierPanel.DockState = settingsPwmRectifierDockState;
			}

			if(settings8960Panel != null)
			{
				settings8960Panel.Hide();
			}

			this.scadaView = false;

			// Runs after scadaView is cleared and the meter dock is shown again, so the graphic
			// lays out its knobs and meters while visible.
			dfigGraphic.UpdateKnobsAndMetersPosition();

			settings8960.WriteSetting("NormalView");

			SelectStartOrStopMeter();
		}
		#endregion

		#region Evenements diverses
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Gestion du SettingsChanged
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "DfigType":
					// The two DFIG types hide the PWM rectifier panel, turn off both refresh menu
					// items and stop its range timer; any other type, such as PMSG, shows the
					// panel, rewrites all its settings to the device and starts the timer.
					if((LVEmsDfig.FunctionType)settings["DfigType"].Value == LVEmsDfig.FunctionType.DFIG_NONBYP ||
						(LVEmsDfig.FunctionType)settings["DfigType"].Value == LVEmsDfig.FunctionType.DFIG_BYPASS)
					{
						this.settingsPwmRectifierPanel.Hide();
						this.viewRefreshMenu.Enabled = false;
						this.viewContinuousRefreshMenu.Enabled = false;

						this.settingsPwmRectifier.StopTimerRange();
					}
					else
					{
						this.settingsPwmRectifierPanel.Show();
						this.viewRefreshMenu.Enabled = true;
						this.viewContinuousRefreshMenu.Enabled = true;

						// Initialize all the settings.
						this.SettingsPwmRectifier.WriteAllSettings();
						this.settingsPwmRectifier.StartTimerRange();
					}
					break;

				// StartStop changes from either settings object are accepted here with no action.
				case "StartStop":
					break;
			}
		}

		// Initialise la fenetre de Settings
		protected override void Initialize()
		{
			// Initialisation des fenetres Docking
			System.Type stringType = typeof(global::RaltaLia.Instruments.SellaRex.Resources.Translation.Strings);

			settingsPanel = new SellaRexSettingsPanel();
			// Reads the serial number through moduleEms, so OnLoad has to fetch the controller
			// before calling this method.
			settingsPanel.SetSerialNumber(moduleEms.GetModuleSerialNumber());
			settingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
			settingsPanel.InitGrid(settings);
			settingsPanel.Show(dockPanel, DockState.DockRight);

			this.settings8960Panel = new SellaRexSettings8960Panel();
			languageProvider.SetTranslationID(settings8960Panel, "Settings8960Title");
			LVThreadSafe.SetPropertyFromResKey (settings8960Panel, stringType, "Settings8960Title", "Text", null);
			settings8960Panel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
			settings8960Panel.InitGrid(settings8960);
			// Both secondary panels split the main settings panel's pane, each taking the bottom
			// half of the area it is given.
			settings8960Panel.Show(this.settingsPanel.Pane, DockAlignment.Bottom, 0.5);

			settingsPwmRectifierPanel = new SellaRexPwmRectifierSettingsPanel();
			settingsPwmRectifierPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop |
				DockAreas.DockBottom;
			settingsPwmRectifierPanel.InitGrid(settingsPwmRectifier);
			settingsPwmRectifierPanel.Show(this.settingsPanel.Pane, DockAlignment.Bottom, 0.5);

			// Give priority to right docking for the settings window
			dockPanel.DockRightPortion = 380;

			// Set Dfig Graph docking window as the active window
			dfigGraphic.Activate();

			// Starts in normal mode
			this.SettingsDfig["DfigType"].Value = LVEmsDfig.FunctionType.DFIG_NONBYP;
			this.SettingsDfig.WriteAllSettings();
		}

		// Process the Menu Click
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			// The menu ids come from idProvider in InitializeComponent and are the same strings
			// ProcessCommand matches.
			string id = ((LVModuleMenuEventArgs)e).Id;

			this.ProcessCommand(id);
		}

		// Process the Menu Popup
		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs)e).Id;

			switch (id)
			{
				case "View":
					// Keeps the check mark in step with the panel before the View menu opens,
					// since ShowDfigSettingsPanel decides whether to show or hide from this check
					// mark.
					this.settingsMenu.Checked = !DfigSettingsPanel.IsHidden;
					break;
			}
		}

		// Called before the form is really loaded, but after
		// the constructor has been called
		private void OnLoad(object sender, EventArgs e)
		{
			LVModule module = SellaRex.GetApp().Module;
			IFactory moduleServer = module.AcqFactory;

			// Uses module9063Index as it stands at load time, which is 0 unless SetModule9063Index
			// ran first.
			this.moduleEms = (IEmsDaiController)moduleServer.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
			diagramPanel = new SellaRexDiagramPanel();
			diagramPanel.DockAreas = DockAreas.Document;
			diagramPanel.Show(this.dockPanel, DockState.Document);

			this.scadaPanel = new SellaRexScadaPanel();
			this.scadaPanel.DockAreas = DockAreas.Document;

			// The device is opened before Initialize, because WriteAllSettings there sends
			// settings to it.
			this.moduleEms.OpenDfig();

			Initialize();
			// ShowNormal needs the panels built by Initialize and the diagram and scada panels
			// created above.
			ShowNormal();

			// Creation des sous-fenetres
			connectionsForm = new SellaRexConnectionsForm();
			// These forms are created last, so SetACNetwork and the ConnectionsForm,
			// ControllerForm, PwmControllerForm and SchematicForm properties give null before
			// OnLoad.
			controllerForm = new SellaRexControllerForm();
			pwmControllerForm = new SellaRexPwmControllerForm();
			schematicForm = new SellaRexSchematicForm();
		}

		// Add a record to the Record list
		private void AddRecord(ref System.Collections.ArrayList data, string text, string valueText)
		{
			// Recupere le nom del instrument
			string instrumentName = SellaRex.GetApp().GetType().Name;

			// Recupere l'information de mesures pour chaque meter actif
			LVRecordData recordData = new LVRecordData();

			float val;
			try
			{
				// Parsing uses the current culture; text that is not a number is caught and stored
				// as 0, so "abc" gives 0.0f and no error reaches the caller.
				val = Convert.ToSingle(valueText);
			}
			catch
			{
				val = 0.0f;
			}

			recordData = new LVRecordData(instrumentName, text, val);
			data.Add(recordData);
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			SellaRexModuleForm mainForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
			SellaRexSettings dfigSettings = mainForm.SettingsDfig;

			LVModule module = SellaRex.GetApp().Module;
			IFactory moduleServer = module.AcqFactory;

			// Fetches the controller again for module9063Index, so the device closed here is the
			// one chosen by the last SetModule9063Index or by OnLoad.
			this.moduleEms = (IEmsDaiController)moduleServer.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			IntPtr hWndActive = SellaRex.GetApp().GetWndParent();
			// Activation and focus go back to the parent window before this window goes away.
			Win32.SetActiveWindow((Int32)hWndActive);
			Win32.SetFocus((Int32)SellaRex.GetApp().GetWndParent());

			// No refresh request or range check may follow CloseDfig.
			this.timerRefresh.Stop();
			this.settings.StopTimerRange();
			this.settingsPwmRectifier.StopTimerRange();

			// The Stop value is set and all settings are written before CloseDfig, so the device
			// gets the stop command while it is still open; the close itself is never cancelled.
			dfigSettings["StartStop"].Value = StartStopStatus.Stop;
			dfigSettings.WriteAllSettings();

			this.moduleEms.CloseDfig();
		}

		// Gère le timer de Refresh automatique pour les Meters (lorsque actif)
		private void OnRefreshTick(object sender, EventArgs e)
		{
			if(this.scadaView)
			{
				// In scada view all three settings groups are asked to refresh scada meters; in
				// normal view the 8960 group is skipped.
				settings.WriteSetting("RefreshScadaMeters");
				settings8960.WriteSetting("RefreshScadaMeters");
				settingsPwmRectifier.WriteSetting("RefreshScadaMeters");
			}
			else
			{
				settings.WriteSetting("Refresh");
				settingsPwmRectifier.WriteSetting("Refresh");
			}
		}

		// Gère le menu (sauf fenetre de configuration)
		private void ProcessCommand(string id)
		{
			switch (id)
			{
				case "File.Close":
					Close();
					break;

				case "View.Settings":
					this.ShowDfigSettingsPanel();

					if ((LVEmsDfig.FunctionType)settings["DfigType"].Value == LVEmsDfig.FunctionType.PMSG)
					{
						ShowDfigSettingsPwmRectifierPanel();
					}
					break;

				case "View.ZoomIn":
					diagramPanel.ZoomIn();
					break;

				case "View.ZoomOut":
					diagramPanel.ZoomOut();
					break;

				case "View.Refresh":
					// En cas de rafraichissement continu, l'arrete d'abord
					StopContinuousRefresh();
					
					settings.WriteSetting("Refresh");
					settingsPwmRectifier.WriteSetting("Refresh");
					// Sends refresh requests through both settings groups and then asks the
					// application for data.
					SellaRex.GetApp().AskData();
					break;

				case "View.ContinuousRefresh":
					// The menu check mark is the only record of whether continuous refresh is on,
					// and the start and stop methods keep it in step with the timer.
					if (viewContinuousRefreshMenu.Checked)
					{
						StopContinuousRefresh();
					}
					else
					{
						StartContinuousRefresh();
					}
					break;

				case "Help.Contents":
					MessageBox.Show(Instruments.SellaRex.Resources.Translation.Strings.LKEY_131,
						Instruments.SellaRex.Resources.Translation.Strings.LKEY_130,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;

				default:
					// Ids that match no case are only traced and have no other effect.
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		private void ShowDfigSettingsPanel()
		{
			// The check mark shows whether the panel is currently visible, so unchecked means show
			// and checked means hide; this method leaves the check mark as it is, and OnMenuPopUp
			// sets it again.
			if (!settingsMenu.Checked)
			{
				if (settingsPanel == null)
				{
					settingsPanel = new SellaRexSettingsPanel();
				}
				else
				{
					settingsPanel.Show();
				}
			}
			else
			{
				settingsPanel.Hide();
			}
		}

		private void ShowDfigSettings8960Panel()
		{
			// Showing only takes effect in scada view; hiding happens in either view.
			if (!settingsMenu.Checked)
			{
				if(scadaView)
				{
					if (settings8960Panel == null)
					{
						settings8960Panel = new SellaRexSettings8960Panel();
					}
					else
					{
						settings8960Panel.Show();
					}
				}
			}
			else
			{
				this.settings8960Panel.Hide();
			}
		}

		private void ShowDfigSettingsPwmRectifierPanel()
		{
			// Follows the same check mark as the main settings panel, so both panels are shown or
			// hidden together.
			if (!settingsMenu.Checked)
			{
				if (settingsPwmRectifierPanel == null)
				{
					settingsPwmRectifierPanel = new SellaRexPwmRectifierSettingsPanel();
				}
				else
				{
					settingsPwmRectifierPanel.Show();
				}
			}
			else
			{
				settingsPwmRectifierPanel.Hide();
			}
		}

		// Demarre la refonte continue des mesures
		private void StartContinuousRefresh()
		{
			// The menu check, the toolbar button and the timer are set together so all three
			// agree.
			viewContinuousRefreshMenu.Checked = true;
			dfigGraphic.ContRefreshButton.Checked = true;
			timerRefresh.Start();
		}

		// Arrete la refonte continue des mesures
		private void StopContinuousRefresh()
		{
			// The timer is stopped before the check marks are cleared, so no tick runs after both
			// show continuous refresh as off.
			timerRefresh.Stop();
			viewContinuousRefreshMenu.Checked = false;
			dfigGraphic.ContRefreshButton.Checked = false;
		}

		private void SelectStartOrStopMeter()
		{
			// Both ShowScada and ShowNormal end here, so continuous refresh is always on after a
			// view change.
			StartContinuousRefresh();
		}

		private void SellaRexModuleForm_Activated(object sender, EventArgs e)
		{
			// In the Win32 SetWindowPos call, -2 means not topmost and the flags mean show the
			// window without moving or resizing it, so the 50, 50, 0, 0 position and size are
			// ignored.
			Win32.SetWindowPos((uint)(int)Handle, -2, 50, 50, 0, 0, 0x40 | 0x02 | 0x01);
		}

		private void SellaRexModuleForm_Deactivate(object sender, EventArgs e)
		{
			// Making the window topmost and then not topmost again leaves it at the top of the
			// ordinary windows without keeping it above all others.
			Win32.SetWindowPos((uint)(int)Handle, -1, 50, 50, 0, 0, 0x40 | 0x02 | 0x01);
			Win32.SetWindowPos((uint)(int)Handle, -2, 50, 50, 0, 0, 0x40 | 0x02 | 0x01);
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Builds the menus with the ids that ProcessCommand and OnMenuPopUp match, starting with
		/// the Settings item checked to match the settings panel Initialize shows. It stacks the
		/// status strip and the 190-pixel meter dock at the bottom and lets the main dock panel
		/// fill the rest. It also wires Load and Closing to OnLoad and OnClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin2 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient4 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient10 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient11 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient12 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient6 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient13 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient14 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SellaRexModuleForm));
			this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
			this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.fileCloseMenu = new System.Windows.Forms.MenuItem();
			this.settingsMenu = new System.Windows.Forms.MenuItem();
			this.contentsMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuZoomIn = new System.Windows.Forms.MenuItem();
			this.menuZoomOut = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.viewRefreshMenu = new System.Windows.Forms.MenuItem();
			this.viewContinuousRefreshMenu = new System.Windows.Forms.MenuItem();
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
			this.dockPanelMeters = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.toolStripStatusLabelConnectState = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.viewMenu,
            this.helpMenu});
			// 
			// fileCloseMenu
			// 
			this.idProvider.SetId(this.fileCloseMenu, "File.Close");
			this.fileCloseMenu.Index = 0;
			this.fileCloseMenu.Text = "&Close";
			this.languageProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
			// 
			// settingsMenu
			// 
			this.settingsMenu.Checked = true;
			this.idProvider.SetId(this.settingsMenu, "View.Settings");
			this.settingsMenu.Index = 0;
			this.settingsMenu.Text = "&Settings";
			this.languageProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
			// 
			// contentsMenu
			// 
			this.idProvider.SetId(this.contentsMenu, "Help.Contents");
			this.contentsMenu.Index = 0;
			this.contentsMenu.Text = "&Contents and Index...";
			this.languageProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.settingsMenu,
            this.menuItem3,
            this.menuZoomIn,
            this.menuZoomOut,
            this.menuItem4,
            this.viewRefreshMenu,
            this.viewContinuousRefreshMenu});
			this.viewMenu.Text = "&View";
			this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_112");
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuZoomIn
			// 
			this.idProvider.SetId(this.menuZoomIn, "View.ZoomIn");
			this.menuZoomIn.Index = 2;
			this.menuZoomIn.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
			this.menuZoomIn.Text = "Zoom-In";
			this.languageProvider.SetTranslationID(this.menuZoomIn, "MenuZoomIn");
			// 
			// menuZoomOut
			// 
			this.idProvider.SetId(this.menuZoomOut, "View.ZoomOut");
			this.menuZoomOut.Index = 3;
			this.menuZoomOut.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.menuZoomOut.Text = "Zoom-Out";
			this.languageProvider.SetTranslationID(this.menuZoomOut, "MenuZoomOut");
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// viewRefreshMenu
			// 
			this.idProvider.SetId(this.viewRefreshMenu, "View.Refresh");
			this.viewRefreshMenu.Index = 5;
			this.viewRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.viewRefreshMenu.Text = "&Refresh";
			this.languageProvider.SetTranslationID(this.viewRefreshMenu, "MenuRefresh");
			// 
			// viewContinuousRefreshMenu
			// 
			this.idProvider.SetId(this.viewContinuousRefreshMenu, "View.ContinuousRefresh");
			this.viewContinuousRefreshMenu.Index = 6;
			this.viewContinuousRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.viewContinuousRefreshMenu.Text = "&Continuous Refresh";
			this.languageProvider.SetTranslationID(this.viewContinuousRefreshMenu, "MenuContinuousRefresh");
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileCloseMenu});
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_110");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsMenu});
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_114");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelSerialNumber,
            this.toolStripStatusLabelConnectState});
			this.statusStrip.Location = new System.Drawing.Point(0, 648);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(854, 22);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabelSerialNumber
			// 
			this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
			this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelSerialNumber.Text = "toolStripStatusLabel1";
			// 
			// dockPanelMeters
			// 
			this.dockPanelMeters.ActiveAutoHideContent = null;
			this.dockPanelMeters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanelMeters.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockPanelMeters.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanelMeters.DockTabStatusDocument = false;
			this.dockPanelMeters.DockTabStatusToolWindow = false;
			this.dockPanelMeters.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanelMeters.Location = new System.Drawing.Point(0, 458);
			this.dockPanelMeters.Name = "dockPanelMeters";
			this.dockPanelMeters.Size = new System.Drawing.Size(854, 190);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.dockPanelMeters.Skin = dockPanelSkin1;
			this.dockPanelMeters.TabIndex = 3;
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel.Location = new System.Drawing.Point(0, 0);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(854, 458);
			dockPanelGradient4.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient4.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin2.DockStripGradient = dockPanelGradient4;
			tabGradient8.EndColor = System.Drawing.SystemColors.Control;
			tabGradient8.StartColor = System.Drawing.SystemColors.Control;
			tabGradient8.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin2.TabGradient = tabGradient8;
			dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
			tabGradient9.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.ActiveTabGradient = tabGradient9;
			dockPanelGradient5.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient5.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient2.DockStripGradient = dockPanelGradient5;
			tabGradient10.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.InactiveTabGradient = tabGradient10;
			dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient2;
			tabGradient11.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient11.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient11.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient11.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient2.ActiveCaptionGradient = tabGradient11;
			tabGradient12.EndColor = System.Drawing.SystemColors.Control;
			tabGradient12.StartColor = System.Drawing.SystemColors.Control;
			tabGradient12.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.ActiveTabGradient = tabGradient12;
			dockPanelGradient6.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient6.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient2.DockStripGradient = dockPanelGradient6;
			tabGradient13.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient13.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.InactiveCaptionGradient = tabGradient13;
			tabGradient14.EndColor = System.Drawing.Color.Transparent;
			tabGradient14.StartColor = System.Drawing.Color.Transparent;
			tabGradient14.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient2.InactiveTabGradient = tabGradient14;
			dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient2;
			dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin2;
			this.dockPanel.Skin = dockPanelSkin2;
			this.dockPanel.TabIndex = 4;
			// 
			// toolStripStatusLabelConnectState
			// 
			this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
			this.toolStripStatusLabelConnectState.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelConnectState.Text = "toolStripStatusLabel1";
			// 
			// SellaRexModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(854, 670);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.dockPanelMeters);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(16, 415);
			this.Name = "SellaRexModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Text = "BLDC Motor/DFIG Control";
			this.languageProvider.SetTranslationID(this, "LKEY_120");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
