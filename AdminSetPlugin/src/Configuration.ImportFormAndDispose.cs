/*
 * Shows a non-blocking "importing" window on the UI thread, after closing any tips window and any
 * earlier importing window. Also opens the export dropdown beside its button and releases designer
 * components when the control is disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BusinessCenter;
using Microsoft.Win32;
using ControlFactroy;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        private void showImportForm(int importCount)
        {
            // Invoke runs the block on the control's UI thread and waits for it to finish, so a
            // worker thread can call this method.
            this.Invoke(
                new Action(() =>
                {
                    #region

                    if (_tipsFrm != null)
                    {
                        _tipsFrm.Close();
                        _tipsFrm.Dispose();
                    }
                    if (_importingForm != null)
                    {
                        _importingForm.Close();
                        _importingForm.Dispose();
                    }
                    _importingForm = new TipsImportForm(GetLanguageName("beingImport"), importCount);
                    _importingForm.StartPosition = FormStartPosition.Manual;
                    _importingForm.Name = "Importing";
                    _importingForm.ShowInTaskbar = false;

                    var tempScreen = Screen.FromControl(this);
                    // Centres the form on the control's screen, shifted by 282: with left 0, width
                    // 1920 and a form width of 400, left = (1920+282-400)/2 = 901.
                    int intDialogLeft = tempScreen.Bounds.Left + (tempScreen.Bounds.Width + 282 - _importingForm.Width) / 2;

                    // The top is a fixed 202 pixels, whichever screen is used.
                    _importingForm.Location = new System.Drawing.Point(intDialogLeft, 202);
                    _importingForm.Show(this); 
                    #endregion
                }
                ));
        }

        private void btnExportMore_Click(object sender, EventArgs e)
        {
            if (exportMenuStrip != null)
            {
                // Anchors the menu at the button's right edge, halfway down.
                exportMenuStrip.ShowMenu(btnExportMore, new System.Drawing.Point(btnExportMore.Width, btnExportMore.Height/2));
            }
            else
            {
                // A missing menu is only logged.
                this._pBusinessCenter.GetWriteLogFileContent(className + "btnExportMore_Click", 0, "exportMenuStrip is null");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
