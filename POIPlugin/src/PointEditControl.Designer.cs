namespace POIPlugin
{
    partial class PointEditControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointEditControl));
            this.tbRegionDes = new System.Windows.Forms.TextBox();
            this.tbRegionName = new System.Windows.Forms.TextBox();
            this.btnCancel = new ControlFactroy.MyButton();
            this.btnSave = new ControlFactroy.MyButton();
            this.cbx_image = new System.Windows.Forms.ComboBox();
            this.pointImage = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tbRegionDes
            // 
            this.tbRegionDes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbRegionDes.Font = new System.Drawing.Font("SimSun", 12F);
            this.tbRegionDes.Location = new System.Drawing.Point(14, 112);
            this.tbRegionDes.MaxLength = 256;
            this.tbRegionDes.Multiline = true;
            this.tbRegionDes.Name = "tbRegionDes";
            this.tbRegionDes.Size = new System.Drawing.Size(230, 57);
            this.tbRegionDes.TabIndex = 2;
            // 
            // tbRegionName
            // 
            this.tbRegionName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbRegionName.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbRegionName.Location = new System.Drawing.Point(63, 14);
            this.tbRegionName.MaxLength = 200;
            this.tbRegionName.Name = "tbRegionName";
            this.tbRegionName.Size = new System.Drawing.Size(180, 19);
            this.tbRegionName.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = Resource.btn1;
            this.btnCancel.BackMouseDownImage = Resource.btn1_down;
            this.btnCancel.BackMouseOnImage = Resource.btn1_on;
            this.btnCancel.BackNormalImage = Resource.btn1;
            this.btnCancel.Location = new System.Drawing.Point(166, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "myButton2";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = Resource.btn1;
            this.btnSave.BackMouseDownImage = Resource.btn1_down;
            this.btnSave.BackMouseOnImage = Resource.btn1_on;
            this.btnSave.BackNormalImage = Resource.btn1;
            this.btnSave.Location = new System.Drawing.Point(12, 186);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(86, 40);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "myButton1";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbx_image
            // 
            this.cbx_image.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbx_image.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_image.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbx_image.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbx_image.FormattingEnabled = true;
            this.cbx_image.Location = new System.Drawing.Point(63, 54);
            this.cbx_image.Name = "cbx_image";
            this.cbx_image.Size = new System.Drawing.Size(181, 22);
            this.cbx_image.TabIndex = 6;
            this.cbx_image.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbx_image_DrawItem);
            this.cbx_image.SelectedIndexChanged += new System.EventHandler(this.cbx_image_SelectedIndexChanged);
            // 
            // pointImage
            // 
            this.pointImage.Images.AddRange(new System.Drawing.Image[] { Resource.InterestPoint, Resource.WarningPoint, Resource.Police, Resource.Emergency, Resource.FireHouse, Resource.School });
            this.pointImage.TransparentColor = System.Drawing.Color.Transparent;
            this.pointImage.Images.SetKeyName(0, "InterestPoint.png");
            this.pointImage.Images.SetKeyName(1, "WarningPoint.png");
            this.pointImage.Images.SetKeyName(2, "Police.png");
            this.pointImage.Images.SetKeyName(3, "Emergency.png");
            this.pointImage.Images.SetKeyName(4, "FireHouse.png");
            this.pointImage.Images.SetKeyName(5, "School.png");
            // 
            // PointEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resource.Zone_detailBg;
            this.Controls.Add(this.cbx_image);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbRegionName);
            this.Controls.Add(this.tbRegionDes);
            this.Name = "PointEditControl";
            this.Size = new System.Drawing.Size(259, 236);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbRegionDes;
        private System.Windows.Forms.TextBox tbRegionName;
        private ControlFactroy.MyButton btnSave;
        private ControlFactroy.MyButton btnCancel;
        private System.Windows.Forms.ComboBox cbx_image;
        private System.Windows.Forms.ImageList pointImage;
    }
}
