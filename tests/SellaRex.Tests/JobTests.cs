using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.SellaRex;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using Xunit;

namespace SellaRex.Tests
{
	[Collection("Instrument")]
	public class JobTests
	{
		private readonly InstrumentFixture f;

		public JobTests(InstrumentFixture fixture)
		{
			f = fixture;
		}

		[Fact]
		public void Job01_Start_OpensTheControllerWritesTheSettingsAndShowsTheModule()
		{
			Assert.Contains("OpenDfig()", f.Dai.Calls);
			Assert.Contains("SetDfigSpeedKp(25)", f.Dai.Calls);
			Assert.Contains("SetDfigOutput3N(AUTO)", f.Dai.Calls);
			Assert.Equal("SN: 9063-0000 Connected", f.Run<string>((form, a) => string.Join(" ",
				form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text))));
			Assert.True(f.Run<bool>((form, a) => form.DfigSettingsPanel.Visible && form.DfigGraphicPanel.Visible && form.DiagramPanel.Visible));
			Assert.Equal("Frequency", f.Run<string>((form, a) => form.Menu.MenuItems[0].Text));
		}
	}
}
