/*
 * Lets the user copy names from lvAliasList into lvSegmentsList, up to ten entries, and then
 * reorder or remove them by swapping row texts in place. Selection changes and mouse clicks in
 * either list turn Add, or the move and delete buttons, on and off. Every change of Enabled on the
 * four buttons runs btnAdd_EnabledChanged, which reloads the button's icon from the form's
 * resources and passes it through ConvertToGrayScale when the button is disabled. Each handler
 * catches its own exceptions and logs them through PaintAddin.OutputLog under its own name, so
 * none reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.MapFileEditor
{
    public partial class EditSegmentsForm : Form
    {
        /// <summary>
        /// This constructor is called 
        /// to create the instance of the 
        /// EditSegmentsForm class.
        /// </summary>
        public EditSegmentsForm()
        {
            // InitializeComponent must run first because it creates the buttons wired below;
            // btnAdd's own EnabledChanged handler is already attached there.
            InitializeComponent();
            btnMoveUp.EnabledChanged += new EventHandler(btnAdd_EnabledChanged);
            btnMoveDown.EnabledChanged += new EventHandler(btnAdd_EnabledChanged);
            btnDelete.EnabledChanged += new EventHandler(btnAdd_EnabledChanged);
            // The designer already set btnAdd.Enabled to false, so this assignment does not change
            // the value and raises no EnabledChanged; the grey icon therefore has to be applied by
            // hand below.
            btnAdd.Enabled = false;
            //Code to convert to the color image to gray scale
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSegmentsForm));
            // Uses the same resource key that InitializeComponent loads, so the greyed icon
            // matches the one the button was given.
            using (Bitmap test = new Bitmap((Image)resources.GetObject("btnAdd.BackgroundImage")))
            {
                btnAdd.BackgroundImage = ConvertToGrayScale(test);
            }
        }

        private void lvAliasList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Add is only switched on here, never off; the segment list's handlers are what
                // turn it off.
                if (lvAliasList.SelectedItems.Count != 0)
                {
                    btnAdd.Enabled = true;
                }

                // Selecting in the alias list leaves no segment action available, and each
                // assignment that changes a value greys that button's icon through
                // btnAdd_EnabledChanged.
                btnDelete.Enabled = false;
                btnMoveDown.Enabled = false;
                btnMoveUp.Enabled = false;
            }
            catch (Exception exceptiondetails)
            {
                // Errors are logged under the handler's name and not rethrown, so a failure leaves
                // the dialog open in whatever state it had reached.
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "lvAliasList_SelectedIndexChanged", exceptiondetails.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Ten is the cap: with 9 segments an add makes 10, and with 10 the message is
                // shown and nothing is added.
                if (lvSegmentsList.Items.Count >= 10)
                {
                    MessageBox.Show("Maximum 10 segments per program allowed", "Edit Segments", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (lvSegmentsList.Items.Count <= 10 && lvAliasList.SelectedItems.Count > 0 && lvAliasList.SelectedItems[0] != null && lvAliasList.SelectedItems.Count != 0 && lvAliasList.SelectedItems[0].Text != "")
                {
                    string lvAliasText = lvAliasList.SelectedItems[0].Text;
                    // A new item carrying only the alias text is added at the end, so the same
                    // name may appear more than once.
                    ListViewItem lvSegmentsItem = new ListViewItem();

                    lvSegmentsItem.Text = lvAliasText;
                    lvSegmentsList.Items.Add(lvSegmentsItem);
                    // The alias stays selected and the alias list gets focus, so Add can be
                    // pressed again for the same name.
                    lvAliasList.SelectedItems[0].Selected = true;
                    lvAliasList.Focus();

                    // If the segment list starts with an item whose text is empty, that item is
                    // dropped once a named item has been added; a list holding one empty item ends
                    // up with only the new name.
                    if (lvSegmentsList.Items.Count > 0 && lvSegmentsList.Items[0].Text == "")
                    {
                        lvSegmentsList.Items[0].Remove();
                    }
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "btnAdd_Click", exceptiondetails.Message);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvSegmentsList.SelectedItems.Count > 0)
                {
                    // The index is read before removal because a removed ListViewItem no longer
                    // reports its old position.
                    int selectedItemIndex = lvSegmentsList.SelectedItems[0].Index;

                    if (lvSegmentsList.SelectedItems[0] != null && lvSegmentsList.Items.Count != 0)
                    {
                        lvSegmentsList.Items.Remove(lvSegmentsList.SelectedItems[0]);
                    }

                    if ((lvSegmentsList.Items.Count == 0) || (lvSegmentsList.Items.Count > 0))
                    {
                        // Delete is disabled after each removal; selecting an item turns it back
                        // on through lvSegmentsList_SelectedIndexChanged.
                        btnDelete.Enabled = false;
                    }

                    // The new selection is chosen from the old index: removing the first item
                    // selects the new first item, and if the list is now empty nothing is
                    // selected.
                    if (selectedItemIndex == 0)
                    {
                        if (lvSegmentsList.Items.Count == 1)
                        {
                            lvSegmentsList.Items[0].Selected = true;
                            lvSegmentsList.Focus();
                        }
                        else if (lvSegmentsList.Items.Count > 1)
                        {
                            lvSegmentsList.Items[0].Selected = true;
                            lvSegmentsList.Focus();
                        }
                    }
                    else if (selectedItemIndex == lvSegmentsList.Items.Count)
                    {
                        // The removed item was last: with A, B, C, D and D removed, the index 3
                        // equals the new count 3, so C at index 2 is selected.
                        lvSegmentsList.Items[(lvSegmentsList.Items.Count) - 1].Selected = true;
                        lvSegmentsList.Focus();
                    }
                    else if (selectedItemIndex < lvSegmentsList.Items.Count)
                    {
                        // The removed item was in the middle: with A, B, C, D and C removed, index
                        // 2 is below the new count 3, so the item before it, B at index 1, is
                        // selected.
                        lvSegmentsList.Items[(selectedItemIndex) - 1].Selected = true;
                        lvSegmentsList.Focus();
                    }
                }
            }
            catch (Exception exceptiondetails)
            { 
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "btnDelete_Click", exceptiondetails.Message);
            }
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvSegmentsList.SelectedItems.Count > 0)
                {
                    string sTempVariable;
                    int iSelIndex = lvSegmentsList.SelectedItems[0].Index;

                    // The first row cannot move up, so the handler returns without changes.
                    if (iSelIndex == 0) return;

                    // The rows swap the text of each subitem rather than moving ListViewItem
                    // objects, so any other data on an item stays at its old position.
                    for (int i = 0; i < lvSegmentsList.Items[iSelIndex].SubItems.Count; i++)
                    {
                        sTempVariable = lvSegmentsList.Items[iSelIndex - 1].SubItems[i].Text;
                        lvSegmentsList.Items[iSelIndex - 1].SubItems[i].Text = lvSegmentsList.Items[iSelIndex].SubItems[i].Text;
                        lvSegmentsList.Items[iSelIndex].SubItems[i].Text = sTempVariable;
                    }

                    // With MultiSelect off, selecting the row above moves the selection along with
                    // the moved text and re-runs lvSegmentsList_SelectedIndexChanged to update the
                    // buttons.
                    lvSegmentsList.Items[iSelIndex - 1].Selected = true;

                    lvSegmentsList.Refresh();
                    lvSegmentsList.Focus();
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "btnMoveUp_Click", exceptiondetails.Message);
            }
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvSegmentsList.SelectedItems.Count > 0)
                {
                    string sTempVariable;
                    int iSelIndex = lvSegmentsList.SelectedItems[0].Index;

                    // The last row cannot move down; the selected index is compared with Count
                    // minus one.
                    if (iSelIndex == lvSegmentsList.Items.Count - 1) return;

                    // Same in-place text swap as btnMoveUp_Click, toward the row below.
                    for (int i = 0; i < lvSegmentsList.Items[iSelIndex].SubItems.Count; i++)
                    {
                        sTempVariable = lvSegmentsList.Items[iSelIndex + 1].SubItems[i].Text;
                        lvSegmentsList.Items[iSelIndex + 1].SubItems[i].Text = lvSegmentsList.Items[iSelIndex].SubItems[i].Text;
                        lvSegmentsList.Items[iSelIndex].SubItems[i].Text = sTempVariable;
                    }

                    // Selection follows the text to the row below; moving index 1 of 3 leaves
                    // index 2 selected, and the selection handler then disables Move Down.
                    lvSegmentsList.Items[iSelIndex + 1].Selected = true;

                    lvSegmentsList.Refresh();
                    lvSegmentsList.Focus();
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "btnMoveDown_Click", exceptiondetails.Message);
            }
        }

        private void lvSegmentsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any selection change in the segment list turns Add off.
                btnAdd.Enabled = false;

                if (lvSegmentsList.SelectedItems.Count > 0)
                {
                    if (lvSegmentsList.SelectedItems[0] != null)
                    {
                        btnDelete.Enabled = true;
                    }

                    // Move buttons are set from the position: of 3 rows, index 0 allows only down,
                    // index 2 only up, index 1 both; a single row allows neither.
                    if (lvSegmentsList.SelectedItems[0].Index == 0)
                    {
                        btnMoveUp.Enabled = false;
                    }
                    else
                    {
                        btnMoveUp.Enabled = true;
                        btnMoveDown.Enabled = true;
                    }

                    if (lvSegmentsList.SelectedItems[0].Index == lvSegmentsList.Items.Count - 1)
                    {
                        btnMoveDown.Enabled = false;
                    }
                    else
                    {
                        btnMoveDown.Enabled = true;
                    }

                    if (lvSegmentsList.Items.Count == 1)
                    {
                        btnMoveUp.Enabled = false;
                        btnMoveDown.Enabled = false;
                    }
                }
                else
                {
                    btnDelete.Enabled = false;
                    btnAdd.Enabled = false;
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "lvSegmentsList_SelectedIndexChanged", exceptiondetails.Message);
            }
        }
        
        private void EditSegments_Load(object sender, EventArgs e)
        {
            try
            {
                // The designer leaves these three buttons enabled, so disabling them here raises
                // EnabledChanged and greys their icons before the dialog is shown.
                btnMoveDown.Enabled = false;
                btnMoveUp.Enabled = false;
                btnDelete.Enabled = false;
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "EditSegments_Load", exceptiondetails.Message);
            }
        }

        /// <summary>
        /// Converts the passed image to grey scale
        /// </summary>
        /// <param name="original">Image to be converted</param>
        /// <returns>converted image</returns>
        public Bitmap ConvertToGrayScale(Bitmap original)
        {
            // The matrix makes each output red, green and blue 0.3 R + 0.59 G + 0.11 B of the
            // source pixel with alpha kept, so pure red (255, 0, 0) becomes grey of about 77 on
            // every channel.
            Bitmap gray = new Bitmap(original.Width, original.Height);
            try
            {
                //get a graphics object from the new image
                using (Graphics g = Graphics.FromImage(gray))
                {
                    //create the grayscale ColorMatrix
                    ColorMatrix colorMatrix = new ColorMatrix(
                       new float[][]
                        {
                            new float[] {.3f, .3f, .3f, 0, 0},
                            new float[] {.59f, .59f, .59f, 0, 0},
                            new float[] {.11f, .11f, .11f, 0, 0},
                            new float[] {0, 0, 0, 1, 0},
                            new float[] {0, 0, 0, 0, 1}
                        });

                    //create some image attributes
                    using (ImageAttributes attributes = new ImageAttributes())
                    {
                        //set the color matrix attribute
                        attributes.SetColorMatrix(colorMatrix);

                        //draw the original image on the new image
                        //using the grayscale color matrix
                        g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
                           0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "ConvertToGrayScale", exceptiondetails.Message);
            }
            // The bitmap is created before the try, so if drawing fails the caller still receives
            // a bitmap of the original's size with nothing drawn on it.
            return gray;
        }

        private void btnAdd_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // One handler serves all four buttons; the icon is looked up by a key built from
                // the button's Name, such as btnMoveUp.BackgroundImage, which is the key
                // InitializeComponent loads, so renaming a button needs a matching resource.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSegmentsForm));
                Image oldImage = ((Button)sender).BackgroundImage;
                if (((Button)sender).Enabled == true)
                {
                    ((Button)sender).BackgroundImage = (Image)resources.GetObject(((Button)sender).Name + ".BackgroundImage");
                }
                else
                {
                    // The disabled icon is a greyed copy of the resource image, and enabling
                    // reloads the coloured original, so repeated toggles never grey an already
                    // grey image.
                    using (Bitmap rect = new Bitmap((Image)resources.GetObject(((Button)sender).Name + ".BackgroundImage")))
                    {
                        ((Button)sender).BackgroundImage = ConvertToGrayScale(rect);
                    }
                }
                if (oldImage != null && oldImage != ((Button)sender).BackgroundImage)
                {
                    oldImage.Dispose();
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "btnAdd_EnabledChanged", exceptiondetails.Message);
            }
        }

        private void lvAliasList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The else-if chain turns off only the first of Delete, Move Up and Move Down that
                // is still enabled, one button per click.
                if(btnDelete.Enabled == true)
                {
                    btnDelete.Enabled = false;
                }
                else if(btnMoveUp.Enabled == true)
                {
                    btnMoveUp.Enabled = false;
                }
                else if(btnMoveDown.Enabled == true)
                {
                    btnMoveDown.Enabled = false;
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "lvAliasList_MouseClick", exceptiondetails.Message);
            }
        }

        private void lvSegmentsList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A click in the segment list turns Add off even when the click does not change
                // the selection and so raises no SelectedIndexChanged.
                if(btnAdd.Enabled == true)
                {
                    btnAdd.Enabled = false;
                }
            }
            catch (Exception exceptiondetails)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "lvSegmentsList_MouseClick", exceptiondetails.Message);
            }
        }
    }
}
