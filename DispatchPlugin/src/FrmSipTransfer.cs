/*
 * Shows a borderless dialog in which the user picks the target of a SIP call transfer: either a
 * group under a chosen master, or a single online radio. The form draws its own frame, option
 * buttons, close icon and transfer icon, and handles clicks by testing fixed rectangles in
 * OnMouseUp. Two ComBoxControl instances supply the choices, and their SizeChanged events both
 * resize the form and read the selected tag into _selecedID and _selecedMasterGuid.
 * ChooseGroupOrRadio resets that state and refills the lists whenever the mode flips. A transfer
 * click with a nonzero ID sets TranferCallType and closes with DialogResult.OK, after which the
 * caller reads TranferObjectID and MasterGuid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;

namespace DispatchPlugin
{
    /// <summary>
    /// sip拨号转接选择单呼/组呼对象及对象
    /// </summary>
    public class FrmSipTransfer : Form
    {
        #region 变量
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts true, so the dialog opens in group mode; a click on either option in OnMouseUp
        /// flips it.
        /// </summary>
        private bool _groupSeleced = true;//true为选择组呼；false为选择单呼
        /// <summary>
        /// Zero means nothing is selected: SetTransferObject ignores the transfer click and the
        /// transfer icon is drawn disabled. It is filled by int.TryParse, which also yields 0 on an
        /// empty or non-numeric tag.
        /// </summary>
        private int _selecedID = 0;//被选择的单呼/组呼的ID
        /// <summary>
        /// In group mode this is the master chosen in _cbxMaster. In single mode it is looked up
        /// from the selected radio's login master, and stays empty if that radio isn't found.
        /// </summary>
        private string _selecedMasterGuid = string.Empty;//被选择的组所属的主台guid
        Font _fontRegular = AppConfig.GetInstance.LittleFontRegular;
        Font _fontBold = AppConfig.GetInstance.BigFontBold;
        Image _ImageGroup = Resource.radiobtn1;
        /// <summary>
        /// Each image and rectangle pair is both where DrawCallBackImage draws an element and the
        /// area the mouse handlers test, so moving a rectangle also moves its click target.
        /// </summary>
        Rectangle _rectGroup = new Rectangle(12, 39, 13, 13);
        Image _ImageRadio = Resource.radiobtn1;
        Rectangle _rectRadio = new Rectangle(12, 62, 13, 13);
        Image _ImageClose = Resource.Close;
        Rectangle _rectClose = new Rectangle(257, 6, 18, 18);//关闭按钮
        Image _imageTransfer = Resource.transfer_btn;
        /// <summary>
        /// ChooseGroupOrRadio moves this rectangle: y 121 in group mode, beside _cbxGroup, and y 88
        /// in single mode, beside _cbxMaster.
        /// </summary>
        Rectangle _rectTransfer = new Rectangle(248, 121, 20, 20);
        /// <summary>
        /// 转接呼叫类型
        /// </summary>
        public CallType TranferCallType { get; set; }
        /// <summary>
        /// 被选择的单呼/组呼的ID
        /// </summary>
        public int TranferObjectID { get { return _selecedID; } }
        /// <summary>
        /// Master GUID that belongs to the selection; the caller reads it together with
        /// TranferObjectID after DialogResult.OK.
        /// </summary>
        public string MasterGuid { get { return _selecedMasterGuid; } }
        /// <summary>
        /// Localized captions, fetched once in the constructor and drawn on every paint.
        /// </summary>
        string _transferTitle = string.Empty;
        string _groupTitle = string.Empty;
        string _radioTitle = string.Empty;
        #endregion
        public FrmSipTransfer()
        {
            // The form paints everything itself in OnPaint. Double buffering with
            // AllPaintingInWmPaint keeps the frequent Invalidate calls from the mouse handlers
            // from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            _transferTitle = GlobalDispatch.GetInstance.GetLanguageName("SIPTransfer_Title");
            _radioTitle = GlobalDispatch.GetInstance.GetLanguageName("SIPTransfer_Radio");
            _groupTitle = GlobalDispatch.GetInstance.GetLanguageName("SIPTransfer_Group");
            // Must run before ChooseGroupOrRadio, which fills and enables the two combo boxes
            // created here.
            InitChooseTransferObject();//初始化选择对象
            // Closing by any route other than the close icon or a successful transfer ends with
            // DialogResult.Cancel; those two paths detach this handler first.
            FormClosed += new FormClosedEventHandler(FrmSipTransfer_FormClosed);
            // The transfer icon starts disabled because no ID is selected yet.
            _imageTransfer = Resource.transfer_btn_disable;//禁用转接按钮
            ChooseGroupOrRadio();
        }

        #region 初始化及数据源
        /// <summary>
        /// 选择呼叫对象是单呼还是组呼
        /// </summary>
        private void ChooseGroupOrRadio()
        {
            // Switching mode discards any earlier selection, so a transfer can't pick up an ID
            // chosen under the other mode.
            _selecedID = 0;
            _selecedMasterGuid = string.Empty;
            if (_groupSeleced)
            {
                _ImageGroup = Resource.radiobtn1_selected;
                _ImageRadio = Resource.radiobtn1;

                // Group mode needs the second combo box, so the form is 24 pixels taller (156
                // against 132), and the transfer icon sits at y 121, level with _cbxGroup at y
                // 119.
                this.Size = new Size(280, 156);
                _rectTransfer = new Rectangle(248, 121, 20, 20);
                // In this mode _cbxMaster lists masters. _cbxGroup stays disabled until
                // MasterSeleced sees a master tag and fills it.
                SetMasterListInfo(_cbxMaster);
                _cbxGroup.SetDisableImg(Resource.dropdown1_disable);
                _cbxGroup.Enabled = false;
                _cbxGroup.Visible = true;
            }
            else
            {
                _ImageGroup = Resource.radiobtn1;
                _ImageRadio = Resource.radiobtn1_selected;

                this.Size = new Size(280, 132);
                _rectTransfer = new Rectangle(248, 88, 20, 20);
                // In single mode the same _cbxMaster lists online radios instead of masters, and
                // its tag is a radio ID rather than a GUID.
                SetRadioListInfo(_cbxMaster);

                _cbxGroup.Visible = false;
            }
        }
        private void FrmSipTransfer_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on any close while it is still attached, such as a system close, so the caller
            // sees Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        ComBoxControl _cbxMaster;
        ComBoxControl _cbxGroup;
        /// <summary>
        /// 初始化选择转接对象
        /// </summary>
        private void InitChooseTransferObject()
        {
            // Both controls are built in code with the same look. They differ only in position
            // (master box at y 86, group box at y 119) and in their SizeChanged handler.
            _cbxMaster = new ComBoxControl();
            _cbxGroup = new ComBoxControl();
            #region 选择主台
            this._cbxMaster.ControlHeight = 24;
            this._cbxMaster.DataType = 0;
            this._cbxMaster.Location = new System.Drawing.Point(12, 86);
            this._cbxMaster.Name = "_cbxMaster";
            this._cbxMaster.NodeColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(119)))), ((int)(((byte)(147)))));
            this._cbxMaster.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(50)))), ((int)(((byte)(76)))));
            this._cbxMaster.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(82)))), ((int)(((byte)(129)))));
            this._cbxMaster.ReturnSelectTag = "";
            this._cbxMaster.SendGroupType = 0U;
            this._cbxMaster.SendToRadioID = 0U;
            this._cbxMaster.ShowDataTable = null;
            this._cbxMaster.Size = new System.Drawing.Size(226, 24);
            this._cbxMaster.TabIndex = 0;
            this._cbxMaster.TabStop = false;
            this._cbxMaster.TreeDoubleClick = false;
            // Selection handling hangs off SizeChanged: each size change of this box re-reads
            // ReturnSelectTag through MasterSeleced.
            this._cbxMaster.SizeChanged += new EventHandler(_cbxMaster_SizeChanged);

            this._cbxMaster.SetNormalImage = Resource.dropdown1;
            this._cbxMaster.SetInputNormalImage = Resource.dropdown1;
            this._cbxMaster.SetDownImage = Resource.dropdown1;
            this._cbxMaster.SetOnImage = Resource.dropdown1;
            _cbxMaster.Height = 24;
            _cbxMaster.Parent = this;

            _cbxMaster.NodeColor = Color.White;
            _cbxMaster.SetComboxShowType(0);
            _cbxMaster.TextFont = AppConfig.GetInstance.LittleFontRegular;
            _cbxMaster.DataType = 255;
            _cbxMaster.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            _cbxMaster.BringToFront();
            #endregion
            #region 选择呼叫对象
            this._cbxGroup.ControlHeight = 24;
            this._cbxGroup.DataType = 0;
            this._cbxGroup.Location = new System.Drawing.Point(12, 119);
            this._cbxGroup.Name = "_cbxGroup";
            this._cbxGroup.NodeColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(119)))), ((int)(((byte)(147)))));
            this._cbxGroup.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(50)))), ((int)(((byte)(76)))));
            this._cbxGroup.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(82)))), ((int)(((byte)(129)))));
            this._cbxGroup.ReturnSelectTag = "";
            this._cbxGroup.SendGroupType = 0U;
            this._cbxGroup.SendToRadioID = 0U;
            this._cbxGroup.ShowDataTable = null;
            this._cbxGroup.Size = new System.Drawing.Size(226, 24);
            this._cbxGroup.TabIndex = 0;
            this._cbxGroup.TabStop = false;
            this._cbxGroup.TreeDoubleClick = false;
            this._cbxGroup.SizeChanged += new EventHandler(_cbxGroup_SizeChanged);

            this._cbxGroup.SetNormalImage = Resource.dropdown1;
            this._cbxGroup.SetInputNormalImage = Resource.dropdown1;
            this._cbxGroup.SetDownImage = Resource.dropdown1;
            this._cbxGroup.SetOnImage = Resource.dropdown1;
            _cbxGroup.Height = 24;
            _cbxGroup.Parent = this;

            _cbxGroup.NodeColor = Color.White;
            _cbxGroup.SetComboxShowType(0);
            _cbxGroup.TextFont = AppConfig.GetInstance.LittleFontRegular;
            _cbxGroup.DataType = 255;
            _cbxGroup.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            _cbxGroup.BringToFront();
            this.Controls.Add(this._cbxGroup);
            #endregion
        }
        /// <summary>
        /// 用于选择组后 获取被选择的组ID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _cbxGroup_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Above the 24-pixel base height the form grows by the excess; for example, a
                // height of 124 adds 100 pixels to the current form height. At 24 or less the form
                // goes back to the fixed size for its mode.
                if (_cbxGroup.Height > 24)
                {
                    this.Height += _cbxGroup.Height - 24;
                }
                else
                {
                    if (_groupSeleced)
                        this.Size = new Size(280, 156);
                    else
                        this.Size = new Size(280, 132);
                }
                this.Invalidate();
                // Only group mode reads this box. In single mode it is hidden and the selection
                // comes from _cbxMaster.
                if (_groupSeleced)
                {
                    string selectTag = _cbxGroup.ReturnSelectTag;
                    // An empty or non-numeric tag parses to 0, which disables the transfer icon
                    // below.
                    int.TryParse(selectTag, out _selecedID);
                    if (_selecedID == 0)
                    {
                        _imageTransfer = Resource.transfer_btn_disable;
                    }
                    else
                    {
                        _imageTransfer = Resource.transfer_btn;
                        // The master GUID is filled from this lookup only when MasterSeleced
                        // hasn't already set one, so a chosen master takes precedence.
                        var radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(_selecedID);
                        if (radio != null && string.IsNullOrEmpty(_selecedMasterGuid))
                        {
                            _selecedMasterGuid = radio.GetLoginMasterGUID();
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 用于选择主台后 加载设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _cbxMaster_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Same resizing rule as _cbxGroup_SizeChanged; the tag is processed afterwards.
                if (_cbxMaster.Height > 24)
                {
                    this.Height += _cbxMaster.Height - 24;
                }
                else
                {
                    if (_groupSeleced)
                        this.Size = new Size(280, 156);
                    else
                        this.Size = new Size(280, 132);
                }
                this.Invalidate();
                // Called on every size change, so while a master is set, the group list is rebuilt
                // and the group selection cleared each time this box changes size.
                MasterSeleced();
            }
            catch { }
        }
        /// <summary>
        /// 主台选择及响应
        /// </summary>
        private void MasterSeleced()
        {
            // Reads _cbxMaster's tag according to the mode: a master GUID in group mode, a radio
            // ID in single mode.
            if (_groupSeleced)
            {
                _selecedMasterGuid = _cbxMaster.ReturnSelectTag;

                if (!string.IsNullOrEmpty(_selecedMasterGuid))
                {
                    // A new master invalidates any group picked under the previous one. The ID is
                    // therefore cleared and the transfer icon disabled until a group is chosen.
                    _selecedID = 0;
                    _imageTransfer = Resource.transfer_btn_disable;
                    _cbxGroup.Enabled = true;
                    _cbxGroup.SetNormalImage = Resource.dropdown1;
                    this.SetGroupListInfo(_cbxGroup, _selecedMasterGuid);
                }
                else
                {
                    // With no master, the group box is disabled and the cleared ID makes a
                    // transfer click do nothing.
                    _selecedID = 0;
                    _cbxGroup.Enabled = false;
                    _cbxGroup.SetNormalImage = Resource.dropdown1_disable;
                }
            }
            else
            {
                // Cleared first, so a radio not found in EquipmentList leaves no stale GUID.
                _selecedMasterGuid = string.Empty;
                string selectTag = _cbxMaster.ReturnSelectTag;
                int.TryParse(selectTag, out _selecedID);
                var radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(_selecedID);
                if (radio != null)
                {
                    _selecedMasterGuid = radio.GetLoginMasterGUID();
                }
                // For example, a tag of "1001" gives ID 1001 and an enabled icon, while an empty
                // tag gives 0 and a disabled one.
                _imageTransfer = _selecedID == 0 ? Resource.transfer_btn_disable : Resource.transfer_btn;
            }
        }
        /// <summary>
        /// 初始化单呼信息
        /// </summary>
        /// <param name="radioCombox"></param>
        private void SetRadioListInfo(ComBoxControl radioCombox)
        {
            try
            {
                // Clears the shown text before the list is replaced.
                radioCombox.SetTxtContent("", "");

                var radios = EquipmentList.GetIntance.GetRadioList();
                DataTable showTable = new DataTable();
                showTable.Columns.Add("ID");
                showTable.Columns.Add("RadioName");
                showTable.Columns.Add("Type");

                foreach (var device in radios)
                {
                    var radio = device.Value;
                    // Only radios reporting Online == 1 are listed, and only when their login
                    // master exists, is not a data master and has RTP disabled.
                    if (radio.GetStatus("Online") == 1)
                    {
                        var masterGuid = radio.GetLoginMasterGUID();
                        // The cast gives null for equipment that isn't an IDMRDigitMaster, and
                        // that also leaves the radio out of the list.
                        var master = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                        if (master != null && !master.GetIsDataMaster() && !master.RTPEnable)//IP对讲的主台不显示单呼
                        {
                            DataRow dr = showTable.NewRow();
                            // The ID column holds the radio ID used as the selection tag; the
                            // display text is "name(ID)".
                            dr[0] = device.Value.GetRadioID();
                            dr[1] = string.Format("{0}({1})", device.Value.GetEquipmentName(), device.Value.GetRadioID());
                            // Type 0 marks single-call rows; the group list uses 1.
                            dr[2] = "0";//单呼
                            showTable.Rows.Add(dr);// 在这个dt中的数据按用作要在下拉框显示的每一行的数据
                        }
                    }
                }
                // Columns added by name alone are string columns, so the descending ID sort is
                // textual: "9" comes before "10". Every row here has Type 0, so only the ID order
                // takes effect.
                showTable.DefaultView.Sort = "Type,ID desc"; //按Type正序，ID倒序排序(单呼在前，组呼在后，内容按ID大的在前排序)
                showTable = showTable.DefaultView.ToTable();
                radioCombox.ShowDataTable = showTable;
            }
            catch { }
        }
        /// <summary>
        /// 初始化组呼信息
        /// </summary>
        /// <param name="groupCombox"></param>
        /// <param name="masterGuid"></param>
        private void SetGroupListInfo(ComBoxControl groupCombox, string masterGuid)
        {
            try
            {
                groupCombox.SetTxtContent("", "");

                DataTable showTable = new DataTable();
                showTable.Columns.Add("ID");
                showTable.Columns.Add("RadioName");
                showTable.Columns.Add("Type");
                // An unknown GUID, or equipment that isn't an IDMRDigitMaster, gives a null master
                // and an empty list.
                var master = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRDigitMaster;

                if (master != null)
                {
                    var groups = master.GetGroupIDs();
                    foreach (var groupID in groups)
                    {
                        // Group IDs with no matching group object are skipped.
                        var group = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupID);

                        if (group != null)
                        {
                            DataRow dr = showTable.NewRow();
                            dr[0] = groupID.ToString();
                            dr[1] = string.Format("{0}({1})", group.GetEquipmentName(), groupID.ToString());
                            dr[2] = "1";//组呼
                            showTable.Rows.Add(dr);// 在这个dt中的数据按用作要在下拉框显示的每一行的数据
                        }
                    }
                }
                // Every row has Type 1, so rows are ordered by ID as text, descending.
                showTable.DefaultView.Sort = "Type,ID desc"; //按Type正序，ID倒序排序(单呼在前，组呼在后，内容按ID大的在前排序)
                showTable = showTable.DefaultView.ToTable();
                groupCombox.ShowDataTable = showTable;
            }
            catch { }
        }
        /// <summary>
        /// 初始化主台对象
        /// </summary>
        /// <param name="masterCombox"></param>
        private void SetMasterListInfo(ComBoxControl masterCombox)
        {
            try
            {
                masterCombox.SetTxtContent("", "");

                DataTable showTable = new DataTable();
                showTable.Columns.Add("ID");
                showTable.Columns.Add("MasterName");
                showTable.Columns.Add("Type");

                var masters = EquipmentList.GetIntance.GetDigitMaster();
                foreach (var device in masters)
                {
                    var master = device.Value;
                    // Same filter as the single-call list: online, not a data master, RTP
                    // disabled.
                    if (master.GetStatus("Online") == 1 && !master.GetIsDataMaster() && !master.RTPEnable)//IP对讲的主台不显示
                    {
                        DataRow dr = showTable.NewRow();
                        // A master row's tag is its equipment GUID, which MasterSeleced stores in
                        // _selecedMasterGuid.
                        dr[0] = device.Value.GetEquipmentGUID();
                        string key = device.Value.GetEquipmentName();
                        // Repeaters get their RepeaterAlias as a prefix; for example, alias "R1"
                        // and name "M2" give "R1_M2".
                        if (master.MasterType == MasterType.Repeater)
                        {
                            var parentMaster = master.RepeaterAlias;
                            key = string.Format("{0}_{1}", parentMaster, key);
                        }
                        dr[1] = key;
                        showTable.Rows.Add(dr);// 在这个dt中的数据按用作要在下拉框显示的每一行的数据
                    }
                }
                // Type is never filled here, so every row has the same empty Type, and rows are
                // ordered by GUID text, descending.
                showTable.DefaultView.Sort = "Type,ID desc"; //按Type正序，ID倒序排序
                showTable = showTable.DefaultView.ToTable();
                masterCombox.ShowDataTable = showTable;
            }
            catch { }
        }
        #endregion

        #region 重写界面效果
        /// <summary>
        /// 重写控件的OnPaint方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawCallBackImage(e.Graphics);
        }
        /// <summary>
        /// 绘制界面
        /// </summary>
        /// <param name="g"></param>
        private void DrawCallBackImage(Graphics g)
        {
            // Everything is drawn on an off-screen bitmap the size of the form and copied in one
            // DrawImage. A new bitmap is made on every paint and disposed afterwards.
            Bitmap backGroundMap = new Bitmap(Width, Height); //用于绘制样式
            Graphics backGroundMapG = Graphics.FromImage(backGroundMap);
            backGroundMapG.Clear(ColorTranslator.FromHtml("#acb3ea"));
            backGroundMapG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            backGroundMapG.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            SolidBrush darkTitleBrush = new SolidBrush(ColorTranslator.FromHtml("#1a1d29"));

            // Two-pixel borders on all four sides, tiled from px2.
            DrawRectangleImage(Resource.px2, new Point(0, 0), Width, 2, backGroundMapG);
            DrawRectangleImage(Resource.px2, new Point(0, 0), 2, Height, backGroundMapG);
            DrawRectangleImage(Resource.px2, new Point(Width - 2, 0), 2, Height, backGroundMapG);
            DrawRectangleImage(Resource.px2, new Point(0, Height - 2), Width, 2, backGroundMapG);
            //绘制标题
            backGroundMapG.DrawImage(Resource.WindowsHeaderL, new Rectangle(1, 1, 2, 28));
            // The 28-pixel title bar is two fixed end caps, with the middle image tiled across
            // Width - 5 pixels between them.
            DrawRectangleImage(Resource.WindowsHeaderM, new Point(3, 1), Width - 5, 28, backGroundMapG);
            backGroundMapG.DrawImage(Resource.WindowsHeaderR, new Rectangle(Width - 3, 1, 2, 28));
            //绘制关闭按钮
            backGroundMapG.DrawImage(_ImageClose, _rectClose);
            //单呼选项
            backGroundMapG.DrawImage(_ImageRadio, _rectRadio);
            //组呼选项
            backGroundMapG.DrawImage(_ImageGroup, _rectGroup);
            //绘制文字
            backGroundMapG.DrawString(_radioTitle, _fontRegular, darkTitleBrush, new PointF(32f, 62f));
            backGroundMapG.DrawString(_groupTitle, _fontRegular, darkTitleBrush, new PointF(32f, 39f));

            // The title caption is drawn in white over the header; the option labels above use the
            // dark brush.
            darkTitleBrush = new SolidBrush(Color.White);
            backGroundMapG.DrawString(_transferTitle, _fontBold, darkTitleBrush, new PointF(7f, 8f));

            // Drawn last at _rectTransfer, whose position depends on the mode.
            backGroundMapG.DrawImage(_imageTransfer, _rectTransfer);
            g.DrawImage(backGroundMap, 0, 0);
            backGroundMapG.Dispose();
            backGroundMap.Dispose();
            darkTitleBrush.Dispose();
        }
        /// <summary>
        /// 利用TextureBrush绘制指定size的图片
        /// </summary>
        /// <param name="img"></param>
        /// <param name="locationPT">待绘制图片的起始位置</param>
        /// <param name="img_width"></param>
        /// <param name="img_height"></param>
        /// <param name="g">要绘制起始图像的Graphics</param>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush brush = new TextureBrush(img))
            {
                // Moves the texture origin to the rectangle's corner, so tiling starts at the
                // image's top-left rather than at the bitmap's origin.
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(brush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }
        /// <summary>
        /// 重写控件的鼠标移动处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point pt = e.Location;
            // Hover states: each option swaps to an "_on" image that matches whether that option
            // is currently selected.
            if (_rectClose.Contains(pt))//关闭
            {
                _ImageClose = Resource.Close_on;
                Invalidate(_rectClose);
            }
            else if (_rectGroup.Contains(pt))//组呼
            {
                if (_groupSeleced)
                    _ImageGroup = Resource.radiobtn1_selected_on;
                else
                    _ImageGroup = Resource.radiobtn1_on;
                Invalidate(_rectGroup);
            }
            else if (_rectRadio.Contains(pt))//单呼
            {
                if (_groupSeleced)
                    _ImageRadio = Resource.radiobtn1_on;
                else
                    _ImageRadio = Resource.radiobtn1_selected_on;
                Invalidate(_rectRadio);
            }
            else
            {
                // Outside every region only the close icon is reset before the whole form is
                // repainted. The option images keep their last state until OnMouseUp or
                // ChooseGroupOrRadio resets them.
                _ImageClose = Resource.Close;
                Invalidate();
            }
        }
        /// <summary>
        /// 重新鼠标按下 处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point pt = e.Location;
            // Pressed images are shown only for a left-button press while the form holds mouse
            // capture.
            if (this.Capture && e.Button == MouseButtons.Left)
            {
                if (_rectClose.Contains(pt))//关闭
                {
                    _ImageClose = Resource.Close_down;
                    Invalidate(_rectClose);
                }
                else if (_rectTransfer.Contains(pt))//转接
                {
                    // There is no pressed image for the transfer icon, so a press there changes
                    // nothing.
                    return;
                }
                else if (_rectGroup.Contains(pt))//组呼
                {
                    if (_groupSeleced)
                        _ImageGroup = Resource.radiobtn1_selected_down;
                    else
                        _ImageGroup = Resource.radiobtn1_down;
                    Invalidate(_rectGroup);
                }
                else if (_rectRadio.Contains(pt))//单呼
                {
                    if (_groupSeleced)
                        _ImageRadio = Resource.radiobtn1_down;
                    else
                        _ImageRadio = Resource.radiobtn1_selected_down;
                    Invalidate(_rectRadio);
                }
                else
                {
                    _ImageClose = Resource.Close;
                    Invalidate(_rectClose);
                }
            }
        }
        /// <summary>
        /// 重写鼠标松开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point pt = e.Location;
            // Actions fire on release and depend on where the button is let go.
            if (_rectClose.Contains(pt))//关闭
            {
                // Detached so the FormClosed handler can't override the result; Cancel is set
                // explicitly instead.
                this.FormClosed -= new FormClosedEventHandler(FrmSipTransfer_FormClosed);
                this.Close();
                DialogResult = DialogResult.Cancel;
            }
            else if (_rectTransfer.Contains(pt))//转接
            {
                SetTransferObject();
            }
            else if (_rectGroup.Contains(pt))//组呼
            {
                // Either option flips the mode, and ChooseGroupOrRadio then rebuilds the lists and
                // clears the selection.
                _groupSeleced = !_groupSeleced;
                ChooseGroupOrRadio();
                Invalidate();
            }
            else if (_rectRadio.Contains(pt))//单呼
            {
                _groupSeleced = !_groupSeleced;
                ChooseGroupOrRadio();
                Invalidate();
            }
            else
            {
                // Released elsewhere: the resting images for the current mode come back, dropping
                // any hover or pressed state.
                if (_groupSeleced)
                {
                    _ImageGroup = Resource.radiobtn1_selected;
                    _ImageRadio = Resource.radiobtn1;
                }
                else
                {
                    _ImageGroup = Resource.radiobtn1;
                    _ImageRadio = Resource.radiobtn1_selected;
                }

                _ImageClose = Resource.Close;
                Invalidate();
            }
        }
        private void SetTransferObject()
        {
            // Without a selection, the transfer click does nothing and the dialog stays open.
            if (_selecedID == 0)
            {
                return;
            }

            if (_groupSeleced)
            {
                // A group ID equal to the dispatcher's AllCallNumber counts as an all-call rather
                // than a group call.
                if (_selecedID == GlobalDispatch.GetInstance.AllCallNumber)
                {
                    TranferCallType = CallType.AllCall;
                }
                else
                {
                    TranferCallType = CallType.GroupCall;
                }
            }
            else
            {
                TranferCallType = CallType.RadioCall;
            }
            // Detached so closing doesn't force Cancel. The caller gets OK and reads
            // TranferCallType, TranferObjectID and MasterGuid.
            this.FormClosed -= new FormClosedEventHandler(FrmSipTransfer_FormClosed);
            this.Close();
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is borderless, so the title bar and close button are drawn by hand. The 280x156
        /// client size matches group mode, the mode the dialog starts in.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 156);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmSipTransfer";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
