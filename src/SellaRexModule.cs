namespace RaltaLia.Instruments.SellaRex
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
    using System.Collections;

	using RaltaLia.Acq;

	using WeifenLuo.WinFormsUI.Docking;


	/// <summary>
	/// Class for the SellaRex Module housing.
	/// </summary>
	public class SellaRexModule : LVModule, IInitializable
	{
		#region Fields
        protected SellaRexModuleForm moduleForm;
		protected IntPtr mParentWindow;

        #endregion

        #region Attributes
        private RaltaLia.Acq.IAcqClient	acqClient;
        private RaltaLia.Acq.IAcqClient acqClientPmsg;
        private RaltaLia.Acq.IAcqClient acqClientPmsg2;
        private SellaRexData dfigData;
        private SellaRexDataPmsg dfigDataPmsg;
        private int module9063Index = -1;
        private int module9063DualIndex = -1;
        #endregion
		#region Constructors
		
		public SellaRexModule(IntPtr hParent, SellaRexSettings settings, int port)
			: base()
		{
			mParentWindow = hParent;
			// Connects by .NET Remoting to the acquisition factory on the local machine; the port
			// must match the one the server listens on.
			mAcqFactory = (RaltaLia.AcqInterfaces.IFactory)Activator.GetObject(typeof(RaltaLia.AcqInterfaces.IFactory), @"tcp://localhost:"+port+"/LVDacEmsAcq.rem");
		}

		#endregion
		#region IDisposable members

        /// <summary>
        /// Stops every acquisition thread that was started before releasing the base module, so no
        /// thread calls UpdateData on a disposed form.
        /// </summary>
        public override void Dispose()
        {
            // stop acquisition threads
            if (this.acqClient != null)
            {
                ((LVAcqClient)this.acqClient).StopThread();
            }
            // The PMSG clients exist only after StartThreadsPMSG, hence the null checks.
            if (this.acqClientPmsg != null)
            {
                ((LVAcqClient)this.acqClientPmsg).StopThread();
            }
            if (this.acqClientPmsg2 != null)
            {
                ((LVAcqClient)this.acqClientPmsg2).StopThread();
            }
            base.Dispose();
        }

		#endregion
		#region IInitializable Members

		public virtual int Initialize()
		{
            // The form is created here rather than in the constructor; the panel getters below
            // read it through moduleForm.
            this.moduleForm = new SellaRexModuleForm(mParentWindow);
            this.Controls.Add(this.moduleForm);
			return 0;
		}
		
		#endregion
		#region Event Handlers

		public virtual void OnSettingsChanged(object sender, EventArgs args)
		{				
        }
		#endregion
        #region Methods commented
        /// <summary>
        /// Get the window module settings to send on the module
        /// </summary>
        /// <param name="dfigSerialize"></param>
        /// <param name="settings"></param>
        /// <param name="settingsPWMRectifier"></param>
        public void GetSettings(ref LVDacEms.LVEmsCommon.SellaRexSerializable dfigSerialize, SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPWMRectifier)
        {   // create the helper that get the settings into the serializable structure
            // The helper fills dfigSerialize through ref during construction; the object is then
            // discarded.
            new SellaRexHelper(ref dfigSerialize, settings, settingsPWMRectifier);
        }

        /// <summary>
        /// Set the window module settings with the received new settings
        /// </summary>
        /// <param name="dfigDeserialize"></param>
        /// <param name="settings"></param>
        /// <param name="settingsPWMRectifier"></param>
        public void SetSettings(LVDacEms.LVEmsCommon.SellaRexSerializable dfigDeserialize, SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPWMRectifier)
        {   // create the helper that set the settings
            // The update may be queued to the window thread, so settings can still be old when
            // this returns.
            new SellaRexHelper(dfigDeserialize, settings, settingsPWMRectifier);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Getter on the SellaRex Settings panel
        /// </summary>
        public SellaRexSettingsPanel SettingsPanel
        {
            get { return this.moduleForm.DfigSettingsPanel; }
        }
        /// <summary>
        /// Getter on the 8960 settings panel
        /// </summary>
        public SellaRexSettings8960Panel Settings8960Panel
        {
            get { return this.moduleForm.DfigSettings8960Panel; }
        }
        /// <summary>
        /// Getter on the PWM Regulator settings panel
        /// </summary>
        public SellaRexPwmRectifierSettingsPanel SettingsPwmRectifierPanel
        {
            get { return this.moduleForm.DfigPwmRectifierSettingsPanel; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="instrument"></param>
        public override void StartInstrument(Type instrument)
        {
        }

        /// <summary>
        /// Start the acquisition thread
        /// </summary>
        public void StartThreads()
        {
            // Calling this again replaces the client reference without stopping the previous
            // thread.
            this.acqClient = new LVAcqClient(new RaltaLia.Acq.InitializeAcq(this.InitializeData), new RaltaLia.Acq.UpdateData(this.UpdateData));
            ((LVAcqClient)this.acqClient).ResumeThread();
        }
        /// <summary>
        /// Stop the acquisition thread
        /// </summary>
        public void StopThreads()
        {
            ((LVAcqClient)this.acqClient).StopThread();
        }
        /// <summary>
        /// Stop all acq threads
        /// </summary>
        public void StopThreadsPMSG()
        {
            ((LVAcqClient)this.acqClient).StopThread();
            if (this.acqClientPmsg != null)
                ((LVAcqClient)this.acqClientPmsg).StopThread();
            if (this.acqClientPmsg2 != null)
                ((LVAcqClient)this.acqClientPmsg2).StopThread();
        }
        /// <summary>
        /// Start all acq threads
        /// </summary>
        public void StartThreadsPMSG()
        {
            // Three clients share one UpdateData handler, which tells the data types apart by a
            // failed cast.
            this.acqClient = new LVAcqClient(new RaltaLia.Acq.InitializeAcq(this.InitializeData), new RaltaLia.Acq.UpdateData(this.UpdateData));
            ((LVAcqClient)this.acqClient).ResumeThread();
            // Uses the same module index as the main client but reads SellaRexDataPmsg.
            this.acqClientPmsg = new LVAcqClient(new RaltaLia.Acq.InitializeAcq(this.InitializeDataPmsg), new RaltaLia.Acq.UpdateData(this.UpdateData));
            ((LVAcqClient)this.acqClientPmsg).ResumeThread();
            // The optional sensors use the dual index, which must be set with
            // SetModule9063DualIndex before starting.
            this.acqClientPmsg2 = new LVAcqClient(new RaltaLia.Acq.InitializeAcq(this.InitializeDataPmsg2), new RaltaLia.Acq.UpdateData(this.UpdateData));
            ((LVAcqClient)this.acqClientPmsg2).ResumeThread();
        }
        /// <summary>
        /// set the 9063 module index
        /// </summary>
        /// <param name="index"></param>
        public void SetModule9063Index(int index)
        {
            // Read by InitializeData when the acquisition thread starts, so set it before
            // StartThreads; -1 means not set.
            module9063Index = index;
        }
        /// <summary>
        /// set the 9063 dual module index
        /// </summary>
        /// <param name="index"></param>
        public void SetModule9063DualIndex(int index)
        {
            module9063DualIndex = index;
        }
        /// <summary>
        /// Does nothing
        /// </summary>
        protected override void InitializeAcq() 
		{
        }
        /// <summary>
        /// Acq initializer.
        /// </summary>
        /// <returns></returns>
        protected IAcqDataProvider InitializeData()
        {
            // The multi-instance id is the module index, so each hardware module gets its own
            // provider.
            SellaRex lvApp = (SellaRex)LVApp.GetApp(typeof(SellaRex));
            LVBasicAcqDataProvider acqDataProvider = null;
            RaltaLia.AcqInterfaces.IFactory acqFactory = lvApp.AcqFactory;

            // Create an instance of the LVBasicAcqProvider. Specify multi instance id.
            acqDataProvider = (LVBasicAcqDataProvider)acqFactory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);

            // Registers SellaRexData as the data type this provider delivers.
            acqDataProvider.InitDataReception(typeof(SellaRexData), module9063Index, 1); //Initialise the provider

            return acqDataProvider;
        }
        /// <summary>
        /// Pmsg sensors Acq initializer
        /// </summary>
        /// <returns></returns>
        protected IAcqDataProvider InitializeDataPmsg()
        {
            SellaRex lvApp = (SellaRex)LVApp.GetApp(typeof(SellaRex));
            LVBasicAcqDataProvider acqDataProvider = null;
            RaltaLia.AcqInterfaces.IFactory acqFactory = lvApp.AcqFactory;

            // Create an instance of the LVBasicAcqProvider. Specify multi instance id.
            acqDataProvider = (LVBasicAcqDataProvider)acqFactory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);

            // Same provider instance id as InitializeData, but it delivers SellaRexDataPmsg.
            acqDataProvider.InitDataReception(typeof(SellaRexDataPmsg), module9063Index, 1); //Initialise the provider

            return acqDataProvider;
        }
        /// <summary>
        /// Pmsg optional sensors Acq initializer
        /// </summary>
        /// <returns></returns>
        protected IAcqDataProvider InitializeDataPmsg2()
        {
            SellaRex lvApp = (SellaRex)LVApp.GetApp(typeof(SellaRex));
            LVBasicAcqDataProvider acqDataProvider = null;
            RaltaLia.AcqInterfaces.IFactory acqFactory = lvApp.AcqFactory;

            // Create an instance of the LVBasicAcqProvider. Specify multi instance id.
            acqDataProvider = (LVBasicAcqDataProvider)acqFactory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063DualIndex, null);

            // Uses the dual module index, so it fails if that index was left at -1.
            acqDataProvider.InitDataReception(typeof(SellaRexDataPmsg), module9063DualIndex, 1); //Initialise the provider

            return acqDataProvider;
        }
        /// <summary>
        /// Updatedata mecanism for acquisition the instrument is performed with the module
        /// </summary>
        /// <param name="aData"></param>
        protected void UpdateData(LVAcqData[] aData)
        {
            // check for the right data type
            if (aData == null || aData.Length == 0)
            {
                // Empty or missing batches are ignored; only the first element of a batch is ever
                // used.
                return;
            }
            try
            {   // get the data
                // A failed cast here is the normal sign of a PMSG packet, handled by the catch
                // below.
                dfigData = (SellaRexData)aData[0];
                // get the acquired channels
                ArrayList alData = dfigData.GetAllChannels();
                // send data to module forme which should be a SellaRexModuleForm
                ((SellaRexModuleForm)this.ModuleForm).UpdateData((float[])alData[0]);
            }
            catch
            {// if error occured then assume pmsg data has been received
                // Any exception from the DFIG path, not only a bad cast, leads to this branch.
                try
                {   // get pmsg data and convert it to appropriate type
                    dfigDataPmsg = (SellaRexDataPmsg)aData[0];

                    // These lookups do not feed the update below; a failure in any of them still
                    // skips the update.
                    LVModule module = SellaRex.GetApp().Module;
                    SellaRexModuleForm moduleForm = (SellaRexModuleForm)(module.ModuleForm);
                    RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory;
                    LVDacEms.LVEmsCommon.IEmsDaiController daiCtrl = (LVDacEms.LVEmsCommon.IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(LVDacEms.LVEmsCommon.IEmsDaiController), module9063DualIndex);
                    // get the data and fill the proper fields
                    float[] data = dfigDataPmsg.GetAllData();
                    ((SellaRexModuleForm)this.ModuleForm).UpdateDataPmsg(data);
                }
                catch
                {   // error while updating data
                    // Failures are only traced and the batch is dropped, so the acquisition thread
                    // keeps running.
                    Trace.Write("Erreur dans le refresh des données");
                }
            }

        }
        /// <summary>
        /// Does nothing
        /// </summary>
        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri) {}
        /// <summary>
        /// Does nothing
        /// </summary>
        protected override void OnInstrumentClosing(LVInstrumentEventArgs e) {}
        /// <summary>
        /// Does nothing
        /// </summary>
        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e) {}

        #endregion
    }
}
