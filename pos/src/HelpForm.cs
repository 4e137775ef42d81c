/*
 * Borderless front-desk settings dialog (前台设置). It shows the Set.xml keys the till reads and
 * writes them back through SetTable when 保存 is pressed; a key missing from Set.xml is added.
 * Three pages: the till (caption, maximised start, tooltips, minimum price, zero stock,
 * rounding), the receipt (printer, print on checkout, layout, the labels and their switches)
 * and the drawer and pole display. The till reloads the caption, printer, drawer, display and
 * tooltip settings when the dialog closes; the items marked * are read only at start-up.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordaVik;

namespace pos
{
    /// <summary>
    /// A borderless WinForms dialog that edits till settings through one SetTable. The constructor
    /// builds the controls, gives the receipt grid one row per xpkeys entry, then fills every
    /// control from stored values. Saving goes the other way: the save button calls SaveSet, which
    /// writes each control back through SaveStr or SaveValue, and these add a key that cannot be
    /// replaced. Cancel, the × label and Esc close the dialog without writing anything. With no
    /// window frame, dragging the painted title panel moves the form through a system command.
    /// </summary>
    public class HelpForm : Form
    {
        /// <summary>
        /// The receipt labels: Set.xml key, name shown, and the key of its print switch (null when
        /// the line is always printed).
        /// </summary>
        private static readonly string[,] xpkeys = {
            { "XPBT", "小票标题", null }, { "YGH", "工号", null }, { "LSD", "单号", null }, { "RQ", "日期", null },
            { "SPMC", "品名", null }, { "SPSL", "数量", null }, { "SPJG", "单价", null }, { "XJ", "金额", null },
            { "YS", "应收", null }, { "SS", "实收", null }, { "SXJ", "现金", "XJX" }, { "SYL", "银联", "YLX" },
            { "SKF", "卡付", "KFX" }, { "SDJ", "代金", "DJX" }, { "ZL", "找零", null }, { "HYKH", "会员卡号", "HYKX" },
            { "HYYE", "卡余额", "KYEX" }, { "BCJF", "本次积分", "BCJFX" }, { "KDJF", "可用积分", "KDJFX" },
            { "BOTTOM", "小票底部", null }, { "FJWZ", "附加文字", "FJWZX" } };

        /// <summary>
        /// The one store used by every read and write helper below.
        /// </summary>
        private SetTable settable = new SetTable();

        /// <summary>
        /// SC_MOVE + HTCAPTION is sent as a WM_SYSCOMMAND so Windows runs its own window-move loop,
        /// as if the caption had been dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// Releases the mouse capture the panel takes on mouse-down, so the system move loop can
        /// track the mouse.
        /// </summary>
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
        private TabControl SETtab;
        private TabPage QTpage;
        private TabPage XPpage;
        private TabPage WSpage;
        private Label label2;
        private TextBox PosBTBox;
        private CheckBox PosMaxcheck;
        private CheckBox Toolipcheck;
        private CheckBox NJDJcheck;
        private CheckBox zocekccheck;
        private CheckBox MLcheck;
        private Label label3;
        private ComboBox MLFFcombo;
        private CheckBox IsZJMLcheck;
        private Label label4;
        private Label label5;
        private ComboBox PRcombo;
        private CheckBox XPcheck;
        private Label label6;
        private ComboBox Tempcombo;
        private DataGridView XPdataGrid;
        private CheckBox KXcheck;
        private Label label7;
        private ComboBox KXJKcombo;
        private Label label8;
        private ComboBox KXPTcombo;
        private CheckBox YQXcheck;
        private Label label9;
        private ComboBox QXcombo;
        private Label label10;
        private TextBox QXZLBox;
        private Label label11;
        private Button OKbut;
        private Button Cancelbut;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters. The grid exists only after InitializeComponent, and LoadSet indexes
        /// the rows IniXPGrid adds. Run too early, LoadSet would throw inside its try, and every
        /// setting after that point would keep its default.
        /// </summary>
        public HelpForm()
        {
            InitializeComponent();
            IniXPGrid();
            LoadSet();
        }

        /// <summary>
        /// Returns whatever GetHardString leaves in value, so it is null if the call never assigns
        /// it.
        /// </summary>
        private string GetStr(string key)
        {
            string value = null;
            settable.GetHardString(key, ref value);
            return value;
        }

        /// <summary>
        /// Starts at 0, so an unassigned value reads as off, as the first option, or, for QX, as no
        /// selection.
        /// </summary>
        private int GetValue(string key)
        {
            int value = 0;
            settable.GetHardValue(key, ref value);
            return value;
        }

        /// <summary>
        /// SetHardstring only replaces an existing key, so a missing one is added.
        /// </summary>
        private void SaveStr(string key, string value)
        {
            // Null is stored as an empty string, both on replace and on add.
            if (value == null) value = "";
            if (!settable.SetHardstring(key, value))
                settable.AddKeyStr(key, value);
        }

        /// <summary>
        /// Integers follow the same rule: replace the key if it exists, otherwise add it.
        /// </summary>
        private void SaveValue(string key, int value)
        {
            if (!settable.SetHardValuestring(key, value))
                settable.AddKeyValue(key, value);
        }

        /// <summary>
        /// One row per receipt label: name, text, and a print switch where the label has one.
        /// </summary>
        private void IniXPGrid()
        {
            // Rows can't be added or deleted, which keeps row i paired with xpkeys row i for
            // LoadSet and SaveSet.
            XPdataGrid.AllowUserToAddRows = false;
            XPdataGrid.AllowUserToDeleteRows = false;
            XPdataGrid.RowHeadersVisible = false;
            XPdataGrid.BackgroundColor = Color.White;
            // Header visual styles are off so the header BackColor set on the next line is
            // actually drawn.
            XPdataGrid.EnableHeadersVisualStyles = false;
            XPdataGrid.ColumnHeadersDefaultCellStyle.BackColor = this.BackColor;
            DataGridViewTextBoxColumn xmcolumn = new DataGridViewTextBoxColumn();
            xmcolumn.HeaderText = "项目";
            xmcolumn.Width = 90;
            xmcolumn.ReadOnly = true;
            xmcolumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            XPdataGrid.Columns.Add(xmcolumn);
            DataGridViewTextBoxColumn wzcolumn = new DataGridViewTextBoxColumn();
            wzcolumn.HeaderText = "打印文字(前置空格右移该列)";
            wzcolumn.Width = 270;
            wzcolumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            XPdataGrid.Columns.Add(wzcolumn);
            DataGridViewCheckBoxColumn dycolumn = new DataGridViewCheckBoxColumn();
            dycolumn.HeaderText = "打印";
            dycolumn.Width = 50;
            XPdataGrid.Columns.Add(dycolumn);
            // Row order follows xpkeys. For example, the SXJ row gets a real checkbox tied to the
            // XJX switch.
            for (int i = 0; i < xpkeys.GetLength(0); i++)
            {
                int row = XPdataGrid.Rows.Add();
                XPdataGrid.Rows[row].Cells[0].Value = xpkeys[i, 1];
                if (xpkeys[i, 2] == null)
                {
                    // Lines without a switch are always printed: no box to tick.
                    XPdataGrid.Rows[row].Cells[2] = new DataGridViewTextBoxCell();
                    // The blank replacement cell is read-only, and SaveSet never reads column 2
                    // for rows without a switch.
                    XPdataGrid.Rows[row].Cells[2].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Shows the current Set.xml values; a missing key shows as empty or off.
        /// </summary>
        private void LoadSet()
        {
            // One try covers every field, so the first exception leaves all later controls at
            // their defaults.
            try
            {
                PosBTBox.Text = GetStr("PosBT");
                PosMaxcheck.Checked = GetValue("PosMax") == 1;
                Toolipcheck.Checked = GetValue("Toolip") == 1;
                NJDJcheck.Checked = GetValue("NJDJ") == 1;
                zocekccheck.Checked = GetValue("zocekc") == 1;
                MLcheck.Checked = GetValue("ML") == 1;
                int mlff = GetValue("MLFF");
                // Only 0–3 match the four rounding options; any other value, such as 7, selects
                // the first one.
                MLFFcombo.SelectedIndex = (mlff >= 0 && mlff <= 3) ? mlff : 0;
                IsZJMLcheck.Checked = GetValue("IsZJML") == 1;

                // The no-printer entry goes in first, so it stays available even if printer
                // enumeration fails.
                PRcombo.Items.Add("没有票据打印机");
                try
                {
                    foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                        PRcombo.Items.Add(printer);
                }
                catch (Exception)
                {
                }
                // PRcombo is editable, so a stored name that is not in the list, such as a removed
                // printer, still shows.
                PRcombo.Text = GetStr("PR") ?? "没有票据打印机";
                XPcheck.Checked = GetValue("XP") == 1;
                // 0 selects the custom XP.xml layout; any other stored number selects the standard
                // one.
                Tempcombo.SelectedIndex = GetValue("Temp") == 0 ? 0 : 1;
                for (int i = 0; i < xpkeys.GetLength(0); i++)
                {
                    // Row i matches xpkeys[i] because IniXPGrid added the rows in the same order.
                    XPdataGrid.Rows[i].Cells[1].Value = GetStr(xpkeys[i, 0]);
                    if (xpkeys[i, 2] != null)
                        XPdataGrid.Rows[i].Cells[2].Value = GetValue(xpkeys[i, 2]) == 1;
                }

                KXcheck.Checked = GetValue("KX") == 1;
                try
                {
                    // If the ports can't be listed, the list stays empty, but the stored port
                    // still shows as text on the next line.
                    KXJKcombo.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
                }
                catch (Exception)
                {
                }
                KXJKcombo.Text = GetStr("KXJK");
                KXPTcombo.Text = GetStr("KXPT");
                YQXcheck.Checked = GetValue("YQX") == 1;
                int qx = GetValue("QX");
                // QX is stored 1-based: 2 selects index 1 (经小票打印机开钱箱), and 0 or anything above 3
                // leaves nothing selected.
                QXcombo.SelectedIndex = (qx >= 1 && qx <= 3) ? qx - 1 : -1;
                QXZLBox.Text = GetStr("QXZL");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes every setting on the dialog to Set.xml.
        /// </summary>
        internal void SaveSet()
        {
            // Keys are written one after another with no rollback, so an exception part-way leaves
            // the earlier keys saved.
            SaveStr("PosBT", PosBTBox.Text);
            SaveValue("PosMax", PosMaxcheck.Checked ? 1 : 0);
            SaveValue("Toolip", Toolipcheck.Checked ? 1 : 0);
            SaveValue("NJDJ", NJDJcheck.Checked ? 1 : 0);
            SaveValue("zocekc", zocekccheck.Checked ? 1 : 0);
            SaveValue("ML", MLcheck.Checked ? 1 : 0);
            // With nothing selected, 0 is saved, matching LoadSet's fallback.
            SaveValue("MLFF", MLFFcombo.SelectedIndex < 0 ? 0 : MLFFcombo.SelectedIndex);
            SaveValue("IsZJML", IsZJMLcheck.Checked ? 1 : 0);

            // A blank printer box saves the no-printer entry, so the next load shows that choice.
            SaveStr("PR", string.IsNullOrEmpty(PRcombo.Text.Trim()) ? "没有票据打印机" : PRcombo.Text.Trim());
            SaveValue("XP", XPcheck.Checked ? 1 : 0);
            SaveValue("Temp", Tempcombo.SelectedIndex == 0 ? 0 : 1);
            // Commits a cell still in edit mode; otherwise its typed text would not be in Value
            // yet.
            XPdataGrid.EndEdit();
            for (int i = 0; i < xpkeys.GetLength(0); i++)
            {
                // Convert.ToString turns a null cell into an empty string.
                SaveStr(xpkeys[i, 0], Convert.ToString(XPdataGrid.Rows[i].Cells[1].Value));
                if (xpkeys[i, 2] != null)
                    SaveValue(xpkeys[i, 2], Convert.ToBoolean(XPdataGrid.Rows[i].Cells[2].Value) ? 1 : 0);
            }

            SaveValue("KX", KXcheck.Checked ? 1 : 0);
            SaveStr("KXJK", KXJKcombo.Text.Trim());
            SaveStr("KXPT", KXPTcombo.Text.Trim());
            SaveValue("YQX", YQXcheck.Checked ? 1 : 0);
            // Index 2 saves 3. No selection (-1) saves 0, which LoadSet turns back into no
            // selection.
            SaveValue("QX", QXcombo.SelectedIndex + 1);
            SaveStr("QXZL", QXZLBox.Text.Trim());
        }

        /// <summary>
        /// Close runs only if SaveSet finishes. If it throws, the exception is swallowed and the
        /// dialog stays open.
        /// </summary>
        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSet();
                Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Also wired to the × label. Closes without writing anything.
        /// </summary>
        private void Cancelbut_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Esc before the focused control does. Marking it
        /// handled keeps that control from processing it as well.
        /// </summary>
        private void HelpForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// The form has no border, so this title panel acts as the drag handle.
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
        /// rect2 starts at y 10 and runs past the panel, where it is clipped. The 15-pixel rect1 is
        /// drawn after it and covers rows 10–14, hiding the seam where the two gradients meet.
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
        /// Also wired to Enter, so a button that gets keyboard focus shows the highlight too.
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

        /// <summary>
        /// Restores the normal image on mouse leave and when focus leaves the button.
        /// </summary>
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

        /// <summary>
        /// Disposes the designer container, then lets Form release the controls and the window.
        /// </summary>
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
        /// 540 by 500 client area: the 30-pixel title bar, the three-page tab control and the
        /// two buttons under it, framed by 4-pixel strips.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.Closelab = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.SETtab = new System.Windows.Forms.TabControl();
            this.QTpage = new System.Windows.Forms.TabPage();
            this.XPpage = new System.Windows.Forms.TabPage();
            this.WSpage = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.PosBTBox = new System.Windows.Forms.TextBox();
            this.PosMaxcheck = new System.Windows.Forms.CheckBox();
            this.Toolipcheck = new System.Windows.Forms.CheckBox();
            this.NJDJcheck = new System.Windows.Forms.CheckBox();
            this.zocekccheck = new System.Windows.Forms.CheckBox();
            this.MLcheck = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MLFFcombo = new System.Windows.Forms.ComboBox();
            this.IsZJMLcheck = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.PRcombo = new System.Windows.Forms.ComboBox();
            this.XPcheck = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Tempcombo = new System.Windows.Forms.ComboBox();
            this.XPdataGrid = new System.Windows.Forms.DataGridView();
            this.KXcheck = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.KXJKcombo = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.KXPTcombo = new System.Windows.Forms.ComboBox();
            this.YQXcheck = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.QXcombo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.QXZLBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.OKbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SETtab.SuspendLayout();
            this.QTpage.SuspendLayout();
            this.XPpage.SuspendLayout();
            this.WSpage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XPdataGrid)).BeginInit();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Closelab);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(540, 30);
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
            this.label1.Text = "前台设置";
            //
            // Closelab
            //
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Bold);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(514, 3);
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
            this.panel2.Size = new System.Drawing.Size(4, 470);
            this.panel2.TabIndex = 1;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(536, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 470);
            this.panel3.TabIndex = 2;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 496);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(540, 4);
            this.panel4.TabIndex = 3;
            //
            // SETtab
            //
            this.SETtab.Controls.Add(this.QTpage);
            this.SETtab.Controls.Add(this.XPpage);
            this.SETtab.Controls.Add(this.WSpage);
            this.SETtab.Font = new System.Drawing.Font("宋体", 10.5F);
            this.SETtab.Location = new System.Drawing.Point(12, 40);
            this.SETtab.Name = "SETtab";
            this.SETtab.SelectedIndex = 0;
            this.SETtab.Size = new System.Drawing.Size(516, 400);
            this.SETtab.TabIndex = 4;
            //
            // QTpage
            //
            this.QTpage.BackColor = System.Drawing.Color.White;
            this.QTpage.Controls.Add(this.label2);
            this.QTpage.Controls.Add(this.PosBTBox);
            this.QTpage.Controls.Add(this.PosMaxcheck);
            this.QTpage.Controls.Add(this.Toolipcheck);
            this.QTpage.Controls.Add(this.NJDJcheck);
            this.QTpage.Controls.Add(this.zocekccheck);
            this.QTpage.Controls.Add(this.MLcheck);
            this.QTpage.Controls.Add(this.label3);
            this.QTpage.Controls.Add(this.MLFFcombo);
            this.QTpage.Controls.Add(this.IsZJMLcheck);
            this.QTpage.Controls.Add(this.label4);
            this.QTpage.Location = new System.Drawing.Point(4, 24);
            this.QTpage.Name = "QTpage";
            this.QTpage.Size = new System.Drawing.Size(508, 372);
            this.QTpage.TabIndex = 0;
            this.QTpage.Text = "收银前台";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "窗口标题:";
            //
            // PosBTBox
            //
            this.PosBTBox.Location = new System.Drawing.Point(110, 20);
            this.PosBTBox.Name = "PosBTBox";
            this.PosBTBox.Size = new System.Drawing.Size(300, 23);
            this.PosBTBox.TabIndex = 1;
            //
            // PosMaxcheck
            //
            this.PosMaxcheck.AutoSize = true;
            this.PosMaxcheck.Location = new System.Drawing.Point(20, 64);
            this.PosMaxcheck.Name = "PosMaxcheck";
            this.PosMaxcheck.TabIndex = 2;
            this.PosMaxcheck.Text = "最大化启动收银窗口 *";
            //
            // Toolipcheck
            //
            this.Toolipcheck.AutoSize = true;
            this.Toolipcheck.Location = new System.Drawing.Point(20, 98);
            this.Toolipcheck.Name = "Toolipcheck";
            this.Toolipcheck.TabIndex = 3;
            this.Toolipcheck.Text = "显示鼠标操作提示";
            //
            // NJDJcheck
            //
            this.NJDJcheck.AutoSize = true;
            this.NJDJcheck.Location = new System.Drawing.Point(20, 132);
            this.NJDJcheck.Name = "NJDJcheck";
            this.NJDJcheck.TabIndex = 4;
            this.NJDJcheck.Text = "允许低于最低售价销售 *";
            //
            // zocekccheck
            //
            this.zocekccheck.AutoSize = true;
            this.zocekccheck.Location = new System.Drawing.Point(20, 166);
            this.zocekccheck.Name = "zocekccheck";
            this.zocekccheck.TabIndex = 5;
            this.zocekccheck.Text = "库存为0时禁止销售 *";
            //
            // MLcheck
            //
            this.MLcheck.AutoSize = true;
            this.MLcheck.Location = new System.Drawing.Point(20, 200);
            this.MLcheck.Name = "MLcheck";
            this.MLcheck.TabIndex = 6;
            this.MLcheck.Text = "启用空格键抹零";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 234);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 14);
            this.label3.TabIndex = 7;
            this.label3.Text = "抹零方式:";
            //
            // MLFFcombo
            //
            this.MLFFcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MLFFcombo.Items.AddRange(new object[] { "分位四舍五入到角", "抹去分", "分进到角", "角进到元" });
            this.MLFFcombo.Location = new System.Drawing.Point(130, 230);
            this.MLFFcombo.Name = "MLFFcombo";
            this.MLFFcombo.Size = new System.Drawing.Size(180, 22);
            this.MLFFcombo.TabIndex = 8;
            //
            // IsZJMLcheck
            //
            this.IsZJMLcheck.AutoSize = true;
            this.IsZJMLcheck.Location = new System.Drawing.Point(20, 268);
            this.IsZJMLcheck.Name = "IsZJMLcheck";
            this.IsZJMLcheck.TabIndex = 9;
            this.IsZJMLcheck.Text = "每行商品金额自动抹零 *";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label4.Location = new System.Drawing.Point(20, 330);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(280, 14);
            this.label4.TabIndex = 10;
            this.label4.Text = "☀带*的设置在重新启动收银程序后生效";
            //
            // XPpage
            //
            this.XPpage.BackColor = System.Drawing.Color.White;
            this.XPpage.Controls.Add(this.label5);
            this.XPpage.Controls.Add(this.PRcombo);
            this.XPpage.Controls.Add(this.XPcheck);
            this.XPpage.Controls.Add(this.label6);
            this.XPpage.Controls.Add(this.Tempcombo);
            this.XPpage.Controls.Add(this.XPdataGrid);
            this.XPpage.Location = new System.Drawing.Point(4, 24);
            this.XPpage.Name = "XPpage";
            this.XPpage.Size = new System.Drawing.Size(508, 372);
            this.XPpage.TabIndex = 1;
            this.XPpage.Text = "小票";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 14);
            this.label5.TabIndex = 0;
            this.label5.Text = "小票打印机:";
            //
            // PRcombo
            //
            this.PRcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.PRcombo.Location = new System.Drawing.Point(110, 10);
            this.PRcombo.Name = "PRcombo";
            this.PRcombo.Size = new System.Drawing.Size(230, 22);
            this.PRcombo.TabIndex = 1;
            //
            // XPcheck
            //
            this.XPcheck.AutoSize = true;
            this.XPcheck.Location = new System.Drawing.Point(360, 12);
            this.XPcheck.Name = "XPcheck";
            this.XPcheck.TabIndex = 2;
            this.XPcheck.Text = "结账后打印小票";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 14);
            this.label6.TabIndex = 3;
            this.label6.Text = "小票格式:";
            //
            // Tempcombo
            //
            this.Tempcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Tempcombo.Items.AddRange(new object[] { "自定义格式(XP.xml)", "标准格式" });
            this.Tempcombo.Location = new System.Drawing.Point(110, 40);
            this.Tempcombo.Name = "Tempcombo";
            this.Tempcombo.Size = new System.Drawing.Size(230, 22);
            this.Tempcombo.TabIndex = 4;
            //
            // XPdataGrid
            //
            this.XPdataGrid.Location = new System.Drawing.Point(10, 72);
            this.XPdataGrid.Name = "XPdataGrid";
            this.XPdataGrid.Size = new System.Drawing.Size(488, 290);
            this.XPdataGrid.TabIndex = 5;
            //
            // WSpage
            //
            this.WSpage.BackColor = System.Drawing.Color.White;
            this.WSpage.Controls.Add(this.KXcheck);
            this.WSpage.Controls.Add(this.label7);
            this.WSpage.Controls.Add(this.KXJKcombo);
            this.WSpage.Controls.Add(this.label8);
            this.WSpage.Controls.Add(this.KXPTcombo);
            this.WSpage.Controls.Add(this.YQXcheck);
            this.WSpage.Controls.Add(this.label9);
            this.WSpage.Controls.Add(this.QXcombo);
            this.WSpage.Controls.Add(this.label10);
            this.WSpage.Controls.Add(this.QXZLBox);
            this.WSpage.Controls.Add(this.label11);
            this.WSpage.Location = new System.Drawing.Point(4, 24);
            this.WSpage.Name = "WSpage";
            this.WSpage.Size = new System.Drawing.Size(508, 372);
            this.WSpage.TabIndex = 2;
            this.WSpage.Text = "钱箱与客显";
            //
            // KXcheck
            //
            this.KXcheck.AutoSize = true;
            this.KXcheck.Location = new System.Drawing.Point(20, 24);
            this.KXcheck.Name = "KXcheck";
            this.KXcheck.TabIndex = 0;
            this.KXcheck.Text = "启用顾客显示屏(客显)";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(40, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 14);
            this.label7.TabIndex = 1;
            this.label7.Text = "串口:";
            //
            // KXJKcombo
            //
            this.KXJKcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.KXJKcombo.Location = new System.Drawing.Point(130, 54);
            this.KXJKcombo.Name = "KXJKcombo";
            this.KXJKcombo.Size = new System.Drawing.Size(120, 22);
            this.KXJKcombo.TabIndex = 2;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(270, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 14);
            this.label8.TabIndex = 3;
            this.label8.Text = "波特率:";
            //
            // KXPTcombo
            //
            this.KXPTcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.KXPTcombo.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200" });
            this.KXPTcombo.Location = new System.Drawing.Point(340, 54);
            this.KXPTcombo.Name = "KXPTcombo";
            this.KXPTcombo.Size = new System.Drawing.Size(100, 22);
            this.KXPTcombo.TabIndex = 4;
            //
            // YQXcheck
            //
            this.YQXcheck.AutoSize = true;
            this.YQXcheck.Location = new System.Drawing.Point(20, 110);
            this.YQXcheck.Name = "YQXcheck";
            this.YQXcheck.TabIndex = 5;
            this.YQXcheck.Text = "启用钱箱";
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(40, 144);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 14);
            this.label9.TabIndex = 6;
            this.label9.Text = "开钱箱方式:";
            //
            // QXcombo
            //
            this.QXcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.QXcombo.Items.AddRange(new object[] { "经客显开钱箱", "经小票打印机开钱箱", "运行开钱箱程序" });
            this.QXcombo.Location = new System.Drawing.Point(140, 140);
            this.QXcombo.Name = "QXcombo";
            this.QXcombo.Size = new System.Drawing.Size(200, 22);
            this.QXcombo.TabIndex = 7;
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(40, 178);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 14);
            this.label10.TabIndex = 8;
            this.label10.Text = "开钱箱指令:";
            //
            // QXZLBox
            //
            this.QXZLBox.Location = new System.Drawing.Point(140, 174);
            this.QXZLBox.Name = "QXZLBox";
            this.QXZLBox.Size = new System.Drawing.Size(300, 23);
            this.QXZLBox.TabIndex = 9;
            //
            // label11
            //
            this.label11.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label11.Location = new System.Drawing.Point(40, 210);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(420, 40);
            this.label11.TabIndex = 10;
            this.label11.Text = "☀指令用逗号分隔，数字为字符码，如27,112,0,60,255；运行程序时填写程序路径";
            //
            // OKbut
            //
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Font = new System.Drawing.Font("黑体", 12F);
            this.OKbut.Location = new System.Drawing.Point(310, 450);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(100, 32);
            this.OKbut.TabIndex = 5;
            this.OKbut.Text = "保存";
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
            this.Cancelbut.Location = new System.Drawing.Point(424, 450);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(100, 32);
            this.Cancelbut.TabIndex = 6;
            this.Cancelbut.Text = "取消(Esc)";
            this.Cancelbut.UseVisualStyleBackColor = true;
            this.Cancelbut.Click += new System.EventHandler(this.Cancelbut_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Cancelbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // HelpForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(540, 500);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.SETtab);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "HelpForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HelpForm";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HelpForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.QTpage.ResumeLayout(false);
            this.QTpage.PerformLayout();
            this.XPpage.ResumeLayout(false);
            this.XPpage.PerformLayout();
            this.WSpage.ResumeLayout(false);
            this.WSpage.PerformLayout();
            this.SETtab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.XPdataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
