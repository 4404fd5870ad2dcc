/*
 * Gives the tree views an ImageList holding one blank 16 by 16 bitmap per TreeNodeImageIndex name,
 * keyed by that name and added in the enum's value order, so an enum value works as an image
 * index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common.GUI;

namespace ALBEZO.Common
{
    /// <summary>
    /// The images of the customer/project/task trees, one per TreeNodeImageIndex (blank
    /// placeholders).
    /// </summary>
    public class ALBEZOTreeViewImageList : Component
    {
        private readonly ImageList _imageList = new ImageList();

        public ALBEZOTreeViewImageList(IContainer container)
        {
            // The container disposes this component, and with it the list, when the container is
            // disposed.
            container.Add(this);
            foreach (string name in Enum.GetNames(typeof(TreeNodeImageIndex)))
                _imageList.Images.Add(name, new Bitmap(16, 16));
        }

        public ImageList TreeViewImageList
        {
            get { return _imageList; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _imageList.Dispose();
            base.Dispose(disposing);
        }
    }
}
