/*
 * Wraps a context menu with an HTML item and a CSV item, and forwards each click as an
 * ExportMenuEnum value through OnClickMenuFunction. The constructor builds the menu and sets its
 * localized texts and fonts through SetLanguageChange, which callers can run again later to
 * refresh them. ShowMenu and HideMenu display and close the menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BusinessCenter;
using BasicDataContainer;


namespace AdminSetPlugin
{
    /// <summary>
    /// 导出操作button的右键菜单
    /// </summary>
    public class ExportMenuStrip
    {
        ContextMenuStrip MainMS;

        ToolStripMenuItem TSMI_HTML;
        ToolStripMenuItem TSMI_CSV;
       

        /// <summary>
        /// Raised with ExportAsHTML or ExportAsCSV; no item raises ExportAsExcel.
        /// </summary>
        public event Action<ExportMenuEnum> OnClickMenuFunction;

        /// <summary>
        /// 构造并初始化右键菜单
        /// </summary>
        public ExportMenuStrip()
        {  // Main MenuStrip
            this.MainMS = new ContextMenuStrip();
            this.TSMI_HTML = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMI_CSV = new System.Windows.Forms.ToolStripMenuItem();
          

            // Layout is suspended while items are added and their texts set, then resumed once
            // without forcing a layout pass.
            MainMS.SuspendLayout();

            MainMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.TSMI_HTML, this.TSMI_CSV });
            SetLanguageChange();
            MainMS.ResumeLayout(false);

            this.TSMI_HTML.Click += new System.EventHandler(this.TSMI_HTML_Click);
            this.TSMI_CSV.Click += new System.EventHandler(this.TSMI_CSV_Click);
            this.MainMS.Name = "ReportingControlMS";
        }

        private void TSMI_HTML_Click(object sender, EventArgs e)
        {
            // The null check keeps a click with no subscriber from throwing.
            if (OnClickMenuFunction != null)
                OnClickMenuFunction(ExportMenuEnum.ExportAsHTML);
        }

        private void TSMI_CSV_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
                OnClickMenuFunction(ExportMenuEnum.ExportAsCSV);
        }
       
        /// <summary>
        /// 根据语言设置字体
        /// </summary>
        public void SetLanguageChange()
        {
            // All three fonts come from the same shared setting, so the menu and its items match.
            this.MainMS.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_HTML.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_CSV.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;

            // Texts are looked up in the AdminSetting module, using the item names as keys.
            this.TSMI_HTML.Text = GetLanguageName("AdminSetting", "TSMI_HTML");
            this.TSMI_CSV.Text = GetLanguageName("AdminSetting", "TSMI_CSV");
          

        }
        /// <summary>
        /// 得到其它语言的字符串
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
       private string GetLanguageName(string modelName, string key)
       {
           return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
       }
         
        /// <summary>
        /// 显示菜单
        /// </summary>
        /// <param name="control">是否跟随某控件</param>
        /// <param name="p">显示点</param>
        public void ShowMenu(Control control, Point p)
        {
            // With a control, p is relative to that control; without one, p is taken as screen
            // coordinates.
            if (control != null)
                MainMS.Show(control, p);
            else
                MainMS.Show(p);
        }

        /// <summary>
        /// 隐藏菜单
        /// </summary>
        public void HideMenu()
        {
            MainMS.Hide();
        }
    }
}
