/*
 * Builds the main context menu and turns every click on it into one OnClickMainMenuFunction event
 * carrying a menu kind and an identifier. The constructor creates the fixed entries with the
 * configured small font and localized texts, hides the call-ID entry for non-zero roles and wires
 * the click handlers. Language and map sub-items are added later through AppendLanguage and
 * AppendMap, and carry their identifier in the item Name. The two SetSelected methods mark the
 * current choice with a tick image by matching item text, and SetLanguageChange reapplies fonts
 * and texts.
 */
namespace DispatcherClient
{
    using System;
    using System.Collections.Generic;
    using ClientConfig;
    using System.Windows.Forms;
    using System.Drawing;

    public class MainMenuStrip
    {
        /// <summary>
        /// Single outlet for all menu clicks: the first argument says which entry was clicked. The
        /// second is the sub-item Name for language and map entries and an empty string for the
        /// fixed entries. Every raiser checks for null first, so clicks with no subscriber are
        /// ignored.
        /// </summary>
        public event Action<ClickMainMenuStrip, string> OnClickMainMenuFunction;
        private ContextMenuStrip MainMS;
        private ToolStripMenuItem TSMI_Language;
        private ToolStripMenuItem TSMI_Map;
        private ToolStripSeparator TS_One;
        private ToolStripMenuItem TSMI_Setting;
        private ToolStripMenuItem TSMI_ChangePsw;
        private ToolStripMenuItem TSMI_ChangeCallID;
        private ToolStripSeparator TS_Two;
        private ToolStripMenuItem TSMI_About;
        private ToolStripMenuItem TSMI_Exit;
        private ToolStripMenuItem TSMI_ReLogin;

        public MainMenuStrip()
        {
            this.MainMS = new ContextMenuStrip();
            // Fonts come from the shared configuration at construction; later font changes reach
            // the menu only through SetLanguageChange.
            this.MainMS.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Language = new ToolStripMenuItem();
            this.TSMI_Language.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Map = new ToolStripMenuItem();
            this.TSMI_Map.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Setting = new ToolStripMenuItem();
            this.TSMI_Setting.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TS_One = new ToolStripSeparator();
            this.TSMI_ChangePsw = new ToolStripMenuItem();
            this.TSMI_ChangePsw.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_ChangeCallID = new ToolStripMenuItem();
            this.TSMI_ChangeCallID.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_About = new ToolStripMenuItem();
            this.TSMI_About.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TS_Two = new ToolStripSeparator();
            this.TSMI_ReLogin = new ToolStripMenuItem();
            this.TSMI_ReLogin.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Exit = new ToolStripMenuItem();
            this.TSMI_Exit.Font = AppConfig.GetInstance.LittleFontRegular;
            // Layout is suspended while the ten entries, two of them separators, are added and
            // named, and is resumed without forcing an immediate layout pass.
            this.MainMS.SuspendLayout();

            // This array fixes the on-screen order: language, map, separator, setting, password,
            // call ID, separator, about, re-login, exit.
            this.MainMS.Items.AddRange(new ToolStripItem[] { this.TSMI_Language, this.TSMI_Map, this.TS_One, this.TSMI_Setting, this.TSMI_ChangePsw, this.TSMI_ChangeCallID, this.TS_Two, this.TSMI_About, this.TSMI_ReLogin, this.TSMI_Exit });
            this.MainMS.Name = "MainMS";

            this.TSMI_Language.Name = "TSMI_Language";
            this.TSMI_Language.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Language");

            this.TSMI_Map.Name = "TSMI_Map";
            this.TSMI_Map.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Map");

            this.TSMI_Setting.Name = "TSMI_Setting";
            this.TSMI_Setting.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Setting");

            this.TS_One.Name = "TS_One";

            this.TSMI_ChangePsw.Name = "TSMI_ChangePsw";
            this.TSMI_ChangePsw.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ChangePsw");

            this.TSMI_ChangeCallID.Name = "TSMI_ChangeCallID";
            this.TSMI_ChangeCallID.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ChangeCallID");

            // Only role 0 sees the call-ID entry; any other role value hides it, though it stays
            // in the menu and keeps its click handler.
            if (AppConfig.GetInstance.Role != 0)
            {
                TSMI_ChangeCallID.Visible = false;
            }
            else
            {
                TSMI_ChangeCallID.Visible = true;
            }

            this.TSMI_About.Name = "TSMI_About";
            this.TSMI_About.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_About");

            this.TS_Two.Name = "TS_Two";

            this.TSMI_ReLogin.Name = "TSMI_ReLogin";
            this.TSMI_ReLogin.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ReLogin");

            this.TSMI_Exit.Name = "TSMI_Exit";
            this.TSMI_Exit.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Exit");

            this.MainMS.ResumeLayout(false);

            // The language and map parent entries get no handler of their own; only their
            // sub-items, added later, raise events.
            this.TSMI_About.Click += new EventHandler(TSMI_About_Click);
            this.TSMI_About.TextAlign = ContentAlignment.MiddleLeft;
            this.TSMI_ChangePsw.Click +=new EventHandler(TSMI_ChangePsw_Click);
            this.TSMI_ChangeCallID.Click +=new EventHandler(TSMI_ChangeCallID_Click);
            this.TSMI_Exit.Click += new EventHandler(TSMI_Exit_Click);
            this.TSMI_ReLogin.Click += new EventHandler(TSMI_ReLogin_Click);
            this.TSMI_Setting.Click += new EventHandler(TSMI_Setting_Click);
        }
        /// <summary>
        /// Call after the configured language or font has changed. Each fixed entry's text is
        /// looked up again with the same keys the constructor uses, while sub-items added by
        /// AppendLanguage and AppendMap keep their text.
        /// </summary>
        public void SetLanguageChange()
        {
            this.MainMS.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Language.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Map.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Setting.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_ChangePsw.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_About.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_ReLogin.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Exit.Font = AppConfig.GetInstance.LittleFontRegular;
            this.TSMI_Language.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Language");

            this.TSMI_Map.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Map");

            this.TSMI_Setting.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Setting");

            this.TSMI_ChangePsw.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ChangePsw");

            this.TSMI_ChangeCallID.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ChangeCallID");

            this.TSMI_About.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_About");

            this.TSMI_ReLogin.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_ReLogin");

            this.TSMI_Exit.Text = GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_Exit");
        }
        /// <summary>
        /// Point p is passed to ContextMenuStrip.Show, which treats it as screen coordinates.
        /// </summary>
        public void ShowMenu(Point p)
        {
            this.MainMS.Show(p);
        }

