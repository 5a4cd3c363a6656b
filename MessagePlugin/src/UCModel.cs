/*
 * Shows a collapsible list of the logged-in user's saved text templates. They are kept in an XML
 * file beside the executable, with one table per user, named by the user name, holding ID and
 * CONTENT columns. The control rests collapsed at height 28. The template button calls
 * RefreshModelInfo, which loads the file into the shared dsDgvModel, binds the user's table to the
 * grid and grows the control; leaving the area collapses it again. Text given to
 * SendTMModelSaveText waits in _strSaveString until the save button appends it to the file. Save
 * status and chosen template text leave only as business-center commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using BusinessCenter;
using MessagePlugin.Properties;

namespace MessagePlugin
{
    /// <summary>
    /// 表态模板ucControl
    /// </summary>
    public partial class UCModel : UserControl
    {
        #region variable

        /// <summary>
        /// 表态模板DS
        /// </summary>
        private DataSet dsDgvModel = new DataSet();
        /// <summary>
        /// 系统业务中心信息
        /// </summary>
        private IBusinessCenter _pBusinessCenter = null;
        /// <summary>
        /// 触发信息类型
        /// </summary>
        private string clickType = string.Empty;
        /// <summary>
        /// 保存表态内容
        /// </summary>
        private string _strSaveString = string.Empty;
        /// <summary>
        /// 表态模板文件名
        /// </summary>
        private const string tmModelFileName = @"\TMModel.xml";
        /// <summary>
        ///临时模板数据表
        /// </summary>
        private DataTable dtDgvModel = new DataTable();
        /// <summary>
        ///表态模板每一行表态内容大小
        /// </summary>
        private const int maxLength = 255;

        #endregion

        #region Construction
        /// <summary>
        /// 构造
        /// </summary>
        public UCModel()
        {
            // InitializeComponent has to run first because every statement below works on controls
            // it creates. Any exception after it is swallowed by the empty catch, so the setup
            // steps after the failing one are skipped.
            InitializeComponent();
            try
            {
                this.Size = new Size(261, 169);
                this.pnlTopBtn.Size = new Size(261, 30);
                this.btnTempModel.Size = new Size(28, 30);

                // Painting the whole control in WM_PAINT into an off-screen buffer reduces flicker
                // while Height changes as the list opens and closes.
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
                // This single business-center instance carries every outgoing command, both from
                // SendTMModelSaveSatusEvent and from SetTxtContent.
                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
                // Height 28 is the collapsed state. btnTempModel_Click tests for exactly this
                // value, and the mouse-leave handlers restore it, so a change here must be made in
                // all of them.
                this.Height = 28;
                this.pnlRightPop.Visible = false;
                //设置语言属性
                this.InitLanguageText();
                this.lblDelteRow.Font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
                this.lblEditModel.Font = ClientConfig.AppConfig.GetInstance.BigFontRegular;

                //注销事件
                this.dgvTMModel.Click -= new EventHandler(dgvTMModel_Click);
                // Removing a handler that is not attached does nothing, so this block, together
                // with the additions below, leaves each handler that is added attached exactly
                // once.
                this.dgvTMModel.CellContentDoubleClick -= new DataGridViewCellEventHandler(dgvTMModel_CellContentDoubleClick);
                this.dgvTMModel.DoubleClick -= new EventHandler(dgvTMModel_DoubleClick);
                this.dgvTMModel.MouseDown -= new MouseEventHandler(dgvTMModel_MouseDown);
                this.dgvTMModel.MouseLeave -= new EventHandler(dgvTMModel_MouseLeave);
                this.lblDelteRow.Click -= new EventHandler(lblDelteRow_Click);
                this.lblDelteRow.MouseMove -= new MouseEventHandler(lblDelteRow_MouseMove);
                this.lblDelteRow.MouseLeave -= new EventHandler(lblDelteRow_MouseLeave);
                this.lblEditModel.Click -= new EventHandler(lblEditModel_Click);
                this.lblEditModel.MouseMove -= new MouseEventHandler(lblEditModel_MouseMove);
                this.lblEditModel.MouseLeave -= new EventHandler(lblEditModel_MouseLeave);

                //加载事件
                this.dgvTMModel.Click += new EventHandler(dgvTMModel_Click);
                this.dgvTMModel.DoubleClick += new EventHandler(dgvTMModel_DoubleClick);
                this.dgvTMModel.MouseDown += new MouseEventHandler(dgvTMModel_MouseDown);
                this.dgvTMModel.MouseLeave += new EventHandler(dgvTMModel_MouseLeave);
                this.btnTempModel.MouseLeave += new EventHandler(btnTempModel_MouseLeave);
                // The control's own MouseLeave, like pnlTopBtn's MouseLeave wired in the designer,
                // runs the same collapse check as the grid's MouseLeave.
                this.MouseLeave += new EventHandler(dgvTMModel_MouseLeave);
                this.lblDelteRow.Click += new EventHandler(lblDelteRow_Click);
                this.lblDelteRow.MouseMove += new MouseEventHandler(lblDelteRow_MouseMove);
                this.lblDelteRow.MouseLeave += new EventHandler(lblDelteRow_MouseLeave);
                this.lblEditModel.Click += new EventHandler(lblEditModel_Click);
                this.lblEditModel.MouseMove += new MouseEventHandler(lblEditModel_MouseMove);
                this.lblEditModel.MouseLeave += new EventHandler(lblEditModel_MouseLeave);
                // The grid panel starts with no height. RefreshModelInfo later gives it the space
                // below the 28-pixel button strip when the list opens.
                this.pnlGridView.Height = 0;


                // Config fonts replace the Arial fonts set in the designer for both the header and
                // cell styles.
                this.dgvTMModel.ColumnHeadersDefaultCellStyle.Font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
                this.dgvTMModel.DefaultCellStyle.Font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
            }
            catch
            { }
        } 
        #endregion

        #region Method

        /// <summary>
        /// 设置表态模板BTN图片
        /// </summary>
        /// <param name="flag">表态模板状态</param>
        public void SetBtnImg(bool flag)
        {
            // Only BackgroundImage is swapped; the hover and pressed images from the designer stay
            // unchanged whatever the flag.
            if (flag)
            {
                this.btnTempModel.BackgroundImage = Resource.SavedMsg;
            }
            else
            {
                this.btnTempModel.BackgroundImage = Resource.SavedMsg_disable;
            }
        }
        /// <summary>
        /// 设置语言
        /// </summary>
        public void InitLanguageText()
        {
            // Each caption is looked up by plugin name and key in the configured language table.
            this.lblDelteRow.Text = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "lblDelteRow").ToString();
            this.lblEditModel.Text = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "lblEditModel").ToString();
            this.btnSaveTemp.Text = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "btnSaveTemp").ToString();
        }

        /// <summary>
        /// 发送表态内容
        /// </summary>
        /// <param name="temText"></param>
        public void SendTMModelSaveText(string temText)
        {
            // The text is only stored here. Nothing is written or sent until btnSaveTemp_Click or
            // dgvTMModel_DoubleClick reads _strSaveString.
            _strSaveString = temText;
        }

        /// <summary>
        /// 表态模板BTN单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTempModel_Click(object sender, EventArgs e)
        {
            // Because 28 marks the collapsed state, the button toggles. When collapsed, it loads
            // the list and expands; otherwise it collapses and hides the popup.
            if (this.Height == 28)
            {
                // RefreshModelInfo chooses the expanded height from the number of saved rows
                // before the grid receives focus.
                this.RefreshModelInfo();
                this.dgvTMModel.Focus();
            }
            else
            {
                this.Height = 28;
                this.pnlRightPop.Visible = false;
                reLoaction();
            }
        }
        /// <summary>
        ///保存表态模板内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveTemp_Click(object sender, EventArgs e)
        {
            // The length is tested on the trimmed text, but the cut is made on the untrimmed text.
            // For example, a 300-character string keeps its first 255 characters.
            if (_strSaveString.Trim().Length > maxLength)
            {
                _strSaveString = _strSaveString.Substring(0, maxLength);
            }
            // After the cut above, only an exactly empty string stops the save, since the length
            // test can no longer fail.
            if (!_strSaveString.Equals(string.Empty) && _strSaveString.Trim().Length <= maxLength)
            {
                string strName = ClientConfig.AppConfig.GetInstance.UserName;
                DataSet dstempModel = new DataSet();
                DataSet dsSaveCaChe = new DataSet();


                //从xml加载表态模板数据缓存DS
                if (System.IO.File.Exists(Application.StartupPath + tmModelFileName))
                {
                    // WriteXml with no mode writes no schema, so ReadXml infers one, and both
                    // columns come back as strings.
                    dsSaveCaChe.ReadXml(Application.StartupPath + tmModelFileName);
                }                

                // The merge path runs only when the file has at least one table and the first
                // table has rows; otherwise the else branch builds a new DataSet.
                if (dsSaveCaChe != null && dsSaveCaChe.Tables.Count > 0 && dsSaveCaChe.Tables[0].Rows.Count > 0)
                {
                    bool flagModelName = false;

                    //遍历判断在xml中是否存在当前登录用户表态模板数据
                    foreach (DataTable dt in dsSaveCaChe.Tables)
                    {
                        // A user's table is found by an exact, case-sensitive comparison of the
                        // table name with the login name.
                        if (dt.TableName.Equals(strName))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // When the text exactly equals a stored CONTENT value, the method
                                // sends the msgTMModelHaveSave status and returns without writing
                                // the file.
                                if (_strSaveString.Equals(dr[1]))
                                {
                                    SendTMModelSaveSatusEvent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "msgTMModelHaveSave"));                                 
                                    return;
                                }
                            }
                            flagModelName = true;
                            DataTable tempdt = dt;
                            DataRow drNew = tempdt.NewRow();
                            // The new ID is the row count before the add. With 3 rows the new row
                            // gets ID 4, which keeps each ID equal to its position plus one;
                            // lblDelteRow_Click relies on this.
                            drNew[0] = tempdt.Rows.Count + 1;
                            drNew[1] = _strSaveString;
                            tempdt.Rows.Add(drNew);
                            // The copy is taken after the row is added, so it already contains the
                            // new row. Removing the user's table and adding a copy of it moves
                            // that table to the end of the table list.
                            dstempModel = dsSaveCaChe.Copy();
                            dstempModel.Tables.Remove(strName);
                            dstempModel.Tables.Add((tempdt).Copy());                                                      
                        }
                    }

                    //如果不存在该用户表态模板数据
                    if (!flagModelName)
                    {
                        // The user has no table yet, so a one-row table with ID 1 is added to a
                        // copy of everything that was read.
                        dstempModel = dsSaveCaChe.Copy();
                        DataTable dt = new DataTable();
                        dt.Columns.Add("ID", typeof(System.Int16));
                        dt.Columns.Add("CONTENT", typeof(System.String));
                        DataRow dr = dt.NewRow();
                        dr[0] = 1;
                        dr[1] = _strSaveString;
                        dt.Rows.Add(dr);
                        dt.TableName = strName;
                        dstempModel.DataSetName = "TMModel";
                        dstempModel = dsSaveCaChe.Copy();
                        dstempModel.Tables.Add(dt);
                    }
                }
                else
                {
                    // When the file is missing or its first table has no rows, the written DataSet
                    // holds only this user's one-row table and is named TMModel.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID", typeof(System.Int16));
                    dt.Columns.Add("CONTENT", typeof(System.String));
                    DataRow dr = dt.NewRow();
                    dr[0] = 1;
                    dr[1] = _strSaveString;
                    dt.Rows.Add(dr);
                    dt.TableName = strName;
                    dstempModel.DataSetName = "TMModel";
                    dstempModel.Tables.Add(dt);
                }
                // The whole file is overwritten with the DataSet built above. The success status
                // is sent only after the write, and this method does not catch I/O exceptions.
                dstempModel.WriteXml(Application.StartupPath + tmModelFileName);

                SendTMModelSaveSatusEvent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "msgTMModelSaveSuccess"));
            }
        }

        /// <summary>
        ///发送表态模板保存成功 或者是失败状态
        /// </summary>
        public void SendTMModelSaveSatusEvent(string content)
        {
            //向插件发送comMessageSendEx数据
            SendMessageBusinessData data = new SendMessageBusinessData();
            // The GUID and the command name identify the message to the business center. This
            // command carries a status text, while SetTxtContent uses the command
            // SendTMSendContent.
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName("SendTMModelSaveSatusEvent");
            data.SendTextContent = content;
            _pBusinessCenter.ProcessBusinessData(data);
        }

        /// <summary>
        ///发送文本
        /// </summary>
        /// <param name="content">内容</param>
        public void SetTxtContent(string content)
        {
            // This is how the chosen template text leaves the control. The edit popup and the grid
            // double-click both call it.
            SendMessageBusinessData sendData = new SendMessageBusinessData();
            sendData.SetCommandGUID(GlobalCommandName.GUID);
            sendData.SetCommandName("SendTMSendContent");
            sendData.SendTextContent = content;
            _pBusinessCenter.ProcessBusinessData(sendData);
        }

        /// <summary>
        /// 鼠标离开edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_MouseLeave(object sender, EventArgs e)
        {
            Point point;
            // Cursor.Position is in screen coordinates; PointToClient maps it into this control's
            // client coordinates before the test below.
            Point point1 = Cursor.Position;
            point = new Point(point1.X, Cursor.Position.Y);
            // The list collapses only when the mapped cursor point lies outside the grid's client
            // rectangle.
            if (!this.dgvTMModel.ClientRectangle.Contains(this.PointToClient(point)))
            {
                // While the popup is showing and the current row is the last or second-to-last
                // row, the list stays open. With 5 rows, indexes 3 and 4 return early.
                if (this.dgvTMModel.CurrentRow != null && this.pnlRightPop.Visible)
                {
                    int index = this.dgvTMModel.CurrentRow.Index;
                    if (index.Equals(this.dgvTMModel.RowCount - 1) || this.dgvTMModel.CurrentRow.Index.Equals(this.dgvTMModel.RowCount - 2))
                    {
                        return;
                    }
                }
                this.Height = 28;
                this.pnlRightPop.Visible = false;
                reLoaction();
            }
        }


        /// <summary>
        /// 刷新模板data
        /// </summary>
        public void RefreshModelInfo()
        {
            string userID = ClientConfig.AppConfig.GetInstance.UserName;
            this.pnlRightPop.Visible = false;
            // Clearing first stops ReadXml from merging into tables from an earlier load. This
            // same dsDgvModel is the DataSet that lblDelteRow_Click later writes back to the file.
            dsDgvModel.Tables.Clear();

            if (System.IO.File.Exists(Application.StartupPath + tmModelFileName))
            {
                System.IO.FileInfo f = new System.IO.FileInfo(Application.StartupPath + tmModelFileName);
                // A zero-length file is not read, which leaves dsDgvModel empty so the list
                // collapses below.
                if (f.Length > 0)
                {
                    dsDgvModel.ReadXml(Application.StartupPath + tmModelFileName);
                }
            }

            // Only the first table's row count is tested here. If no table matches the user name,
            // Height stays as it was.
            if (dsDgvModel != null && dsDgvModel.Tables.Count > 0 && dsDgvModel.Tables[0].Rows.Count > 0)
            {
                foreach (DataTable dt in dsDgvModel.Tables)
                {
                    if (dt.TableName.Equals(userID))
                    {
                        // dtDgvModel refers to the same table object inside dsDgvModel, so
                        // deleting rows edits the loaded DataSet directly.
                        dtDgvModel = dt;
                        // Height is 28 per row plus 30. Fewer than 3 rows use 114, which equals
                        // 3×28+30, so 0 to 3 rows all give 114. Four or more rows use a fixed 136
                        // with scrollbars, and the grid panel gets the height minus the 28-pixel
                        // strip (86 or 108).
                        if (dt.Rows.Count < 4)
                        {
                            if (dt.Rows.Count < 3)
                            {
                                this.Height = 114;
                                this.pnlGridView.Height = this.Height - 28;

                                this.dgvTMModel.ScrollBars = ScrollBars.None;
                            }
                            else
                            {
                                this.Height = (dt.Rows.Count) * 28 + 30;
                                this.pnlGridView.Height = this.Height - 28;
                                this.dgvTMModel.ScrollBars = ScrollBars.None;
                            }
                        }
                        else
                        {
                            this.Height = 136;
                            this.pnlGridView.Height = 108;
                            this.dgvTMModel.ScrollBars = ScrollBars.Both;
                        }
                        this.dgvTMModel.DataSource = dt;
                        // Column 0 is the ID, which is hidden, so only CONTENT shows in the grid.
                        this.dgvTMModel.Columns[0].Width = 30;
                        this.dgvTMModel.Columns[0].Visible = false;
                    }
                }
            }
            else
            {
                // With no usable data, the control stays collapsed.
                this.Height = 28;
                reLoaction();
            }

        }
        /// <summary>
        /// 重置位置
        /// </summary>
        private void reLoaction()
        {
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_Click(object sender, EventArgs e)
        {
            // Mono raises Click on the right button's release too: that one leaves the menu open.
            if (!(e is MouseEventArgs && ((MouseEventArgs)e).Button == MouseButtons.Right))
            {
                this.pnlRightPop.Visible = false;
            }
        }

        /// <summary>
        /// 鼠标经过行后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            e.PaintParts = e.PaintParts ^ DataGridViewPaintParts.Focus;
        }

        /// <summary>
        /// 鼠标单击触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The popup opens only on a right button press with a selected row. MultiSelect is
                // off and selection is full-row, so at most one row is selected. The popup is
                // placed at the mouse point in grid coordinates.
                if (e.Button == MouseButtons.Right && dgvTMModel.SelectedRows.Count > 0)
                {
                    this.pnlRightPop.Visible = true;
                    this.pnlRightPop.Location = new Point(e.X, e.Y);
                    // pnlGridView was added to Controls first and so sits above later controls in
                    // z-order; without this call it would cover the popup.
                    this.pnlRightPop.BringToFront();
                }
            }
            catch { }
        }

        /// <summary>
        ///删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDelteRow_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = dtDgvModel;
                // With rows present but no current row, the first row is removed. Otherwise the
                // row index is the ID minus one, which holds because IDs are kept numbered 1 to n:
                // ID "3" gives RemoveAt(2).
                if (pnlRightPop.Visible && dgvTMModel.RowCount > 0 && dgvTMModel.CurrentRow == null)
                {
                    dt.Rows.RemoveAt(0);
                }
                else
                {
                    Console.WriteLine(dgvTMModel.CurrentRow.Cells[0].Value.ToString());
                    dt.Rows.RemoveAt(Int32.Parse(dgvTMModel.CurrentRow.Cells[0].Value.ToString()) - 1);
                }

                // The remaining rows are renumbered. Removing ID 2 from IDs 1 to 4 leaves 1, 2, 3.
                // The values are written as text, matching the string columns inferred on read.
                for (int i = 1; i <= dt.Rows.Count; i++)
                {
                    dt.Rows[i - 1][0] = i.ToString();
                }

                string strName = ClientConfig.AppConfig.GetInstance.UserName;
                DataSet dstempModel = new DataSet();

                // The new DataSet is replaced by the shared dsDgvModel, so the file is rewritten
                // from the DataSet loaded at the last refresh, with dt already edited in place.
                dstempModel = dsDgvModel;
                if (dstempModel != null && dstempModel.Tables.Count > 0 && dstempModel.Tables[0].Rows.Count > 0)
                {
                    // dt already belongs to dsDgvModel, and adding a table to a DataSet it already
                    // belongs to throws, so the table is removed by name first. Re-adding it moves
                    // it to the end.
                    dstempModel.Tables.Remove(strName);
                    dstempModel.Tables.Add(dt);
                }
                dstempModel.WriteXml(Application.StartupPath + tmModelFileName);

                // The same sizing rules as RefreshModelInfo apply: 114 for up to 3 rows and 136
                // with scrollbars beyond that. The grid panel height is not changed here.
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows.Count < 4)
                    {
                        if (dt.Rows.Count < 3)
                        {
                            this.Height = 114;
                        }
                        else
                        {
                            this.Height = (dt.Rows.Count) * 28 + 30;
                        }

                        this.dgvTMModel.ScrollBars = ScrollBars.None;
                    }
                    else
                    {
                        this.Height = 136;
                        this.dgvTMModel.ScrollBars = ScrollBars.Both;
                    }
                    this.dgvTMModel.DataSource = dt.DefaultView;
                    this.dgvTMModel.Columns[0].Visible = false;
                }
                else
                {
                    // After the last row is deleted, the grid is unbound and the control
                    // collapses. The user's now-empty table still stays in the written file.
                    this.dgvTMModel.DataSource = null;
                    this.Height = 28;
                    reLoaction();
                }
                // This line is inside the try, so an exception anywhere above leaves the popup
                // showing.
                this.pnlRightPop.Visible = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 鼠标移入行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDelteRow_MouseMove(object sender, MouseEventArgs e)
        {
            // This is a hover highlight; lblDelteRow_MouseLeave restores white.
            lblDelteRow.ForeColor = Color.FromArgb(241, 189, 1);
        }
        /// <summary>
        ///鼠标离开行 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDelteRow_MouseLeave(object sender, EventArgs e)
        {
            lblDelteRow.ForeColor = Color.White;
        }
        /// <summary>
        /// 发送文本模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblEditModel_Click(object sender, EventArgs e)
        {
            try
            {
                // When there is no current row, the first selected row is used instead. Column 1
                // (CONTENT) is sent through SetTxtContent, then the list collapses.
                if (this.dgvTMModel.CurrentRow == null && this.dgvTMModel.RowCount > 0)
                {
                    SetTxtContent(this.dgvTMModel.SelectedRows[0].Cells[1].Value.ToString());
                }
                else
                {
                    SetTxtContent(this.dgvTMModel.CurrentRow.Cells[1].Value.ToString());
                }
                this.Height = 28;
                this.pnlRightPop.Visible = false;
                reLoaction();

            }
            catch
            {
                // On failure only the popup is hidden; Height is left unchanged.
                this.pnlRightPop.Visible = false;
            }
        }
        /// <summary>
        ///编辑框鼠标离开行 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblEditModel_MouseLeave(object sender, EventArgs e)
        {
            lblEditModel.ForeColor = Color.White;
        }
        /// <summary>
        /// 编辑框鼠标移入行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblEditModel_MouseMove(object sender, MouseEventArgs e)
        {
            lblEditModel.ForeColor = Color.FromArgb(241, 189, 1);
        }

        /// <summary>
        /// 双击cell事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SetTxtContent(this.dgvTMModel.CurrentRow.Cells[1].Value.ToString());
            this.Height = 28;
            reLoaction();
        }

        /// <summary>
        ///双击content cell事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTMModel_DoubleClick(object sender, EventArgs e)
        {
            if (this.dgvTMModel.CurrentRow != null)
            {
                // The combined length of the pending text and the row's content decides whether
                // the whole result can be sent.
                int edittextlength = _strSaveString.Length + this.dgvTMModel.CurrentRow.Cells[1].Value.ToString().Length;
                if (edittextlength <= maxLength)
                {
                    // The assignment inside the call appends the row's content to _strSaveString
                    // and sends the new value.
                    SetTxtContent(_strSaveString = _strSaveString + this.dgvTMModel.CurrentRow.Cells[1].Value.ToString());
                    this.Height = 28;

                }
                else
                {
                    // Over the limit, the field keeps the full joined text but only the first 255
                    // characters are sent. For example, 250 + 10 gives a 260-character field and
                    // 255 characters sent; the next save then cuts the field to 255.
                    _strSaveString = _strSaveString + this.dgvTMModel.CurrentRow.Cells[1].Value.ToString();
                    SetTxtContent(_strSaveString.Substring(0, maxLength));
                    this.Height = 28;
                }
            }
        }
        /// <summary>
        /// 鼠标离开BTN模板按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTempModel_MouseLeave(object sender, EventArgs e)
        {
            Point point;
            Point point1 = Cursor.Position;
            point = new Point(point1.X, Cursor.Position.Y);
            // This is the same collapse rule as dgvTMModel_MouseLeave, including the rule that
            // keeps the list open for the last two rows while the popup is showing.
            if (!this.dgvTMModel.ClientRectangle.Contains(this.PointToClient(point)))
            {
                if (this.dgvTMModel.CurrentRow != null && this.pnlRightPop.Visible)
                {
                    int index = this.dgvTMModel.CurrentRow.Index;
                    if (index.Equals(this.dgvTMModel.RowCount - 1) || this.dgvTMModel.CurrentRow.Index.Equals(this.dgvTMModel.RowCount - 2))
                    {
                        return;
                    }
                }
                this.Height = 28;
                this.pnlRightPop.Visible = false;
                reLoaction();
            }
        }

        private void btnTempModel_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip text is read again from the language table on every mouse enter.
            toolTip.SetToolTip(btnTempModel, ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "btnOpenMsgModel"));
        }
        #endregion
    }
}
