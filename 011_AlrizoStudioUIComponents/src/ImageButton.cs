using System;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Alrizo.Studio.UIComponents
{
    /// <summary>
    /// Represents a <see cref="Button"/> control on a Windows Form that can display both an
    /// image and text.
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// Source image as set by the caller; the base Image is only assigned from it when visual
        /// styles are off, otherwise drawing goes through the native image list below.
        /// </summary>
        private Image _image;
        private ImageList _imageList;

        /// <summary>
        /// Gets or sets the image that is displayed on a button control.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // Before the handle exists there is no native button to send the image list to;
                // OnHandleCreated applies the stored image then.
                if (IsHandleCreated)
                {
                    UpdateImage();
                }
            }
        }

        private void DisposeImage()
        {
            if (_imageList != null)
            {
                // The ImageList property is detached before the list is disposed, so nothing is
                // left holding a disposed list.
                ImageList = null;
                _imageList.Dispose();
                _imageList = null;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateImage();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // During handle recreation OnHandleCreated rebuilds the list right away, so it is kept
            // until the control is really being torn down.
            if (!RecreatingHandle)
            {
                DisposeImage();
            }

            base.OnHandleDestroyed(e);
        }

        private void UpdateImage()
        {
            // When Visual Styles are not enabled, let the base button draw the image itself.
            if (!System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
            {
                base.Image = _image;
            }

            // Clear the existing image list. We don't need to protect this block with a
            // mutex since all our UX interaction happens on the same, main thread.
            if (_imageList != null)
            {
                Interop.BUTTON_IMAGELIST emptyImageList = new Interop.BUTTON_IMAGELIST();
                emptyImageList.hImageList = IntPtr.Zero;
                Interop.SendMessage
                (
                    new HandleRef(this, this.Handle),
                    Interop.Messages.BCM_SETIMAGELIST,
                    IntPtr.Zero,
                    emptyImageList
                );
                DisposeImage();
            }

            // When we have an image to display, we supply one image for each button state,
            // using a disabled version of the image for the disabled state.
            if (_image != null)
            {
                _imageList = new ImageList();
                // Every entry takes the source image's size, so a 24x24 image gives a 24x24 list.
                _imageList.ImageSize = _image.Size;

                // Create a disabled version of the button image.
                Image disabledImage = UIHelper.CreateDisabledImage(_image);

                // The order of these five entries is the state order the native button reads:
                // normal, hot, pressed, disabled, default. Moving one shows the wrong picture for
                // that state.
                _imageList.Images.Add(_image);      // Normal
                _imageList.Images.Add(_image);      // Hot
                _imageList.Images.Add(_image);      // Pressed
                _imageList.Images.Add(disabledImage); // Disabled
                _imageList.Images.Add(_image);      // Default

                Interop.BUTTON_IMAGELIST buttonImageList = new Interop.BUTTON_IMAGELIST();
                buttonImageList.hImageList = _imageList.Handle;

                // Only the vertical part of the top and bottom alignments is used; MiddleCenter
                // and any unlisted value stay centred.
                int align = Interop.BUTTON_IMAGELIST_ALIGN.CENTER;
                switch (this.ImageAlign)
                {
                    case System.Drawing.ContentAlignment.BottomLeft:
                    case System.Drawing.ContentAlignment.BottomCenter:
                    case System.Drawing.ContentAlignment.BottomRight:
                        align = Interop.BUTTON_IMAGELIST_ALIGN.BOTTOM;
                        break;
                    case System.Drawing.ContentAlignment.TopLeft:
                    case System.Drawing.ContentAlignment.TopCenter:
                    case System.Drawing.ContentAlignment.TopRight:
                        align = Interop.BUTTON_IMAGELIST_ALIGN.TOP;
                        break;
                    case System.Drawing.ContentAlignment.MiddleLeft:
                        align = Interop.BUTTON_IMAGELIST_ALIGN.LEFT;
                        break;
                    case System.Drawing.ContentAlignment.MiddleRight:
                        align = Interop.BUTTON_IMAGELIST_ALIGN.RIGHT;
                        break;
                }

                buttonImageList.align = align;

                // This needs a live handle, which both callers ensure.
                Interop.SendMessage
                (
                    new HandleRef(this, this.Handle),
                    Interop.Messages.BCM_SETIMAGELIST,
                    IntPtr.Zero,
                    buttonImageList
                );
            }
        }
    }
}
