/*
 * Borderless whole-bill discount dialog (整单打折). The caller sets the public amounts before
 * ShowDialog and Load copies them into the boxes. The cashier types the rate (折扣率 %), the
 * reduction (优惠金额) or the amount to pay (实收金额); the other two follow from OriginalAmount. The
 * full reduction (满减) can be ticked when it is enabled and the qualifying spend reaches its
 * threshold, and 抹零 (or Space) rounds the amount to pay by RoundingMethod with the rules of the
 * till's own rounding. Enter or 确定 refuses an amount below MinimumPaidAmount; otherwise it sets
 * use, PaidAmount and DiscountRate and closes. Escape, 取消 and the close mark leave use false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace pos
{
    /// <summary>
    /// A borderless dialog: the caller sets the public fields, calls ShowDialog, and reads use,
    /// PaidAmount and DiscountRate after it returns. Every change made in one box rewrites the
    /// other two boxes through ShowJE.
    /// </summary>
    public class WholeBillDiscountForm : Form
    {
        /// <summary>
        /// These three constants are passed to SendMessage in panel1_MouseDown, so that dragging
        /// the title panel moves the window, which has no border of its own.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// ReleaseCapture gives up the mouse capture that the panel takes on MouseDown, so the move
        /// started by SendMessage can follow the mouse.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        /// <summary>
        /// True only when 确定 accepted the amount; the caller then applies PaidAmount and
        /// DiscountRate to the rows.
        /// </summary>
        public bool use = false;
        /// <summary>
        /// In: the amount now due. Out: the amount to pay after the discount.
        /// </summary>
        public double PaidAmount = 0;
        /// <summary>
        /// In: the current rate as a percent (85 = 85 %). Out: PaidAmount / OriginalAmount as a
        /// fraction (0.85), the factor ZDZKSet multiplies each row by.
        /// </summary>
        public double DiscountRate = 100;
        /// <summary>
        /// OriginalAmount minus the amount now due.
        /// </summary>
        public double ReductionAmount = 0;
        /// <summary>
        /// The list-price total of the rows that are not gifts.
        /// </summary>
        public double OriginalAmount = 0;
        /// <summary>
        /// 满减: ReductionValue comes off once the qualifying spend FullReductionAmount reaches
        /// ReductionSpend, when FullReductionEnabled.
        /// </summary>
        public double ReductionValue = 0;
        /// <summary>
        /// ReductionSpend is the threshold, and FullReductionAmount is the spend compared against
        /// it in Load. Only ReductionValue enters the arithmetic, through MJ.
        /// </summary>
        public double ReductionSpend = 0;
        public double FullReductionAmount = 0;
        public bool FullReductionEnabled = false;
        /// <summary>
        /// 抹零 mode 0-3, the till's MLFF.
        /// </summary>
        public int RoundingMethod = 0;
        /// <summary>
        /// The lowest amount to pay allowed (sum of the rows' minimum prices), 0 for no limit.
        /// </summary>
        public double MinimumPaidAmount = 0;

        /// <summary>
        /// The amount after the rate, before the full reduction comes off.
        /// </summary>
        private double zkje = 0;
        /// <summary>
        /// Set while the boxes are written from code, so their TextChanged handlers do not
        /// recompute.
        /// </summary>
        private bool setting = false;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Label label8;
        private Label Closelab;
        private Label label1;
        private Label YJlab;
        private Label label2;
        private TextBox ZKBox;
        private Label label3;
        private TextBox YHBox;
        private Label label4;
        private TextBox SSBox;
        private CheckBox MJcheck;
        private Button MLbut;
        private Label ZDlab;
        private Label SMlab;
        private Button OKbut;
        private Button Cancelbut;

        /// <summary>
        /// The constructor only builds the controls. Load reads the inputs, so the caller must set
        /// them before ShowDialog.
        /// </summary>
        public WholeBillDiscountForm()
        {
            InitializeComponent();
        }

        private void WholeBillDiscountForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The inputs are set after the constructor, so they are read here.
                use = false;
                // Without this flag, writing ZKBox would fire ZKBox_TextChanged, which would
                // recompute zkje from the rate and overwrite the amounts the caller passed in.
                setting = true;
                YJlab.Text = OriginalAmount.ToString("f");
                ZKBox.Text = DiscountRate.ToString();
                YHBox.Text = ReductionAmount.ToString("f");
                SSBox.Text = PaidAmount.ToString("f");
                setting = false;
                // The full reduction starts unticked, so the amount after the rate equals the
                // amount to pay.
                zkje = PaidAmount;
                MJcheck.Text = "满" + ReductionSpend.ToString("f") + "减" + ReductionValue.ToString("f");
                MJcheck.Checked = false;
                MJcheck.Visible = FullReductionEnabled;
                // With ReductionSpend 100, a spend of 120 enables the box. A spend of 80 leaves it
                // visible but greyed out.
                MJcheck.Enabled = FullReductionEnabled && FullReductionAmount >= ReductionSpend;
                ZDlab.Text = MinimumPaidAmount > 0 ? "最低限价合计:" + MinimumPaidAmount.ToString("f") : null;
                SMlab.Text = null;
                // Focus goes to the rate box with its text selected, so the first digit typed
                // replaces the current rate.
                ZKBox.Select();
                ZKBox.SelectAll();
                this.BringToFront();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Every amount handler relates the two values by ss = zkje - MJ(), so the full reduction
        /// is counted only while the box is ticked.
        /// </summary>
        private double MJ()
        {
            return MJcheck.Checked ? ReductionValue : 0;
        }

        /// <summary>
        /// Writes every box but the one being typed in (from) for the amount to pay ss: the
        /// reduction is OriginalAmount - ss and the rate is zkje / OriginalAmount.
        /// </summary>
        private void ShowJE(double ss, TextBox from)
        {
            // The rate comes from zkje, not from ss, so ticking the full reduction leaves the rate
            // unchanged. For example, with OriginalAmount 200, zkje 180 and ss 170, the boxes show
            // 90, 30.00 and 170.00.
            setting = true;
            // When OriginalAmount is 0 the rate box is not written, because the division would
            // otherwise yield Infinity or NaN.
            if (from != ZKBox && OriginalAmount != 0)
                ZKBox.Text = Math.Round(zkje / OriginalAmount * 100, 2).ToString();
            if (from != YHBox)
                YHBox.Text = Math.Round(OriginalAmount - ss, 2).ToString("f");
            if (from != SSBox)
                SSBox.Text = ss.ToString("f");
            setting = false;
        }

        //输入折扣率
        private void ZKBox_TextChanged(object sender, EventArgs e)
        {
            double zk;
            // A text that does not parse, such as an empty box or a lone "-", changes nothing
            // until it becomes a number.
            if (setting || !double.TryParse(ZKBox.Text, out zk))
                return;
            // The +0.001 lifts halves that binary arithmetic stores just below .xx5. For example,
            // 199.9 × 85 / 100 = 169.915, and adding 0.001 gives 169.916, which rounds to 169.92
            // instead of 169.91.
            zkje = Math.Round(OriginalAmount * zk / 100 + 0.001, 2);
            ShowJE(Math.Round(zkje - MJ(), 2), ZKBox);
        }

        //输入优惠金额
        private void YHBox_TextChanged(object sender, EventArgs e)
        {
            double yh;
            if (setting || !double.TryParse(YHBox.Text, out yh))
                return;
            // With OriginalAmount 200 and a reduction of 30, ss is 170. With a ticked reduction of
            // 10, zkje becomes 180, so the rate box shows 90.
            double ss = Math.Round(OriginalAmount - yh, 2);
            zkje = ss + MJ();
            ShowJE(ss, YHBox);
        }

        //输入实收金额
        private void SSBox_TextChanged(object sender, EventArgs e)
        {
            double ss;
            if (setting || !double.TryParse(SSBox.Text, out ss))
                return;
            zkje = ss + MJ();
            ShowJE(ss, SSBox);
        }

        //满减: the rate stays, the reduction comes off (or back on) the amount to pay
        private void MJcheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Passing ZKBox keeps the rate box as it is. With zkje 180, ticking a
                // ReductionValue of 10 makes the amount to pay 170 and the reduction 30.
                ShowJE(Math.Round(zkje - MJ(), 2), ZKBox);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The till's rounding (CheckoutForm, Space key): mode 0 adds a cent and rounds to tenths,
        /// 1 drops the cents, 2 raises to the next tenth, 3 rounds to a whole amount (up when the
        /// tenths digit is not 0). An amount already rounded stays as it is.
        /// </summary>
        private void MLbut_Click(object sender, EventArgs e)
        {
            try
            {
                double ss;
                if (!double.TryParse(SSBox.Text, out ss))
                    return;
                // nextss starts as ss, so an amount that no branch changes is written back
                // unchanged.
                double nextss = ss;
                if (RoundingMethod == 0 && CheckoutForm.IsDec(ss.ToString(), 0))
                    nextss = Math.Round(ss + 0.01, 1);
                // Mode 1 example: 12.34 - 0.04 = 12.30, which gives 12.3, and 12.38 gives 12.3 as
                // well.
                if (RoundingMethod == 1 && CheckoutForm.IsDec(ss.ToString(), 1))
                    nextss = Math.Round(ss - 0.04, 1, MidpointRounding.AwayFromZero);
                // Mode 2 example: 12.31 + 0.05 = 12.36, which rounds up to 12.4.
                if (RoundingMethod == 2 && CheckoutForm.IsDec(ss.ToString(), 2))
                    nextss = Math.Round(ss + 0.05, 1, MidpointRounding.AwayFromZero);
                if (RoundingMethod == 3)
                {
                    // Math.Ceiling raises 12.3 to 13. Convert.ToInt32 rounds to the nearest whole
                    // number, with ties going to the even one, so 12.5 becomes 12.
                    if (CheckoutForm.IsDec(ss.ToString(), 3))
                        nextss = Math.Ceiling(ss);
                    else
                        nextss = Convert.ToInt32(ss);
                }
                // zkje is rebuilt from the rounded amount, and from is null, so all three boxes
                // are rewritten, the rate included.
                zkje = nextss + MJ();
                ShowJE(nextss, null);
                SSBox.Select();
            }
            catch (Exception ex)
            {
            }
        }

        //确定
        private void OKbut_Click(object sender, EventArgs e)
        {
            try
            {
                double ss;
                if (!double.TryParse(SSBox.Text, out ss))
                {
                    SMlab.Text = "实收金额错误";
                    SSBox.Select();
                    return;
                }
                // With no limit (0), a negative amount is still refused here, because it is below
                // 0.
                if (ss < MinimumPaidAmount)
                {
                    SMlab.Text = "实收金额不能低于最低限价合计" + MinimumPaidAmount.ToString("f");
                    SSBox.Select();
                    SSBox.SelectAll();
                    return;
                }
                PaidAmount = ss;
                // An amount of 170 against an OriginalAmount of 200 yields 0.85. A zero original
                // yields 1.
                DiscountRate = OriginalAmount != 0 ? ss / OriginalAmount : 1;
                // use is set before Close, so the caller sees it once ShowDialog returns.
                use = true;
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void Closepanel_Click(object sender, EventArgs e)
        {
            // The close mark, Cancelbut and Escape all end here, leaving PaidAmount and
            // DiscountRate as the caller set them.
            use = false;
            this.Close();
        }

        /// <summary>
        /// Enter confirms (on a button it presses the button), Space in a box rounds, Escape
        /// cancels.
        /// </summary>
        private void WholeBillDiscountForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the focused control. Return is left alone
            // on a button, so a focused Cancelbut cancels instead of confirming.
            if (e.KeyCode == Keys.Return && !(this.ActiveControl is Button))
            {
                e.Handled = true;
                OKbut_Click(sender, e);
            }
            if (e.KeyCode == Keys.Space && this.ActiveControl is TextBox)
            {
                e.Handled = true;
                // SuppressKeyPress keeps the space from being typed into the box.
                e.SuppressKeyPress = true;
                MLbut_Click(sender, e);
            }
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Closepanel_Click(sender, e);
            }
        }

        /// <summary>
        /// Digits, one decimal point, minus and backspace only.
        /// </summary>
        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox box = (TextBox)sender;
            // Character 8 is backspace. A minus is accepted anywhere in the box, and a misplaced
            // one only fails TryParse in the TextChanged handlers.
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == '-')
                return;
            // A second point is accepted only when the selection being replaced holds the existing
            // one.
            if (e.KeyChar == '.' && (box.Text.IndexOf('.') < 0 || box.SelectedText.IndexOf('.') >= 0))
                return;
            e.Handled = true;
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
            Panel p = (Panel)sender;
            Rectangle rec = p.ClientRectangle;
            // rec2 begins at y=10 and is filled first. rec1 covers the top 15 pixels and is
            // painted over it, so the two gradients overlap between 10 and 15.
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
        /// MouseEnter on all three buttons swaps in the hover image, and OKbut_Leave restores nb1.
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
        /// components is disposed only when it is not null.
        /// </summary>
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
        /// This method wires every handler used above, and it sets KeyPreview, which
        /// WholeBillDiscountForm_KeyDown needs in order to see keys typed in the boxes.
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
            this.YJlab = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ZKBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.YHBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SSBox = new System.Windows.Forms.TextBox();
            this.MJcheck = new System.Windows.Forms.CheckBox();
            this.MLbut = new System.Windows.Forms.Button();
            this.ZDlab = new System.Windows.Forms.Label();
            this.SMlab = new System.Windows.Forms.Label();
            this.OKbut = new System.Windows.Forms.Button();
            this.Cancelbut = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.Closelab);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 30);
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
            this.label8.Text = "整单打折";
            // 
            // Closelab
            // 
            this.Closelab.BackColor = System.Drawing.Color.Transparent;
            this.Closelab.Font = new System.Drawing.Font("黑体", 12F);
            this.Closelab.ForeColor = System.Drawing.Color.White;
            this.Closelab.Location = new System.Drawing.Point(335, 3);
            this.Closelab.Name = "Closelab";
            this.Closelab.Size = new System.Drawing.Size(20, 20);
            this.Closelab.Text = "×";
            this.Closelab.Click += new System.EventHandler(this.Closepanel_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 320);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel3.Location = new System.Drawing.Point(356, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(4, 320);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(128, 128, 250);
            this.panel4.Location = new System.Drawing.Point(0, 346);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(360, 4);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("黑体", 14F);
            this.label1.Location = new System.Drawing.Point(40, 50);
            this.label1.Name = "label1";
            this.label1.Text = "原价合计:";
            // 
            // YJlab
            // 
            this.YJlab.AutoSize = true;
            this.YJlab.Font = new System.Drawing.Font("黑体", 14F);
            this.YJlab.Location = new System.Drawing.Point(170, 50);
            this.YJlab.Name = "YJlab";
            this.YJlab.Text = "0.00";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 14F);
            this.label2.Location = new System.Drawing.Point(40, 92);
            this.label2.Name = "label2";
            this.label2.Text = "折扣率(%):";
            // 
            // ZKBox
            // 
            this.ZKBox.Font = new System.Drawing.Font("黑体", 14.25F);
            this.ZKBox.Location = new System.Drawing.Point(170, 88);
            this.ZKBox.Name = "ZKBox";
            this.ZKBox.Size = new System.Drawing.Size(120, 29);
            this.ZKBox.TabIndex = 1;
            this.ZKBox.TextChanged += new System.EventHandler(this.ZKBox_TextChanged);
            this.ZKBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 14F);
            this.label3.Location = new System.Drawing.Point(40, 134);
            this.label3.Name = "label3";
            this.label3.Text = "优惠金额:";
            // 
            // YHBox
            // 
            this.YHBox.Font = new System.Drawing.Font("黑体", 14.25F);
            this.YHBox.Location = new System.Drawing.Point(170, 130);
            this.YHBox.Name = "YHBox";
            this.YHBox.Size = new System.Drawing.Size(120, 29);
            this.YHBox.TabIndex = 2;
            this.YHBox.TextChanged += new System.EventHandler(this.YHBox_TextChanged);
            this.YHBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("黑体", 14F);
            this.label4.Location = new System.Drawing.Point(40, 176);
            this.label4.Name = "label4";
            this.label4.Text = "实收金额:";
            // 
            // SSBox
            // 
            this.SSBox.Font = new System.Drawing.Font("黑体", 14.25F);
            this.SSBox.Location = new System.Drawing.Point(170, 172);
            this.SSBox.Name = "SSBox";
            this.SSBox.Size = new System.Drawing.Size(120, 29);
            this.SSBox.TabIndex = 3;
            this.SSBox.TextChanged += new System.EventHandler(this.SSBox_TextChanged);
            this.SSBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box_KeyPress);
            // 
            // MJcheck
            // 
            this.MJcheck.AutoSize = true;
            this.MJcheck.Font = new System.Drawing.Font("黑体", 10.5F);
            this.MJcheck.Location = new System.Drawing.Point(44, 216);
            this.MJcheck.Name = "MJcheck";
            this.MJcheck.TabIndex = 4;
            this.MJcheck.Text = "满减";
            this.MJcheck.CheckedChanged += new System.EventHandler(this.MJcheck_CheckedChanged);
            // 
            // MLbut
            // 
            this.MLbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.MLbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.MLbut.FlatAppearance.BorderSize = 0;
            this.MLbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MLbut.Location = new System.Drawing.Point(215, 212);
            this.MLbut.Name = "MLbut";
            this.MLbut.Size = new System.Drawing.Size(75, 25);
            this.MLbut.TabIndex = 5;
            this.MLbut.Text = "抹零Space";
            this.MLbut.Click += new System.EventHandler(this.MLbut_Click);
            this.MLbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.MLbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // ZDlab
            // 
            this.ZDlab.AutoSize = true;
            this.ZDlab.Location = new System.Drawing.Point(44, 250);
            this.ZDlab.Name = "ZDlab";
            // 
            // SMlab
            // 
            this.SMlab.AutoSize = true;
            this.SMlab.ForeColor = System.Drawing.Color.Red;
            this.SMlab.Location = new System.Drawing.Point(44, 272);
            this.SMlab.Name = "SMlab";
            // 
            // OKbut
            // 
            this.OKbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.OKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OKbut.FlatAppearance.BorderSize = 0;
            this.OKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKbut.Font = new System.Drawing.Font("黑体", 12F);
            this.OKbut.Location = new System.Drawing.Point(70, 300);
            this.OKbut.Name = "OKbut";
            this.OKbut.Size = new System.Drawing.Size(90, 32);
            this.OKbut.TabIndex = 6;
            this.OKbut.Text = "确定Enter";
            this.OKbut.Click += new System.EventHandler(this.OKbut_Click);
            this.OKbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.OKbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // Cancelbut
            // 
            this.Cancelbut.BackgroundImage = global::pos.Properties.Resources.nb1;
            this.Cancelbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Cancelbut.FlatAppearance.BorderSize = 0;
            this.Cancelbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancelbut.Font = new System.Drawing.Font("黑体", 12F);
            this.Cancelbut.Location = new System.Drawing.Point(200, 300);
            this.Cancelbut.Name = "Cancelbut";
            this.Cancelbut.Size = new System.Drawing.Size(90, 32);
            this.Cancelbut.TabIndex = 7;
            this.Cancelbut.Text = "取消Esc";
            this.Cancelbut.Click += new System.EventHandler(this.Closepanel_Click);
            this.Cancelbut.MouseEnter += new System.EventHandler(this.OKbut_Enter);
            this.Cancelbut.MouseLeave += new System.EventHandler(this.OKbut_Leave);
            // 
            // WholeBillDiscountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 350);
            this.Controls.Add(this.Cancelbut);
            this.Controls.Add(this.OKbut);
            this.Controls.Add(this.SMlab);
            this.Controls.Add(this.ZDlab);
            this.Controls.Add(this.MLbut);
            this.Controls.Add(this.MJcheck);
            this.Controls.Add(this.SSBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.YHBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ZKBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.YJlab);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "WholeBillDiscountForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WholeBillDiscountForm";
            this.Load += new System.EventHandler(this.WholeBillDiscountForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WholeBillDiscountForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
