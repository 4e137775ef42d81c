/*
 * Shows a borderless window with two grids for one calendar day: a receipt list with its payment
 * split, and a summary of the goods sold. Both are loaded through the shared static xsclass from
 * the date picker and an optional cashier filter. Load and the search button follow the same path:
 * build a 24-hour window from the picked date, bind both grids, then let HZTH total the receipt
 * grid into the footer labels. The receipt grid's column order matters, because HZTH reads cells 1
 * to 5 by index and the copy and double-click handlers read cell 0. A double-click stores the
 * receipt number in selectedReceiptNo and closes the form, so the caller reads that field after
 * the form ends. The copy menu hands the number to a short-lived STA thread through a static
 * field.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;

using System.Data.SQLite;
using TordaVik;
using CSharpWin;

namespace pos
{
    /// <summary>
    /// Description of SalesDetailForm.
    /// </summary>
    public class SalesDetailForm : Form
    {
        /// <summary>
        /// Chains to the main constructor with a null connection, so xsclass and RegisterClass
        /// would get no connection.
        /// </summary>
        private SalesDetailForm() : this(null)
        {
        }
        /// <summary>
        /// Static, so every instance shares one query object, and each new form overwrites its
        /// connection with the one passed in most recently.
        /// </summary>
        private static XSClass xsclass= new XSClass();
        /// <summary>
        /// Set by the caller before Load; when true, Load swaps the footer hint text. A
        /// double-click picks a receipt whether or not this is set.
        /// </summary>
        public bool isth=false;
        /// <summary>
        /// Stays null unless a double-click found a current cell; the caller checks it after the
        /// form closes to learn which receipt was chosen.
        /// </summary>
        public string selectedReceiptNo = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the last clipboard thread started by the copy menu; a new thread replaces it on
        /// each click.
        /// </summary>
        private System.Threading.Thread th;
        public SalesDetailForm(System.Data.SQLite.SQLiteConnection currentcon)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //

            InitializeComponent();
            // InitializeComponent sets the picker to Custom format, so its Text holds only the
            // date, and Convert.ToDateTime later reads it as midnight of that day.
            this.StartdateTime.CustomFormat = "yyyy-MM-dd";
            RegisterClass con = new RegisterClass();
            con.con = currentcon;
            // The combo shows the "ygh" column and returns "ind" as SelectedValue; CZbut_Click
            // sends that value to the queries as the cashier filter.
            this.YGHcombo.DataSource = con.GetYGH();
            this.YGHcombo.DisplayMember = "ygh";
            this.YGHcombo.ValueMember = "ind";
            // With FormattingEnabled on, a numeric ygh of 5 is shown as 005, and FindString in
            // CZbut_Click matches against that padded text.
            this.YGHcombo.FormatString = "000";
            // Starts with no cashier chosen, so the first search sends the filter value 0 unless
            // something is typed.
            this.YGHcombo.SelectedIndex =-1;
            xsclass.con = currentcon;
        }
        /// <summary>
        /// Shared by the small close panel in the title bar and the exit button.
        /// </summary>
        private void Closepanel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        public const int WM_KEYDOWN = 0x0100;
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImportAttribute("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        /// <summary>
        /// The form has no border, so this lets the colored title panel drag it. Releasing the
        /// mouse capture and posting a system move command with the caption hit-test code makes
        /// Windows run its normal window-drag loop.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            try {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Paints the title panel in two vertical gradient bands. The lower band starts at y=10 and
        /// runs to the bottom. The upper band (0 to 15) is painted second, so it covers the 5-pixel
        /// overlap and sets the look of the top edge.
        /// </summary>
        private void HDpanel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            //填充边框
            Rectangle rRC = p.ClientRectangle;
            //上部渐变区域
            Rectangle rect = new Rectangle(0, 0, rRC.Width, 15);
            //下部渐变区域
            Rectangle rect1 = new Rectangle(0, 10, rRC.Width, rRC.Height);
            //创立新的LinearGradientBrush对象
            LinearGradientBrush lgb = new LinearGradientBrush(rect1, Color.FromArgb(35, 55, 100),
                                                              Color.FromArgb(80, 80, 220),
                                                              LinearGradientMode.Vertical);
            try {
                //执行下部渐变
                e.Graphics.FillRectangle(lgb, rect1);
            } finally {
                if (lgb != null)
                    lgb.Dispose();
            }

            lgb = new LinearGradientBrush(rect, Color.FromArgb(138, 138, 255),
                                          Color.FromArgb(35, 55, 100),
                                          LinearGradientMode.Vertical);
            try {
                //执行上部渐变
                e.Graphics.FillRectangle(lgb, rect);
            } finally {
                if (lgb != null)
                    lgb.Dispose();
            }
        }
        /// <summary>
        /// Sets up the tabs, builds both grids' columns, then binds data. The columns must exist
        /// before binding, because AutoGenerateColumns is false and only columns with a matching
        /// DataPropertyName show data.
        /// </summary>
        private void SalesDetailForm_Load(object sender, EventArgs e)
        {
            try {
                //改变TabControl控件的选项页的宽高度
                Size sizetab1 = new Size(200, 30);
                // The 200x30 tab size and the Padding point below give the tab headers room for
                // their text.
                tabControl1.ItemSize = sizetab1;
                //改变代选项卡文本的显示位置  
                System.Drawing.Point p1 = new System.Drawing.Point(8, 5);
                tabControl1.BackColor = Color.FromArgb(248, 250, 255);
                tabControl1.TabPages[0].Text = "  流水单表  ";
                tabControl1.TabPages[1].Text = "销出商品汇总";
                tabControl1.Padding = p1;
                tabControl1.Appearance = TabAppearance.Normal;
                // IniGrid must run before IniMXGridHead, because IniMXGridHead changes column 6 of
                // the receipt grid. If that column is missing, the exception ends up in the catch
                // below and nothing is bound.
                IniGrid();
                IniMXGridHead();
                DateTime startrq = System.Convert.ToDateTime(this.StartdateTime.Text);
                // The window is exactly one day: a picked day at 00:00 gives 00:00 to 00:00 of the
                // next day, both sent as "yyyy-MM-dd HH:mm" text.
                DateTime endrq = startrq.AddHours(24);
                // The last argument 0 is the same value CZbut_Click sends when no cashier is
                // entered, so the first view covers all cashiers.
                this.SPRKGridView.DataSource = xsclass.GetLSDTJTB(startrq.ToString("yyyy-MM-dd HH:mm"),endrq.ToString("yyyy-MM-dd HH:mm"),0);
                this.MXdataGrid.DataSource = xsclass.GetSPHZ(startrq.ToString("yyyy-MM-dd HH:mm"), endrq.ToString("yyyy-MM-dd HH:mm"), 0);
                // Must follow the binding, since HZTH totals whatever rows the receipt grid holds
                // at this point.
                this.HZTH();
                if (isth)
                {
                    this.label10.Text = "双击流水单可退货，按右键可复制单号";
                }
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Builds the receipt grid's eight columns in a fixed order: 0 receipt number, 1 sales, 2
        /// cash, 3 bank card, 4 member card, 5 voucher, 6 member card number, 7 cashier, 8
        /// salesperson. HZTH and the receipt-number readers depend on this order by index, so new
        /// columns go after index 5 or those readers must change too.
        /// </summary>
        private void IniGrid()
        {
            try
            {
            this.SPRKGridView.ColumnHeadersDefaultCellStyle.Font = this.Font;
            this.SPRKGridView.DefaultCellStyle.Font = this.Font;
            this.SPRKGridView.AutoGenerateColumns = false;
            this.SPRKGridView.RowHeadersWidth = 25;
            this.SPRKGridView.DefaultCellStyle.Font = this.Font;
            this.SPRKGridView.VirtualMode = false;
            this.SPRKGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.SPRKGridView.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
            this.SPRKGridView.EnableHeadersVisualStyles = false;
            this.SPRKGridView.BackgroundColor = System.Drawing.Color.White;

            DataGridViewTextBoxColumn QYLSH = new DataGridViewTextBoxColumn();
            QYLSH.DataPropertyName = "QYLSH";
            QYLSH.HeaderText = "流水单号";					//列标题
            QYLSH.Frozen = false;
            QYLSH.ValueType = typeof(String);		//列中的单元格的类型
            QYLSH.Width = 120;
            QYLSH.ReadOnly = true;
            QYLSH.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataGridViewColumnHeaderCell myHeaderCellStyle = QYLSH.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(QYLSH);

            DataGridViewTextBoxColumn XSE = new DataGridViewTextBoxColumn();
            XSE.DataPropertyName = "ss";
            XSE.HeaderText = "销售额";					//列标题
            XSE.Frozen = false;
            XSE.ValueType = typeof(String);		//列中的单元格的类型
            XSE.Width = 60;
            XSE.ReadOnly = true;
            XSE.DefaultCellStyle.Format = "f";
            XSE.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = XSE.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(XSE);

            DataGridViewTextBoxColumn XJ = new DataGridViewTextBoxColumn();
            XJ.DataPropertyName = "xj";
            XJ.HeaderText = "现金";					//列标题
            XJ.Frozen = false;
            XJ.ValueType = typeof(String);		//列中的单元格的类型
            XJ.Width = 60;
            XJ.ReadOnly = true;
            XJ.SortMode = DataGridViewColumnSortMode.NotSortable;
            XJ.DefaultCellStyle.Format = "0.00";
            myHeaderCellStyle = XJ.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(XJ);

            DataGridViewTextBoxColumn YL = new DataGridViewTextBoxColumn();
            YL.DataPropertyName = "yl";
            YL.HeaderText = "银联";					//列标题
            YL.Frozen = false;
            YL.ValueType = typeof(String);		//列中的单元格的类型
            YL.Width = 60;
            YL.ReadOnly = false;
            YL.SortMode = DataGridViewColumnSortMode.NotSortable;
            YL.DefaultCellStyle.Format = "f";
            myHeaderCellStyle = YL.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(YL);

            DataGridViewTextBoxColumn KF = new DataGridViewTextBoxColumn();
            KF.DataPropertyName = "kf";
            KF.HeaderText = "卡付";					//列标题
            KF.Frozen = false;
            KF.ValueType = typeof(String);		//列中的单元格的类型
            KF.Width = 60;
            KF.ReadOnly = false;
            KF.SortMode = DataGridViewColumnSortMode.NotSortable;
            KF.DefaultCellStyle.Format = "f";
            myHeaderCellStyle = KF.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(KF);

            DataGridViewTextBoxColumn DJ = new DataGridViewTextBoxColumn();
            DJ.DataPropertyName = "dj";
            DJ.HeaderText = "代金";					//列标题
            DJ.Frozen = false;
            DJ.ValueType = typeof(String);		//列中的单元格的类型
            DJ.Width = 60;
            DJ.ReadOnly = false;
            DJ.SortMode = DataGridViewColumnSortMode.NotSortable;
            DJ.DefaultCellStyle.Format = "f";
            myHeaderCellStyle = DJ.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(DJ);

            DataGridViewTextBoxColumn CPKH_CPMC = new DataGridViewTextBoxColumn();
            CPKH_CPMC.DataPropertyName = "hy_kh";
            CPKH_CPMC.HeaderText = "会员卡号";					//列标题
            CPKH_CPMC.Frozen = false;
            CPKH_CPMC.ValueType = typeof(String);		//列中的单元格的类型
            CPKH_CPMC.Width = 90;
            CPKH_CPMC.ReadOnly = false;
            CPKH_CPMC.DefaultCellStyle.Format = "f";
            CPKH_CPMC.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = CPKH_CPMC.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(CPKH_CPMC);

            DataGridViewTextBoxColumn CJ = new DataGridViewTextBoxColumn();
            CJ.DataPropertyName = "YGH";
            CJ.HeaderText = "收银员";					//列标题
            CJ.Frozen = false;
            CJ.ValueType = typeof(String);		//列中的单元格的类型
            CJ.Width = 60;
            CJ.ReadOnly = false;
            CJ.DefaultCellStyle.Format = "f";
            CJ.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = CJ.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(CJ);

            DataGridViewTextBoxColumn yghshxy = new DataGridViewTextBoxColumn();
            yghshxy.DataPropertyName = "xsygh";
            yghshxy.HeaderText = "销售员";					//列标题
            yghshxy.Frozen = false;
            yghshxy.ValueType = typeof(String);		//列中的单元格的类型
            yghshxy.Width = 80;
            yghshxy.ReadOnly = true;
            yghshxy.DefaultCellStyle.Format = "f";
            yghshxy.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = yghshxy.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.SPRKGridView.Columns.Add(yghshxy);

            // Index 7 is the cashier column; it takes up leftover width but never shrinks below 70
            // pixels.
            this.SPRKGridView.Columns[7].AutoSizeMode=DataGridViewAutoSizeColumnMode.Fill;
            this.SPRKGridView.Columns[7].MinimumWidth=70;
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Builds the goods-summary columns. Only style code, name-free size, quantity and amount
        /// columns differ in sorting: the code, quantity and amount columns sort automatically on
        /// header click, the others do not. This method has no try block, so any failure goes to
        /// the caller's handler.
        /// </summary>
        private void IniMXGridHead()
        {
            this.MXdataGrid.ColumnHeadersDefaultCellStyle.Font = this.Font;
            this.MXdataGrid.DefaultCellStyle.Font = this.Font;
            this.MXdataGrid.AutoGenerateColumns = false;
            this.MXdataGrid.RowHeadersWidth = 30;
            this.MXdataGrid.DefaultCellStyle.Font = this.Font;
            this.MXdataGrid.VirtualMode = false;
            this.MXdataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MXdataGrid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
            this.MXdataGrid.EnableHeadersVisualStyles = false;
            this.MXdataGrid.BackgroundColor = System.Drawing.Color.White;
            //物品代码
            DataGridViewTextBoxColumn WPDH = new DataGridViewTextBoxColumn();
            WPDH.DataPropertyName = "spkh";
            WPDH.HeaderText = "款号";					//列标题
            WPDH.Frozen = false;
            WPDH.ValueType = typeof(String);		//列中的单元格的类型
            WPDH.Width = 100;
            WPDH.ReadOnly = true;
            WPDH.SortMode = DataGridViewColumnSortMode.Automatic;
            DataGridViewColumnHeaderCell myHeaderCellStyle = WPDH.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(WPDH);
            
            DataGridViewTextBoxColumn MXWPMC = new DataGridViewTextBoxColumn();
            MXWPMC.DataPropertyName = "spmc";
            MXWPMC.HeaderText = "商品名称";					//列标题
            MXWPMC.Frozen = false;
            MXWPMC.ValueType = typeof(String);		//列中的单元格的类型
            MXWPMC.Width = 150;
            MXWPMC.ReadOnly = false;
            MXWPMC.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = MXWPMC.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(MXWPMC);

            DataGridViewTextBoxColumn tm = new DataGridViewTextBoxColumn();
            tm.DataPropertyName = "sptm";
            tm.HeaderText = "条码";					//列标题
            tm.Frozen = false;
            tm.ValueType = typeof(String);		//列中的单元格的类型
            tm.Width = 130;
            tm.ReadOnly = true;
            tm.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = tm.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(tm);

            

            DataGridViewTextBoxColumn ysmc = new DataGridViewTextBoxColumn();
            ysmc.DataPropertyName = "spgg";
            ysmc.HeaderText = "颜色";					//列标题
            ysmc.Frozen = false;
            ysmc.ValueType = typeof(String);		//列中的单元格的类型
            ysmc.Width = 80;
            ysmc.ReadOnly = true;
            ysmc.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = ysmc.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(ysmc);

            DataGridViewTextBoxColumn cmmc = new DataGridViewTextBoxColumn();
            cmmc.DataPropertyName = "spsize";
            cmmc.HeaderText = "尺码";					//列标题
            cmmc.Frozen = false;
            cmmc.ValueType = typeof(String);		//列中的单元格的类型
            cmmc.Width = 80;
            cmmc.ReadOnly = false;
            cmmc.SortMode = DataGridViewColumnSortMode.NotSortable;
            myHeaderCellStyle = cmmc.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(cmmc);

            DataGridViewTextBoxColumn sl = new DataGridViewTextBoxColumn();
            sl.DataPropertyName = "SPSL";
            sl.HeaderText = "数量>";					//列标题
            sl.Frozen = false;
            sl.ValueType = typeof(String);		//列中的单元格的类型
            sl.Width = 80;
            sl.ReadOnly = false;
            sl.SortMode = DataGridViewColumnSortMode.Automatic;
            myHeaderCellStyle = sl.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(sl);

            DataGridViewTextBoxColumn je = new DataGridViewTextBoxColumn();
            je.DataPropertyName = "xsje";
            je.HeaderText = "金额>";					//列标题
            je.Frozen = false;
            je.ValueType = typeof(String);		//列中的单元格的类型
            je.Width = 80;
            je.ReadOnly = false;
            je.SortMode = DataGridViewColumnSortMode.Automatic;
            je.DefaultCellStyle.Format="f";
            myHeaderCellStyle = je.HeaderCell;
            myHeaderCellStyle.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.MXdataGrid.Columns.Add(je);

            
            // Changes the receipt grid rather than MXdataGrid, filling column 6 (member card
            // number) with a minimum of 80. It therefore needs IniGrid to have run first.
            this.SPRKGridView.Columns[6].AutoSizeMode=DataGridViewAutoSizeColumnMode.Fill;
            this.SPRKGridView.Columns[6].MinimumWidth=80;


            this.MXdataGrid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;

        }
        /// <summary>
        /// Sums columns 1 to 5 over all receipt rows into the footer labels. It parses each cell's
        /// displayed text, rounds it to two places and skips DBNull cells. Example: cash cells 12.5
        /// and 7.25 give th2 = 19.75, shown as "19.75". AllowUserToAddRows is false, so Rows.Count
        /// is exactly the receipt count shown in dslab. A cell whose text does not parse throws,
        /// which skips all the label updates, so the labels keep their previous values.
        /// </summary>
        private void HZTH()
        {
            try {
                double th1 = 0;
                double th2 = 0;
                double th3 = 0;
                double th4 = 0;
                double th5 = 0;
                int rows =this.SPRKGridView.Rows.Count;
                for (int i = 0; i < rows; i++) {
                    if (this.SPRKGridView.Rows[i].Cells[1].Value!=System.DBNull.Value) {
                        double jz=System.Convert.ToDouble(this.SPRKGridView.Rows[i].Cells[1].FormattedValue);
                        th1 += Math.Round(jz, 2);
                    }
                    if (this.SPRKGridView.Rows[i].Cells[2].Value!=System.DBNull.Value) {
                        double jz=System.Convert.ToDouble(this.SPRKGridView.Rows[i].Cells[2].FormattedValue);
                        th2 += Math.Round(jz, 2);
                    }
                    if (this.SPRKGridView.Rows[i].Cells[3].Value!=System.DBNull.Value) {
                        double jz=System.Convert.ToDouble(this.SPRKGridView.Rows[i].Cells[3].FormattedValue);
                        th3 += Math.Round(jz, 2);
                    }
                    if (this.SPRKGridView.Rows[i].Cells[4].Value!=System.DBNull.Value) {
                        double jz=System.Convert.ToDouble(this.SPRKGridView.Rows[i].Cells[4].FormattedValue);
                        th4 += Math.Round(jz, 2);
                    }
                    if (this.SPRKGridView.Rows[i].Cells[5].Value!=System.DBNull.Value) {
                        double jz=System.Convert.ToDouble(this.SPRKGridView.Rows[i].Cells[5].FormattedValue);
                        th5 += Math.Round(jz, 2);
                    }
                }
                this.dslab.Text = rows.ToString();
                this.HZYYElab.Text = th1.ToString("f");
                this.XJElab.Text = th2.ToString("f");
                this.YLlab.Text = th3.ToString("f");
                this.KFlab.Text = th4.ToString("f");
                this.DJlab.Text = th5.ToString("f");
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Re-runs the Load queries with an optional cashier filter. Whatever is typed is matched
        /// by prefix with FindString and the match is selected. Text that matches nothing sets
        /// SelectedIndex to -1, SelectedValue becomes null, and Convert.ToInt32(null) yields 0, so
        /// unmatched text behaves like an empty box.
        /// </summary>
        private void CZbut_Click(object sender, EventArgs e)
        {
            try
            {
            int YGH = 0;
            if (this.YGHcombo.Text.Length!=0) {
                this.YGHcombo.SelectedIndex=this.YGHcombo.FindString(this.YGHcombo.Text);
                YGH=System.Convert.ToInt32(this.YGHcombo.SelectedValue);
            }
            DateTime startrq = System.Convert.ToDateTime(this.StartdateTime.Text);
            DateTime endrq = startrq.AddHours(24);
            this.SPRKGridView.DataSource = xsclass.GetLSDTJTB(startrq.ToString("yyyy-MM-dd HH:mm"), endrq.ToString("yyyy-MM-dd HH:mm"),YGH);
            this.MXdataGrid.DataSource = xsclass.GetSPHZ(startrq.ToString("yyyy-MM-dd HH:mm"), endrq.ToString("yyyy-MM-dd HH:mm"), YGH);
            this.HZTH();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Wired to MouseEnter of both buttons despite its name; swaps in the hover background
        /// image.
        /// </summary>
        private void OKbut_Enter(object sender, EventArgs e)
        {
            try {
                Button b=(Button)sender;
                b.BackgroundImage=global::pos.Properties.Resources.nb2;
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Wired to MouseLeave; restores the normal background image.
        /// </summary>
        private void OKbut_Leave(object sender, EventArgs e)
        {
            try {
                Button b=(Button)sender;
                b.BackgroundImage=global::pos.Properties.Resources.nb1;
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Hooked to the grids, picker, combo and buttons, so Escape closes the form from whichever
        /// of them has focus.
        /// </summary>
        private void CSLEJBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode==Keys.Escape) {
                this.Close();
                e.Handled=true;;
            }
        }
        /// <summary>
        /// Shared by both grids; draws a 1-based row number centered in each row header after the
        /// row paints, e.g. row index 0 shows "1".
        /// </summary>
        private void TJDataGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try {
                DataGridView dgv = (DataGridView)sender;
                //当表头宽度太小时不必绘制行号，否则下面DrawText时会出错  
                if (dgv.RowHeadersWidth < 10)
                    return;
                Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                    e.RowBounds.Location.Y, dgv.RowHeadersWidth - 1, e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                    dgv.RowHeadersDefaultCellStyle.Font, rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Static handoff to RKdhCopyfn, which is static and gets no argument. Because it is
        /// static, all instances share it, and the latest copy click wins.
        /// </summary>
        public static string receiptNoToCopy=null;
        /// <summary>
        /// Copies the current row's receipt number. The clipboard needs an STA thread, so the copy
        /// runs on a new STA thread instead of relying on whatever state the caller's thread has.
        /// If there is no current row, the exception is swallowed and nothing is copied.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try {
                receiptNoToCopy=this.SPRKGridView.CurrentRow.Cells[0].FormattedValue.ToString();
                th=new System.Threading.Thread(new ParameterizedThreadStart(RKdhCopyfn));
                th.SetApartmentState(ApartmentState.STA);
                th.Start(null);
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Runs on the STA thread; Clipboard.SetText throws on a null or empty string, and that
        /// failure is swallowed.
        /// </summary>
        private static void RKdhCopyfn(object obj)
        {
            try {
                System.Windows.Forms.Clipboard.SetText(receiptNoToCopy);
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Opens the copy menu at the click point, but only when a current cell exists. The copy
        /// then uses CurrentRow, which a right-click alone does not move, so it copies the row
        /// selected before the right-click.
        /// </summary>
        private void SPRKGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try {
                if (e.Button == MouseButtons.Right) // 每当按下直哟则右键
                {
                    if (this.SPRKGridView.CurrentCell != null)// 如果当前单元格不为空则在当前选定位置弹出菜单
                        this.contextMenuStrip1.Show(this.SPRKGridView, e.X, e.Y);
                }
            } catch (Exception) {

            }
        }
        
        /// <summary>
        /// Any double-click on the grid closes the form. The receipt number is recorded only when a
        /// current cell exists; otherwise selectedReceiptNo stays as it was.
        /// </summary>
        private void SPRKGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try {
                if (this.SPRKGridView.CurrentCell!=null) {
                    this.selectedReceiptNo=this.SPRKGridView.CurrentRow.Cells[0].FormattedValue.ToString();
                }
                this.Close();
            } catch (Exception) {
                
            }
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Releases the components container, which owns contextMenuStrip1, then lets the base form
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// The tab host for the two grids; Load sets its tab size, colors and captions.
        /// </summary>
        private CSharpWin.TabControlEx tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker StartdateTime;
        private System.Windows.Forms.ComboBox YGHcombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button CZbut;
        /// <summary>
        /// Receipt list; its columns come from IniGrid and its rows from GetLSDTJTB.
        /// </summary>
        private System.Windows.Forms.DataGridView SPRKGridView;
        /// <summary>
        /// Goods summary; its columns come from IniMXGridHead and its rows from GetSPHZ.
        /// </summary>
        private System.Windows.Forms.DataGridView MXdataGrid;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Footer labels from here down to DJlab are written only by HZTH: receipt count, sales,
        /// cash, bank card, member card and voucher totals.
        /// </summary>
        private System.Windows.Forms.Label dslab;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label HZYYElab;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label XJElab;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label YLlab;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label KFlab;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label DJlab;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Holds the copy menu item; SPRKGridView_MouseDown shows it in code, since it is not
        /// assigned as the grid's ContextMenuStrip.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Its Click runs toolStripMenuItem3_Click.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Shows the copy hint by default; Load replaces it with the return hint when isth is true.
        /// </summary>
        private System.Windows.Forms.Label label10;

        /// <summary>
        /// Lays out the borderless form. panel1 is the title bar, panels 2 to 4 draw a 4-pixel
        /// colored frame around the rest, and every event handler in this class is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesDetailForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1 = new CSharpWin.TabControlEx();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.SPRKGridView = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.MXdataGrid = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.StartdateTime = new System.Windows.Forms.DateTimePicker();
            this.YGHcombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CZbut = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dslab = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.HZYYElab = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.XJElab = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.YLlab = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.KFlab = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.DJlab = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.label10 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SPRKGridView)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 30);
            this.panel1.TabIndex = 12;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.HDpanel_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "售出查询";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.Location = new System.Drawing.Point(728, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(20, 20);
            this.panel5.TabIndex = 0;
            this.panel5.Click += new System.EventHandler(this.Closepanel_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 490);
            this.panel2.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(747, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 490);
            this.panel3.TabIndex = 14;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 516);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(751, 4);
            this.panel4.TabIndex = 15;
            // 
            // tabControl1
            // 
            this.tabControl1.ArrowColor = System.Drawing.Color.FromArgb(0, 79, 125);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(6, 65);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(742, 388);
            this.tabControl1.TabIndex = 16;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SPRKGridView);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(734, 358);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SPRKGridView
            // 
            this.SPRKGridView.AllowUserToAddRows = false;
            this.SPRKGridView.AllowUserToDeleteRows = false;
            this.SPRKGridView.AllowUserToResizeRows = false;
            this.SPRKGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.SPRKGridView.ColumnHeadersHeight = 30;
            this.SPRKGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.SPRKGridView.Location = new System.Drawing.Point(0, 0);
            this.SPRKGridView.Name = "SPRKGridView";
            this.SPRKGridView.ReadOnly = true;
            this.SPRKGridView.RowTemplate.Height = 23;
            this.SPRKGridView.Size = new System.Drawing.Size(734, 355);
            this.SPRKGridView.TabIndex = 19;
            this.SPRKGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SPRKGridView_MouseDown);
            this.SPRKGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SPRKGridView_MouseDoubleClick);
            this.SPRKGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.TJDataGrid_RowPostPaint);
            this.SPRKGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.MXdataGrid);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(734, 358);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // MXdataGrid
            // 
            this.MXdataGrid.AllowUserToAddRows = false;
            this.MXdataGrid.AllowUserToDeleteRows = false;
            this.MXdataGrid.AllowUserToResizeRows = false;
            this.MXdataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.MXdataGrid.ColumnHeadersHeight = 30;
            this.MXdataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.MXdataGrid.Location = new System.Drawing.Point(0, 0);
            this.MXdataGrid.Name = "MXdataGrid";
            this.MXdataGrid.ReadOnly = true;
            this.MXdataGrid.RowTemplate.Height = 23;
            this.MXdataGrid.Size = new System.Drawing.Size(732, 355);
            this.MXdataGrid.TabIndex = 19;
            this.MXdataGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.TJDataGrid_RowPostPaint);
            this.MXdataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "日期";
            // 
            // StartdateTime
            // 
            this.StartdateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartdateTime.Location = new System.Drawing.Point(49, 36);
            this.StartdateTime.Name = "StartdateTime";
            this.StartdateTime.Size = new System.Drawing.Size(103, 21);
            this.StartdateTime.TabIndex = 18;
            this.StartdateTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // YGHcombo
            // 
            this.YGHcombo.FormattingEnabled = true;
            this.YGHcombo.Location = new System.Drawing.Point(205, 37);
            this.YGHcombo.Name = "YGHcombo";
            this.YGHcombo.Size = new System.Drawing.Size(93, 20);
            this.YGHcombo.TabIndex = 19;
            this.YGHcombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(158, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "收银员";
            // 
            // CZbut
            // 
            this.CZbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CZbut.BackgroundImage")));
            this.CZbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CZbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.CZbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CZbut.Location = new System.Drawing.Point(304, 36);
            this.CZbut.Name = "CZbut";
            this.CZbut.Size = new System.Drawing.Size(75, 23);
            this.CZbut.TabIndex = 21;
            this.CZbut.Text = "查找";
            this.CZbut.UseVisualStyleBackColor = true;
            this.CZbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            this.CZbut.Click += new System.EventHandler(this.CZbut_Click);
            this.CZbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.CZbut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 456);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 12);
            this.label4.TabIndex = 22;
            this.label4.Text = "合计:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(75, 456);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 23;
            this.label5.Text = "单数";
            // 
            // dslab
            // 
            this.dslab.AutoSize = true;
            this.dslab.Location = new System.Drawing.Point(111, 456);
            this.dslab.Name = "dslab";
            this.dslab.Size = new System.Drawing.Size(11, 12);
            this.dslab.TabIndex = 24;
            this.dslab.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(177, 456);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 25;
            this.label6.Text = "销售额";
            // 
            // HZYYElab
            // 
            this.HZYYElab.AutoSize = true;
            this.HZYYElab.Location = new System.Drawing.Point(224, 456);
            this.HZYYElab.Name = "HZYYElab";
            this.HZYYElab.Size = new System.Drawing.Size(11, 12);
            this.HZYYElab.TabIndex = 26;
            this.HZYYElab.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(293, 456);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 27;
            this.label7.Text = "现金";
            // 
            // XJElab
            // 
            this.XJElab.AutoSize = true;
            this.XJElab.Location = new System.Drawing.Point(328, 456);
            this.XJElab.Name = "XJElab";
            this.XJElab.Size = new System.Drawing.Size(11, 12);
            this.XJElab.TabIndex = 28;
            this.XJElab.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(401, 456);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 29;
            this.label8.Text = "银联";
            // 
            // YLlab
            // 
            this.YLlab.AutoSize = true;
            this.YLlab.Location = new System.Drawing.Point(436, 456);
            this.YLlab.Name = "YLlab";
            this.YLlab.Size = new System.Drawing.Size(11, 12);
            this.YLlab.TabIndex = 30;
            this.YLlab.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(516, 456);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 31;
            this.label9.Text = "卡付";
            // 
            // KFlab
            // 
            this.KFlab.AutoSize = true;
            this.KFlab.Location = new System.Drawing.Point(542, 456);
            this.KFlab.Name = "KFlab";
            this.KFlab.Size = new System.Drawing.Size(11, 12);
            this.KFlab.TabIndex = 32;
            this.KFlab.Text = "0";
            // 
            // button1
            // 
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(666, 485);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 33;
            this.button1.Text = "退出";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            this.button1.Click += new System.EventHandler(this.Closepanel_Click);
            this.button1.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSLEJBox_KeyDown);
            // 
            // DJlab
            // 
            this.DJlab.AutoSize = true;
            this.DJlab.Location = new System.Drawing.Point(642, 456);
            this.DJlab.Name = "DJlab";
            this.DJlab.Size = new System.Drawing.Size(11, 12);
            this.DJlab.TabIndex = 35;
            this.DJlab.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(616, 456);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 34;
            this.label11.Text = "代金";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem1.Text = "复制单号";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 496);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(137, 12);
            this.label10.TabIndex = 36;
            this.label10.Text = "按下鼠标右键可复制单号";
            // 
            // SalesDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(751, 520);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.DJlab);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.KFlab);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.YLlab);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.XJElab);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.HZYYElab);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dslab);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.CZbut);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.YGHcombo);
            this.Controls.Add(this.StartdateTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SalesDetailForm";
            this.Opacity = 0.98D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SalesDetailForm";
            this.Load += new System.EventHandler(this.SalesDetailForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SPRKGridView)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MXdataGrid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
