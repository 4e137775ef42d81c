/*
 * Borderless dialog that asks the cashier to confirm leaving the checkout front end and leaves the
 * answer in the public tc field once it closes: the confirm button sets it true, the cancel button
 * sets it false. Because FormBorderStyle.None removes the system caption, panel1 serves as a title
 * bar: it paints its own gradient and starts a window drag on mouse down. Both buttons share hover
 * handlers that swap their background images from the resources.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace pos {
    public class TCForm : Form {
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private Label label1;
        private Panel panel5;
        private Button OKbut;
        private Button button2;
        private Label label7;
        private System.ComponentModel.IContainer components = null;

        public TCForm() { this.InitializeComponent(); }

        private void OKbut_Click(object sender, EventArgs e) {
            this.tc = true;
            base.Close();
        }

        private void button2_Click(object sender, EventArgs e) {
            this.tc = false;
            base.Close();
        }

        /// <summary>
        /// Closing through the panel5 icon sets tc false, the same as the cancel button.
        /// </summary>
        private void Closepanel_Click(object sender, EventArgs e) { this.tc = false; base.Close(); }

        private void panel1_MouseDown(object sender, MouseEventArgs e) {
            // Releasing capture and then sending WM_SYSCOMMAND with SC_MOVE (61456) plus
            // HTCAPTION (2) makes Windows drag the form as if its caption were pressed; without
            // this the borderless form could not be moved.
            ReleaseCapture();
            SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// Wired to MouseEnter of both buttons; the cast and the resource lookup sit inside the
        /// try, so any failure is swallowed and the button keeps its current image.
        /// </summary>
        private void OKbut_Enter(object sender, EventArgs e) {
            try {
                Button button = (Button)sender;
                button.BackgroundImage = (global::System.Drawing. Image)Properties.Resources.ResourceManager.GetObject("nb2");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Counterpart on MouseLeave, putting back the nb1 image for either button.
        /// </summary>
        private void OKbut_Leave(object sender, EventArgs e) {
            try {
                Button button = (Button)sender;
                button.BackgroundImage = (global::System.Drawing. Image)Properties.Resources.ResourceManager.GetObject("nb1");
            }
            catch (Exception) { }
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        /// <summary>
        /// Paints in two passes: first from y 10 to 10 pixels past the bottom (for panel1's height
        /// of 30, that is y 10 to 40, clipped), then the top 15-pixel band over it, so rows 10 to
        /// 14 show the second gradient; each brush is disposed in finally even if FillRectangle
        /// throws.
        /// </summary>
        private void HDpanel_Paint(object sender, PaintEventArgs e) {
            Panel panel = (Panel)sender;
            global::System.Drawing. Rectangle clientRectangle = panel.ClientRectangle;
            global::System.Drawing. Rectangle rectangle = new global::System.Drawing. Rectangle(0, 0, clientRectangle.Width, 15);
            global::System.Drawing. Rectangle rect = new global::System.Drawing. Rectangle(0, 10, clientRectangle.Width, clientRectangle.Height);
            LinearGradientBrush brush = new LinearGradientBrush(rect, global::System.Drawing. Color.FromArgb(0x23, 0x37, 100), global::System.Drawing. Color.FromArgb(80, 80, 220), LinearGradientMode.Vertical);
            try { e.Graphics.FillRectangle(brush, rect); }
            finally { if (brush != null) ((IDisposable)brush).Dispose(); }
            brush = new LinearGradientBrush(rectangle, global::System.Drawing. Color.FromArgb(0x8a, 0x8a, 0xff), global::System.Drawing. Color.FromArgb(0x23, 0x37, 100), LinearGradientMode.Vertical);
            try { e.Graphics.FillRectangle(brush, rectangle); }
            finally { if (brush != null) ((IDisposable)brush).Dispose(); }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 336 by 262 client area framed by 4-pixel strips: panel2 at x 0, panel3 at x
        /// 332, panel4 at y 258, below the 30-pixel panel1 title bar.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(TCForm));
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.panel5 = new Panel();
            this.OKbut = new Button();
            this.button2 = new Button();
            this.label7 = new Label();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel4.BackColor = global::System.Drawing. Color.FromArgb(0x80, 0x80, 250);
            this.panel4.Location = new global::System.Drawing. Point(0, 0x102);
            this.panel4.Name = "panel4";
            this.panel4.Size = new global::System.Drawing. Size(0x150, 4);
            this.panel4.TabIndex = 8;
            this.panel3.BackColor = global::System.Drawing. Color.FromArgb(0x80, 0x80, 250);
            this.panel3.Location = new global::System.Drawing. Point(0x14c, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new global::System.Drawing. Size(4, 0xe8);
            this.panel3.TabIndex = 7;
            this.panel2.BackColor = global::System.Drawing. Color.FromArgb(0x80, 0x80, 250);
            this.panel2.Location = new global::System.Drawing. Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new global::System.Drawing. Size(4, 0xe8);
            this.panel2.TabIndex = 6;
            this.panel1.BackColor = global::System.Drawing. Color.FromArgb(0x80, 0x80, 250);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Location = new global::System.Drawing. Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing. Size(0x150, 30);
            this.panel1.TabIndex = 5;
            this.panel1.Paint += new PaintEventHandler(this.HDpanel_Paint);
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.label1.AutoSize = true;
            this.label1.BackColor = global::System.Drawing. Color.Transparent;
            this.label1.Font = new global::System.Drawing. Font("黑体", 10f);
            this.label1.ForeColor = global::System.Drawing. Color.White;
            this.label1.Location = new global::System.Drawing. Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing. Size(35, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "退出";
            this.panel5.BackColor = global::System.Drawing. Color.Transparent;
            this.panel5.BackgroundImage = (global::System.Drawing. Image)manager.GetObject("panel5.BackgroundImage");
            this.panel5.Location = new global::System.Drawing. Point(0x139, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new global::System.Drawing. Size(20, 20);
            this.panel5.TabIndex = 1;
            this.panel5.Click += new EventHandler(this.Closepanel_Click);
            this.OKbut.BackgroundImage = (global::System.Drawing. Image)manager.GetObject("OKbut.BackgroundImage");
            this.OKbut.BackgroundImageLayout = ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = FlatStyle.Flat;
            this.OKbut.Location = new global::System.Drawing. Point(0x3b, 0xc2);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new global::System.Drawing. Size(0x55, 0x17);
            this.OKbut.TabIndex = 12;
            this.OKbut.Text = "确定退出";
            this.OKbut.UseVisualStyleBackColor = true;
            this.OKbut.MouseLeave += new EventHandler(this.OKbut_Leave);
            this.OKbut.Click += new EventHandler(this.OKbut_Click);
            this.OKbut.MouseEnter += new EventHandler(this.OKbut_Enter);
            this.button2.BackgroundImage = (global::System.Drawing. Image)manager.GetObject("button2.BackgroundImage");
            this.button2.BackgroundImageLayout = ImageLayout.Stretch;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Location = new global::System.Drawing. Point(0xc1, 0xc2);
            this.button2.Name = "button2";
            this.button2.Size = new global::System.Drawing. Size(0x55, 0x17);
            this.button2.TabIndex = 14;
            this.button2.Text = "取消退出";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.MouseLeave += new EventHandler(this.OKbut_Leave);
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button2.MouseEnter += new EventHandler(this.OKbut_Enter);
            this.label7.AutoSize = true;
            this.label7.Font = new global::System.Drawing. Font("黑体", 10.5f, global::System.Drawing. FontStyle.Regular, global::System.Drawing. GraphicsUnit.Point, 0x86);
            this.label7.Location = new global::System.Drawing. Point(90, 0x70);
            this.label7.Name = "label7";
            this.label7.Size = new global::System.Drawing. Size(0xa1, 14);
            this.label7.TabIndex = 15;
            this.label7.Text = "您确定退出收银前台吗？";
            base.AutoScaleDimensions = new global::System.Drawing. SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = global::System.Drawing. Color.White;
            base.ClientSize = new global::System.Drawing. Size(0x150, 0x106);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.OKbut);
            base.Controls.Add(this.panel4);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "TCForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TCForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Starts as true, so any close that touches no button reads as a confirmation.
        /// </summary>
        public bool tc = true;
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xf010;
        public const int HTCAPTION = 2;
        public const int WM_KEYDOWN = 0x100;
    }
}
