/*
 * A drop-down search box that lets the user pick a user, radio, group or similar target by typing
 * or clicking. The DataType number chooses a loader that fills ShowDataTable from the
 * EquipmentList and UserAccountList singletons; otherwise the caller supplies that table. Typing,
 * the arrow picture or the Down key filters the table by substring into resultDt, and
 * getListViewMsg turns each row into a 24-pixel panel, growing the control downward. Picking a row
 * raises SearchObjResultEvent, whose own handler fills the selection fields callers read back.
 * _tempText holds the last picked name, so the TextChanged that follows a pick starts no new
 * search.
 */
using ClientConfig;
using BasicDataContainer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

namespace ControlFactroy
{
    public class ComBoxControl : UserControl
    {
        /// <summary>
        /// 0-GetRadioGroupList，1-GetGroupList,2-GetRadioList,3-GetGroupNameAndIDList,4-GetUserRadioGroupList5-GetRadioListOnline
        /// </summary>
        public int DataType
        {
            // Chooses which loader pbxSearch_Click, txtContent_TextChanged and the Down key call
            // to rebuild ShowDataTable, and 0 to 7 each have one. Any other value, such as the
            // default 255, runs no loader, so the table set through ShowDataTable is filtered as
            // given. The values 188 and 189 change only how a pick is stored, and 254 turns off
            // the matching done when the box is left.
            set { _dataType = value; }
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Height of the collapsed control, which is the text row alone. The constructor applies
        /// the initial 24, every close path shrinks back to it, and getListViewMsg adds the list
        /// height on top of it, so a later change shows at the next open or collapse.
        /// </summary>
        public int ControlHeight
        {
            set { this._controlHeight = value; }
            get
            {
                return this._controlHeight;
            }
        }

        /// <summary>
        /// Rows that the search runs over. Column 0 is read as the ID and column 1 as the display
        /// text, and a third column, when present, is copied as the group type. When DataType is 0
        /// to 7 a loader replaces this table on each search. A null or empty table skips the
        /// filtering step.
        /// </summary>
        public DataTable ShowDataTable
        {
            get
            {
                return this.showDataTable;
            }
            set
            {
                this.showDataTable = value;
            }
        }
        public string TreeModelGetGroupListXml
        {
            set { _treeModelGetGroupListXml = value; }
        }
        /// <summary>
        /// Numeric target of the last pick. txtContent_TextChanged sets it to 0 when the box is
        /// emptied and to uint.MaxValue while typed text differs from the pick, so callers can tell
        /// a cleared box from an unmatched search.
        /// </summary>
        public uint SendToRadioID
        {
            set { _sendToRadioID = value; }
            get { return _sendToRadioID; }
        }
        /// <summary>
        /// String ID of the picked row. For DataType 189 it holds the row's third column instead,
        /// both in UCEquipmentTree_SearchObjResultEvent and in txtContent_Leave.
        /// </summary>
        public string SelectID
        {
            set { _selectTargetID = value; }
            get { return _selectTargetID; }
        }
        /// <summary>
        /// Group type of the picked row, parsed from its third column. The loaders write "0" for
        /// users, radios and masters, "1" for groups, and "-1" for the Server row of
        /// GetUserRadioList.
        /// </summary>
        public uint SendGroupType
        {
            set { _sendGroupType = value; }
            get { return _sendGroupType; }
        }
        /// <summary>
        /// The setter writes the box directly, so it raises txtContent_TextChanged, which searches
        /// whenever the new text differs from the last pick. The getter returns the trimmed box
        /// text, or the last picked name when the box is blank or holds only spaces.
        /// </summary>
        public string SelectName
        {
            set
            {
                txtContent.Text = value;
            }
            get
            {
                if (string.IsNullOrEmpty(this.txtContent.Text.Trim()))
                {
                    return this._tempText;
                }
                return this.txtContent.Text.Trim();
            }
        }
        /// <summary>
        /// Trimmed box text with no fallback, unlike SelectName, so it is empty whenever the box is
        /// blank.
        /// </summary>
        public string TxtContent
        {
            get
            {
                return this.txtContent.Text.Trim();
            }
        }
        /// <summary>
        /// ID of the last pick, taken from column 0 of its row. It is cleared whenever the box text
        /// is emptied or no longer matches the pick.
        /// </summary>
        public string ReturnSelectTag
        {
            set { _returnSelectTag = value; }
            get { return _returnSelectTag; }
        }
        public string DefaultText
        {
            set
            {
                _defaultText = value;
            }
        }
        /// <summary>
        /// While true, text that differs from the last pick starts no search in TextChanged, and
        /// the button and Down key also search with an empty query. txtContent_Leave sets it only
        /// around its own text change.
        /// </summary>
        public bool TreeDoubleClick
        {
            set { _treeDoubleClick = value; }
            get { return _treeDoubleClick; }
        }
        /// <summary>
        /// Setting NodeColor also overwrites the alternate stripe color. After a set every row
        /// shares one background instead of alternating.
        /// </summary>
        public Color NodeColor
        {
            get { return _nodecolor; }
            set
            {
                _nodecolor = value;
                _nodecolor2 = value;
            }
        }
        public Color NodeOnMouseClickColor
        {
            get { return NodeonMouseClickColor; }
            set { NodeonMouseClickColor = value; }
        }
        public Color NodeOnMouseOverColor
        {
            get { return NodeonMouseOverColor; }
            set { NodeonMouseOverColor = value; }
        }
        [Category("Skin")]
        [Description("Up Arrow Graphic")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        public Image SetOnImage
        {
            // Shown on the button while the mouse moves over it, by pbxSearch_MouseMove.
            set
            {
                _pbxSearchOn = value;
            }
        }
        /// <summary>
        /// Unlike the other image setters, this one also shows the image at once. It is the image
        /// put back when the mouse leaves the button.
        /// </summary>
        public Image SetNormalImage
        {
            set
            {
                this.pbxSearch.BackgroundImage = value;
                this._pbxSearchNormal = value;
            }
        }

        /// <summary>
        /// Image compared in txtContent_KeyUp. When the button shows any other image, tabbing into
        /// the box paints the focused top color.
        /// </summary>
        public Image SetInputNormalImage
        {
            set
            {
                _pbxSearchInputNormal = value;
            }
        }
        /// <summary>
        /// Shown while the button is pressed and again while pbxSearch_Click opens the list.
        /// </summary>
        public Image SetDownImage
        {
            set
            {
                _pbxSearchDown = value;
            }
        }
        public Color SetBackColor
        {
            set { this.BackColor = value; }
        }
        public Color SetBorderColor
        {
            set
            {
                this.pnlTop.BordColor = value;
            }
        }
        public bool EnableListBorder
        {
            set
            {
                this._enableListBorder = value;
            }
        }
        /// <summary>
        /// Background that pnlTop takes when the box gains focus by a click, by Tab or through the
        /// button. setNotSelectStatus later puts back the theme's unfocused color.
        /// </summary>
        public Color SetPnlTopBorderColor
        {
            set
            {
                this._pnlTopBorderColor = value;
            }
        }
        private Color _comBoxBackColor = Color.Transparent;
        private Color _pnlTopBorderColor = Color.FromArgb(172, 179, 234);
        private Color _textForeColr = Color.Black;
        private Color _listTextForeColr = Color.Black;
        public Font TextFont { set { _textFont = value; } }
        private bool _treeDoubleClick;
        private bool _enableListBorder;
        /// <summary>
        /// 当前选中节点绑定的值
        /// </summary>
        private string _returnSelectTag = string.Empty;
        private DataTable showDataTable;
        private string _treeModelGetGroupListXml = string.Empty;
        /// <summary>
        /// 暂存txtBox的值
        /// </summary>
        private string _tempText = string.Empty;
        /// <summary>
        /// Numeric pick: 0 after the box is cleared, uint.MaxValue while typed text matches no
        /// pick, and otherwise the parsed row ID.
        /// </summary>
        private uint _sendToRadioID;
        private string _selectTargetID = string.Empty;
        private uint _sendGroupType;
        /// <summary>
        /// 0:树，终端组类型  1：组类型 2：终端类型  3：组名和ID  4：组和终端服务器包含用户名称  5：在线终端类型和组类型
        ///  255：终端组类型     254:搜索框显示为灰色
        /// </summary>
        private int _dataType = 255;
        private int _controlHeight = 24;
        private DataTable radioDt;
        /// <summary>
        /// Filtered rows that getListViewMsg and AddPanel display. Each query replaces it with a
        /// three-column table of ID, Alias and GroupType, and AddPanel reads column 2 of it.
        /// </summary>
        private DataTable resultDt;
        /// <summary>
        /// Background of rows with an odd number (PListItem1, PListItem3 and so on), which
        /// alternates with _nodecolor. The list panel itself is painted _nodecolor, and the even
        /// rows inherit that.
        /// </summary>
        private Color _nodecolor2 = Color.FromArgb(78, 82, 129);
        private Color _nodecolor = Color.FromArgb(115, 119, 147);
        private Color NodeonMouseClickColor = Color.FromArgb(47, 50, 76);
        private Color NodeonMouseOverColor = Color.FromArgb(78, 82, 129);
        private string _defaultText = string.Empty;
        /// <summary>
        /// Theme number last passed to SetComboxShowType. setNotSelectStatus reads it to choose the
        /// unfocused top color.
        /// </summary>
        private int _comboxShowType;
        private Image _pbxSearchOn;
        private Image _pbxSearchNormal;
        private Image _pbxSearchDown;
        private Image _pbxSearchInputNormal;
        /// <summary>
        /// Color of the hint text set by SetComboxRedText. While the box shows text in this color,
        /// a click on the box or button clears it, and setNotSelectStatus leaves the top color
        /// alone. Until a hint is set it holds the default Color value.
        /// </summary>
        private Color _tipTextColor;
        private Font _textFont;
        /// <summary>
        /// Custom vertical bar drawn over the right edge of the list. It drives
        /// pListResult.AutoScrollPosition in place of the panel's own bar.
        /// </summary>
        private CustomScrollbarV customScrollbar_panel;
        /// <summary>
        /// Pixel height of the visible list, 24 per row and capped at 168. InitcustomScrollbar1
        /// sizes the bar from it and shows the bar only at 162 or more.
        /// </summary>
        private int _hight;
        /// <summary>
        /// Worker that appends rows beyond the first 100. The button, typing, a row click and Enter
        /// all call AbortThread on it before they rebuild or close the list.
        /// </summary>
        private Thread getListViewThread;

        private System.ComponentModel.IContainer components = null;
        private PanelExt pnlTop;
        private System.Windows.Forms.Panel pListResult;
        private System.Windows.Forms.Panel pnlListbody;
        private PanelExt panelExt_Search;
        private PanelUserPaint pnlBtnBack;
        private System.Windows.Forms.PictureBox pbxSearch;
        private System.Windows.Forms.TextBox txtContent;

        /// <summary>
        /// Builds the designer layout, then the hidden custom scrollbar, the event wiring and the
        /// two working tables. The final height assignment collapses the designer's 79-pixel size
        /// to the text row.
        /// </summary>
        public ComBoxControl()
        {
            InitializeComponent();

            this.txtContent.ForeColor = this._textForeColr;
            this.txtContent.Font = AppConfig.GetInstance.BigFontRegular;

            // Centers the text box vertically. For example, a 22-pixel panel and a 15-pixel box
            // give a top padding of (22 - 15) / 2 = 3, and integer division drops any half pixel.
            this.panelExt_Search.Padding = new Padding(3, (panelExt_Search.Height - txtContent.Height) / 2, 0, 0);

            if (!this._defaultText.Equals(string.Empty))
            {
                this.txtContent.Text = this._defaultText;
            }

            this.customScrollbar_panel = new CustomScrollbarV();
            this.customScrollbar_panel.ThumbBottomImage = Resource.ThumbBottom;
            this.customScrollbar_panel.ThumbBottomSpanImage = Resource.ThumbSpanBottom;
            this.customScrollbar_panel.ThumbMiddleImage = Resource.ThumbMiddle;
            this.customScrollbar_panel.ThumbTopImage = Resource.ThumbTop;
            this.customScrollbar_panel.ThumbTopSpanImage = Resource.ThumbSpanTop;
            this.customScrollbar_panel.UpArrowImage = Resource.uparrow;
            this.customScrollbar_panel.DownArrowImage = Resource.downarrow;
            this.customScrollbar_panel.BackColor = Color.FromArgb(26, 29, 41);
            // The bar is a child of the control itself, not of pListResult, so it stays in place
            // while the list content scrolls. BringToFront keeps it drawn above the list.
            this.customScrollbar_panel.Parent = this;
            this.customScrollbar_panel.Visible = false;
            this.customScrollbar_panel.Width = 18;
            this.customScrollbar_panel.Name = "customScrollbar_panel";
            this.customScrollbar_panel.TabIndex = 0;
            this.customScrollbar_panel.BringToFront();


            // Each handler is removed before it is added, so running this wiring again never
            // attaches a handler twice or fires it twice per event.
            this.customScrollbar_panel.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
            this.customScrollbar_panel.MouseLeave -= new System.EventHandler(this.scroll_MouseLeave);
            this.customScrollbar_panel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
            this.customScrollbar_panel.MouseLeave += new System.EventHandler(this.scroll_MouseLeave);


            // pnlTop and the button share btnSearch_MouseLeave, which collapses the list once the
            // cursor is outside the whole control.
            pnlTop.MouseLeave -= new EventHandler(btnSearch_MouseLeave);
            this.txtContent.LostFocus -= new System.EventHandler(this.txtContent_LostFocus);
            this.pbxSearch.MouseLeave -= new System.EventHandler(this.btnSearch_MouseLeave);
            this.pListResult.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
            this.pListResult.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
            pnlTop.MouseLeave += new EventHandler(btnSearch_MouseLeave);
            // LostFocus closes the list only when the cursor is outside the control. A click on a
            // row moves focus but keeps the list long enough for the row's own click handler to
            // run.
            this.txtContent.LostFocus += new System.EventHandler(this.txtContent_LostFocus);
            this.pbxSearch.MouseLeave += new System.EventHandler(this.btnSearch_MouseLeave);
            this.pbxSearch.BackgroundImage = _pbxSearchNormal;

            //设置绑定父控件
            this.txtContent.Parent = panelExt_Search;
            this.txtContent.BringToFront();


            // The control subscribes to its own selection event here, before any outside code can.
            // Multicast delegates run in subscription order, so the box text and selection fields
            // are updated before external handlers see the pick.
            this.SearchObjResultEvent += new ComBoxControl.SearchObjResulttHandler(this.UCEquipmentTree_SearchObjResultEvent);

            // The column order GroupID, Alias, RadioID is used by index in XmlNodeTreeNode and
            // TELDAZA_QueryGroupRadioByNameID.
            this.radioDt = new DataTable();
            this.radioDt.Columns.Add("GroupID", typeof(System.String));
            this.radioDt.Columns.Add("Alias", typeof(System.String));
            this.radioDt.Columns.Add("RadioID", typeof(System.String));

            // Starting shape of resultDt. Every query replaces it with a three-column version that
            // adds GroupType.
            this.resultDt = new DataTable();
            this.resultDt.Columns.Add("ID", typeof(System.String));
            this.resultDt.Columns.Add("Alias", typeof(System.String));

            // Without this, the designer height of 79 would show an empty list area below the text
            // row.
            this.Height = this._controlHeight;
            this.pnlTop.Height = this._controlHeight;
        }

        /// <summary>
        /// 设置按钮图片
        /// </summary>
        /// <param name="type">显示类型</param>
        public void SetComboxShowType(int type)
        {
            // Only types 0 to 3 restyle anything, and any other number is just stored for
            // setNotSelectStatus. Types 1 and 2 replace all four button images with one drop-down
            // picture, so hover and press no longer change the button.
            this._comboxShowType = type;
            #region 0928
            if (type == 1)
            {
                this.panelExt_Search.BackColor = Color.FromArgb(26, 29, 41);
                this.txtContent.BackColor = Color.FromArgb(26, 29, 41);
                this.pnlBtnBack.BackColor = Color.FromArgb(26, 29, 41);
                this.pbxSearch.BackColor = Color.FromArgb(26, 29, 41);
                _pbxSearchNormal = Resource.dropdown2;
                _pbxSearchOn = Resource.dropdown2;
                _pbxSearchDown = Resource.dropdown2;
                _pbxSearchInputNormal = Resource.dropdown2;
                this.pbxSearch.BackgroundImage = _pbxSearchNormal;
                this.pbxSearch.BackgroundImageLayout = ImageLayout.Center;

                this._textForeColr = Color.FromArgb(221, 224, 244);
                this._listTextForeColr = Color.FromArgb(221, 224, 244);
                this.txtContent.ForeColor = this._textForeColr;
                this.pnlTop.BackColor = Color.FromArgb(78, 82, 129);
            }
            #endregion
            #region 梦幻白
            // The white theme keeps the caller's button images and only shows the normal one
            // again.
            if (type == 0)
            {
                this.panelExt_Search.BackColor = Color.White;
                this.txtContent.BackColor = Color.White;
                this.pnlBtnBack.BackColor = Color.White;
                this.pbxSearch.BackColor = Color.White;
                pbxSearch.BackgroundImage = _pbxSearchNormal;
                pbxSearch.BackgroundImageLayout = ImageLayout.Center;

                this._textForeColr = Color.Black;
                this._listTextForeColr = Color.Black;
                this.txtContent.ForeColor = this._textForeColr;
                this.pnlTop.BackColor = Color.FromArgb(26, 29, 41);
            }
            #endregion
            #region 调度台主界面、变更日志
            // Same text colors and button images as type 1, but on the colors given as HTML
            // strings, and pnlTop keeps its current background.
            if (type == 2)
            {

                this.panelExt_Search.BackColor = ColorTranslator.FromHtml("#4e5281");
                this.txtContent.BackColor = ColorTranslator.FromHtml("#4e5281");
                this.pnlBtnBack.BackColor = ColorTranslator.FromHtml("#4e5281");
                this.pbxSearch.BackColor = ColorTranslator.FromHtml("#4e5281");
                _pbxSearchNormal = Resource.dropdown2;
                _pbxSearchOn = Resource.dropdown2;
                _pbxSearchDown = Resource.dropdown2;
                _pbxSearchInputNormal = Resource.dropdown2;
                this.pbxSearch.BackgroundImage = _pbxSearchNormal;
                this.pbxSearch.BackgroundImageLayout = ImageLayout.Center;

                this._textForeColr = Color.FromArgb(221, 224, 244);
                this._listTextForeColr = Color.FromArgb(221, 224, 244);
                this.txtContent.ForeColor = this._textForeColr;
            }
            #endregion
            #region 隐藏显示按钮
            // With the button hidden, the list opens only by typing or by the Down key.
            if (type == 3)
            {

                this.panelExt_Search.BackColor = Color.FromArgb(26, 29, 41);
                this.txtContent.BackColor = Color.FromArgb(26, 29, 41);
                this.pnlBtnBack.BackColor = Color.FromArgb(26, 29, 41);
                this.pbxSearch.Visible = false;

                this._textForeColr = Color.FromArgb(221, 224, 244);
                this._listTextForeColr = Color.FromArgb(221, 224, 244);
                this.txtContent.ForeColor = this._textForeColr;
                this.pnlTop.BackColor = Color.FromArgb(78, 82, 129);
            }
            #endregion
        }

        /// <summary>
        /// pnlListbody pads pListResult by one pixel on every side, so this back color shows as the
        /// list's border.
        /// </summary>
        public void SetListBorderColor(Color color)
        {
            this.pnlListbody.BackColor = color;
        }

        [Description("根据字符查找组Radio")]
        private void TELDAZA_QueryGroupRadioByNameID(string QueryStr)
        {
            try
            {
                this.resultDt = null;
                this.resultDt = new DataTable();
                this.resultDt.Columns.Add("ID", typeof(System.String));
                this.resultDt.Columns.Add("Alias", typeof(System.String));
                this.resultDt.Columns.Add("GroupType", typeof(System.String));
                for (int i = this.radioDt.Rows.Count - 1; i >= 0; i--)
                {
                    if (string.Empty.Equals(QueryStr.Trim().ToString()))
                    {
                        if (radioDt.Rows[i][0].ToString().Equals("0"))
                        {
                            DataRow dr = resultDt.NewRow();
                            dr[0] = radioDt.Rows[i][2].ToString();
                            dr[1] = radioDt.Rows[i][1].ToString();
                            dr[2] = "0";
                            resultDt.Rows.Add(dr);
                        }
                        else
                        {
                            DataRow dr = resultDt.NewRow();
                            dr[0] = radioDt.Rows[i][0].ToString();
                            dr[1] = radioDt.Rows[i][1].ToString();
                            dr[2] = "1";
                            resultDt.Rows.Add(dr);
                        }

                        continue;
                    }

                    if ((radioDt.Rows[i][0].ToString().IndexOf(QueryStr) >= 0) || (radioDt.Rows[i][1].ToString().IndexOf(QueryStr) >= 0) || (radioDt.Rows[i][2].ToString().IndexOf(QueryStr) >= 0))
                    {
                        if (radioDt.Rows[i][0].ToString().Equals("0"))
                        {
                            DataRow dr = resultDt.NewRow();
                            dr[0] = radioDt.Rows[i][2].ToString();
                            dr[1] = radioDt.Rows[i][1].ToString();
                            dr[2] = "0";
                            resultDt.Rows.Add(dr);
                        }
                        else
                        {
                            DataRow dr = resultDt.NewRow();
                            dr[0] = radioDt.Rows[i][0].ToString();
                            dr[1] = radioDt.Rows[i][1].ToString();
                            dr[2] = "1";
                            resultDt.Rows.Add(dr);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Rebuilds resultDt from showDataTable. A blank query copies every row; otherwise a row is
        /// kept when the query occurs anywhere in its column 0 or column 1 text, matching case. For
        /// example, "12" keeps both ID "1203" and name "Car(512)". Column 2 is copied when the
        /// source has more than two columns and is left empty otherwise. A null source throws
        /// inside the try and leaves resultDt as a new empty table.
        /// </summary>
        [Description("根据字符查找下列内容")]
        private void TELDAZA_QueryByNameID(string QueryStr)
        {
            try
            {
                this.resultDt = null;
                this.resultDt = new DataTable();
                this.resultDt.Columns.Add("ID", typeof(System.String));
                this.resultDt.Columns.Add("Alias", typeof(System.String));
                this.resultDt.Columns.Add("GroupType", typeof(System.String));
                foreach (DataRow n in this.showDataTable.Rows)
                {
                    // The blank test depends only on the query, so either every row takes the
                    // copy-all branch or none does.
                    if (string.Empty.Equals(QueryStr.Trim().ToString()))
                    {
                        DataRow dr = resultDt.NewRow();
                        dr[0] = n[0].ToString();
                        dr[1] = n[1].ToString();
                        if (this.showDataTable.Columns.Count > 2)
                        {
                            dr[2] = n[2].ToString();
                        }
                        else
                        {
                            dr[2] = string.Empty;
                        }

                        resultDt.Rows.Add(dr);
                        continue;
                    }

                    if ((n[0].ToString().IndexOf(QueryStr) >= 0) || (n[1].ToString().IndexOf(QueryStr) >= 0))
                    {
                        DataRow dr = resultDt.NewRow();
                        dr[0] = n[0].ToString();
                        dr[1] = n[1].ToString();
                        if (this.showDataTable.Columns.Count > 2)
                        {
                            dr[2] = n[2].ToString();
                        }
                        else
                        {
                            dr[2] = string.Empty;
                        }

                        resultDt.Rows.Add(dr);
                    }
                }
            }
            catch
            {

            }
        }

        #region Xml 数据解析
        /// <summary>
        /// 解析组成员为结点树
        /// </summary>
        /// <param name="xmlNode"></param>
        private void XmlNodeTreeNode(XmlNodeList xmlNode)
        {
            // Fills radioDt in two passes: the members of every RadioList first, then one row per
            // group element. The column that does not apply holds "0", GroupID for radios and
            // RadioID for groups, and TELDAZA_QueryGroupRadioByNameID relies on that.
            this.radioDt.Clear();
            //先把RadioID赋进去
            foreach (XmlNode tmpNode in xmlNode)
            {
                if (tmpNode.NodeType == XmlNodeType.Element)
                {
                    XmlElement xe = (XmlElement)tmpNode;
                    if (xe.SelectNodes("RadioList").Count > 0)
                    {
                        XmlNodeList memberList = xe.SelectNodes("RadioList").Item(0).ChildNodes;
                        foreach (XmlElement memberNode in memberList)
                        {
                            string id = memberNode.SelectNodes("RadioID").Item(0).InnerText;
                            string name = memberNode.SelectNodes("Alias").Item(0).InnerText;
                            DataRow mrow = this.radioDt.NewRow();
                            mrow[0] = "0";
                            mrow[1] = name;
                            mrow[2] = id;
                            this.radioDt.Rows.Add(mrow);
                        }
                    }
                }
            }

            //然后继续赋组ID
            foreach (XmlNode groupNode in xmlNode)
            {
                if (groupNode.NodeType == XmlNodeType.Element)
                {
                    XmlElement xe = (XmlElement)groupNode;

                    string id = xe.SelectNodes("GroupID").Item(0).InnerText.ToString();

                    string name = xe.SelectNodes("Alias").Item(0).InnerText.ToString();

                    DataRow grow = this.radioDt.NewRow();
                    grow[0] = id;
                    grow[1] = name;
                    grow[2] = "0";
                    this.radioDt.Rows.Add(grow);
                }
            }
        }
        #endregion
        /// <summary>
        /// 将结果data表绑定到list view
        /// </summary>
        /// <param name="resultDt">结果data表</param>
        private void getListViewMsg(DataTable resultDt)
        {
            try
            {
                if (resultDt.Rows.Count > 0)
                {
                    this.pListResult.Controls.Clear();
                    this.pListResult.AutoScroll = true;
                    if (resultDt.Rows.Count >= 7)
                    {
                        this.Size = new Size(this.Width, 169 + 25);
                        this._hight = 168;
                    }
                    else
                    {
                        this.Size = new Size(this.Width, (resultDt.Rows.Count * 24) + this._controlHeight + 2);
                        this._hight = (resultDt.Rows.Count * 24);
                    }
                    this.pListResult.BackColor = this.NodeColor;
                    this.pListResult.BorderStyle = BorderStyle.None;
                    int i = 0;

                    foreach (DataRow dr in resultDt.Rows)
                    {
                        // The counter stops at 100 while the loop still walks every row, so i ends
                        // as the smaller of the row count and 100.
                        if (i < 100)
                        {
                            Panel pitem = this.AddPanel(i);
                            this.pListResult.Controls.Add(pitem);
                            i++;
                        }
                    }
                    if (i == 0)
                    {
                        Panel pitem = new Panel();
                        pitem.Name = "PListItem" + i.ToString();
                        pitem.Location = new Point(pListResult.Location.X + 2, pListResult.Location.Y + i * 24);
                        pitem.Height = 24;
                        pitem.MouseClick -= new MouseEventHandler(this.pbxOnline_MouseClick);
                        pitem.MouseHover -= new EventHandler(this.pbxOnline_MouseHover);
                        pitem.MouseLeave -= new EventHandler(this.pbxOnline_MouseLeave);
                        pitem.MouseClick += new MouseEventHandler(this.pbxOnline_MouseClick);
                        pitem.MouseHover += new EventHandler(this.pbxOnline_MouseHover);
                        pitem.MouseLeave += new EventHandler(this.pbxOnline_MouseLeave);

                        Label label = new Label();
                        label.Name = "PListItemLabel";
                        label.Padding = new Padding(2);
                        label.Width = pListResult.Width;
                        label.ForeColor = this._listTextForeColr;
                        label.Text = string.Empty;


                        label.MouseClick -= new MouseEventHandler(this.pbxOnline_MouseClick);
                        label.MouseHover -= new EventHandler(this.pbxOnline_MouseHover);
                        label.MouseLeave -= new EventHandler(this.pbxOnline_MouseLeave);
                        label.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
                        label.MouseClick += new MouseEventHandler(this.pbxOnline_MouseClick);
                        label.MouseHover += new EventHandler(this.pbxOnline_MouseHover);
                        label.MouseLeave += new EventHandler(this.pbxOnline_MouseLeave);
                        label.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
                        label.Dock = DockStyle.Fill;
                        pitem.Controls.Add(label);
                        pitem.Dock = DockStyle.Top;
                        this.pListResult.Controls.Add(pitem);
                    }
                    // Each panel docks to the top, and the docked control added last is laid out
                    // outermost, so panel i - 1 appears first on screen. It gets the highlight
                    // color, and Tag 1 marks it as the keyboard selection that Up, Down and Enter
                    // work from.
                    if (i > 0)
                    {
                        int firstIndex = i - 1;
                        Panel pElement = (Panel)Controls.Find("PListItem" + firstIndex.ToString(), true)[0];
                        if (pElement != null)
                        {
                            this._firstPnl = pElement;
                            pElement.BackColor = Color.FromArgb(241, 189, 1);
                            pElement.Controls[0].ForeColor = Color.Black;
                            pElement.Tag = 1;
                        }
                        // Reaching 100 means rows may remain. Any running worker is aborted first,
                        // so only one thread appends panels, and the new worker starts at page 1,
                        // row 100.
                        if (i == 100)
                        {
                            try
                            {
                                if (this.getListViewThread != null && this.getListViewThread.ThreadState != System.Threading.ThreadState.Stopped)
                                {
                                    this.getListViewThread.Abort();
                                }
                            }
                            catch
                            {
                            }
                            getListViewThread = new Thread(getListViewByBackThread);
                            getListViewThread.Start(1);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Worker body. It builds panels from row page * 100 to the end and pauses 2 seconds before
        /// each block of 100 rows. Each panel is added through Invoke, which waits for the UI
        /// thread, so the captured i still holds this iteration's value inside the lambda. At rows
        /// 200, 300 and so on the highlight moves to the newest panel, which docking puts on top.
        /// </summary>
        private void getListViewByBackThread(object obj)
        {
            try
            {
                int j = int.Parse(obj.ToString());
                for (int i = j * 100; i < this.resultDt.Rows.Count; i++)
                {
                    if (i % 100 == 0)
                    {
                        Thread.Sleep(2 * 1000);
                    }
                    Panel pitem = this.AddPanel(i);
                    this.Invoke(new Action(() =>
                   {
                       this.pListResult.Controls.Add(pitem);
                       if (i % 100 == 0 && i > 100)
                       {
                           Panel pElement = (Panel)this.Controls.Find("PListItem" + i.ToString(), true)[0];
                           if (pElement != null)
                           {
                               foreach (Panel p in this.pListResult.Controls)
                               {
                                   if (p != pElement && p.Tag != null && p.Tag.Equals(1))
                                   {
                                       p.Tag = 0;
                                       // Substring(9) strips the nine-character "PListItem"
                                       // prefix. (n + 1) % 2 == 0 then picks the alternate stripe
                                       // for odd n, which matches how AddPanel paints rows.
                                       p.BackColor = ((int.Parse(p.Name.Substring(9, p.Name.Length - 9)) + 1) % 2 == 0) ? this._nodecolor2 : this._nodecolor;
                                       p.Controls[0].ForeColor = this._listTextForeColr;
                                   }
                               }
                               this._firstPnl = pElement;
                               pElement.BackColor = Color.FromArgb(241, 189, 1);
                               pElement.Controls[0].ForeColor = Color.Black;
                               pElement.Tag = 1;
                           }
                       }
                   }));
                }
                this.AbortThread();
            }
            catch
            {

            }
        }



        /// <summary>
        /// 组装panel
        /// </summary>
        /// <param name="j">结果表中的行号，也用作panel名称的编号</param>
        private Panel AddPanel(int j)
        {
            // Builds one 24-pixel row for resultDt row j: a Top-docked panel named PListItem plus
            // j, holding a filling label. The label carries the row: Name holds the column-1 text,
            // Tag the ID and AccessibleDescription the group type, and ChangeUIState reads all
            // three on a pick. j must be a valid row index or the first line throws.
            DataRow result = this.resultDt.Rows[j];
            var name = result[1].ToString();

            Panel pitem = new Panel();
            pitem.Name = "PListItem" + j.ToString();
            pitem.Location = new Point(pListResult.Location.X + 2, pListResult.Location.Y + j * 24);
            pitem.Height = 24;
            pitem.MouseClick -= new MouseEventHandler(this.pbxOnline_MouseClick);
            pitem.MouseHover -= new EventHandler(this.pbxOnline_MouseHover);
            pitem.MouseLeave -= new EventHandler(this.pbxOnline_MouseLeave);
            pitem.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.pbxOnline_MouseDoubleClick);
            pitem.BackColorChanged -= new System.EventHandler(this.pitem_BackColorChanged);
            pitem.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
            pitem.MouseClick += new MouseEventHandler(this.pbxOnline_MouseClick);
            pitem.MouseHover += new EventHandler(this.pbxOnline_MouseHover);
            pitem.MouseLeave += new EventHandler(this.pbxOnline_MouseLeave);
            pitem.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbxOnline_MouseDoubleClick);
            pitem.BackColorChanged += new System.EventHandler(this.pitem_BackColorChanged);
            pitem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
            if ((j + 1) % 2 == 0)
            {
                pitem.BackColor = this._nodecolor2;
            }
            Label label = new Label();
            label.Name = name;
            label.Top = 2;
            label.Font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
            label.Padding = new Padding(2);
            label.Width = pListResult.Width;
            label.ForeColor = this._listTextForeColr;
            // The ID is added in parentheses only while showDataTable is null. The loaders already
            // put "name(id)" into column 1.
            if (result[0] != null && !string.Empty.Equals(result[0].ToString()) && showDataTable == null)
            {
                label.Text = name + "(" + result[0].ToString() + ")";
            }
            else
            {
                label.Text = name;
            }
            label.Tag = result[0].ToString();
            label.AccessibleDescription = result[2].ToString();
            label.MouseClick -= new MouseEventHandler(this.pbxOnline_MouseClick);
            label.MouseHover -= new EventHandler(this.pbxOnline_MouseHover);
            label.MouseLeave -= new EventHandler(this.pbxOnline_MouseLeave);
            label.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.pbxOnline_MouseDoubleClick);
            label.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
            label.MouseClick += new MouseEventHandler(this.pbxOnline_MouseClick);
            label.MouseHover += new EventHandler(this.pbxOnline_MouseHover);
            label.MouseLeave += new EventHandler(this.pbxOnline_MouseLeave);
            label.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbxOnline_MouseDoubleClick);
            label.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pitem_MouseMove);
            label.Dock = DockStyle.Fill;
            pitem.Controls.Add(label);
            pitem.Dock = DockStyle.Top;
            return pitem;
        }
        /// <summary>
        /// Shows a name and records it as the current pick with the given tag. The text is set
        /// before _tempText, so the TextChanged raised by the first line still compares against the
        /// old pick. For that reason txtContent_Leave sets TreeDoubleClick around its call.
        /// </summary>
        public void SetTxtContent(string epname, string tag)
        {
            try
            {
                this.txtContent.Text = epname.ToString();
                this._tempText = this.txtContent.Text;
                this._returnSelectTag = tag;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Collapses to the text row and hides the list. The panels stay in pListResult until the
        /// next rebuild.
        /// </summary>
        public void CloseResultPnl()
        {
            this.Height = this._controlHeight;
            this.pListResult.Visible = false;
        }

        /// <summary>
        /// 设置检索框提示语言为红色
        /// </summary>
        /// <param name="strContent"></param>
        public void SetComboxRedText(string strContent, Color color)
        {
            // Shows hint text in the given color and ignores blank or whitespace-only text. The
            // color is remembered, so a later click on the box or the button clears the hint and
            // restores the normal text color.
            if (!strContent.Trim().Equals(string.Empty))
            {
                this.txtContent.Text = strContent;
                this.txtContent.ForeColor = color;
                _tipTextColor = color;
            }
        }
        private void setNotSelectStatus()
        {
            #region 设置焦点
            // While a hint is shown, the top color is left as it is. Otherwise it returns to the
            // unfocused color of theme 1 or 0, and other themes keep whatever color they have.
            if (this.txtContent.ForeColor != _tipTextColor)
            {
                if (this._comboxShowType == 1)
                {
                    this.pnlTop.BackColor = Color.FromArgb(78, 82, 129);
                }
                else if (this._comboxShowType == 0)
                {
                    this.pnlTop.BackColor = Color.FromArgb(26, 29, 41);
                }
            }
            #endregion
        }

        #region 鼠标的一些事件

        private void pitem_BackColorChanged(object sender, EventArgs e)
        {
        }

        #endregion

        private void pbxSearch_MouseLeave(object sender, EventArgs e)
        {
            this.pbxSearch.BackgroundImage = this._pbxSearchNormal;
        }

        /// <summary>
        /// MouseDown, MouseMove and MouseLeave swap the button picture between the down, hover and
        /// normal images.
        /// </summary>
        private void pbxSearch_MouseDown(object sender, MouseEventArgs e)
        {
            this.pbxSearch.BackgroundImage = this._pbxSearchDown;
        }

        private void pbxSearch_MouseMove(object sender, MouseEventArgs e)
        {
            this.pbxSearch.BackgroundImage = _pbxSearchOn;
        }
        /// <summary>
        /// Toggles the list: an open list just collapses. Otherwise it reloads showDataTable for
        /// DataType 0 to 7 and filters it. The box text is the query only when it differs from the
        /// last pick, so after a pick the button lists every row, not only the chosen one. Either
        /// way the box ends in normal text color, with the focused top color.
        /// </summary>
        private void pbxSearch_Click(object sender, EventArgs e)
        {
            try
            {
                AbortThread();
                // Raises the control's own Click, so subscribers to ComBoxControl.Click also learn
                // of button presses.
                this.OnClick(e);
                // A hint in _tipTextColor is cleared first so that it is never used as the query.
                if (txtContent.ForeColor == _tipTextColor)
                {
                    txtContent.Text = string.Empty;
                    txtContent.ForeColor = this._textForeColr;
                }
                // The list counts as open only while it is visible and the control is taller than
                // the text row.
                if (this.pListResult.Visible && this.Height > this._controlHeight)
                {
                    this.Height = this._controlHeight;
                    this.pListResult.Visible = false;
                }
                else
                {
                    this.pbxSearch.BackgroundImage = _pbxSearchDown;

                    this.pListResult.Visible = false;

                    string selectORQuery = string.Empty;

                    if (!this.txtContent.Text.Trim().Equals(this._tempText) && !this._treeDoubleClick)
                    {
                        selectORQuery = this.txtContent.Text.ToString().Trim();
                    }
                    if (this._dataType == 0)
                    {
                        this.showDataTable = this.GetRadioGroupList();
                    }
                    else if (this._dataType == 1)
                    {
                        this.showDataTable = this.GetGroupList();
                    }
                    else if (this._dataType == 2)
                    {
                        this.showDataTable = this.GetRadioList();
                    }
                    else if (this._dataType == 3)
                    {
                        this.showDataTable = this.GetGroupNameAndIDList();
                    }
                    else if (this._dataType == 4)
                    {
                        this.showDataTable = this.GetUserRadioGroupList();
                    }
                    else if (this._dataType == 5)
                    {
                        this.showDataTable = this.GetRadioListOnline();
                    }
                    else if (_dataType == 6)
                    {
                        this.showDataTable = this.GetUserRadioList();
                    }
                    else if (_dataType == 7)
                    {
                        this.showDataTable = this.GetUserMasterRadioList();
                    }
                    // A null or empty source leaves resultDt null. getListViewMsg then returns
                    // without building anything.
                    if (showDataTable != null && this.showDataTable.Rows.Count > 0)
                    {
                        this.TELDAZA_QueryByNameID(selectORQuery);
                    }
                    else
                    {
                        this.resultDt = null;
                    }
                    this.getListViewMsg(this.resultDt);
                    this.pListResult.Visible = true;
                    this.pListResult.Focus();
                    // The bar is fitted after the panels exist, because it copies pListResult's
                    // vertical scroll range.
                    this.InitcustomScrollbar1();
                    this.customScrollbar_panel.Value = pListResult.VerticalScroll.Value;
                }
                this.txtContent.ForeColor = this._textForeColr;
                pnlTop.BackColor = _pnlTopBorderColor;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists every user account, then every radio, then every group except the one whose radio
        /// ID equals 16777215. When there are no accounts, only EquipmentList.UserAccountInfo is
        /// listed in their place. Users and radios get type "0" and groups get "1", and columns 0
        /// and 1 hold the ID and "name(id)". Any exception returns null, which the callers treat
        /// like an empty table.
        /// </summary>
        private DataTable GetUserRadioGroupList()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("RadioName");
                dt.Columns.Add("Type");
                Dictionary<string, IUserAccount> userList = UserAccountList.GetIntance.GetUserAccountList();
                foreach (KeyValuePair<string, IUserAccount> item in userList)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = item.Value.GetUserName();
                    dr[1] = string.Format("{0}({1})", item.Value.GetDisplayName(), item.Value.GetUserName());
                    dr[2] = "0";
                    dt.Rows.Add(dr);
                }
                if (userList.Count <= 0)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = EquipmentList.GetIntance.UserAccountInfo.GetUserName();
                    dr[1] = string.Format("{0}({1})", EquipmentList.GetIntance.UserAccountInfo.GetDisplayName(), EquipmentList.GetIntance.UserAccountInfo.GetUserName());
                    dr[2] = "0";
                    dt.Rows.Add(dr);
                }
                Dictionary<string, IDMRRadio> radioList = EquipmentList.GetIntance.GetRadioList();
                foreach (KeyValuePair<string, IDMRRadio> item in radioList)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = item.Value.GetRadioID();
                    dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                    dr[2] = "0";
                    dt.Rows.Add(dr);
                }
                Dictionary<string, IDMRGroup> list = EquipmentList.GetIntance.GetGroupList();
                foreach (KeyValuePair<string, IDMRGroup> item in list)
                {
                    if (item.Value.GetRadioID().Equals(16777215))
                    {
                        continue;
                    }
                    DataRow dr = dt.NewRow();
                    dr[0] = item.Value.GetRadioID();
                    dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                    dr[2] = "1";
                    dt.Rows.Add(dr);
                }
                // ID and Type are string columns, because Add without a type makes a string
                // column. The sort is therefore textual: Type puts "0" before "1", and ID desc
                // orders "9", "10", "1". ToTable copies the rows in that order.
                dt.DefaultView.Sort = "Type,ID desc";
                dt = dt.DefaultView.ToTable();
                return dt;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// The same users-then-radios table as GetUserRadioGroupList, without groups, and with a
        /// first row "Server" whose ID and type are -1. It has no try, so an exception from the
        /// singletons reaches the caller's catch.
        /// </summary>
        private DataTable GetUserRadioList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            DataRow dr = dt.NewRow();
            dr[0] = -1;
            dr[1] = "Server";
            dr[2] = "-1";
            dt.Rows.Add(dr);

            Dictionary<string, IUserAccount> userList = UserAccountList.GetIntance.GetUserAccountList();
            foreach (KeyValuePair<string, IUserAccount> item in userList)
            {
                DataRow dr1 = dt.NewRow();
                dr1[0] = item.Value.GetUserName();
                dr1[1] = string.Format("{0}({1})", item.Value.GetDisplayName(), item.Value.GetUserName());
                dr1[2] = "0";
                dt.Rows.Add(dr1);
            }
            if (userList.Count <= 0)
            {
                DataRow dr1 = dt.NewRow();
                dr1[0] = EquipmentList.GetIntance.UserAccountInfo.GetUserName();
                dr1[1] = string.Format("{0}({1})", EquipmentList.GetIntance.UserAccountInfo.GetDisplayName(), EquipmentList.GetIntance.UserAccountInfo.GetUserName());
                dr1[2] = "0";
                dt.Rows.Add(dr1);
            }
            Dictionary<string, IDMRRadio> radioList = EquipmentList.GetIntance.GetRadioList();
            foreach (KeyValuePair<string, IDMRRadio> item in radioList)
            {
                DataRow dr1 = dt.NewRow();
                dr1[0] = item.Value.GetRadioID();
                dr1[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr1[2] = "0";
                dt.Rows.Add(dr1);
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }

        /// <summary>
        /// Lists users (or the single-account fallback), then every entry of GetDigitMaster, then
        /// every radio, all with type "0".
        /// </summary>
        private DataTable GetUserMasterRadioList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            Dictionary<string, IUserAccount> userList = UserAccountList.GetIntance.GetUserAccountList();
            foreach (KeyValuePair<string, IUserAccount> item in userList)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetUserName();
                dr[1] = string.Format("{0}({1})", item.Value.GetDisplayName(), item.Value.GetUserName());
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            if (userList.Count <= 0)
            {
                DataRow dr = dt.NewRow();
                dr[0] = EquipmentList.GetIntance.UserAccountInfo.GetUserName();
                dr[1] = string.Format("{0}({1})", EquipmentList.GetIntance.UserAccountInfo.GetDisplayName(), EquipmentList.GetIntance.UserAccountInfo.GetUserName());
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            Dictionary<string, IDMRDigitMaster> digitmasterlist = EquipmentList.GetIntance.GetDigitMaster();
            foreach (KeyValuePair<string, IDMRDigitMaster> item in digitmasterlist)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetRadioID();
                dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            Dictionary<string, IDMRRadio> list = EquipmentList.GetIntance.GetRadioList();
            foreach (KeyValuePair<string, IDMRRadio> item in list)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetRadioID();
                dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }

        /// <summary>
        /// Keeps only radios whose "Online" status is 1 and for which GetHasTms returns true.
        /// </summary>
        private DataTable GetRadioListOnline()
        {
            Dictionary<string, IDMRRadio> list = EquipmentList.GetIntance.GetRadioList();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            foreach (KeyValuePair<string, IDMRRadio> item in list)
            {
                if (item.Value.GetStatus("Online") == 1 && item.Value.GetHasTms())
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = item.Value.GetRadioID();
                    dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                    dr[2] = "0";
                    dt.Rows.Add(dr);
                }
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }
        /// <summary>
        /// Keeps every radio except those with RadioType 1.
        /// </summary>
        private DataTable GetRadioList()
        {
            Dictionary<string, IDMRRadio> list = EquipmentList.GetIntance.GetRadioList();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            foreach (KeyValuePair<string, IDMRRadio> item in list)
            {
                if (item.Value.RadioType != 1)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = item.Value.GetRadioID();
                    dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                    dr[2] = "0";
                    dt.Rows.Add(dr);
                }
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }
        /// <summary>
        /// Lists all radios as type "0" and all groups as type "1", except the group whose radio ID
        /// is 16777215.
        /// </summary>
        private DataTable GetRadioGroupList()
        {
            Dictionary<string, IDMRRadio> list = EquipmentList.GetIntance.GetRadioList();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            foreach (KeyValuePair<string, IDMRRadio> item in list)
            {
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetRadioID();
                dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr[2] = "0";
                dt.Rows.Add(dr);
            }
            Dictionary<string, IDMRGroup> list2 = EquipmentList.GetIntance.GetGroupList();
            foreach (KeyValuePair<string, IDMRGroup> item in list2)
            {
                if (item.Value.GetRadioID().Equals(16777215))
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetRadioID();
                dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr[2] = "1";
                dt.Rows.Add(dr);
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }
        /// <summary>
        /// Lists groups only, as type "1", with the same 16777215 exclusion as the other group
        /// loaders.
        /// </summary>
        private DataTable GetGroupNameAndIDList()
        {
            Dictionary<string, IDMRRadio> list = EquipmentList.GetIntance.GetRadioList();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("RadioName");
            dt.Columns.Add("Type");
            Dictionary<string, IDMRGroup> list2 = EquipmentList.GetIntance.GetGroupList();
            foreach (KeyValuePair<string, IDMRGroup> item in list2)
            {
                if (item.Value.GetRadioID().Equals(16777215))
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetRadioID();
                dr[1] = string.Format("{0}({1})", item.Value.GetEquipmentName(), item.Value.GetRadioID());
                dr[2] = "1";
                dt.Rows.Add(dr);
            }
            dt.DefaultView.Sort = "Type,ID desc";
            dt = dt.DefaultView.ToTable();
            return dt;
        }
        /// <summary>
        /// Has two columns only, the group GUID as ID and the plain name, with no type column.
        /// Picks from this list carry an empty group type, so UCEquipmentTree_SearchObjResultEvent
        /// stores just the text and ReturnSelectTag.
        /// </summary>
        private DataTable GetGroupList()
        {
            Dictionary<string, IDMRGroup> list = EquipmentList.GetIntance.GetGroupList();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(System.String));
            dt.Columns.Add("Alias", typeof(System.String));
            foreach (KeyValuePair<string, IDMRGroup> item in list)
            {
                if (item.Value.GetRadioID().Equals(16777215))
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr[0] = item.Value.GetEquipmentGUID();
                dr[1] = item.Value.GetEquipmentName();
                dt.Rows.Add(dr);
            }
            return dt;
        }
        private void pnlList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Height = this._controlHeight;
            this.pListResult.Visible = false;
            this.txtContent.Focus();
        }

        /// <summary>
        /// Runs when the cursor leaves a row. A label gets its stripe color back from its panel
        /// number; for example, PListItem3 gives (3 + 1) % 2 == 0 and so _nodecolor2, while a panel
        /// gets _nodecolor. The list then collapses if a point 16 pixels above the cursor, in this
        /// control's coordinates, lies outside pListResult's client rectangle. With the bar
        /// visible, that point also moves 10 pixels left.
        /// </summary>
        private void pbxOnline_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                string n = sender.GetType().FullName;
                switch (n)
                {
                    case "System.Windows.Forms.Label":
                        Panel p = (Panel)((Label)sender).Parent;
                        string num = p.Name.Substring(9, p.Name.Length - 9);

                        if ((int.Parse(num) + 1) % 2 == 0)
                        {
                            ((Label)sender).BackColor = this._nodecolor2;
                        }
                        else
                        {
                            ((Label)sender).BackColor = this._nodecolor;
                        }
                        // The hosting parent's Tag is set to 0 here and to 1 in pitem_MouseMove
                        // while a row label is hovered.
                        this.Parent.Tag = 0;
                        (((Label)sender)).ForeColor = this._listTextForeColr;
                        // Leaving any row other than the first panel also returns the first
                        // panel's text to the list color.
                        if (this._firstPnl != p)
                        {
                            this._firstPnl.Controls[0].ForeColor = this._listTextForeColr;
                        }
                        break;
                    case "System.Windows.Forms.Panel":
                        (sender as Panel).BackColor = this._nodecolor;
                        break;
                }

                this.ChangeUIState(sender, EventType.Normal);
                Point pt = Cursor.Position;
                Point pb = new Point(pt.X, Cursor.Position.Y - 16);
                if (this.customScrollbar_panel.Visible)
                {
                    Point pRelative = this.PointToClient(pb);
                    pb = new Point(pRelative.X - 10, this.PointToClient(pb).Y);
                    if (!this.pListResult.ClientRectangle.Contains(pb))
                    {
                        this.Height = this._controlHeight;
                        this.pListResult.Visible = false;
                        if (!txtContent.Focused)
                        {
                            setNotSelectStatus();
                        }
                    }
                }
                else
                {
                    if (!this.pListResult.ClientRectangle.Contains(this.PointToClient(pb)))
                    {
                        this.Height = this._controlHeight;
                        this.pListResult.Visible = false;
                        if (!txtContent.Focused)
                        {
                            setNotSelectStatus();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hover highlighting on a label. It resets every row's text color and gives any Tag 1
        /// panel its stripe color back while keeping its Tag. Then it paints the hovered label in
        /// the highlight color with black text. Because Tag stays on the keyboard row, Up, Down and
        /// Enter continue from that row, not from the hovered one.
        /// </summary>
        private void pitem_MouseMove(object sender, EventArgs e)
        {
            try
            {
                string contrlType = sender.GetType().FullName;
                switch (contrlType)
                {
                    case "System.Windows.Forms.Label":
                        foreach (Panel item in this.pListResult.Controls)
                        {
                            item.Controls[0].ForeColor = this._listTextForeColr;
                        }
                        foreach (Panel item in this.pListResult.Controls)
                        {
                            if (item.Tag != null && item.Tag.Equals(1))
                            {
                                string num = item.Name.Substring(9, item.Name.Length - 9);
                                if ((int.Parse(num) + 1) % 2 == 0)
                                {
                                    item.BackColor = this._nodecolor2;
                                }
                                else
                                {
                                    item.BackColor = this._nodecolor;
                                }
                            }
                        }
                        (sender as Label).BackColor = Color.FromArgb(241, 189, 1);
                        (sender as Label).ForeColor = Color.Black;
                        this.Parent.Tag = 1;
                        break;
                    case "System.Windows.Forms.Panel":
                        (sender as Panel).BackColor = Color.FromArgb(241, 189, 1);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes MouseOn to ChangeUIState, which takes no action for it.
        /// </summary>
        private void pbxOnline_MouseHover(object sender, EventArgs e)
        {
            this.ChangeUIState(sender, EventType.MouseOn);
        }

        /// <summary>
        /// Picks a row. It stops the worker so no panels arrive after the pick, raises the
        /// selection through ChangeUIState, collapses the control, and moves the caret to the end
        /// of the trimmed text.
        /// </summary>
        private void pbxOnline_MouseClick(object sender, MouseEventArgs e)
        {
            AbortThread();
            this.ChangeUIState(sender, EventType.MouseClick);
            this.Height = this._controlHeight;
            this.pListResult.Visible = false;
            this.txtContent.Focus();
            this.txtContent.Select(this.txtContent.Text.Trim().Length, 1);
        }

        /// <summary>
        /// Only collapses and refocuses; the pick itself comes from the MouseClick that fires
        /// alongside.
        /// </summary>
        private void pbxOnline_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Height = this._controlHeight;
            this.pListResult.Visible = false;
            this.txtContent.Focus();
        }

        /// <summary>
        /// 响应各种鼠标的事件
        /// </summary>
        /// <param name="obj">发送者</param>
        /// <param name="etype">事件枚举类型</param>
        private void ChangeUIState(object obj, EventType etype)
        {
            try
            {
                string controlType = obj.GetType().FullName;
                string fileName = "";

                switch (controlType)
                {
                    case "System.Windows.Forms.Label":
                        {
                            fileName = ((Label)obj).Name;

                            switch (etype)
                            {
                                case EventType.Normal: { }
                                    break;
                                case EventType.MouseClick:
                                    {
                                        if (SearchObjResultEvent != null && ((Label)obj).Tag != null)
                                        {
                                            this._tempText = fileName;
                                            SearchObjResultEvent(fileName, ((Label)obj).Tag.ToString(), ((Label)obj).AccessibleDescription);
                                        }
                                    }
                                    break;
                                case EventType.MouseOn: { }
                                    break;
                                default: { }
                                    break;
                            }
                        }
                        break;
                    default: { }
                        break;
                }
            }
            catch
            {
            }
        }



        #region 检索搜索框控件 UCEquipmentTree中的委托调用
        /// <summary>
        /// 检索搜索框控件 UCEquipmentTree中的委托调用
        /// </summary>
        /// <param name="epname"></param>
        /// <param name="epid"></param>
        /// <param name="groupType"></param>
        public delegate void SearchObjResulttHandler(string epname, string epid, string groupType);
        /// <summary>
        /// Writes the picked name into the box. With a source table it stores the pick by DataType:
        /// 0, 4, 6 and 7 keep the ID as text plus the parsed type; 2 also parses SendToRadioID; 188
        /// keeps only the ID; 189 keeps the group-type text as SelectID; other types set only the
        /// numeric fields. An empty group type skips all of this. A value uint.Parse rejects, such
        /// as "-1", throws and leaves the fields set so far.
        /// </summary>
        private void UCEquipmentTree_SearchObjResultEvent(string epname, string epid, string groupType)
        {
            try
            {
                // _tempText is set again before Text, so the TextChanged raised by the next line
                // sees matching text and starts no search.
                this._tempText = epname.ToString();
                this.txtContent.Text = epname.ToString();
                if (this.showDataTable != null && this.showDataTable.Rows.Count > 0)
                {
                    this._returnSelectTag = epid;
                    if (!groupType.Equals(string.Empty))
                    {
                        if (_dataType == 4 || _dataType == 6 || _dataType == 0 || _dataType == 7)
                        {
                            this._selectTargetID = epid;
                            this._sendGroupType = uint.Parse(groupType);
                        }
                        else if (_dataType == 2)
                        {
                            _sendToRadioID = uint.Parse(epid);
                            _selectTargetID = epid;
                            this._sendGroupType = uint.Parse(groupType);
                        }
                        else if (_dataType == 188)
                        {
                            this._selectTargetID = epid;
                        }
                        else if (_dataType == 189)
                        {
                            this._selectTargetID = groupType;
                        }
                        else
                        {
                            this._sendToRadioID = uint.Parse(epid);
                            this._sendGroupType = uint.Parse(groupType);
                        }
                    }
                }
                else
                {
                    // Without a source table, all three fields are set and both numbers are
                    // parsed.
                    this._selectTargetID = epid;
                    this._sendToRadioID = uint.Parse(epid);
                    this._sendGroupType = uint.Parse(groupType);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 滚动条控件
        /// <summary>
        /// 实例化滚动条
        /// </summary>
        public void InitcustomScrollbar1()
        {
            // Wires the scroll events again without duplicates and fits the custom bar to the
            // list. Its x is the list width minus 17, its y is ControlHeight, and its height is
            // _hight + 1, with range and page size copied from pListResult. It is visible only
            // when _hight is at least 162, which in practice means the 168-pixel case of seven or
            // more rows; six rows give 144.
            try
            {
                this.customScrollbar_panel.BringToFront();
                this.customScrollbar_panel.Scroll -= new System.EventHandler(this.customScrollbar1_Scroll);
                this.pListResult.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
                this.customScrollbar_panel.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);

                this.customScrollbar_panel.Scroll += new System.EventHandler(this.customScrollbar1_Scroll);
                this.pListResult.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);
                this.customScrollbar_panel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.CoboxSample_MouseWheel);

                Point pt = new Point(this.pListResult.Width - 17, _controlHeight);

                this.customScrollbar_panel.Location = pt;
                this.customScrollbar_panel.Width = 18;
                this.customScrollbar_panel.Height = _hight + 1;
                this.customScrollbar_panel.Minimum = 0;
                this.customScrollbar_panel.Maximum = this.pListResult.VerticalScroll.Maximum;
                this.customScrollbar_panel.LargeChange = this.pListResult.VerticalScroll.LargeChange;
                if (_hight >= 154 + 8)
                {
                    this.customScrollbar_panel.Visible = true;
                }
                else
                {
                    this.customScrollbar_panel.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scrolls the list to the bar's value. AutoScrollPosition takes a positive offset.
        /// </summary>
        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            this.pListResult.AutoScrollPosition = new Point(0, customScrollbar_panel.Value);
        }
        #endregion
        /// <summary>
        /// A wheel step moves the scroll value against e.Delta, so a positive Delta scrolls up. The
        /// bar is then set to the value the panel reports afterward, so both stay in step.
        /// </summary>
        public void CoboxSample_MouseWheel(object sender, MouseEventArgs e)
        {
            InitcustomScrollbar1();
            this.pListResult.AutoScrollPosition = new Point(0, this.pListResult.VerticalScroll.Value - e.Delta);
            this.customScrollbar_panel.Value = pListResult.VerticalScroll.Value;
        }

        /// <summary>
        /// Calls Abort on the worker if one was ever created, and catches any exception from that
        /// call.
        /// </summary>
        private void AbortThread()
        {
            try
            {
                if (this.getListViewThread != null)
                {
                    this.getListViewThread.Abort();
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// The outside textChangeClick handlers run first. Blank text clears the pick, with
        /// SendToRadioID 0, and closes the list. Text differing from the last pick, with
        /// TreeDoubleClick false, clears the pick with SendToRadioID uint.MaxValue, reloads the
        /// source for DataType 0 to 7, filters by the trimmed text, and opens the list when
        /// anything matches. Text equal to the last pick, as written after one, changes nothing.
        /// </summary>
        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                AbortThread();
                if (this.textChangeClick != null)
                {
                    this.textChangeClick(sender, e);
                }
                if (this.txtContent.Text.Trim().Equals(string.Empty))
                {
                    this._returnSelectTag = string.Empty;
                    this._sendToRadioID = 0;
                    this._selectTargetID = string.Empty;
                    this.Height = this._controlHeight;
                    this.pListResult.Visible = false;
                }
                else if (!this.txtContent.Text.Trim().Equals(this._tempText) && !this._treeDoubleClick)
                {
                    this._returnSelectTag = string.Empty;
                    this._sendToRadioID = uint.MaxValue;
                    this._selectTargetID = string.Empty;
                    this.Height = this._controlHeight;
                    this.pListResult.Visible = false;

                    string selectORQuery = this.txtContent.Text.ToString().Trim();
                    if (this._dataType == 0)
                    {
                        this.showDataTable = this.GetRadioGroupList();
                    }
                    else if (this._dataType == 1)
                    {
                        this.showDataTable = this.GetGroupList();
                    }
                    else if (this._dataType == 2)
                    {
                        this.showDataTable = this.GetRadioList();
                    }
                    else if (this._dataType == 3)
                    {
                        this.showDataTable = this.GetGroupNameAndIDList();
                    }
                    else if (this._dataType == 4)
                    {
                        this.showDataTable = this.GetUserRadioGroupList();
                    }
                    else if (this._dataType == 5)
                    {
                        this.showDataTable = this.GetRadioListOnline();
                    }
                    else if (_dataType == 6)
                    {
                        this.showDataTable = this.GetUserRadioList();
                    }
                    else if (_dataType == 7)
                    {
                        this.showDataTable = this.GetUserMasterRadioList();
                    }

                    if (showDataTable != null && this.showDataTable.Rows.Count > 0)
                    {
                        this.TELDAZA_QueryByNameID(selectORQuery);
                    }
                    else
                    {
                        this.resultDt = null;
                    }
                    // A null resultDt, left by an empty source, throws here and is caught, so the
                    // list stays closed.
                    if (this.resultDt.Rows.Count > 0)
                    {
                        this.getListViewMsg(this.resultDt);
                        this.InitcustomScrollbar1();
                        this.customScrollbar_panel.Value = pListResult.VerticalScroll.Value;
                        this.pListResult.Visible = true;
                    }
                    else
                    {
                        this._returnSelectTag = string.Empty;
                        this._sendToRadioID = uint.MaxValue;
                        this._selectTargetID = string.Empty;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking the box closes the list, clears a hint and shows the focused top color; it does
        /// not open the list.
        /// </summary>
        private void txtContent_Click(object sender, EventArgs e)
        {
            this.CloseResultPnl();
            if (txtContent.ForeColor == _tipTextColor)
            {
                txtContent.Text = string.Empty;
                txtContent.ForeColor = this._textForeColr;
            }
            pnlTop.BackColor = _pnlTopBorderColor;
        }

        /// <summary>
        /// Attached to the control's own MouseLeave. After a 20 ms pause on the UI thread, it tests
        /// a point 16 pixels above the cursor, in this control's coordinates, against pListResult's
        /// client rectangle and collapses when the point is outside. The unfocused top color comes
        /// back only if the box has no focus.
        /// </summary>
        private void pitem_MouseLeave(object sender, EventArgs e)
        {
            System.Threading.Thread.Sleep(20);
            Point pt = Cursor.Position;
            Point pb = new Point(pt.X, Cursor.Position.Y - 16);
            if (!this.pListResult.ClientRectangle.Contains(this.PointToClient(pb)))
            {
                this.Height = this._controlHeight;
                this.pListResult.Visible = false;
                if (!txtContent.Focused)
                {
                    this.setNotSelectStatus();
                }
            }
        }

        /// <summary>
        /// Collapses once the cursor is outside the whole control, and resets the top color whether
        /// or not the box has focus.
        /// </summary>
        private void btnSearch_MouseLeave(object sender, EventArgs e)
        {
            System.Threading.Thread.Sleep(20);
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                this.Height = this._controlHeight;
                this.pListResult.Visible = false;
                this.setNotSelectStatus();
            }
        }

        /// <summary>
        /// Leaving the scrollbar collapses the list only when both tests fail: the shifted point is
        /// outside the list, and the cursor is outside the control.
        /// </summary>
        private void scroll_MouseLeave(object sender, EventArgs e)
        {
            System.Threading.Thread.Sleep(20);

            Point pt = Cursor.Position;
            Point pb = new Point(pt.X, Cursor.Position.Y - 16);
            if (!this.pListResult.ClientRectangle.Contains(this.PointToClient(pb)))
            {
                if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
                {
                    this.Height = this._controlHeight;
                    this.pListResult.Visible = false;
                    if (!txtContent.Focused)
                    {
                        this.setNotSelectStatus();
                    }
                }
            }
        }

        /// <summary>
        /// A focus loss with the cursor still over the control keeps the list, so a click on a row
        /// can finish.
        /// </summary>
        private void txtContent_LostFocus(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                this.Height = this._controlHeight;
                this.pListResult.Visible = false;
            }
        }
        #region 获得检索框的焦点
        /// <summary>
        /// 给txt添加键盘检索方法
        /// </summary>
        public event EventHandler<EventArgs> enterClick;
        /// <summary>
        /// 给搜索条件改变时候添加其他操作
        /// </summary>
        public event EventHandler<EventArgs> textChangeClick;
        /// <summary>
        /// Raised by ChangeUIState with the row text, its ID and its group type. The control's own
        /// handler, attached in the constructor, runs first.
        /// </summary>
        public event ComBoxControl.SearchObjResulttHandler SearchObjResultEvent;
        /// <summary>
        /// Panel highlighted when the list was built, or when the worker last moved the highlight.
        /// pbxOnline_MouseLeave resets its text color.
        /// </summary>
        private Panel _firstPnl;
        /// <summary>
        /// Keyboard control of the list. Down and Up move the Tag 1 highlight one panel toward the
        /// lower or higher number, which because of the docking order is one row down or up on
        /// screen. While the list scrolls they also shift the custom bar by one 24-pixel row. Down
        /// with the list closed opens it, as the button does. Enter picks the highlighted row and
        /// then raises enterClick.
        /// </summary>
        private void txtContent_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                string selectNumber = string.Empty;
                if (e.KeyCode == Keys.Down)
                {
                    if (pListResult.Visible)
                    {
                        selectNumber = string.Empty;
                        foreach (Panel p in pListResult.Controls)
                        {
                            if (p.Tag != null && p.Tag.Equals(1))
                            {
                                selectNumber = p.Name.Substring(9, p.Name.Length - 9);
                                // For example, with PListItem5 highlighted, Down highlights
                                // PListItem4; at PListItem0 nothing moves.
                                int nextSelectNumber = int.Parse(selectNumber) - 1;
                                if (nextSelectNumber >= 0)
                                {
                                    Panel pElement = (Panel)Controls.Find("PListItem" + nextSelectNumber.ToString(), true)[0];
                                    if (pElement != null)
                                    {
                                        foreach (Panel item in this.pListResult.Controls)
                                        {
                                            item.Controls[0].ForeColor = this._listTextForeColr;
                                        }
                                        pElement.BackColor = Color.FromArgb(241, 189, 1);
                                        pElement.Controls[0].ForeColor = Color.Black;
                                        pElement.Tag = 1;
                                        if (((int.Parse(selectNumber) + 1) % 2) == 0)
                                        {
                                            p.BackColor = this._nodecolor2;
                                        }
                                        else
                                        {
                                            p.BackColor = this._nodecolor;
                                        }
                                        p.Tag = 0;

                                        if (pListResult.VerticalScroll.Visible)
                                        {
                                            this.customScrollbar_panel.Value = this.customScrollbar_panel.Value + 24;
                                            this.pListResult.AutoScrollPosition = new Point(0, customScrollbar_panel.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Uses the same query rule as pbxSearch_Click, but here an empty source
                        // leaves resultDt from the previous query in place.
                        string selectORQuery = string.Empty;

                        if (!this.txtContent.Text.Trim().Equals(this._tempText) && !this._treeDoubleClick)
                        {
                            selectORQuery = this.txtContent.Text.ToString().Trim();
                        }

                        if (this._dataType == 0)
                        {
                            this.showDataTable = this.GetRadioGroupList();
                        }
                        else if (this._dataType == 1)
                        {
                            this.showDataTable = this.GetGroupList();
                        }
                        else if (this._dataType == 2)
                        {
                            this.showDataTable = this.GetRadioList();
                        }
                        else if (this._dataType == 3)
                        {
                            this.showDataTable = this.GetGroupNameAndIDList();
                        }
                        else if (this._dataType == 4)
                        {
                            this.showDataTable = this.GetUserRadioGroupList();
                        }
                        else if (this._dataType == 5)
                        {
                            this.showDataTable = this.GetRadioListOnline();
                        }
                        else if (_dataType == 6)
                        {
                            this.showDataTable = this.GetUserRadioList();
                        }
                        else if (_dataType == 7)
                        {
                            this.showDataTable = this.GetUserMasterRadioList();
                        }

                        if (showDataTable != null && this.showDataTable.Rows.Count > 0)
                        {
                            this.TELDAZA_QueryByNameID(selectORQuery);
                        }

                        this.getListViewMsg(this.resultDt);
                        this.InitcustomScrollbar1();
                        this.customScrollbar_panel.Value = pListResult.VerticalScroll.Value;
                        this.pListResult.Visible = true;
                        this.txtContent.Focus();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (pListResult.Visible)
                    {
                        selectNumber = string.Empty;
                        Panel pItem = null, pElement = null;
                        // Up records the move and applies it after the loop. Applying it inside
                        // the loop would let the loop reach the newly tagged higher panel and move
                        // again.
                        foreach (Panel p in pListResult.Controls)
                        {
                            if (p.Tag != null && p.Tag.Equals(1))
                            {
                                selectNumber = p.Name.Substring(9, p.Name.Length - 9);

                                int nextSelectNumber = int.Parse(selectNumber) + 1;

                                // Up stops at the highest panel built, since the next number must
                                // be below the panel count.
                                if (nextSelectNumber < pListResult.Controls.Count)
                                {
                                    pElement = (Panel)Controls.Find("PListItem" + nextSelectNumber.ToString(), true)[0];
                                    if (pElement != null)
                                    {
                                        pItem = p;
                                    }
                                }
                            }
                        }

                        if (pItem != null && pElement != null)
                        {
                            foreach (Panel item in this.pListResult.Controls)
                            {
                                item.Controls[0].ForeColor = this._listTextForeColr;
                            }
                            pElement.BackColor = Color.FromArgb(241, 189, 1);
                            pElement.Controls[0].ForeColor = Color.Black;
                            pElement.Tag = 1;
                            if (((int.Parse(selectNumber) + 1) % 2) == 0)
                            {
                                pItem.BackColor = this._nodecolor2;
                            }
                            else
                            {
                                pItem.BackColor = this._nodecolor;
                            }
                            pItem.Tag = 0;
                            if (pListResult.VerticalScroll.Visible)
                            {
                                this.customScrollbar_panel.Value = this.customScrollbar_panel.Value - 24;
                                this.pListResult.AutoScrollPosition = new Point(0, customScrollbar_panel.Value);
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    if (pListResult.Visible)
                    {
                        // Picks the Tag 1 row exactly as a mouse click would, through
                        // ChangeUIState.
                        foreach (Panel item in pListResult.Controls)
                        {
                            if (item.Tag != null && item.Tag.Equals(1))
                            {
                                this.AbortThread();

                                Label sender2 = (Label)item.Controls[0];
                                this.ChangeUIState(sender2, EventType.MouseClick);
                                this.pListResult.Visible = false;
                                this.Height = this._controlHeight;
                                this.txtContent.Focus();
                            }
                        }
                    }
                    // enterClick fires on every Enter, whether or not the list was open or a row
                    // was picked.
                    if (this.enterClick != null)
                        this.enterClick(sender, e);
                }

            }
            catch
            {

            }
        }


        /// <summary>
        /// Unless DataType is 254, the trimmed text is matched against the source when the box is
        /// left. When exactly one row matches and its column-1 text differs from what was typed,
        /// the box is completed to that row and the selection fields are filled from it. For
        /// example, "512" against the single row "Car(512)" completes to "Car(512)". An exact match
        /// changes nothing.
        /// </summary>
        private void txtContent_Leave(object sender, EventArgs e)
        {

            try
            {
                this.setNotSelectStatus();
                if (_dataType != 254)
                {
                    string epname = this.txtContent.Text.ToString().Trim();
                    if (epname != string.Empty)
                    {
                        if (this.showDataTable != null && this.showDataTable.Rows.Count > 0)
                        {
                            this.TELDAZA_QueryByNameID(epname);
                        }
                        if (this.resultDt.Rows.Count == 1)
                        {
                            foreach (DataRow item in resultDt.Rows)
                            {
                                if (!epname.Equals((item[1].ToString())))
                                {
                                    // TreeDoubleClick is true only around SetTxtContent, so the
                                    // TextChanged it raises starts no search and does not reopen
                                    // the list.
                                    this.TreeDoubleClick = true;
                                    this.SetTxtContent(((DataRow)item)[1].ToString(), "");
                                    this._returnSelectTag = ((DataRow)item)[0].ToString();
                                    this._selectTargetID = ((DataRow)item)[0].ToString();
                                    // Type 189 stores the group-type column as SelectID, as the
                                    // selection handler does. Types 0, 2, 3 and 5 have numeric IDs
                                    // and also fill SendToRadioID.
                                    if (_dataType == 189)
                                    {
                                        if (resultDt.Columns.Count > 2 && !((DataRow)item)[2].ToString().Equals(string.Empty))
                                        {
                                            _selectTargetID = resultDt.Rows[0][2].ToString();
                                        }
                                    }
                                    else if (_dataType == 0 || _dataType == 2 || _dataType == 3 || _dataType == 5)
                                    {
                                        SendToRadioID = uint.Parse(((DataRow)item)[0].ToString());
                                        _selectTargetID = ((DataRow)item)[0].ToString();
                                    }
                                    this.TreeDoubleClick = false;
                                    if (resultDt.Columns.Count > 2 && !((DataRow)item)[2].ToString().Equals(string.Empty))
                                    {
                                        SendGroupType = uint.Parse(resultDt.Rows[0][2].ToString());
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Tabbing into the box shows the focused top color unless the button currently shows the
        /// input-normal image.
        /// </summary>
        private void txtContent_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (pbxSearch.BackgroundImage != _pbxSearchInputNormal)
                {
                    this.pnlTop.BackColor = _pnlTopBorderColor;
                }
            }
        }

        public void SetTxtReadOnly(bool flag)
        {
            this.txtContent.ReadOnly = flag;
        }
        public void SetTxtBackColor(Color backColor)
        {
            this.txtContent.BackColor = backColor;
        }
        /// <summary>
        /// Disabling also disables the text panel, so no part of the text row reacts.
        /// </summary>
        public void SetTxtEnable(bool flag)
        {
            this.txtContent.Enabled = flag;
            this.panelExt_Search.Enabled = flag;
        }
        /// <summary>
        /// Shows img on the button until the next mouse move, press or leave puts a state image
        /// back.
        /// </summary>
        public void SetDisableImg(Image img)
        {
            this.pbxSearch.BackgroundImage = img;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. pnlTop docks to the top and holds the filling text panel plus the
        /// 19-pixel button panel docked right. pnlListbody fills the rest, with 1-pixel padding
        /// around pListResult. The box is limited to 50 characters, and the box and button handlers
        /// are wired here, while the control's own MouseLeave goes to pitem_MouseLeave.
        /// </summary>
        private void InitializeComponent()
        {
            this.pListResult = new System.Windows.Forms.Panel();
            this.pnlListbody = new System.Windows.Forms.Panel();
            this.pnlTop = new PanelExt();
            this.panelExt_Search = new PanelExt();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.pnlBtnBack = new PanelUserPaint();
            this.pbxSearch = new System.Windows.Forms.PictureBox();
            this.pnlListbody.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.panelExt_Search.SuspendLayout();
            this.pnlBtnBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // pListResult
            // 
            this.pListResult.BackColor = System.Drawing.Color.FromArgb(115, 119, 147);
            this.pListResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pListResult.Location = new System.Drawing.Point(1, 1);
            this.pListResult.Name = "pListResult";
            this.pListResult.Size = new System.Drawing.Size(233, 53);
            this.pListResult.TabIndex = 14;
            // 
            // pnlListbody
            // 
            this.pnlListbody.BackColor = System.Drawing.Color.FromArgb(88, 93, 140);
            this.pnlListbody.Controls.Add(this.pListResult);
            this.pnlListbody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlListbody.Location = new System.Drawing.Point(0, 24);
            this.pnlListbody.Name = "pnlListbody";
            this.pnlListbody.Padding = new System.Windows.Forms.Padding(1);
            this.pnlListbody.Size = new System.Drawing.Size(235, 55);
            this.pnlListbody.TabIndex = 15;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.pnlTop.BordColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add(this.panelExt_Search);
            this.pnlTop.Controls.Add(this.pnlBtnBack);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.DrawBord = true;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(1);
            this.pnlTop.Size = new System.Drawing.Size(235, 24);
            this.pnlTop.TabIndex = 13;
            // 
            // panelExt_Search
            // 
            this.panelExt_Search.BackColor = System.Drawing.Color.White;
            this.panelExt_Search.BordColor = System.Drawing.Color.Transparent;
            this.panelExt_Search.Controls.Add(this.txtContent);
            this.panelExt_Search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExt_Search.DrawBord = true;
            this.panelExt_Search.Location = new System.Drawing.Point(1, 1);
            this.panelExt_Search.Name = "panelExt_Search";
            this.panelExt_Search.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.panelExt_Search.Size = new System.Drawing.Size(214, 22);
            this.panelExt_Search.TabIndex = 17;
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.White;
            this.txtContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtContent.Font = new System.Drawing.Font("Arial", 9.5F);
            this.txtContent.ForeColor = System.Drawing.Color.Black;
            this.txtContent.Location = new System.Drawing.Point(3, 1);
            this.txtContent.MaxLength = 50;
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(211, 15);
            this.txtContent.TabIndex = 10;
            this.txtContent.Click += new System.EventHandler(this.txtContent_Click);
            this.txtContent.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
            this.txtContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtContent_KeyDown);
            this.txtContent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtContent_KeyUp);
            this.txtContent.Leave += new System.EventHandler(this.txtContent_Leave);
            // 
            // pnlBtnBack
            // 
            this.pnlBtnBack.BackColor = System.Drawing.Color.White;
            this.pnlBtnBack.Controls.Add(this.pbxSearch);
            this.pnlBtnBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBtnBack.Location = new System.Drawing.Point(215, 1);
            this.pnlBtnBack.Name = "pnlBtnBack";
            this.pnlBtnBack.Padding = new System.Windows.Forms.Padding(1);
            this.pnlBtnBack.Size = new System.Drawing.Size(19, 22);
            this.pnlBtnBack.TabIndex = 15;
            // 
            // pbxSearch
            // 
            this.pbxSearch.BackColor = System.Drawing.Color.White;
            this.pbxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxSearch.Location = new System.Drawing.Point(1, 1);
            this.pbxSearch.Margin = new System.Windows.Forms.Padding(0);
            this.pbxSearch.Name = "pbxSearch";
            this.pbxSearch.Size = new System.Drawing.Size(17, 20);
            this.pbxSearch.TabIndex = 13;
            this.pbxSearch.TabStop = false;
            this.pbxSearch.Click += new System.EventHandler(this.pbxSearch_Click);
            this.pbxSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxSearch_MouseDown);
            this.pbxSearch.MouseLeave += new System.EventHandler(this.pbxSearch_MouseLeave);
            this.pbxSearch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxSearch_MouseMove);
            // 
            // ComBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlListbody);
            this.Controls.Add(this.pnlTop);
            this.Name = "ComBoxControl";
            this.Size = new System.Drawing.Size(235, 79);
            this.MouseLeave += new System.EventHandler(this.pitem_MouseLeave);
            this.pnlListbody.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.panelExt_Search.ResumeLayout(false);
            this.panelExt_Search.PerformLayout();
            this.pnlBtnBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxSearch)).EndInit();
            this.ResumeLayout(false);
        }

        #region 定义事件类型
        /// <summary>
        /// 定义事件类型
        /// </summary>
        public enum EventType
        {
            /// <summary>
            /// ChangeUIState acts only on MouseClick. The leave and hover handlers pass Normal and
            /// MouseOn, which do nothing.
            /// </summary>
            Normal, MouseClick, MouseOn
        }
        #endregion
    }
}
