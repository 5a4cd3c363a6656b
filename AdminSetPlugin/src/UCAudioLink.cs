/*
 * Edits one audio link: its name, active flag, one of three modes, an optional hot key and two
 * member lists whose rows each pair a master combo with a talk-group combo. Rows are built at run
 * time and found again only by name: "cbxMasterList1", "cbxTalkGroupsList1" or "btnDelList1" plus
 * a row index, with "2" for the second list, and the designer controls are row 0. SendListData
 * shows a stored link, AddAudioLink or EditAudioLink unlocks editing, and the public getters read
 * the result. The mode tag "1", "2" or "3" sets how many rows each list keeps and which buttons
 * show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using System.Drawing;
using System.Collections;

namespace AdminSetPlugin
{
    public partial class UCAudioLink : UserControl
    {
        /// <summary>
        /// Fonts read from the application config in the constructor: _titleFont goes to labels and
        /// check-box text, _font to combo text. Both must be set before InitLanguageText runs,
        /// since it applies _titleFont.
        /// </summary>
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Group lookup, replaced each time getTalkGroup, getTalkGroupLeft or getTalkGroupByIds
        /// runs; addMemberList1 and addMemberList2 read it right after calling one of them to turn
        /// a stored group ID into a display name.
        /// </summary>
        private Dictionary<String, IDMRGroup> _groupList = null;
        /// <summary>
        /// Master lookup keyed by string, filled from Configuration.DigitMasterList by getMasters
        /// and from EquipmentList.GetDigitMaster when a stored member is loaded. GetMasterByGuid
        /// and cbxMasterList10_SizeChanged read whichever of these was assigned last.
        /// </summary>
        private Dictionary<String, IDMRDigitMaster> _digitMasterList = null;
        /// <summary>
        /// Buffers reused by the MemberList1 and MemberList2 getters, cleared and refilled on every
        /// read. IsSameEncrypt works on their contents as last filled, so both getters must be read
        /// before calling it.
        /// </summary>
        private System.Collections.Generic.List<BasicDataContainer.IMember> _memberList1 = new System.Collections.Generic.List<BasicDataContainer.IMember>();
        private System.Collections.Generic.List<BasicDataContainer.IMember> _memberList2 = new System.Collections.Generic.List<BasicDataContainer.IMember>();
        /// <summary>
        /// GUID of the link on screen; set only by SendListData from the "AudioLinkGUID" entry and
        /// left empty for a new link.
        /// </summary>
        private String _currentGuid = String.Empty;
        /// <summary>
        /// Top of row 0 in both lists; row i sits at _yLocation + i * 30. With the designer label
        /// at y 123 this is 151, so row 2 sits at 211.
        /// </summary>
        private int _yLocation;
        private List<string> _errString = new List<string>();
        /// <summary>
        /// Mode tag last applied to the rows. cbxMode_SizeChanged rebuilds the lists only when the
        /// combo's tag differs from it, so after SendListData sets it, a later event with the same
        /// tag leaves the loaded rows alone.
        /// </summary>
        private string _type = string.Empty;
        /// <summary>
        /// 音频链路的GUID
        /// </summary>
        public string AudioLinkGuid
        {
            get { return _currentGuid;}
        }

        /// <summary>
        /// 是否激活
        /// </summary>
        public string Active
        {
            get 
            {
                // Reported as the string "1" when the check box is selected and "0" otherwise.
                if (ucChkActive.Selected)
                {
                    return "1";
                }
                return "0"; 
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Model
        {
            // Tag of the chosen row from LanguageTheModeCombox, one of "1", "2" or "3".
            get { return cbxMode.ReturnSelectTag; }
        }

        /// <summary>
        /// 音频链路的名称
        /// </summary>
        public string AudioLinkName
        {
            get { return txtName.Text.Trim().ToString(); }
        }

        /// <summary>
        /// 获取Hot key  
        /// </summary>
        public string HotKey
        {
            // Holds the text written by txtHotkey_KeyDown, which is a key name such as "F5,
            // Control"; only whitespace at the ends is removed.
            get { return txtHotkey.Text.Trim(); }
        }

        /// <summary>
        /// 成员列表一
        /// </summary>
        public List<BasicDataContainer.IMember> MemberList1
        {
            get
            {
                // Rebuilds the buffer from every control whose name contains "cbxMasterList1": the
                // master combo's tag becomes MasterGuid and the paired talk-group combo, found by
                // the same Tag, gives GroupID. Members come out in the order the controls sit in
                // Controls, which BringToFront can change, not sorted by row index.
                _memberList1.Clear();
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Contains("cbxMasterList1"))
                    {
                        BasicDataContainer.Member come = new Member();

                        ControlFactroy.ComBoxControl cbxMasetID = (ControlFactroy.ComBoxControl)con;

                        come.MasterGuid = cbxMasetID.ReturnSelectTag;
                        // The pairing relies on both combos of a row carrying the same Tag;
                        // addMemberList1 and setList1NameTag keep them equal. The first match is
                        // taken, so the row's talk-group combo must exist.
                        ControlFactroy.ComBoxControl cbxGroupID = (ControlFactroy.ComBoxControl)this.Controls.Find("cbxTalkGroupsList1" + cbxMasetID.Tag.ToString(), true)[0];
                        // The group tag must be numeric: a group's radio ID, 16777215 for the "All
                        // Call" row or 0 for the "ALL" row. An empty selection makes int.Parse
                        // throw a FormatException.
                        come.GroupID = int.Parse(cbxGroupID.ReturnSelectTag);

                        _memberList1.Add(come);
                    }
                }
                return _memberList1;
            }
        }

        /// <summary>
        /// 是否有选项没有填添
        /// </summary>
        public bool IsHaveNull
        {
            get 
            {
                // Returns true as soon as any master or talk-group combo in either list, hidden
                // ones included, shows only whitespace; the check reads the shown text, not the
                // selected tag. With no row controls at all it returns false.
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Contains("cbxMasterList"))
                    {
                        ControlFactroy.ComBoxControl cbxMasetID = (ControlFactroy.ComBoxControl)con;
                        if(cbxMasetID.TxtContent.Trim().Equals(string.Empty))
                        {
                            return true;
                        }
                    }
                    if (con.Name.Contains("cbxTalkGroupsList"))
                    {
                        ControlFactroy.ComBoxControl cbxPublicGroupID = (ControlFactroy.ComBoxControl)con;
                        if(cbxPublicGroupID.TxtContent.Trim().Equals(string.Empty))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 成员列表二
        /// </summary>
        public List<BasicDataContainer.IMember> MemberList2
        {
            get
            {
                // Same as MemberList1 for the second list, matching "cbxMasterList2" and pairing
                // with "cbxTalkGroupsList2" by Tag. After cbxMode_SizeChanged switches to mode "3"
                // no second-list rows exist, so the list comes back empty.
                _memberList2.Clear();
                
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Contains("cbxMasterList2"))
                    {
                        BasicDataContainer.Member come = new Member();

                        ControlFactroy.ComBoxControl cbxMasetID = (ControlFactroy.ComBoxControl)con;

                        come.MasterGuid = cbxMasetID.ReturnSelectTag;
                        ControlFactroy.ComBoxControl cbxGroupID = (ControlFactroy.ComBoxControl)this.Controls.Find("cbxTalkGroupsList2" + cbxMasetID.Tag, true)[0];
                        come.GroupID = int.Parse(cbxGroupID.ReturnSelectTag);

                        _memberList2.Add(come);
                    }
                }
                return _memberList2;
            }
        }
        /// <summary>
        /// 频链路设置信息构造
        /// </summary>
        public UCAudioLink()
        {
            // InitializeComponent must run first, since every designer field used below is created
            // there.
            InitializeComponent();
       
            // Any exception from the setup below is caught and dropped, so a failure part way
            // leaves the later combos unstyled and unfilled with no message.
            try
            {
                // The add buttons take the exact size of their image; addMemberList1 repeats this
                // for the first list's button after moving it.
                btnAddList10.Size = Resource.btn_add.Size;
                btnAddList20.Size = Resource.btn_add.Size;
                _font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
                _titleFont = ClientConfig.AppConfig.GetInstance.BigFontBold;
                // Runs after both fonts are read, since it applies _titleFont to labels and check
                // boxes.
                InitLanguageText(this.Controls);
               
                cbxMasterList10.Parent = this;
                cbxMasterList10.NodeColor = Color.White;
                cbxMasterList10.SetComboxShowType(0);
                cbxMasterList10.TextFont = _font;
                cbxMasterList10.SetNormalImage = Resource.dropdown1;
                cbxMasterList10.SetInputNormalImage = Resource.dropdown1;
                cbxMasterList10.SetDownImage = Resource.dropdown1;
                cbxMasterList10.SetOnImage = Resource.dropdown1;
                // getMasters also assigns _digitMasterList, which cbxMasterList10_SizeChanged
                // needs once the user picks a master in a designer row.
                cbxMasterList10.ShowDataTable = getMasters();
                cbxMasterList10.DataType = 255;
                cbxMasterList10.ControlHeight = 24;
                cbxMasterList10.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                cbxMasterList10.SetTxtReadOnly(true);
                cbxMasterList10.BringToFront();

                cbxTalkGroupsList10.Parent = this;
                cbxTalkGroupsList10.NodeColor = Color.White;
                cbxTalkGroupsList10.SetComboxShowType(0);
                cbxTalkGroupsList10.Font = _font;
                cbxTalkGroupsList10.SetNormalImage = Resource.dropdown1;
                cbxTalkGroupsList10.SetInputNormalImage = Resource.dropdown1;
                cbxTalkGroupsList10.SetDownImage = Resource.dropdown1;
                cbxTalkGroupsList10.SetOnImage = Resource.dropdown1;
                // The first list's talk-group choices come from getTalkGroupLeft, which adds the
                // "ALL" row with ID 0; cbxTalkGroupsList20 uses getTalkGroup, which lacks it.
                // addMemberList1 and addMemberList2 keep the same split.
                cbxTalkGroupsList10.ShowDataTable = getTalkGroupLeft();
                cbxTalkGroupsList10.DataType = 255;
                cbxTalkGroupsList10.ControlHeight = 24;
                cbxTalkGroupsList10.SetPnlTopBorderColor = ColorTranslator.FromHtml("#acb3ea");
                cbxTalkGroupsList10.SetTxtReadOnly(true);
                cbxTalkGroupsList10.BringToFront();


                cbxMasterList20.Parent = this;
                cbxMasterList20.NodeColor = Color.White;
                cbxMasterList20.SetComboxShowType(0);
                cbxMasterList20.Font = _font;
                cbxMasterList20.SetNormalImage = Resource.dropdown1;
                cbxMasterList20.SetInputNormalImage = Resource.dropdown1;
                cbxMasterList20.SetDownImage = Resource.dropdown1;
                cbxMasterList20.SetOnImage = Resource.dropdown1;
                cbxMasterList20.ShowDataTable = getMasters();
                cbxMasterList20.DataType = 255;
                cbxMasterList20.ControlHeight = 24;
                cbxMasterList20.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                cbxMasterList20.SetTxtReadOnly(true);
                cbxMasterList20.BringToFront();

                cbxTalkGroupsList20.Parent = this;
                cbxTalkGroupsList20.NodeColor = Color.White;
                cbxTalkGroupsList20.SetComboxShowType(0);
                cbxTalkGroupsList20.Font = _font;
                cbxTalkGroupsList20.SetNormalImage = Resource.dropdown1;
                cbxTalkGroupsList20.SetInputNormalImage = Resource.dropdown1;
                cbxTalkGroupsList20.SetDownImage = Resource.dropdown1;
                cbxTalkGroupsList20.SetOnImage = Resource.dropdown1;
                cbxTalkGroupsList20.ShowDataTable = getTalkGroup();
                cbxTalkGroupsList20.DataType = 255;
                cbxTalkGroupsList20.ControlHeight = 24;
                cbxTalkGroupsList20.SetPnlTopBorderColor = ColorTranslator.FromHtml("#acb3ea");
                cbxTalkGroupsList20.SetTxtReadOnly(true);
                cbxTalkGroupsList20.BringToFront();

                cbxMode.NodeColor = Color.White;
                cbxMode.SetComboxShowType(0);
                cbxMode.TextFont = _font;
                cbxMode.SetNormalImage = Resource.dropdown1;
                cbxMode.SetInputNormalImage = Resource.dropdown1;
                cbxMode.SetDownImage = Resource.dropdown1;
                cbxMode.SetOnImage = Resource.dropdown1;
                // Offers the three modes with tags "1", "2" and "3"; the rest of the class
                // branches on these tags, not on the shown text.
                cbxMode.ShowDataTable = LanguageTheModeCombox();
                cbxMode.DataType = 255;
                cbxMode.ControlHeight = 24;
                cbxMode.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                cbxMode.SetTxtReadOnly(true);
                cbxMode.BringToFront();
                // Fixes row 0's top from the first list's label; every later row position in both
                // lists is computed from this value.
                _yLocation = lblMemberList1.Location.Y + 28;

                // The hot-key box is enabled only while Quick Dispatch is selected;
                // ucCheckQuick_Click keeps this in step afterwards.
                txtHotkey.Enabled = ucCheckQuick.Selected;
            }           
            catch (Exception)
            { }
        }
        /// <summary>
        /// 设置界面显示的语言
        /// </summary>
        /// <param name="parent"></param>
        public void InitLanguageText(Control.ControlCollection parent)
        {
            // Walks the given controls and their children. Each control whose type name is exactly
            // "Label" gets the text stored under its own control name in the "AdminSetting"
            // language section and the title font, except one showing "*", such as lblRuleID.
            // Other controls with children are searched recursively, but UCCheckBox and
            // ComBoxControl insides are left alone.
            foreach (Control control in parent)
            {
                if (control.GetType().Name.Equals("Label") && !control.Text.Trim().Equals("*"))
                {
                    control.Text = GetLanguageName(control.Name);
                    control.Font = _titleFont;
                }              
                else if (control.Controls.Count > 0 && !control.GetType().Name.Contains("UCCheckBox") && !control.GetType().Name.Contains("ComBoxControl"))
                {
                    InitLanguageText(control.Controls);
                }
            }
            // The two check boxes are set here because their insides are skipped above; these
            // lines run again at every recursion level, setting the same values each time.
            ucCheckQuick.SetShowText = GetLanguageName(ucCheckQuick.Name);
            ucChkActive.SetShowText = GetLanguageName(ucChkActive.Name);
            ucCheckQuick.SetTextFont(_titleFont);
            ucChkActive.SetTextFont(_titleFont);
        }

        /// <summary>
        /// 获取模式的名称
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private string getModeName(DataTable dt, string model)
        {
            // Returns the Alias of the first row whose ID equals model, and an empty string for a
            // null or empty table or when no row matches.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["ID"].ToString().Equals(model))
                    {
                        return dr["Alias"].ToString();
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// 模式switch
        /// </summary>
        /// <returns></returns>
        private DataTable LanguageTheModeCombox()
        {
            // Builds the mode list as an ID/Alias table, the column layout every ComBoxControl
            // here is given. Tag "1" uses the SOneToMany text, "2" SManyToOne and "3" MManyToMany;
            // SendListData matches the same three language entries when loading.
            DataTable modeCombox = new DataTable();
            modeCombox.Columns.Add("ID", typeof(string));
            modeCombox.Columns.Add("Alias", typeof(string));
            DataRow dr;
            dr = modeCombox.NewRow();
            dr[0] = "1";
            dr[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SOneToMany").ToString();
            modeCombox.Rows.Add(dr);
            DataRow dr1;
            dr1 = modeCombox.NewRow();
            dr1[0] = "2";
            dr1[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SManyToOne").ToString();
            modeCombox.Rows.Add(dr1);
            DataRow dr2;
            dr2 = modeCombox.NewRow();
            dr2[0] = "3";
            dr2[1] = ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MManyToMany").ToString();
            modeCombox.Rows.Add(dr2);

            return modeCombox;
        }

        /// <summary>
        /// 获取语言名称
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetLanguageName(string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }
        /// <summary>
        /// 获取组名称
        /// </summary>
        /// <returns></returns>
        private DataTable getTalkGroupLeft()
        {
            // Builds the first list's talk-group choices and refreshes _groupList. Ordinary groups
            // come first with radio ID and name; any group whose radio ID is 16777215 is listed
            // after them as "All Call"; a fixed "ALL" row with ID 0 always comes last. With no
            // groups the table holds only "ALL".
            DataTable virdtGroup = new DataTable();
            virdtGroup.Columns.Add("ID", typeof(string));
            virdtGroup.Columns.Add("Alias", typeof(string));
            _groupList = EquipmentList.GetIntance.GetGroupList();
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if(kv.Value.GetRadioID() != 16777215)
                {
                    DataRow drGrouppra = virdtGroup.NewRow();
                    drGrouppra[0] = kv.Value.GetRadioID();
                    drGrouppra[1] = kv.Value.GetEquipmentName();
                    virdtGroup.Rows.Add(drGrouppra);
                }
            }
            // A second pass puts the All Call entry after the ordinary groups whatever its place
            // in the dictionary; one row is added for each group carrying that ID.
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if(kv.Value.GetRadioID() == 16777215)
                {
                    DataRow dr = virdtGroup.NewRow();
                    dr[0] = "16777215";
                    dr[1] = "All Call";
                    virdtGroup.Rows.Add(dr);
                }
            }

            #region 增加allcall
            // The 0 goes into the string-typed ID column, so it reads back as "0", which
            // addMemberList1 turns back into "ALL" when loading a member.
            DataRow drAllCall = virdtGroup.NewRow();
            drAllCall[0] = 0;
            drAllCall[1] = "ALL";
            virdtGroup.Rows.Add(drAllCall);
            #endregion
            return virdtGroup;
        }

        /// <summary>
        /// 获取组名称
        /// </summary>
        /// <returns></returns>
        private DataTable getTalkGroup()
        {
            // Same as getTalkGroupLeft without the "ALL" row; used for the second list, so a new
            // second-list row can name a real group or All Call but not 0. With no groups it
            // returns an empty table.
            DataTable virdtGroup = new DataTable();
            virdtGroup.Columns.Add("ID", typeof(string));
            virdtGroup.Columns.Add("Alias", typeof(string));
            _groupList = EquipmentList.GetIntance.GetGroupList();
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if(kv.Value.GetRadioID() != 16777215)
                {
                    DataRow drGrouppra = virdtGroup.NewRow();
                    drGrouppra[0] = kv.Value.GetRadioID();
                    drGrouppra[1] = kv.Value.GetEquipmentName();
                    virdtGroup.Rows.Add(drGrouppra);
                }
                   
            }
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if(kv.Value.GetRadioID() == 16777215)
                {
                    DataRow dr = virdtGroup.NewRow();
                    dr[0] = "16777215";
                    dr[1] = "All Call";
                    virdtGroup.Rows.Add(dr);
                }
            }
            return virdtGroup;
        }
        /// <summary>
        /// 获取组名称
        /// </summary>
        /// <returns></returns>
        private DataTable getTalkGroupByIds(List<int> groupids)
        {
            // Narrows the talk-group choices to the IDs a master reports, used when a master is
            // picked. A group is kept only if its radio ID is in groupids; All Call is added
            // whenever _groupList has such a group, listed or not, and "ALL" is always added.
            // Example: groupids {5} with groups 5, 6 and 16777215 gives 5, All Call, ALL. Both
            // lists use it, so second-list rows also offer "ALL" after a master pick.
            DataTable virdtGroup = new DataTable();
            virdtGroup.Columns.Add("ID", typeof(string));
            virdtGroup.Columns.Add("Alias", typeof(string));
            _groupList = EquipmentList.GetIntance.GetGroupList();
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if (kv.Value.GetRadioID() != 16777215 && groupids.Contains(kv.Value.GetRadioID()))
                {
                    DataRow drGrouppra = virdtGroup.NewRow();
                    drGrouppra[0] = kv.Value.GetRadioID();
                    drGrouppra[1] = kv.Value.GetEquipmentName();
                    virdtGroup.Rows.Add(drGrouppra);
                }

            }
            foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
            {
                if (kv.Value.GetRadioID() == 16777215)
                {
                    DataRow dr = virdtGroup.NewRow();
                    dr[0] = "16777215";
                    dr[1] = "All Call";
                    virdtGroup.Rows.Add(dr);
                }
            }
            #region 增加allcall
            DataRow drAllCall = virdtGroup.NewRow();
            drAllCall[0] = 0;
            drAllCall[1] = "ALL";
            virdtGroup.Rows.Add(drAllCall);
            #endregion
            return virdtGroup;
        }
        /// <summary>
        /// 获取主台列表
        /// </summary>
        /// <returns></returns>
        private DataTable getMasters()
        {

            // Lists masters for the master combos as ID = equipment GUID and Alias = display name,
            // skipping data masters. It also replaces _digitMasterList with
            // Configuration.DigitMasterList, so each call refreshes the table later lookups use.
            DataTable master = new DataTable();
            master.Columns.Add("ID", typeof(string));
            master.Columns.Add("Alias", typeof(string));
            _digitMasterList = Configuration.DigitMasterList;
            foreach (KeyValuePair<String, IDMRDigitMaster> kv in _digitMasterList)
            {
                if (!kv.Value.GetIsDataMaster())
                {
                    DataRow drMaster = master.NewRow();
                    drMaster[0] = kv.Value.GetEquipmentGUID();
                    // Repeater masters show repeater alias and name joined by an underscore, both
                    // trimmed: alias "Site" and name "Rpt1" give "Site_Rpt1". Other masters show
                    // their name as is. addMemberList1 and addMemberList2 build the same label
                    // when loading a stored member.
                    if ((kv.Value as IDMRMaster).MasterType == MasterType.RepeaterMaster)
                    {
                        drMaster[1] = string.Format("{0}_{1}", kv.Value.RepeaterAlias.Trim(), kv.Value.GetEquipmentName().Trim());
                    }
                    else
                    {
                        drMaster[1] = kv.Value.GetEquipmentName();
                    }
                    master.Rows.Add(drMaster);
                }
            }
            return master;
        }

        private DataTable getFilterMaster()
        {
            // Like getMasters, with the same labels, but filtered by the encryption of each
            // master's current zone and channel. Data masters are skipped and _digitMasterList is
            // refreshed first.
            DataTable master = new DataTable();
            master.Columns.Add("ID", typeof(string));
            master.Columns.Add("Alias", typeof(string));
            _digitMasterList = Configuration.DigitMasterList;
            foreach (KeyValuePair<String, IDMRDigitMaster> kv in _digitMasterList)
            {
                if (!kv.Value.GetIsDataMaster())
                {
                    // With the EncryptE2E plugin licensed, only RTP-enabled repeater masters whose
                    // current channel has channel type 1 and a non-zero encrypt type are listed.
                    if (LicenseInfo.GetIntance.IsExistPlugin("EncryptE2E"))
                    {
                        if (kv.Value.RTPEnable && (kv.Value as IDMRMaster).MasterType == MasterType.RepeaterMaster)
                        {
                            IChannel chn = kv.Value.GetCurrentChannel((kv.Value as IDMRMaster).CurrentZoneID, (kv.Value as IDMRMaster).CurrentChannelID);
                            if (chn.GetChannelType() == 1 && chn.GetEncryptType() != 0)
                            {
                                DataRow drMaster = master.NewRow();
                                drMaster[0] = kv.Value.GetEquipmentGUID();
                                drMaster[1] = string.Format("{0}_{1}", kv.Value.RepeaterAlias.Trim(), kv.Value.GetEquipmentName().Trim());
                                master.Rows.Add(drMaster);
                            }
                        }
                    }
                    else
                    {
                        // Without that plugin a master is listed when RTP is off, or when RTP is
                        // on and its current channel has encrypt type 0; the channel is read for
                        // every non-data master either way.
                        DataRow drMaster = master.NewRow();
                        IChannel chn = kv.Value.GetCurrentChannel((kv.Value as IDMRMaster).CurrentZoneID, (kv.Value as IDMRMaster).CurrentChannelID);
                        if ((kv.Value.RTPEnable && chn.GetEncryptType() == 0) || !kv.Value.RTPEnable)
                        {
                            drMaster[0] = kv.Value.GetEquipmentGUID();
                            if ((kv.Value as IDMRMaster).MasterType == MasterType.RepeaterMaster)
                            {
                                drMaster[1] = string.Format("{0}_{1}", kv.Value.RepeaterAlias.Trim(), kv.Value.GetEquipmentName().Trim());
                            }
                            else
                            {
                                drMaster[1] = kv.Value.GetEquipmentName();
                            }
                            master.Rows.Add(drMaster);
                        }
                    }

                }
            }
            return master;
        }
        /// <summary>
        /// 是否都相同一样的加密设置
        /// </summary>
        /// <returns></returns>
        public bool IsSameEncrypt()
        {
            // Checks that every pair of members on different masters, across both lists, agrees on
            // encryption under their masters' current channels. Both RTP-enabled: encrypt type,
            // code type, encrypt ID and channel type must all match. Only one RTP-enabled: its
            // channel must have encrypt type 0. Neither: accepted. Returns false at the first
            // failing pair, true otherwise, including with no members or a single master. Reads
            // the buffers filled by MemberList1 and MemberList2.
            bool flag = true;
            List<IMember> listmember = new List<IMember>(_memberList1);
            listmember.AddRange(_memberList2);
            foreach (IMember member1 in listmember)
            {

                IDMRDigitMaster digitmaster1 = GetMasterByGuid(member1);
                BasicDataContainer.IChannel chn1 = digitmaster1.GetCurrentChannel((digitmaster1 as IDMRMaster).CurrentZoneID, (digitmaster1 as IDMRMaster).CurrentChannelID);
                foreach (IMember member2 in listmember)
                {
                    IDMRDigitMaster digitmaster2 = GetMasterByGuid(member2);
                    BasicDataContainer.IChannel chn2 = digitmaster2.GetCurrentChannel((digitmaster2 as IDMRMaster).CurrentZoneID, (digitmaster2 as IDMRMaster).CurrentChannelID);
                    // Members on the same master are never compared with each other, so one master
                    // listed twice cannot fail the check against itself.
                    if (!member2.MasterGuid.Equals(member1.MasterGuid))
                    {

                        // Example: master A with RTP on and encrypt type 0 paired with B with RTP
                        // off passes; give A encrypt type 2 and the pair fails in the third branch
                        // seen from A, or the second seen from B. Each pair is visited in both
                        // orders.
                        if (digitmaster1.RTPEnable == digitmaster2.RTPEnable && digitmaster1.RTPEnable)
                        {
                            if (chn1.GetEncryptType() != chn2.GetEncryptType() || chn1.GetCodeType() != chn2.GetCodeType() || chn1.GetEncryptID() != chn2.GetEncryptID() || chn1.GetChannelType() != chn2.GetChannelType())
                            {
                                return false;
                            }
                        }
                        else if (digitmaster1.RTPEnable != digitmaster2.RTPEnable && digitmaster2.RTPEnable && chn2.GetEncryptType() != 0)
                        {
                            return false;

                        }
                        else if (digitmaster1.RTPEnable != digitmaster2.RTPEnable && digitmaster1.RTPEnable && chn1.GetEncryptType() != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 获取主台信息
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private IDMRDigitMaster GetMasterByGuid(BasicDataContainer.IMember member)
        {
            // Plain dictionary lookup, so a GUID missing from _digitMasterList, including an empty
            // selection, throws KeyNotFoundException.
            return _digitMasterList[member.MasterGuid];
        }

       

        /// <summary>
        /// 当选择表格中的某行其信息发供给文本框
        /// </summary>
        /// <param name="ht"></param>
        public void SendListData(Hashtable ht)
        {
            // Shows a stored link from a table row passed as a Hashtable with "Name", "Mode",
            // "Active" and "AudioLinkGUID" entries. Mode and Active hold display text, so they are
            // compared with language strings to recover the tag and the flag. The rows are rebuilt
            // from AudioLinkList, the add and delete buttons set for the mode, and the whole
            // control locked read-only.
            if (ht != null)
            {
                txtName.Text = "";
                txtName.Text = ht["Name"].ToString();
                // Mode text is matched against the same three language entries
                // LanguageTheModeCombox uses; text matching none leaves cbxMode as it was.
                if (ht["Mode"].ToString().Equals(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SOneToMany")))
                {
                    cbxMode.TreeDoubleClick = true;
                    cbxMode.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SOneToMany").ToString(), "1");
                    cbxMode.TreeDoubleClick = false;
                }
                else if (ht["Mode"].ToString().Equals(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SManyToOne")))
                {
                    cbxMode.TreeDoubleClick = true;
                    cbxMode.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SManyToOne").ToString(), "2");
                    cbxMode.TreeDoubleClick = false;
                }
                else if (ht["Mode"].ToString().Equals(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MManyToMany")))
                {
                    cbxMode.TreeDoubleClick = true;
                    cbxMode.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MManyToMany").ToString(), "3");
                    cbxMode.TreeDoubleClick = false;
                }
                // Recording the loaded tag in _type makes cbxMode_SizeChanged treat the mode as
                // already applied, so the rows built below are not cleared by a later event with
                // this tag.
                _type = cbxMode.ReturnSelectTag;
                ucChkActive.SetEnable(false);
                // Active is shown as the colActive language text when on; any other text clears
                // the check box.
                if (ht["Active"].ToString().Equals(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "colActive")))
                {
                    ucChkActive.Selected = true;
                }
                else
                {
                    ucChkActive.Selected = false;
                }
                // The second list's label and add button are shown by default here and hidden
                // again below for the modes that do not use them.
                lblMemberList2.Visible = true;
                btnAddList20.Visible = true;

                if (cbxMode.ReturnSelectTag.ToString().Equals("3"))
                { 
                    this.cbxMode_SizeChanged(null,null);
                    lblMemberList2.Visible = false;
                }
                _currentGuid = ht["AudioLinkGUID"].ToString();

                this.initMemberList(ht);
                // Mode "1": the first list keeps its single row, so its row-0 add and delete
                // buttons are hidden and only the second list can grow. Modes "2" and "3": the
                // first list can grow and the second list's row-0 delete and add buttons are
                // hidden.
                if (cbxMode.ReturnSelectTag.ToString().Equals("1"))
                {
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name.Contains("btnDelList10"))
                        {
                            con.Visible = false;
                        }
                        if (con.Name.Contains("btnAddList10"))
                        {
                            con.Visible = false;
                        }
                    }
                    btnAddList20.Visible = true;
                }
                else if (cbxMode.ReturnSelectTag.ToString().Equals("2") || cbxMode.ReturnSelectTag.ToString().Equals("3"))
                {
                    btnAddList10.Visible = true;
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name.Contains("btnDelList20"))
                        {
                            con.Visible = false;
                        }
                        if (con.Name.Contains("btnAddList20"))
                        {
                            con.Visible = false;
                        }
                    }
                }
            }
            // Locks every field and row, and runs even when ht is null; AddAudioLink or
            // EditAudioLink unlocks them again.
            this.controlStaus(false);
        }

        /// <summary>
        /// 初始化成员列表
        /// </summary>
        /// <param name="ht"></param>
        private void initMemberList(Hashtable ht)
        {
            // Finds the stored link whose AudioLinkGuid equals the row's GUID and rebuilds both
            // lists from it: initiative members into the first list, passive members into the
            // second. With no match both lists stay as they were.
            Dictionary<String, IAudioLink> list = AudioLinkList.GetIntance.GetAudioLinkList();
            foreach (KeyValuePair<String, IAudioLink> kv in list)
            {
                if (kv.Value.AudioLinkGuid.Equals(ht["AudioLinkGUID"].ToString()))
                {
                    List<IMember> member1 = kv.Value.GetInitiativeMemberList();
                    // Ten removal calls, each itself two passes, clear the first list including
                    // designer row 0, since one pass over Controls can skip a control that slides
                    // into a removed one's place. Rows are then re-added from index 0 in stored
                    // order.
                    for (int i = 0; i < 10; i++)
                    {
                        btnDelList10Delete();
                    }
                    foreach (IMember member in member1)
                    {
                        addMemberList1(member);
                    }
                    List<IMember> member2 = kv.Value.GetpassiveMemberList();
                    for (int i = 0; i < 10; i++)
                    {
                        btnDelList20Delete();
                    }
                    foreach (IMember member in member2)
                    {
                        addMemberList2(member);
                    }
                }
            }
        }

        /// <summary>
        /// 添加和编辑的控件样式的设置
        /// </summary>
        /// <param name="flag"></param>
        private void controlStaus(bool flag)
        {
            // Enables or disables the editable fields and every row control and add button of both
            // lists, found by name. The hot-key box follows flag here regardless of the Quick
            // Dispatch check box.
            txtName.Enabled = flag;
            cbxMode.Enabled = flag;
            ucChkActive.SetEnable(flag);
            ucCheckQuick.SetEnable(flag);
            txtHotkey.Enabled = flag;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxTalkGroupsList"))
                {
                    con.Enabled = flag;
                }
                else if (con.Name.Contains("btnDelList"))
                {
                    con.Enabled = flag;
                }
                else if (con.Name.Contains("btnAddList"))
                {
                    con.Enabled = flag;
                }
                else if (con.Name.Contains("cbxMasterList"))
                {
                    ControlFactroy.ComBoxControl cbx = (ControlFactroy.ComBoxControl)con;
                    cbx.Enabled = flag;
                }

            }
        }

        /// <summary>
        /// 添加语音链路
        /// </summary>
        public void AddAudioLink()
        {
            // Resets the control for a new link: fields unlocked, name cleared, mode set to tag
            // "1", all rows removed, then one empty row created in each list. The second list's
            // row is added before the first's, and the first list's add and delete buttons are
            // hidden as mode "1" requires.
            this.controlStaus(true);
            txtName.Text = "";
            cbxMode.TreeDoubleClick = true;
            cbxMode.SetTxtContent(ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SOneToMany").ToString(), "1");
            cbxMode.TreeDoubleClick = false;
            // Ten rounds clear both lists, designer rows included; the checks below then recreate
            // row 0 of each list when it is gone.
            for (int i = 0; i < 10; i++)
            {
                btnDelList10Delete();
                btnDelList20Delete();

            }
            if (this.Controls.Find("cbxMasterList20", true).Length <= 0)
            {

                this.addMemberList2(null);
                lblMemberList2.Visible = true;
                btnAddList20.Visible = true;

                if (btnDelList20 != null)
                {
                    btnDelList20.Visible = true;
                }

            }
            if (this.Controls.Find("cbxMasterList10", true).Length <= 0)
            {
                this.addMemberList1(null);
                lblMemberList1.Visible = true;
                btnAddList10.Visible = false;


                if (btnDelList10 != null)
                {
                    btnDelList10.Visible = false;
                }
            }
            // The name test also matches the first-list delete button just created, since row 0's
            // button is named "btnDelList10".
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("btnDelList10"))
                {
                    con.Visible = false;
                }
                if (con.Name.Contains("btnAddList10"))
                {
                    con.Visible = false;
                }
            }
            txtName.Focus();
        }

        /// <summary>
        /// 清除成员信息
        /// </summary>
        private void clearMember()
        {
            // Removes every row control of both lists, designer rows included, in a single pass
            // over Controls; the add buttons and labels stay.
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList"))
                {
                    this.Controls.Remove(con);
                }
                else if (con.Name.Contains("cbxTalkGroupsList"))
                {
                    this.Controls.Remove(con);
                }
                else if (con.Name.Contains("btnDelList"))
                {
                   
                    this.Controls.Remove(con);
                }
            }
        }


        /// <summary>
        /// 清理成员
        /// </summary>
        private void clearMember1()
        {
            // Trims the first list to row 0: other row controls are removed, row 0's two combos
            // are blanked, and the add button moves to row 0's line at x 296.
            this.AutoScroll = false;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList1") && !con.Name.Equals("cbxMasterList10"))
                {
                    this.Controls.Remove(con);
                }
                if (con.Name.Contains("cbxTalkGroupsList1") && !con.Name.Equals("cbxTalkGroupsList10"))
                {
                    this.Controls.Remove(con);
                }
                if (con.Name.Contains("btnDelList1") && !con.Name.Equals("btnDelList10"))
                {

                    this.Controls.Remove(con);
                }
                if (con.Name.Equals("cbxMasterList10"))
                {
                    ControlFactroy.ComBoxControl cbxMaster = (ControlFactroy.ComBoxControl)con;
                    // Every programmatic selection in this class is wrapped by setting
                    // TreeDoubleClick true before SetTxtContent and false right after; keep that
                    // pattern when adding new ones.
                    cbxMaster.TreeDoubleClick = true;
                    cbxMaster.SetTxtContent("", "");
                    cbxMaster.TreeDoubleClick = false;
                }
                if (con.Name.Equals("cbxTalkGroupsList10"))
                {
                    ControlFactroy.ComBoxControl cbxGroup = (ControlFactroy.ComBoxControl)con;
                    cbxGroup.TreeDoubleClick = true;
                    cbxGroup.SetTxtContent("", "");
                    cbxGroup.TreeDoubleClick = false;
                }
            }
            btnAddList10.Location = new Point(296, _yLocation);
            this.AutoScroll = true;
        }

        /// <summary>
        /// 编辑语音链路
        /// </summary>
        public void EditAudioLink()
        {
            // Unlocks everything for editing an existing link except the name, which stays
            // disabled, and moves focus to the mode combo.
            this.controlStaus(true);
            this.txtName.Enabled = false;
            cbxMode.Focus();
        }

        /// <summary>
        /// 判断Group ID中输入的是否为数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtGroupID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only the digits 0 to 9 and backspace (char 8); every other key is marked
            // handled and dropped. It also switches the name box's input method off.
            txtName.ImeMode = ImeMode.Off;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 )
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// 在成员列表1里添加成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddList11_Click(object sender, EventArgs e)
        {
            // Appends an empty row to the first list.
            addMemberList1(null);   
        }



        /// <summary>
        /// 在成员列表1里添加成员
        /// </summary>
        /// <param name="member"></param>
        private void addMemberList1(BasicDataContainer.IMember member)
        {
            // Appends a row to the first list, filled from member when it is not null. The new
            // index is the count of controls whose names contain "cbxMasterList1", so with rows 0
            // to 2 present the row is 3 and sits at _yLocation + 90. The master combo, talk-group
            // combo and delete button carry that index in Name, the combos also in Tag, which is
            // how the getters, the delete handler and the SizeChanged handler find the row again.
            this.AutoScroll = false;
            int i = 0;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList1"))
                {
                    i++;
                }
            }
            ControlFactroy.ComBoxControl cbxMasterList11 = new ControlFactroy.ComBoxControl();
            cbxMasterList11.Name = "cbxMasterList1" + i.ToString();
            cbxMasterList11.Tag = i.ToString();
            cbxMasterList11.Size = new Size(170, 24);
            cbxMasterList11.Width = 170;
            cbxMasterList11.Parent = this;
            cbxMasterList11.NodeColor = Color.White;
            cbxMasterList11.SetComboxShowType(0);
            cbxMasterList11.SetNormalImage = Resource.dropdown1;
            cbxMasterList11.SetInputNormalImage = Resource.dropdown1;
            cbxMasterList11.SetDownImage = Resource.dropdown1;
            cbxMasterList11.SetOnImage = Resource.dropdown1;
            cbxMasterList11.ShowDataTable = getMasters();
            cbxMasterList11.ControlHeight = 24;
            cbxMasterList11.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            cbxMasterList11.SetTxtReadOnly(true);
            // SizeChanged on a master combo drives cbxMasterList10_SizeChanged, which reloads the
            // paired group choices and blanks a master already used in another row.
            cbxMasterList11.SizeChanged += new EventHandler(cbxMasterList10_SizeChanged);
            cbxMasterList11.BringToFront();
            if (member != null)
            {
                cbxMasterList11.TreeDoubleClick = true;
                // A stored member's GUID is looked up in the equipment list to rebuild its label;
                // this also replaces _digitMasterList with that list.
                _digitMasterList = EquipmentList.GetIntance.GetDigitMaster();
                foreach (KeyValuePair<String, IDMRDigitMaster> kv in _digitMasterList)
                {
                    if (kv.Value.GetEquipmentGUID().Equals(member.MasterGuid))
                    {
                        if ((kv.Value as IDMRMaster).MasterType == MasterType.RepeaterMaster)
                        {
                            cbxMasterList11.SetTxtContent(string.Format("{0}_{1}", kv.Value.RepeaterAlias.Trim(), kv.Value.GetEquipmentName().Trim()), member.MasterGuid.ToString());
                        }
                        else
                        {
                            cbxMasterList11.SetTxtContent(kv.Value.GetEquipmentName(), member.MasterGuid.ToString());
                        }
                    }
                }
                // If no master matched, the raw GUID is shown as both text and tag, so the stored
                // GUID still comes back out of MemberList1.
                if (cbxMasterList11.ReturnSelectTag.Equals(string.Empty))
                {
                    cbxMasterList11.SetTxtContent(member.MasterGuid, member.MasterGuid);
                }
                cbxMasterList11.TreeDoubleClick = false;
            }
            this.Controls.Add(cbxMasterList11);

            //GroupID
            ControlFactroy.ComBoxControl cbxTalkGroupsList11 = new ControlFactroy.ComBoxControl();
            cbxTalkGroupsList11.Size = new Size(99, 24);
            cbxTalkGroupsList11.Name = "cbxTalkGroupsList1" + i.ToString();
            cbxTalkGroupsList11.Tag = i.ToString();
            cbxTalkGroupsList11.Width = 99;
            cbxTalkGroupsList11.Parent = this;
            cbxTalkGroupsList11.NodeColor = Color.White;
            cbxTalkGroupsList11.SetComboxShowType(0);
            cbxTalkGroupsList11.SetNormalImage = Resource.dropdown1;
            cbxTalkGroupsList11.SetInputNormalImage = Resource.dropdown1;
            cbxTalkGroupsList11.SetDownImage = Resource.dropdown1;
            cbxTalkGroupsList11.SetOnImage = Resource.dropdown1;
            // This call refills _groupList, which the loop below reads to name the stored group.
            cbxTalkGroupsList11.ShowDataTable = getTalkGroupLeft();
            cbxTalkGroupsList11.DataType = 255;
            cbxTalkGroupsList11.ControlHeight = 24;
            cbxTalkGroupsList11.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            cbxTalkGroupsList11.SetTxtReadOnly(true);
            cbxTalkGroupsList11.BringToFront();
            if (member != null)
            {
                // Scans every group: a radio ID equal to GroupID sets that group's name, while for
                // GroupID 16777215 or 0 each non-matching pass sets "All Call" or "ALL". With
                // _groupList empty nothing is selected, and an ID matching nothing leaves the
                // combo blank.
                foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
                {
                    if (member.GroupID.ToString().Equals(kv.Value.GetRadioID().ToString()))
                    {
                        cbxTalkGroupsList11.TreeDoubleClick = true;
                        cbxTalkGroupsList11.SetTxtContent(kv.Value.GetEquipmentName(), member.GroupID.ToString());
                        cbxTalkGroupsList11.TreeDoubleClick = false;
                    }
                    else if(member.GroupID.ToString().Equals("16777215"))
                    {
                        cbxTalkGroupsList11.TreeDoubleClick = true;
                        cbxTalkGroupsList11.SetTxtContent("All Call", member.GroupID.ToString());
                        cbxTalkGroupsList11.TreeDoubleClick = false;
                    }
                    else if (member.GroupID.ToString().Equals("0"))
                    {
                        cbxTalkGroupsList11.TreeDoubleClick = true;
                        cbxTalkGroupsList11.SetTxtContent("ALL", member.GroupID.ToString());
                        cbxTalkGroupsList11.TreeDoubleClick = false;
                    }
                }
            }
            this.Controls.Add(cbxTalkGroupsList11);

            // The local delete button shadows the designer field of the same name; its name
            // carries the row index so btnDelList10_Click can read the index back.
            MyButton btnDelList10 = new MyButton();
            btnDelList10.BackgroundImage = Resource.btn_delete;
            btnDelList10.BackMouseDownImage = Resource.btn_delete_down;
            btnDelList10.BackMouseOnImage = Resource.btn_delete_on;
            btnDelList10.BackNormalImage = Resource.btn_delete;
            btnDelList10.Name = "btnDelList1" + i.ToString();
            btnDelList10.Size = new System.Drawing.Size(20, 20);
            btnDelList10.TabIndex = 45;
            btnDelList10.Text = "-";
            btnDelList10.UseVisualStyleBackColor = true;
            btnDelList10.Click += new System.EventHandler(this.btnDelList10_Click);
            this.Controls.Add(btnDelList10);
            // Rows sit 30 pixels apart from _yLocation; the list's add button moves to the new
            // last row, just right of its delete button.
            cbxMasterList11.Location = new Point(24, _yLocation + i * 30);
            cbxTalkGroupsList11.Location = new Point(200, _yLocation + i * 30);
            btnDelList10.Location = new Point(302, _yLocation + i * 30);
            btnAddList10.Location = new Point(326, _yLocation + i * 30);
            this.btnAddList10.Size = Resource.btn_add.Size;
            this.AutoScroll = true;
        }

        /// <summary>
        /// 成员配置信息的移除
        /// </summary>
        private void btnDelList10Delete()
        {
            // Removes every first-list row, designer row 0 included. Two passes are made because
            // removing a control while enumerating Controls can skip the one that takes its place;
            // callers repeat the call ten times to finish the job.
            this.AutoScroll = false;
            foreach (Control con in this.Controls)
            {
                removeList1(con);
            }
            foreach (Control con in this.Controls)
            {
                removeList1(con);
            }
            this.AutoScroll = true;
        }

        /// <summary>
        /// 成员配置信息的移除
        /// </summary>
        private void removeList1(Control cont)
        {
            // Matching is by substring, so any row index, designer row 0 included, qualifies,
            // while "btnAddList10" matches none of the three prefixes and stays.
            if (cont.Name.Contains("cbxMasterList1"))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Contains("cbxTalkGroupsList1"))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Contains("btnDelList1"))
            {
                this.Controls.Remove(cont);
                return;
            }

        }
        /// <summary>
        /// 成员配置信息的移除
        /// </summary>
        private void btnDelList20Delete()
        {
            this.AutoScroll = false;
            foreach (Control con in this.Controls)
            {
                removeList2(con);
            }
            foreach (Control con in this.Controls)
            {
                removeList2(con);
            }
            this.AutoScroll = true;
        }
        /// <summary>
        /// 删除成员2中的成员
        /// </summary>
        /// <param name="cont"></param>
        private void removeList2(Control cont)
        {
            if (cont.Name.Contains("cbxMasterList2"))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Contains("cbxTalkGroupsList2"))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Contains("btnDelList2"))
            {
                this.Controls.Remove(cont);
                return;
            }

        }
        /// <summary>
        /// 删除配置信息
        /// 成员一里的删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelList10_Click(object sender, EventArgs e)
        {
            // Deletes one first-list row and closes the gap. The row index is read from the
            // button's name; mode "2" keeps row 0 and mode "3" keeps rows 0 and 1, the rows
            // showList creates for those modes. Higher rows are then renamed one index down and
            // moved up 30 pixels, and the add button is placed on the new last row.
            this.AutoScroll = false;
            MyButton btn = (MyButton)sender;
            // "btnDelList1" is 11 characters long, so the rest of the name is the index:
            // "btnDelList13" gives "3".
            string i = (btn.Name).Substring(11, (btn.Name).Length - 11);
            if (cbxMode.ReturnSelectTag.Equals("2"))
            {
                if (int.Parse(i) <= 0)
                {
                    return;
                }
            }
            else if (cbxMode.ReturnSelectTag.Equals("3"))
            {
                if (int.Parse(i) <= 1)
                {
                    return;
                }
            }
            // Two passes, as one pass over Controls can skip a control after a removal.
            foreach (Control con in this.Controls)
            {
                removeList1ByFlag(i, con);
            }
            foreach (Control con in this.Controls)
            {
                removeList1ByFlag(i, con);
            }
            // j counts the rows left. Example: rows 0 to 3 with row 1 deleted gives j = 3; rows 2
            // and 3 become 1 and 2 at _yLocation + 30 and + 60, and the add button goes to row 2's
            // line.
            int j = 0;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList1"))
                {
                    j++;
                }
            }
            btnAddList10.Location = new Point(326, _yLocation + (j - 1) * 30);
            // Renaming runs upward from i + 1, so each new name is free when assigned; the Tags
            // change with the names, keeping master and group combos paired.
            for (int k = int.Parse(i) + 1; k <= j; k++)
            {
                setList1NameTag(k);

            }
            // Every row from the deleted index onward is placed at the height of its new index.
            for (int k = int.Parse(i); k < j; k++)
            {
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Equals("cbxMasterList1" + k))
                    {
                        con.Location = new Point(24, _yLocation + (k) * 30);
                    }
                    if (con.Name.Equals("cbxTalkGroupsList1" + k))
                    {
                        con.Location = new Point(200, _yLocation + (k) * 30);
                    }
                    if (con.Name.Equals("btnDelList1" + k))
                    {
                        con.Location = new Point(302, _yLocation + (k) * 30);
                    }

                }
            }
            this.AutoScroll = true;
        }

        /// <summary>
        /// 重新设置
        /// </summary>
        /// <param name="k"></param>
        private void setList1NameTag(int k)
        {
            // Renames row k to k - 1: both combos get the new name and Tag, the delete button only
            // the new name.
            foreach (Control con in this.Controls)
            {
                if (con.Name.Equals("cbxMasterList1" + k))
                {
                    con.Name = "cbxMasterList1" + (k - 1).ToString();
                    con.Tag = ((k - 1).ToString());
                }
                if (con.Name.Equals("cbxTalkGroupsList1" + k))
                {
                    con.Name = "cbxTalkGroupsList1" + (k - 1).ToString();
                    con.Tag = ((k - 1).ToString());
                }
                if (con.Name.Equals("btnDelList1" + k))
                {
                    con.Name = "btnDelList1" + (k - 1).ToString();
                }
            }
        }

        /// <summary>
        /// 删除成员1中的成员
        /// </summary>
        /// <param name="i"></param>
        /// <param name="cont"></param>
        private void removeList1ByFlag(string i, Control cont)
        {
            // Removes cont only if its name equals a first-list row name with index i exactly, so
            // rows whose names merely contain that text stay.
            if (cont.Name.Equals("cbxMasterList1" + i))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Equals("cbxTalkGroupsList1" + i))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Equals("btnDelList1" + i))
            {
                this.Controls.Remove(cont);
                return;
            }

        }

        /// <summary>
        /// 成员2的按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddList21_Click(object sender, EventArgs e)
        {
            // Appends an empty row to the second list.
            addMemberList2(null);   
        }
        /// <summary>
        /// 添加成员
        /// </summary>
        private void addMemberList2(BasicDataContainer.IMember member)
        {
            // Second-list twin of addMemberList1: the same naming with "2", talk groups from
            // getTalkGroup so there is no "ALL" choice, and columns at x 399, 576 and 678 with the
            // add button at 701. Unlike the first list, the add button is not resized here.
            this.AutoScroll = false;
            int i = 0;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList2"))
                {
                    i++;
                }
            }
            ControlFactroy.ComBoxControl cbxMasterList21 = new ControlFactroy.ComBoxControl();
            cbxMasterList21.Name = "cbxMasterList2" + i.ToString();
            cbxMasterList21.Tag = i.ToString();
            cbxMasterList21.Width = 170;
            cbxMasterList21.Parent = this;
            cbxMasterList21.NodeColor = Color.White;
            cbxMasterList21.SetComboxShowType(0);
            cbxMasterList21.SetNormalImage = Resource.dropdown1;
            cbxMasterList21.SetInputNormalImage = Resource.dropdown1;
            cbxMasterList21.SetDownImage = Resource.dropdown1;
            cbxMasterList21.SetOnImage = Resource.dropdown1;
            cbxMasterList21.ShowDataTable = getMasters();
            cbxMasterList21.ControlHeight = 24;
            cbxMasterList21.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            cbxMasterList21.SizeChanged += new EventHandler(cbxMasterList10_SizeChanged);
            cbxMasterList21.SetTxtReadOnly(true);
            cbxMasterList21.BringToFront();
            if (member != null)
            {
                cbxMasterList21.TreeDoubleClick = true;
                _digitMasterList = EquipmentList.GetIntance.GetDigitMaster();
                foreach (KeyValuePair<String, IDMRDigitMaster> kv in _digitMasterList)
                {
                    if (kv.Value.GetEquipmentGUID().Equals(member.MasterGuid))
                    {
                        if ((kv.Value as IDMRMaster).MasterType == MasterType.RepeaterMaster)
                        {
                            cbxMasterList21.SetTxtContent(string.Format("{0}_{1}", kv.Value.RepeaterAlias.Trim(), kv.Value.GetEquipmentName().Trim()), member.MasterGuid.ToString());
                        }
                        else
                        {
                            cbxMasterList21.SetTxtContent(kv.Value.GetEquipmentName(), member.MasterGuid.ToString());
                        }
                    }
                }
                if (cbxMasterList21.ReturnSelectTag.Equals(string.Empty))
                {
                    cbxMasterList21.SetTxtContent(member.MasterGuid, member.MasterGuid);
                }
                cbxMasterList21.TreeDoubleClick = false;
            }
            
            this.Controls.Add(cbxMasterList21);

            //GroupID
            ControlFactroy.ComBoxControl cbxTalkGroupsList21 = new ControlFactroy.ComBoxControl();
            cbxTalkGroupsList21.Name = "cbxTalkGroupsList2" + i.ToString();
            cbxTalkGroupsList21.Tag = i.ToString();
            cbxTalkGroupsList21.Width = 99;
            cbxTalkGroupsList21.Parent = this;
            cbxTalkGroupsList21.NodeColor = Color.White;
            cbxTalkGroupsList21.SetComboxShowType(0);
            cbxTalkGroupsList21.SetNormalImage = Resource.dropdown1;
            cbxTalkGroupsList21.SetInputNormalImage = Resource.dropdown1;
            cbxTalkGroupsList21.SetDownImage = Resource.dropdown1;
            cbxTalkGroupsList21.SetOnImage = Resource.dropdown1;
            cbxTalkGroupsList21.ShowDataTable = getTalkGroup();
            cbxTalkGroupsList21.DataType = 255;
            cbxTalkGroupsList21.ControlHeight = 24;
            cbxTalkGroupsList21.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            cbxTalkGroupsList21.SetTxtReadOnly(true);
            cbxTalkGroupsList21.BringToFront();
            if (member != null)
            {
                foreach (KeyValuePair<String, IDMRGroup> kv in _groupList)
                {
                    if (member.GroupID.ToString().Equals(kv.Value.GetRadioID().ToString()))
                    {
                        cbxTalkGroupsList21.TreeDoubleClick = true;
                        cbxTalkGroupsList21.SetTxtContent(kv.Value.GetEquipmentName(), member.GroupID.ToString());
                        cbxTalkGroupsList21.TreeDoubleClick = false;
                    }
                    else if (member.GroupID.ToString().Equals("16777215"))
                    {
                        cbxTalkGroupsList21.TreeDoubleClick = true;
                        cbxTalkGroupsList21.SetTxtContent("All Call", member.GroupID.ToString());
                        cbxTalkGroupsList21.TreeDoubleClick = false;
                    }
                    else if (member.GroupID.ToString().Equals("0"))
                    {
                        cbxTalkGroupsList21.TreeDoubleClick = true;
                        cbxTalkGroupsList21.SetTxtContent("ALL", member.GroupID.ToString());
                        cbxTalkGroupsList21.TreeDoubleClick = false;
                    }
                }
            }
            this.Controls.Add(cbxTalkGroupsList21);

            MyButton btnDelList20 = new MyButton();
            btnDelList20.BackgroundImage = Resource.btn_delete;
            btnDelList20.BackMouseDownImage = Resource.btn_delete_down;
            btnDelList20.BackMouseOnImage = Resource.btn_delete_on;
            btnDelList20.BackNormalImage = Resource.btn_delete;
            btnDelList20.Name = "btnDelList2" + i.ToString();
            btnDelList20.Size = new System.Drawing.Size(20, 20);
            btnDelList20.TabIndex = 45;
            btnDelList20.Text = "-";
            btnDelList20.UseVisualStyleBackColor = true;
            btnDelList20.Click += new System.EventHandler(this.btnDelList20_Click);
            this.Controls.Add(btnDelList20);
            cbxMasterList21.Location = new Point(399, _yLocation + i * 30);
            cbxTalkGroupsList21.Location = new Point(576, _yLocation + i * 30);
            btnDelList20.Location = new Point(678, _yLocation + i * 30);
            btnAddList20.Location = new Point(701, _yLocation + i * 30);
            this.AutoScroll = true;
        }
        /// <summary>
        /// 成员2的数据删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelList20_Click(object sender, EventArgs e)
        {
            // Deletes one second-list row in the same way as btnDelList10_Click. Only mode "1"
            // protects a row, row 0; in modes "2" and "3" the second list's row-0 delete button is
            // hidden by showList or SendListData.
            this.AutoScroll = false;
            MyButton btn = (MyButton)sender;
            string i = (btn.Name).Substring(11, (btn.Name).Length - 11);
            if (cbxMode.ReturnSelectTag.Equals("1"))
            {
                if (int.Parse(i) <= 0)
                {
                    return;
                }
            }
            foreach (Control con in this.Controls)
            {
                removeList2(i, con);
            }
            foreach (Control con in this.Controls)
            {
                removeList2(i, con);
            }
            int j = 0;
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList2"))
                {
                    j++;
                }
            }
            // The add button goes to the new last row; renaming and repositioning then follow the
            // same steps as the first list.
            btnAddList20.Location = new Point(701, _yLocation + (j - 1) * 30);
            for (int k = int.Parse(i) + 1; k <= j; k++)
            {
                reSetList2NameTag(k);

            }
            for (int k = int.Parse(i); k < j; k++)
            {
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Equals("cbxMasterList2" + k))
                    {
                        con.Location = new Point(399, _yLocation + (k) * 30);
                    }
                    if (con.Name.Equals("cbxTalkGroupsList2" + k))
                    {
                        con.Location = new Point(576, _yLocation + (k) * 30);
                    }
                    if (con.Name.Equals("btnDelList2" + k))
                    {
                        con.Location = new Point(678, _yLocation + (k) * 30);
                    }

                }
            }
            this.AutoScroll = true;
        }
        /// <summary>
        /// 重新设置
        /// </summary>
        /// <param name="k"></param>
        private void reSetList2NameTag(int k)
        {
            // Renames second-list row k to k - 1, Tags included for the two combos.
            foreach (Control con in this.Controls)
            {
                if (con.Name.Equals("cbxMasterList2" + k))
                {
                    con.Name = "cbxMasterList2" + (k - 1).ToString();
                    con.Tag = ((k - 1).ToString());
                }
                if (con.Name.Equals("cbxTalkGroupsList2" + k))
                {
                    con.Name = "cbxTalkGroupsList2" + (k - 1).ToString();
                    con.Tag = ((k - 1).ToString());
                }
                if (con.Name.Equals("btnDelList2" + k))
                {
                    con.Name = "btnDelList2" + (k - 1).ToString();
                }
            }
        }

        /// <summary>
        /// 删除成员2中的成员
        /// </summary>
        /// <param name="i"></param>
        /// <param name="cont"></param>
        private void removeList2(string i, Control cont)
        {
            // Exact-name removal of second-list row i; the one-argument removeList2 is the
            // substring version that clears the whole list.
            if (cont.Name.Equals("cbxMasterList2" + i))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Equals("cbxTalkGroupsList2" + i))
            {
                this.Controls.Remove(cont);
                return;
            }
            if (cont.Name.Equals("btnDelList2" + i))
            {
                this.Controls.Remove(cont);
                return;
            }

        }
        /// <summary>
        /// Keeps the hot-key box enabled only while Quick Dispatch is selected.
        /// </summary>
        private void ucCheckQuick_Click(object sender, EventArgs e)
        {
            txtHotkey.Enabled = ucCheckQuick.Selected;
        }

        /// <summary>
        /// Runs for any master combo, designer or created. When the selected GUID belongs to a
        /// known master, the talk-group combo with the same Tag in the same list gets that master's
        /// groups through getTalkGroupByIds and is blanked. Then, if another master combo in either
        /// list already holds the same GUID, this combo is blanked, so each master appears at most
        /// once per link. Any exception is dropped.
        /// </summary>
        private void cbxMasterList10_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ControlFactroy.ComBoxControl cbxMaster = (ControlFactroy.ComBoxControl)sender;
                string guid = cbxMaster.ReturnSelectTag;
                // An empty or unknown GUID matches no master, leaving the group choices as they
                // were.
                foreach (KeyValuePair<String, IDMRDigitMaster> kv in _digitMasterList)
                {
                    if (kv.Value.GetEquipmentGUID().Equals(guid))
                    {
                        foreach (Control con in this.Controls)
                        {
                            // The Name prefix test keeps the pairing inside one list, since both
                            // lists number rows from 0 and so share Tag values.
                            if (cbxMaster.Name.Contains("cbxMasterList1") && con.Name.Contains("cbxTalkGroupsList1") && con.Tag.Equals(cbxMaster.Tag))
                            {
                                ControlFactroy.ComBoxControl cbxGroup = (ControlFactroy.ComBoxControl)con;
                                cbxGroup.ShowDataTable = getTalkGroupByIds(kv.Value.GetGroupIDs());
                                cbxGroup.TreeDoubleClick = true;
                                cbxGroup.SetTxtContent("", "");
                                cbxGroup.TreeDoubleClick = false;
                            }
                            else if (cbxMaster.Name.Contains("cbxMasterList2") && con.Name.Contains("cbxTalkGroupsList2") && con.Tag.Equals(cbxMaster.Tag))
                            {
                                ControlFactroy.ComBoxControl cbxGroup = (ControlFactroy.ComBoxControl)con;
                                cbxGroup.ShowDataTable = getTalkGroupByIds(kv.Value.GetGroupIDs());
                                cbxGroup.TreeDoubleClick = true;
                                cbxGroup.SetTxtContent("", "");
                                cbxGroup.TreeDoubleClick = false;
                            }
                        }
                    }
                }
                // Example: picking master M in second-list row 1 while first-list row 0 already
                // holds M blanks second-list row 1, after its group choices were already reloaded
                // above.
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Contains("cbxMasterList1"))
                    {
                        ControlFactroy.ComBoxControl cbxConMaster = (ControlFactroy.ComBoxControl)con;
                        if (cbxConMaster != cbxMaster && guid.Equals(cbxConMaster.ReturnSelectTag))
                        {
                            cbxMaster.TreeDoubleClick = true;
                            cbxMaster.SetTxtContent("", "");
                            cbxMaster.TreeDoubleClick = false;
                        }
                    }
                    else if (con.Name.Contains("cbxMasterList2"))
                    {
                        ControlFactroy.ComBoxControl cbxConMaster = (ControlFactroy.ComBoxControl)con;
                        if (cbxConMaster != cbxMaster && guid.Equals(cbxConMaster.ReturnSelectTag))
                        {
                            cbxMaster.TreeDoubleClick = true;
                            cbxMaster.SetTxtContent("", "");
                            cbxMaster.TreeDoubleClick = false;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds both lists when the mode tag differs from _type; events with an unchanged tag
        /// do nothing. Every row is removed and recreated empty: mode "3" hides the second list
        /// entirely, other modes give it a fresh row 0, and showList then sets up the first list.
        /// </summary>
        private void cbxMode_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_type.Equals(cbxMode.ReturnSelectTag))
                {
                    bool flag = true;
                    // Mode "3" uses only the first list, so the second list is trimmed to a blank
                    // row 0 and hidden along with its label and add button.
                    if (cbxMode.ReturnSelectTag.ToString().Equals("3"))
                    {
                        flag = false;
                        this.clearMember2();
                    }
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name.Contains("cbxMasterList2"))
                        {
                            con.Visible = flag;
                        }
                        if (con.Name.Contains("cbxTalkGroupsList2"))
                        {
                            con.Visible = flag;
                        }
                        if (con.Name.Contains("btnDelList2"))
                        {
                            con.Visible = flag;
                        }
                        if (con.Name.Contains("btnAddList2"))
                        {
                            con.Visible = flag;
                        }
                    }
                    lblMemberList2.Visible = flag;
                    // Ten rounds remove all rows of both lists, designer rows included, before new
                    // ones are created.
                    for (int i = 0; i < 10; i++)
                    {
                        btnDelList10Delete();
                        btnDelList20Delete();
                    }
                    // For modes "1" and "2" a new empty second-list row 0 is created once the old
                    // one is gone.
                    if (flag && this.Controls.Find("cbxMasterList20", true).Length <= 0)
                    {
                        this.AutoScroll = false;
                        this.addMemberList2(null);
                        lblMemberList2.Visible = true;
                        btnAddList20.Visible = true;
                        if (btnDelList20 != null)
                        {
                            btnDelList20.Visible = true;
                        }
                        this.AutoScroll = true;
                    }
                    // The tag is recorded last, so an exception above leaves _type unchanged and
                    // the next event tries the rebuild again.
                    showList();
                    _type = cbxMode.ReturnSelectTag;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Makes sure first-list row 0 exists, then applies the mode's button rules. Mode "1":
        /// first-list add and row-0 delete hidden, second-list add shown. Modes "2" and "3":
        /// first-list add shown, second-list row-0 delete and add hidden. Mode "3" also appends a
        /// second first-list row, giving the two rows btnDelList10_Click protects in that mode.
        /// </summary>
        private void showList()
        {
            if (this.Controls.Find("cbxMasterList10", true).Length <= 0) 
            {

                this.addMemberList1(null);
                lblMemberList1.Visible = true;
                btnAddList10.Visible = true;

                if (btnDelList10 != null)
                {
                    btnDelList10.Visible = true;
                }

            }
            if (cbxMode.ReturnSelectTag.ToString().Equals("1"))
            {
                foreach (Control con in this.Controls)
                {
                    if (con.Name.Contains("btnDelList10"))
                    {
                        con.Visible = false;
                    }
                    if (con.Name.Contains("btnAddList10"))
                    {
                        con.Visible = false;
                    }
                }
                btnAddList20.Visible = true;
            }
            else if (cbxMode.ReturnSelectTag.ToString().Equals("2") || cbxMode.ReturnSelectTag.ToString().Equals("3"))
            {
                    btnAddList10.Visible = true;
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name.Contains("btnDelList20"))
                        {
                            con.Visible = false;
                        }
                        if (con.Name.Contains("btnAddList20"))
                        {
                            con.Visible = false;
                        }
                    }
                    if (cbxMode.ReturnSelectTag.ToString().Equals("3"))
                    {
                        addMemberList1(null);
                    }
            }         
            
        }

        /// <summary>
        /// Trims the second list to a blank row 0 in the same way as clearMember1, and puts its add
        /// button at x 620 on row 0's line.
        /// </summary>
        private void clearMember2()
        {
            this.AutoScroll = false;
            
            foreach (Control con in this.Controls)
            {
                if (con.Name.Contains("cbxMasterList2") && !con.Name.Equals("cbxMasterList20"))
                {
                    this.Controls.Remove(con);
                }
                if (con.Name.Contains("cbxTalkGroupsList2") && !con.Name.Equals("cbxTalkGroupsList20"))
                {
                    this.Controls.Remove(con);
                }
                if (con.Name.Contains("btnDelList2") && !con.Name.Equals("btnDelList20"))
                {

                    this.Controls.Remove(con);
                }
                if (con.Name.Equals("cbxMasterList20"))
                {
                    ControlFactroy.ComBoxControl cbxMaster = (ControlFactroy.ComBoxControl)con;
                    cbxMaster.TreeDoubleClick = true;
                    cbxMaster.SetTxtContent("", "");
                    cbxMaster.TreeDoubleClick = false;
                }
                if (con.Name.Equals("cbxTalkGroupsList20"))
                {
                    ControlFactroy.ComBoxControl cbxGroup = (ControlFactroy.ComBoxControl)con;
                    cbxGroup.TreeDoubleClick = true;
                    cbxGroup.SetTxtContent("", "");
                    cbxGroup.TreeDoubleClick = false;
                }
            }
            btnAddList20.Location = new Point(620, _yLocation);
            this.AutoScroll = true;
        }

        /// <summary>
        /// Marking every character handled keeps typed text out of the box; the shown text comes
        /// only from KeyDown.
        /// </summary>
        private void txtHotkey_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Replaces the text with the name of the whole key combination, e.g. Ctrl+F5 gives "F5,
        /// Control", so a single key press sets the hot key.
        /// </summary>
        private void txtHotkey_KeyDown(object sender, KeyEventArgs e)
        {
            txtHotkey.Text = string.Empty;
            txtHotkey.Text = e.KeyData.ToString();
        }
    }
}
