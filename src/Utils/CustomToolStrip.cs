/*
 * A ToolStrip that builds fixed-size icon buttons from bitmaps and keeps their enabled state in
 * step with linked menu items. AddButton wraps each button in a ToolStripButtonModel, adds its
 * bitmap to the strip's shared ImageList and the button to Items. UpdateButtons then copies each
 * linked menu item's Enabled flag onto its button.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Utils
{
    public class CustomToolStrip : ToolStrip
    {
        //"Controls"
        List<ToolStripButtonModel> toolStripButtonModelList;
        int toolStripHeight;
        int buttonSize;
        int iconSize;
        ImageList imageList;
        int imageIndex;

        public CustomToolStrip(int toolStripHeight)
        {
            //init
            this.toolStripHeight = toolStripHeight;
            // Sizes are derived from the strip height; for example, a height of 32 gives 28-pixel
            // buttons and 20-pixel icons.
            buttonSize = this.toolStripHeight - 4;
            iconSize = buttonSize - 8;
            toolStripButtonModelList = new List<ToolStripButtonModel>();
            imageIndex = 0;

            imageList = new ImageList();
            imageList.ImageSize = new Size(iconSize, iconSize);
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            // The strip's own ImageList property points at this list so that buttons can refer to
            // images by index.
            ImageList = imageList;
        }

        public void AddButton(Bitmap bitmap, string text, ToolStripButtonModel.ToolStripButtonDelegate callback, ToolStripMenuItem linkedMenuItem)
        {
            ToolStripButton button = new ToolStripButton();
            Size newButtonSize = new Size(buttonSize, buttonSize);
            ToolStripButtonModel buttonModel = new ToolStripButtonModel(
                                                    button, 
                                                    newButtonSize, 
                                                    bitmap != null ? imageIndex++ : -1, 
                                                    bitmap, 
                                                    text, 
                                                    callback, 
                                                    linkedMenuItem);
            if (buttonModel.bitmap != null)
                imageList.Images.Add(buttonModel.bitmap);

            toolStripButtonModelList.Add(buttonModel);
            Items.Add(buttonModel.button);
        }

        public void AddSeparator()
        {
            Items.Add(new ToolStripSeparator());
        }

        public void UpdateButtons()
        {
            foreach (ToolStripButtonModel buttonModel in toolStripButtonModelList)
            {
                ToolStripMenuItem item = buttonModel.linkedMenuItem;
                // Buttons without a linked menu item keep their current state.
                if (item != null)
                    buttonModel.button.Enabled = item.Enabled;
            }
        }

        public List<ToolStripButtonModel> ToolStripButtonModelList
        {
            get { return toolStripButtonModelList; }
        }
    }
}
