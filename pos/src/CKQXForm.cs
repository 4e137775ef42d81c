/*
 * Borderless cash drawer view (查看钱箱). The caller passes its PosQtDataLibClass in
 * tempposqtdatalibclas; Load shows what GetQXData reads: the opening float and the cash added
 * (QX_TB) and the cash sales since the float was set (SPQTXS_Table.xjje, cash less change), with
 * their sum, the cash that should be in the drawer. The cashier can type an amount and set it as
 * the new float (SetIniJe, which restarts the period, so the added cash starts again at 0) or add
 * it to the cash put in (SetZjJe). Text that is not a number is refused and nothing is written.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordaVik;

namespace pos
{
    public class CKQXForm : Form
    {
        /// <summary>
        /// Set by the caller before ShowDialog; read in Load.
        /// </summary>
        public PosQtDataLibClass tempposqtdatalibclas = null;

        /// <summary>
        /// Last figures GetQXData wrote through ShowQX. SaveJE adds the typed amount to zjje, so
        /// zjje is only as current as the last ShowQX.
        /// </summary>
        private double inije = 0;
        private double zjje = 0;
        private double xjsr = 0;

        /// <summary>
        /// Used by panel1_MouseDown to drag the borderless form. After capture is released, SC_MOVE
        /// + HTCAPTION starts a system move as if the caption were pressed.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Label label1;
        private Label Closelab;
        private Label label2;
        private Label INIJElab;
        private Label label3;
        private Label ZJJElab;
        private Label label4;
        private Label XJSRlab;
        private Label label5;
        private Label HJlab;
        private Label label6;
        private TextBox JEBox;
        private Label SMlab;
        private Button INIbut;
        private Button ZJbut;
        private Button Closebut;
        private System.ComponentModel.IContainer components = null;

        public CKQXForm()
        {
            InitializeComponent();
            // Clears the status line so nothing shows until a save or a refusal writes to it.
            SMlab.Text = null;
        }

        private void CKQXForm_Load(object sender, EventArgs e)
        {
            ShowQX();
            // Focus starts in the amount box so the cashier can type at once and press Enter to
            // add.
            JEBox.Select();
            this.BringToFront();
        }

        /// <summary>
        /// Reads the drawer figures again and shows them with their total.
        /// </summary>
        internal void ShowQX()
        {
            try
            {
                // A null tempposqtdatalibclas or a failed read ends in the empty catch, leaving
                // the fields and labels at their last values (0.00 at first).
                tempposqtdatalibclas.GetQXData(ref inije, ref zjje, ref xjsr);
                INIJElab.Text = inije.ToString("f");
                ZJJElab.Text = zjje.ToString("f");
                XJSRlab.Text = xjsr.ToString("f");
                // The sum is rounded before display: 100 + 20 + 35.5 shows 155.50.
                HJlab.Text = Math.Round(inije + zjje + xjsr, 2).ToString("f");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes the typed amount as the new float (ini) or adds it to the cash put in; refuses
        /// text that is not a number.
        /// </summary>
        internal bool SaveJE(bool ini)
        {
            double je;
            // Trim lets surrounding spaces pass. TryParse follows the current culture, so "12.5"
            // gives 12.5, while "abc" or an empty box is refused and nothing is stored.
            if (!double.TryParse(JEBox.Text.Trim(), out je))
            {
                SMlab.ForeColor = Color.Red;
                SMlab.Text = "请输入正确的金额！";
                // Selecting all the text lets the next keystroke replace the bad entry.
                JEBox.Select();
                JEBox.SelectAll();
                return false;
            }
            // Success switches the status line to the same blue as the total.
            SMlab.ForeColor = Color.FromArgb(0, 0, 192);
            if (ini)
            {
                tempposqtdatalibclas.SetIniJe(je);
                // The added cash is written as 0 after the new float, so the total shown next is
                // the new float plus the cash sales.
                tempposqtdatalibclas.SetZjJe(0);
                SMlab.Text = "初始金额已设为 " + je.ToString("f");
            }
            else
            {
                // Builds on zjje from the last ShowQX: with 50 stored and 20.5 typed, 70.5 is
                // written.
                tempposqtdatalibclas.SetZjJe(Math.Round(zjje + je, 2));
                SMlab.Text = "已增加金额 " + je.ToString("f");
            }
            JEBox.Text = null;
            // Reading back keeps the labels and zjje in step with what was just written before any
            // further add.
            ShowQX();
            return true;
        }

        private void INIbut_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is ignored, and a failing data call is swallowed here, so the status
                // line may not change.
                SaveJE(true);
            }
            catch (Exception ex)
            {
            }
        }

        private void ZJbut_Click(object sender, EventArgs e)
        {
            try
            {
                SaveJE(false);
            }
            catch (Exception ex)
            {
            }
        }

        private void Closebut_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Esc closes; Enter in the amount box adds the amount.
        /// </summary>
        private void CKQXForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so these keys reach the form whichever
            // control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
                return;
            }
            // Enter pressed elsewhere is not handled here.
            if (e.KeyCode == Keys.Return && JEBox.Focused)
            {
                e.Handled = true;
                ZJbut_Click(sender, e);
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
            catch (Exception)
            {
            }
        }

        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            Rectangle rect = p.ClientRectangle;
            // The 15-pixel top strip is painted last, over the body gradient that starts at y 10,
            // so it covers their 5-pixel overlap.
            Rectangle rect1 = new Rectangle(0, 0, rect.Width, 15);
            Rectangle rect2 = new Rectangle(0, 10, rect.Width, rect.Height);
            using (LinearGradientBrush brush = new LinearGradientBrush(rect2, Color.FromArgb(35, 55, 100), Color.FromArgb(80, 80, 220), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect2);
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(rect1, Color.FromArgb(138, 138, 255), Color.FromArgb(35, 55, 100), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect1);
            }
        }

        private void BCbut_MouseEnter(object sender, EventArgs e)
        {
            // Also wired to Enter and Leave, so keyboard focus shows the same highlight as
            // hovering.
            try
            {
                ((Button)sender).BackgroundImage = global::pos.Properties.Resources.nb2;
            }
            catch (Exception)
            {
            }
        }

        private void BCbut_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                ((Button)sender).BackgroundImage = global::pos.Properties.Resources.nb1;
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container, if any, before the base form disposes its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Name labels at x 60, value labels at x 190, four rows 36 pixels apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.Closelab = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.INIJElab = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ZJJElab = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.XJSRlab = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.HJlab = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.JEBox = new System.Windows.Forms.TextBox();
            this.SMlab = new System.Windows.Forms.Label();
            this.INIbut = new System.Windows.Forms.Button();
            this.ZJbut = new System.Windows.Forms.Button();
            this.Closebut = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Closelab);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 30);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.HDpanel_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("黑体", 10F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "查看钱箱";
            //
            // Closelab
            //
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Bold);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(354, 3);
            this.Closelab.Name = "Closelab";
            this.Closelab.Size = new System.Drawing.Size(22, 22);
            this.Closelab.TabIndex = 1;
            this.Closelab.Text = "×";
            this.Closelab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Closelab.Click += new System.EventHandler(this.Closebut_Click);
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 300);
            this.panel2.TabIndex = 1;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(376, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 300);
            this.panel3.TabIndex = 2;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 326);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(380, 4);
            this.panel4.TabIndex = 3;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 14F);
            this.label2.Location = new System.Drawing.Point(60, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "初始金额:";
            //
            // INIJElab
            //
            this.INIJElab.AutoSize = true;
            this.INIJElab.Font = new System.Drawing.Font("黑体", 14F);
            this.INIJElab.Location = new System.Drawing.Point(190, 50);
            this.INIJElab.Name = "INIJElab";
            this.INIJElab.Size = new System.Drawing.Size(39, 19);
            this.INIJElab.TabIndex = 5;
            this.INIJElab.Text = "0.00";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 14F);
            this.label3.Location = new System.Drawing.Point(60, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 19);
            this.label3.TabIndex = 6;
            this.label3.Text = "增加金额:";
            //
            // ZJJElab
            //
            this.ZJJElab.AutoSize = true;
            this.ZJJElab.Font = new System.Drawing.Font("黑体", 14F);
            this.ZJJElab.Location = new System.Drawing.Point(190, 86);
            this.ZJJElab.Name = "ZJJElab";
            this.ZJJElab.Size = new System.Drawing.Size(39, 19);
            this.ZJJElab.TabIndex = 7;
            this.ZJJElab.Text = "0.00";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 14F);
            this.label4.Location = new System.Drawing.Point(60, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 19);
            this.label4.TabIndex = 8;
            this.label4.Text = "现金收入:";
            //
            // XJSRlab
            //
            this.XJSRlab.AutoSize = true;
            this.XJSRlab.Font = new System.Drawing.Font("黑体", 14F);
            this.XJSRlab.Location = new System.Drawing.Point(190, 122);
            this.XJSRlab.Name = "XJSRlab";
            this.XJSRlab.Size = new System.Drawing.Size(39, 19);
            this.XJSRlab.TabIndex = 9;
            this.XJSRlab.Text = "0.00";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("黑体", 14F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label5.Location = new System.Drawing.Point(60, 158);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 19);
            this.label5.TabIndex = 10;
            this.label5.Text = "钱箱合计:";
            //
            // HJlab
            //
            this.HJlab.AutoSize = true;
            this.HJlab.Font = new System.Drawing.Font("黑体", 14F, System.Drawing.FontStyle.Bold);
            this.HJlab.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.HJlab.Location = new System.Drawing.Point(190, 158);
            this.HJlab.Name = "HJlab";
            this.HJlab.Size = new System.Drawing.Size(39, 19);
            this.HJlab.TabIndex = 11;
            this.HJlab.Text = "0.00";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("黑体", 12F);
            this.label6.Location = new System.Drawing.Point(60, 210);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 12;
            this.label6.Text = "金额:";
            //
            // JEBox
            //
            this.JEBox.Font = new System.Drawing.Font("黑体", 12F);
            this.JEBox.Location = new System.Drawing.Point(120, 206);
            this.JEBox.Name = "JEBox";
            this.JEBox.Size = new System.Drawing.Size(200, 26);
            this.JEBox.TabIndex = 13;
            //
            // SMlab
            //
            this.SMlab.Font = new System.Drawing.Font("黑体", 10.5F);
            this.SMlab.ForeColor = System.Drawing.Color.Red;
            this.SMlab.Location = new System.Drawing.Point(20, 240);
            this.SMlab.Name = "SMlab";
            this.SMlab.Size = new System.Drawing.Size(340, 18);
            this.SMlab.TabIndex = 14;
            this.SMlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // INIbut
            //
            this.INIbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.INIbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.INIbut.FlatAppearance.BorderSize = 0;
            this.INIbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.INIbut.Font = new System.Drawing.Font("黑体", 10.5F);
            this.INIbut.Location = new System.Drawing.Point(24, 272);
            this.INIbut.Name = "INIbut";
            this.INIbut.Size = new System.Drawing.Size(104, 32);
            this.INIbut.TabIndex = 15;
            this.INIbut.Text = "设为初始金额";
            this.INIbut.UseVisualStyleBackColor = true;
            this.INIbut.Click += new System.EventHandler(this.INIbut_Click);
            this.INIbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.INIbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.INIbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.INIbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // ZJbut
            //
            this.ZJbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.ZJbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ZJbut.FlatAppearance.BorderSize = 0;
            this.ZJbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ZJbut.Font = new System.Drawing.Font("黑体", 10.5F);
            this.ZJbut.Location = new System.Drawing.Point(138, 272);
            this.ZJbut.Name = "ZJbut";
            this.ZJbut.Size = new System.Drawing.Size(104, 32);
            this.ZJbut.TabIndex = 16;
            this.ZJbut.Text = "增加金额";
            this.ZJbut.UseVisualStyleBackColor = true;
            this.ZJbut.Click += new System.EventHandler(this.ZJbut_Click);
            this.ZJbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.ZJbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.ZJbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.ZJbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // Closebut
            //
            this.Closebut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.Closebut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Closebut.FlatAppearance.BorderSize = 0;
            this.Closebut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Closebut.Font = new System.Drawing.Font("黑体", 10.5F);
            this.Closebut.Location = new System.Drawing.Point(252, 272);
            this.Closebut.Name = "Closebut";
            this.Closebut.Size = new System.Drawing.Size(104, 32);
            this.Closebut.TabIndex = 17;
            this.Closebut.Text = "关闭(Esc)";
            this.Closebut.UseVisualStyleBackColor = true;
            this.Closebut.Click += new System.EventHandler(this.Closebut_Click);
            this.Closebut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Closebut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Closebut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Closebut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // CKQXForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(380, 330);
            this.Controls.Add(this.Closebut);
            this.Controls.Add(this.ZJbut);
            this.Controls.Add(this.INIbut);
            this.Controls.Add(this.SMlab);
            this.Controls.Add(this.JEBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.HJlab);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.XJSRlab);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ZJJElab);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.INIJElab);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "CKQXForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CKQXForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CKQXForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CKQXForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
