    /*
     * Runs a borderless modal dialog that loads one receipt's line items into a grid and returns
     * the ids of the rows the user selects. Typing a number and pressing Enter, clicking the open
     * button, or picking a receipt in the search dialog all end in LSHBox_KeyDown. That handler
     * resolves the number through the shared static xsclass and binds the resulting table to the
     * grid. OKbut_Click copies the hidden id column of each selected row into ckid and sets ok,
     * while every cancel path sets ok false. Callers read ckid, qtls_id, hy_id and ok after the
     * dialog closes.
     */
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Data.SQLite;
    using TordaVik;
    using System.Runtime.InteropServices;

namespace pos
{
    public class THHForm : Form
    {
        /// <summary>
        /// Ids taken from the hidden ninth grid column of the selected rows. The field stays null
        /// until OKbut_Click runs, and holds an empty array when OK is pressed with no rows
        /// selected.
        /// </summary>
        public int[] ckid = null;
        /// <summary>
        /// Result of GetQTLSId for the last number looked up. It is 0 before any lookup and after a
        /// lookup that finds nothing.
        /// </summary>
        public int qtls_id = 0;
        /// <summary>
        /// Set true only by OKbut_Click after every selected id has converted; every Escape or
        /// close path sets it false.
        /// </summary>
        public bool ok = false;
        /// <summary>
        /// Filled by GetQTLSHYId after a lookup returns a nonzero qtls_id, and 0 again after a lookup
        /// that finds nothing.
        /// </summary>
        public int hy_id = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static, so every instance shares one XSClass and one connection. Each constructor
        /// overwrites con with its argument.
        /// </summary>
        private static XSClass xsclass = new XSClass();

        /// <summary>
        /// Win32 message values passed to SendMessage. WM_SYSCOMMAND with SC_MOVE plus HTCAPTION
        /// starts a window drag, and WM_KEYDOWN is used to simulate Enter in the text box.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        public const int WM_KEYDOWN = 0x100;
        /// <summary>
        /// ReleaseCapture must run before the SC_MOVE message so the system can take over the mouse
        /// for the drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        private Panel panel1;
        private Panel panel5;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Label label1;
        private TextBox LSHBox;
        private Label label2;
        private Button CZLSDbut;
        private DataGridView MXdataGrid;
        private Button OKbut;
        private Button Closebut;
        private Label SMlab;
        private Label label3;
        private Label label4;
        private Button CZLSbut;

        /// <summary>
        /// Chains to the public constructor with a null connection, so xsclass.con becomes null.
        /// </summary>
        private THHForm()
            : this(null)
        {
        }

        public THHForm(SQLiteConnection currentcon)
        {
            InitializeComponent();
            // Clears the designer's placeholder text so the status label starts blank and only
            // shows the not-found message.
            this.SMlab.Text = null;
            xsclass.con = currentcon;
        }

        /// <summary>
        /// Shared by the close panel and Closebut; ok goes false so the caller ignores ckid.
        /// </summary>
        private void Closepanel_Click(object sender, EventArgs e)
        {
            this.ok = false;
            this.Close();
        }

        /// <summary>
        /// The form has no border or caption, so a mouse press on the top panel hands off to the
        /// system move loop, letting the user drag the window.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// Paints a two-part vertical gradient header. For the 602x30 top panel, rect2 covers y 10
        /// to 40 (clipped at 30), dark to lighter blue. rect1 covers y 0 to 15, light to dark, and
        /// is drawn second so it overwrites the 5-pixel overlap.
        /// </summary>
        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            Rectangle rect = p.ClientRectangle;
            Rectangle rect1 = new Rectangle(0, 0, rect.Width, 15);
            Rectangle rect2 = new Rectangle(0, 10, rect.Width, rect.Height);
            using (System.Drawing.Drawing2D.LinearGradientBrush linearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
            rect2, Color.FromArgb(35, 55, 100), Color.FromArgb(80, 80, 220), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(linearBrush, rect2);
            }

            using (System.Drawing.Drawing2D.LinearGradientBrush linearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
            rect1, Color.FromArgb(138, 138, 255), Color.FromArgb(35, 55, 100), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(linearBrush, rect1);
            }
        }

