/*
 * Borderless picker for the mobile orders (取手机订单). It lists the orders of the chosen day
 * that are not settled yet (APPVisterClass.GetDDTable with stat 0) and, below, the lines of the
 * highlighted order (GetDDMXTable). Double-click, Enter or 取单 takes the highlighted order:
 * cldd_id is its DD_tb.id, xsy_id and xsymc its salesperson's id and name (XSY_Table.mc, which
 * BCLSDForm preselects by). cancel stays true for every other way out. The till loads the lines
 * itself, and checkout marks the order settled, so it is not offered again.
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
    public class SJDDForm : Form
    {
        /// <summary>
        /// True until an order is taken.
        /// </summary>
        public bool cancel = true;
        /// <summary>
        /// DD_tb.id of the order taken.
        /// </summary>
        public int cldd_id = 0;
        /// <summary>
        /// DD_tb.xsy_id of the order taken, 0 when that column is null.
        /// </summary>
        public int xsy_id = 0;
        /// <summary>
        /// XSY_Table.mc of the order's salesperson, null when it has none.
        /// </summary>
        public string xsymc = null;

        /// <summary>
        /// Takes the connection in the constructor; both grids read through it.
        /// </summary>
        private APPVisterClass appvister = new APPVisterClass();

        /// <summary>
        /// SendMessage arguments for panel1_MouseDown; their sum 0xF012 starts a system move of the
        /// window as from a caption drag.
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
        private DateTimePicker DDdate;
        private DataGridView DDdataGrid;
        private Label label3;
        private DataGridView MXdataGrid;
        private Label SMlab;
        private Button OKbut;
        private Button Cancelbut;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Columns are added before any data is bound, because the grids generate none of their own
        /// and show only these named fields.
        /// </summary>
        public SJDDForm(SQLiteConnection con)
        {
            InitializeComponent();
            SMlab.Text = null;
            appvister.con = con;
            // Five order columns, five widths: IniGridHead reads cols[2i] and cols[2i+1] for each
            // width, so both arrays must change together.
            IniGridHead(DDdataGrid, new string[] { "ddh", "订单号", "ddtime", "下单时间", "mc", "销售员", "je", "金额", "sm", "说明" },
                new int[] { 130, 140, 80, 70, 140 });
            // Seven line columns; the table's spgg shows under 颜色 and spsize under 尺码.
            IniGridHead(MXdataGrid, new string[] { "kh", "款号", "mc", "名称", "spgg", "颜色", "spsize", "尺码", "lsj", "单价", "sl", "数量", "je", "金额" },
                new int[] { 90, 150, 60, 60, 60, 60, 70 });
            // InitializeComponent sets DDdate to today before attaching ValueChanged, so setting
            // it there triggered no load before the columns existed; this call is the first.
            LoadDD();
        }

        /// <summary>
        /// Read-only, full-row columns bound by name: pairs of (column, header) with their widths.
        /// Amounts show two decimals.
        /// </summary>
        private void IniGridHead(DataGridView grid, string[] cols, int[] widths)
        {
            // Off, so any other fields the tables carry stay hidden.
            grid.AutoGenerateColumns = false;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.RowHeadersWidth = 20;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
            grid.DefaultCellStyle.Font = this.Font;
            grid.ColumnHeadersDefaultCellStyle.Font = this.Font;
            grid.EnableHeadersVisualStyles = false;
            grid.ColumnHeadersDefaultCellStyle.BackColor = this.BackColor;
            grid.BackgroundColor = Color.White;
            // The loop runs over widths, so five widths read cols[0] through cols[9]; cols must
            // hold exactly two entries per width.
            for (int i = 0; i < widths.Length; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.DataPropertyName = cols[i * 2];
                column.HeaderText = cols[i * 2 + 1];
                column.Width = widths[i];
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Only unit price and amount get the fixed-point format; sl and the text columns
                // show as stored.
                if (cols[i * 2] == "je" || cols[i * 2] == "lsj")
                    column.DefaultCellStyle.Format = "f";
                grid.Columns.Add(column);
            }
        }

        /// <summary>
        /// Lists the unsettled orders of the chosen day, then the lines of the first one.
        /// </summary>
        private void LoadDD()
        {
            try
            {
                // Only the day of DDdate is passed, as yyyy-MM-dd, so the time the picker holds
                // plays no part; 0 is the unsettled state.
                DataTable dd = appvister.GetDDTable(0, DDdate.Value.ToString("yyyy-MM-dd"));
                DDdataGrid.DataSource = dd;
                // A null table from GetDDTable is shown as no orders; any other result clears the
                // message, including an earlier 请选择要取的订单.
                SMlab.Text = dd == null ? "当天没有未结账的手机订单" : null;
                // Refreshes the lines for the new list's current row, or empties them when there
                // is none.
                LoadMX();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The DD_tb row behind the highlighted order, or null.
        /// </summary>
        private DataRowView GetCurrentDD()
        {
            // CurrentRow is null on an empty or unbound grid, which makes SelDD refuse and LoadMX
            // clear the lines.
            if (DDdataGrid.CurrentRow == null)
                return null;
            return DDdataGrid.CurrentRow.DataBoundItem as DataRowView;
        }

        private void LoadMX()
        {
            try
            {
                DataRowView dd = GetCurrentDD();
                // Unbinding when there is no current order means no lines from an earlier list or
                // day stay on screen.
                if (dd == null)
                    MXdataGrid.DataSource = null;
                else
                    MXdataGrid.DataSource = appvister.GetDDMXTable(Convert.ToInt32(dd["id"]));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Takes the highlighted order into the output fields; false, with a message, when there
        /// is none.
        /// </summary>
        internal bool SelDD()
        {
            DataRowView dd = GetCurrentDD();
            if (dd == null)
            {
                SMlab.Text = "请选择要取的订单";
                return false;
            }
            // id is required; xsy_id and mc can be DBNull for an order with no salesperson, giving
            // 0 and null.
            cldd_id = Convert.ToInt32(dd["id"]);
            xsy_id = Convert.IsDBNull(dd["xsy_id"]) ? 0 : Convert.ToInt32(dd["xsy_id"]);
            xsymc = Convert.IsDBNull(dd["mc"]) ? null : Convert.ToString(dd["mc"]);
            cancel = false;
            return true;
        }

        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelDD())
                    Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void Cancelbut_Click(object sender, EventArgs e)
        {
            // Reached from 取消(Esc), the × label and Esc through ProcessCmdKey; cancel is set so
            // any close here reads as nothing taken.
            cancel = true;
            Close();
        }

        private void DDdataGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 on the header row, so double-clicking a header takes nothing.
            if (e.RowIndex >= 0)
                OKbut_Click(sender, e);
        }

        /// <summary>
        /// Keeps the line grid on the highlighted order as the highlight moves by mouse or keys.
        /// </summary>
        private void DDdataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            LoadMX();
        }

        private void DDdate_ValueChanged(object sender, EventArgs e)
        {
            // Every date change reloads the list and, with it, the lines; the message line is
            // reset too.
            LoadDD();
        }

        /// <summary>
        /// Handled here rather than in KeyDown, because the grid would use Enter to move to the
        /// next row: Enter takes the highlighted order, Esc cancels.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs before the focused control sees the key, which is why Esc works even with the
            // grid focused.
            if (keyData == Keys.Escape)
            {
                Cancelbut_Click(this, EventArgs.Empty);
                return true;
            }
            // Enter on a focused Cancelbut goes on to normal processing instead of taking the
            // order; Enter anywhere else, the grid included, takes the highlighted one.
            if (keyData == Keys.Return && !Cancelbut.Focused)
            {
                OKbut_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Dragging the title panel moves the borderless window until the mouse button is released.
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
        /// The dark gradient fills from y=10 down first; the light 15-pixel band on top is painted
        /// second so it overlaps the dark one at y 10 to 14.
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
        /// Wired to both MouseEnter and Enter, so hover and keyboard focus both show nb2, and the
        /// Leave handlers restore nb1.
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
        /// Lays out a 620×470 window framed by the title panel and three 4-pixel border panels; the
        /// order grid takes TabIndex 0, and MXdataGrid has TabStop off so Tab skips the lines.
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
            this.DDdate = new System.Windows.Forms.DateTimePicker();
            this.DDdataGrid = new System.Windows.Forms.DataGridView();
            this.label3 = new System.Windows.Forms.Label();
            this.MXdataGrid = new System.Windows.Forms.DataGridView();
            this.SMlab = new System.Windows.Forms.Label();
            this.OKbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DDdataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).BeginInit();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Closelab);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(620, 30);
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
            this.label1.Text = "取手机订单";
            //
            // Closelab
            //
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Bold);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(594, 3);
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
            this.panel2.Size = new System.Drawing.Size(4, 440);
            this.panel2.TabIndex = 1;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(616, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 440);
            this.panel3.TabIndex = 2;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 466);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(620, 4);
            this.panel4.TabIndex = 3;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 10.5F);
            this.label2.Location = new System.Drawing.Point(14, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "订单日期:";
            //
            // DDdate
            //
            this.DDdate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DDdate.Location = new System.Drawing.Point(90, 40);
            this.DDdate.Name = "DDdate";
            this.DDdate.Size = new System.Drawing.Size(120, 21);
            this.DDdate.TabIndex = 5;
            this.DDdate.Value = System.DateTime.Today;
            this.DDdate.ValueChanged += new System.EventHandler(this.DDdate_ValueChanged);
            //
            // DDdataGrid
            //
            this.DDdataGrid.Location = new System.Drawing.Point(12, 70);
            this.DDdataGrid.Name = "DDdataGrid";
            this.DDdataGrid.Size = new System.Drawing.Size(596, 170);
            this.DDdataGrid.TabIndex = 0;
            this.DDdataGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DDdataGrid_CellDoubleClick);
            this.DDdataGrid.CurrentCellChanged += new System.EventHandler(this.DDdataGrid_CurrentCellChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 10.5F);
            this.label3.Location = new System.Drawing.Point(14, 250);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 14);
            this.label3.TabIndex = 6;
            this.label3.Text = "订单商品:";
            //
            // MXdataGrid
            //
            this.MXdataGrid.Location = new System.Drawing.Point(12, 270);
            this.MXdataGrid.Name = "MXdataGrid";
            this.MXdataGrid.Size = new System.Drawing.Size(596, 140);
            this.MXdataGrid.TabIndex = 7;
            this.MXdataGrid.TabStop = false;
            //
            // SMlab
            //
            this.SMlab.Font = new System.Drawing.Font("黑体", 10.5F);
            this.SMlab.ForeColor = System.Drawing.Color.Red;
            this.SMlab.Location = new System.Drawing.Point(230, 44);
            this.SMlab.Name = "SMlab";
            this.SMlab.Size = new System.Drawing.Size(370, 16);
            this.SMlab.TabIndex = 8;
            //
            // OKbut
            //
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Font = new System.Drawing.Font("黑体", 12F);
            this.OKbut.Location = new System.Drawing.Point(390, 422);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(100, 32);
            this.OKbut.TabIndex = 9;
            this.OKbut.Text = "取单(回车)";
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
            this.Cancelbut.Location = new System.Drawing.Point(505, 422);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(100, 32);
            this.Cancelbut.TabIndex = 10;
            this.Cancelbut.Text = "取消(Esc)";
            this.Cancelbut.UseVisualStyleBackColor = true;
            this.Cancelbut.Click += new System.EventHandler(this.Cancelbut_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Cancelbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            //
            // SJDDForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(620, 470);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.SMlab);
            this.Controls.Add(this.MXdataGrid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DDdataGrid);
            this.Controls.Add(this.DDdate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SJDDForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SJDDForm";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DDdataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
