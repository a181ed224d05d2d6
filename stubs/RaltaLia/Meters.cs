// Stand-in for the maker's meter and knob controls (RaltaLia.Windows.Forms): a meter shows a
// description and a value in its precision and unit; its type gives the function, the modes and
// the units; a knob is a value between a minimum and a maximum that the user turns.
// The real library is not to be had.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	public enum DeviceType { Virtual, RUNNING, STOPPED }

	public enum DisplayState { ReadOnly, ReadWrite }

	public enum DragType { Circular, Vertical }

	public class MeterEventArgs : EventArgs
	{
	}

	/// <summary>The units of a meter mode: a label, a unit and the state it is used in.</summary>
	public abstract class MeterUnits
	{
		private readonly List<string[]> units = new List<string[]>();
		private readonly List<DeviceType> states = new List<DeviceType>();

		protected void AddUnit(string label, string unit, DeviceType state, bool enabled)
		{
			units.Add(new[] { label, unit });
			states.Add(state);
		}

		/// <summary>The unit used while the instrument runs.</summary>
		public string CurrentSingleUnit
		{
			get
			{
				int i = states.IndexOf(DeviceType.RUNNING);
				return units.Count == 0 ? "" : units[i < 0 ? 0 : i][1];
			}
		}

		public abstract double Convert(double val, int unitFrom, int unitTo);
	}

	/// <summary>The modes of a meter function, each with its units.</summary>
	public abstract class MeterMode
	{
		private readonly List<string> names = new List<string>();
		private readonly List<MeterUnits> units = new List<MeterUnits>();

		protected abstract void InitMode();

		protected void AddMode(string name, MeterUnits modeUnits, bool enabled)
		{
			names.Add(name);
			units.Add(modeUnits);
		}

		public int CurrentModeIndex { get; set; }

		public int Count
		{
			get { return names.Count; }
		}

		public string CurrentModeName
		{
			get { return names[CurrentModeIndex]; }
		}

		public MeterUnits CurrentUnits
		{
			get { return units[CurrentModeIndex]; }
		}

		public int GetCurrentModeInt()
		{
			return CurrentModeIndex;
		}
	}

	/// <summary>The functions of a meter type, each at its index.</summary>
	public class LVMeterFunction
	{
		private readonly Dictionary<int, MeterMode> modes = new Dictionary<int, MeterMode>();

		protected void AddFunction(string name, int index, MeterMode mode)
		{
			modes[index] = mode;
		}

		public int CurrentFunctionIndex { get; set; }

		/// <summary>The modes of the current function; null when no function stands at its index.</summary>
		public MeterMode CurrentModes
		{
			get
			{
				MeterMode mode;
				return modes.TryGetValue(CurrentFunctionIndex, out mode) ? mode : null;
			}
		}
	}

	public class LVMeterType
	{
		public LVMeterType(string name, int index, LVMeterFunction function)
		{
			Function = function;
		}

		public LVMeterFunction Function { get; private set; }
	}

	/// <summary>
	/// A meter: its name, description and value, shown in its precision and in the unit of its
	/// current mode. A click on it changes to the next mode.
	/// </summary>
	public class Meter : UserControl
	{
		public delegate void MeterSettingChangedHandler(object sender, MeterEventArgs e);

		public event MeterSettingChangedHandler MeterSettingChanged;

		private LVMeterType meterType;
		private MeterMode modes;
		private float value;
		private string description = "";
		private string precision = "#0.0";

		public class Range
		{
		}

		public bool Active { get; set; }
		public Range AnalogRange { get; set; }
		public float AnalogValue { get; set; }
		public bool Clipping { get; set; }
		public float DigitalValMax { get; set; }
		public float DigitalValMin { get; set; }
		public DisplayState DisplayState { get; set; }
		public DeviceType DisplayType { get; set; }
		public bool IsEditable { get; set; }
		public bool IsMeteringEms { get; set; }
		public string MeterFunction { get; set; }
		public string MeterName { get; set; }

		public string Description
		{
			get { return description; }
			set { description = value; Invalidate(); }
		}

		public string Precision
		{
			get { return precision; }
			set { precision = value; Invalidate(); }
		}

		public float Value
		{
			get { return value; }
			set { this.value = value; Invalidate(); }
		}

		public LVMeterType MeterType
		{
			get { return meterType; }
			set
			{
				meterType = value;
				modes = value != null ? value.Function.CurrentModes : null;
				Invalidate();
			}
		}

		public MeterMode Modes
		{
			get { return modes; }
		}

		/// <summary>Shows the current mode and unit.</summary>
		public void UpdateMode()
		{
			Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (modes == null)
				return;
			modes.CurrentModeIndex = (modes.CurrentModeIndex + 1) % modes.Count;
			UpdateMode();
			if (MeterSettingChanged != null)
				MeterSettingChanged(this, new MeterEventArgs());
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			string unit = modes != null ? modes.CurrentUnits.CurrentSingleUnit : "";
			string mode = modes != null ? modes.CurrentModeName : "";
			using (Font big = new Font(Font.FontFamily, 16f, FontStyle.Bold))
			{
				e.Graphics.DrawString(MeterName + "  " + mode, Font, Brushes.Black, 4, 4);
				e.Graphics.DrawString(description, Font, Brushes.Black, new RectangleF(4, 20, Width - 8, 30));
				e.Graphics.DrawString(value.ToString(precision) + " " + unit, big, Brushes.DarkBlue, 4, Height / 2f);
			}
		}
	}

	public class KnobButtonEventArgs : EventArgs
	{
		public KnobButtonEventArgs(float value)
		{
			Value = value;
		}

		public float Value { get; private set; }
	}

	public delegate void KnobButtonChanged(KnobButtonEventArgs e);

	/// <summary>
	/// A knob: a value between MinValue and MaxValue, turned by dragging around its centre, by the
	/// mouse wheel or by the arrow keys (FineStep a notch). A change by the user or through Value
	/// raises ValueChanged; SetValueNoEvent does not.
	/// </summary>
	public class LVKnobBtn : UserControl
	{
		public event KnobButtonChanged ValueChanged;

		private float value;

		public LVKnobBtn()
		{
			DoubleBuffered = true;
			MinAngle = 30;
			MaxAngle = 330;
			MaxValue = 100;
			FineStep = 1;
			MinText = "";
			MaxText = "";
			TextFont = Font;
		}

		public DragType DragType { get; set; }
		public float FineStep { get; set; }
		public bool Invert { get; set; }
		public float MaxAngle { get; set; }
		public string MaxText { get; set; }
		public float MaxValue { get; set; }
		public float MinAngle { get; set; }
		public string MinText { get; set; }
		public float MinValue { get; set; }
		public float Radius { get; set; }
		public bool ShowArrows { get; set; }
		public Font TextFont { get; set; }
		public float ThickMarkDegre { get; set; }
		public bool ThickMarkVisible { get; set; }

		public float Value
		{
			get { return value; }
			set
			{
				SetValueNoEvent(value);
				if (ValueChanged != null)
					ValueChanged(new KnobButtonEventArgs(this.value));
			}
		}

		public void SetValueNoEvent(float newValue)
		{
			value = Math.Max(MinValue, Math.Min(MaxValue, newValue));
			Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Up)
				Value = value + FineStep;
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Down)
				Value = value - FineStep;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Value = value + Math.Sign(e.Delta) * FineStep;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			Turn(e.Location);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
				Turn(e.Location);
		}

		/// <summary>Sets the value from the angle of the point around the centre (0 degree is
		/// straight down, the angle growing clockwise).</summary>
		private void Turn(Point p)
		{
			PointF c = Centre();
			double angle = Math.Atan2(c.X - p.X, p.Y - c.Y) * 180 / Math.PI;
			if (angle < 0)
				angle += 360;
			angle = Math.Max(MinAngle, Math.Min(MaxAngle, angle));
			float newValue = MinValue + (float)((angle - MinAngle) / (MaxAngle - MinAngle)) * (MaxValue - MinValue);
			if (FineStep > 0)
				newValue = (float)Math.Round(newValue / FineStep) * FineStep;
			if (newValue != value)
				Value = newValue;
		}

		private PointF Centre()
		{
			return new PointF(Width / 2f, Math.Min(Width, Height - 20) / 2f);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PointF c = Centre();
			float r = Math.Min(Width, Height - 20) / 2f - 4;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.FillEllipse(Brushes.Gainsboro, c.X - r, c.Y - r, 2 * r, 2 * r);
			e.Graphics.DrawEllipse(Pens.DimGray, c.X - r, c.Y - r, 2 * r, 2 * r);
			double span = MaxValue > MinValue ? (value - MinValue) / (MaxValue - MinValue) : 0;
			double angle = (MinAngle + span * (MaxAngle - MinAngle)) * Math.PI / 180;
			PointF tip = new PointF(c.X - (float)Math.Sin(angle) * r, c.Y + (float)Math.Cos(angle) * r);
			using (Pen pen = new Pen(Color.DarkRed, 3))
				e.Graphics.DrawLine(pen, c, tip);
			e.Graphics.DrawString(MinText, TextFont, Brushes.Black, 0, Height - 36);
			SizeF max = e.Graphics.MeasureString(MaxText, TextFont);
			e.Graphics.DrawString(MaxText, TextFont, Brushes.Black, Width - max.Width, Height - 36);
			string text = value.ToString("0.##");
			SizeF size = e.Graphics.MeasureString(text, TextFont);
			e.Graphics.DrawString(text, TextFont, Brushes.Black, c.X - size.Width / 2, Height - 18);
		}
	}
}
