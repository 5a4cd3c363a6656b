// The designer part of the settings page: the controls Configuration's code uses, laid out as the
// code sizes and moves them.
namespace AdminSetPlugin
{
    partial class Configuration
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMain = new ControlFactroy.PanelUserPaint();
            this.pnlOPMain = new ControlFactroy.PanelUserPaint();
            this.pnlDataGrid = new ControlFactroy.PanelUserPaint();
            this.dgvList = new ControlFactroy.DataGridViewExt();
            this.pnlGroupTilte = new ControlFactroy.PanelUserPaint();
            this.pnlGroupType = new ControlFactroy.PanelUserPaint();
            this.btnWorkGroup = new ControlFactroy.MyButton();
            this.btnOrgBlock = new ControlFactroy.MyButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlDetail = new ControlFactroy.PanelUserPaint();
            this.pnlDetail1 = new ControlFactroy.PanelUserPaint();
            this.pnlSave = new ControlFactroy.PanelUserPaint();
            this.mybtnSave = new ControlFactroy.MyButton();
            this.mybtnCancel = new ControlFactroy.MyButton();
            this.lblSaveInfo = new System.Windows.Forms.Label();
            this.pnlLeftItemsMain = new ControlFactroy.PanelUserPaint();
            this.pnlLeftItems = new System.Windows.Forms.Panel();
            this.pnlEncrypt = new ControlFactroy.PanelUserPaint();
            this.pbxEncrypt = new System.Windows.Forms.PictureBox();
            this.lblEncrypt = new System.Windows.Forms.Label();
            this.pnlTelemetry = new ControlFactroy.PanelUserPaint();
            this.pbxTelemetry = new System.Windows.Forms.PictureBox();
            this.lblTelemetry = new System.Windows.Forms.Label();
            this.pnlTimeMessage = new ControlFactroy.PanelUserPaint();
            this.pbxTimeMessage = new System.Windows.Forms.PictureBox();
            this.lblTimeMessage = new System.Windows.Forms.Label();
            this.pnlMail = new ControlFactroy.PanelUserPaint();
            this.pbxMail = new System.Windows.Forms.PictureBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.pnlAudioLink = new ControlFactroy.PanelUserPaint();
            this.pbxAudioLink = new System.Windows.Forms.PictureBox();
            this.lblAudioLink = new System.Windows.Forms.Label();
            this.pnlUsers = new ControlFactroy.PanelUserPaint();
            this.pbxUsers = new System.Windows.Forms.PictureBox();
            this.lblUsers = new System.Windows.Forms.Label();
            this.pnlGroupSelect = new ControlFactroy.PanelUserPaint();
            this.pbxGroups = new System.Windows.Forms.PictureBox();
            this.lblGroupsM = new System.Windows.Forms.Label();
            this.pnlDevice = new ControlFactroy.PanelUserPaint();
            this.pbxDevice = new System.Windows.Forms.PictureBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.pnlDispatch = new ControlFactroy.PanelUserPaint();
            this.pbxDispatch = new System.Windows.Forms.PictureBox();
            this.lblDispach = new System.Windows.Forms.Label();
            this.pnlBatch = new ControlFactroy.PanelUserPaint();
            this.PnlBatchTitle = new ControlFactroy.PanelUserPaint();
            this.lblBatchAddTitle = new System.Windows.Forms.Label();
            this.btnGenModel = new ControlFactroy.MyButton();
            this.btnImport = new ControlFactroy.MyButton();
            this.btnExport = new ControlFactroy.MyButton();
            this.btnExportMore = new ControlFactroy.MyButton();
            this.pnlBodyTop = new ControlFactroy.PanelUserPaint();
            this.mybtnAdd = new ControlFactroy.MyButton();
            this.mybtnModify = new ControlFactroy.MyButton();
            this.mybtnDelete = new ControlFactroy.MyButton();
            this.ucCheckDetail = new ControlFactroy.UCCheckBox();
            this.pnlLineEdit = new ControlFactroy.PanelExt();
            this.pnlMain.SuspendLayout();
            this.pnlOPMain.SuspendLayout();
            this.pnlDataGrid.SuspendLayout();
            this.pnlGroupTilte.SuspendLayout();
            this.pnlGroupType.SuspendLayout();
            this.pnlDetail.SuspendLayout();
            this.pnlSave.SuspendLayout();
            this.pnlLeftItemsMain.SuspendLayout();
            this.pnlLeftItems.SuspendLayout();
            this.pnlEncrypt.SuspendLayout();
            this.pnlTelemetry.SuspendLayout();
            this.pnlTimeMessage.SuspendLayout();
            this.pnlMail.SuspendLayout();
            this.pnlAudioLink.SuspendLayout();
            this.pnlUsers.SuspendLayout();
            this.pnlGroupSelect.SuspendLayout();
            this.pnlDevice.SuspendLayout();
            this.pnlDispatch.SuspendLayout();
            this.pnlBatch.SuspendLayout();
            this.PnlBatchTitle.SuspendLayout();
            this.pnlBodyTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlOPMain);
            this.pnlMain.Controls.Add(this.pnlLeftItemsMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // pnlOPMain
            // 
            this.pnlOPMain.Controls.Add(this.pnlDataGrid);
            this.pnlOPMain.Controls.Add(this.splitter1);
            this.pnlOPMain.Controls.Add(this.pnlDetail);
            this.pnlOPMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOPMain.Name = "pnlOPMain";
            // 
            // pnlDataGrid
            // 
            this.pnlDataGrid.Controls.Add(this.dgvList);
            this.pnlDataGrid.Controls.Add(this.pnlGroupTilte);
            this.pnlDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDataGrid.Name = "pnlDataGrid";
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeRows = false;
            this.dgvList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Click += new System.EventHandler(this.dgvList_Click);
            this.dgvList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvList_MouseDoubleClick);
            this.dgvList.SelectionChanged += new System.EventHandler(this.dgvList_SelectionChanged);
            this.dgvList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvList_CellContentClick);
            // 
            // pnlGroupTilte
            // 
            this.pnlGroupTilte.Controls.Add(this.pnlGroupType);
            this.pnlGroupTilte.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGroupTilte.Name = "pnlGroupTilte";
            this.pnlGroupTilte.Size = new System.Drawing.Size(800, 31);
            // 
            // pnlGroupType
            // 
            this.pnlGroupType.Controls.Add(this.btnWorkGroup);
            this.pnlGroupType.Controls.Add(this.btnOrgBlock);
            this.pnlGroupType.Location = new System.Drawing.Point(0, 0);
            this.pnlGroupType.Name = "pnlGroupType";
            this.pnlGroupType.Size = new System.Drawing.Size(359, 31);
            // 
            // btnWorkGroup
            // 
            this.btnWorkGroup.Location = new System.Drawing.Point(0, 0);
            this.btnWorkGroup.Name = "btnWorkGroup";
            this.btnWorkGroup.Size = new System.Drawing.Size(179, 31);
            this.btnWorkGroup.UseVisualStyleBackColor = true;
            this.btnWorkGroup.Click += new System.EventHandler(this.btnWG_Click);
            // 
            // btnOrgBlock
            // 
            this.btnOrgBlock.Location = new System.Drawing.Point(179, 0);
            this.btnOrgBlock.Name = "btnOrgBlock";
            this.btnOrgBlock.Size = new System.Drawing.Size(179, 31);
            this.btnOrgBlock.UseVisualStyleBackColor = true;
            this.btnOrgBlock.Click += new System.EventHandler(this.btnOrgBlock_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(800, 3);
            this.splitter1.TabStop = false;
            // 
            // pnlDetail
            // 
            this.pnlDetail.Controls.Add(this.pnlDetail1);
            this.pnlDetail.Controls.Add(this.pnlSave);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(800, 300);
            // 
            // pnlDetail1
            // 
            this.pnlDetail1.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlDetail1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail1.Name = "pnlDetail1";
            // 
            // pnlSave
            // 
            this.pnlSave.Controls.Add(this.mybtnSave);
            this.pnlSave.Controls.Add(this.mybtnCancel);
            this.pnlSave.Controls.Add(this.lblSaveInfo);
            this.pnlSave.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSave.Name = "pnlSave";
            this.pnlSave.Size = new System.Drawing.Size(800, 64);
            this.pnlSave.VisibleChanged += new System.EventHandler(this.pnlSave_VisibleChanged);
            // 
            // mybtnSave
            // 
            this.mybtnSave.BackMouseDownImage = Resource.btn1;
            this.mybtnSave.BackMouseOnImage = Resource.btn1;
            this.mybtnSave.BackNormalImage = Resource.btn1;
            this.mybtnSave.BackgroundImage = Resource.btn1;
            this.mybtnSave.Location = new System.Drawing.Point(120, 12);
            this.mybtnSave.Name = "mybtnSave";
            this.mybtnSave.Size = new System.Drawing.Size(86, 40);
            this.mybtnSave.UseVisualStyleBackColor = true;
            this.mybtnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // mybtnCancel
            // 
            this.mybtnCancel.BackMouseDownImage = Resource.btn1;
            this.mybtnCancel.BackMouseOnImage = Resource.btn1;
            this.mybtnCancel.BackNormalImage = Resource.btn1;
            this.mybtnCancel.BackgroundImage = Resource.btn1;
            this.mybtnCancel.Location = new System.Drawing.Point(260, 12);
            this.mybtnCancel.Name = "mybtnCancel";
            this.mybtnCancel.Size = new System.Drawing.Size(86, 40);
            this.mybtnCancel.UseVisualStyleBackColor = true;
            this.mybtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSaveInfo
            // 
            this.lblSaveInfo.AutoSize = true;
            this.lblSaveInfo.Location = new System.Drawing.Point(366, 22);
            this.lblSaveInfo.Name = "lblSaveInfo";
            // 
            // pnlLeftItemsMain
            // 
            this.pnlLeftItemsMain.Controls.Add(this.pnlLeftItems);
            this.pnlLeftItemsMain.Controls.Add(this.pnlBatch);
            this.pnlLeftItemsMain.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlLeftItemsMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftItemsMain.Name = "pnlLeftItemsMain";
            this.pnlLeftItemsMain.Size = new System.Drawing.Size(200, 500);
            // 
            // pnlLeftItems
            // 
            this.pnlLeftItems.Controls.Add(this.pnlEncrypt);
            this.pnlLeftItems.Controls.Add(this.pnlTelemetry);
            this.pnlLeftItems.Controls.Add(this.pnlTimeMessage);
            this.pnlLeftItems.Controls.Add(this.pnlMail);
            this.pnlLeftItems.Controls.Add(this.pnlAudioLink);
            this.pnlLeftItems.Controls.Add(this.pnlUsers);
            this.pnlLeftItems.Controls.Add(this.pnlGroupSelect);
            this.pnlLeftItems.Controls.Add(this.pnlDevice);
            this.pnlLeftItems.Controls.Add(this.pnlDispatch);
            this.pnlLeftItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeftItems.Name = "pnlLeftItems";
            // 
            // pnlEncrypt
            // 
            this.pnlEncrypt.Controls.Add(this.pbxEncrypt);
            this.pnlEncrypt.Controls.Add(this.lblEncrypt);
            this.pnlEncrypt.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlEncrypt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlEncrypt.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEncrypt.Name = "pnlEncrypt";
            this.pnlEncrypt.Size = new System.Drawing.Size(200, 40);
            this.pnlEncrypt.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxEncrypt
            // 
            this.pbxEncrypt.Location = new System.Drawing.Point(12, 8);
            this.pbxEncrypt.Name = "pbxEncrypt";
            this.pbxEncrypt.Size = new System.Drawing.Size(24, 24);
            this.pbxEncrypt.TabStop = false;
            this.pbxEncrypt.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblEncrypt
            // 
            this.lblEncrypt.AutoSize = true;
            this.lblEncrypt.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblEncrypt.Location = new System.Drawing.Point(44, 12);
            this.lblEncrypt.Name = "lblEncrypt";
            this.lblEncrypt.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlTelemetry
            // 
            this.pnlTelemetry.Controls.Add(this.pbxTelemetry);
            this.pnlTelemetry.Controls.Add(this.lblTelemetry);
            this.pnlTelemetry.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlTelemetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlTelemetry.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTelemetry.Name = "pnlTelemetry";
            this.pnlTelemetry.Size = new System.Drawing.Size(200, 40);
            this.pnlTelemetry.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxTelemetry
            // 
            this.pbxTelemetry.Location = new System.Drawing.Point(12, 8);
            this.pbxTelemetry.Name = "pbxTelemetry";
            this.pbxTelemetry.Size = new System.Drawing.Size(24, 24);
            this.pbxTelemetry.TabStop = false;
            this.pbxTelemetry.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblTelemetry
            // 
            this.lblTelemetry.AutoSize = true;
            this.lblTelemetry.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblTelemetry.Location = new System.Drawing.Point(44, 12);
            this.lblTelemetry.Name = "lblTelemetry";
            this.lblTelemetry.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlTimeMessage
            // 
            this.pnlTimeMessage.Controls.Add(this.pbxTimeMessage);
            this.pnlTimeMessage.Controls.Add(this.lblTimeMessage);
            this.pnlTimeMessage.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlTimeMessage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlTimeMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTimeMessage.Name = "pnlTimeMessage";
            this.pnlTimeMessage.Size = new System.Drawing.Size(200, 40);
            this.pnlTimeMessage.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxTimeMessage
            // 
            this.pbxTimeMessage.Location = new System.Drawing.Point(12, 8);
            this.pbxTimeMessage.Name = "pbxTimeMessage";
            this.pbxTimeMessage.Size = new System.Drawing.Size(24, 24);
            this.pbxTimeMessage.TabStop = false;
            this.pbxTimeMessage.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblTimeMessage
            // 
            this.lblTimeMessage.AutoSize = true;
            this.lblTimeMessage.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblTimeMessage.Location = new System.Drawing.Point(44, 12);
            this.lblTimeMessage.Name = "lblTimeMessage";
            this.lblTimeMessage.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlMail
            // 
            this.pnlMail.Controls.Add(this.pbxMail);
            this.pnlMail.Controls.Add(this.lblMail);
            this.pnlMail.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlMail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlMail.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMail.Name = "pnlMail";
            this.pnlMail.Size = new System.Drawing.Size(200, 40);
            this.pnlMail.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxMail
            // 
            this.pbxMail.Location = new System.Drawing.Point(12, 8);
            this.pbxMail.Name = "pbxMail";
            this.pbxMail.Size = new System.Drawing.Size(24, 24);
            this.pbxMail.TabStop = false;
            this.pbxMail.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblMail
            // 
            this.lblMail.AutoSize = true;
            this.lblMail.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMail.Location = new System.Drawing.Point(44, 12);
            this.lblMail.Name = "lblMail";
            this.lblMail.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlAudioLink
            // 
            this.pnlAudioLink.Controls.Add(this.pbxAudioLink);
            this.pnlAudioLink.Controls.Add(this.lblAudioLink);
            this.pnlAudioLink.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlAudioLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlAudioLink.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAudioLink.Name = "pnlAudioLink";
            this.pnlAudioLink.Size = new System.Drawing.Size(200, 40);
            this.pnlAudioLink.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxAudioLink
            // 
            this.pbxAudioLink.Location = new System.Drawing.Point(12, 8);
            this.pbxAudioLink.Name = "pbxAudioLink";
            this.pbxAudioLink.Size = new System.Drawing.Size(24, 24);
            this.pbxAudioLink.TabStop = false;
            this.pbxAudioLink.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblAudioLink
            // 
            this.lblAudioLink.AutoSize = true;
            this.lblAudioLink.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblAudioLink.Location = new System.Drawing.Point(44, 12);
            this.lblAudioLink.Name = "lblAudioLink";
            this.lblAudioLink.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlUsers
            // 
            this.pnlUsers.Controls.Add(this.pbxUsers);
            this.pnlUsers.Controls.Add(this.lblUsers);
            this.pnlUsers.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlUsers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUsers.Name = "pnlUsers";
            this.pnlUsers.Size = new System.Drawing.Size(200, 40);
            this.pnlUsers.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxUsers
            // 
            this.pbxUsers.Location = new System.Drawing.Point(12, 8);
            this.pbxUsers.Name = "pbxUsers";
            this.pbxUsers.Size = new System.Drawing.Size(24, 24);
            this.pbxUsers.TabStop = false;
            this.pbxUsers.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblUsers
            // 
            this.lblUsers.AutoSize = true;
            this.lblUsers.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblUsers.Location = new System.Drawing.Point(44, 12);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlGroupSelect
            // 
            this.pnlGroupSelect.Controls.Add(this.pbxGroups);
            this.pnlGroupSelect.Controls.Add(this.lblGroupsM);
            this.pnlGroupSelect.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlGroupSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlGroupSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGroupSelect.Name = "pnlGroupSelect";
            this.pnlGroupSelect.Size = new System.Drawing.Size(200, 40);
            this.pnlGroupSelect.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxGroups
            // 
            this.pbxGroups.Location = new System.Drawing.Point(12, 8);
            this.pbxGroups.Name = "pbxGroups";
            this.pbxGroups.Size = new System.Drawing.Size(24, 24);
            this.pbxGroups.TabStop = false;
            this.pbxGroups.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblGroupsM
            // 
            this.lblGroupsM.AutoSize = true;
            this.lblGroupsM.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroupsM.Location = new System.Drawing.Point(44, 12);
            this.lblGroupsM.Name = "lblGroupsM";
            this.lblGroupsM.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlDevice
            // 
            this.pnlDevice.Controls.Add(this.pbxDevice);
            this.pnlDevice.Controls.Add(this.lblDevice);
            this.pnlDevice.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDevice.Name = "pnlDevice";
            this.pnlDevice.Size = new System.Drawing.Size(200, 40);
            this.pnlDevice.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pbxDevice
            // 
            this.pbxDevice.Location = new System.Drawing.Point(12, 8);
            this.pbxDevice.Name = "pbxDevice";
            this.pbxDevice.Size = new System.Drawing.Size(24, 24);
            this.pbxDevice.TabStop = false;
            this.pbxDevice.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDevice.Location = new System.Drawing.Point(44, 12);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlDispatch
            // 
            this.pnlDispatch.Controls.Add(this.pbxDispatch);
            this.pnlDispatch.Controls.Add(this.lblDispach);
            this.pnlDispatch.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlDispatch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDispatch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDispatch.Name = "pnlDispatch";
            this.pnlDispatch.Size = new System.Drawing.Size(200, 40);
            this.pnlDispatch.Click += new System.EventHandler(this.lblItem_Click);
            this.pnlDispatch.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDispatch_Paint);
            // 
            // pbxDispatch
            // 
            this.pbxDispatch.Location = new System.Drawing.Point(12, 8);
            this.pbxDispatch.Name = "pbxDispatch";
            this.pbxDispatch.Size = new System.Drawing.Size(24, 24);
            this.pbxDispatch.TabStop = false;
            this.pbxDispatch.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // lblDispach
            // 
            this.lblDispach.AutoSize = true;
            this.lblDispach.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDispach.Location = new System.Drawing.Point(44, 12);
            this.lblDispach.Name = "lblDispach";
            this.lblDispach.Click += new System.EventHandler(this.lblItem_Click);
            // 
            // pnlBatch
            // 
            this.pnlBatch.Controls.Add(this.PnlBatchTitle);
            this.pnlBatch.Controls.Add(this.btnGenModel);
            this.pnlBatch.Controls.Add(this.btnImport);
            this.pnlBatch.Controls.Add(this.btnExport);
            this.pnlBatch.Controls.Add(this.btnExportMore);
            this.pnlBatch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBatch.Name = "pnlBatch";
            this.pnlBatch.Size = new System.Drawing.Size(200, 104);
            // 
            // PnlBatchTitle
            // 
            this.PnlBatchTitle.Controls.Add(this.lblBatchAddTitle);
            this.PnlBatchTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlBatchTitle.Name = "PnlBatchTitle";
            this.PnlBatchTitle.Size = new System.Drawing.Size(200, 30);
            // 
            // lblBatchAddTitle
            // 
            this.lblBatchAddTitle.AutoSize = true;
            this.lblBatchAddTitle.Location = new System.Drawing.Point(10, 7);
            this.lblBatchAddTitle.Name = "lblBatchAddTitle";
            // 
            // btnGenModel
            // 
            this.btnGenModel.Location = new System.Drawing.Point(10, 39);
            this.btnGenModel.Name = "btnGenModel";
            this.btnGenModel.Size = new System.Drawing.Size(107, 27);
            this.btnGenModel.UseVisualStyleBackColor = true;
            this.btnGenModel.Click += new System.EventHandler(this.btnGenModel_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(10, 70);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(87, 27);
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(115, 70);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(77, 27);
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExportMore
            // 
            this.btnExportMore.Location = new System.Drawing.Point(192, 70);
            this.btnExportMore.Name = "btnExportMore";
            this.btnExportMore.Size = new System.Drawing.Size(8, 27);
            this.btnExportMore.UseVisualStyleBackColor = true;
            this.btnExportMore.Click += new System.EventHandler(this.btnExportMore_Click);
            // 
            // pnlBodyTop
            // 
            this.pnlBodyTop.Controls.Add(this.mybtnAdd);
            this.pnlBodyTop.Controls.Add(this.mybtnModify);
            this.pnlBodyTop.Controls.Add(this.mybtnDelete);
            this.pnlBodyTop.Controls.Add(this.ucCheckDetail);
            this.pnlBodyTop.Controls.Add(this.pnlLineEdit);
            this.pnlBodyTop.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlBodyTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBodyTop.Name = "pnlBodyTop";
            this.pnlBodyTop.Size = new System.Drawing.Size(1000, 40);
            // 
            // mybtnAdd
            // 
            this.mybtnAdd.BackMouseDownImage = Resource.btn1;
            this.mybtnAdd.BackMouseOnImage = Resource.btn1;
            this.mybtnAdd.BackNormalImage = Resource.btn1;
            this.mybtnAdd.BackgroundImage = Resource.btn1;
            this.mybtnAdd.Location = new System.Drawing.Point(200, -3);
            this.mybtnAdd.Name = "mybtnAdd";
            this.mybtnAdd.Size = new System.Drawing.Size(86, 40);
            this.mybtnAdd.UseVisualStyleBackColor = true;
            this.mybtnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // mybtnModify
            // 
            this.mybtnModify.BackMouseDownImage = Resource.btn1;
            this.mybtnModify.BackMouseOnImage = Resource.btn1;
            this.mybtnModify.BackNormalImage = Resource.btn1;
            this.mybtnModify.BackgroundImage = Resource.btn1;
            this.mybtnModify.Location = new System.Drawing.Point(340, -3);
            this.mybtnModify.Name = "mybtnModify";
            this.mybtnModify.Size = new System.Drawing.Size(86, 40);
            this.mybtnModify.UseVisualStyleBackColor = true;
            this.mybtnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // mybtnDelete
            // 
            this.mybtnDelete.BackMouseDownImage = Resource.btn1;
            this.mybtnDelete.BackMouseOnImage = Resource.btn1;
            this.mybtnDelete.BackNormalImage = Resource.btn1;
            this.mybtnDelete.BackgroundImage = Resource.btn1;
            this.mybtnDelete.Location = new System.Drawing.Point(480, -3);
            this.mybtnDelete.Name = "mybtnDelete";
            this.mybtnDelete.Size = new System.Drawing.Size(86, 40);
            this.mybtnDelete.UseVisualStyleBackColor = true;
            this.mybtnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ucCheckDetail
            // 
            this.ucCheckDetail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ucCheckDetail.Location = new System.Drawing.Point(860, 10);
            this.ucCheckDetail.Name = "ucCheckDetail";
            this.ucCheckDetail.Size = new System.Drawing.Size(130, 20);
            this.ucCheckDetail.Click += new System.EventHandler(this.ucCheckDetail_Click);
            // 
            // pnlLineEdit
            // 
            this.pnlLineEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLineEdit.Name = "pnlLineEdit";
            this.pnlLineEdit.Size = new System.Drawing.Size(1000, 1);
            // 
            // Configuration
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlBodyTop);
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Name = "Configuration";
            this.Size = new System.Drawing.Size(1000, 600);
            this.Load += new System.EventHandler(this.UCSetting_Load);
            this.SizeChanged += new System.EventHandler(this.UCSetting_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.UCSetting_VisibleChanged);
            this.pnlBodyTop.ResumeLayout(false);
            this.PnlBatchTitle.ResumeLayout(false);
            this.PnlBatchTitle.PerformLayout();
            this.pnlBatch.ResumeLayout(false);
            this.pnlDispatch.ResumeLayout(false);
            this.pnlDispatch.PerformLayout();
            this.pnlDevice.ResumeLayout(false);
            this.pnlDevice.PerformLayout();
            this.pnlGroupSelect.ResumeLayout(false);
            this.pnlGroupSelect.PerformLayout();
            this.pnlUsers.ResumeLayout(false);
            this.pnlUsers.PerformLayout();
            this.pnlAudioLink.ResumeLayout(false);
            this.pnlAudioLink.PerformLayout();
            this.pnlMail.ResumeLayout(false);
            this.pnlMail.PerformLayout();
            this.pnlTimeMessage.ResumeLayout(false);
            this.pnlTimeMessage.PerformLayout();
            this.pnlTelemetry.ResumeLayout(false);
            this.pnlTelemetry.PerformLayout();
            this.pnlEncrypt.ResumeLayout(false);
            this.pnlEncrypt.PerformLayout();
            this.pnlLeftItems.ResumeLayout(false);
            this.pnlLeftItemsMain.ResumeLayout(false);
            this.pnlSave.ResumeLayout(false);
            this.pnlSave.PerformLayout();
            this.pnlDetail.ResumeLayout(false);
            this.pnlGroupType.ResumeLayout(false);
            this.pnlGroupTilte.ResumeLayout(false);
            this.pnlDataGrid.ResumeLayout(false);
            this.pnlOPMain.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
