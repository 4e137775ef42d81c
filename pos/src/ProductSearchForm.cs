/*
 * Borderless product search opened by F12 and the magnifier button. Enter in the search box (or
 * 查询) lists the products whose barcode, style number or name matches, or whose initials match
 * letters-only text, with their stock, through SPZLTbClass.GetSPZLTb as SPCZForm does. Load lists
 * the gifts (SPZLAndJGClass.GetZPTB). A double-click, Enter or 选中商品 on a product sets newspzlid;
 * the same on a gift (选中赠品) sets iszp, zpid = the gift row's id and newspzlid = its product.
 * Escape, 取消 and the close mark leave newspzlid 0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using TordaVik;

namespace pos
{
    /// <summary>
    /// Lets the cashier pick a product or a gift, and leaves the pick in public fields when it
    /// closes. Load fills the gift grid once from GetZPTB. Each search refills the product grid
    /// from GetSPZLTb, and a product pick then asks the same spzltb instance for the row's id, so a
    /// pick always refers to the last search. A gift pick reads id and spzl_id straight from
    /// zp_table by the grid's row index. Both grids get their columns from IniGrid, and the
    /// borderless window is dragged by its title panel and painted with a gradient.
    /// </summary>
    public class ProductSearchForm : Form
    {
        /// <summary>
        /// Win32 values: sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION makes the system move the
        /// window as if its caption were dragged, which the borderless form needs for
        /// panel1_MouseDown.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// ReleaseCapture first frees the mouse capture the panel took on MouseDown, so the
        /// system's move loop can take the mouse.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        /// <summary>
        /// The product chosen (SPZL_Table.id), 0 when nothing was chosen.
        /// </summary>
        public int newspzlid = 0;
        /// <summary>
        /// True when the choice is a gift; zpid is then its zp_tbale.id.
        /// </summary>
        public bool iszp = false;
        /// <summary>
        /// OKbut_Click zeroes it and clears iszp, so a product pick never keeps a gift's id.
        /// </summary>
        public int zpid = 0;

        /// <summary>
        /// Each is created once per form and gets the caller's connection in the constructor,
        /// before any query runs.
        /// </summary>
        private SPZLTbClass spzltb = new SPZLTbClass();
        private SPZLAndJGClass spzlandjgclass = new SPZLAndJGClass();
        /// <summary>
        /// The gift rows bound to ZPGrid, read by the grid's row index.
        /// </summary>
        private DataTable zp_table = null;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Label label8;
        private Label Closelab;
        private Label label1;
        private TextBox CXBox;
        private Button CXbut;
        private ViewGrid SPGrid;
        private Label label2;
        private ViewGrid ZPGrid;
        private Label SMlab;
        private Button OKbut;
        private Button ZPbut;
        private Button Cancelbut;

        /// <summary>
        /// The connection is only stored here. IniGrid must follow InitializeComponent, which
        /// creates the grids; each array row gives bound name, header, width in pixels and format,
        /// where "f" shows the price in fixed-point form.
        /// </summary>
        public ProductSearchForm(SQLiteConnection con)
        {
            InitializeComponent();
            this.spzltb.con = con;
            this.spzlandjgclass.con = con;
            this.IniGrid(SPGrid, new string[,] {
                { "spkh", "款号", "70", "" },
                { "spmc", "商品名称", "130", "" },
                { "sptm", "条码", "110", "" },
                { "spsize", "尺码", "60", "" },
                { "spgg", "颜色", "60", "" },
                { "spdw", "单位", "45", "" },
                { "SPLSJ", "单价", "60", "f" },
                { "kc", "库存", "60", "" },
                { "SPZPSM", "说明", "80", "" } });
            this.IniGrid(ZPGrid, new string[,] {
                { "spkh", "款号", "70", "" },
                { "spmc", "赠品名称", "130", "" },
                { "sptm", "条码", "110", "" },
                { "SPLSJ", "原价", "60", "f" },
                { "kc", "库存", "60", "" },
                { "yssl", "已送数量", "70", "" },
                { "SM", "赠品说明", "80", "" } });
        }

        private void ProductSearchForm_Load(object sender, EventArgs e)
        {
            try
            {
                SMlab.Text = null;
                // zp_table is kept because ZPbut_Click reads the picked gift's ids from it, not
                // from the grid cells.
                zp_table = spzlandjgclass.GetZPTB();
                ZPGrid.DataSource = zp_table;
                CXBox.Select();
                this.BringToFront();
            }
            catch (Exception ex)
            {
            }
        }

        //查询商品
        private void CXbut_Click(object sender, EventArgs e)
        {
            try
            {
                // GetSPZLTb refills and returns the table spzltb.GetId reads, or null for no match.
                DataTable spzl_table = spzltb.GetSPZLTb(CXBox.Text.Trim());
                // Binding null empties the product grid, so OKbut_Click then finds no current cell
                // and no older result can be picked.
                SPGrid.DataSource = spzl_table;
                if (spzl_table == null)
                {
                    SMlab.Text = "没有找到商品";
                    // The old text is selected so the next typed search replaces it.
                    CXBox.Select();
                    CXBox.SelectAll();
                    return;
                }
                SMlab.Text = null;
                // Focus moves to the results so Enter or a double-click picks the current row at
                // once.
                SPGrid.Select();
            }
            catch (Exception ex)
            {
            }
        }

        private void CXBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                // CXbut_Click ignores sender and e, so passing the key event through is harmless.
                CXbut_Click(sender, e);
            }
        }

        //选中商品
        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                // No current cell means an empty or unbound grid; nothing is picked and the form
                // stays open.
                if (SPGrid.CurrentCell == null)
                    return;
                iszp = false;
                zpid = 0;
                // The grid row index is used as an index into spzltb's table. This holds because
                // IniGrid makes the columns unsortable, so grid rows keep table order.
                newspzlid = spzltb.GetId(SPGrid.CurrentCell.RowIndex);
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        //选中赠品
        private void ZPbut_Click(object sender, EventArgs e)
        {
            try
            {
                // zp_table is still null when Load failed before assigning it.
                if (ZPGrid.CurrentCell == null || zp_table == null)
                    return;
                DataRow row = zp_table.Rows[ZPGrid.CurrentCell.RowIndex];
                // For example, a gift row with id 12 and spzl_id 305 leaves zpid 12, newspzlid 305
                // and iszp true.
                zpid = Convert.ToInt32(row["id"]);
                newspzlid = Convert.ToInt32(row["spzl_id"]);
                iszp = true;
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void SPGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                // A double-click on the grid leads to OKbut_Click too, as wired in
                // InitializeComponent.
                OKbut_Click(sender, e);
            }
        }

        private void ZPGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                ZPbut_Click(sender, e);
            }
        }

        //Esc关闭，不选商品
        private void ProductSearchForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape arrives here from whichever control has focus. Because
            // every pick closes the form at once, newspzlid is still 0 here.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Closepanel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //标题栏拖动
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        //渐变填充标题栏背景
        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            // rec1 covers the top 15 pixels and rec2 starts at 10. Filling rec2 first and rec1
            // over it makes rec1 overlap rows 10 to 14, giving a light band above the darker body.
            // On the 30-pixel panel rec2 reaches 40, so the panel clips the rest.
            Panel p = (Panel)sender;
            Rectangle rec = p.ClientRectangle;
            Rectangle rec1 = new Rectangle(0, 0, rec.Width, 15);
            Rectangle rec2 = new Rectangle(0, 10, rec.Width, rec.Height);
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rec2, Color.FromArgb(35, 55, 100), Color.FromArgb(80, 80, 220), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rec2);
            }
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rec1, Color.FromArgb(138, 138, 255), Color.FromArgb(35, 55, 100), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rec1);
            }
        }

        /// <summary>
        /// Shared by the MouseEnter of all four buttons; sender is the button under the mouse.
        /// </summary>
        private void OKbut_Enter(object sender, EventArgs e)
        {
            try
            {
                ((Button)sender).BackgroundImage = global::pos.Properties.Resources.nb2;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Puts back nb1, the image the designer gives each of these buttons.
        /// </summary>
        private void OKbut_Leave(object sender, EventArgs e)
        {
            try
            {
                ((Button)sender).BackgroundImage = global::pos.Properties.Resources.nb1;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Columns bound by name (DataPropertyName, header, width, format). Sorting is off because
        /// the picks read the bound table by the grid's row index.
        /// </summary>
        private void IniGrid(ViewGrid grid, string[,] cols)
        {
            System.Drawing.Font perfont = new System.Drawing.Font("宋体", 9.5f);
            grid.ShowCellToolTips = false;
            grid.ColumnHeadersDefaultCellStyle.Font = perfont;
            grid.DefaultCellStyle.Font = perfont;
            // With generation off, binding adds no columns beyond these. Table fields that are not
            // listed, such as zp_table's id and spzl_id, stay hidden but can still be read from
            // the row.
            grid.AutoGenerateColumns = false;
            grid.RowHeadersWidth = 20;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
            grid.DefaultCellStyle.SelectionForeColor = Color.Black;
            grid.EnableHeadersVisualStyles = false;
            grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(255, 255, 200);
            grid.BackgroundColor = Color.White;
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                DataGridViewColumn c = new DataGridViewTextBoxColumn();
                c.DataPropertyName = cols[i, 0];
                c.HeaderText = cols[i, 1];
                // The width text must be a whole number, or Convert.ToInt32 throws.
                c.Width = Convert.ToInt32(cols[i, 2]);
                c.DefaultCellStyle.Format = cols[i, 3];
                c.ReadOnly = true;
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                grid.Columns.Add(c);
            }
            // The last column takes the width the others leave. In SPGrid the first eight take 595
            // pixels and the row header 20, leaving about 177 of the 792 before borders and scroll
            // bar.
            grid.Columns[grid.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// KeyPreview, set near the end, sends keys to ProductSearchForm_KeyDown before the focused
        /// control. The grids' MouseDoubleClick goes straight to the pick handlers, which ignore
        /// their arguments.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.Closelab = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.CXBox = new System.Windows.Forms.TextBox();
            this.CXbut = new System.Windows.Forms.Button();
            this.SPGrid = new ViewGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.ZPGrid = new ViewGrid();
            this.SMlab = new System.Windows.Forms.Label();
            this.OKbut = new System.Windows.Forms.Button();
            this.ZPbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZPGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.Closelab);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 30);
            this.panel1.TabIndex = 0;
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
            this.label8.Text = "商品查询";
            // 
            // Closelab
            // 
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(775, 3);
            this.Closelab.Name = "Closelab";
            this.Closelab.Size = new System.Drawing.Size(20, 20);
            this.Closelab.Text = "×";
            this.Closelab.Click += new System.EventHandler(this.Closepanel_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 500);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel3.Location = new System.Drawing.Point(796, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 500);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.panel4.Location = new System.Drawing.Point(0, 526);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(800, 4);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("黑体", 10.5F);
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "条码/款号/名称/简拼";
            // 
            // CXBox
            // 
            this.CXBox.Font = new System.Drawing.Font("宋体", 10.5F);
            this.CXBox.Location = new System.Drawing.Point(160, 40);
            this.CXBox.Name = "CXBox";
            this.CXBox.Size = new System.Drawing.Size(180, 23);
            this.CXBox.TabIndex = 1;
            this.CXBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CXBox_KeyDown);
            // 
            // CXbut
            // 
            this.CXbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.CXbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CXbut.FlatAppearance.BorderSize = 0;
            this.CXbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CXbut.Location = new System.Drawing.Point(350, 40);
            this.CXbut.Name = "CXbut";
            this.CXbut.Size = new System.Drawing.Size(75, 23);
            this.CXbut.TabIndex = 2;
            this.CXbut.Text = "查询";
            this.CXbut.Click += new System.EventHandler(this.CXbut_Click);
            this.CXbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.CXbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // SPGrid
            // 
            this.SPGrid.AllowUserToAddRows = false;
            this.SPGrid.AllowUserToDeleteRows = false;
            this.SPGrid.ColumnHeadersHeight = 25;
            this.SPGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.SPGrid.Location = new System.Drawing.Point(4, 72);
            this.SPGrid.Name = "SPGrid";
            this.SPGrid.ReadOnly = true;
            this.SPGrid.RowTemplate.Height = 23;
            this.SPGrid.Size = new System.Drawing.Size(792, 240);
            this.SPGrid.TabIndex = 3;
            this.SPGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SPGrid_KeyDown);
            this.SPGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OKbut_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 10.5F);
            this.label2.Location = new System.Drawing.Point(12, 320);
            this.label2.Name = "label2";
            this.label2.Text = "赠品（按0元售出）";
            // 
            // ZPGrid
            // 
            this.ZPGrid.AllowUserToAddRows = false;
            this.ZPGrid.AllowUserToDeleteRows = false;
            this.ZPGrid.ColumnHeadersHeight = 25;
            this.ZPGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ZPGrid.Location = new System.Drawing.Point(4, 340);
            this.ZPGrid.Name = "ZPGrid";
            this.ZPGrid.ReadOnly = true;
            this.ZPGrid.RowTemplate.Height = 23;
            this.ZPGrid.Size = new System.Drawing.Size(792, 140);
            this.ZPGrid.TabIndex = 4;
            this.ZPGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ZPGrid_KeyDown);
            this.ZPGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ZPbut_Click);
            // 
            // SMlab
            // 
            this.SMlab.AutoSize = true;
            this.SMlab.ForeColor = System.Drawing.Color.Red;
            this.SMlab.Location = new System.Drawing.Point(440, 45);
            this.SMlab.Name = "SMlab";
            // 
            // OKbut
            // 
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Location = new System.Drawing.Point(230, 490);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(90, 25);
            this.OKbut.TabIndex = 5;
            this.OKbut.Text = "选中商品";
            this.OKbut.Click += new System.EventHandler(this.OKbut_Click);
            this.OKbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.OKbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // ZPbut
            // 
            this.ZPbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.ZPbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ZPbut.FlatAppearance.BorderSize = 0;
            this.ZPbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ZPbut.Location = new System.Drawing.Point(350, 490);
            this.ZPbut.Name = "ZPbut";
            this.ZPbut.Size = new System.Drawing.Size(90, 25);
            this.ZPbut.TabIndex = 6;
            this.ZPbut.Text = "选中赠品";
            this.ZPbut.Click += new System.EventHandler(this.ZPbut_Click);
            this.ZPbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.ZPbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // Cancelbut
            // 
            this.Cancelbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.Cancelbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Cancelbut.FlatAppearance.BorderSize = 0;
            this.Cancelbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancelbut.Location = new System.Drawing.Point(470, 490);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(90, 25);
            this.Cancelbut.TabIndex = 7;
            this.Cancelbut.Text = "取消Esc";
            this.Cancelbut.Click += new System.EventHandler(this.Closepanel_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.Cancelbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // ProductSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(180, 240, 243);
            this.ClientSize = new System.Drawing.Size(800, 530);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.ZPbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.SMlab);
            this.Controls.Add(this.ZPGrid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SPGrid);
            this.Controls.Add(this.CXbut);
            this.Controls.Add(this.CXBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ProductSearchForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProductSearchForm";
            this.Load += new System.EventHandler(this.ProductSearchForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductSearchForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZPGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
