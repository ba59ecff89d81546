/*
 * Supplies child controls for SliderEx: a step button that changes the parent's Value while
 * pressed, and an edit box that filters typed characters. The button casts Parent to SliderEx to
 * read edit mode and step sizes, so it must sit directly inside one. The edit box works through
 * its grandparent. Typing a digit or minus on a button opens the parent's edit box, and Enter or
 * Escape in the box returns focus two levels up.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    [ToolboxItem(true)]
    class MyButton : Button
    {
        /// <summary>
        /// Picks the sign of each step: true adds delta to Value, false subtracts it.
        /// </summary>
        internal bool			m_bForward;
        /// <summary>
        /// Repeat timer; started on mouse down and stopped on mouse up or when the parent is in
        /// edit mode.
        /// </summary>
        private Timer			m_Timer;

        public MyButton()
        {
            // Don't want to be selectable
            SetStyle(ControlStyles.Selectable, false);
            
            // Setup timer
            m_Timer = new Timer();
            m_Timer.Tick+=new EventHandler(TimerEventProcessor);
        }

        /// <summary>
        /// Each tick is one repeated step. The first tick comes after the 300 ms set in
        /// OnMouseDown, and after that the interval drops to 40 ms.
        /// </summary>
        private void TimerEventProcessor(Object myObject, 
            EventArgs myEventArgs) 
        {

            SliderEx Parent = (SliderEx)this.Parent;

            //If we're in edit mode just stop
            if (Parent.m_bEditMode)
            {
                m_Timer.Stop();
                return;
            }

            // Shift selects the large step. In fine-tune mode the step is m_fineTuneDelta, or ten
            // times that with Shift held, so a fine-tune delta of 0.1 with Shift steps by 1.0.
            double delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? Parent.m_largeDelta : Parent.m_smallDelta;

            if (Parent.m_bFineTune)
            {
		delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? Parent.m_fineTuneDelta*10 : Parent.m_fineTuneDelta;
            }

			
            Parent.Value += m_bForward ? delta : -delta;
	    m_Timer.Interval = 40;
        }

        protected override void OnKeyDown(KeyEventArgs e) 
        {
            if(e.KeyCode == Keys.Space) 
            {
                MoveSlider();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// A digit or minus typed while the button has focus opens the parent's edit box with that
        /// character as its first text.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) 
        {
            char KeyChar = e.KeyChar;
            if(ValidChars.activateChars.IndexOf(KeyChar) != -1) 
            {
                ((SliderEx)this.Parent).DisplayEditBox(KeyChar.ToString());
            }

            base.OnKeyPress(e);
        }

        private void MoveSlider()
        {
            SliderEx Parent = (SliderEx)this.Parent;

            //If we're in edit mode just stop
            if (Parent.m_bEditMode)
            {
                return;
            }

            double delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? Parent.m_largeDelta : Parent.m_smallDelta;

            if (Parent.m_bFineTune)
            {
		delta = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) ? Parent.m_fineTuneDelta*10 : Parent.m_fineTuneDelta;
            }
			

            Parent.Value += m_bForward ? delta : -delta;
        }

        /// <summary>
        /// A press steps once at once, then the timer repeats the step; OnBeginDrag and OnEndDrag
        /// bracket the whole press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ((SliderEx)this.Parent).OnBeginDrag();
            this.Parent.Focus();
            base.OnMouseDown(e);
            MoveSlider();
            m_Timer.Interval = 300;
            m_Timer.Start();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {   
            base.OnMouseUp(e);
            m_Timer.Stop();
            ((SliderEx)this.Parent).OnEndDrag();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Timer.Stop();
                m_Timer.Dispose();
            }
            base.Dispose(disposing);
        }

	private void InitializeComponent()
	{
	    this.SuspendLayout();
	    // MyButton
	    this.ResumeLayout(false);

	}
    }

    class MyTextBox : TextBox
    {
        public bool		m_bCancelled;
        public ErrorProvider	m_errorProvider;
        bool m_bPressedBackKey;

        public MyTextBox()
        {
            m_bCancelled = false;
            m_bPressedBackKey = false;
            m_errorProvider = new ErrorProvider();
        }

        /// <summary>
        /// Enter and Escape are caught before the TextBox handles them, and returning true consumes
        /// the key. Both move focus to the grandparent; Escape first sets m_bCancelled.
        /// </summary>
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            if(msg.Msg == 256)
            {
                Keys keyData = (Keys)msg.WParam.ToInt32();

                if(keyData == Keys.Return || keyData == Keys.Return)
                {
                    this.Parent.Parent.Focus();
                    return true;
                }
                else if(keyData == Keys.Escape)
                {
                    m_bCancelled = true;
                    this.Parent.Parent.Focus();
                    return true;
                }
            }
            
            return base.PreProcessMessage(ref msg);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Up and Down move focus among the grandparent's tab-stop controls, starting from this
            // box's parent: Down goes forward, Up goes backward, and both wrap around.
            if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                this.Parent.Parent.SelectNextControl(this.Parent, e.KeyCode == Keys.Down,
                    true, false, true);
            }

            base.OnKeyDown (e);

            // The flag is set after base handling, so the KeyPress that follows Backspace passes
            // the filter in OnKeyPress.
            if(e.KeyCode == Keys.Back)
            {
                m_bPressedBackKey = true;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp (e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus (e);
            // Selecting all text on focus lets the first keystroke replace the whole value.
            this.Select(0, this.Text.Length);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char KeyChar = e.KeyChar;

            // Characters outside validateChars are dropped unless Backspace was just pressed. The
            // flag is cleared after every key press, so it covers one character only.
            if(ValidChars.validateChars.IndexOf(KeyChar) == -1 && !m_bPressedBackKey)
            {
                e.Handled = true;
            }
            
            m_bPressedBackKey = false;

            base.OnKeyPress (e);
        }
    }

    /// <summary>
    /// activateChars open the edit box from a button; validateChars are what the edit box accepts,
    /// adding comma, period and space.
    /// </summary>
    class ValidChars
    {
        public ValidChars()
        {
        }

        public static string activateChars = "-0123456789";
        public static string validateChars = "-0123456789,. ";
    }

}
