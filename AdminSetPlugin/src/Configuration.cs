/*
 * A singleton settings screen that shows a left-hand list of categories (dispatch, devices,
 * groups, users, audio link, mail, time message, telemetry, encryption), a grid and a detail panel
 * that holds the sub-control for the current category. The constructor lays out the controls,
 * localizes their text, loads the shared digit-master list and starts on the dispatch category.
 * The string field _tempType records the active category, and the Add, Modify and button-state
 * code branches on it. Add and Modify put the screen into an edit state: they set _currEditStatus,
 * disable the toolbar through initBtn, size the detail panel under the grid and show the
 * Save/Cancel bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using ControlFactroy;
using ClientConfig;
using BasicDataContainer;
using BusinessCenter;
using System.IO;
using MsgBox;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        private Font _titleFont;//标题字体，以后根据配置变化
        private Font _font;//重要文本内容字体，以后根据配置变化
        private const int DeviceColumnCount = 13;
        private SettingPlugin _myPlugin;
        private Dictionary<string, IUserAccount> _userList;
        private Dictionary<string, IDMRRadio> _radioList;
        private Dictionary<string, IDMRGroup> _groupList;
        /// <summary>
        /// Static, so every instance shares the same dictionary; the constructor fills it from
        /// EquipmentList, and initBtn reads its Count to decide whether Add is allowed in the audio
        /// link view.
        /// </summary>
        private static Dictionary<string, IDMRDigitMaster> _digitMasterList;
        /// <summary>
        /// Exposes the shared digit-master dictionary to other classes; the setter replaces the
        /// list that initBtn checks.
        /// </summary>
        public static Dictionary<string, IDMRDigitMaster> DigitMasterList
        {
            get { return Configuration._digitMasterList; }
            set { Configuration._digitMasterList = value; }
        }
        private Dictionary<string, IAudioLink> _audioLink;
        private Dictionary<string, ITimeMessage> _timeMessageList;
        private Dictionary<string, ITelemetry> _telemetryList;
        private Dictionary<string, IEncrypt> _encryptList;
        private UCDeviceManage _ucDeviceManage = null;
        private UCGroupsManage _ucGroupsManage = null;
        private UCLogicGroup _ucLogicGroup = null;
        private UCDispatchManage _ucDispatchManage = null;
        private UCAccountManage _ucAccount = null;
        private UCTimeMessage _ucTimeMessage = null;
        private UCAudioLink _ucAudioLink = null;
        private UCMailManage _ucMailManage = null;
        private UCTelemetry _ucTelemetry = null;
        private UCEncryptManage _ucEncrypt = null;
        /// <summary>
        /// Name of the selected left-hand panel, such as "pnlDispatch" or "pnlDevice"; the switches
        /// in btnAdd_Click and initBtn compare against these literal strings, so renaming a panel
        /// means updating every comparison.
        /// </summary>
        private string _tempType = string.Empty;
        /// <summary>
        /// Starts at 255, which is neither 0 nor 1, so no add or modify is under way until
        /// btnAdd_Click or btnModify_Click sets it.
        /// </summary>
        private byte _currEditStatus = 255;//Edit Status,0:Add Status,1:Modify Status
        /// <summary>
        /// When true, Add and Modify skip resizing the grid and detail panels and, in the groups
        /// view, Add goes to the logic group control instead of the virtual group control.
        /// </summary>
        private bool _isLogicGroup = false;//Is Logic Group
        private int _pnlGroupTypeHeight = 31;//pnlGroupType.Height
        /// <summary>
        /// Recomputed by Add and Modify as row count times the first row's height plus the header
        /// height, then capped at _maxDgvHeight; for example 2 rows of 30 with a 30 header gives
        /// 90.
        /// </summary>
        private int _pnldgvHeight = 220;//pnldgvHeight.Height
        /// <summary>
        /// Upper bound for the grid area during editing; with 30-pixel rows and a 30-pixel header,
        /// 6 rows would give 210, which is cut back to 168 so the detail panel keeps the remaining
        /// height.
        /// </summary>
        private int _maxDgvHeight = 168;//dgv.Rows.Count greater than 4
        private int _dgvHeight = 0;
        private int _opDetailHeight = 0;//pnlDetail.Height
        private ControlFactroy.PanelExt _pnlLine;
        private string _stringBase64 = string.Empty;
        private int _ImgFileLength = 30;
        private string buffer3;
        private byte[] binaryData;
        private string _temppwd = string.Empty;
        private string _guid = string.Empty;
        /// <summary>
        /// Prefix for log entries; the constructor's catch appends the method label before writing
        /// to the log.
        /// </summary>
        private string className = "AdminSetPlugin."+"UCSetting.";
        private BusinessCenter.BusinessCenter _pBusinessCenter;
        private ControlFactroy.TipsNormalForm _tipsFrm;
        #region 菜单按钮
        /// <summary>
        /// The drop-down menu reports the chosen export type through OnClickMenuFunction, and the
        /// handler stores it in exportType before running the normal export click.
        /// </summary>
        private ExportMenuStrip exportMenuStrip;
        private ExportMenuEnum exportType;
        private ExportFacade exportFacade;
        #endregion
        string _tempAudioLinkName = string.Empty;

        bool _showfrom = false;
        bool _iserror = false;
        private List<string> _guidList;
        string _importExportPath = string.Empty;
        #region 导入验证字段
        private DataTable _dtExcel = null;
        private bool _bImport = false;
        private int _haveImportCount = 0;
        private int _haveDoneCount = 0;
        #endregion

        #region 组导入验证字段
        /// <summary>
        /// Built in the constructor with a GUID column, a uint group ID column and name and
        /// description columns whose headers are localized.
        /// </summary>
        private DataTable _tempGroupDatable;
        #endregion

        #region 导入状态显示
        private ControlFactroy.TipsImportForm _importingForm;
        #endregion 导入状态显示

        #region 控件
        private System.ComponentModel.IContainer components;
        private ControlFactroy.PanelUserPaint pnlBodyTop;
        private ControlFactroy.PanelUserPaint pnlMain;
        private ControlFactroy.PanelUserPaint pnlOPMain;
        private ControlFactroy.MyButton mybtnAdd;
        private ControlFactroy.MyButton mybtnDelete;
        private ControlFactroy.MyButton mybtnModify;
        private ControlFactroy.PanelUserPaint pnlDataGrid;
        private ControlFactroy.PanelUserPaint pnlGroupTilte;
        private ControlFactroy.PanelUserPaint pnlGroupType;
        private ControlFactroy.MyButton btnOrgBlock;
        private ControlFactroy.MyButton btnWorkGroup;
        private ControlFactroy.PanelUserPaint pnlDetail;
        private ControlFactroy.PanelUserPaint pnlDetail1;
        private ControlFactroy.PanelUserPaint pnlSave;
        private ControlFactroy.MyButton mybtnCancel;
        private ControlFactroy.MyButton mybtnSave;
        private System.Windows.Forms.Splitter splitter1;
        private ControlFactroy.DataGridViewExt dgvList;
        private ControlFactroy.UCCheckBox ucCheckDetail;
        private System.Windows.Forms.Label lblSaveInfo;
        private ControlFactroy.PanelExt pnlLineEdit;
        private ControlFactroy.PanelUserPaint pnlLeftItemsMain;
        private ControlFactroy.PanelUserPaint pnlBatch;
        private ControlFactroy.PanelUserPaint PnlBatchTitle;
        private System.Windows.Forms.Label lblBatchAddTitle;
        private ControlFactroy.MyButton btnGenModel;
        private ControlFactroy.MyButton btnImport;
        private ControlFactroy.MyButton btnExport;
        private System.Windows.Forms.Panel pnlLeftItems;
        private ControlFactroy.PanelUserPaint pnlEncrypt;
        private System.Windows.Forms.PictureBox pbxEncrypt;
        private ControlFactroy.PanelUserPaint pnlTelemetry;
        private System.Windows.Forms.Label lblTelemetry;
        private System.Windows.Forms.PictureBox pbxTelemetry;
        private ControlFactroy.PanelUserPaint pnlTimeMessage;
        private System.Windows.Forms.Label lblTimeMessage;
        private System.Windows.Forms.PictureBox pbxTimeMessage;
        private ControlFactroy.PanelUserPaint pnlMail;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.PictureBox pbxMail;
        private ControlFactroy.PanelUserPaint pnlAudioLink;
        private System.Windows.Forms.Label lblAudioLink;
        private System.Windows.Forms.PictureBox pbxAudioLink;
        private ControlFactroy.PanelUserPaint pnlUsers;
        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.PictureBox pbxUsers;
        private ControlFactroy.PanelUserPaint pnlDevice;
        private System.Windows.Forms.PictureBox pbxDevice;
        private System.Windows.Forms.Label lblDevice;
        private ControlFactroy.PanelUserPaint pnlGroupSelect;
        private System.Windows.Forms.PictureBox pbxGroups;
        private System.Windows.Forms.Label lblGroupsM;
        private ControlFactroy.PanelUserPaint pnlDispatch;
        private System.Windows.Forms.Label lblDispach;
        private System.Windows.Forms.PictureBox pbxDispatch;
        private System.Windows.Forms.Label lblEncrypt;
        private ControlFactroy.MyButton btnExportMore;
        #endregion

        #region 构造函数
        /// <summary>
        /// Only builds the designer controls; it loads no data, sets no plugin and leaves
        /// _titleFont and _font null.
        /// </summary>
        public Configuration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays out and styles the controls, loads the data, and leaves the screen on the dispatch
        /// category with no edit in progress; any exception is written to the log instead of being
        /// thrown.
        /// </summary>
        public Configuration(SettingPlugin my)
        {
            InitializeComponent();
            try
            {
                this.PnlBatchTitle.BackColor = System.Drawing.ColorTranslator.FromHtml("#4e5281");
                this.lblBatchAddTitle.ForeColor = System.Drawing.Color.White;

                this.mybtnAdd.Size = new System.Drawing.Size(86, 40);
                this.mybtnModify.Size = new System.Drawing.Size(86, 40);
                this.mybtnDelete.Size = new System.Drawing.Size(86, 40);
                this.mybtnSave.Size = new System.Drawing.Size(86, 40);
                this.mybtnCancel.Size = new System.Drawing.Size(86, 40);

                this.pnlGroupTilte.Height = 31;
                this.pnlGroupType.Size = new System.Drawing.Size(359, 31);
                this.btnWorkGroup.Size = new System.Drawing.Size(179, 31);
                this.btnOrgBlock.Size = new System.Drawing.Size(179, 31);
                
                // The Add, Modify and Delete buttons sit right of the left item list, 140 pixels
                // apart; initBtn repeats the same positions when it restores them.
                this.mybtnAdd.Location = new Point(this.pnlLeftItems.Width , -3);
                this.mybtnModify.Location = new Point(this.pnlLeftItems.Width+140,-3);
                this.mybtnDelete.Location = new Point(this.pnlLeftItems.Width + 280, -3);
                this.mybtnSave.Location = new Point(120,12);
                this.mybtnCancel.Location = new Point(260,12);
                this.btnOrgBlock.Location = new Point(179,0);
                // Uses the control's width at construction time, so the checkbox position does not
                // follow later resizing.
                this.ucCheckDetail.Location = new Point(this.Width-140,10);
                this.btnGenModel.Size = new System.Drawing.Size(107, 27);
                this.btnImport.Size = new System.Drawing.Size(87, 27);
                this.btnExport.Size = new System.Drawing.Size(77, 27);
                // Keeps the extra export button's visibility tied to the main export button.
                this.btnExport.VisibleChanged += new EventHandler(btnExport_VisibleChanged);
                this.btnGenModel.Location = new Point(10,39);
                this.btnImport.Location = new Point(10,70);
                this.btnExport.Location = new Point(115, 70);
                // Places the extra export button directly right of btnExport: 115 + 77 puts it at
                // x = 192.
                this.btnExportMore.Location = new Point(this.btnExport.Location.X + this.btnExport.Width, 70);
                // Both fonts must be set before initLanguageText runs, because it applies
                // _titleFont and _font to the controls it localizes.
                _font = AppConfig.GetInstance.BigFontRegular;
                int heightFont = _font.Height;
                _titleFont = AppConfig.GetInstance.BigFontBold;

                initLanguageText(this.Controls);
                _digitMasterList = EquipmentList.GetIntance.GetDigitMaster();
                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

                // The import/export base path defaults to the current directory and switches to
                // the user's application data folder only when that folder exists; PicPath is then
                // built under it with a Pictures subfolder.
                string s = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                _importExportPath = System.Environment.CurrentDirectory;
                DirectoryInfo dir = new DirectoryInfo(s);
                if (dir.Exists)
                {
                    _importExportPath = s;
                }
                PicPath = string.Format("{0}\\{1}\\{2}\\Pictures\\", _importExportPath, "Calviria", "Evvevik_Client");

                this._myPlugin = my;
                settingPluginBusiness = this._myPlugin.GetSettingPluginBusiness();
                this.pnlDispatch.BackColor = System.Drawing.Color.FromArgb(172, 179, 234);
                mybtnAdd.Focus();
                // Dispatch is the starting category: its control fills pnlDetail1, and _tempType
                // is set before initData and sendData run.
                this._ucDispatchManage = new UCDispatchManage();
                this._ucDispatchManage.Dock = DockStyle.Fill;
                this.pnlDetail1.Controls.Add(this._ucDispatchManage);
                this._tempType = "pnlDispatch";
                // A zero height hides the group type tabs, which belong only to the groups view.
                this.pnlGroupTilte.Height = 0;
                initData();
                sendData();
                this.ucCheckDetail.Selected = false;
                this.pnlSave.Visible = false;
                this.btnWorkGroup.BackgroundImage = Resource.tab_select;
                this.btnOrgBlock.BackgroundImage = Resource.tab_unselect;
                this.btnWorkGroup.ForeColor = System.Drawing.ColorTranslator.FromHtml("#acb3ea");
                this.pnlDispatch.BackColor = System.Drawing.ColorTranslator.FromHtml("#4e5281");

                this.pbxDispatch.Image = Resource.DSManagement_select;
                this.lblDispach.ForeColor = System.Drawing.Color.White;
                this.splitter1.BackColor = System.Drawing.ColorTranslator.FromHtml("#1a1d29");
                this.pnlDetail.BackColor = System.Drawing.ColorTranslator.FromHtml("#1a1d29");
                //设置上面的分割线
                _pnlLine = new PanelExt();
                // A 1x1 panel docked to the top with a white border draws a one-pixel divider
                // across the detail panel; it stays hidden until Add or Modify shows it together
                // with splitter1.
                _pnlLine.Size = new System.Drawing.Size(1, 1);
                _pnlLine.BordColor = System.Drawing.Color.White;
                _pnlLine.DrawBord = true;
                _pnlLine.Dock = System.Windows.Forms.DockStyle.Top;
                this.pnlDetail.Controls.Add(_pnlLine);

                this.splitter1.Visible = false;
                this._pnlLine.Visible = false;
                this.lblSaveInfo.Text = "";
                //init Button
                initBtn(false);
                if (this.dgvList.SelectedRows.Count > 0 && this.dgvList.SelectedRows[0].Cells[0].Value != null && !this.dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(string.Empty) && this.dgvList.SelectedRows[0].Cells[7].Value.Equals("1"))
                {

                    this.mybtnModify.BackgroundImage = Resource.btn1;
                    this.mybtnModify.Enabled = true;
                    this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                }
                else
                {
                    this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                    this.mybtnModify.Enabled = false;
                    this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                }
                // In the dispatch view only Modify is offered: it takes Add's position, and Add
                // and Delete are hidden.
                this.mybtnModify.Location = this.mybtnAdd.Location;
                this.mybtnAdd.Visible = false;
                this.mybtnDelete.Visible = false;
                //设置用户属性列表的表头的字体
                this.dgvList.ColumnHeadersDefaultCellStyle.Font = _font;
                this.dgvList.DefaultCellStyle.Font = _font;

                // Categories without a license are collapsed to zero height, so the remaining
                // items in the left list close up the gap.
                if (!LicenseInfo.GetIntance.IsAudioLink)  // 无音频联动插件，则没有该功能
                {
                    this.pnlAudioLink.Height = 0;
                }
                if (!LicenseInfo.GetIntance.IsExistPlugin("TimeMessage"))  //无定时短信插件，则没有该功能
                {
                    this.pnlTimeMessage.Height = 0;
                }
                if (!LicenseInfo.GetIntance.IsExistPlugin("Telemetry"))
                {
                    this.pnlTelemetry.Height = 0;
                }
                if (!LicenseInfo.GetIntance.IsExistPlugin("EncryptE2E"))
                {
                    this.pnlEncrypt.Height = 0;
                }
                this.pnlBatch.Visible = false;
                // The column headers come from GetLanguageName, so code that reads the last three
                // columns by name must use the same localized strings.
                this._tempGroupDatable = new DataTable();
                this._tempGroupDatable.Columns.Add("colGroupGUID", typeof(string));
                this._tempGroupDatable.Columns.Add(GetLanguageName("colGroupID"), typeof(uint));
                this._tempGroupDatable.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
                this._tempGroupDatable.Columns.Add(GetLanguageName("colDescription"), typeof(string));

                #region 菜单按钮
                exportMenuStrip = new ExportMenuStrip();
                exportMenuStrip.OnClickMenuFunction += new Action<ExportMenuEnum>(exportMenuStrip_OnClickMenuFunction);
                exportFacade = new ExportFacade();
                #endregion

            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "UCSetting", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the same path as a direct click on btnExport, after recording which export type the
        /// menu item chose.
        /// </summary>
        void exportMenuStrip_OnClickMenuFunction(ExportMenuEnum exportMemu)
        {
            this.exportType = exportMemu;
            this.btnExport_Click(null,null);
        }

        private void btnExport_VisibleChanged(object sender, EventArgs e)
        {
            this.btnExportMore.Visible = this.btnExport.Visible;
        }

        #endregion

        /// <summary>
        /// Guards lazy creation so that two threads calling GetInstance at once cannot build two
        /// controls.
        /// </summary>
        private static readonly object _Lock = new Object();
        private static Configuration _myControl = null;
        /// <summary>
        /// Only the first call builds the control, using that call's plugin; later calls return the
        /// same instance and ignore their argument.
        /// </summary>
        public static Configuration GetInstance(SettingPlugin my)
        {
            lock (_Lock)
            {
                if (_myControl == null)
                    _myControl = new Configuration(my);
                return _myControl;
            }
        }

        /// <summary>
        /// Walks the control tree recursively. Labels whose text is not "*", and MyButtons, get
        /// localized text looked up by control name and the title font. Other containers are
        /// searched further unless their type name contains one of the listed sub-control names, so
        /// those controls keep their own text. The checkbox and batch button updates after the loop
        /// run again at each level of recursion.
        /// </summary>
        private void initLanguageText(Control.ControlCollection parent)
        {
            foreach (Control c in parent)
            {
                if ((c.GetType().Name.Equals("Label") && !c.Text.Trim().Equals("*")) || c.GetType().Name.Equals("MyButton"))
                {
                    c.Text = GetLanguageName(c.Name);
                    c.Font = _titleFont;
                }
                else if (c.Controls.Count > 0 && (!c.GetType().Name.Contains("UCAccountManage"))
                    && (!c.GetType().Name.Contains("UCAudioLink"))
                    && (!c.GetType().Name.Contains("UCDeviceManage"))
                    && (!c.GetType().Name.Contains("UCDispatchManage"))
                    && (!c.GetType().Name.Contains("UCGroupsManage"))
                    && (!c.GetType().Name.Contains("UCLogicGroup"))
                    && (!c.GetType().Name.Contains("UCMailManage"))
                    && (!c.GetType().Name.Contains("UCCheckBox"))
                    && (!c.GetType().Name.Contains("ComBoxControl")))
                {
                    initLanguageText(c.Controls);
                }
            }
            this.ucCheckDetail.SetShowText = GetLanguageName(ucCheckDetail.Name);
            this.ucCheckDetail.SetTextFont(_titleFont);

            // The batch buttons get the regular font instead of the title font, and their text is
            // prefixed with spaces.
            this.btnGenModel.Text = "    " + GetLanguageName("btnGenModel");
            this.btnGenModel.Font = this._font;
            this.btnImport.Text = "  " + GetLanguageName("btnImport");
            this.btnImport.Font = this._font;
            this.btnExport.Text = "  " + GetLanguageName("btnExport");
            this.btnExport.Font = this._font;
        }

        /// <summary>
        /// Switches the screen into add mode for the active category and calls the matching
        /// sub-control's add setup; exceptions are caught and ignored.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Adding a device needs at least one group whose radio ID is not 16777215; if
                // there is none, a tip is shown and the method returns before any edit state is
                // changed.
                if( this._tempType.Equals("pnlDevice"))
                {
                    int no_one_group_number = 0;
                    foreach (KeyValuePair<string, BasicDataContainer.IDMRGroup> item in BasicDataContainer.EquipmentList.GetIntance.GetGroupList())
                    {
                        if (!item.Value.GetRadioID().Equals(16777215))
                        {
                            no_one_group_number++;
                        }
                    }
                    if (no_one_group_number < 1)
                    {
                        this.showTipsForm(2, GetLanguageName("Pleaseaddgroupfirstly"));
                        return;
                    }
                }
                this.lblSaveInfo.Text = string.Empty;
                // Locks the detail checkbox on and disables the toolbar, so the user cannot switch
                // rows or start another action while adding.
                this._currEditStatus = 0;//add Status
                this.ucCheckDetail.Selected = true;
                this.ucCheckDetail.SetEnable(false);
                this.initBtn(false);
                if (!this._isLogicGroup)
                {
                    int rowheight = 0;
                    if (this.dgvList.Rows.Count > 0)
                    {
                        rowheight = this.dgvList.Rows[0].Height;
                    }

                    // Example: 3 rows of 30 with a 30 header give 120, under the 168 cap, so with
                    // pnlOPMain at 600 the detail panel becomes 480 high.
                    this._pnldgvHeight = this.dgvList.Rows.Count * rowheight + dgvList.ColumnHeadersHeight;

                    if (_pnldgvHeight >= _maxDgvHeight)
                    {
                        _pnldgvHeight = _maxDgvHeight;
                    }

                    pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight;
                    if (_tempType.Equals("pnlGroupSelect"))
                    {
                        // The groups view also takes off the 31-pixel group type tab row, so the
                        // detail panel does not overlap it.
                        pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight - 31;
                    }
                    // Scrolls so that a selected row beyond index 4 stays visible in the shortened
                    // grid: with index 7 selected, row 3 becomes the first displayed and the
                    // selection is the fifth row shown.
                    if (this.dgvList.Rows.Count > 5 && this.dgvList.SelectedRows.Count > 0)
                    {
                        if (this.dgvList.SelectedRows[0].Index > 4)
                        {
                            this.dgvList.FirstDisplayedScrollingRowIndex = this.dgvList.SelectedRows[0].Index - 4;
                        }
                    }
                    this.splitter1.Visible = true;
                    this._pnlLine.Visible = true;
                }
                this.pnlSave.Visible = true;
                // 232 is the width of two 86-pixel buttons plus a 60-pixel gap, so Save and Cancel
                // are centered together; for a 500-pixel bar Save sits at x = 134 and Cancel at
                // 134 + 146 = 280.
                this.mybtnSave.Location = new Point((this.pnlSave.Width -232) / 2, 12);
                this.mybtnCancel.Location = new Point(this.mybtnSave.Location.X + 86 + 60, 12);
                switch (this._tempType)
                {
                    case "pnlDispatch":
                        if (this._ucDispatchManage != null)
                        {
                            this._ucDispatchManage.AddStatus();
                            this._ucDispatchManage.DefultSize();
                        }
                        break;
                    case "pnlDevice":
                        if (this._ucDeviceManage != null)
                        {
                            this._ucDeviceManage.AddStatus();
                        }
                        break;
                    // The groups view uses one of two controls: the logic group control when
                    // _isLogicGroup is set, otherwise the virtual group control.
                    case "pnlGroupSelect":
                        if (this._isLogicGroup)
                        {
                            if (this._ucLogicGroup != null)
                            {
                                this._ucLogicGroup.AddLogicGroup();//logic group
                            }
                        }
                        else
                        {
                            if (this._ucGroupsManage != null)
                            {
                                this._ucGroupsManage.AddGroup();//virtual group
                            }
                        }
                        break;
                    case "pnlUsers":
                        if (this._ucAccount != null)
                        {
                            this._ucAccount.AddStatus();
                        }
                        break;
                    case "pnlAudioLink":
                        if (this._ucAudioLink != null)
                        {
                            this._ucAudioLink.AddAudioLink();
                        }
                        break;
                    case "pnlTimeMessage":
                        if (this._ucTimeMessage != null)
                        {
                            // A new time message starts from fixed default values, with 08:00:00
                            // as the time.
                            this._ucTimeMessage.InitTimeMessage("0", "1", "08:00:00", string.Empty, string.Empty, true, 1);
                        }
                        break;
                    case "pnlTelemetry":
                        if (this._ucTelemetry != null)
                        {
                            this._ucTelemetry.AddTelemetry();
                        }
                        break;
                    case "pnlEncrypt":
                        if (this._ucEncrypt != null)
                        {
                            // At 256 or more encryption entries, a tip is shown and
                            // InitRandomValue is not called, but the save bar and disabled toolbar
                            // set above stay in place.
                            if (EncryptList.GetIntance.GetEncryptList().Count >= 256)
                            {
                                showTipsForm(2, GetLanguageName("ExceedTheMaxNum"));  //"超过最大可添加数目（最大256）！"
                                break;
                            }
                            this._ucEncrypt.InitRandomValue();
                        }
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the enabled state and look of Add, Modify and Delete from flag. In the mail and
        /// dispatch views the button positions and visibility are left alone, so those views keep
        /// the single Modify button in Add's position.
        /// </summary>
        private void initBtn(bool flag)
        {
            if (this._tempType.Equals("pnlMail") == false && this._tempType.Equals("pnlDispatch") == false)
            {
                this.mybtnAdd.Visible = true;
                this.mybtnDelete.Visible = true;
                this.mybtnModify.Visible = true;
                this.mybtnAdd.Location = new Point(this.pnlLeftItems.Width, -3);
                this.mybtnModify.Location = new Point(this.pnlLeftItems.Width+140, -3);
                this.mybtnDelete.Location = new Point(this.pnlLeftItems.Width + 280, -3);
            }
            this.mybtnAdd.Enabled = flag;
            this.mybtnModify.Enabled = flag;
            this.mybtnDelete.Enabled = flag;
            if (flag)
            {
                this.mybtnAdd.BackgroundImage = Resource.btn1;
                this.mybtnModify.BackgroundImage = Resource.btn1;
                this.mybtnAdd.ForeColor = Color.FromArgb(26, 29, 41);
                this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                this.mybtnDelete.ForeColor = Color.FromArgb(26, 29, 41);
                // Even when flag is true, Modify and Delete need a selected row with a non-empty
                // first cell; without one, both fall back to the disabled image and color.
                if (this.dgvList.SelectedRows.Count > 0 && this.dgvList.SelectedRows[0].Cells[0].Value != null && !this.dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(string.Empty))
                {
                    this.mybtnDelete.BackgroundImage = Resource.btn1;
                    this.mybtnModify.BackgroundImage = Resource.btn1;
                }
                else
                {
                    this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                    this.mybtnModify.Enabled = false;
                    this.mybtnDelete.BackgroundImage = Resource.btn1_disable;
                    this.mybtnDelete.Enabled = false;
                    this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                    this.mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);
                }

            }
            else
            {
                this.mybtnAdd.BackgroundImage = Resource.btn1_disable;
                this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                this.mybtnDelete.BackgroundImage = Resource.btn1_disable;
                this.mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
                this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                this.mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);

            }
            // In the audio link view Add stays disabled while no digit master exists, whatever
            // flag says.
            if (this._tempType.Equals("pnlAudioLink") && _digitMasterList.Count <= 0)
            {
                this.mybtnAdd.Enabled = false;
                this.mybtnAdd.BackgroundImage = Resource.btn1_disable;
                this.mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
            }
        }

        /// <summary>
        /// Puts the screen into modify mode. The mail view only opens its editor. Other views
        /// resize the grid, load the selected record and switch the sub-control to editing. The
        /// grid is disabled at the end so the selection cannot change during the edit; exceptions
        /// are caught and ignored.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            try{
            // Mail has no grid-driven detail, so this branch skips the resize and only shows the
            // save bar and calls the mail control's edit setup.
            if (this._tempType.Equals("pnlMail"))
            {
                this.lblSaveInfo.Text = string.Empty;
                this._currEditStatus = 1; //Modify status
                this.initBtn(false);
                this.pnlSave.Visible = true;
                this.mybtnSave.Location = new Point((this.pnlSave.Width - 232) / 2, 12);
                this.mybtnCancel.Location = new Point(this.mybtnSave.Location.X + 86 + 60, 12);

                if (this._ucMailManage != null)
                {
                    this._ucMailManage.EditAudioLink();
                }
                this.mybtnModify.Location = this.mybtnAdd.Location;
                this.mybtnAdd.Visible = false;
                this.mybtnDelete.Visible = false;
            }
            else
            {
                // Other views go ahead when a grid row is selected, or when a logic group control
                // exists, since that control does not depend on the grid selection.
                if ((_ucLogicGroup == null && this.dgvList.SelectedRows.Count > 0) || _ucLogicGroup != null)
                {
                    this.lblSaveInfo.Text = string.Empty;
                    // The splitter and divider line are shown only when there is no logic group
                    // control, matching the grid-plus-detail layout.
                    if (this._ucLogicGroup == null)
                    {
                        this.splitter1.Visible = true;
                        this._pnlLine.Visible = true;
                    }
                    else
                    {
                        this.splitter1.Visible = false;
                        this._pnlLine.Visible = false;
                    }

                    this._currEditStatus = 1;//modify Status
                    this.ucCheckDetail.Selected = true;
                    this.ucCheckDetail.SetEnable(false);
                    this.initBtn(false);
                    if (!this._isLogicGroup)
                    {
                        int rowheight = 0;
                        if (this.dgvList.Rows.Count > 0)
                        {
                            rowheight = this.dgvList.Rows[0].Height;
                        }

                        this._pnldgvHeight = this.dgvList.Rows.Count * rowheight + dgvList.ColumnHeadersHeight;

                        if (_pnldgvHeight >= _maxDgvHeight)
                        {
                            _pnldgvHeight = _maxDgvHeight;
                        }

                        pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight;
                        if (_tempType.Equals("pnlGroupSelect"))
                        {
                            pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight - 31;
                        }
                        if (this.dgvList.Rows.Count > 5)
                        {
                            if (this.dgvList.SelectedRows[0].Index > 4)
                            {
                                this.dgvList.FirstDisplayedScrollingRowIndex = this.dgvList.SelectedRows[0].Index - 4;
                            }
                        }
                    }
                    this.pnlSave.Visible = true;
                    this.mybtnSave.Location = new Point((this.pnlSave.Width -232)/ 2,12);
                    this.mybtnCancel.Location = new Point(this.mybtnSave.Location.X + 86 + 60, 12);
                    // The selected record is sent to the detail control before editStatus switches
                    // it to editing, so the fields are filled when they become editable.
                    this.sendDetailData();
                    this.editStatus();

                    // Save and Cancel are enabled and restyled here so the bar is usable whatever
                    // state an earlier edit left them in.
                    this.mybtnSave.Enabled = true;
                    this.mybtnSave.BackgroundImage = Resource.btn1;
                    this.mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                    this.mybtnCancel.Enabled = true;
                    this.mybtnCancel.BackgroundImage = Resource.btn1;
                    this.mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
                }
            }
            this.dgvList.Enabled = false;
            }
            catch
            {
            }
        }

    }
}
