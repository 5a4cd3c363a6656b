/*
 * Wraps a ContextMenuStrip that offers HTML and CSV export and reports the user's pick through the
 * OnClickMenuFunction event as an ExportMenuEnum value, the type ExportFacade's methods take. No
 * item raises ExportAsExcel. Item fonts and texts come from AppConfig and can be refreshed with
 * SetLanguageChange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BusinessCenter;
using System.Drawing;
using ClientConfig;

namespace ReportingPlugin
{
    /// <summary>
    /// 自身的菜单的类
    /// </summary>
    public class ExportMenuStrip
    {
        private ContextMenuStrip MainMS;
        private ToolStripMenuItem TSMI_HTML;
        private ToolStripMenuItem TSMI_CSV;
        /// <summary>
        /// Raised from the item Click handlers; a click with no subscriber does nothing.
        /// </summary>
        public event Action<ExportMenuEnum> OnClickMenuFunction;

        /// <summary>
        /// 实例化
        /// </summary>
        public ExportMenuStrip()
        {
            this.MainMS = new ContextMenuStrip();
            this.TSMI_HTML = new ToolStripMenuItem();
            this.TSMI_CSV = new ToolStripMenuItem();
            // Layout is suspended while the items are added and their fonts and texts are set, so
            // the menu lays itself out once at ResumeLayout.
            this.MainMS.SuspendLayout();

            this.MainMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.TSMI_HTML, this.TSMI_CSV });
            // Called here so the items have text before their first display; callers run it again
            // after a language switch, because texts are not updated otherwise.
            SetLanguageChange();
            this.MainMS.ResumeLayout(false);
            this.TSMI_HTML.Click += new System.EventHandler(this.TSMI_HTML_Click);
            this.TSMI_CSV.Click += new System.EventHandler(this.TSMI_CSV_Click);
            this.MainMS.Name = "ReportingControlMS";
        }

        /// <summary>
        /// 导出至Html格式文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void TSMI_HTML_Click(object sender, EventArgs e)
		{
            // The null check keeps a click before anyone subscribes from throwing.
            if (this.OnClickMenuFunction != null)
            {
                OnClickMenuFunction(ExportMenuEnum.ExportAsHTML);
            }

		}

        /// <summary>
        /// 导出至Csv格式文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void TSMI_CSV_Click(object sender, EventArgs e)
		{
            if (this.OnClickMenuFunction != null)
            {
                OnClickMenuFunction(ExportMenuEnum.ExportAsCSV);
            }
		}

        /// <summary>
        ///  语言变更时使用
        /// </summary>
        public void SetLanguageChange()
        {
            this.MainMS.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_HTML.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_CSV.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_HTML.Text = GetLanguageName("ReportingPlugin", "TSMI_HTML");
            this.TSMI_CSV.Text = GetLanguageName("ReportingPlugin", "TSMI_CSV");
        }

        /// <summary>
        /// 获取语言等类
        /// </summary>
        /// <param name="modelName">模块名</param>
        /// <param name="Key">关键字</param>
        /// <returns></returns>
        private string GetLanguageName(string modelName, string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// 显示菜单
        /// </summary>
        /// <param name="control"></param>
        /// <param name="p"></param>
        public void ShowMenu(Control control,Point p)
        {
            // With a control, p is taken relative to that control's client area; with null, p is
            // used as a screen position.
            if (control != null)
            {
                this.MainMS.Show(control, p);
            }
            else
            {
                this.MainMS.Show(p);
            }
        }

        /// <summary>
        /// 隐藏菜单
        /// </summary>
        public void HideMenu()
        {
            // Hides the menu but does not dispose it, so ShowMenu can display the same instance
            // again.
            this.MainMS.Hide();
        }
    }
}
