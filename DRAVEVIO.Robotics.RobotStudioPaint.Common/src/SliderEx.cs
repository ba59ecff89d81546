/*
 * Implements a horizontal slider control that draws its own gradient track, optional shaded bands
 * outside the inner limits, limit labels and a thumb (the pill) showing the formatted value, with
 * two optional step buttons at the right edge. The value is stored in SI units and clamped to the
 * inner limits, while pixel positions are mapped linearly across the outer limits by CalcPixelPos
 * and CalcValue. A mouse press either drags the pill or steps the value toward the cursor,
 * repeated by a timer. Arrow keys step by small or large deltas, and typing opens an embedded text
 * box whose entry is parsed in the active measuring unit when it loses focus. BeginDrag and
 * EndDrag bracket each mouse or arrow-key interaction, and ValueChanged fires on every actual
 * change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
	public class SliderEx : System.Windows.Forms.Control
	{
		/// <summary>
		/// Also used as the arrow-key step without Shift; the constructor defaults it to 1.
		/// </summary>
		internal double		m_smallDelta;		// amount to change value when arrow pressed
		/// <summary>
		/// Also used as the Shift+arrow step; the constructor defaults it to 10.
		/// </summary>
		internal double		m_largeDelta;		// amount to change value when line to either side of pill pressed
		/// <summary>
		/// While true, mouse handling is ignored and the timer stops on its next tick; tb_LostFocus
		/// clears it once an entry is accepted or cancelled.
		/// </summary>
		internal bool		m_bEditMode;		// for editing the value directly
		/// <summary>
		/// When true, fine-tune steps replace the small and large deltas: the keyboard uses
		/// m_fineTuneDelta or ten times it, and mouse steps use ten times it.
		/// </summary>
		internal bool		m_bFineTune;		// allow fine tuning small deltas
		internal double		m_fineTuneDelta;	// size of fine tuning delta

		private double		m_value;
		/// <summary>
		/// Left pixel of the pill, derived from m_value by CalcPixelPos; it must be recomputed
		/// whenever the value, the limits, the width or the button visibility changes.
		/// </summary>
		private int			m_pillPos;			// pixel position of the slider

		/// <summary>
		/// The outer limits span the full track and define the linear pixel mapping.
		/// </summary>
		private double		m_outerMinLimit;
		private double		m_outerMaxLimit;

		/// <summary>
		/// The inner limits are the range Value may actually take; painting shades the track
		/// outside them.
		/// </summary>
		private double		m_innerMinLimit;
		private double		m_innerMaxLimit;

		/// <summary>
		/// True while the mouse hovers over the pill, so it is drawn hot.
		/// </summary>
		private bool		m_pillTracked;
		private bool		m_pillPressed;
		/// <summary>
		/// Distance from the pill's left edge to the grab point, so the pill does not jump to the
		/// cursor when a drag starts.
		/// </summary>
		private int			m_pillPressOffset;
		private double		m_pillPosWhenPressed;
		/// <summary>
		/// Direction of the current timer-driven stepping: true toward larger values.
		/// </summary>
		private bool		m_bForward;

		/// <summary>
		/// Extra pill width set during painting; PointIsOnPill reads it, so hit-testing follows the
		/// last painted width.
		/// </summary>
		private int			m_ExtraButtonWidthRight;
		private bool		m_bRubberBandMode;

		private bool		m_bShowButtons;		// display left and right buttons on the right side
		private bool		m_bShowLimits;		// display limit values on left and right ends
		private bool		m_bShowSliderValue;	// display slider value above slider (defaults true)
		private bool		m_bAllowEdit;		// allow direct edit of numbers
		private Quantity	m_quantity;
		private bool		m_bExtAxis;			// we can not use SI unit when slider is used for prog. axis that have rot units when joint

		private MyTextBox	m_TextBox;
		private System.Windows.Forms.Timer	m_Timer;
		private MyButton	m_buttonF;
		private MyButton	m_buttonR;

		/// <summary>
		/// Shared by all instances and created once in the static constructor.
		/// </summary>
		private static System.Drawing.StringFormat m_stringFormatMinLimit;
		private static System.Drawing.StringFormat m_stringFormatMaxLimit;
		private static System.Drawing.StringFormat m_stringFormatValue;
 
		//! Property -- Value
		//! <p>Get the Value property</p>
		//! <p>Set the Value property</p>
		public double Value
		{
			get
			{
				return m_value;
			}
			// Clamps to the inner limits before comparing, so out-of-range input lands on the
			// nearest limit; setting an equal value raises no event and does not repaint. Example:
			// with limits -100..100, assigning 150 stores 100.
			set
			{
				double temp = value;
				if (temp < m_innerMinLimit)
				{
					temp = m_innerMinLimit;
				}
				if (temp > m_innerMaxLimit)
				{
					temp = m_innerMaxLimit;
				}
				if (temp != m_value)
				{
					m_value = temp;
					m_pillPos = CalcPixelPos(m_value);
					Invalidate();
					if (ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		//! Property -- IsExtAxis
		//! <p>Get the IsExtAxis property</p>
		//! <p>Set the IsExtAxis property</p>
		public bool IsExtAxis
		{
			get
			{
				return m_bExtAxis;
			}
			set
			{
				m_bExtAxis = value;
			}
		}

		//! Property -- ShowSliderValue
		//! <p>Get the ShowSliderValue property</p>
		//! <p>Set the ShowSliderValue property</p>
		public bool ShowSliderValue
		{
			get
			{
				return m_bShowSliderValue;
			}
			set
			{
				m_bShowSliderValue = value;
				Invalidate();
			}
		}
		
		//! Property -- Quantity
		//! <p>Get the Quantity property</p>
		//! <p>Set the Quantity property</p>
		public Quantity Quantity
		{
			get
			{
				return m_quantity;
			}
			set
			{
				// Detaches the handler from the old quantity before attaching it to the new one,
				// so a unit change on a quantity no longer in use does not repaint this control.
				m_quantity.ActiveMeasuringUnitChanged -= new System.EventHandler(quantity_ActiveMeasuringUnitChanged);
				m_quantity = value;
				m_quantity.ActiveMeasuringUnitChanged += new System.EventHandler(quantity_ActiveMeasuringUnitChanged);
				Invalidate();
			}
		}

		private void quantity_ActiveMeasuringUnitChanged(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		//! Property -- AllowEdit
		//! <p>Get the AllowEdit property</p>
		//! <p>Set the AllowEdit property</p>
		public bool AllowEdit
		{
			get
			{
				return m_bAllowEdit;
			}
			set
			{
				m_bAllowEdit = value;
			}
		}

		//! Property -- ShowLimits
		//! <p>Get the ShowLimits property</p>
		//! <p>Set the ShowLimits property</p>
		public bool ShowLimits
		{
			get
			{
				return m_bShowLimits;
			}
			set
			{
				m_bShowLimits = value;
				Invalidate();
			}
		}

		//! Property -- ShowButtons
		//! <p>Get the ShowButtons property</p>
		//! <p>Set the ShowButtons property</p>
		public bool ShowButtons
		{
			get
			{
				return m_bShowButtons;
			}
			set
			{
				// Creating or removing the buttons changes the pixel range, so PlaceButtons also
				// recomputes the pill position.
				if (value != m_bShowButtons)
				{
					m_bShowButtons = value;
					CreateButtons(m_bShowButtons);
					PlaceButtons();
				}
			}
		}

		//! Property -- RubberBandMode
		//! <p>Get the RubberBandMode property</p>
		//! <p>Set the RubberBandMode property</p>
		public bool RubberBandMode
		{
			get
			{
				return m_bRubberBandMode;
			}
			set
			{
				m_bRubberBandMode = value;
			}
		}

		//! Property -- FineTune
		//! <p>Get the FineTune property</p>
		//! <p>Set the FineTune property</p>
		public bool FineTune
		{
			get
			{
				return m_bFineTune;
			}
			set
			{
				m_bFineTune = value;
			}
		}

		//! Property -- FineTuneDelta
		//! <p>Get the FineTuneDelta property</p>
		//! <p>Set the FineTuneDelta property</p>
		public double FineTuneDelta
		{
			get
			{
				return m_fineTuneDelta;
			}
			set
			{
				m_fineTuneDelta = value;
			}
		}

		//! Property -- SmallDelta
		//! <p>Get the SmallDelta property</p>
		//! <p>Set the SmallDelta property</p>
		public double SmallDelta
		{
			get
			{
				return m_smallDelta;
			}
			set
			{
				m_smallDelta = value;
			}
		}

		//! Property -- LargeDelta
		//! <p>Get the LargeDelta property</p>
		//! <p>Set the LargeDelta property</p>
		public double LargeDelta
		{
			get
			{
				return m_largeDelta;
			}
			set
			{
				m_largeDelta = value;
			}
		}

		//! Property -- OuterMaxLimit
		//! <p>Get the OuterMaxLimit property</p>
		//! <p>Set the OuterMaxLimit property</p>
		public double OuterMaxLimit
		{
			get
			{
				return m_outerMaxLimit;
			}
			set
			{
				// The current value is not re-clamped here; only the next Value assignment applies
				// changed limits. The same holds for the other three limit setters.
				if (value != m_outerMaxLimit)
				{
					m_outerMaxLimit = value;
					m_pillPos = CalcPixelPos(m_value);
					Invalidate();
				}
			}
		}

		//! Property -- OuterMinLimit
		//! <p>Get the OuterMinLimit property</p>
		//! <p>Set the OuterMinLimit property</p>
		public double OuterMinLimit
		{
			get
			{
				return m_outerMinLimit;
			}
			set
			{
				if (value != m_outerMinLimit)
				{
					m_outerMinLimit = value;
					m_pillPos = CalcPixelPos(m_value);
					Invalidate();
				}
			}
		}

		//! Property -- InnerMaxLimit
		//! <p>Get the InnerMaxLimit property</p>
		//! <p>Set the InnerMaxLimit property</p>
		public double InnerMaxLimit
		{
			get
			{
				return m_innerMaxLimit;
			}
			set
			{
				if (value != m_innerMaxLimit)
				{
					m_innerMaxLimit = value;
					m_pillPos = CalcPixelPos(m_value);
					Invalidate();
				}
			}
		}

		//! Property -- InnerMinLimit
		//! <p>Get the InnerMinLimit property</p>
		//! <p>Set the InnerMinLimit property</p>
		public double InnerMinLimit
		{
			get
			{
				return m_innerMinLimit;
			}
			set
			{
				if (value != m_innerMinLimit)
				{
					m_innerMinLimit = value;
					m_pillPos = CalcPixelPos(m_value);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Builds the three shared formats: min label left-aligned, max label right-aligned, value
		/// centered, all vertically centered and unwrapped.
		/// </summary>
		static SliderEx()
		{
			m_stringFormatMinLimit = new StringFormat(StringFormatFlags.NoWrap);
			m_stringFormatMinLimit.Alignment = StringAlignment.Near;
			m_stringFormatMinLimit.LineAlignment = StringAlignment.Center;

			m_stringFormatMaxLimit = new StringFormat(StringFormatFlags.NoWrap);
			m_stringFormatMaxLimit.Alignment = StringAlignment.Far;
			m_stringFormatMaxLimit.LineAlignment = StringAlignment.Center;

			m_stringFormatValue = new StringFormat(StringFormatFlags.NoWrap);
			m_stringFormatValue.Alignment = StringAlignment.Center;
			m_stringFormatValue.LineAlignment = StringAlignment.Center;
		}
 
		/// <summary>
		/// Custom, double-buffered painting with a transparent background. Defaults give a range of
		/// -100..100 with value 0, steps of 1 and 10, and a height fixed to Metrics.SliderHeight.
		/// </summary>
		public SliderEx()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.StandardClick, true);
			SetStyle(ControlStyles.StandardDoubleClick, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			m_outerMinLimit = -100;
			m_innerMinLimit = m_outerMinLimit;
			m_outerMaxLimit = 100;
			m_innerMaxLimit = m_outerMaxLimit;
			m_value = 0;
			m_fineTuneDelta = 1.0f;
			m_smallDelta = 1.0f;
			m_largeDelta = 10.0f;
			m_quantity = Quantity.None;
			m_ExtraButtonWidthRight = 0;
            this.Font = new Font(this.Font.FontFamily, 8.0f);
			m_bShowButtons = true;
			m_bShowLimits = true;
			m_bShowSliderValue = true;
			m_bAllowEdit = true;
			m_bExtAxis = false;
			this.Width = 150;
			this.Height = Metrics.SliderHeight;
			// Computed after Width is set, because the mapping depends on the current width.
			m_pillPos = CalcPixelPos(m_value);
			this.TabIndex = 1;
			CreateButtons(true);

			// The edit box stays hidden until DisplayEditBox shows it; its LostFocus handler
			// commits the entry.
			m_TextBox = new MyTextBox();
			m_TextBox.TabIndex = this.TabIndex;
			m_TextBox.BorderStyle = BorderStyle.None;
			m_TextBox.LostFocus += new EventHandler(this.tb_LostFocus);
			m_TextBox.Name = this.Name;
			m_TextBox.Visible = false;
			m_TextBox.BackColor = Color.ForestGreen;
			this.Controls.Add(m_TextBox);
			m_bEditMode = false;

			// Created stopped; OnMouseDown starts it for repeated stepping.
			m_Timer = new System.Windows.Forms.Timer();
			m_Timer.Tick += new EventHandler(this.TimerEventProcessor);
		}

		public event System.EventHandler	BeginDrag;
		public event System.EventHandler	EndDrag;
		public event System.EventHandler	ValueChanged;

		internal void OnBeginDrag()
		{
			if (BeginDrag != null)
			{
				BeginDrag(this, EventArgs.Empty);
			}
		}

		internal void OnEndDrag()
		{
			if (EndDrag != null)
			{
				EndDrag(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Creates whichever buttons are missing, or removes and disposes both, leaving the fields
		/// null so the null checks in PlaceButtons stay valid.
		/// </summary>
		internal void CreateButtons(bool bCreate)
		{
			if (bCreate)
			{
				if (m_buttonR == null)
				{
					m_buttonR = new MyButton();
					m_buttonR.Size = new Size(Metrics.SliderButtonWidth, Metrics.SliderButtonHeight);
					m_buttonR.TextAlign = ContentAlignment.MiddleCenter;
					m_buttonR.Text = "&<";
					m_buttonR.FlatStyle = FlatStyle.Flat;
					m_buttonR.UseMnemonic = true;
					m_buttonR.m_bForward = false;
					m_buttonR.TabIndex = 2;
					m_buttonR.TabStop = false;
					this.Controls.Add(m_buttonR);
				}

				if (m_buttonF == null)
				{
					m_buttonF = new MyButton();
					m_buttonF.Size = new Size(Metrics.SliderButtonWidth, Metrics.SliderButtonHeight);
					m_buttonF.TextAlign = ContentAlignment.MiddleCenter;
					m_buttonF.Text = "&>";
					m_buttonF.FlatStyle = FlatStyle.Flat;
					m_buttonF.UseMnemonic = true;
					m_buttonF.m_bForward = true;
					m_buttonF.TabIndex = 3;
					m_buttonF.TabStop = false;
					this.Controls.Add(m_buttonF);
				}
			}
			else
			{
				if (m_buttonR != null)
				{
					m_buttonR.Parent.Controls.Remove(m_buttonR);
					m_buttonR.Dispose();
					m_buttonR = null;
				}

				if (m_buttonF != null)
				{
					m_buttonF.Parent.Controls.Remove(m_buttonF);
					m_buttonF.Dispose();
					m_buttonF = null;
				}
			}
			Invalidate();
		}

		/// <summary>
		/// Repeats a mouse-down step while the button is held. It stops once the cursor has moved
		/// to the other side of the pill center, or once the value is within one step of the
		/// cursor, in which case it snaps to the cursor value. Example: value 0, large delta 10,
		/// cursor at 35: steps to 10, 20 and 30, then |35-30|=5 is within 10, so the value becomes
		/// 35 and the timer stops.
		/// </summary>
		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{

			if (m_bEditMode)
			{
				m_Timer.Stop();
				return;
			}
			Point p = PointToClient(Control.MousePosition);
			if (p.X > (m_pillPos + (Metrics.SliderGripperWidth / 2)))
			{
				if (!m_bForward)
				{
					m_Timer.Stop();
					return;
				}
			}
			else
			{
				if (m_bForward)
				{
					m_Timer.Stop();
					return;
				}
			}
			// Half the pill width is subtracted so the pill centers on the cursor rather than
			// starting at it.
			double temp = CalcValue(p.X - Metrics.SliderGripperWidth / 2);
			double delta = m_bFineTune ? m_fineTuneDelta * 10.0f : m_largeDelta;
			if (System.Math.Abs(temp - this.Value) <= delta)
			{
				this.Value = temp;
				m_Timer.Stop();
				return;
			}
			this.Value += m_bForward ? delta : -delta;
			// After the first 400 ms delay set in OnMouseDown, later ticks repeat every 40 ms.
			m_Timer.Interval = 40;
		}

	    /// <summary>
	    /// Enforces the minimum width and always forces the fixed slider height, whatever height is
	    /// requested.
	    /// </summary>
	    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (width < Metrics.SliderMinWidth)
			{
				width = Metrics.SliderMinWidth;
			}
            base.SetBoundsCore(x, y, width, Metrics.SliderHeight, specified);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			PlaceButtons();
			Invalidate();
		}

		/// <summary>
		/// Recomputes the pill position and moves the buttons to the right edge.
		/// </summary>
		private void PlaceButtons()
		{
			// The width may have changed, so the pixel mapping is refreshed before the buttons
			// move.
			m_pillPos = CalcPixelPos(m_value);

			if (m_buttonR != null)
			{			
				// 1 pixel overlap
				m_buttonR.Location = new Point(this.Width - m_buttonR.Width * 2 + 1, 0);
			}

			if (m_buttonF != null)
			{
				m_buttonF.Location = new Point(this.Width - m_buttonF.Width, 0);
			}
		}

		/// <summary>
		/// Converts an SI value to display text in the quantity's active measuring unit.
		/// </summary>
		internal string FormatStringX(double dIn)
		{
			return m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(dIn);
		}

		/// <summary>
		/// Paints the track, the optional inner-limit bands and labels, then the pill. Any
		/// exception is logged as a warning instead of escaping the paint handler.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				base.OnPaint (e);
				System.Drawing.Graphics g = e.Graphics;
				// do not paint if area to left of clip rectangle hides us...
				if (g.ClipBounds.X >= (this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth  * 2 - 1) : 0)))
				{
					return;
				}

				Rectangle rect = new Rectangle(0, 0, this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0), Metrics.SliderHeight - 1);
				Brush brush;
				// A disabled slider uses system control colors instead of the green gradient.
				if (!this.Enabled)
				{
					brush = new LinearGradientBrush(rect, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlLightLight, LinearGradientMode.Vertical);
				}
				else
				{
					brush = new LinearGradientBrush(rect, Color.FromArgb(144,238,144), Color.FromArgb(176,255,176), LinearGradientMode.Vertical);
				}
				g.FillRectangle(brush, rect);
				brush.Dispose();
				g.DrawRectangle(System.Drawing.SystemPens.ControlDarkDark, rect);
				string s;
				int transition;
				if (m_bShowLimits)
				{
					// inner limit gray area
					transition = this.CalcPixelPos(m_innerMinLimit);
					// Shading appears only when the inner minimum maps to a pixel right of the
					// track start.
					if (transition > 0)
					{
						rect = new Rectangle(0, 1, transition, Metrics.SliderHeight - 2);
						Brush brush2 = new LinearGradientBrush(rect, System.Drawing.SystemColors.ControlLightLight, System.Drawing.SystemColors.Control, LinearGradientMode.Vertical);
						g.FillRectangle(brush2, rect);
						brush2.Dispose();
						g.DrawLine(System.Drawing.SystemPens.ControlDark, transition, 1, transition, Metrics.SliderHeight - 2);
						g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, 0, 1, 0, Metrics.SliderHeight - 2);
					}
					s = FormatStringX(m_innerMinLimit);
					rect = new Rectangle(transition, 0, 40, Metrics.SliderHeight - 1);
					g.DrawString(s, Font, SystemBrushes.ControlDarkDark, rect, m_stringFormatMinLimit);

					// The pill width is added so the band starts at the right edge of a pill
					// sitting on the inner maximum.
					transition = this.CalcPixelPos(m_innerMaxLimit) + Metrics.SliderGripperWidth;
					if (transition < (this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2) : 0)))
					{
						rect = new Rectangle(transition, 1, this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - transition + 1) : 0), Metrics.SliderHeight - 2);
						Brush brush3 = new LinearGradientBrush(rect, System.Drawing.SystemColors.ControlLightLight, System.Drawing.SystemColors.Control, LinearGradientMode.Vertical);
						g.FillRectangle(brush3, rect);
						brush3.Dispose();
						g.DrawLine(System.Drawing.SystemPens.ControlDark, transition, 1, transition, Metrics.SliderHeight - 2);
						if (!m_bShowButtons)
						{
							g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 + 1) : 0), 1, this.Width - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0), Metrics.SliderHeight - 2);
						}
					}

					s = FormatStringX(m_innerMaxLimit);
					rect = new Rectangle(transition - 40, 0, 40, Metrics.SliderHeight - 1);
					g.DrawString(s, Font, System.Drawing.SystemBrushes.ControlDarkDark, rect, m_stringFormatMaxLimit);
				}

				// The pill is 5 pixels wider when the value is -10000 or below, so longer text
				// fits. Without the value text, it is 15 pixels narrower.
				if (m_bShowSliderValue)
				{
					m_ExtraButtonWidthRight = Value > -10000 ? 0 : 5;
					Rectangle rectGripper = new Rectangle(m_pillPos + 1, 1, Metrics.SliderGripperWidth - 1 + m_ExtraButtonWidthRight, Metrics.SliderHeight - 2);
					// The pill is drawn pressed while the control has focus; with visual styles it
					// is a themed scroll-bar thumb, otherwise a plain button.
					UxTheme.DrawScrollBarThumbButton(g, rectGripper, false, m_pillTracked, this.Focused);

					// 1 pixel thumb overlap
					transition = m_pillPos;
					s = FormatStringX(Value);
					rect.X = transition;
					rect.Width = Metrics.SliderGripperWidth + m_ExtraButtonWidthRight;
					g.DrawString(s, Font, System.Drawing.SystemBrushes.ControlText, rect, m_stringFormatValue);
				}
				else
				{
					m_ExtraButtonWidthRight = -15;
					Rectangle rectGripper = new Rectangle(m_pillPos + 1, 1, Metrics.SliderGripperWidth - 1 + m_ExtraButtonWidthRight, Metrics.SliderHeight - 2);
					UxTheme.DrawScrollBarThumbButton(g, rectGripper, false, m_pillTracked, this.Focused);
				}
			}
			catch(System.Exception ex)
			{
				Helper.OutputLog(LogMessageSeverity.Warning, "SliderEx.OnPaint ", ex.Message);
			}
		}

		private void CalcDelta()
		{
			m_smallDelta = (m_outerMaxLimit - m_outerMinLimit) / 200;
			m_largeDelta = (m_outerMaxLimit - m_outerMinLimit) / 20;
		}

		/// <summary>
		/// Maps a value linearly from the outer range onto the usable width (control width minus
		/// pill width and buttons). Example: outer -100..100 and a pixel range of 100 put value 50
		/// at (150/200)*100 = 75. A zero-width range returns 0 to avoid dividing by zero.
		/// </summary>
		private int CalcPixelPos(double val)
		{
			double range = m_outerMaxLimit - m_outerMinLimit;
			if (Globals.AlmostEquals(range, 0.0f))
			{
				return 0;
			}
			double pixRange = this.Width - Metrics.SliderGripperWidth - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0);
			return (int)(((val - m_outerMinLimit) / range) * pixRange);
		}

		/// <summary>
		/// Inverse of CalcPixelPos without rounding or clamping, so pixels outside the track give
		/// values outside the outer range; the Value setter clamps them later.
		/// </summary>
		private double CalcValue(int pixel)
		{
			double pixRange = this.Width - Metrics.SliderGripperWidth - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0);
			return m_outerMinLimit + ((double)pixel / pixRange) * (m_outerMaxLimit - m_outerMinLimit);
		}

		/// <summary>
		/// Compares the point with the pill's painted width, including the extra width from the
		/// last paint.
		/// </summary>
		private bool PointIsOnPill(int x, int y)
		{
			Point p = new Point(x - m_pillPos, y);
			return ((p.X > 0) && (p.X < (Metrics.SliderGripperWidth + m_ExtraButtonWidthRight)) && (p.Y > 0) && (p.Y < Metrics.SliderHeight));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if (m_bEditMode)
			{
				return;
			}
			// While dragging, the value follows the cursor minus the grab offset. If the computed
			// position equals the current one, the code falls through and only updates the hover
			// state.
			if (m_pillPressed)
			{
				double pixRange = this.Width - Metrics.SliderGripperWidth - (m_bShowButtons ? (Metrics.SliderButtonWidth * 2 - 1) : 0);
				if (e.X - m_pillPressOffset != m_pillPos)
				{
					double tempX = e.X - m_pillPressOffset;
					this.Value = m_outerMinLimit + ((m_outerMaxLimit - m_outerMinLimit) * (tempX / pixRange));
					return;
				}
			}
			if (PointIsOnPill(e.X, e.Y))
			{
				if (!m_pillTracked)
				{
					m_pillTracked = true;
					Invalidate();
				}
			}
			else
			{
				// Repaints on every move off the pill, even when it was not highlighted.
				m_pillTracked = false;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			if (m_pillTracked)
			{
				m_pillTracked = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Edit mode blocks mouse input before focus is taken. Otherwise the slider takes focus so
		/// arrow keys and typing reach it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_bEditMode)
			{
				return;
			}
			this.Focus();
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// Every left press raises BeginDrag, whether it grabs the pill or starts stepping;
				// OnMouseUp raises the matching EndDrag.
				OnBeginDrag();
				if (PointIsOnPill(e.X, e.Y))
				{
					m_pillPressed = true;
					m_pillPosWhenPressed = this.Value;
					m_pillPressOffset = e.X - m_pillPos;
					Invalidate();
				}
				else
				{
					if (e.X > (m_pillPos + Metrics.SliderGripperWidth / 2))
					{
						m_bForward = true;
					}
					else
					{
						m_bForward = false;
					}
					double temp = CalcValue(e.X - Metrics.SliderGripperWidth / 2);
					double delta = m_bFineTune ? m_fineTuneDelta * 10.0f : m_largeDelta;
					// A click within one step of the current value moves directly to the clicked
					// value; a farther click takes one step now and starts the timer to continue.
					if (System.Math.Abs(temp - this.Value) <= delta)
					{
						this.Value = temp;
					}
					else
					{
						this.Value += m_bForward ? delta : -delta;
						m_Timer.Interval = 400;
						m_Timer.Start();
					}
				}
			}
		}

		/// <summary>
		/// Opens the inline editor over the pill when editing is allowed. The current value is
		/// shown with 2, then 1, then 0 decimals until the text is at most 5 characters long. A
		/// non-empty s replaces that text with the typed character and places the caret after it.
		/// </summary>
		internal void DisplayEditBox(string s)
		{
			if (!m_bAllowEdit)
			{
				return;
			}
			m_bEditMode = true;
			m_TextBox.Visible = true;
			m_TextBox.Text = m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 2);
			if (m_TextBox.Text.Length > 5)
			{
				m_TextBox.Text = m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 1);
			}
			if (m_TextBox.Text.Length > 5)
			{
				m_TextBox.Text = m_quantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(m_value, 0);
			}
			m_TextBox.Left = CalcPixelPos(m_value) + 3;
			m_TextBox.Width = Metrics.SliderGripperWidth - 4;
			m_TextBox.Top = (Metrics.SliderHeight - m_TextBox.Height) / 2;
			m_TextBox.Focus();
			if (s != "")
			{
				m_TextBox.Text = s;
				m_TextBox.SelectionStart = 1;
			}
		}

		/// <summary>
		/// Commits the edit unless it was cancelled. Both '.' and ',' become the current culture's
		/// decimal separator before parsing, and the parsed number is converted from the active
		/// unit to SI; the Value setter then clamps it.
		/// </summary>
		private void tb_LostFocus(object sender, System.EventArgs e)
		{
			if (!m_TextBox.m_bCancelled)
			{
				try
				{
					// in Spain user wants to use both . and , as decimal point.
					string decimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
					m_TextBox.Text = m_TextBox.Text.Replace(".", decimalSeparator);
					m_TextBox.Text = m_TextBox.Text.Replace(",", decimalSeparator);
					this.Value = m_quantity.ActiveMeasuringUnit.ConvertToSI(Convert.ToDouble(m_TextBox.Text));
				}
				catch
				{
					// On a parse failure edit mode stays on: the text is selected, the error is
					// shown (cleared first so it is set again), and refocusing is deferred to the
					// next idle moment.
					m_TextBox.Select(0, m_TextBox.Text.Length);
					m_TextBox.m_errorProvider.SetError(m_TextBox, "");
					m_TextBox.m_errorProvider.SetError(m_TextBox, "Invalid entry (use escape to leave original value)");
					Application.Idle += new EventHandler(Application_Idle_SetFocus);
					return;
				}
			}
			m_bEditMode = false;
			m_TextBox.Visible = false;
		}

		/// <summary>
		/// Runs once, because it detaches itself first. It refocuses the slider, and OnGotFocus
		/// reopens the editor while still in edit mode. It then marks the text box cancelled so its
		/// next LostFocus skips parsing and simply closes edit mode.
		/// </summary>
		private void Application_Idle_SetFocus(Object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(Application_Idle_SetFocus);
			this.Focus();
			foreach(Control Contr in this.Controls)
			{
				if (Contr is MyTextBox)
				{
					((MyTextBox)Contr).m_bCancelled = true;
				}
			}
		}
 
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_bEditMode)
			{
				return;
			}
			base.OnMouseUp (e);
			// Ends any timer-driven stepping when the button is released.
			m_Timer.Stop();
			if (m_pillPressed)
			{
				m_pillPressed = false;
				Invalidate();
				// In rubber-band mode a released pill returns to 0, clamped to the inner limits.
				if (m_bRubberBandMode)
				{
					this.Value = 0;
				}
			}
			if (e.Button == MouseButtons.Left)
			{
				OnEndDrag();
			}
		}
 
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// These keys open the editor with the current value.
			if ((e.KeyCode == Keys.Space) || (e.KeyCode == Keys.F2) || (e.KeyCode == Keys.Enter) || (e.KeyCode == Keys.Return))
			{
				DisplayEditBox("");
			}
		}
 
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			Char inchar = e.KeyChar;
			// Only characters from ValidChars.activateChars start editing, with that character as
			// the initial text.
			if (ValidChars.activateChars.IndexOf(inchar) == -1)
			{
				return;
			}
			DisplayEditBox(inchar.ToString());
		}
 
		protected override void OnLostFocus(EventArgs e)
		{
			// Stops repeated stepping so it does not continue after focus moves elsewhere.
			m_Timer.Stop();
			base.OnLostFocus(e);
			Invalidate();
		}
 
		protected override void OnGotFocus(EventArgs e)
		{
			// Reopens the editor when focus returns while an edit is still pending, as after a
			// rejected entry.
			if (m_bEditMode)
			{
				DisplayEditBox("");
			}
			base.OnGotFocus(e);
			Invalidate();
		}

		/// <summary>
		/// Handles arrow keys before normal dialog processing and returns true, so they step the
		/// value instead of moving focus. Shift selects the large delta, or ten fine-tune deltas in
		/// fine-tune mode.
		/// </summary>
		public override bool PreProcessMessage(ref Message msg)
		{
			const int WM_KEYDOWN	= 0x100;
			const int WM_KEYUP		= 0x101;
			const int VK_LEFT		= 0x25;
			const int VK_RIGHT		= 0x27;
			const int KEYSTROKE		= 0x40000000;

			if (msg.Msg == WM_KEYDOWN)
			{
				if (msg.WParam.ToInt32() == VK_LEFT)
				{
					// Bit 30 of lParam is the previous key state; it is 0 only on the first press,
					// so auto-repeat does not raise BeginDrag again.
					if ((msg.LParam.ToInt32() & KEYSTROKE) == 0)
					{
						OnBeginDrag();
					}
					double delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? m_largeDelta : m_smallDelta;
					if (m_bFineTune)
					{
						delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? m_fineTuneDelta * 10.0f : m_fineTuneDelta;
					}
					this.Value -= delta;
					return true;
				}
				if (msg.WParam.ToInt32() == VK_RIGHT)
				{
					if ((msg.LParam.ToInt32() & KEYSTROKE) == 0)
					{
						OnBeginDrag();
					}
					double delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? m_largeDelta : m_smallDelta;
					if (m_bFineTune)
					{
						delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? m_fineTuneDelta * 10.0f : m_fineTuneDelta;
					}
					this.Value += delta;
					return true;
				}
			}
			else if (msg.Msg == WM_KEYUP)
			{
				// Releasing either arrow key raises EndDrag to match the BeginDrag from the first
				// press.
				if (msg.WParam.ToInt32() == VK_LEFT || msg.WParam.ToInt32() == VK_RIGHT)
				{
					OnEndDrag();
				}
			}
			return base.PreProcessMessage(ref msg);
		}
	}
}
