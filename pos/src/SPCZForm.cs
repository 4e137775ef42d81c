/*
 * Shows a borderless product picker that loads the goods matching a code into a grid and reports
 * which product was chosen through the public selsp_id field. The constructor hands the SQLite
 * connection to spzltb and builds the grid columns. The caller then calls GetSL, which loads and
 * binds the matching rows and returns how many there are. When exactly one row matches, GetSL
 * fills in the barcode and id itself. Otherwise the form is shown, and a double-click, Enter or
 * the OK button reads the current row's id from spzltb and closes the form. Cancel, Escape or the
 * close panel close it without touching selsp_id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data;
using TordaVik;


namespace pos
{
    public partial class SPCZForm : Form
    {
        /// <summary>
        /// The form has FormBorderStyle.None, so panel1 acts as the title bar. Sending
        /// WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF012) makes Windows start a window move as if
        /// the caption were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;      //标题栏拖动
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #region 按键消息
        public const int WM_KEYDOWN = 0x100; //键盘按下
        /// <summary>
        /// ReleaseCapture frees the mouse capture the panel takes on MouseDown, so the system move
        /// loop started by SendMessage can track the mouse.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        #endregion
        /// <summary>
        /// Holds the connection and the most recently loaded product rows. GetId and GetTM are
        /// called with grid row positions.
        /// </summary>
        private TordaVik.SPZLTbClass spzltb = new TordaVik.SPZLTbClass();

        /// <summary>
        /// The table last returned by GetSPZLTb, bound to GridView as its DataSource.
        /// </summary>
        private DataTable spzl_table = null;
        /// <summary>
        /// Result for the caller. It stays 0 until GetSL finds exactly one match or one of the pick
        /// handlers sets it from the current grid row.
        /// </summary>
        public int selsp_id = 0;             //选择的商品ID
         
        /// <summary>
        /// Chains to the main constructor with a null connection, so spzltb.con is null.
        /// </summary>
        private SPCZForm():this(null) 
        {
 
        }

        public SPCZForm(SQLiteConnection currentcon)
        {
            // InitializeComponent must run before IniGrid, because it creates the GridView that
            // IniGrid configures.
            InitializeComponent();
            this.spzltb.con = currentcon;
            
            // The Load handler sets the same colour again.
            this.BackColor = Color.FromArgb(180, 240, 243);
            this.IniGrid();
        }

        private void Closepanel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //标题栏拖动
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // This call does not return until the move ends.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// Shared by the MouseEnter events of both OK and Cancel, it swaps the button image to nb2.
        /// OKbut_Leave restores nb1. Any cast failure is swallowed.
        /// </summary>
        private void OKbut_Enter(object sender, EventArgs e)
        {
            try
            {
                Button bt = (Button)sender;
                bt.BackgroundImage = global::pos.Properties.Resources.nb2;
            }
            catch (Exception ex)
            {
            }
        }

        private void OKbut_Leave(object sender, EventArgs e)
        {
            try
            {
                Button bt = (Button)sender;
                bt.BackgroundImage = global::pos.Properties.Resources.nb1;
            }
            catch (Exception ex)
            {
            }
        }

        //渐变填充标题栏背景
        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            // Paints two overlapping vertical gradients. rec2 starts at y=10 and is as tall as the
            // panel, so it runs past the bottom edge and is clipped. rec1, the top 15 pixels, is
            // drawn second and covers the 10–15 overlap. For the 30-pixel panel1, that gives a
            // light band over 0–15 and a darker band over 15–30.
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
        /// Because AutoGenerateColumns is false, only these ten columns appear. Each one binds by
        /// DataPropertyName to a column of the table set in GetSL. Any exception is swallowed,
        /// which can leave the grid with only the columns added before the failure.
        /// </summary>
        private void IniGrid()
        {
            try
            {
                System.Drawing.Font perfont = new System.Drawing.Font("宋体", 9.5f);
                this.GridView.ShowCellToolTips = false;
                this.GridView.ColumnHeadersDefaultCellStyle.Font = perfont;
                this.GridView.DefaultCellStyle.Font = perfont;
                int vw = this.GridView.Width;
                this.GridView.AutoGenerateColumns = false;
                this.GridView.RowHeadersWidth = 20;
                this.GridView.ColumnHeadersHeight = 25;
                // With VirtualMode off, cell values come straight from the bound DataSource.
                this.GridView.VirtualMode = false;
                this.GridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.GridView.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.SkyBlue;
                this.GridView.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

                this.GridView.EnableHeadersVisualStyles = false;
                this.GridView.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 200);
                this.GridView.RowHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                this.GridView.BackgroundColor = Color.White;
                               
                DataGridViewColumn c1 = new DataGridViewTextBoxColumn();
                {
                    c1.DataPropertyName = "spkh";
                    c1.HeaderText = "款号";
                    c1.Frozen = false;
                    c1.ValueType = typeof(System.String);
                    c1.Width = 70;
                    c1.ReadOnly = true;
                    c1.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c1.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c1);

                DataGridViewColumn c2 = new DataGridViewTextBoxColumn();
                {
                    c2.DataPropertyName = "spmc";
                    c2.HeaderText = "商品名称";
                    c2.Frozen = false;
                    c2.ValueType = typeof(System.String);
                    c2.Width = 130;
                    c2.ReadOnly = true;
                    c2.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c2.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c2);

                DataGridViewColumn c3 = new DataGridViewTextBoxColumn();
                {
                    c3.DataPropertyName = "sptm";
                    c3.HeaderText = "条码";
                    c3.Frozen = false;
                    c3.ValueType = typeof(System.String);
                    c3.Width = 110;
                    c3.ReadOnly = true;
                    c3.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c3.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c3);

                DataGridViewColumn c4 = new DataGridViewTextBoxColumn();
                {
                    c4.DataPropertyName = "spsize";
                    c4.HeaderText = "尺码";
                    c4.Frozen = false;
                    c4.ValueType = typeof(System.String);
                    c4.Width = 70;
                    c4.ReadOnly = true;
                    c4.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c4.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c4);

                DataGridViewColumn c5 = new DataGridViewTextBoxColumn();
                {
                    c5.DataPropertyName = "spgg";
                    c5.HeaderText = "颜色";
                    c5.Frozen = false;
                    c5.ValueType = typeof(System.String);
                    c5.Width = 70;
                    c5.ReadOnly = true;
                    c5.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c5.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c5);

                DataGridViewColumn c6 = new DataGridViewTextBoxColumn();
                {
                    c6.DataPropertyName = "spdw";
                    c6.HeaderText = "单位";
                    c6.Frozen = false;
                    c6.ValueType = typeof(System.String);
                    c6.Width = 50;
                    c6.ReadOnly = true;
                    c6.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c6.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c6);

                DataGridViewColumn c7 = new DataGridViewTextBoxColumn();
                {
                    c7.DataPropertyName = "SPLSJ";
                    c7.HeaderText = "单价";
                    c7.Frozen = false;
                    c7.ValueType = typeof(System.String);
                    c7.Width = 60;
                    c7.ReadOnly = true;
                    c7.SortMode = DataGridViewColumnSortMode.NotSortable;
                    // The "f" format writes fixed-point with the culture's default decimal count,
                    // for example 12.5 as 12.50 with two digits. It takes effect only when the
                    // bound value is numeric.
                    c7.DefaultCellStyle.Format = "f";
                    DataGridViewColumnHeaderCell hc = c7.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c7);


                DataGridViewColumn c8 = new DataGridViewTextBoxColumn();
                {
                    c8.DataPropertyName = "kc";
                    c8.HeaderText = "库存";
                    c8.Frozen = false;
                    // The stock value is typed as Double, unlike the text columns around it.
                    c8.ValueType = typeof(System.Double);
                    c8.Width = 60;
                    c8.ReadOnly = true;
                    c8.Visible = true;
                    c8.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c8.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c8);

                DataGridViewColumn c9 = new DataGridViewTextBoxColumn();
                {
                    c9.DataPropertyName = "SPZPSM";
                    c9.HeaderText = "说明";
                    c9.Frozen = false;
                    c9.ValueType = typeof(System.String);
                    c9.Width = 80;
                    c9.ReadOnly = true;
                    c9.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewColumnHeaderCell hc = c9.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                }
                this.GridView.Columns.Add(c9);
                // Index 8 is c9, the ninth column added. It takes up whatever width the other
                // columns leave, but never less than 60 pixels. The hidden id column added next
                // does not shift this index.
                this.GridView.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.GridView.Columns[8].MinimumWidth = 60;


                DataGridViewColumn c10 = new DataGridViewTextBoxColumn();
                {
                    // The id is bound but hidden. The pick handlers get the id from spzltb.GetId
                    // by row index rather than reading this cell.
                    c10.DataPropertyName = "id";
                    c10.HeaderText = "spzl_id";
                    c10.Frozen = false;
                    c10.ValueType = typeof(System.Int32);
                    c10.ReadOnly = true;
                    c10.Visible = false;
                    DataGridViewColumnHeaderCell hc = c10.HeaderCell;
                    hc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                this.GridView.Columns.Add(c10);

            }
            catch (Exception ex)
            {
            }
        }

        // 返回商品数量
        public int GetSL(ref string tm)
        {
            try
            {
                // Replaces the grid contents on every call. tm is the entered code and is passed
                // by ref so that a single match can hand back its barcode.
                spzl_table = this.spzltb.GetSPZLTb(tm);
                this.GridView.DataSource = spzl_table;
                // With exactly one match, tm becomes that row's barcode from GetTM(0) and selsp_id
                // its id, so the caller has the product without a pick. With, say, three matches,
                // GetSL returns 3 and leaves tm and selsp_id as they were.
                if (spzl_table.Rows.Count == 1)
                {
                    tm = spzltb.GetTM(0);
                    selsp_id = spzltb.GetId(0);
                }
                return spzl_table.Rows.Count;
            }
            catch(Exception ex)
            {
                // Any failure, including a null table at Rows.Count, returns 0, the same as
                // finding no match.
                return 0;
            }
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter takes the id of the row holding the current cell. It closes the form even
                // when there is no current cell, and then selsp_id keeps its previous value. The
                // same handler is wired to OKbut.KeyDown, so Enter on the focused button also
                // picks the grid's current row.
                if (e.KeyCode == Keys.Return)  // 选择条码
                {
                    if (this.GridView.CurrentCell != null)
                    {
                        this.selsp_id = spzltb.GetId(this.GridView.CurrentCell.RowIndex);
                    }
                    this.Close();
                }

                // Escape closes without changing selsp_id.
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SPCZForm_Load(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(180, 240, 243);
            // Raises the form above other windows when it first loads.
            this.BringToFront();
        }

        /// <summary>
        /// Uses the current cell, not the point that was clicked, so a double-click on a header or
        /// empty space picks whichever row is current. When there is no current cell, the handler
        /// returns and the form stays open.
        /// </summary>
        private void GridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.GridView.CurrentCell == null)
                    return;
                this.selsp_id = spzltb.GetId(this.GridView.CurrentCell.RowIndex);
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Works like the double-click: it picks the current row's id and closes, or does nothing
        /// when no cell is current.
        /// </summary>
        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.GridView.CurrentCell == null)
                    return;
                this.selsp_id = spzltb.GetId(this.GridView.CurrentCell.RowIndex);
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
