/*
 * Pairs a toolbar button with its bitmap, click callback and linked menu item, and configures the
 * button in the constructor. The button gets a fixed size with no auto-sizing or image scaling, an
 * index into the owning strip's image list, and a tooltip.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Utils
{
    public class ToolStripButtonModel
    {
        // "Fields"
        public ToolStripButton button;
        public Bitmap bitmap;
        public ToolStripButtonDelegate callback;
        public ToolStripMenuItem linkedMenuItem;

        // "Constructors"
        public ToolStripButtonModel(ToolStripButton button, Size buttonSize, int index, Bitmap bitmap, string toolTipText,
                                    ToolStripButtonDelegate callback, ToolStripMenuItem linkedMenuItem)
        {
            this.button = button;
            this.bitmap = bitmap;
            this.callback = callback;
            this.linkedMenuItem = linkedMenuItem;

            this.button.AutoSize = false;
            this.button.ImageScaling = ToolStripItemImageScaling.None;
            this.button.Size = buttonSize;
            // An index of -1 is passed when the button has no image.
            this.button.ImageIndex = index;
            this.button.ToolTipText = toolTipText;
        }

        public delegate void ToolStripButtonDelegate(object sender, EventArgs e);
    }
}
