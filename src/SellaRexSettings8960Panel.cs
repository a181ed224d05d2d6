/*
 * Dockable window whose property grid edits a Setting object. InitGrid links the setting's refresh
 * notification to a grid refresh, translates the setting and selects it in the grid. OnTranslate
 * reapplies the window title and the setting's translations when the language changes. Turning the
 * mouse wheel over the form or grid steps the selected value through its step converter, and
 * closing the window only hides it so its state is kept.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Settings;
using System.ComponentModel;
using System.Resources;
using System.Reflection;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// Dockable panel showing a SellaRexSettings8960 object in a property grid.
    /// </summary>
    public class SellaRexSettings8960Panel : DockContent
    {
        #region Design Methods

        /// <summary>
        /// Runs the parameterless constructor first so the grid exists, then sets the title only
        /// when both resource name and key are non-empty.
        /// </summary>
        public SellaRexSettings8960Panel(Assembly assmbly, string ressources, string key)
            : this()
        {
            strRes = ressources;
            strKey = key;

            if (strRes != "" && strKey != "")
            {
                Text = RaltaLia.Settings.Setting.GetText(assmbly, strRes, strKey);
            }
        }
        /// <summary>
        /// Kept so Translate can rebuild the title later; empty values leave the title as it is.
        /// </summary>
        protected string strRes = "";
        protected string strKey = "";
        private PropertyBag selectedBag = new PropertyBag(); //Currently selected grid element
        
        public SellaRexSettings8960Panel()
        {
            InitializeComponent();
            // For the mouse wheel to work on all controls
            MouseWheel += new MouseEventHandler(OnMouseWheel);
            propertyGrid.MouseWheel += new MouseEventHandler(OnMouseWheel);
        }

        /// <summary>
        /// Subscribes before selecting; calling this twice for the same setting adds a second
        /// handler, so each notification then refreshes twice.
        /// </summary>
        public void InitGrid(RaltaLia.Settings.Setting setting)
        {
            setting.RefreshNotification += new EventHandler(OnRefreshNotification);
            setting.Translate();
            propertyGrid.SelectedObject = setting;
            RefreshGrid();
        }

        #endregion

        #region Generic Methods
        
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            Translate();
        }
        
        /// <summary>
        /// Looks the title up in this type's assembly, not the assembly passed to the constructor.
        /// </summary>
        public void Translate()
        {
            if (strRes != "" && strKey != "")
            {
                Text = RaltaLia.Settings.Setting.GetText(GetType().Assembly, strRes, strKey);
            }
            if (propertyGrid.SelectedObject is RaltaLia.Settings.Setting)
            {
                ((RaltaLia.Settings.Setting)propertyGrid.SelectedObject).Translate();
            }
        }

        public void RefreshGrid()
        {
            LVThreadSafe.Refresh(propertyGrid);
        }

        /// <summary>
        /// Reads through the application's main form, not the grid's selected object; returns null
        /// when there is no main form, and the cast throws if the form is another type.
        /// </summary>
        public SellaRexSettings8960 Settings8960
        {
            get
            {
                SellaRexModuleForm mainForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
                if (mainForm != null)
                    return mainForm.Settings8960Dfig;
                else
                    return null;
            }
        }
        
        #endregion

        #region Event Methods
        
        /// <summary>
        /// Cancelling the close keeps the window and its grid alive for a later Show.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// One wheel notch is 120 delta units: 240 gives 2 steps, -120 gives -1, and a partial 60
        /// truncates to 0. Only Control held alone counts as the control state.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            Int32 iDelta = 0;
            Int32 iMouseX = 0;
            Int32 iMouseY = 0;
            Boolean bControlState = false;

            if (!IsDisposed)
            {
                if (propertyGrid.SelectedObject == null)
                    return;
                // Category rows have no PropertyDescriptor, so they are skipped.
                if (propertyGrid.SelectedGridItem.PropertyDescriptor != null && typeof(Setting).IsInstanceOfType(propertyGrid.SelectedObject))
                {
                    SettingModifier myModifier = ((Setting)(propertyGrid.SelectedObject))[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
                    // Checks the converter type for IStepConverter before casting its instance, so
                    // properties without step support ignore the wheel.
                    if (myModifier.TypeConverter.GetInterface("IStepConverter") != null)
                    {
                        iDelta = (Int32)(e.Delta / 120.0);
                        iMouseX = e.X;
                        iMouseY = e.Y;
                        if (!myModifier.ReadOnly)
                        {
                            bControlState = Control.ModifierKeys == Keys.Control;
                            ((IStepConverter)myModifier.Converter).MouseWheel(iDelta, iMouseX, iMouseY, bControlState, myModifier);
                            RefreshGrid();
                        }
                    }
                }
            }
        }
        private void OnRefreshNotification(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Splitter position is set again when the dock state changes, because docking resizes the
        /// grid.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            propertyGrid.SetSpitterTo(260);
        }

        private void OnDockStateChanged(object sender, EventArgs e)
        {
            propertyGrid.SetSpitterTo(260);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private LVPropertyGrid propertyGrid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // SellaRexSettings8960Panel
            // 
            this.AutoHidePortion = 400D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SellaRexSettings8960Panel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.DockStateChanged += new EventHandler(this.OnDockStateChanged);
            this.FormClosing += new FormClosingEventHandler(this.OnClosing);
            this.Shown += new EventHandler(this.OnShown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