        /// <summary>
        /// Builds the nine grid columns by hand. With AutoGenerateColumns false, only these columns
        /// show when DataSource is set, each bound by DataPropertyName to a column of the table
        /// from GetLSMXTB. It must run before the first bind, which Load guarantees.
        /// </summary>
        private void IniMXGridHead()
        {
            this.MXdataGrid.ColumnHeadersDefaultCellStyle.Font = this.Font;
            this.MXdataGrid.DefaultCellStyle.Font = this.Font;
            // Without this, binding a table would add one extra column per table column beside the
            // ones defined here.
            this.MXdataGrid.AutoGenerateColumns = false;
            this.MXdataGrid.RowHeadersWidth = 20;
            this.MXdataGrid.DefaultCellStyle.Font = this.Font;
            this.MXdataGrid.VirtualMode = false;
            this.MXdataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MXdataGrid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
            this.MXdataGrid.EnableHeadersVisualStyles = false;
            this.MXdataGrid.ColumnHeadersDefaultCellStyle.BackColor = this.BackColor;
            this.MXdataGrid.RowHeadersDefaultCellStyle.BackColor = this.BackColor;

            this.MXdataGrid.BackgroundColor = Color.White;

            DataGridViewTextBoxColumn dataGridViewColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewColumn1.DataPropertyName = "spmc";
            dataGridViewColumn1.HeaderText = "商品名称";
            dataGridViewColumn1.Frozen = true;
            dataGridViewColumn1.ValueType = typeof(string);
            dataGridViewColumn1.Width = 90;
            dataGridViewColumn1.ReadOnly = true;
            dataGridViewColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataGridViewColumnHeaderCell hdview1 = dataGridViewColumn1.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn1);

