/*
 * Wraps a two-item context menu whose HTML and CSV entries raise OnClickMenuFunction with Html or
 * Excel_Csv; it offers no entry for the Excel choice. Item texts and fonts come from AppConfig,
 * and SetLanguageChange can be called again to refresh them after a language switch.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ClientConfig;
using BusinessCenter;

namespace HistoryTrackPlugin
{
    public class ExportMenuStrip
    {
        private ContextMenuStrip MainMS;
        private ToolStripMenuItem TSMI_HTML;
        private ToolStripMenuItem TSMI_CSV;

        /// <summary>
        /// Clicks with no subscriber do nothing.
        /// </summary>
        public event Action<ExportMenuEnum> OnClickMenuFunction;

        public ExportMenuStrip()
        {
            this.MainMS = new ContextMenuStrip();
            this.TSMI_HTML = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMI_CSV = new System.Windows.Forms.ToolStripMenuItem();

            // Items are added and their texts and fonts are set while layout is suspended, then
            // laid out once.
            this.MainMS.SuspendLayout();

            this.MainMS.Items.AddRange(new ToolStripItem[] {TSMI_HTML, TSMI_CSV});

            this.SetLanguageChange();
            this.MainMS.ResumeLayout(false);

            this.TSMI_HTML.Click += new EventHandler(TSMI_HTML_Click);
            this.TSMI_CSV.Click += new EventHandler(TSMI_CSV_Click);

            this.MainMS.Name = "ReportingControlMS";
        }


        private void TSMI_HTML_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
            {
                OnClickMenuFunction(ExportMenuEnum.Html);
            }
        }

        private void TSMI_CSV_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
            {
                // The CSV entry maps to Excel_Csv, which ExportFacade always exports as CSV,
                // whether or not Excel is installed.
                OnClickMenuFunction(ExportMenuEnum.Excel_Csv);
            }
        }
        public void SetLanguageChange()
        {
            this.MainMS.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_HTML.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_CSV.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_HTML.Text = this.GetLanguageName("HistoryTrackPlugin", "TSMI_HTML");
            this.TSMI_CSV.Text = this.GetLanguageName("HistoryTrackPlugin", "TSMI_CSV");
        }

        private String GetLanguageName(String modelName, String key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// With a control, p is relative to that control's client area; with null, p is taken as
        /// screen coordinates.
        /// </summary>
        public void ShowMenu(Control control, Point p)
        {
            if (control != null)
            {
                MainMS.Show(control, p);

            }
            else
            {
                MainMS.Show(p);
            }
        }

        public void HideMenu()
        {
            MainMS.Hide();
        }
    }
}
