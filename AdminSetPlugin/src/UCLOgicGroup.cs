/*
 * Shows the logic groups from EquipmentList as a tree, with an edit panel below it for one group's
 * parent, name and description. The constructor copies each group into a DataTable and builds the
 * tree from it recursively. Each node keeps the group's GUID in Name, its parent's GUID in Tag and
 * its description in ToolTipText. Selecting a node fills the panel read-only, while AddLogicGroup
 * and EditLogicGroup unlock it; the properties then report the typed text and the selected node's
 * values. getName maps a GUID back to a name through the cached group dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using BusinessCenter;
using BasicDataContainer;
using ClientConfig;

namespace AdminSetPlugin
{
    public partial class UCLogicGroup : UserControl
    {
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Filled once in the constructor; getName and logicGroupCount read it rather than the
        /// tree.
        /// </summary>
        private Dictionary<string, ILogicGroup> _logictGroupList;

        public string ParentGUID
        {
            get 
            {
                // Tag holds the selected node's parent GUID, so this is the parent of the
                // selection, or empty for a top-level node or no selection.
                if (this.tvLogicGroups.SelectedNode == null || this.tvLogicGroups.SelectedNode.Tag == null)
                {
                    return "";
                }
                return this.tvLogicGroups.SelectedNode.Tag.ToString();
            }
        }
        public string Alias
        {
            get { return this.txtLogicGroupName.Text; }
        }
        public string Description
        {
            get { return this.txtDescription.Text; }
        }
        public string LogicGroupGUID
        {
            get
            {
                // Name holds the selected group's own GUID.
                if (this.tvLogicGroups.SelectedNode == null || this.tvLogicGroups.SelectedNode.Name == null)
                {
                    return "";
                }
                return this.tvLogicGroups.SelectedNode.Name.ToString();
            }
        }
        public int SubNodeCount
        {
            get
            {
                if (this.tvLogicGroups.SelectedNode != null)
                {
                    // Passing true counts every descendant, not just direct children: a node with
                    // two children, one of which has three children, gives 5.
                    return this.tvLogicGroups.SelectedNode.GetNodeCount(true);
                }
                return 0;
            }
        }
        public int Level
        {
            get
            {
                if (this.tvLogicGroups.SelectedNode != null)
                {
                    // TreeNode.Level is zero for a top-level node, so no selection and a root
                    // selection both give 0.
                    return this.tvLogicGroups.SelectedNode.Level;
                }
                return 0;
            }
        }
        public int logicGroupCount
        {
            get
            {
                // Counts the cached groups, which includes any whose parent never matched a tree
                // node and so were not placed in the tree.
                return _logictGroupList.Count;
            }
        }
        public UCLogicGroup()
        {
            InitializeComponent();
            // Any exception while loading is discarded, which leaves the tree as far as it was
            // built and the edit panel as the designer set it.
            try
            {
                this._font = AppConfig.GetInstance.BigFontRegular;
                this._titleFont = AppConfig.GetInstance.BigFontBold;
                InitLanguageText();
                this.lblLogicParent.Font = this._titleFont;
                this.lblLogicGroupName.Font = this._titleFont;
                this.lblDes.Font = this._titleFont;
                this.txtLogicGroupName.Font = this._font;
                this.txtDescription.Font = this._font;
                this.txtParentName.Font = this._font;
                this.tvLogicGroups.Font = this._font;
                // The table exists so that CreateTreeViewRecursive can query children with
                // DataTable.Select by ParentGUID.
                DataTable dataSource = new DataTable();
                dataSource.Columns.Add("LogicGroupGUID", typeof(string));
                dataSource.Columns.Add("Alias", typeof(string));
                dataSource.Columns.Add("ParentGUID", typeof(string));
                dataSource.Columns.Add("Description", typeof(string));
                _logictGroupList = EquipmentList.GetIntance.GetLogicGroupList();
                foreach (KeyValuePair<string, ILogicGroup> lovic in _logictGroupList)
                {
                    DataRow row = dataSource.NewRow();
                    row[0] = lovic.Value.GetEquipmentGUID();
                    row[1] = lovic.Value.GetEquipmentName();
                    row[2] = lovic.Value.GetParentLogicGroupGUID();
                    row[3] = lovic.Value.GetDescription();
                    dataSource.Rows.Add(row);
                }
                // Starting from the empty string makes the groups whose ParentGUID is empty the
                // top-level nodes.
                this.CreateTreeViewRecursive(this.tvLogicGroups.Nodes, dataSource, string.Empty);
                this.pnlLogicEdit.Visible = false;
            }
            catch
            {
            }
        }
        public void InitLanguageText()
        {
            this.lblLogicGroupName.Text = this.GetLanguageName("lblName");
            this.lblDes.Text = this.GetLanguageName("lblDes");
            this.lblLogicParent.Text = this.GetLanguageName("lblLogicParent");
        }
        private string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }
        private void CreateTreeViewRecursive(TreeNodeCollection nodes, DataTable dataSource, string parentid)
        {
            // Each call selects the rows whose ParentGUID equals parentid, adds a node for each
            // one and recurses with that node's GUID. With rows A (parent empty) and B (parent A),
            // A becomes a root and B its child.
            string expression = string.Format("ParentGUID='{0}'", parentid.ToString());
            DataRow[] dataRowstmp = dataSource.Select(expression);
            foreach (DataRow drow in dataRowstmp)
            {
                TreeNode subnode = new TreeNode();
                subnode.Text = (string)((DataRow)drow)["Alias"];
                subnode.Name = (string)((DataRow)drow)["LogicGroupGUID"];
                subnode.Tag = (string)((DataRow)drow)["ParentGUID"];
                subnode.ToolTipText = (string)((DataRow)drow)["Description"];
                nodes.Add(subnode);
                this.CreateTreeViewRecursive(subnode.Nodes, dataSource, subnode.Name);
            }
        }
        private void UCLogicGroup_SizeChanged(object sender, EventArgs e)
        {
            this.txtDescription.Width = this.Width - 40;
        }
        private void controlStaus(Boolean flag)
        {
            this.txtLogicGroupName.Enabled = flag;
            this.txtDescription.Enabled = flag;
            // The parent box is never editable, whatever flag is.
            this.txtParentName.Enabled = false;
        }
        public void AddLogicGroup()
        {
            controlStaus(true);
            this.pnlLogicEdit.Visible = true;
            this.txtLogicGroupName.Text = "";
            this.txtDescription.Text = "";
            // The parent box shows the currently selected node's own name, because its GUID is the
            // one looked up; with nothing selected, LogicGroupGUID is empty and so is the lookup
            // key.
            this.txtParentName.Text = getName(this.LogicGroupGUID);
            this.txtLogicGroupName.Focus();
        }
        private String getName(string guid)
        {
            // Scans every cached group. If several share the GUID, the last one's name wins, and
            // an unknown GUID yields the empty string.
            string name = string.Empty;
            foreach (KeyValuePair<string, ILogicGroup> lovic in _logictGroupList)
            {
                if (guid.Equals(lovic.Value.GetEquipmentGUID()))
                {
                    name = lovic.Value.GetEquipmentName();
                }
            }
            return name;
        }
        public void EditLogicGroup()
        {
            controlStaus(true);
            this.pnlLogicEdit.Visible = true;
            if (this.tvLogicGroups.SelectedNode != null)
            {
                this.txtLogicGroupName.Text = this.tvLogicGroups.SelectedNode.Text;
                this.txtDescription.Text = this.tvLogicGroups.SelectedNode.ToolTipText;
                // A top-level node has an empty Tag, so the parent box repeats the node's own
                // name; otherwise the parent's name is looked up by GUID.
                if (tvLogicGroups.SelectedNode.Tag.ToString().Equals(string.Empty))
                {
                    this.txtParentName.Text = this.tvLogicGroups.SelectedNode.Text;
                }
                else
                {
                    this.txtParentName.Text = getName(this.tvLogicGroups.SelectedNode.Tag.ToString());
                }
            }
            this.txtLogicGroupName.Focus();
        }
        public void SetPnlLogicVisible(bool flag)
        {
            // Locks the name and description boxes before showing or hiding the panel.
            controlStaus(false);
            this.pnlLogicEdit.Visible = flag;
        }

        private void tvLogicGroups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvLogicGroups.SelectedNode != null)
            {
                // Selection shows the group read-only; the same filling runs in EditLogicGroup and
                // on double-click.
                controlStaus(false);
                this.txtLogicGroupName.Text = this.tvLogicGroups.SelectedNode.Text;
                this.txtDescription.Text = this.tvLogicGroups.SelectedNode.ToolTipText;
                if (tvLogicGroups.SelectedNode.Tag.ToString().Equals(String.Empty))
                {
                    this.txtParentName.Text = tvLogicGroups.SelectedNode.Text;
                }
                else
                {
                    this.txtParentName.Text = getName(tvLogicGroups.SelectedNode.Tag.ToString());
                }
            }
        }

        private void tvLogicGroups_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.controlStaus(false);
            // Unlike AfterSelect, a double-click also opens the edit panel, though the boxes stay
            // read-only.
            this.pnlLogicEdit.Visible = true;
            if (tvLogicGroups.SelectedNode != null)
            {
                this.txtLogicGroupName.Text = this.tvLogicGroups.SelectedNode.Text;
                this.txtDescription.Text = this.tvLogicGroups.SelectedNode.ToolTipText;
                if (tvLogicGroups.SelectedNode.Tag.ToString().Equals(String.Empty))
                {
                    this.txtParentName.Text = tvLogicGroups.SelectedNode.Text;
                }
                else
                {
                    this.txtParentName.Text = getName(tvLogicGroups.SelectedNode.Tag.ToString());
                }
            }
        }
    }
}
