// Stand-in for the maker's variant of the docking library (WeifenLuo.WinFormsUI.Docking). Plain
// layout without tabs, floating or drag-docking: a DockPanel shows its active document in the
// centre and its tool windows stacked on their side; auto-hidden and hidden contents are not shown.
// The real library is not to be had, and the published DockPanelSuite lacks this variant's members.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	public enum DockState
	{
		Unknown, Float, DockTopAutoHide, DockLeftAutoHide, DockBottomAutoHide, DockRightAutoHide,
		Document, DockTop, DockLeft, DockBottom, DockRight, Hidden
	}

	[Flags]
	public enum DockAreas
	{
		Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32
	}

	public enum DockAlignment { Left, Right, Top, Bottom }

	public enum DocumentStyle { DockingMdi, DockingWindow, DockingSdi, SystemMdi }

	public class DockPanelGradient
	{
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public LinearGradientMode LinearGradientMode { get; set; }
	}

	public class TabGradient : DockPanelGradient
	{
		public Color TextColor { get; set; }
	}

	public class AutoHideStripSkin
	{
		public DockPanelGradient DockStripGradient { get; set; }
		public TabGradient TabGradient { get; set; }
	}

	public class DockPaneStripGradient
	{
		public TabGradient ActiveTabGradient { get; set; }
		public DockPanelGradient DockStripGradient { get; set; }
		public TabGradient InactiveTabGradient { get; set; }
	}

	public class DockPaneStripToolWindowGradient : DockPaneStripGradient
	{
		public TabGradient ActiveCaptionGradient { get; set; }
		public TabGradient InactiveCaptionGradient { get; set; }
	}

	public class DockPaneStripSkin
	{
		public DockPaneStripGradient DocumentGradient { get; set; }
		public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
	}

	public class DockPanelSkin
	{
		public AutoHideStripSkin AutoHideStripSkin { get; set; }
		public DockPaneStripSkin DockPaneStripSkin { get; set; }
	}

	/// <summary>
	/// A form shown inside a DockPanel.
	/// </summary>
	public class DockContent : Form
	{
		protected HelpProvider mHelpProvider = new HelpProvider();
		private DockPanel dockPanel;
		private DockState dockState = DockState.Unknown;
		private bool isHidden = true;

		public event EventHandler DockStateChanged;

		public DockContent()
		{
			TabText = "";
			AllowEndUserDocking = true;
			CloseButton = true;
			AutoHidePortion = 0.25;
			DockAreas = DockAreas.Document | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
		}

		/// <summary>
		/// In this stub DockAreas is stored but never checked; DockPanelSuite refuses to dock a
		/// content in an area that its DockAreas does not allow.
		/// </summary>
		public DockAreas DockAreas { get; set; }
		public DockState ShowHint { get; set; }
		public string TabText { get; set; }
		public double AutoHidePortion { get; set; }
		public bool AllowEndUserDocking { get; set; }
		public bool CloseButton { get; set; }

		public DockPanel DockPanel
		{
			get { return dockPanel; }
		}

		/// <summary>The pane of the side (or centre) the content is docked to.</summary>
		public DockPane Pane
		{
			get { return dockPanel != null ? dockPanel.PaneOf(dockState) : null; }
		}

		public bool IsHidden
		{
			get { return isHidden; }
		}

		public DockState DockState
		{
			get { return dockState; }
			set
			{
				if (dockState == value)
					return;
				dockState = value;
				if (dockPanel != null)
					dockPanel.LayoutContents();
				if (DockStateChanged != null)
					DockStateChanged(this, EventArgs.Empty);
			}
		}

		public virtual void OnTranslate(object sender, EventArgs e)
		{
		}

		public void Show(DockPanel panel, DockState state)
		{
			if (dockPanel != panel)
			{
				dockPanel = panel;
				panel.Add(this);
			}
			isHidden = false;
			dockState = state;
			panel.Activate(this);
		}

		/// <summary>
		/// Alignment and proportion are ignored here, so the content simply joins the given pane,
		/// whereas DockPanelSuite splits that pane and places the content beside it at the given
		/// share.
		/// </summary>
		public void Show(DockPane pane, DockAlignment alignment, double proportion)
		{
			Show(pane.DockPanel, pane.DockState);
		}

		public new void Show()
		{
			if (dockPanel == null)
			{
				base.Show();
				return;
			}
			isHidden = false;
			dockPanel.Activate(this);
		}

		public new void Hide()
		{
			isHidden = true;
			if (dockPanel != null)
				dockPanel.LayoutContents();
			else
				base.Hide();
		}

		public new void Activate()
		{
			if (dockPanel != null)
				dockPanel.Activate(this);
			else
				base.Activate();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnTranslate(this, EventArgs.Empty);
		}
	}

	/// <summary>The area of one side (or of the centre) of a DockPanel.</summary>
	public class DockPane : Panel
	{
		private const int CaptionHeight = 18;
		private readonly DockPanel dockPanel;
		private readonly DockState dockState;
		private readonly List<DockContent> shown = new List<DockContent>();

		internal DockPane(DockPanel dockPanel, DockState dockState)
		{
			this.dockPanel = dockPanel;
			this.dockState = dockState;
		}

		public DockPanel DockPanel
		{
			get { return dockPanel; }
		}

		public DockState DockState
		{
			get { return dockState; }
		}

		/// <summary>Shows the contents one above the other, each under a caption with its tab text.</summary>
		internal void Arrange(List<DockContent> contents)
		{
			shown.Clear();
			shown.AddRange(contents);
			Visible = contents.Count > 0;
			int height = contents.Count > 0 ? ClientSize.Height / contents.Count : 0;
			for (int i = 0; i < contents.Count; i++)
			{
				DockContent content = contents[i];
				content.Dock = DockStyle.None;
				content.SetBounds(0, i * height + CaptionHeight, ClientSize.Width, height - CaptionHeight);
				content.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				content.Visible = true;
			}
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (shown.Count > 0)
				Arrange(new List<DockContent>(shown));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int height = shown.Count > 0 ? ClientSize.Height / shown.Count : 0;
			for (int i = 0; i < shown.Count; i++)
			{
				Rectangle caption = new Rectangle(0, i * height, ClientSize.Width, CaptionHeight);
				e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
				string text = shown[i].TabText != "" ? shown[i].TabText : shown[i].Text;
				e.Graphics.DrawString(text, Font, SystemBrushes.ActiveCaptionText, caption.X + 3, caption.Y + 2);
			}
		}
	}

	/// <summary>
	/// Panel placing its contents by their dock state: the active document fills the centre, the
	/// tool windows of each side stand on that side (DockRightPortion wide on the right).
	/// </summary>
	public class DockPanel : Panel
	{
		private readonly List<DockContent> contents = new List<DockContent>();
		private readonly Dictionary<DockState, DockPane> panes = new Dictionary<DockState, DockPane>();
		private DockContent activeDocument;
		private double dockRightPortion = 0.25;

		public DockPanel()
		{
			DockBackColor = SystemColors.Control;
			panes[DockState.Document] = NewPane(DockState.Document, DockStyle.Fill);
			panes[DockState.DockRight] = NewPane(DockState.DockRight, DockStyle.Right);
			panes[DockState.DockLeft] = NewPane(DockState.DockLeft, DockStyle.Left);
			panes[DockState.DockTop] = NewPane(DockState.DockTop, DockStyle.Top);
			panes[DockState.DockBottom] = NewPane(DockState.DockBottom, DockStyle.Bottom);
			// The centre is added first, so that it takes what the sides leave.
			Controls.Add(panes[DockState.Document]);
			Controls.Add(panes[DockState.DockRight]);
			Controls.Add(panes[DockState.DockLeft]);
			Controls.Add(panes[DockState.DockTop]);
			Controls.Add(panes[DockState.DockBottom]);
		}

		/// <summary>
		/// Only stored in this stub; auto-hide states have no pane here, so such contents stay
		/// hidden, whereas DockPanelSuite shows them as tabs along the panel's edge.
		/// </summary>
		public DockContent ActiveAutoHideContent { get; set; }
		public Color DockBackColor { get; set; }
		public bool DockTabStatusDocument { get; set; }
		public bool DockTabStatusToolWindow { get; set; }
		public DocumentStyle DocumentStyle { get; set; }
		/// <summary>
		/// Skin, DockBackColor, DocumentStyle and the tab-status flags are only stored in this
		/// stub; DockPanelSuite uses them to draw and lay out its tabs and strips.
		/// </summary>
		public DockPanelSkin Skin { get; set; }

		/// <summary>Width of the right side: pixels, or a share of the panel when 1 or less.</summary>
		public double DockRightPortion
		{
			get { return dockRightPortion; }
			set { dockRightPortion = value; LayoutContents(); }
		}

		internal DockPane PaneOf(DockState state)
		{
			DockPane pane;
			return panes.TryGetValue(state, out pane) ? pane : null;
		}

		internal void Add(DockContent content)
		{
			contents.Add(content);
			content.TopLevel = false;
			content.FormBorderStyle = FormBorderStyle.None;
		}

		internal void Activate(DockContent content)
		{
			if (content.DockState == DockState.Document)
				activeDocument = content;
			LayoutContents();
		}

		internal void LayoutContents()
		{
			panes[DockState.DockRight].Width = (int)(dockRightPortion <= 1 ? Width * dockRightPortion : dockRightPortion);
			panes[DockState.DockLeft].Width = Width / 4;
			panes[DockState.DockTop].Height = Height / 4;
			panes[DockState.DockBottom].Height = Height / 4;
			foreach (KeyValuePair<DockState, DockPane> entry in panes)
			{
				List<DockContent> inPane = new List<DockContent>();
				foreach (DockContent content in contents)
				{
					if (content.DockState != entry.Key || content.IsHidden)
						continue;
					if (entry.Key == DockState.Document && activeDocument != null && content != activeDocument && !activeDocument.IsHidden)
						continue;
					if (content.Parent != entry.Value)
						entry.Value.Controls.Add(content);
					inPane.Add(content);
				}
				if (entry.Key == DockState.Document)
				{
					foreach (DockContent content in inPane)
					{
						content.Dock = DockStyle.Fill;
						content.Visible = true;
						content.BringToFront();
					}
					entry.Value.Visible = true;
				}
				else
				{
					entry.Value.Arrange(inPane);
				}
			}
			foreach (DockContent content in contents)
			{
				DockPane pane = PaneOf(content.DockState);
				bool shown = !content.IsHidden && pane != null && (content.DockState != DockState.Document ||
					activeDocument == null || activeDocument.IsHidden || content == activeDocument);
				if (!shown)
					content.Visible = false;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (contents.Count > 0)
				LayoutContents();
		}

		private DockPane NewPane(DockState state, DockStyle dock)
		{
			DockPane pane = new DockPane(this, state);
			pane.Dock = dock;
			pane.Visible = state == DockState.Document;
			return pane;
		}
	}
}
