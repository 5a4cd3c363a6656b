/*
 * A WinForms strip that holds small call tiles in a grid of 150 by 32 pixel cells and keeps its
 * parent told how tall it needs to be. Tiles are added, cleared and removed through Invoke so the
 * list and child controls change on the UI thread. Each add, removal or resize recomputes the row
 * count, raises OnActiveHeightChange when the height would change, and re-places every tile. Tile
 * events are routed back to the business centre: a cancel request becomes a cancel-response
 * message to the group server, and a pop-up click becomes a close-panel event handed to
 * ProcessBusinessData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BusinessCenter;
using ClientConfig;
using System.Drawing.Drawing2D;

namespace DispatchPlugin
{
    public class UCActivePanel : Control
    {
        /// <summary>
        /// Raised with the pixel height the strip wants, rows times 32 plus one; subscribers are
        /// expected to resize the control, which comes back through OnSizeChanged.
        /// </summary>
        public event System.Action<int> OnActiveHeightChange;
        private BusinessCenter.IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Tiles in display order; new tiles are inserted at index 0, so the newest sits at the
        /// top-left cell.
        /// </summary>
        private List<miniCallPanel> _miniCallPanelList = new List<miniCallPanel>();

        /// <summary>
        /// Shared pen for the border lines; DrawBackImage sets its colour and width on every paint
        /// before use.
        /// </summary>
        private Pen _penLine = new Pen(Color.Black);
        /// <summary>
        /// Prefix for log entries, joined with the method name.
        /// </summary>
        private String className = "DispatchPlugin.UCActivePanel.";
        public UCActivePanel()
        {
            // UserPaint with OptimizedDoubleBuffer lets OnPaint draw the whole surface without
            // flicker.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.EnableNotifyMessage
                | ControlStyles.OptimizedDoubleBuffer, true);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            // 33 matches the height CalculateActiveHeight uses when there are no tiles.
            this.Height = 33;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResetMiniCallPannels();
        }

        /// <summary>
        /// Layout must run after every change to the list or width, because positions are
        /// recomputed from scratch rather than adjusted.
        /// </summary>
        private void ResetMiniCallPannels()
        {
            CalculateActiveHeight();
            int left = 0;
            int top = 0;
            foreach (var miniCallPanel in _miniCallPanelList)
            {
                // Wraps to a new 32-pixel row once another 150-pixel tile would pass the right
                // edge; with Width 450 the fourth tile lands at (0, 32).
                if (left + 150 > this.Width)
                {
                    top += 32;
                    left = 0;
                }
                miniCallPanel.Location = new Point(left, top);
                left += 150;
            }
        }

        /// <summary>
        /// Rows are the tile count divided by whole cells per row, rounded up: Width 450 gives 3
        /// cells, so 4 tiles need 2 rows and a new height of 64.
        /// </summary>
        private void CalculateActiveHeight()
        {
            {
                var count = _miniCallPanelList.Count;

                var widthCount = this.Width / 150;
                var needLine = (int)Math.Ceiling((double)count / (double)widthCount);

                var newHeight = needLine * 32;
                if (newHeight == 0)
                    newHeight = 33;

                // The event fires only when the computed height differs from the current one,
                // which limits repeated resize and layout passes.
                if (this.Height != newHeight)
                {
                    if (this.OnActiveHeightChange != null)
                    {
                        // Passes rows times 32 plus one, so two rows ask for 65 pixels.
                        this.OnActiveHeightChange(needLine * 32 + 1);
                    }
                }
            }
        }

        public void ClearCallPanel()
        {
            try
            {
                // Invoke runs this on the UI thread and blocks until it finishes, so callers on
                // other threads see the strip already emptied.
                Action action = () =>
                {
                    // A copy is iterated so the handlers can be detached and the tiles disposed
                    // after the live list has been cleared.
                    var removedPanels = new List<miniCallPanel>(_miniCallPanelList);
                    foreach (var tile in removedPanels)
                    {
                        tile.OnCloseMiniCallPanel -= pCallPanel_OnCloseMiniCallPanel;
                        tile.OnSendCancelResponse -= pCallPanel_OnSendCancelResponse;
                        tile.OnClickPopUpCallPanel -= pCallPanel_OnClickPopUpCallPanel;
                    }
                    _miniCallPanelList.Clear();
                    // Tiles leave the control collection before they are disposed.
                    this.Controls.Clear();
                    foreach (var tile in removedPanels)
                    {
                        tile.Dispose();
                    }
                    ResetMiniCallPannels();
                };
                this.Invoke(action);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ClearCallPanel", (int)LogType.WriteBaseLogFile, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the new tile as its call session, or null if creation fails and the error is
        /// logged.
        /// </summary>
        public IMiniCallSession AddMiniCallPanel(string masterGuid)
        {
            try
            {
                miniCallPanel pCallPanel = null;

                // The blocking Invoke guarantees pCallPanel is assigned before it is returned
                // below.
                this.Invoke(new Action(() =>
                {
                    pCallPanel = new miniCallPanel(masterGuid);

                    pCallPanel.IsMute = AppConfig.GetInstance.IsMute;

                    // The master GUID's content selects which configured sound direction applies:
                    // SIP, dispatcher intercom, or the default DS setting.
                    int direction = 1;
                    {
                        if (masterGuid.Contains("{SIPCallGuid"))
                        {
                            direction = AppConfig.GetInstance.SIPSoundDirection;
                        }
                        else if (masterGuid.Contains("{DispatcherCallGuid}"))
                        {
                            direction = AppConfig.GetInstance.IntComSoundDirection;
                        }
                        else
                        {
                            direction = AppConfig.GetInstance.DSSoundDirection;
                        }
                    }
                    // A configured value of 1 maps to the left channel; any other value maps to
                    // the right.
                    SoundDirection soundDirection = direction == 1 ? SoundDirection.L : SoundDirection.R;
                    pCallPanel.SoundDirection = soundDirection;

                    // These handlers are the ones ClearCallPanel detaches, so any handler added
                    // here also needs removing there.
                    pCallPanel.OnCloseMiniCallPanel += new Action<string, miniCallPanel>(pCallPanel_OnCloseMiniCallPanel);
                    pCallPanel.OnSendCancelResponse += new Action<string>(pCallPanel_OnSendCancelResponse);
                    pCallPanel.OnClickPopUpCallPanel += new Action<string, BusinessCenter.ICallStatusParam, IMiniCallSession>(pCallPanel_OnClickPopUpCallPanel);
                    this.Controls.Add(pCallPanel);

                    this._miniCallPanelList.Insert(0, pCallPanel);

                    ResetMiniCallPannels();
                }));

                return pCallPanel;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ClearCallPanel", (int)LogType.WriteBaseLogFile, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds a cancel-call response for the given command GUID and sends it to the group
        /// server; failures are logged, not thrown.
        /// </summary>
        private void pCallPanel_OnSendCancelResponse(string cmdGuid)
        {
            try
            {
                BusinessCenter.CancelCallResponseBusinessData businessData = new BusinessCenter.CancelCallResponseBusinessData();
                businessData.Result = "0";
                businessData.SetCommandGUID(cmdGuid);
                businessData.SetCommandName("Cancel Call Response");
                _pBusinessCenter.SendBusinessData(businessData, (int)SendDataType.DataType_GroupSvr);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "pCallPanel_OnSendCancelResponse",
                    (int)LogType.WriteBaseLogFile, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// A pop-up click does not open anything here; it is turned into a close event for the
        /// tile's call.
        /// </summary>
        private void pCallPanel_OnClickPopUpCallPanel(string masterGuid, BusinessCenter.ICallStatusParam pCallStatusParam, IMiniCallSession callSession)
        {
            SendCloseCallPanel(masterGuid, pCallStatusParam, callSession);
        }

        /// <summary>
        /// Removes one tile from both the controls and the list, disposes it, drops it from the
        /// shared registry by master GUID, and lays out what remains.
        /// </summary>
        private void pCallPanel_OnCloseMiniCallPanel(string masterGuid, miniCallPanel pCallPanel)
        {
            try
            {
                Action action = () =>
                {
                    // The Contains checks let this run without error if the tile was already
                    // removed, for example by ClearCallPanel.
                    if (this.Controls.Contains(pCallPanel))
                    {
                        this.Controls.Remove(pCallPanel);
                    }
                    if (_miniCallPanelList.Contains(pCallPanel))
                    {
                        _miniCallPanelList.Remove(pCallPanel);
                    }
                    pCallPanel.Dispose();

                    miniCallPanelList.GetIntance.RemoveMiniCallPanel(masterGuid);

                    ResetMiniCallPannels();
                };
                this.Invoke(action);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "pCallPanel_OnCloseMiniCallPanel", (int)LogType.WriteBaseLogFile, ex.Message + ex.StackTrace);
            }
        }
        
        private void SendCloseCallPanel(string masterGuid, BusinessCenter.ICallStatusParam pCallStatusParam, IMiniCallSession callSession)
        {
            BusinessCenter.CloseCallPanelData closeData = new CloseCallPanelData();
            closeData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            closeData.SetCommandName("CallPanelCloseEvent");
            closeData.masterGuid = masterGuid;
            // Marks the event as coming from outside the main call panel and carries the status
            // and session so the handler can take over the call.
            closeData.PanelType = CallPanelType.OutSideOfCallPanel;
            closeData.CallStatusParam = pCallStatusParam;
            closeData.callSession = callSession;
            _pBusinessCenter.ProcessBusinessData(closeData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }

        private void DrawBackImage(Graphics g)
        {
            try
            {
                // The background and lines are drawn on an off-screen bitmap, then copied to the
                // screen in one DrawImage call.
                var backgroundImage = new Bitmap(this.Width, this.Height);
                Graphics backImageGraphics = Graphics.FromImage(backgroundImage);

                backImageGraphics.Clear(ColorTranslator.FromHtml("#737793"));
                backImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                backImageGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var _color = ColorTranslator.FromHtml("#1a1d29");
                this._penLine.Color = _color;
                this._penLine.Width = 1f;
                // A one-pixel dark line along the top edge.
                backImageGraphics.DrawLine(_penLine, new Point(0, 0), new Point(this.Width, 0));

                this._penLine.Width = 2f;
                // A two-pixel line at Height - 1 marks the bottom edge.
                backImageGraphics.DrawLine(_penLine, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));

                g.DrawImage(backgroundImage, 0, 0);

                // The bitmap and its Graphics are disposed only on success; an exception skips
                // these lines.
                backImageGraphics.Dispose();
                backgroundImage.Dispose();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DrawBackImage", (int)LogType.WriteBaseLogFile, ex.Message + ex.StackTrace);
            }
        }

        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (System.Drawing.TextureBrush _texture = new System.Drawing.TextureBrush(img))
            {
                // Moving the brush origin to the rectangle's corner makes the texture start there
                // instead of tiling from the control's origin.
                _texture.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(_texture, new Rectangle(locationPT, new System.Drawing.Size(img_width, img_height)));
            }
        }

        /// <summary>
        /// Draws the image at its own pixel size at the given point.
        /// </summary>
        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }
    }
}
