/*
 * Number box built on NumericUpDown that shows only its text part, hiding its child at index 0 and
 * limiting typed input.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification
{
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Math;
    using System.Drawing;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;




    public class NumericEditBox : NumericUpDown
	{
		public NumericEditBox()
		{
			// The child at index 1 is cast to TextBox; three characters fit the 999 maximum set by
			// AddBrushNumbers.
			this.Controls[0].Visible = false;
			this.Controls[0].BackColor = System.Drawing.Color.White;
			((TextBox)this.Controls[1]).MaxLength = 3;
		
		}
	}
    
}
