/*
 * Dockable window whose property grid edits a Setting object, with a serial number shown in its
 * tab. InitGrid links the setting's refresh event to a grid refresh, translates it and selects it.
 * OnTranslate rebuilds the tab text from a translated label and the serial number, then translates
 * the title and grid. Turning the mouse wheel steps the selected numeric value, and closing only
 * hides the window.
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
    /// Dockable panel showing a SellaRexSettings object in a property grid, with the serial number
    /// in its tab.
    /// </summary>
    public class SellaRexSettingsPanel : DockContent
    {
        #region Design Methods

        /// <summary>
        /// Chains to the parameterless constructor so the grid is built before the title is set;
        /// the title is set only when both strings are non-empty.
        /// </summary>
        public SellaRexSettingsPanel(Assembly assmbly, string ressources, string key)
            : this()
        {
            strRes = ressources;
            strKey = key;

            if (strRes != "" && strKey != "")
            {
                Text = RaltaLia.Settings.Setting.GetText(assmbly, strRes, strKey);
            }
        }
        protected string strRes = "";
        protected string strKey = "";
        private PropertyBag selectedBag = new PropertyBag(); //Currently selected grid element
        /// <summary>
        /// Empty by default, so until it is set the tab reads the label followed by " - ".
        /// </summary>
        private string serialNumber = "";
        
        public SellaRexSettingsPanel()
        {
            InitializeComponent();
            // For the mouse wheel to work on all controls
            MouseWheel += new MouseEventHandler(OnMouseWheel);
            propertyGrid.MouseWheel += new MouseEventHandler(OnMouseWheel);
        }

        /// <summary>
        /// Each call adds a handler, so calling it twice for one setting makes every notification
        /// refresh twice.
        /// </summary>
        public void InitGrid(RaltaLia.Settings.Setting setting)
        {
            setting.RefreshNotification += new EventHandler(OnRefreshNotification);
            setting.Translate();
            propertyGrid.SelectedObject = setting;
            RefreshGrid();
        }

        /// <summary>
        /// Only stores the value; the tab text changes at the next OnTranslate.
        /// </summary>
        public void SetSerialNumber(string value)
        {
            serialNumber = value;
        }

        #endregion

        #region Generic Methods
        
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            // With serial number 123 the tab reads the LKEY_126 label, then " - 123".
            this.TabText = Resources.Translation.Strings.LKEY_126 + " - " + serialNumber;
            Translate();
        }
        
        public void Translate()
        {
            if (strRes != "" && strKey != "")
            {
                // Uses this type's assembly, not the one given to the constructor.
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
        /// Comes from the main form's SettingsDfig, not from the grid selection; null without a
        /// main form.
        /// </summary>
        public SellaRexSettings Settings
        {
            get
            {
                SellaRexModuleForm mainForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
                if (mainForm != null)
                    return mainForm.SettingsDfig;
                else
                    return null;
            }
        }
        
        #endregion

        #region Event Methods
        
        /// <summary>
        /// Hiding instead of closing keeps the panel and its selected setting for reuse.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Delta is divided by 120 per notch and truncated, so 240 steps twice and 60 not at all;
        /// read-only properties and properties without IStepConverter are skipped.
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
                // Category rows have no PropertyDescriptor and are ignored.
                if (propertyGrid.SelectedGridItem.PropertyDescriptor != null && typeof(Setting).IsInstanceOfType(propertyGrid.SelectedObject))
                {
                    SettingModifier myModifier = ((Setting)(propertyGrid.SelectedObject))[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
                    if (myModifier.TypeConverter.GetInterface("IStepConverter") != null)
                    {
                        iDelta = (Int32)(e.Delta / 120.0);
                        iMouseX = e.X;
                        iMouseY = e.Y;
                        if (!myModifier.ReadOnly)
                        {
                            // True only when Control is the sole modifier key held.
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

        private void OnShown(object sender, EventArgs e)
        {
            // Set only when the window is first shown; unlike the 8960 panel, this panel has no
            // handler for dock state changes.
            propertyGrid.SetSpitterTo(230);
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
            this.propertyGrid.Location = new System.Drawing.Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = false;
            // 
            // SellaRexSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SellaRexSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.OnClosing);
            this.Shown += new EventHandler(this.OnShown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
