namespace pos
{
    partial class SPCZForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPCZForm));
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.Closepanel = new System.Windows.Forms.Panel();
            this.GridView = new ViewGrid();
            this.OKbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel4.Location = new System.Drawing.Point(1, 396);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(800, 4);
            this.panel4.TabIndex = 45;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel3.Location = new System.Drawing.Point(795, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 570);
            this.panel3.TabIndex = 44;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 570);
            this.panel2.TabIndex = 43;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.Closepanel);
            this.panel1.Location = new System.Drawing.Point(-1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 30);
            this.panel1.TabIndex = 42;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.HDpanel_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("黑体", 10F);
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(3, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 14);
            this.label8.TabIndex = 2;
            this.label8.Text = "商品选择";
            // 
            // Closepanel
            // 
            this.Closepanel.BackColor = System.Drawing.Color.Transparent;
            this.Closepanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Closepanel.BackgroundImage")));
            this.Closepanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Closepanel.Location = new System.Drawing.Point(777, 3);
            this.Closepanel.Name = "Closepanel";
            this.Closepanel.Size = new System.Drawing.Size(20, 20);
            this.Closepanel.TabIndex = 1;
            this.Closepanel.Click += new System.EventHandler(this.Closepanel_Click);
            // 
            // GridView
            // 
            this.GridView.AllowUserToAddRows = false;
            this.GridView.AllowUserToDeleteRows = false;
            this.GridView.BackgroundColor = System.Drawing.Color.White;
            this.GridView.ColumnHeadersHeight = 25;
            this.GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.GridView.Location = new System.Drawing.Point(4, 60);
            this.GridView.Name = "GridView";
            this.GridView.ReadOnly = true;
            this.GridView.RowTemplate.Height = 23;
            this.GridView.Size = new System.Drawing.Size(791, 300);
            this.GridView.TabIndex = 46;
            this.GridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.GridView_MouseDoubleClick);
            this.GridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView_KeyDown);
            // 
            // OKbut
            // 
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Location = new System.Drawing.Point(295, 365);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(82, 23);
            this.OKbut.TabIndex = 47;
            this.OKbut.Text = "选中商品";
            this.OKbut.UseVisualStyleBackColor = true;
            this.OKbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            this.OKbut.Click += new System.EventHandler(this.OKbut_Click);
            this.OKbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.OKbut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView_KeyDown);
            // 
            // Cancelbut
            // 
            this.Cancelbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.Cancelbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Cancelbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancelbut.Location = new System.Drawing.Point(433, 365);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(82, 23);
            this.Cancelbut.TabIndex = 48;
            this.Cancelbut.Text = "取消";
            this.Cancelbut.UseVisualStyleBackColor = true;
            this.Cancelbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            this.Cancelbut.Click += new System.EventHandler(this.Closepanel_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 12);
            this.label1.TabIndex = 49;
            this.label1.Text = "★双击商品或按下回车蓝色行商品被选用";
            // 
            // SPCZForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.GridView);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SPCZForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SPCZForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel Closepanel;
        private ViewGrid GridView;
        private System.Windows.Forms.Button OKbut;
        private System.Windows.Forms.Button Cancelbut;
        private System.Windows.Forms.Label label1;
    }
}
