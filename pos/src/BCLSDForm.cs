/*
 * Collects how the amount due is split across cash, UnionPay, the card box and voucher, and keeps
 * the change label up to date. The caller fills the public amount fields, gmhyclass and
 * SalesmanCode before showing the form. BCLSDForm_Load copies those values into the boxes. The key
 * and mouse handlers then move the remaining amount between the boxes and call ZLSet after each
 * change. BCbut_Click parses the boxes back into the same public fields and closes the form, and
 * KeySetClosing rewrites SalesmanId on every close. Amounts travel as text and are re-read with
 * double.TryParse, so text that does not parse counts as zero.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using System.Runtime.InteropServices;
using System.Data.SQLite;
using TordaVik;
namespace pos
{
    /// <summary>
    /// Borderless, topmost dialog whose public fields are its contract with the caller. Inputs are
    /// read in Load, and outputs are written in BCbut_Click and KeySetClosing, so the caller reads
    /// them once the form has closed.
    /// </summary>
    public class BCLSDForm : Form
    {
        #region 窗体事件传递
        /// <summary>
        /// Win32 imports used by panel1_MouseDown so the borderless form can be dragged by its
        /// title panel.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        /// <summary>
        /// WM_SYSCOMMAND with SC_MOVE + HTCAPTION asks Windows to run its own window-move loop, as
        /// if the caption were being dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        public const int WM_KEYDOWN = 0x100;
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// SSlab shows the amount due, and every remainder calculation parses it back from this
        /// label.
        /// </summary>
        private System.Windows.Forms.Label SSlab;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button Cancelbut;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label ZLlab;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox XSYcombo;
        private System.Windows.Forms.Button BCbut;
        private System.Windows.Forms.Label SMlabel;
        /// <summary>
        /// The four amount boxes, top to bottom, are cash (XJlab), UnionPay (YLlab), card (KFlab)
        /// and voucher (DJJBox). The on-screen hint asks for entry from the bottom up, which is the
        /// direction in which the Up-key handlers pass remainders.
        /// </summary>
        private System.Windows.Forms.TextBox XJlab;
        private System.Windows.Forms.TextBox YLlab;
        private System.Windows.Forms.TextBox KFlab;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox DJJBox;
        private System.Windows.Forms.TextBox SMBox;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Works in both directions: KeySetClosing overwrites it on every close, and 0 means no
        /// salesman or no match.
        /// </summary>
        public int SalesmanId = 0;
        /// <summary>
        /// Read in Load to preselect the combo by prefix match. BCbut_Click updates it only when a
        /// valid salesman is chosen.
        /// </summary>
        public string SalesmanCode = null;

        /// <summary>
        /// Result flag for the caller. BCbut_Click sets 1, while Escape, the close panel and the
        /// Cancel button set 0; the Y and N shortcuts also write it before moving focus.
        /// </summary>
        public int DialogResultCode = 0;
        /// <summary>
        /// Set by the caller before Load. It is shown in SSlab, and remainders are computed from
        /// that label, not from this field.
        /// </summary>
        public double ReceivedAmount = 0;
        public double CashAmount=0;
        public double UnionPayAmount=0;
        public double CardAmount = 0;
        public double VoucherAmount = 0;
        /// <summary>
        /// Change as last shown in ZLlab. BCbut_Click parses it from the label rather than summing
        /// the boxes again.
        /// </summary>
        public double ChangeAmount = 0;
        public string Remark = null;
        /// <summary>
        /// Must be set before the form loads. Its cz value decides whether the card box is enabled
        /// and is the upper limit for the card amount.
        /// </summary>
        public GMHYClass gmhyclass = null;
        /// <summary>
        /// Loads the salesman list through the connection passed to the constructor.
        /// </summary>
        public XSYClass xsyclass = new XSYClass();
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label9;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 快捷键处理
        /// </summary>
        public bool F1_F12Handle(System.Windows.Forms.Keys keycode)
        {
            // Shared shortcut handler for the boxes and buttons. It returns true when the key was
            // one of its shortcuts, so the caller can mark the key handled. It also returns true
            // on any exception, so a failing shortcut is treated as consumed too.
            try
            {
                bool fb = false;
                switch (keycode)
                {
                    // Y and N only set the result code and move focus to Save or Cancel. The
                    // focused button still has to be activated, for example with Enter, before
                    // anything else happens.
                    case Keys.Y:
                        DialogResultCode = 0;
                        fb = true;
                        BCbut.Select();
                        break;
                    case Keys.N:
                        DialogResultCode = 1;
                        fb = true;
                        Cancelbut.Select();
                        break;
                    case Keys.T:
                        fb = true;
                        XSYcombo.Select();
                        break;
                    // Escape hides the form first so it disappears at once, then closes it with
                    // result 0; KeySetClosing still runs through FormClosing.
                    case Keys.Escape:
                        this.Hide();
                        DialogResultCode = 0;
                        fb = true;
                        Close();
                        break;
                    default:
                        fb = false;
                        break;
                }
                return fb;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Parameterless constructor for the designer; it passes a null connection to the main
        /// constructor.
        /// </summary>
        private BCLSDForm() : this(null) {}
        public BCLSDForm(SQLiteConnection currentcon)
        {
            try
            {
                //
                // Windows 窗体设计器支持所必需的
                //
                InitializeComponent();
                // Hooked here so KeySetClosing runs on every way the form closes: Save, Cancel,
                // the close panel and Escape.
                this.FormClosing += new FormClosingEventHandler(KeySetClosing);
                // The connection must be in place before GetXSYGH runs on the next line.
                xsyclass.con = currentcon;
                XSYcombo.DataSource = xsyclass.GetXSYGH();  //搜索销售员及对应工号
                // Each item displays column mc and yields column id as SelectedValue. The closing,
                // leave and save handlers turn the combo text back into that id.
                XSYcombo.DisplayMember = "mc";
                XSYcombo.ValueMember = "id";
            }
            catch (Exception ex)
            {
            }
        }
        //关闭窗体
        private void Closepanel_Click(object sender, System.EventArgs e)
        {
            // Result 0 before closing; KeySetClosing still updates SalesmanId during Close. The
            // Cancel button uses this handler as well.
            DialogResultCode = 0;
            Close();
        }
        //所有窗体上方标题区面板的背景渐变
        private void HDpanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Shared paint handler for title panels. The sender's client area gets a vertical
            // gradient from y = 10 downward, then a 15-pixel band at the top is painted over it,
            // overlapping the first area by 5 pixels.
            Panel p = (Panel)sender;
            Rectangle rect = p.ClientRectangle;
            Rectangle rect1 = new Rectangle(0, 0, rect.Width, 15); //填充矩形框为左色线区
            Rectangle r0 = new Rectangle(0, 10, rect.Width, rect.Height); //填充矩形框为背景渐变区
            
            LinearGradientBrush lgb0 = new LinearGradientBrush(r0,Color.FromArgb(35,55,100),Color.FromArgb(80,80,220),LinearGradientMode.Vertical);
            // Each brush is disposed in finally, because GDI+ brushes hold unmanaged handles and
            // paint runs often.
            try
            {
                e.Graphics.FillRectangle(lgb0, r0);
            }
            finally
            {
                lgb0.Dispose();
            }
            lgb0 = new LinearGradientBrush(rect1,Color.FromArgb(138,138,255),Color.FromArgb(35,55,100),LinearGradientMode.Vertical); 
            try
            {
                e.Graphics.FillRectangle(lgb0, rect1);
            }
            finally
            {
                lgb0.Dispose();
            }
        
        }
        //标题区鼠标点下的窗体移动处理
        private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Capture is released so the system move loop started by SendMessage can take over the
            // mouse; the form then follows the pointer like a normal caption drag.
            ReleaseCapture();
            SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        #region 窗体按键设置状态
        private void KeySetClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Rebuilds SalesmanId from the combo text on every close. FindString does a
            // case-insensitive prefix match and returns -1 when nothing matches. Index -1 leaves
            // SelectedValue null, and Convert.ToInt32(null) gives 0, so an unknown code ends as 0,
            // just like an empty one.
            try
            {
                if (string.IsNullOrEmpty(XSYcombo.Text))
                {
                    SalesmanId = 0;
                }
                else
                {

                    XSYcombo.SelectedIndex = XSYcombo.FindString(XSYcombo.Text);   //查询与当前文本相同的项
                    SalesmanId = Convert.ToInt32(XSYcombo.SelectedValue);
                }

                
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #endregion

        #region 下拉框按键处理

        private void XSYcombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Shortcut keys are handled first and marked handled. Up, Down and Enter then move
                // focus to Save, and leaving the combo runs XSYcombo_Leave.
                if (F1_F12Handle(e.KeyCode))
                {
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
                {
                    // An empty choice also clears any error message left by XSYcombo_Leave.
                    if (string.IsNullOrEmpty(XSYcombo.Text))
                    {
                        XSYcombo.Text = null;
                        SMlabel.Text = null;
                    }
                    BCbut.Select();
                    return;
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void XSYcombo_Leave(object sender, System.EventArgs e)
        {
            // Runs when focus leaves the combo. Empty text clears the selection and restores the
            // title-panel colours. Otherwise the first item starting with the text is selected. An
            // id of 0, which is what no match gives, shows an error in SMlabel and keeps focus in
            // the combo with the white editing colours still on.
            try
            {
                if (string.IsNullOrEmpty(XSYcombo.Text))
                {
                    XSYcombo.SelectedIndex = -1;    //将文本框内容与下拉框中内容对应
                    SMlabel.Text = null;
                    XSYcombo.BackColor = Color.FromArgb(128, 128, 250);
                    XSYcombo.ForeColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    XSYcombo.SelectedIndex = XSYcombo.FindString(XSYcombo.Text);//查询与当前文本相同的项
                    int index = Convert.ToInt32(XSYcombo.SelectedValue);
                    if (index == 0)
                    {
                        SMlabel.Text = "销售员号错误";
                        XSYcombo.Select();
                    }
                    else
                    {
                        SMlabel.Text = null;
                        XSYcombo.BackColor = Color.FromArgb(128, 128, 250);
                        XSYcombo.ForeColor = Color.FromArgb(255, 255, 255);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Shared by all four amount boxes. It allows only digits, one decimal point,
                // backspace (char 8) and minus, with at most two digits after the point.
                System.Windows.Forms.TextBox com = (System.Windows.Forms.TextBox)sender;
                // A point cannot start the number. When the box is empty or fully selected, a
                // typed point would become the first character, so it is dropped.
                if (com.SelectionLength == com.Text.Length || com.Text.Length == 0)
                {
                    if (e.KeyChar == '.')
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (Char.IsNumber(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == 8 || e.KeyChar == '-')
                {
                    e.Handled = false;
                    Int32 i = 0;
                    Int32 j = 0;
                    bool dq = false;
                    if (com.Text.Length == 0)
                    {
                        if (e.KeyChar == '.')
                        {
                            e.Handled = true;
                        }
                    }
                    // The loop scans the current text. i counts points, dq turns on at the first
                    // point, and j counts digits after it. Counting is skipped when the key is
                    // backspace, so deleting is never blocked here.
                    for (int wz = 0; wz < com.Text.Length; wz++)
                    {
                        //'如果柜台价文本框中有小数点，则把小数点后最多输入2位的标志位设为ture
                        if (com.Text[wz] == '.')
                        {
                            i++;
                            dq = true;
                        }
                        //'如果小数点后最多可输入两位的标志位为ture（有小数点），则把小数点后最多已输入数字数量计数器加1
                        if (dq)
                        {
                            if (Char.IsNumber(com.Text[wz]) && e.KeyChar != 8)
                            {
                                j++;
                            }
                        }
                        //'如果小数点计数器大于0(说明小数点已经输入过了)则如果此时输入了小数点，就屏蔽掉
                        if (i >= 1)
                        {
                            // A second point is refused as soon as the scan has passed the first
                            // one.
                            if (e.KeyChar == '.')
                            {
                                e.Handled = true;
                            }
                        }
                        //'小数点后最多已输入数字数量计数器大于等于2说明小数点后输入了数字，则需判断此时是否剩余插入位置超过2位数或者返回值位置在小数点后
                        if (j == 2)
                        {
                            // Once two decimals exist, a key is refused when the caret sits within
                            // two characters of the end (after the point), unless the whole text
                            // is selected. Example: text 12.34 with the caret at the end gives 5 -
                            // 5 = 0 < 3, so typing 5 is refused. With the caret at 0, 5 - 0 = 5,
                            // so 512.34 is allowed.
                            if (Char.IsNumber(com.Text[wz]) && e.KeyChar != 8)
                            {
                                if (com.Text.Length - com.SelectionStart < 3)
                                {
                                    if (com.SelectedText != com.Text)
                                    {
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Letters and other symbols are always refused.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        //载入界面
        private void BCLSDForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Reads the caller's inputs, so ReceivedAmount, the other amounts, SalesmanCode
                // and gmhyclass must all be set before Show. Cash starts at the full amount due,
                // so the default split is all cash. The change label shows the caller's
                // ChangeAmount until ZLSet first runs.
                SMBox.Text = null;
                SMlabel.Text = null;
                CashAmount = ReceivedAmount;
                // "f" is fixed-point formatting with the culture's default number of decimals;
                // every later step parses these strings back.
                SSlab.Text = ReceivedAmount.ToString("f");
                YLlab.Text = UnionPayAmount.ToString("f");
                XJlab.Text = CashAmount.ToString("f");
                KFlab.Text = CardAmount.ToString("f");
                DJJBox.Text = VoucherAmount.ToString("f");
                ZLlab.Text = ChangeAmount.ToString("f");
                // The card box is usable only when gmhyclass.cz is positive. Later handlers check
                // KFlab.Enabled or cz to skip or cap the card amount.
                if (gmhyclass.cz > 0)
                {
                    KFlab.Enabled = true;
                }
                else
                {
                    KFlab.Enabled = false;
                }
                // Focus starts in the cash box with its text selected, so the first keystroke
                // replaces the amount.
                XJlab.Select();
                XJlab.SelectAll();
                XSYcombo.Text = SalesmanCode;
                // Preselects by prefix match; an unknown code gives index -1 and no selection.
                XSYcombo.SelectedIndex = XSYcombo.FindString(SalesmanCode);//查询与当前文本相同的项
                this.BringToFront();
            }
            catch (Exception ex)
            {
            }
        }

        #region 按钮点击的选定状态显示处理

        /// <summary>
        /// Hover image for Save and Cancel. It is also wired to Enter, so keyboard focus shows the
        /// same highlight.
        /// </summary>
        private void BCbut_MouseEnter(object sender, System.EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                btn.BackgroundImage = pos.Properties.Resources.nb2;
                
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Restores the normal image on mouse leave and on focus loss.
        /// </summary>
        private void BCbut_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                btn.BackgroundImage = pos.Properties.Resources.nb1;
                
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
        private void XSYcombo_Enter(object sender, System.EventArgs e)
        {
            try
            {
                // White editing colours while the combo has focus; XSYcombo_Leave switches back to
                // the title-panel colours once the choice is valid.
                XSYcombo.BackColor = Color.FromArgb(255, 255, 255);
                XSYcombo.ForeColor = Color.FromArgb(0, 0, 0);
            }
            catch (Exception ex)
            {
            }
        }

        private void BCbut_Click(object sender, System.EventArgs e)
        {
            
            try
            {
                // The result code is set first, so it is already 1 if the salesman check below
                // keeps the form open.
                DialogResultCode = 1;
                // With empty salesman text the check is skipped and SalesmanCode keeps its old
                // value, while KeySetClosing sets SalesmanId to 0 during Close.
                if (!string.IsNullOrEmpty(XSYcombo.Text))
                {
                    XSYcombo.SelectedIndex = XSYcombo.FindString(XSYcombo.Text);   //查询与当前文本相同的项
                    SalesmanId = Convert.ToInt32(XSYcombo.SelectedValue);
                    if (SalesmanId == 0)
                    {
                        SMlabel.Text = "销售员号错误";
                        XSYcombo.Select();
                        return;

                    }
                    SalesmanCode = XSYcombo.Text;
                }
                // TryParse writes 0 to its out field when the text does not parse, so a blank box
                // becomes a zero amount. ChangeAmount comes from ZLlab, so it matches the last
                // ZLSet call.
                double.TryParse(XJlab.Text, out CashAmount);
                double.TryParse(YLlab.Text, out UnionPayAmount);
                double.TryParse(KFlab.Text, out CardAmount);
                double.TryParse(DJJBox.Text, out VoucherAmount);
                double.TryParse(ZLlab.Text, out ChangeAmount);
                Remark = SMBox.Text;
                // Close raises FormClosing, so KeySetClosing runs after these fields are set.
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void BCbut_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Shared by Save and Cancel. Keys that are not shortcuts are left unhandled, so
                // Enter and Space still press the focused button.
                if (F1_F12Handle(e.KeyCode))
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
            }
            catch (Exception ex)
            {
            }
        }

        private void XJlab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Wired to MouseDown on the cash box. It fills cash with whatever the other three
                // boxes leave of the amount due, without clamping. Example: due 100, card 20,
                // UnionPay 30 and voucher 10 give cash 40.00; if the others exceed the due, cash
                // goes negative.
                double yl = 0;
                double.TryParse(YLlab.Text, out yl);
                double kf = 0;
                double.TryParse(KFlab.Text, out kf);
                double dj = 0;
                double.TryParse(DJJBox.Text, out dj);
                double ss = 0;
                double.TryParse(SSlab.Text, out ss);
                double xj = 0;
                xj = ss - kf - yl - dj;
                XJlab.Text = xj.ToString("f");
                ZLSet();
                XJlab.Select();
                XJlab.SelectAll();
            }
            catch (Exception ex)
            {
            }
        }

        private void XJlab_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter confirms the amount: change is refreshed and focus goes to Save, as the
                // second on-screen hint describes.
                if (e.KeyCode == Keys.Enter)
                {
                    ZLSet();
                    BCbut.Select();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    // Down moves the whole payment to UnionPay. Cash, card and voucher are zeroed
                    // first, so yl comes out equal to the amount due (a due of 88.5 gives UnionPay
                    // 88.50), and a due of 0 or less leaves 0.
                    XJlab.Text = "0";
                    KFlab.Text = "0";
                    DJJBox.Text = "0";
                    double xj = 0;
                    double.TryParse(XJlab.Text, out xj);
                    double kf = 0;
                    double.TryParse(KFlab.Text, out kf);
                    double dj = 0;
                    double.TryParse(DJJBox.Text, out dj);
                    double ss = 0;
                    double.TryParse(SSlab.Text, out ss);
                    double yl = 0;
                    yl = ss - dj - xj - kf;
                    if (yl > 0)
                        YLlab.Text = yl.ToString("f");
                    else
                        YLlab.Text = "0";
                    ZLSet();
                    YLlab.Select();
                    YLlab.SelectAll();
                    e.Handled = true;
                }
                else
                    F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
            }
        }

        private void YLlab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Wired to MouseDown. Cash is zeroed and UnionPay takes what card and voucher
                // leave, floored at 0. Example: due 100, card 20 and voucher 10 give UnionPay
                // 70.00, while due 100 with voucher 120 gives 0.
                XJlab.Text = "0";
                double kf = 0;
                double.TryParse(KFlab.Text, out kf);
                double dj = 0;
                double.TryParse(DJJBox.Text, out dj);
                double ss = 0;
                double.TryParse(SSlab.Text, out ss);
                double yl = 0;
                yl = ss - kf - dj;
                if (yl > 0)
                    YLlab.Text = yl.ToString("f");
                else
                    YLlab.Text = "0";
                ZLSet();
                YLlab.Select();
                YLlab.SelectAll();
            }
            catch (Exception ex)
            {
            }
        }

        private void YLlab_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    ZLSet();
                    BCbut.Select();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up fills cash with what remains after voucher, card and UnionPay, floored at
                    // 0, then moves to the cash box. Example: due 100, voucher 10, card 20 and
                    // UnionPay 50 give cash 20.00.
                    double kf = 0;
                    double.TryParse(KFlab.Text, out kf);
                    double dj = 0;
                    double.TryParse(DJJBox.Text, out dj);
                    double yl = 0;
                    double.TryParse(YLlab.Text, out yl);
                    double ss = 0;
                    double.TryParse(SSlab.Text, out ss);
                    double xj = 0;
                    xj = ss - dj - kf - yl;
                    if (xj > 0)
                    {
                        XJlab.Text = xj.ToString("f");
                    }
                    else
                    {
                        XJlab.Text = "0";
                    }
                    ZLSet();
                    XJlab.Select();
                    XJlab.SelectAll();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    // Down moves the remainder to the card. Cash and UnionPay are zeroed, kf is
                    // what the voucher leaves, and the card gets the smaller of kf and
                    // gmhyclass.cz. Example: due 100, voucher 0 and cz 60 give card 60.00; cz 150
                    // gives 100.00. When cz is not positive, focus skips to the voucher box.
                    XJlab.Text = "0";
                    YLlab.Text = "0";
                    double xj = 0;
                    double.TryParse(XJlab.Text, out xj);
                    double dj = 0;
                    double.TryParse(DJJBox.Text, out dj);
                    double yl = 0;
                    double.TryParse(YLlab.Text, out yl);
                    double ss = 0;
                    double.TryParse(SSlab.Text, out ss);
                    double kf = 0;
                    kf = ss - dj - xj - yl;
                    if (gmhyclass.cz > 0)
                    {
                        if (gmhyclass.cz > kf)
                        {
                            KFlab.Text = kf.ToString("f");
                        }
                        else
                        {
                            KFlab.Text = gmhyclass.cz.ToString("f");
                        }
                        ZLSet();
                        KFlab.Select();
                        KFlab.SelectAll();
                    }
                    else
                    {
                        ZLSet();
                        DJJBox.Select();
                        DJJBox.SelectAll();
                    }
                    e.Handled = true;
                }
                else
                    F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
            }
        }

        private void KFlab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (KFlab.Enabled == false) return;
                YLlab.Text = "0";
                XJlab.Text = "0";
                double dj = 0;
                double.TryParse(DJJBox.Text, out dj);
                double ss = 0;
                double.TryParse(SSlab.Text, out ss);
                double kf = ss - dj;
                if (gmhyclass.cz > kf)
                    KFlab.Text = kf.ToString("f");
                else
                    KFlab.Text = gmhyclass.cz.ToString("f");
                ZLSet();
                KFlab.SelectAll();
            }
            catch (Exception ex)
            {
            }
        }

        private void KFlab_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    ZLSet();
                    BCbut.Select();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up gives UnionPay what voucher and card leave and moves focus there, leaving
                    // cash as it was. Only when nothing remains are cash and UnionPay both zeroed.
                    // Example: due 100, voucher 10 and card 60 give UnionPay 30.00.
                    double kf = 0;
                    double.TryParse(KFlab.Text, out kf);
                    double dj = 0;
                    double.TryParse(DJJBox.Text, out dj);
                    double ss = 0;
                    double.TryParse(SSlab.Text, out ss);
                    double yl=0;
                    yl = ss - dj - kf;
                    if (yl > 0)
                    {
                        YLlab.Text = yl.ToString("f");
                        YLlab.Select();
                    }
                    else
                    {
                        XJlab.Text = "0";
                        YLlab.Text = "0";
                        YLlab.Select();
                    }
                    ZLSet();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    // Down clears the card and moves to the voucher box, which is the start of the
                    // bottom-up entry order.
                    KFlab.Text = "0";
                    ZLSet();
                    DJJBox.Select();
                    e.Handled = true;
                }
                else
                    F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
            }
        }

        private void DJJBox_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Starts a fresh split from the voucher box: the other three amounts and the
                // change are zeroed. ZLSet then shows the negative of the part of the due the
                // voucher does not cover, so due 100 with voucher 30 shows change -70.00.
                YLlab.Text = "0";
                XJlab.Text = "0";
                KFlab.Text = "0";
                ZLlab.Text = "0";
                ZLSet();
                DJJBox.SelectAll();
            }
            catch (Exception ex)
            {
            }
        }

        private void DJJBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    ZLSet();
                    BCbut.Select();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Up passes what the voucher leaves upward: to the card, capped at
                    // gmhyclass.cz, when the card box is enabled, otherwise to UnionPay. Example:
                    // due 100, voucher 30 and cz 50 give card 50.00, and the next Up in the card
                    // box gives UnionPay the remaining 20.00. A voucher covering the whole due
                    // zeroes cash, UnionPay and card.
                    double dj = 0;
                    double.TryParse(DJJBox.Text, out dj);
                    double ss = 0;
                    double.TryParse(SSlab.Text, out ss);
                    double yl = 0;
                    yl = ss - dj;
                    if (yl > 0)
                    {
                        if (KFlab.Enabled == false)
                        {
                            YLlab.Text = yl.ToString("f");
                            YLlab.Select();
                        }
                        else
                        {
                            if (gmhyclass.cz > yl)
                            {
                                KFlab.Text = yl.ToString("f");
                            }
                            else
                            {
                                KFlab.Text = gmhyclass.cz.ToString("f");
                            }
                            KFlab.Select();
                        }
                    }
                    else
                    {
                        XJlab.Text = "0";
                        YLlab.Text = "0";
                        KFlab.Text = "0";
                        KFlab.Select();
                    }
                    ZLSet();
                    e.Handled = true;
                }
                else
                    F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
            }
        }


        private void ZLSet()
        {
            try
            {
                // Change is what cash, card and UnionPay bring beyond the part of the due the
                // voucher does not cover; voucher value above the due is never paid back. Example:
                // due 100, voucher 30, cash 50 and card 30 give 50 + 30 + 0 - 70 = 10.00. A
                // voucher of 120 on a due of 100 gives 0.00, not 20. A refund (due below 0) paid
                // out in cash gives 0.00 too.
                double xj = 0;
                double.TryParse(XJlab.Text, out xj);
                double yl = 0;
                double.TryParse(YLlab.Text, out yl);
                double jc = 0;
                double.TryParse(KFlab.Text, out jc);
                double dj = 0;
                double.TryParse(DJJBox.Text, out dj);
                double ss = 0;
                double.TryParse(SSlab.Text, out ss);
                if (dj < ss || ss < 0)
                    ZLlab.Text = (xj + jc + yl - (ss - dj)).ToString("f");
                else
                    ZLlab.Text = (xj + jc + yl).ToString("f");
            }
            catch (Exception ex)
            {
            }
        }

        private void SMBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the remark box refreshes the change and moves to Save. Other keys go
                // through the shortcut handler, whose return value is ignored here.
                if (e.KeyCode == Keys.Enter)
                {
                    ZLSet();
                    BCbut.Select();
                    e.Handled = true;
                }
                else
                    F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
            }
        }

        private void CZcomboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from the
            // finalizer; the base Form then releases its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pos.BCLSDForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.XSYcombo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.SSlab = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.ZLlab = new System.Windows.Forms.Label();
            this.BCbut = new System.Windows.Forms.Button();
            this.SMlabel = new System.Windows.Forms.Label();
            this.XJlab = new System.Windows.Forms.TextBox();
            this.YLlab = new System.Windows.Forms.TextBox();
            this.KFlab = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.DJJBox = new System.Windows.Forms.TextBox();
            this.SMBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(250)));
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.XSYcombo);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(420, 40);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.HDpanel_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            //
            // panel5
            //
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Location = new System.Drawing.Point(398, 5);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(20, 20);
            this.panel5.TabIndex = 0;
            this.panel5.Click += new System.EventHandler(this.Closepanel_Click);
            //
            // XSYcombo
            //
            this.XSYcombo.BackColor = System.Drawing.Color.White;
            this.XSYcombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.XSYcombo.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.XSYcombo.ForeColor = System.Drawing.Color.White;
            this.XSYcombo.FormattingEnabled = true;
            this.XSYcombo.Location = new System.Drawing.Point(84, 8);
            this.XSYcombo.Name = "XSYcombo";
            this.XSYcombo.Size = new System.Drawing.Size(103, 24);
            this.XSYcombo.TabIndex = 16;
            this.XSYcombo.Leave += new System.EventHandler(this.XSYcombo_Leave);
            this.XSYcombo.Enter += new System.EventHandler(this.XSYcombo_Enter);
            this.XSYcombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XSYcombo_KeyDown);
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(6, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "销售员(T)";
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(250)));
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 440);
            this.panel2.TabIndex = 1;
            //
            // panel3
            //
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(250)));
            this.panel3.Location = new System.Drawing.Point(416, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 440);
            this.panel3.TabIndex = 2;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(250)));
            this.panel4.Location = new System.Drawing.Point(0, 456);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(420, 4);
            this.panel4.TabIndex = 3;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("黑体", 30F);
            this.label1.Location = new System.Drawing.Point(81, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 40);
            this.label1.TabIndex = 4;
            this.label1.Text = "实 收:";
            //
            // SSlab
            //
            this.SSlab.AutoSize = true;
            this.SSlab.Font = new System.Drawing.Font("黑体", 30F);
            this.SSlab.Location = new System.Drawing.Point(229, 101);
            this.SSlab.Name = "SSlab";
            this.SSlab.Size = new System.Drawing.Size(77, 40);
            this.SSlab.TabIndex = 5;
            this.SSlab.Text = "0.0";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 20F);
            this.label2.Location = new System.Drawing.Point(80, 158);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 27);
            this.label2.TabIndex = 6;
            this.label2.Text = "交来现金:";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 20F);
            this.label3.Location = new System.Drawing.Point(80, 201);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 27);
            this.label3.TabIndex = 7;
            this.label3.Text = "交来银联:";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 20F);
            this.label4.Location = new System.Drawing.Point(80, 247);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(138, 27);
            this.label4.TabIndex = 8;
            this.label4.Text = "交来卡付:";
            //
            // Cancelbut
            //
            this.Cancelbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Cancelbut.BackgroundImage")));
            this.Cancelbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Cancelbut.FlatAppearance.BorderSize = 0;
            this.Cancelbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancelbut.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.Cancelbut.Location = new System.Drawing.Point(255, 411);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(75, 35);
            this.Cancelbut.TabIndex = 12;
            this.Cancelbut.Text = "取消N";
            this.Cancelbut.UseVisualStyleBackColor = true;
            this.Cancelbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Cancelbut.Click += new System.EventHandler(this.Closepanel_Click);
            this.Cancelbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            this.Cancelbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.Cancelbut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BCbut_KeyDown);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("黑体", 20F);
            this.label5.Location = new System.Drawing.Point(83, 336);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(138, 27);
            this.label5.TabIndex = 13;
            this.label5.Text = "现金找零:";
            //
            // ZLlab
            //
            this.ZLlab.AutoSize = true;
            this.ZLlab.Font = new System.Drawing.Font("黑体", 20F);
            this.ZLlab.Location = new System.Drawing.Point(231, 336);
            this.ZLlab.Name = "ZLlab";
            this.ZLlab.Size = new System.Drawing.Size(54, 27);
            this.ZLlab.TabIndex = 14;
            this.ZLlab.Text = "0.0";
            //
            // BCbut
            //
            this.BCbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BCbut.BackgroundImage")));
            this.BCbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BCbut.FlatAppearance.BorderSize = 0;
            this.BCbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BCbut.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.BCbut.Location = new System.Drawing.Point(86, 411);
            this.BCbut.Name = "BCbut";
            this.BCbut.Size = new System.Drawing.Size(75, 35);
            this.BCbut.TabIndex = 17;
            this.BCbut.Text = "保存Y";
            this.BCbut.UseVisualStyleBackColor = true;
            this.BCbut.MouseLeave += new System.EventHandler(this.BCbut_MouseLeave);
            this.BCbut.Click += new System.EventHandler(this.BCbut_Click);
            this.BCbut.Leave += new System.EventHandler(this.BCbut_MouseLeave);
            this.BCbut.Enter += new System.EventHandler(this.BCbut_MouseEnter);
            this.BCbut.MouseEnter += new System.EventHandler(this.BCbut_MouseEnter);
            this.BCbut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BCbut_KeyDown);
            //
            // SMlabel
            //
            this.SMlabel.AutoSize = true;
            this.SMlabel.BackColor = System.Drawing.Color.Transparent;
            this.SMlabel.Location = new System.Drawing.Point(41, 52);
            this.SMlabel.Name = "SMlabel";
            this.SMlabel.Size = new System.Drawing.Size(41, 12);
            this.SMlabel.TabIndex = 18;
            this.SMlabel.Text = "label8";
            //
            // XJlab
            //
            this.XJlab.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.XJlab.Location = new System.Drawing.Point(215, 158);
            this.XJlab.Name = "XJlab";
            this.XJlab.Size = new System.Drawing.Size(100, 29);
            this.XJlab.TabIndex = 19;
            this.XJlab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XJlab_KeyDown);
            this.XJlab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.XJlab_MouseClick);
            this.XJlab.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            //
            // YLlab
            //
            this.YLlab.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.YLlab.Location = new System.Drawing.Point(215, 199);
            this.YLlab.Name = "YLlab";
            this.YLlab.Size = new System.Drawing.Size(100, 29);
            this.YLlab.TabIndex = 20;
            this.YLlab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.YLlab_KeyDown);
            this.YLlab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.YLlab_MouseClick);
            this.YLlab.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            //
            // KFlab
            //
            this.KFlab.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.KFlab.Location = new System.Drawing.Point(215, 245);
            this.KFlab.Name = "KFlab";
            this.KFlab.Size = new System.Drawing.Size(100, 29);
            this.KFlab.TabIndex = 21;
            this.KFlab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KFlab_KeyDown);
            this.KFlab.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("黑体", 20F);
            this.label6.Location = new System.Drawing.Point(79, 290);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(138, 27);
            this.label6.TabIndex = 22;
            this.label6.Text = "交来代金:";
            //
            // DJJBox
            //
            this.DJJBox.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.DJJBox.Location = new System.Drawing.Point(215, 290);
            this.DJJBox.Name = "DJJBox";
            this.DJJBox.Size = new System.Drawing.Size(100, 29);
            this.DJJBox.TabIndex = 23;
            this.DJJBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DJJBox_KeyDown);
            this.DJJBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DJJBox_MouseDown);
            this.DJJBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            //
            // SMBox
            //
            this.SMBox.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.SMBox.Location = new System.Drawing.Point(84, 373);
            this.SMBox.Name = "SMBox";
            this.SMBox.Size = new System.Drawing.Size(302, 26);
            this.SMBox.TabIndex = 24;
            this.SMBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMBox_KeyDown);
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label8.Location = new System.Drawing.Point(40, 376);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 25;
            this.label8.Text = "备注";
            //
            // label21
            //
            this.label21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label21.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label21.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.label21.Location = new System.Drawing.Point(85, 69);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(260, 16);
            this.label21.TabIndex = 26;
            this.label21.Text = "☀混合收款时请从下向上输入各交来金额";
            //
            // label9
            //
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label9.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.label9.Location = new System.Drawing.Point(85, 85);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(260, 16);
            this.label9.TabIndex = 27;
            this.label9.Text = "☀输入完成后在相应金额框中按回车确认";
            //
            // BCLSDForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 460);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.SMBox);
            this.Controls.Add(this.DJJBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.KFlab);
            this.Controls.Add(this.YLlab);
            this.Controls.Add(this.XJlab);
            this.Controls.Add(this.SMlabel);
            this.Controls.Add(this.BCbut);
            this.Controls.Add(this.ZLlab);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SSlab);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BCLSDForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BCLSDForm";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Red;
            this.Load += new System.EventHandler(this.BCLSDForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    
        
    }
}
