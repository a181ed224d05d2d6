// Stand-in for the maker's Windows Forms library (RaltaLia.Windows.Forms, RaltaLia.Windows.GuiComponents):
// the module form, the connections form, the labelled controls, the property grid and the report
// records. The real library is not to be had.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Main window of an instrument module: its menu reports item ids to OnMenuItemClick and
	/// OnMenuPopUp, and it is translated when loaded and when the language changes.
	/// </summary>
	public class LVModuleForm : Form
	{
		protected HelpProvider mHelpProvider = new HelpProvider();

		/// <summary>Connects the menu's item events.</summary>
		protected virtual void Initialize()
		{
			LVModuleMenu menu = Menu as LVModuleMenu;
			if (menu != null)
			{
				menu.ItemClick += OnMenuItemClick;
				menu.ItemPopup += OnMenuPopUp;
			}
		}

		public virtual void OnTranslate(object sender, EventArgs e)
		{
		}

		protected virtual void OnMenuItemClick(object sender, EventArgs e)
		{
		}

		protected virtual void OnMenuPopUp(object sender, EventArgs e)
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			LVLanguage.Translate(this);
		}
	}

	/// <summary>Window showing a connection diagram.</summary>
	public class LVConnectionsForm : Form
	{
		protected HelpProvider mHelpProvider = new HelpProvider();
		private readonly PictureBox pictureDiagram = new PictureBox();

		public LVConnectionsForm()
		{
			pictureDiagram.Dock = DockStyle.Fill;
			pictureDiagram.SizeMode = PictureBoxSizeMode.Zoom;
			Controls.Add(pictureDiagram);
		}

		public PictureBox PictureDiagram
		{
			get { return pictureDiagram; }
		}

		public Image Picture
		{
			get { return pictureDiagram.Image; }
			set { pictureDiagram.Image = value; }
		}

		public virtual void OnTranslate(object sender, EventArgs e)
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnTranslate(this, EventArgs.Empty);
		}
	}

	public class LVGroupBox : GroupBox
	{
		public void SetText(string text)
		{
			LVThreadSafe.SetProperty(this, "Text", text);
		}
	}

	public class LVLabel : Label
	{
		public void SetText(string text)
		{
			LVThreadSafe.SetProperty(this, "Text", text);
		}
	}

	public class LVCheckBox : CheckBox
	{
	}

	/// <summary>Property grid of a Setting.</summary>
	public class LVPropertyGrid : PropertyGrid
	{
		/// <summary>Reloads the properties, so that visibility and read-only changes show.</summary>
		public override void Refresh()
		{
			if (SelectedObject != null)
				SelectedObject = SelectedObject;
			base.Refresh();
		}

		/// <summary>Puts the splitter between names and values at x (Mono's grid view keeps it as
		/// a share of its width).</summary>
		public void SetSpitterTo(int x)
		{
			foreach (Control view in Controls)
			{
				System.Reflection.PropertyInfo percent = view.GetType().GetProperty("SplitterPercent",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
				if (percent != null && view.Width > x)
					percent.SetValue(view, (double)x / view.Width, null);
			}
		}
	}

	/// <summary>A grid element's bag of properties.</summary>
	public class PropertyBag
	{
	}
}

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>A row of the settings report: instrument, setting and unit.</summary>
	[Serializable]
	public class LVRecordSetting
	{
		public LVRecordSetting()
		{
		}

		public LVRecordSetting(string instrument, string name, string unit, string comment)
		{
			Instrument = instrument;
			Name = name;
			Unit = unit;
			Comment = comment;
		}

		public string Instrument;
		public string Name;
		public string Unit;
		public string Comment;

		public override string ToString()
		{
			return Instrument + " | " + Name + " | " + Unit;
		}
	}

	/// <summary>A row of the data report: instrument, measure and value.</summary>
	[Serializable]
	public class LVRecordData
	{
		public LVRecordData()
		{
		}

		public LVRecordData(string instrument, string name, float value)
		{
			Instrument = instrument;
			Name = name;
			Value = value;
		}

		public string Instrument;
		public string Name;
		public float Value;

		public override string ToString()
		{
			return Instrument + " | " + Name + " | " + Value;
		}
	}
}
