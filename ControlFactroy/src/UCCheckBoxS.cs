/*
 * Builds a checkbox from a picture box for the box image and a label for the text, with the
 * checked state held in _isChecked. The box image is chosen from Resource images by checked state
 * and by mouse activity, using plain, hover (_on), pressed (_down) and disabled variants. Disabled
 * state has no flag of its own; it is signalled by the label's ForeColor equalling _textColor,
 * which SetEnable(false) sets and which every handler checks before acting. Clicks on the box or
 * the label toggle the state and call base.OnClick, which raises the control's own Click for
 * outside listeners and for UCCheckBox_Click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;     
using ClientConfig;

namespace ControlFactroy
{
    public partial class UCCheckBoxS : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Serves as the disabled marker: SetEnable(false) paints the label this colour, and every
        /// mouse handler ignores input while the label's ForeColor equals it.
        /// </summary>
        private Color _textColor = ColorTranslator.FromHtml("#737793");
        private string _showText = string.Empty;
        private string _tag = string.Empty;
        private bool _isChecked = false;

        public string SetShowText
        {
            get { return _showText; }
            set { _showText = value; lblShowText.Text = value; }
        }

        public string SetTag
        {
            get { return _tag; }
            set { _tag = value; lblShowText.Tag = value; }
        }

        /// <summary>
        /// The setter switches to the plain checked or unchecked image without checking the label
        /// colour, so on a disabled control it replaces the disabled image.
        /// </summary>
        public bool Selected
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1;
                }
            }
        }

        /// <summary>
        /// Takes its font from the shared application config; unlike the Font overload, it leaves
        /// the picture box without an image until Selected, SetEnable or a mouse handler assigns
        /// one.
        /// </summary>
        public UCCheckBoxS()
        {
            this.InitializeComponent();
            this.lblShowText.Font = AppConfig.GetInstance.BigFontRegular;
            this.pbxChecked.Size = Resource.checkbox1.Size;
        }
        public UCCheckBoxS(Font font)
        {
            this.InitializeComponent();
            this.lblShowText.Font = font;
            this.pbxChecked.BackgroundImage = Resource.checkbox1;
            this.pbxChecked.Size = Resource.checkbox1.Size;
        }

        public void SetTextFont(Font front)
        {
            this.lblShowText.Font = front;
        }

        /// <summary>
        /// Toggles the state but leaves the image to UCCheckBox_Click, which base.OnClick reaches
        /// through the Click handler wired in the designer; DoubleClick is wired to this handler
        /// too and toggles again.
        /// </summary>
        private void pbxChecked_Click(object sender, EventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {

                _isChecked = !_isChecked;
                base.OnClick(e);
            }
        }

        /// <summary>
        /// Also wired to the label's MouseMove, so hovering over either part shows the _on variant
        /// that matches the current state.
        /// </summary>
        private void pbxChecked_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected_on;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_on;
                }
            }
        }

        private void pbxChecked_MouseLeave(object sender, EventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1;
                }
            }
        }

        private void pbxChecked_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected_down;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_down;
                }
            }
        }

        /// <summary>
        /// Sets the plain image first, but base.OnClick then runs UCCheckBox_Click, so after a
        /// click the image left showing is the hover variant for the new state.
        /// </summary>
        private void lblShowText_Click(object sender, EventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {
                _isChecked = !_isChecked;
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1;
                }
                base.OnClick(e);
            }
        }

        private void UCCheckBox_Click(object sender, EventArgs e)
        {
            if (!this.lblShowText.ForeColor.Equals(_textColor))
            {
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected_on;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_on;
                }
            }
        }

        /// <summary>
        /// Enabling uses a colour different from _textColor, which lets the handlers respond again;
        /// both branches pick the image from the current checked state.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if (enable)
            {
                this.lblShowText.ForeColor = ColorTranslator.FromHtml("#1a1d29");
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1;
                }
            }
            else
            {
                this.lblShowText.ForeColor = _textColor;
                if (_isChecked)
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_selected_disable;
                }
                else
                {
                    this.pbxChecked.BackgroundImage = Resource.checkbox1_disable;
                }
            }
        }

    }
}
