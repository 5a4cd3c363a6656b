/*
 * Draws a checkbox from a picture box that holds a state image and a label beside it, and keeps a
 * checked flag in step with that image. Mouse handlers shared by both child controls swap between
 * the normal, hover, pressed and checked versions of the image. There is no separate disabled
 * flag: SetEnable writes a gray label color, and every mouse and click handler compares the label
 * color with _textColor and does nothing on a match. A click toggles the flag and raises the
 * control's own Click, whose handler then shows the hover image for the new state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    public partial class UCCheckBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Gray that marks the disabled state; it must equal the color SetEnable(false) writes, or
        /// the handlers stay active while the control is disabled.
        /// </summary>
        private Color _textColor = ColorTranslator.FromHtml("#737793");
        private bool _isChecked = false;
        private string _showText = string.Empty;
        private string _tag = string.Empty;

        /// <summary>
        /// Stores the text and shows it in the label; the label autosizes, so long text can grow
        /// past the control's 97-pixel width.
        /// </summary>
        public string SetShowText
        {
            set
            {
                _showText = value;

                lblShowText.Text = value;
            }
            get
            {
                return _showText;
            }
        }

        /// <summary>
        /// Keeps the value and copies it onto the label's Tag, not onto the control's own Tag.
        /// </summary>
        public string SetTag
        {
            set
            {
                _tag = value;

                lblShowText.Tag = value;
            }
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Setting this only swaps the image between checked and unchecked; unlike a click, it
        /// raises no Click event.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _isChecked;

            }
            set
            {
                _isChecked = value;

                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3;
                }
            }
        }

        /// <summary>
        /// Sizes the picture box to the unchecked image, replacing the 19 by 20 size the designer
        /// sets.
        /// </summary>
        public UCCheckBox()
        {
            InitializeComponent();

            pbxChecked.BackgroundImage = Resource.checkbox3;

            pbxChecked.Size = Resource.checkbox3.Size;
        }

        /// <summary>
        /// Same as the parameterless constructor, except that it replaces the designer's bold Arial
        /// label font with the given one.
        /// </summary>
        public UCCheckBox(Font font)
        {
            InitializeComponent();

            lblShowText.Font = font;

            pbxChecked.BackgroundImage = Resource.checkbox3;

            pbxChecked.Size = Resource.checkbox3.Size;
        }

        public void SetTextFont(Font front)
        {
            this.lblShowText.Font = front;
        }
       
        /// <summary>
        /// Also wired to DoubleClick, so each DoubleClick event toggles the flag as well. The image
        /// is not changed here, because OnClick reaches UCCheckBox_Click, which draws the hover
        /// image for the new state.
        /// </summary>
        private void pbxChecked_Click(object sender, EventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                _isChecked = !_isChecked;

                this.OnClick(e);
            }
        }

        /// <summary>
        /// The label shares this handler, so hovering over either child shows the hover image.
        /// </summary>
        private void pbxChecked_MouseMove(object sender, MouseEventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected_on;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_on;
                }
            }
        }

        /// <summary>
        /// Restores the resting image when the pointer leaves either child.
        /// </summary>
        private void pbxChecked_MouseLeave(object sender, EventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3;
                }
            }
        }

        /// <summary>
        /// Shows the pressed image for the current state until a click or a move replaces it.
        /// </summary>
        private void pbxChecked_MouseDown(object sender, MouseEventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected_down;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_down;
                }
            }
        }

        /// <summary>
        /// Draws the resting image for the new state, then OnClick immediately replaces it with the
        /// hover image through UCCheckBox_Click.
        /// </summary>
        private void lblShowText_Click(object sender, EventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                _isChecked = !_isChecked;

                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3;
                }

                this.OnClick(e);
            }
        }

        /// <summary>
        /// Runs for clicks on the control's bare area and for each OnClick that the child handlers
        /// raise. It shows the hover image because the pointer is still over the control.
        /// </summary>
        private void UCCheckBox_Click(object sender, EventArgs e)
        {
            if (!lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected_on;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_on;
                }
            }
        }

        /// <summary>
        /// Enabling writes a dark color that differs from _textColor, which turns the handlers back
        /// on; disabling writes exactly _textColor. Both branches redraw the image for the current
        /// flag.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if (enable)
            {
                lblShowText.ForeColor = ColorTranslator.FromHtml("#1a1d29");

                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3;
                }
            }
            else
            {
                lblShowText.ForeColor = ColorTranslator.FromHtml("#737793");

                if (_isChecked)
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_selected_disable;
                }
                else
                {
                    pbxChecked.BackgroundImage = Resource.checkbox3_disable;
                }
            }
        }
    }
}