            DataGridViewTextBoxColumn dataGridViewColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewColumn2.DataPropertyName = "SPSL";
            dataGridViewColumn2.HeaderText = "数量";
            dataGridViewColumn2.Frozen = true;
            dataGridViewColumn2.ValueType = typeof(string);
            dataGridViewColumn2.Width = 60;
            // Quantity, sale price, discount and subtotal are left editable, but OKbut_Click reads
            // only the id column, so edits are not returned.
            dataGridViewColumn2.ReadOnly = false;
            dataGridViewColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewColumn2.DefaultCellStyle.Format = "0.000";
            hdview1 = dataGridViewColumn2.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn2);

            DataGridViewTextBoxColumn dataGridViewColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewColumn3.DataPropertyName = "spdw";
            dataGridViewColumn3.HeaderText = "单位";
            dataGridViewColumn3.Frozen = true;
            dataGridViewColumn3.ValueType = typeof(string);
            dataGridViewColumn3.Width = 50;
            dataGridViewColumn3.ReadOnly = true;
            dataGridViewColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            hdview1 = dataGridViewColumn3.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn3);

            DataGridViewTextBoxColumn dataGridViewColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewColumn4.DataPropertyName = "SPLSJ";
            dataGridViewColumn4.HeaderText = "单价";
            dataGridViewColumn4.Frozen = true;
            dataGridViewColumn4.ValueType = typeof(string);
            dataGridViewColumn4.Width = 60;
            dataGridViewColumn4.ReadOnly = true;
            dataGridViewColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewColumn4.DefaultCellStyle.Format = "f";
            hdview1 = dataGridViewColumn4.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn4);

            DataGridViewTextBoxColumn dataGridViewColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewColumn5.DataPropertyName = "xsj";
            dataGridViewColumn5.HeaderText = "售价";
            dataGridViewColumn5.Frozen = true;
            dataGridViewColumn5.ValueType = typeof(string);
            dataGridViewColumn5.Width = 60;
            dataGridViewColumn5.ReadOnly = false;
            dataGridViewColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewColumn5.DefaultCellStyle.Format = "f";
            hdview1 = dataGridViewColumn5.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn5);

            DataGridViewTextBoxColumn dataGridViewColumn6 = new DataGridViewTextBoxColumn();
            dataGridViewColumn6.DataPropertyName = "zk";
            dataGridViewColumn6.HeaderText = "折扣";
            dataGridViewColumn6.Frozen = true;
            dataGridViewColumn6.ValueType = typeof(string);
            dataGridViewColumn6.Width = 60;
            dataGridViewColumn6.ReadOnly = false;
            dataGridViewColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewColumn6.DefaultCellStyle.Format = "0.000";
            hdview1 = dataGridViewColumn6.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn6);

            DataGridViewTextBoxColumn dataGridViewColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewColumn7.DataPropertyName = "xsje";
            dataGridViewColumn7.HeaderText = "小计";
            dataGridViewColumn7.Frozen = true;
            dataGridViewColumn7.ValueType = typeof(string);
            dataGridViewColumn7.Width = 60;
            dataGridViewColumn7.ReadOnly = false;
            dataGridViewColumn7.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewColumn7.DefaultCellStyle.Format = "f";
            hdview1 = dataGridViewColumn7.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn7);

            DataGridViewTextBoxColumn dataGridViewColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewColumn8.DataPropertyName = "sm";
            dataGridViewColumn8.HeaderText = "说明";
            dataGridViewColumn8.Frozen = true;
            dataGridViewColumn8.ValueType = typeof(string);
            dataGridViewColumn8.Width = 120;
            dataGridViewColumn8.ReadOnly = true;
            dataGridViewColumn8.SortMode = DataGridViewColumnSortMode.NotSortable;
            hdview1 = dataGridViewColumn8.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn8);

            // Hidden id column; as the ninth column added it has index 8, which OKbut_Click reads
            // as Cells[8]. Adding or reordering columns above it changes that index.
            DataGridViewTextBoxColumn dataGridViewColumn9 = new DataGridViewTextBoxColumn();
            dataGridViewColumn9.DataPropertyName = "id";
            dataGridViewColumn9.HeaderText = "id";
            dataGridViewColumn9.Frozen = true;
            dataGridViewColumn9.ValueType = typeof(int);
            dataGridViewColumn9.ReadOnly = true;
            dataGridViewColumn9.Visible = false;
            hdview1 = dataGridViewColumn9.HeaderCell;
            hdview1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(dataGridViewColumn9);

            this.MXdataGrid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
        }

        private void THHForm_Load(object sender, EventArgs e)
        {
            IniMXGridHead();
            this.BringToFront();
        }

        /// <summary>
        /// Swaps the button image on hover and on keyboard focus (Enter/Leave events use the same
        /// handlers). The catch ignores a sender that is not a Button.
        /// </summary>
        private void BCbut_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Button b = (Button)sender;
                b.BackgroundImage = global::pos.Properties.Resources.nb2;
            }
            catch (Exception)
            {
            }
        }

        private void BCbut_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Button b = (Button)sender;
                b.BackgroundImage = global::pos.Properties.Resources.nb1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs LSHBox_KeyDown with Return, so the lookup goes through that handler rather than
        /// through a second copy of that logic.
        /// </summary>
        private void CZLSDbut_Click(object sender, EventArgs e)
        {
            try
            {
                LSHBox_KeyDown(this.LSHBox, new KeyEventArgs(Keys.Return));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Example: three selected rows with ids 12, 15 and 20 give ckid of length 3 holding those
        /// ids. If any conversion throws, the catch leaves ok unchanged and the form open.
        /// </summary>
        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                this.ckid = new int[this.MXdataGrid.SelectedRows.Count];
                for (int i = 0; i < this.MXdataGrid.SelectedRows.Count; i++)
                {
                    this.ckid[i] = Convert.ToInt32(this.MXdataGrid.SelectedRows[i].Cells[8].FormattedValue.ToString());
                }
                this.ok = true;
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On Enter with an empty box, focus moves to OK so a second Enter confirms without a
        /// receipt; qtls_id is not reset. A number that resolves to 0 shows the not-found message
        /// and clears hy_id and the grid, so OK returns no rows of an earlier receipt. Otherwise
        /// the grid is rebound and OK takes focus, so the next Enter confirms the selection.
        /// </summary>
        private void LSHBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (String.IsNullOrEmpty(this.LSHBox.Text))
                    {
                        this.OKbut.Select();
                        return;
                    }
                    this.qtls_id = xsclass.GetQTLSId(this.LSHBox.Text);
                    if (this.qtls_id == 0)
                    {
                        this.SMlab.Text = "无此流水单";
                        this.hy_id = 0;
                        this.MXdataGrid.DataSource = null;
                        return;
                    }
                    this.hy_id = xsclass.GetQTLSHYId(qtls_id);
                    this.MXdataGrid.DataSource = xsclass.GetLSMXTB(this.qtls_id);
                    this.OKbut.Select();
                }
                // Escape in the text box cancels the dialog the same way as the close button.
                if (e.KeyCode == Keys.Escape)
                {
                    this.ok = false;
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Also wired to Closebut, so Escape cancels whichever of the two buttons has focus.
        /// </summary>
        private void OKbut_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.ok = false;
                this.Close();
            }
        }

        /// <summary>
        /// Opens the receipt search modally with isth set. A non-empty selectedReceiptNo is placed
        /// in the box and LSHBox_KeyDown runs with Return, so the chosen receipt loads through the
        /// same lookup path as typed input.
        /// </summary>
        private void CZLSbut_Click(object sender, EventArgs e)
        {
            try
            {
                SalesDetailForm f = new SalesDetailForm(xsclass.con);
                f.isth = true;
                f.ShowDialog();
                if (!String.IsNullOrEmpty(f.selectedReceiptNo))
                {
                    this.LSHBox.Text = f.selectedReceiptNo;
                    LSHBox_KeyDown(this.LSHBox, new KeyEventArgs(Keys.Return));
                }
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out the borderless 602x354 form. The top panel acts as the title bar (drag and
        /// gradient paint), three 4-pixel panels draw the side and bottom edges, and the handlers
        /// above are attached to the buttons, text box and close panel.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pos.THHForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.LSHBox = new System.Windows.Forms.TextBox();
			this.CZLSDbut = new System.Windows.Forms.Button();
			this.MXdataGrid = new System.Windows.Forms.DataGridView();
			this.OKbut = new System.Windows.Forms.Button();
			this.Closebut = new System.Windows.Forms.Button();
			this.SMlab = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.CZLSbut = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(250)))));
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(602, 30);
			this.panel1.TabIndex = 1;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.HDpanel_Paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("黑体", 10F);
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 14);
			this.label2.TabIndex = 3;
			this.label2.Text = "退货换货";
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.Transparent;
			this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
			this.panel5.Location = new System.Drawing.Point(579, 3);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(20, 20);
			this.panel5.TabIndex = 0;
			this.panel5.Click += new System.EventHandler(this.Closepanel_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(250)))));
			this.panel4.Location = new System.Drawing.Point(0, 350);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(602, 4);
			this.panel4.TabIndex = 6;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(250)))));
			this.panel3.Location = new System.Drawing.Point(598, 30);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(4, 324);
			this.panel3.TabIndex = 5;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(250)))));
			this.panel2.Location = new System.Drawing.Point(0, 30);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(4, 324);
			this.panel2.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new System.Drawing.Point(12, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 14);
			this.label1.TabIndex = 7;
			this.label1.Text = "原流水单号";
			// 
			// LSHBox
			// 
			this.LSHBox.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.LSHBox.Location = new System.Drawing.Point(95, 49);
			this.LSHBox.Name = "LSHBox";
			this.LSHBox.Size = new System.Drawing.Size(137, 23);
			this.LSHBox.TabIndex = 8;
			this.LSHBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LSHBox_KeyDown);
			// 
			// CZLSDbut
			// 
			this.CZLSDbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CZLSDbut.BackgroundImage")));
			this.CZLSDbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CZLSDbut.FlatAppearance.BorderSize = 0;
			this.CZLSDbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CZLSDbut.Location = new System.Drawing.Point(230, 49);
			this.CZLSDbut.Name = "CZLSDbut";
			this.CZLSDbut.Size = new System.Drawing.Size(75, 23);
			this.CZLSDbut.TabIndex = 9;
			this.CZLSDbut.Text = "打开流水单";
			this.CZLSDbut.UseVisualStyleBackColor = true;
			this.CZLSDbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
			this.CZLSDbut.Click += new System.EventHandler(this.CZLSDbut_Click);
			this.CZLSDbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
			this.CZLSDbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
			this.CZLSDbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
			// 
			// MXdataGrid
			// 
			this.MXdataGrid.AllowUserToAddRows = false;
			this.MXdataGrid.AllowUserToDeleteRows = false;
			this.MXdataGrid.AllowUserToResizeColumns = false;
			this.MXdataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.MXdataGrid.ColumnHeadersHeight = 30;
			this.MXdataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.MXdataGrid.Location = new System.Drawing.Point(10, 78);
			this.MXdataGrid.Name = "MXdataGrid";
			this.MXdataGrid.RowTemplate.Height = 23;
			this.MXdataGrid.Size = new System.Drawing.Size(580, 221);
			this.MXdataGrid.TabIndex = 10;
			// 
			// OKbut
			// 
			this.OKbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OKbut.BackgroundImage")));
			this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.OKbut.FlatAppearance.BorderSize = 0;
			this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OKbut.Location = new System.Drawing.Point(423, 321);
			this.OKbut.Name = "OKbut";
			this.OKbut.Size = new System.Drawing.Size(75, 23);
			this.OKbut.TabIndex = 11;
			this.OKbut.Text = "确定Enter";
			this.OKbut.UseVisualStyleBackColor = true;
			this.OKbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
			this.OKbut.Click += new System.EventHandler(this.OKbut_Click);
			this.OKbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
			this.OKbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
			this.OKbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
			this.OKbut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OKbut_KeyDown);
			// 
			// Closebut
			// 
			this.Closebut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Closebut.BackgroundImage")));
			this.Closebut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Closebut.FlatAppearance.BorderSize = 0;
			this.Closebut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Closebut.Location = new System.Drawing.Point(515, 321);
			this.Closebut.Name = "Closebut";
			this.Closebut.Size = new System.Drawing.Size(75, 23);
			this.Closebut.TabIndex = 12;
			this.Closebut.Text = "取消Esc";
			this.Closebut.UseVisualStyleBackColor = true;
			this.Closebut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
			this.Closebut.Click += new System.EventHandler(this.Closepanel_Click);
			this.Closebut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
			this.Closebut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
			this.Closebut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
			this.Closebut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OKbut_KeyDown);
			// 
			// SMlab
			// 
			this.SMlab.AutoSize = true;
			this.SMlab.Location = new System.Drawing.Point(392, 53);
			this.SMlab.Name = "SMlab";
			this.SMlab.Size = new System.Drawing.Size(41, 12);
			this.SMlab.TabIndex = 13;
			this.SMlab.Text = "label3";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 302);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(437, 12);
			this.label3.TabIndex = 14;
			this.label3.Text = "★如为流水单退换，请在表中选择要退商品（可按下Ctrl多选）后按确定开始退货";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(13, 326);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(341, 12);
			this.label4.TabIndex = 15;
			this.label4.Text = "★如为无流水单号直接退换，请直接按下确定后按前台提示操作";
			// 
			// CZLSbut
			// 
			this.CZLSbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CZLSbut.BackgroundImage")));
			this.CZLSbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.CZLSbut.FlatAppearance.BorderSize = 0;
			this.CZLSbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CZLSbut.Location = new System.Drawing.Point(311, 49);
			this.CZLSbut.Name = "CZLSbut";
			this.CZLSbut.Size = new System.Drawing.Size(75, 23);
			this.CZLSbut.TabIndex = 16;
			this.CZLSbut.Text = "查找流水单";
			this.CZLSbut.UseVisualStyleBackColor = true;
			this.CZLSbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
			this.CZLSbut.Click += new System.EventHandler(this.CZLSbut_Click);
			this.CZLSbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
			// 
			// THHForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(602, 354);
			this.Controls.Add(this.CZLSbut);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.SMlab);
			this.Controls.Add(this.Closebut);
			this.Controls.Add(this.OKbut);
			this.Controls.Add(this.MXdataGrid);
			this.Controls.Add(this.CZLSDbut);
			this.Controls.Add(this.LSHBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "THHForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "THHForm";
			this.Load += new System.EventHandler(this.THHForm_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
    }
}
