/*
 * Borderless sign-in dialog, shown by StartForm before the till opens and again by the till's
 * 接班|锁屏 button with pb set. The cashier picks or types a staff number (LSH_Table.ygh) and
 * types the password; CheckLogin compares it with RegisterClass.Getygkl and, on success, fills
 * ygh, szymc, szyid and order (order is LSH_Table.ind, the key of every bill number and staff
 * join) and records the login with DataBase.SysDLSJ. cancel stays true for every other way out,
 * so the caller ends the program at start-up, or keeps the current cashier when pb is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordaVik;

namespace pos
{
    public class RegisterForm : Form
    {
        /// <summary>
        /// Set by the till before ShowDialog for a shift change or lock screen; read in Load.
        /// </summary>
        public bool pb = false;
        /// <summary>
        /// True until a sign-in succeeds, so Esc, 取消, the × label or any other close reads as
        /// no login.
        /// </summary>
        public bool cancel = true;
        /// <summary>
        /// Staff number read back by Getygh for the matched ind, so it is the stored value rather
        /// than the typed text; null until CheckLogin succeeds.
        /// </summary>
        public string ygh = null;
        /// <summary>
        /// Name from Getygmc for that same ind; null until a sign-in succeeds.
        /// </summary>
        public string szymc = null;
        /// <summary>
        /// Holds the same ind as order once CheckLogin succeeds, 0 before.
        /// </summary>
        public int szyid = 0;
        /// <summary>
        /// LSH_Table.ind of the signed-in cashier.
        /// </summary>
        public int order = 0;

        /// <summary>
        /// Gets its connection in the constructor; every staff lookup here (GetYGH, Getygmc,
        /// Getygkl, Getygh) goes through it.
        /// </summary>
        private RegisterClass registerclass = new RegisterClass();
        private DataBase database = new DataBase();
        /// <summary>
        /// The staff list from GetYGH (ygh, ygmc, ygkl, ind, qxtext); null when LSH_Table is empty.
        /// </summary>
        private DataTable ygtable = null;

        /// <summary>
        /// SendMessage arguments for panel1_MouseDown: SC_MOVE + HTCAPTION (0xF012) makes the
        /// system start a window move as if the caption were being dragged.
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
        private ComboBox YGHcombo;
        private Label label3;
        private Label YGMClab;
        private Label label4;
        private TextBox KLBox;
        private Label SMlab;
        private Label DLSJlab;
        private Button OKbut;
        private Button Cancelbut;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Binding happens here, before Load, so by Load the combo text already holds the staff
        /// number it preselected, if any.
        /// </summary>
        public RegisterForm(SQLiteConnection con)
        {
            InitializeComponent();
            SMlab.Text = null;
            registerclass.con = con;
            ygtable = registerclass.GetYGH();
            // Shows ygh and yields ind, as SalesDetailForm binds the same table.
            YGHcombo.DataSource = ygtable;
            YGHcombo.DisplayMember = "ygh";
            YGHcombo.ValueMember = "ind";
        }

        private void RegisterForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The shift-change use differs only in the title and the cancel button's text; the
                // check and the output fields work the same.
                if (pb)
                {
                    label1.Text = "接班|锁屏";
                    Cancelbut.Text = "返回收银";
                }
                // The last login as SysDLSJ stored it: "yyyy-MM-dd HH:mm:ss 工号:<ygh>".
                string olddate = null;
                // GetHardString fills olddate by reference; null or empty leaves the last-login
                // line blank.
                new SetTable().GetHardString("RXSETJTime", ref olddate);
                DLSJlab.Text = string.IsNullOrEmpty(olddate) ? null : "上次登录: " + olddate;
                // An unmatched or empty number gives ind 0, so the label shows whatever Getygmc
                // leaves for 0, starting from null.
                YGMClab.Text = GetYGMC(FindYG(YGHcombo.Text));
                // With no staff number the cursor starts in the combo; otherwise the preselected
                // number is taken as the choice and the cursor goes to the password.
                if (string.IsNullOrEmpty(YGHcombo.Text))
                    this.ActiveControl = YGHcombo;
                else
                    this.ActiveControl = KLBox;
                this.BringToFront();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// ind of the staff row whose ygh is exactly the given text, or 0.
        /// </summary>
        private int FindYG(string text)
        {
            // Only the typed text is trimmed, so ' 007 ' finds the row whose ygh is '007', but a
            // stored ygh with leading or trailing spaces never matches; the first exact match
            // wins.
            if (ygtable == null || string.IsNullOrEmpty(text))
                return 0;
            foreach (DataRow row in ygtable.Rows)
            {
                if (Convert.ToString(row["ygh"]) == text.Trim())
                    return Convert.ToInt32(row["ind"]);
            }
            return 0;
        }

        private string GetYGMC(int ind)
        {
            string mc = null;
            registerclass.Getygmc(ind, ref mc);
            return mc;
        }

        /// <summary>
        /// Checks the staff number and password on the dialog. A wrong or unknown number or a wrong
        /// password shows its message in SMlab and returns false. On success the output fields are
        /// filled, cancel is cleared and the login is recorded in Set.xml.
        /// </summary>
        internal bool CheckLogin()
        {
            SMlab.Text = null;
            // The typed text, not the combo's selected value, decides who signs in, so a
            // hand-typed number works as well as a picked one.
            int ind = FindYG(YGHcombo.Text);
            if (ind == 0)
            {
                SMlab.Text = "工号错误，请重新选择或输入工号！";
                YGHcombo.Select();
                return false;
            }
            string kl = null;
            // A failed lookup counts as a wrong password; the match is exact and case-sensitive,
            // so an empty box passes only for an empty stored password.
            if (!registerclass.Getygkl(ind, ref kl) || kl != KLBox.Text)
            {
                SMlab.Text = "密码错误，请重新输入！";
                KLBox.Select();
                // The wrong entry is selected so the next keystrokes replace it.
                KLBox.SelectAll();
                return false;
            }
            ygh = registerclass.Getygh(ind);
            szymc = GetYGMC(ind);
            szyid = ind;
            order = ind;
            cancel = false;
            // Stores the time and staff number that the next Load shows as 上次登录.
            database.SysDLSJ(ygh);
            return true;
        }

        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes only on success; a failed check leaves the dialog open with its message
                // showing.
                if (CheckLogin())
                    Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void Cancelbut_Click(object sender, EventArgs e)
        {
            // Shared by the cancel button, the × label and Esc; cancel is set here so the caller
            // reads no login whatever happened before.
            cancel = true;
            Close();
        }

        /// <summary>
        /// Esc cancels from anywhere; Enter in the staff box moves to the password, Enter in the
        /// password box signs in.
        /// </summary>
        private void RegisterForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form before the focused control; Handled
            // keeps the combo or box from acting on them as well.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Cancelbut_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                if (YGHcombo.Focused)
                {
                    e.Handled = true;
                    KLBox.Select();
                    KLBox.SelectAll();
                }
                else if (KLBox.Focused)
                {
                    e.Handled = true;
                    OKbut_Click(sender, e);
                }
            }
        }

        private void YGHcombo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                YGMClab.Text = GetYGMC(FindYG(YGHcombo.Text));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The title panel stands in for the missing caption: pressing on it drags the whole
        /// borderless window until the button is released.
        /// </summary>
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

        /// <summary>
        /// Two vertical gradients: a dark one from y=10 down, then a light band over the top 15
        /// pixels painted last, so it covers the overlap at y 10 to 14.
        /// </summary>
        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            Rectangle rect = p.ClientRectangle;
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

        /// <summary>
        /// Hover and keyboard focus share these handlers (MouseEnter and Enter, MouseLeave and
        /// Leave), so nb2 marks either state and nb1 restores the normal look.
        /// </summary>
        private void BCbut_MouseEnter(object sender, EventArgs e)
        {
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Lays out a 360×270 window: the 30-pixel title panel plus three 4-pixel panels framing
        /// the sides and bottom; Closelab reuses Cancelbut_Click.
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
            this.YGHcombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.YGMClab = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.KLBox = new System.Windows.Forms.TextBox();
            this.SMlab = new System.Windows.Forms.Label();
            this.DLSJlab = new System.Windows.Forms.Label();
            this.OKbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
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
            this.panel1.Size = new System.Drawing.Size(360, 30);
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
            this.label1.Size = new System.Drawing.Size(77, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "收银员登录";
            //
            // Closelab
            //
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Bold);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(334, 3);
            this.Closelab.Name = "Closelab";
            this.Closelab.Size = new System.Drawing.Size(22, 22);
            this.Closelab.TabIndex = 1;
            this.Closelab.Text = "×";
            this.Closelab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Closelab.Click += new System.EventHandler(this.Cancelbut_Click);
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 240);
            this.panel2.TabIndex = 1;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(356, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 240);
            this.panel3.TabIndex = 2;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 266);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(360, 4);
            this.panel4.TabIndex = 3;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 12F);
            this.label2.Location = new System.Drawing.Point(60, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "工  号:";
            //
            // YGHcombo
            //
            this.YGHcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.YGHcombo.Font = new System.Drawing.Font("黑体", 12F);
            this.YGHcombo.FormattingEnabled = true;
            this.YGHcombo.Location = new System.Drawing.Point(135, 54);
            this.YGHcombo.Name = "YGHcombo";
            this.YGHcombo.Size = new System.Drawing.Size(150, 24);
            this.YGHcombo.TabIndex = 5;
            this.YGHcombo.TextChanged += new System.EventHandler(this.YGHcombo_TextChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 12F);
            this.label3.Location = new System.Drawing.Point(60, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "姓  名:";
            //
            // YGMClab
            //
            this.YGMClab.AutoSize = true;
            this.YGMClab.Font = new System.Drawing.Font("黑体", 12F);
            this.YGMClab.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.YGMClab.Location = new System.Drawing.Point(135, 96);
            this.YGMClab.Name = "YGMClab";
            this.YGMClab.Size = new System.Drawing.Size(0, 16);
            this.YGMClab.TabIndex = 7;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 12F);
            this.label4.Location = new System.Drawing.Point(60, 134);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 8;
            this.label4.Text = "密  码:";
            //
            // KLBox
            //
            this.KLBox.Font = new System.Drawing.Font("黑体", 12F);
            this.KLBox.Location = new System.Drawing.Point(135, 130);
            this.KLBox.Name = "KLBox";
            this.KLBox.PasswordChar = '*';
            this.KLBox.Size = new System.Drawing.Size(150, 26);
            this.KLBox.TabIndex = 9;
            //
            // SMlab
            //
            this.SMlab.Font = new System.Drawing.Font("黑体", 10.5F);
            this.SMlab.ForeColor = System.Drawing.Color.Red;
            this.SMlab.Location = new System.Drawing.Point(20, 168);
            this.SMlab.Name = "SMlab";
            this.SMlab.Size = new System.Drawing.Size(320, 18);
            this.SMlab.TabIndex = 10;
            this.SMlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // DLSJlab
            //
            this.DLSJlab.Font = new System.Drawing.Font("宋体", 9F);
            this.DLSJlab.ForeColor = System.Drawing.Color.Gray;
            this.DLSJlab.Location = new System.Drawing.Point(20, 242);
            this.DLSJlab.Name = "DLSJlab";
            this.DLSJlab.Size = new System.Drawing.Size(320, 16);
            this.DLSJlab.TabIndex = 13;
            this.DLSJlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // OKbut
            //
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Font = new System.Drawing.Font("黑体", 12F);
            this.OKbut.Location = new System.Drawing.Point(75, 196);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(90, 32);
            this.OKbut.TabIndex = 11;
            this.OKbut.Text = "登录";
            this.OKbut.UseVisualStyleBackColor = true;
            this.OKbut.Click += new System.EventHandler(this.OKbut_Click);
            this.OKbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.OKbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.OKbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.OKbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // Cancelbut
            //
            this.Cancelbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.Cancelbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Cancelbut.FlatAppearance.BorderSize = 0;
            this.Cancelbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancelbut.Font = new System.Drawing.Font("黑体", 12F);
            this.Cancelbut.Location = new System.Drawing.Point(195, 196);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(90, 32);
            this.Cancelbut.TabIndex = 12;
            this.Cancelbut.Text = "退出";
            this.Cancelbut.UseVisualStyleBackColor = true;
            this.Cancelbut.Click += new System.EventHandler(this.Cancelbut_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Cancelbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // RegisterForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 270);
            this.Controls.Add(this.DLSJlab);
            this.Controls.Add(this.SMlab);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.KLBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.YGMClab);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.YGHcombo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "RegisterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RegisterForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.RegisterForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegisterForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
