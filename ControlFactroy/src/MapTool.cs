using System;
using System.Drawing;
using System.Windows.Forms;
using ClientConfig;
using MapPlugin;

namespace ControlFactroy
{
    /// <summary>
    /// The tool bar over a map (GPS and history views), one button per tool: the pointer, measuring
    /// a distance or an area, clearing what was drawn, keeping the current view as the map's centre
    /// region (false) or going back to it (true), reloading the map, exporting to KML, and hiding
    /// the bar (the host then shows MapToolOut, which brings it back). Pointing at the bar closes
    /// the map's tip. Texts from the "MapTool" language section.
    /// </summary>
    public class MapTool : Panel
    {
        private const int ButtonWidth = 72;

        /// <summary>
        /// The buttons, in bar order, by language key.
        /// </summary>
        private static readonly string[] ButtonKeys =
        {
            "MapTool_Pointer", "MapTool_Distance", "MapTool_Area", "MapTool_Clear", "MapTool_SaveCenter",
            "MapTool_Center", "MapTool_Refresh", "MapTool_ExportKML", "MapTool_Hide"
        };

        private readonly MyButton[] _buttons = new MyButton[ButtonKeys.Length];

        public event Action<UrlOperateTool> OnMapOperateEvent;
        public event Action<bool> OnMapCenterRegion;
        public event Action OnMapRefreshEvent;
        public event Action OnCloseToolTip;
        public event Action OnExportKMLEvent;
        public event Action OnDisvisibleMapTool;

        public MapTool()
        {
            BackColor = ColorTranslator.FromHtml("#4e5281");
            Size = new Size(ButtonWidth * ButtonKeys.Length, 30);
            for (int i = 0; i < ButtonKeys.Length; i++)
            {
                int index = i;
                MyButton button = new MyButton();
                button.Name = ButtonKeys[i];
                button.Font = AppConfig.GetInstance.LittleFontRegular;
                button.ForeColor = Color.White;
                button.SetBounds(i * ButtonWidth, 0, ButtonWidth, Height);
                button.Click += delegate { ButtonClick(index); };
                button.MouseEnter += delegate
                {
                    if (OnCloseToolTip != null)
                    {
                        OnCloseToolTip();
                    }
                };
                _buttons[i] = button;
                Controls.Add(button);
            }
            LanguageChange();
        }

        private void ButtonClick(int index)
        {
            switch (index)
            {
                case 0:
                    OperateEvent(UrlOperateTool.DEFAULT);
                    break;
                case 1:
                    OperateEvent(UrlOperateTool.MEASURE);
                    break;
                case 2:
                    OperateEvent(UrlOperateTool.AREA);
                    break;
                case 3:
                    OperateEvent(UrlOperateTool.DRAW_CLEARGRAPH);
                    break;
                case 4:
                case 5:
                    if (OnMapCenterRegion != null)
                    {
                        OnMapCenterRegion(index == 5);
                    }
                    break;
                case 6:
                    if (OnMapRefreshEvent != null)
                    {
                        OnMapRefreshEvent();
                    }
                    break;
                case 7:
                    if (OnExportKMLEvent != null)
                    {
                        OnExportKMLEvent();
                    }
                    break;
                case 8:
                    Visible = false;
                    if (OnDisvisibleMapTool != null)
                    {
                        OnDisvisibleMapTool();
                    }
                    break;
            }
        }

        private void OperateEvent(UrlOperateTool operateTool)
        {
            if (OnMapOperateEvent != null)
            {
                OnMapOperateEvent(operateTool);
            }
        }

        public void LanguageChange()
        {
            foreach (MyButton button in _buttons)
            {
                button.Text = AppConfig.GetInstance.GetPluginLanguage("MapTool", button.Name);
            }
        }
    }
}