        /// <summary>
        /// languageName becomes the item Name and is what the click event reports; languageText is
        /// only displayed. Calling twice with the same name adds a second item.
        /// </summary>
        public void AppendLanguage(string languageName, string languageText)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.Text = languageText;
            menuItem.Name = languageName;
            menuItem.Click += new EventHandler(languageMenuPlugin_Click);
            this.TSMI_Language.DropDownItems.Add(menuItem);
        }


        /// <summary>
        /// Puts the tick image on every language item whose displayed text equals the current
        /// language display text and clears the image on the rest. The text passed to
        /// AppendLanguage must therefore match that display string for the tick to appear. The
        /// foreach casts each drop-down item to ToolStripMenuItem, so only menu items may be placed
        /// in this drop-down.
        /// </summary>
        public void SetSelectedLanguageStatus()
        {
            foreach (ToolStripMenuItem current in this.TSMI_Language.DropDownItems)
            {
                if (current.Text.Equals(AppConfig.GetInstance.GetCurrentLanguageDisplay()))
                {
                    current.Image = Properties.Resources.Selected;
                    current.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    current.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                {
                    current.Image = null;
                }
            }
        }

        private void languageMenuPlugin_Click(object sender, EventArgs e)
        {
            // The as-cast yields null for a sender that is not a menu item, and the event is then
            // skipped.
            ToolStripMenuItem obj = sender as ToolStripMenuItem;
            if (null != this.OnClickMainMenuFunction && null != obj)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.Language, obj.Name);
            }
        }

        /// <summary>
        /// 添加地图菜单
        /// </summary>
        /// <param name="mapText"></param>
        /// <param name="mapPlugin"></param>
        public void AppendMap(string mapText, string mapPlugin)
        {
            // mapPlugin is stored as the Name and reported by the click. mapText is both the label
            // and the key that SetSelectedMapStatus compares with the current map name.
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.Text = mapText;
            menuItem.Name = mapPlugin;
            menuItem.Click += new EventHandler(mapMenuPlugin_Click);
            TSMI_Map.DropDownItems.Add(menuItem);
        }

        public void SetSelectedMapStatus()
        {
            foreach (ToolStripMenuItem current in TSMI_Map.DropDownItems)
            {
                // Matching compares the displayed text with the map container's current map name
                // using an exact, case-sensitive comparison, so a map whose label differs from
                // that name is never ticked.
                if(current.Text.Equals(MapContainer.MapTypeContainer.GetInstance.CurrentMapName))
                {
                    current.Image = Properties.Resources.Selected;
                    current.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    current.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                {
                    current.Image = null;
                }
            }
        }

        private void mapMenuPlugin_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem obj = sender as ToolStripMenuItem;
            if (null != this.OnClickMainMenuFunction && null != obj)
            {
                // Reports the plugin identifier stored in Name, not the label.
                this.OnClickMainMenuFunction(ClickMainMenuStrip.Map,obj.Name);
            }
        }

        //设置
        private void TSMI_Setting_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                // Fixed entries carry no extra data, so string.Empty is sent as the identifier.
                this.OnClickMainMenuFunction(ClickMainMenuStrip.Setting, string.Empty);
            }
        }
        //退出
        private void TSMI_Exit_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.Exit, string.Empty);
            }
        }
        //修改密码
        private void TSMI_ChangePsw_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.ChangePsw, string.Empty);
            }
        }
        // 设置呼号
        private void TSMI_ChangeCallID_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.ChangeCallID, string.Empty);
            }
        }
        //关于
        private void TSMI_About_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.About, string.Empty);
            }
        }
        //重新登陆
        private void TSMI_ReLogin_Click(object sender, EventArgs e)
        {
            if (null != this.OnClickMainMenuFunction)
            {
                this.OnClickMainMenuFunction(ClickMainMenuStrip.ReLogin, string.Empty);
            }
        }
    }
}
