/*
 * Fills the settings page's list grid, dgvList, from the data container's singleton lists,
 * choosing the list by _tempType, the name of the open panel. initData builds one DataTable per
 * panel and binds its sorted DefaultView. It hands the dispatch and device panels to their own
 * builders. DataGridList_Device rebuilds the radio list on the UI thread. After each load,
 * ModifyFollowsList enables or greys out Modify from the row count. The _groupList, _userList,
 * _radioList and other list fields are replaced with the container's current lists as each page
 * loads. sendData and sendDataCancel pass the selected row to sendDetailData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        /// <summary>
        /// Loads the list of the open page (_tempType) from the data container into the grid.
        /// Column 0 of every list holds the record's GUID, hidden; the editors and the
        /// save, delete and select code read the other cells by index.
        /// </summary>
        private void initData()
        {
            // If reading a list or building the table throws, the error is logged. The grid keeps
            // whatever DataSource it had, because the binding below is never reached.
            try
            {
                // A new table is built on every call. Rows.Add fills cells by position, so every
                // Rows.Add argument order below must match the order in which its columns were
                // added.
                DataTable dataTable = new DataTable();
                switch (_tempType)
                {
                    case "pnlDispatch":
                        // The dispatch and device builders bind the grid themselves. Returning
                        // here skips the shared binding and column hiding at the end of the
                        // switch.
                        DataGridList_Dispatch();
                        return;
                    case "pnlDevice":
                        DataGridList_Device();
                        return;
                    case "pnlGroupSelect":
                        // The logic groups have their own tree; the grid keeps the talk groups.
                        _groupList = EquipmentList.GetIntance.GetGroupList();
                        dataTable.Columns.Add("colGroupGUID", typeof(string));
                        // Typed uint so the view sorts IDs numerically: 2 comes before 10, where a
                        // string column would put "10" first.
                        dataTable.Columns.Add(GetLanguageName("colGroupID"), typeof(uint));
                        dataTable.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                        foreach (KeyValuePair<string, IDMRGroup> group in _groupList)
                        {
                            // The reserved group 16777215 is never listed.
                            if (!group.Value.GetRadioID().Equals(16777215))
                            {
                                dataTable.Rows.Add(group.Value.GetEquipmentGUID(), group.Value.GetRadioID(), group.Value.GetEquipmentName(), group.Value.GetDescription());
                            }
                        }
                        // The sort names the column by its translated header, so it must use the
                        // same GetLanguageName key as the column it sorts.
                        dataTable.DefaultView.Sort = GetLanguageName("colGroupID");
                        break;
                    case "pnlUsers":
                        _userList = UserAccountList.GetIntance.GetUserAccountList();
                        dataTable.Columns.Add("UserGUID", typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colUserCode"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colUserName"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colCallID"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colRight"), typeof(string));
                        // These three object columns hold the account's lists as returned, for the
                        // editor to read. They are hidden after binding.
                        dataTable.Columns.Add("MasterGUIDList", typeof(object));
                        dataTable.Columns.Add("PermissionWordList", typeof(object));
                        dataTable.Columns.Add("GroupGUIDList", typeof(object));
                        dataTable.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                        dataTable.Columns.Add("Password", typeof(string));
                        dataTable.Columns.Add("PictureGUID", typeof(string));
                        foreach (KeyValuePair<string, IUserAccount> user in _userList)
                        {
                            // Role 0 shows as administrator; every other role value shows as
                            // dispatcher.
                            dataTable.Rows.Add(user.Value.GetUserGUID(), user.Value.GetUserName(), user.Value.GetDisplayName(), user.Value.GetCallID(),
                                GetLanguageName(user.Value.GetRole() == 0 ? "RoleAdministrator" : "RoleDispatcher"),
                                user.Value.GetMasterGUIDList(), user.Value.GetPermissionWordList(), user.Value.GetGroupGUIDList(),
                                user.Value.GetDescription(), user.Value.GetPwd(), user.Value.GetPictureGUID());
                        }
                        dataTable.DefaultView.Sort = GetLanguageName("colUserCode");
                        break;
                    case "pnlAudioLink":
                        _audioLink = AudioLinkList.GetIntance.GetAudioLinkList();
                        dataTable.Columns.Add("AudioLinkGUID", typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colActive"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colName"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("colType"), typeof(string));
                        foreach (KeyValuePair<string, IAudioLink> link in _audioLink)
                        {
                            // The editor matches the active and mode cells against these texts.
                            string mode = link.Value.LinkMode == LinkMode.SingleOneToMore ? "SOneToMany"
                                : link.Value.LinkMode == LinkMode.SingleMoreToOne ? "SManyToOne" : "MManyToMany";
                            dataTable.Rows.Add(link.Value.AudioLinkGuid, GetLanguageName(link.Value.Active ? "colActive" : "colNotActive"),
                                link.Value.LinkName, GetLanguageName(mode));
                        }
                        break;
                    case "pnlMail":
                        // The mail page has no list; its editor shows the one mail setting.
                        return;
                    case "pnlTimeMessage":
                        _timeMessageList = TimeMessageList.GetIntance.GetTimeMessageList();
                        dataTable.Columns.Add("TimeMessageGUID", typeof(string));
                        dataTable.Columns.Add(GetLanguageName("MessageContent"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("SendPattern"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("lblStartTime"), typeof(string));
                        foreach (KeyValuePair<string, ITimeMessage> message in _timeMessageList)
                        {
                            // The send mode number is appended to the text key: SendMode 2 looks
                            // up "SendTimeMode2".
                            dataTable.Rows.Add(message.Value.TimeMessageGuid, message.Value.MessageContent,
                                GetLanguageName("SendTimeMode" + message.Value.SendMode), message.Value.SendTime);
                        }
                        break;
                    case "pnlTelemetry":
                        _telemetryList = TelemetryList.GetIntance.GetTelemetryList();
                        dataTable.Columns.Add("TelemetryGUID", typeof(string));
                        dataTable.Columns.Add(GetLanguageName("TelemetryDirection"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("TelemetryAction"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("TelemetryDescription"), typeof(string));
                        foreach (KeyValuePair<string, ITelemetry> telemetry in _telemetryList)
                        {
                            // The same texts as the telemetry editor's lists: an output has four
                            // actions, an input two states.
                            string action = telemetry.Value.Direction == 0 ? "cmbAction" + (telemetry.Value.Action + 1) : "TelemetryStatus" + (telemetry.Value.Action + 1);
                            dataTable.Rows.Add(telemetry.Value.TelemetryGuid, GetLanguageName("TelemetryDirection" + (telemetry.Value.Direction + 1)),
                                GetLanguageName(action), telemetry.Value.Description);
                        }
                        break;
                    case "pnlEncrypt":
                        _encryptList = EncryptList.GetIntance.GetEncryptList();
                        dataTable.Columns.Add("EncryptGUID", typeof(string));
                        // ID and length are int columns, so the ID sort at 126 is numeric.
                        dataTable.Columns.Add(GetLanguageName("EncryptID"), typeof(int));
                        dataTable.Columns.Add(GetLanguageName("EncryptAlias"), typeof(string));
                        dataTable.Columns.Add(GetLanguageName("EncryptLength"), typeof(int));
                        dataTable.Columns.Add(GetLanguageName("EncryptKeyValue"), typeof(string));
                        foreach (KeyValuePair<string, IEncrypt> encrypt in _encryptList)
                        {
                            dataTable.Rows.Add(encrypt.Value.Guid, encrypt.Value.ID, encrypt.Value.Alias, encrypt.Value.Length, encrypt.Value.KeyValue);
                        }
                        dataTable.DefaultView.Sort = GetLanguageName("EncryptID");
                        break;
                    default:
                        // An unknown panel name leaves the grid and the Modify button as they
                        // were.
                        return;
                }
                // Binding the DefaultView keeps its Sort. The grid generates its columns in table
                // order, so grid column i is table column i, which the hiding below relies on.
                this.dgvList.DataSource = dataTable.DefaultView;
                // The count is taken from the table; the view has a sort but no filter, so both
                // hold the same rows.
                this.ModifyFollowsList(dataTable.Rows.Count);
                // Must follow the DataSource assignment, because the grid's columns exist only
                // once it is bound.
                this.dgvList.Columns[0].Visible = false;
                if (_tempType.Equals("pnlUsers"))
                {
                    // Users: columns 1 to 4 stay visible. From 5 on, only 8 (description) shows.
                    // The lists at 5–7, the password at 9 and the picture GUID at 10 stay hidden.
                    for (int i = 5; i < dataTable.Columns.Count; i++)
                    {
                        this.dgvList.Columns[i].Visible = i == 8;
                    }
                }
                // Fill widths for the visible columns only
                this.dgvList.PerformLayout();
            }
            catch (Exception ex)
            {
                // Logged under className plus the method name, with level 0, message and stack
                // trace.
                _pBusinessCenter.GetWriteLogFileContent(className + "initData", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the radio list in the same 18 columns as the imported rows (CheckDeviceImportData
        /// and EcxelToDataGridView); only the ID, name, description and talk group name show.
        /// </summary>
        private void DataGridList_Device()
        {
            // A device reply rebuilds the list from the thread that handles it.
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has rebuilt the list. The
                // re-entered call sees InvokeRequired false and does the work.
                this.Invoke(new Action(this.DataGridList_Device));
                return;
            }
            try
            {
                // Eighteen columns, indices 0 to 17. The loop below writes cells by these indices,
                // so adding or reordering a column shifts every later index.
                DataTable dt = new DataTable();
                dt.Columns.Add("DeviceGUID", typeof(string));
                dt.Columns.Add(GetLanguageName("colRadioID"), typeof(uint));
                dt.Columns.Add(GetLanguageName("colRadioName"), typeof(string));
                dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                dt.Columns.Add("HasGps", typeof(string));
                dt.Columns.Add("Status", typeof(string));
                dt.Columns.Add("GroupGUID", typeof(string));
                dt.Columns.Add("IconGUID", typeof(string));
                dt.Columns.Add("MasterGUID", typeof(string));
                dt.Columns.Add("ImageGUID", typeof(string));
                dt.Columns.Add("HasTms", typeof(string));
                dt.Columns.Add("EnableGps", typeof(string));
                dt.Columns.Add("GpsInterval", typeof(string));
                dt.Columns.Add("RRSInterval", typeof(string));
                dt.Columns.Add(GetLanguageName("colRadioGroupName"), typeof(string));
                dt.Columns.Add("Andorflag", typeof(string));
                dt.Columns.Add("Distance", typeof(string));
                dt.Columns.Add("lblRadioType", typeof(string));
                _radioList = EquipmentList.GetIntance.GetRadioList();
                foreach (KeyValuePair<string, IDMRRadio> radio in _radioList)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = radio.Value.GetEquipmentGUID();
                    dr[1] = radio.Value.GetRadioID();
                    dr[2] = radio.Value.GetEquipmentName();
                    dr[3] = radio.Value.GetDescription();
                    dr[4] = radio.Value.GetHasGps();
                    // The online status is fetched by the "Online" key and stored as text.
                    dr[5] = radio.Value.GetStatus("Online");
                    dr[6] = radio.Value.GetTalkGroupGUID();
                    dr[7] = radio.Value.GetIconGUID();
                    dr[8] = radio.Value.GetLoginMasterGUID();
                    dr[9] = radio.Value.GetImageGUID();
                    dr[10] = radio.Value.GetHasTms();
                    dr[11] = radio.Value.GetEnableGps();
                    dr[12] = radio.Value.GetGpsInterval();
                    dr[13] = radio.Value.GetRRSInterval();
                    // The talk group name is looked up by the radio's group GUID. If no group is
                    // found, or it is the reserved group, cell 14 stays DBNull and shows empty.
                    IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(radio.Value.GetTalkGroupGUID());
                    if (group != null && !group.GetRadioID().Equals(16777215))
                    {
                        dr[14] = group.GetEquipmentName();
                    }
                    dr[15] = radio.Value.GetAndOrFlag();
                    dr[16] = radio.Value.GetDistance();
                    dr[17] = radio.Value.RadioType;
                    dt.Rows.Add(dr);
                }
                // The radio ID column is uint, so the list sorts numerically by ID.
                dt.DefaultView.Sort = GetLanguageName("colRadioID");
                this.dgvList.DataSource = dt.DefaultView;
                this.ModifyFollowsList(dt.Rows.Count);
                // Every column, including GUID column 0, gets an explicit Visible value. Only ID
                // (1), name (2), description (3) and group name (14) show.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    this.dgvList.Columns[i].Visible = i == 1 || i == 2 || i == 3 || i == 14;
                }
                // Fill widths for the visible columns only
                this.dgvList.PerformLayout();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "DataGridList_Device", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// As for the dispatch stations' list: an empty list disables Modify and the detail view,
        /// since there is no row to edit; otherwise Modify is offered.
        /// </summary>
        private void ModifyFollowsList(int rows)
        {
            // Zero rows, or a negative count, greys out Modify and disables the detail view.
            if (rows <= 0)
            {
                this.mybtnModify.Enabled = false;
                this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                // Greyed text colour; the enabled branch sets the same dark text colour the
                // account editor uses for its labels.
                this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                ucCheckDetail.SetEnable(false);
            }
            else
            {
                this.mybtnModify.Enabled = true;
                this.mybtnModify.BackgroundImage = Resource.btn1;
                // The enabled branch only restores the button. It does not call
                // ucCheckDetail.SetEnable.
                this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
            }
        }

        /// <summary>
        /// Shows the selected row, if any, in the page's editor (see sendDetailData).
        /// </summary>
        private void sendData()
        {
            // With no selected row nothing happens, and the editor keeps its current contents.
            if (this.dgvList.SelectedRows.Count > 0)
            {
                this.sendDetailData();
            }
        }

        /// <summary>
        /// Drops what the editor holds and shows the selected row again.
        /// </summary>
        private void sendDataCancel()
        {
            // Cancelling re-reads the selected row through sendData, so with no selection the
            // editor's content is left untouched.
            this.sendData();
        }
    }
}
