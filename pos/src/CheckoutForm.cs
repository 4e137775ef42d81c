/*
 * Drives a cashier checkout screen built around PosSpDataGrid, which is bound to the bill table
 * that postdatalibclass.GetCurrentTB returns; IniGridViewHead fixes the column order. Key handlers
 * on the barcode and member boxes add rows and attach members, and they send function keys and
 * buttons through F1_F12Handle. After each change FrshSSYJCon recomputes the totals labels.
 * Checkout goes through MLBC_KeyDown, the shared BCLSDForm dialog and SettlePayment, then fills
 * and prints the receipt, and IniLSDForControl opens a new bill number. Settings come from
 * SetTable at start and after the settings dialog, and scanner text reaches the form through
 * DefWndProc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.IO.Ports;
using TordaVik;
namespace pos
{
    /// <summary>
    /// ent and bclsdform are static, so every CheckoutForm shares the single settle dialog that
    /// pos_Load creates and the single event that SettlePayment signals.
    /// </summary>
    public class CheckoutForm : Form
    {
        #region win32 API
        /// <summary>
        /// Captionpanel_MouseDown calls ReleaseCapture and then SendMessage so that a drag on the
        /// custom caption panels becomes a normal window move handled by Windows.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        /// <summary>
        /// PostMessage queues a message instead of delivering it at once. DefWndProc uses it to
        /// replay Enter into SPTMBox or HYKHBox, so their KeyDown handlers run after the current
        /// message has finished.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        /// <summary>
        /// WM_SYSCOMMAND carrying SC_MOVE + HTCAPTION as its parameter is the message that starts
        /// the system move loop for this borderless window.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// button1_Click and DefWndProc send WM_KEYDOWN with key code 13 to the text boxes to act
        /// as a pressed Enter key.
        /// </summary>
        public const int WM_KEYDOWN = 0X0100;


        /// <summary>
        /// The constructor installs the hook with true, this thread's id and this window's handle.
        /// Closepanel_MouseClick removes it with false before the application exits.
        /// </summary>
        [DllImport("09KeyHookLib.dll", EntryPoint = "SetKeyHook")]
        public static extern bool SetKeyHook(bool bInstall, int dwThreadId, IntPtr hWndCaller);//钩取键盘
        /// <summary>
        /// PrintXPGrap divides the returned value by 10 to get printheight. PrintPage then divides
        /// printheight by the measured row height to get the number of rows per page.
        /// </summary>
        [DllImport("PnDev.dll", EntryPoint = "GetPrintHeight")]
        public static extern int GetPrintHeight(string pn);//获取打印机打印高度


        #endregion
        /// <summary>
        /// Holds the bill state the whole form works on: the table the grid binds to, TBState, the
        /// receipt values in xpstruct, and the insert, save and clear calls. pos_Load assigns its
        /// con before any of these run.
        /// </summary>
        public TordaVik.PosQtDataLibClass postdatalibclass = new PosQtDataLibClass();
        private Cashier sz = new Cashier();
        /// <summary>
        /// pos_Load passes its con to postdatalibclass and gmhyclass. Closepanel_MouseClick closes
        /// it just before Application.Exit.
        /// </summary>
        public DataBase database = new DataBase();
        #region 会员
        /// <summary>
        /// The current member. iniHY reloads it by card text or by id, and its hyid, hyzk, cz, jf
        /// and hykh feed the inserts, the repricing, the member labels and the receipt.
        /// </summary>
        private GMHYClass gmhyclass = new GMHYClass();
        #endregion
        #region 客显
        /// <summary>
        /// DefWndProc compares this with the start of a scanned code. A scan is sent to the member
        /// box only when this is non-null and the code is longer than it.
        /// </summary>
        private string HYBS = null;
        private string jk = null;
        private string pt = null;
        /// <summary>
        /// True when the KX setting is 1. ViewKX and drawer mode 1 check it before they use cdplay.
        /// </summary>
        private bool ykx = false;
        /// <summary>
        /// IsKX creates this from the port and rate settings, and it creates a new one each time
        /// the settings are reloaded.
        /// </summary>
        private CustomerDisplay cdplay = null;
        #endregion
        #region 小票
        /// <summary>
        /// IsQX sets this from YQX. KQX returns at once while it is false.
        /// </summary>
        private bool yqx = false;
        /// <summary>
        /// Chooses how KQX sends the drawer command: 1 through the pole display, 2 as raw bytes to
        /// the receipt printer, 3 by starting qxzl as a program. 0 turns it off.
        /// </summary>
        private int qxwz = 0;
        /// <summary>
        /// The drawer command read from QXZL as comma-separated pieces. In modes 1 and 2 the
        /// numeric pieces become characters; in mode 3 the whole text is the program to start.
        /// </summary>
        private string qxzl = null;
        /// <summary>
        /// A null value turns off every print path, because PrintXP and PrintXPGrap return false at
        /// once. GetPrintName sets it from PR and maps the setting's no-printer text to null.
        /// </summary>
        private string printname = null;

        #endregion
        Thread th = null;
        Thread bcth = null;
        /// <summary>
        /// Read from the Toolip setting. The MouseEnter handlers set help tooltips only while this
        /// is true.
        /// </summary>
        Boolean mousehelp = false;//提示
        /// <summary>
        /// F8 sets it. While it is set, new rows go through InsertHHToQTTempTB instead of
        /// InsertQDLSTable, and SettlePayment takes its return branch. IniLSDForControl clears it,
        /// and so does FrshSSYJCon when the grid becomes empty.
        /// </summary>
        private bool thop = false;  //是否退换货操作
        /// <summary>
        /// The qtls_id from the return dialog, passed to THtoSPQTXSAndCKTable. F8 stores it only
        /// when the returned items produced grid rows.
        /// </summary>
        private int thdh_id = 0;
        /// <summary>
        /// Cleared when the NJDJ setting is 1. While true, the whole-bill discount dialog gets a
        /// minimum paid amount built from each row's zdlsj, and the grid and the mobile-order
        /// inserts also receive the flag.
        /// </summary>
        private bool yzdj = true;
        #region 库存检查
        /// <summary>
        /// pos_Load loads this from zocekc. When true, an item whose GetKC stock is 0 or less is
        /// refused when scanned, when found by F12 outside return mode, and when it comes from a
        /// mobile order.
        /// </summary>
        private bool kccheck = false;
        #endregion
        #region 抹零
        /// <summary>
        /// The rounding mode, 0 to 3, read from MLFF by IsML and IsZJML. MLBC_KeyDown picks its
        /// rule by this value, and pos_Load copies it into postdatalibclass.MLFF.
        /// </summary>
        private int mlff = 0;
        #endregion

        #region 结账

        /// <summary>
        /// Set by SettlePayment whether saving succeeds or throws, and by the checkout catch.
        /// MLBC_KeyDown resets it after a completed checkout. Because it is static, every form
        /// instance shares it.
        /// </summary>
        private static ManualResetEvent ent = new ManualResetEvent(false);
        /// <summary>
        /// pos_Load builds this once and each checkout reuses it, so MLBC_KeyDown must reset its
        /// amount fields before every ShowDialog.
        /// </summary>
        private static BCLSDForm bclsdform = null;
        #endregion

        #region 打印小票

        /// <summary>
        /// IsQKLS sets this from the QKLS setting.
        /// </summary>
        private bool bllsd = true;
        #region 文字打印
        /// <summary>
        /// PrintXPGrap zeroes these paging fields before each job, and the first PrintPage or
        /// PrintPageOfNo call fills them. One PrintDocument prints all pages through repeated event
        /// calls, so the values must survive between those calls.
        /// </summary>
        int bzcurpage = 0;//文字打印当前页
        int bzintPage = 0;//文字打印总页数
        int bzrowofpage = 0;//文字打印每页行数
        int printheight = 0;//打印机可打印区域高度
        int rowheight = 0;//行高
        int BZTBrowcount = 0;//记录文字打印当前行
        #endregion
        #region 图形打印
        /// <summary>
        /// Column x positions for the receipt body, set while DrawPageOfPT draws the first-page
        /// headings. Each is a base offset plus the number of spaces around the configured heading
        /// text.
        /// </summary>
        int mcpoint = 0;//名称x轴距离
        int slpoint = 0;//数量x轴距离
        int jgpoint = 0;
        int xjpoint = 0;
        /// <summary>
        /// Counts up across pages, so each page continues from the row where the previous page
        /// stopped. PrintXPGrap resets it to 0.
        /// </summary>
        int printfindrow = 0;//当前正在打印的行
        #endregion
        #endregion

        #region 打印小票无密度
        /// <summary>
        /// Named values for the XML layout print. Each checkout fills them, and DrawXPOfNo looks
        /// them up by the name in each node's second child. A reprint with F4 uses whatever the
        /// last checkout left here.
        /// </summary>
        Dictionary<string, string> xpvaluedict = new Dictionary<string, string>();
        #endregion

        /// <summary>
        /// The current bill number from GetLsh. IniLSDForControl replaces it, so any code that must
        /// carry the finished bill's number has to read it before that call.
        /// </summary>
        private string lsdh = null;
        #region 手机订单
        /// <summary>
        /// Id of the mobile order loaded by button2_Click. A nonzero value at checkout means the
        /// order gets the bill number written back.
        /// </summary>
        private int sjdd_id = 0;
        /// <summary>
        /// Salesperson id and name taken from the mobile order and handed to the settle dialog.
        /// They are reset together with sjdd_id on every new bill.
        /// </summary>
        private int sjxsy_id = 0;
        private string xsymc = null;
        #endregion
        /// <summary>
        /// InitializeComponent must run first so that the grid exists for IniGridViewHead. The
        /// library callback, the Enter handlers for scanner input and the settings are set up after
        /// it. Reading Handle for SetKeyHook creates the window handle at this point.
        /// </summary>
        public CheckoutForm()
        {
            InitializeComponent();
            // PosMax decides the starting state. Maximising within the working area keeps the
            // taskbar visible around the borderless window.
            if (IsPosMax())
            {
                MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }
            IniGridViewHead();
            PosstatusStrip.BackColor = Color.FromArgb(220, 220, 250);
            // Lets postdatalibclass ask for the totals to be recomputed after it changes rows.
            postdatalibclass.FlashYSZQ = new flashYSAndZQ(FrshSSYJCon);
            // Both boxes report focus to pos_Activated, which stores the box and its current text.
            // DefWndProc later restores that text when a scan lands in the wrong box.
            SPTMBox.Enter += new System.EventHandler(this.pos_Activated);
            HYKHBox.Enter += new System.EventHandler(this.pos_Activated);
            DataGridTS.Text = null;
            postdatalibclass.IsZJML = false;
            HYKHBox.BackColor = Color.FromArgb(250, 250, 255);
            QSpanel.BackColor = Color.FromArgb(240, 240, 240);
            panel7.BackColor = Color.FromArgb(247, 249, 250);
            // These settings are read once here and read again by QTSETbut_Click after the
            // settings dialog closes. Any read that fails leaves the field at its current value.
            GetPrintName(ref printname);
            SetBT();
            IsQKLS();
            IsTMQ();
            IsKX();
            IsQX();
            GetYZDJ();
            mousehelp = IsToolip();
            // AppDomain.GetCurrentThreadId returns the operating-system id of the UI thread, which
            // is the value SetKeyHook receives as dwThreadId.
            int applicationthreadid = AppDomain.GetCurrentThreadId();
            // This hook stays installed until Closepanel_MouseClick removes it; no other path out
            // of the form removes it.
            SetKeyHook(true, applicationthreadid, Handle);
            toolTip1.UseFading = true;
            // ShowAlways follows the tooltip setting, so help tips can also appear while the form
            // is not active.
            toolTip1.ShowAlways = mousehelp;
        }
       

        /// <summary>
        /// Fills printname by reference. A failed read leaves printname unchanged, which can keep a
        /// stale name after settings change.
        /// </summary>
        private void GetPrintName(ref string printname)
        {
            try
            {
                SetTable syvxyc = new SetTable();
                syvxyc.GetHardString("PR", ref printname);
                // Turning the setting's no-printer text into null makes every print call return
                // early.
                if (printname == "没有票据打印机") printname = null;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The Is... readers below share one pattern: a new SetTable, one GetHardValue lookup, 1
        /// meaning on, and false on any exception, so a setting that cannot be read counts as off.
        /// </summary>
        private bool IsPosMax()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int im = 0;
                syvxyc.GetHardValue("PosMax", ref im);
                if (im == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 设置焦点
        /// </summary>
        public void SetFocer()
        {
            // Select, SelectAll and Focus together put the caret in the barcode box with its text
            // selected, so the next scan or typed code replaces it.
            SPTMBox.Select();
            SPTMBox.SelectAll();
            SPTMBox.Focus();
        }
        /// <summary>
        /// Unlike the other readers, this one changes yzdj only when GetHardValue reports success.
        /// A missing NJDJ key therefore keeps the default of true, and a value of 1 turns it off.
        /// </summary>
        private void GetYZDJ()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                // Any value other than 1, including 0, sets yzdj back to true.
                if (syvxyc.GetHardValue("NJDJ", ref iym))
                {
                    if (iym == 1)
                    {
                        yzdj = false;
                    }
                    else
                    {
                        yzdj = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns true only for a zocekc value of 1. pos_Load stores the result in kccheck, and
        /// nothing reloads it afterwards.
        /// </summary>
        private bool IsZoceKC()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("zocekc", ref iym);
                if (iym == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Puts the PosBT setting into the caption label. If the read fails, the designer text
        /// stays.
        /// </summary>
        private void SetBT()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                string bt = null;
                syvxyc.GetHardString("PosBT", ref bt);
                DBTlab.Text = bt;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns true for a TMQ value of 1. The constructor and QTSETbut_Click call it without
        /// using the result.
        /// </summary>
        private bool IsTMQ()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("TMQ", ref iym);
                if (iym == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// The result becomes mousehelp, which the MouseEnter handlers check before setting tooltip
        /// text.
        /// </summary>
        private bool IsToolip()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("Toolip", ref iym);
                if (iym == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 是否开起抹零功能
        /// </summary>
        private bool IsML()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                // Loads mlff before checking the ML switch. Because MLBC_KeyDown calls IsML on
                // every Space press, a changed rounding mode takes effect without a restart.
                syvxyc.GetHardValue("MLFF", ref mlff);
                int ll = 0;
                syvxyc.GetHardValue("ML", ref ll);
                if (ll == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 是否开起整理抹零功能
        /// </summary>
        private bool IsZJML()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                // Loads mlff in the same way as IsML. pos_Load depends on this, since it copies
                // mlff into postdatalibclass.MLFF right after calling this method.
                syvxyc.GetHardValue("MLFF", ref mlff);
                int ll = 0;
                syvxyc.GetHardValue("IsZJML", ref ll);
                if (ll == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 设置清空流水表后打印流水单选项
        /// </summary>
        private void IsQKLS()
        {
            try
            {
                // Sets bllsd from QKLS: 1 gives true, and any other value gives false.
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("QKLS", ref iym);
                if (iym == 1)
                    bllsd = true;
                else bllsd = false;
            }
            catch (Exception ex)
            {
            }
        }
        #region 钱箱与小票机的设置和开启钱箱
        /// <summary>
        /// 开启钱箱
        /// </summary>
        private void KQX()
        {
            try
            {
                // Nothing is sent unless the drawer is on, a command is configured and a mode is
                // chosen.
                if (!yqx || string.IsNullOrEmpty(qxzl) || qxwz == 0) return;
                int Length = 0;
                // Each comma piece that starts with a digit is parsed as a number and becomes one
                // character; other pieces are appended as text. The command "65,B" gives data "AB"
                // with Length 2. An empty piece or a bad number throws, and the catch drops the
                // whole command.
                string[] ys = qxzl.Split(',');
                string data = null;
                for (int i = 0; i < ys.Length; i++)
                {
                    if (char.IsDigit(ys[i], 0))
                    {
                        data += ((char)(Convert.ToUInt32(ys[i]))).ToString();
                    }
                    else
                    {
                        data += ys[i];
                    }
                    Length++;
                }
                // In mode 1 the command goes through the pole display, so it also needs ykx on and
                // cdplay created.
                if (qxwz == 1)
                {
                    if (!ykx || cdplay == null) return;
                    cdplay.KQX(data);
                   
                }
                if (qxwz == 2)
                {
                    if (string.IsNullOrEmpty(printname)) return;
                    // Latin-1 (code page 28591) gives each character 0-255 as the byte of the
                    // same value. The array is pinned so its address stays valid while
                    // SendBytesToPrinter reads all its bytes.
                    byte[] send = Encoding.GetEncoding(28591).GetBytes(data);
                    GCHandle hand = GCHandle.Alloc(send, GCHandleType.Pinned);
                    IntPtr ptr = hand.AddrOfPinnedObject();
                    RawPrinterHelper.SendBytesToPrinter(printname, ptr, send.Length);    
                }
                if (qxwz == 3)
                {
                    // Mode 3 ignores the split pieces and starts the whole qxzl text as a process.
                    ProcessStartInfo startInfo = new ProcessStartInfo(qxzl);
                    Process pro = new Process();
                    pro.StartInfo = startInfo;
                    pro.Start(); 
                }
            }
            catch (Exception e1)
            {
            }
        }
        /// <summary>
        /// 是否开启钱箱
        /// </summary>
        private void IsQX()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("YQX", ref iym);
                if (iym == 1)
                    yqx = true;
                else yqx = false;
                // The mode and the command are loaded only while the drawer is on. Turning it off
                // clears both, and KQX then returns early.
                if (yqx)
                {
                    syvxyc.GetHardValue("QX", ref qxwz);
                    syvxyc.GetHardString("QXZL", ref qxzl);

                }
                else
                {
                    qxwz = 0;
                    qxzl = null;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 客显的开启设置以及对客显的操作
        /// <summary>
        /// 是否开启客显
        /// </summary>
        private bool IsKX()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("KX", ref iym);
                if (iym == 1)
                    ykx = true;
                else ykx = false;
                if (ykx)
                {
                    syvxyc.GetHardString("KXJK", ref jk);
                    syvxyc.GetHardString("KXPT", ref pt);
                    // KXPT is converted to the integer rate passed to CustomerDisplay. A
                    // non-numeric value throws before the display is created, and IsKX returns
                    // false.
                    int btl = Convert.ToInt32(pt);
                    // Opens the display on the KXJK port with one stop bit and 8 data bits.
                    cdplay = new TordaVik.CustomerDisplay(jk, btl, StopBits.One, 8);
                }
                else
                {
                    jk = null;
                    pt = null;
                }
                return ykx;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 查看客显
        /// </summary>
        private void ViewKX(string ys)
        {
            try
            {
                // Displays text only when the pole display is on. FrshSSYJCon calls this with the
                // paid total after every refresh.
                if (ykx)
                {
                    cdplay.DisplayData(ys);
                }
            }
            catch (Exception ex)
            {
                // Any display failure is shown as a message box instead of being thrown to the
                // caller.
                MessageBox.Show("客显错误！请检查串口设置", "系统提示");
            }
        }
        #endregion
        #region 小票的设置以及对小票的打印操作
        private bool IsXP()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("XP", ref iym);
                if (iym == 1)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private bool IsTP()
        {
            try
            {
                SetTable syvxyc = new SetTable();
                int iym = 0;
                syvxyc.GetHardValue("Temp", ref iym);
                // Inverted compared with the other readers: a Temp value of 0 returns true, which
                // makes PrintXPGrap use the XML layout printer PrintPageOfNo.
                if (iym == 0)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion


        //F1-F12处理
        public bool F1_F12Handle(Keys keycode)
        {
            try
            {
                // re stays true for every key handled here. The default case sets it to false, so
                // callers leave e.Handled false and the key reaches the box.
                bool re = true;
                switch (keycode)
                {
                    case Keys.Add:
                        KQX();//开启钱箱
                        SetFocer();
                        break;
                    case Keys.Delete:
                        // TBState 2 blocks changes with a message. Delete, the Divide discount and
                        // F7 all check it before they touch the rows.
                        if (postdatalibclass.TBState == 2)
                        {
                            MessageBox.Show("流水已保存,修改请先退货", "提示");
                        }
                        else
                        {
                            // Deletes the current row's bound row, as RemoveAt on a bound grid does
                            // on .NET; the table's RowDeleted handler refreshes the totals.
                            ((DataRowView)PosSpDataGrid.Rows[PosSpDataGrid.CurrentCell.RowIndex].DataBoundItem).Delete();
                            SetFocer();
                        }
                         
                        break;
                    case Keys.F1:
                        SPTMBox.Select();
                        SPTMBox.SelectAll();
                        SPTMBox.Focus();
                        break;
                    case Keys.F2:
                        if (!PosSpDataGrid.Enabled)
                        {
                            break;
                        }
                        if (PosSpDataGrid.RowCount > 0)
                        {
                            // Moves the current cell to column 5, the zk column, on the current
                            // row, so editing starts at the discount.
                            PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[PosSpDataGrid.CurrentCell.RowIndex].Cells[5];
                            PosSpDataGrid.Select();
                        }
                        break;
                    case Keys.F3:
                        HYKHBox.Select();
                        break;
                    case Keys.Divide:      //整单打折
                        if (postdatalibclass.TBState == 2)
                        {
                            MessageBox.Show("流水已保存,修改请先退货", "提示");
                        }
                        else
                        {
                            // zk starts as the paid-to-original ratio in percent. Paid 85 of 100
                            // gives Math.Round(0.85, 2) * 100 = 85, and an original total of 0
                            // leaves it at 100.
                            double ss = Convert.ToDouble(SSlab.Text);
                            double yj = Convert.ToDouble(YJlab.Text);
                            double zk = 100;
                            if (yj != 0)
                            {
                                zk = Math.Round(ss / yj, 2) * 100;
                            }
                            WholeBillDiscountForm zdzk = new WholeBillDiscountForm();
                            zdzk.PaidAmount = ss;
                            zdzk.DiscountRate = zk;
                            zdzk.ReductionAmount = yj - ss;
                            zdzk.OriginalAmount = yj;
                            double jmxf = 0;//计免起始消费
                            double jmj = 0;//减免金额
                            double mjje = 0;
                            // GetMJSZ fills three amounts by reference and returns a flag. The
                            // dialog receives these as its reduction values and
                            // FullReductionEnabled.
                            bool ihv = postdatalibclass.GetMJSZ(ref jmxf, ref jmj, ref mjje);
                            zdzk.ReductionValue = jmj;
                            zdzk.ReductionSpend = jmxf;
                            zdzk.FullReductionAmount = mjje;
                            zdzk.FullReductionEnabled = ihv;
                            // The dialog also receives the current rounding mode mlff.
                            zdzk.RoundingMethod = mlff;
                            double zdzms = 0;
                            // With yzdj on, MinimumPaidAmount is the sum over rows whose zp_id is
                            // 0 of round(spsl × zdlsj + 0.001, 2). For example, quantity 2 at
                            // zdlsj 45.5 adds 91.00. With yzdj off the minimum stays 0.
                            if (yzdj)
                            {
                                for (int i = 0; i < PosSpDataGrid.RowCount; i++)
                                {
                                    if (Convert.ToInt32(PosSpDataGrid.Rows[i].Cells[12].FormattedValue.ToString()) != 0)
                                    {
                                        continue;
                                    }
                                    else zdzms += Math.Round((Convert.ToDouble(PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString()) * Convert.ToDouble(PosSpDataGrid.Rows[i].Cells[11].FormattedValue.ToString()) + 0.001), 2);
                                }
                            }
                            zdzk.MinimumPaidAmount = zdzms;
                            zdzk.ShowDialog();
                            if (zdzk.use == false)
                            {
                                break;
                            }
                            // ZDZKSet rewrites each row amount from the dialog's paid amount and
                            // rate. FrshSSYJCon then reads the new amounts back into the totals
                            // and the pole display.
                            ZDZKSet(zdzk.PaidAmount, zdzk.DiscountRate);
                            FrshSSYJCon();
                            SetFocer();
                        }
                        break;
                    case Keys.F8:    //退换货
                        // After a confirmed return, the bill is restarted and the member comes
                        // from the return dialog. Each id in ckid is then copied into the temp
                        // table under that member, and return mode is switched on.
                        THHForm thhform = new THHForm(postdatalibclass.con);
                        thhform.ShowDialog();
                        if (thhform.ok)
                        {
                            IniLSDForControl();
                            gmhyclass.iniHY(null, thhform.hy_id, null);
                            SetHYCon();
                            // InsterTHToQTTempTB receives a null bill number, the current member
                            // id and sz.order for each returned item.
                            for (int i = 0; i < thhform.ckid.Length; i++)
                            {
                                postdatalibclass.InsterTHToQTTempTB(thhform.ckid[i], null, gmhyclass.hyid, sz.order);
                            }
                            // For a return bill that has rows, the discount button stays off and
                            // thdh_id keeps the dialog's qtls_id for SettlePayment.
                            if (PosSpDataGrid.Rows.Count > 0)
                            {
                                thdh_id = thhform.qtls_id;
                                ZDZKbut.Enabled = false;
                            }
                            // thop is set even when no returned item produced a row. The warning
                            // text explains the sign convention for quantities.
                            thop = true;

                            DataGridTS.Text = "注意:当前为退换货操作！还回商品数量为负值!换出商品数量为正值!\r如换货请先输入还回商品(数量为负)，再输入换出商品(数量为正)!";
                        }
                        SetFocer();
                        break;
                    case Keys.F7://挂单
                        if (postdatalibclass.TBState == 2)
                        {
                            MessageBox.Show("流水已保存,修改请先退货", "提示");
                        }
                        else
                        {
                            // When GetTBCount returns null, the current bill is held with
                            // SaveQTLS(lsdh) and a new one starts. Any other value is passed to
                            // GetCurrentTB, then DelQTLSTB runs, and the member is reloaded from
                            // GetTBHYId.
                            string gdid = postdatalibclass.GetTBCount();
                            if (gdid == null)//正常销售
                            {
                                postdatalibclass.SaveQTLS(lsdh);
                                IniLSDForControl();
                                gmhyclass.iniHY(null, 0, null);
                                SetHYCon();
                                DataGridTS.Text = "挂单完成!";
                            }
                            else
                            {
                                IniLSDForControl();
                                gmhyclass.iniHY(null, 0, null);
                                SetHYCon();
                                // This runs after IniLSDForControl, which has already replaced
                                // lsdh and rebound the grid.
                                postdatalibclass.GetCurrentTB(gdid);
                                postdatalibclass.DelQTLSTB();
                                // The member id is read after DelQTLSTB, so the member is taken
                                // from the state that GetCurrentTB(gdid) loaded.
                                int hyid2 = postdatalibclass.GetTBHYId();
                                gmhyclass.iniHY(null, hyid2, null);
                                SetHYCon();
                            }
                            FrshSSYJCon();
                            SetFocer();
                        }
                        break;
                    case Keys.F4: //补打小票
                        // PrintXPGrap draws row text and totals from the receipt data in
                        // postdatalibclass, which the last checkout filled.
                        PrintXPGrap();
                        SetFocer();
                        break;
                    case Keys.F12://查询单品
                        ProductSearchForm czform = new ProductSearchForm(postdatalibclass.con);
                        czform.ShowDialog();
                        if (czform.newspzlid != 0)
                        {
                            // A saved bill (TBState 2) is closed and a new one opened before the
                            // found item is added.
                            if (postdatalibclass.TBState == 2)
                            {
                                IniLSDForControl();
                                gmhyclass.iniHY(null, 0, null);
                                SetHYCon();
                            }
                            int ret;
                            if (!thop)
                            {
                                // On this path the stock check runs only outside return mode. A
                                // stock count of 0 or less refuses the item.
                                if (kccheck)
                                {
                                    if (postdatalibclass.GetKC(czform.newspzlid) <= 0)
                                    {
                                        MessageBox.Show("此商品库存为0，禁止销售！");
                                        SetFocer();
                                        break;
                                    }
                                }
                                ret = 0;
                                // Items marked iszp go through InsertZP_QDLSTB with the dialog's
                                // zpid and return without moving the selection. Other items get
                                // the member discount and a balance flag of cz > 0.
                                if (!czform.iszp)
                                    ret = postdatalibclass.InsertQDLSTable(czform.newspzlid, gmhyclass.hyid, 1, null, sz.order, gmhyclass.hyzk, (gmhyclass.cz > 0));
                                else
                                {
                                    ret = postdatalibclass.InsertZP_QDLSTB(czform.newspzlid, gmhyclass.hyid, 1, null, sz.order, czform.zpid);
                                    SetFocer();
                                    break;
                                }
                                // The insert methods return a 1-based row position, so ret - 1 is
                                // the grid index. The current column is kept, or column 5 is used
                                // when no cell is current.
                                PosSpDataGrid.Rows[ret - 1].Selected = true;
                                if (PosSpDataGrid.CurrentCell != null)
                                    PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[PosSpDataGrid.CurrentCell.ColumnIndex];
                                else PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[5];
                            }
                            else
                            {
                                // In return mode the item goes through InsertHHToQTTempTB with the
                                // same member arguments and no stock check.
                                ret = postdatalibclass.InsertHHToQTTempTB(czform.newspzlid, gmhyclass.hyid, 1, null, sz.order, gmhyclass.hyzk, (gmhyclass.cz > 0));
                                PosSpDataGrid.Rows[ret - 1].Selected = true;
                                if (PosSpDataGrid.CurrentCell != null)
                                    PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[PosSpDataGrid.CurrentCell.ColumnIndex];
                                else PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[5];
                                DataGridTS.Text = "注意:换货出库商品请将数量改为正值!";
                            }
                        }
                        SetFocer();
                        break;
                    case Keys.F5://重新开始
                        // With TBState 1 the rows are cleared in place and lsdh is kept. Otherwise
                        // IniLSDForControl also creates a new bill number. Both paths clear the
                        // mobile-order fields and the member.
                        if (postdatalibclass.TBState == 1)
                        {
                            sjdd_id = 0;
                            xsymc = null;
                            sjxsy_id = 0;
                            postdatalibclass.ClearQTLSTable();
                            gmhyclass.iniHY(null, 0, null);
                            SetHYCon();
                            DataGridTS.Text = null;
                        }
                        else
                        {
                            // Unlike the TBState 1 branch, this path also turns return mode off
                            // and re-enables the discount button.
                            IniLSDForControl();
                            gmhyclass.iniHY(null, 0, null);
                            SetHYCon();
                            DataGridTS.Text = null;
                        }
                        SetFocer();
                        break;
                    default:
                        re = false;
                        break;
                }
                return re;
            }
            catch (Exception ex)
            {
                // Any exception is reported and true is returned, so the key counts as handled and
                // does not reach the box.
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
                return true;
            }
        }
        /// <summary>
        /// ssyj控件
        /// </summary>
        private void FrshSSYJCon()
        {
            try
            {
                // yj, ss and sl are rebuilt from the grid on every call. Nothing carries over from
                // the labels, so the labels are always derived from the rows.
                double yj = 0;
                double ss = 0;
                double sl = 0;
                for (int i = 0; i < PosSpDataGrid.RowCount; i++)
                {
                    // A row with a nonzero zp_id adds only its spsl quantity to sl, and nothing to
                    // the money totals.
                    if (Convert.ToInt32(PosSpDataGrid.Rows[i].Cells[12].FormattedValue.ToString()) != 0)
                    {
                        double dl = 0;
                        // TryParse leaves 0 for a blank or non-numeric cell, so a half-edited cell
                        // counts as nothing instead of stopping the refresh.
                        Double.TryParse(PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString(), out dl);
                        sl += dl;
                    }
                    else
                    {
                        double qsl = 0;
                        Double.TryParse(PosSpDataGrid.Rows[i].Cells[4].FormattedValue.ToString(), out qsl);
                        double qdl = 0;
                        Double.TryParse(PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString(), out qdl);
                        // Adds round(spsl × SPLSJ + 0.001, 2) to yj. The 0.001 pushes an exact
                        // half past Math.Round's round-to-even default: 2.125 becomes 2.13 instead
                        // of 2.12. Three pieces at 19.99 add 59.97.
                        yj += Math.Round((qdl * qsl + 0.001), 2);
                        double qss = 0;
                        Double.TryParse(PosSpDataGrid.Rows[i].Cells[8].FormattedValue.ToString(), out qss);
                        ss += qss;
                        sl += qdl;
                    }
                }
                // The money labels use two decimals. The quantity label uses the plain number, so
                // 2.5 pieces shows as 2.5.
                YJlab.Text = yj.ToString("f");
                SSlab.Text = ss.ToString("f");
                JSlab.Text = sl.ToString();
                // An empty grid clears the stock label. In return mode it also ends return mode by
                // opening a new bill and dropping the member.
                if (PosSpDataGrid.RowCount == 0)
                {
                    SPKCLab.Text = null;
                    if (thop)
                    {
                        IniLSDForControl();
                        gmhyclass.iniHY(null, 0, null);
                        SetHYCon();
                        thop = false;
                    }
                }
                // The formatted paid total goes to the pole display on every refresh.
                ViewKX(SSlab.Text);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 设置员工号
        /// </summary>
        public void SetYGH(string ygh, string szymc, int szyid, int order)
        {
            try
            {
                // These values reach the bill number only on the next GetLsh call, which is why
                // JGbut_Click calls IniLSDForControl right after this.
                sz.EmployeeNo = ygh;
                sz.CashierName = szymc;
                sz.CashierId = szyid;
                sz.order = order;
                sz.PermissionLevel = 1;
            }
            catch (Exception ex)
            {

            }

        }
        //datagrid委托实现
        public void GridHandle(object obj, int index)
        {
            try
            {
                // This is the callback wired to PosSpDataGrid.updataprant. index picks the action:
                // 1 refocuses the barcode box, 2 sets the hint, 3 shows the stock, 4 reprints, 5
                // forwards a key, 7 shows the saved-bill hint, and other values do nothing.
                switch (index)
                {
                    case 1:
                        SPTMBox.Select();
                        SPTMBox.SelectAll();
                        break;
                    case 2:
                        // A non-null obj selects the warning text, worded for returns when thop is
                        // set. A null obj restores the editing help.
                        if (obj != null)
                        {
                            if (thop)
                                DataGridTS.Text = "注意:退货还回商品请将数量改为负值!!";
                            else DataGridTS.Text = "注意:商品有销售提示!";
                        }
                        else
                        {
                            DataGridTS.Text = "按F2键进入单品修改！用↑↓←→键修改数量、售价、折扣、小计";
                        }
                        break;
                    case 3:
                        // Column 10 is the hidden kc column of the current row. A blank value
                        // clears the stock label instead of showing an empty box.
                        if (!string.IsNullOrEmpty(PosSpDataGrid.Rows[PosSpDataGrid.CurrentCell.RowIndex].Cells[10].FormattedValue.ToString()))
                        {
                            SPKCLab.Text = PosSpDataGrid.Rows[PosSpDataGrid.CurrentCell.RowIndex].Cells[10].FormattedValue.ToString();
                        }
                        else
                        {
                            SPKCLab.Text = null;
                        }
                        break;
                    case 4:
                        // Index 4 reprints through the same path as the F4 key.
                        F1_F12Handle(Keys.F4);
                        break;
                    case 5:
                        // obj must be a boxed Keys value. Any other type makes the cast throw, and
                        // the catch ignores it.
                        F1_F12Handle((Keys)obj);
                        break;
                    case 6:
                        break;
                    case 7:
                        DataGridTS.Text = "流水单列表已保存,如需更改请按退货处理";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }
        #region 打印小票
        //打印无密度
        private bool PrintXP()
        {
            try
            {
                // A text-mode receipt. It sends header lines from the settings, then a name line,
                // a code line and a number line for each grid row, then the totals, using
                // SendStringToPrinter and PrintLF.
                if (printname == null) return false;
                string title = null;
                SetTable syvxyc = new SetTable();
                syvxyc.GetHardString("XPBT", ref title);
                // An LPT port name takes a separate route: only the title is written, through
                // LPTControl.
                if (printname == "LPT1" || printname == "LPT2" || printname == "LPT3")
                {
                    LPTControl lpt = new LPTControl();
                    if (!lpt.Open(printname)) return false;
                    lpt.NewRow();
                    lpt.WriteLine(title);
                    lpt.NewRow();
                    lpt.Close();
                    return true;
                }

                // Every line is sent as one string followed by a separate line feed.
                RawPrinterHelper.SendStringToPrinter(printname, title);
                RawPrinterHelper.PrintLF(printname);

                //yuangonghao
                RawPrinterHelper.SendStringToPrinter(printname, "-------------------------------------------");
                RawPrinterHelper.PrintLF(printname);
                string ygh = null;
                syvxyc.GetHardString("YGH", ref ygh);
                ygh += sz.EmployeeNo;
                RawPrinterHelper.SendStringToPrinter(printname, ygh);


                syvxyc.GetHardString("LSD", ref ygh);
                ygh = ygh.PadRight(11);
                ygh = ygh == null ? "" : ygh;
                RawPrinterHelper.SendStringToPrinter(printname, ygh);

                RawPrinterHelper.PrintLF(printname);
                //riqi
                syvxyc.GetHardString("RQ", ref ygh);
                ygh += DateTime.Now.ToShortDateString();
                RawPrinterHelper.PrintLF(printname);

                RawPrinterHelper.SendStringToPrinter(printname, "-------------------------------------------");
                RawPrinterHelper.PrintLF(printname);
                string sps = null;
                syvxyc.GetHardString("SPMC", ref sps);
                // spmclen and the other *len values count the spaces around each configured
                // heading. Each row value is padded on the left by the same count so that it lines
                // up under its heading.
                int spmclen = sps.Length - sps.Trim().Length;
                sps = sps.PadRight(8);
                string spsl = null;
                syvxyc.GetHardString("SPSL", ref spsl);
                int splen = spsl.Length - spsl.Trim().Length;
                spsl = spsl.PadRight(3);
                string spjg = null;
                syvxyc.GetHardString("SPJG", ref spjg);
                int spjglen = spjg.Length - spjg.Trim().Length;
                spjg = spjg.PadRight(3);
                string xj = null;
                syvxyc.GetHardString("XJ", ref xj);
                int xjlen = xj.Length - xj.Trim().Length;
                string spinfo = sps + spsl + spjg + xj;

                RawPrinterHelper.SendStringToPrinter(printname, spinfo);
                RawPrinterHelper.PrintLF(printname);
                // For each grid row, column 1 goes on its own line, then column 0, then the padded
                // number fields after eight spaces.
                for (int i = 0; i < PosSpDataGrid.RowCount; i++)
                {
                    sps = PosSpDataGrid.Rows[i].Cells[1].FormattedValue.ToString();
                    sps = sps.PadLeft(sps.Length + spmclen);
                    sps = sps.PadRight(8);
                    RawPrinterHelper.SendStringToPrinter(printname, sps);
                    RawPrinterHelper.PrintLF(printname);
                    sps = PosSpDataGrid.Rows[i].Cells[0].FormattedValue.ToString();
                    sps = sps.PadLeft(sps.Length + spmclen);
                    sps = sps.PadRight(8);
                    spsl = PosSpDataGrid.Rows[i].Cells[2].FormattedValue.ToString();
                    spsl = spsl.PadLeft(spsl.Length + splen);
                    spsl = spsl.PadRight(3);
                    spjg = PosSpDataGrid.Rows[i].Cells[5].FormattedValue.ToString();
                    // This cell is parsed as a number and reformatted with two decimals. A
                    // non-numeric cell throws, and PrintXP returns false.
                    double jgv = Convert.ToDouble(spjg);

                    spjg = jgv.ToString("f");
                    spjg = spjg.PadLeft(spjg.Length + spjglen);
                    spjg = spjg.PadRight(5);
                    xj = PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString();
                    xj = xj.PadLeft(xj.Length + xjlen);
                    xj = xj.PadRight(3);
                    RawPrinterHelper.SendStringToPrinter(printname, sps);
                    RawPrinterHelper.PrintLF(printname);
                    spinfo = "        " + spsl + spjg + xj;
                    RawPrinterHelper.SendStringToPrinter(printname, spinfo);
                    RawPrinterHelper.PrintLF(printname);
                }
                //yingshou
                RawPrinterHelper.SendStringToPrinter(printname, "-------------------------------------------");
                RawPrinterHelper.PrintLF(printname);
                string yss = null;
                syvxyc.GetHardString("YS", ref yss);
                // The YS label is followed by the yj label text and padded to 10 before the SS
                // label.
                yss += YJlab.Text;
                yss = yss.PadRight(10);
                string sss = null; ;
                syvxyc.GetHardString("SS", ref sss);
                spinfo = yss + sss;
                RawPrinterHelper.SendStringToPrinter(printname, spinfo);
                RawPrinterHelper.PrintLF(printname);
                ///zhaoling
                string zlv = null;
                syvxyc.GetHardString("ZL", ref zlv);
                RawPrinterHelper.SendStringToPrinter(printname, zlv);
                RawPrinterHelper.PrintLF(printname);

                RawPrinterHelper.SendStringToPrinter(printname, "-------------------------------------------");
                RawPrinterHelper.PrintLF(printname);
                syvxyc.GetHardString("BOTTOM", ref zlv);
                RawPrinterHelper.SendStringToPrinter(printname, zlv);
                RawPrinterHelper.PrintLF(printname);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //打印
        private bool PrintXPGrap()
        {
            try
            {
                // The paging fields are reset so that a reprint starts from page 0 and from the
                // first receipt row.
                bzcurpage = 0;//文字打印当前页
                 bzintPage = 0; //文字打印总页数
                 bzrowofpage = 0; //文字打印每页行数
                printheight = 0;//打印机可打印区域高度 
                 rowheight = 0;//行高
                BZTBrowcount = 0;//记录文字打印当前行

                // BZTBrowcount is the row count of the receipt table from xptbCount, and it limits
                // the body loop in DrawPageOfPT.
                BZTBrowcount = postdatalibclass.xptbCount();
                printfindrow = 0;
                if (printname == null) return false;
                 // The printer height comes from the native helper for the configured printer
                 // name.
                 printheight = GetPrintHeight(printname) / 10;
                 PrintDocument pd = new PrintDocument();
                pd.PrinterSettings.PrinterName = printname;
                // IsTP picks the renderer. True attaches PrintPageOfNo, which lays the receipt out
                // from XP.xml; false attaches PrintPage, which draws the fixed layout.
                if (!IsTP())
                    pd.PrintPage += new PrintPageEventHandler(PrintPage);
                else
                    pd.PrintPage += new PrintPageEventHandler(PrintPageOfNo);
                // Print raises the page event once per page. Each handler sets HasMorePages from
                // bzcurpage and bzintPage to request the next page.
                pd.Print();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public void PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;

                // The first call measures the XPBT title at 6 pt in millimetres and sets rowheight
                // to the rounded height plus 1. It then counts pages as (grid rows + 9) divided by
                // rows per page, rounded up. printheight 100 and rowheight 5 give 20 rows per
                // page; 15 grid rows give 24 / 20, so 2 pages.
                if (bzcurpage == 0)
                {
                    SizeF sf = new SizeF();
                    Font font2 = new Font("宋题", 6, FontStyle.Bold);
                    string sb = null;
                    SetTable syvxyc = new SetTable();
                    syvxyc.GetHardString("XPBT", ref sb);
                    g.PageUnit = GraphicsUnit.Millimeter;
                    sf = g.MeasureString(sb, font2);               
                    // Convert.ToInt32 rounds the measured height to the nearest whole number
                    // before adding 1.
                    rowheight = Convert.ToInt32(sf.Height) + 1;
                    bzrowofpage = printheight / rowheight;
                    // If rowheight exceeds printheight, bzrowofpage is 0 and this division throws.
                    // The catch then ends the job with nothing drawn.
                    bzintPage = (PosSpDataGrid.RowCount + 9) / bzrowofpage;
                    if ((PosSpDataGrid.RowCount + 9) % bzrowofpage != 0)
                        bzintPage++;
                }
                // bzcurpage is advanced after drawing, so DrawPageOfPT sees 0 on the first page
                // and bzintPage - 1 on the last.
                DrawPageOfPT(g);
                bzcurpage++;
                if (bzcurpage < bzintPage)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void DrawPageOfPT(Graphics g)
        {
            try
            {
                // Draws one page from the top down, with pt as the pen position moving down by
                // rowheight after each line. The first page adds the header and column headings,
                // and the page where bzcurpage equals bzintPage - 1 adds the totals footer.
                Brush bh = new SolidBrush(Color.Black);
                Point pt = new Point(0, 2);
                Font font = new Font("宋题", 8, FontStyle.Bold);
                // m is the receipt row this page stops before: bzrowofpage rows on from where the
                // previous page stopped.
                int m = printfindrow + bzrowofpage;
                SetTable syvxyc = new SetTable();
                // The header is read fresh from settings for each print, so settings changes show
                // on the next receipt.
                if (bzcurpage == 0)//当为首页时绘制小票头部信息
                {
                    string title = null;
                    syvxyc.GetHardString("XPBT", ref title);
                    g.DrawString(title, font, bh, pt);
                    pt.Y += rowheight;
                    string xpinfo = null;
                    syvxyc.GetHardString("YGH", ref xpinfo);
                    xpinfo += sz.EmployeeNo;
                    g.DrawString(xpinfo, font, bh, pt);
                    pt.Y += rowheight;
                    //
                    syvxyc.GetHardString("LSD", ref xpinfo);
                    xpinfo += postdatalibclass.xpstruct.lsdh;
                    pt.X = 0;
                    g.DrawString(xpinfo, font, bh, pt);
                    pt.Y += rowheight;
                    //
                    pt.X = 0;
                    syvxyc.GetHardString("RQ", ref xpinfo);
                    xpinfo += postdatalibclass.xpstruct.time;
                    g.DrawString(xpinfo, font, bh, pt);
                    pt.Y += rowheight;
                    //
                    pt.X = 0;
                    g.DrawString("----------------------------------------------------------------------------", font, bh, pt);
                    pt.Y += rowheight;
                    pt.X = 0;
                    //
                    string td = null;
                    syvxyc.GetHardString("SPMC", ref td);
                    int spmclen = td.Length - td.Trim().Length;
                    // The heading offsets 0, 15, 25 and 35 become mcpoint, slpoint, jgpoint and
                    // xjpoint after each heading's surrounding-space count is added. A heading
                    // written as two spaces plus text moves its values 2 units to the right.
                    mcpoint = spmclen;
                    g.DrawString(td, font, bh, pt);
                    //
                    string sl = null;
                    syvxyc.GetHardString("SPSL", ref sl);
                    int slen = sl.Length - sl.Trim().Length;
                    slpoint = 15 + slen;
                    pt.X = pt.X + 15;
                    g.DrawString(sl, font, bh, pt);
                    //
                    string jg = null;
                    syvxyc.GetHardString("SPJG", ref jg);
                    int jglen = jg.Length - jg.Trim().Length;
                    jgpoint = 25 + jglen;
                    pt.X = pt.X + 10;
                    g.DrawString(jg, font, bh, pt);
                    //
                    string xj = null;
                    syvxyc.GetHardString("XJ", ref xj);
                    int xjlen = xj.Length - xj.Trim().Length;
                    xjpoint = 35 + xjlen;
                    pt.X = pt.X + 10;
                    g.DrawString(xj, font, bh, pt);
                    pt.Y += rowheight;
                    pt.X = 0;
                    m -=5;//每页减去小票头的行数              
                }

                // Each receipt item takes three lines: the code from GetTM, the name from GetMC,
                // and then quantity, price and amount side by side on the third line.
                while (printfindrow < m && printfindrow < BZTBrowcount)//打印主体的经小票头后的行数是bzrowofpage
                {
                    string tm = postdatalibclass.GetTM(printfindrow);
                    pt.X = mcpoint;
                    g.DrawString(tm, font, bh, pt);
                    pt.Y += rowheight;
                    //
                    string sp = postdatalibclass.GetMC(printfindrow);
                    pt.X = mcpoint;
                    g.DrawString(sp, font, bh, pt);
                    pt.Y += rowheight;
                    //
                    string sl = postdatalibclass.GetSL(printfindrow);
                    pt.X = slpoint;
                    g.DrawString(sl, font, bh, pt);
                    //
                    string jg = postdatalibclass.GetJG(printfindrow);
                    pt.X = jgpoint;
                    g.DrawString(jg, font, bh, pt);
                    //
                    string je = postdatalibclass.GetJE(printfindrow);
                    pt.X = xjpoint;
                    g.DrawString(je, font, bh, pt);
                    printfindrow++;
                    //
                    pt.Y += rowheight;
                    pt.X = 0;
                }
                // Footer values come in pairs that share a line, the left value at the current x
                // and the right value at x 25. Each pair is drawn only when one of its switches
                // (XJX/YLX, KFX/DJX, HYKX/KYEX, BCJFX/KDJFX) is 1.
                if (bzcurpage == bzintPage - 1)//打印尾部
                {
                    g.DrawString("----------------------------------------------------------------------------", font, bh, pt);
                    pt.Y += rowheight;
                    pt.X = 0;
                    //
                    string yss = null;
                    syvxyc.GetHardString("YS", ref yss);
                    // Each footer entry is a configured label followed by the matching xpstruct
                    // value filled at checkout.
                    yss += postdatalibclass.xpstruct.yj;
                    g.DrawString(yss, font, bh, pt);
                    //            
                    string sss = null;
                    syvxyc.GetHardString("SS", ref sss);
                    sss += postdatalibclass.xpstruct.ss;
                    // x 25 is the right-hand position of the two-value footer lines.
                    pt.X = 25;
                    g.DrawString(sss, font, bh, pt);
                    pt.Y += rowheight;
                    pt.X = 0;
                    //     
                    int xjx = 0;
                    syvxyc.GetHardValue("XJX", ref xjx);
                    int ylx = 0;
                    syvxyc.GetHardValue("YLX", ref ylx);
                    if (xjx == 1 || ylx == 1)
                    {
                        if (xjx == 1)
                        {
                            string xjf = null;
                            syvxyc.GetHardString("SXJ", ref xjf);
                            xjf += postdatalibclass.xpstruct.xj;
                            g.DrawString(xjf, font, bh, pt);
                        }
                        if (ylx == 1)
                        {
                            string ylf = null;
                            syvxyc.GetHardString("SYL", ref ylf);
                            pt.X = 25;
                            ylf += postdatalibclass.xpstruct.yl;
                            g.DrawString(ylf, font, bh, pt);
                        }
                        pt.Y += rowheight;
                        pt.X = 0;
                    }
                    //
                    int kfx = 0;
                    syvxyc.GetHardValue("KFX", ref kfx);
                    int djx = 0;
                    syvxyc.GetHardValue("DJX", ref djx);
                    if (kfx == 1 || djx == 1)
                    {
                        if (kfx == 1)
                        {
                            string kff = null;
                            syvxyc.GetHardString("SKF", ref kff);
                            kff += postdatalibclass.xpstruct.kf;
                            g.DrawString(kff, font, bh, pt);
                        }
                        if (djx == 1)
                        {
                            string djf = null;
                            syvxyc.GetHardString("SDJ", ref djf);
                            pt.X = 25;
                            djf += postdatalibclass.xpstruct.dj;
                            g.DrawString(djf, font, bh, pt);
                        }
                        pt.Y += rowheight;
                    }
                    //zhaoling
                    string zlv = null;
                    syvxyc.GetHardString("ZL", ref zlv);
                    zlv += postdatalibclass.xpstruct.zl;
                    g.DrawString(zlv, font, bh, pt);
                    pt.Y += rowheight;
                    pt.X = 0;
                    ////
                    int hykhx = 0;
                    syvxyc.GetHardValue("HYKX", ref hykhx);
                    int kyx = 0;
                    syvxyc.GetHardValue("KYEX", ref kyx);
                    if (hykhx == 1 || kyx == 1)
                    {
                        if (hykhx == 1)
                        {
                            string hykhf = null;
                            syvxyc.GetHardString("HYKH", ref hykhf);
                            hykhf += postdatalibclass.xpstruct.hykh;
                            g.DrawString(hykhf, font, bh, pt);
                            pt.Y += rowheight;
                        }
                        if (kyx == 1)
                        {
                            string kyef = null;
                            syvxyc.GetHardString("HYYE", ref kyef);
                            pt.X = 0;
                            kyef += postdatalibclass.xpstruct.kye;
                            g.DrawString(kyef, font, bh, pt);
                            pt.Y += rowheight;
                        }
                        pt.X = 0;
                    }
                    //
                    int bcjfx = 0;
                    syvxyc.GetHardValue("BCJFX", ref bcjfx);
                    int kyjfx = 0;
                    syvxyc.GetHardValue("KDJFX", ref kyjfx);
                    if (bcjfx == 1 || kyjfx == 1)
                    {
                        if (bcjfx == 1)
                        {
                            string xjf = null;
                            syvxyc.GetHardString("BCJF", ref xjf);
                            xjf += postdatalibclass.xpstruct.bcjf;
                            g.DrawString(xjf, font, bh, pt);
                        }
                        if (kyjfx == 1)
                        {
                            string ylf = null;
                            syvxyc.GetHardString("KDJF", ref ylf);
                            pt.X = 25;
                            ylf += postdatalibclass.xpstruct.kyjf;
                            g.DrawString(ylf, font, bh, pt);
                        }
                        pt.Y += rowheight;
                        pt.X = 0;
                    }

                    string bottom = null;
                    syvxyc.GetHardString("BOTTOM", ref bottom);
                    g.DrawString(bottom, font, bh, pt);

                    int fjx = 0;
                    syvxyc.GetHardValue("FJWZX", ref fjx);
                    // The FJWZ text is added one line below BOTTOM only when FJWZX is 1.
                    if (fjx == 1)
                    {
                        string fjwz = null;
                        syvxyc.GetHardString("FJWZ", ref fjwz);
                        pt.Y += rowheight;
                        g.DrawString(fjwz, font, bh, pt);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 无密度
        public void PrintPageOfNo(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // On the first page, reads rows per page from the first child of tbrow in XP.xml and
            // counts pages by rounding up: 25 grid rows at 10 per page give 3 pages.
            if (bzcurpage == 0)
            {
                //生成行打印XML设置

                #region
                string path = Application.StartupPath + @"\XP.xml";

                XmlDocument xmldoc = new XmlDocument();
                // A null XmlResolver stops XmlDocument from fetching any external DTD or entity
                // named in the layout file.
                xmldoc.XmlResolver = null;
                xmldoc.Load(path);
                XmlNode _xnlMessage = xmldoc.DocumentElement.SelectSingleNode("tbrow");
                int rownum = Convert.ToInt32(_xnlMessage.FirstChild.InnerText);
                // Page counting uses the grid's row count, while the drawn rows come from the
                // receipt table.
                bzintPage = PosSpDataGrid.RowCount / rownum;
                if (PosSpDataGrid.RowCount % rownum != 0)
                    bzintPage++;
                #endregion
            }
           
            // Every page is drawn from xpvaluedict and the Getxptb table. bzcurpage selects which
            // table rows go on this page.
            DrawXPOfNo(g, bzcurpage, xpvaluedict, postdatalibclass.Getxptb(), "XP.xml");
            bzcurpage++;
            if (bzcurpage < bzintPage)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        //无密度图象行打印

        private void DrawXPOfNo(Graphics g, int pageNo, Dictionary<string, string> _valuedict, DataTable tb, string xmlname)
        {
            // Each layout node has nine children: type, value name, fixed text, x, y, x2, y2, font
            // name and font size. Type 0 draws the fixed text, 1 draws the dictionary value, 2
            // draws that column of the current table row (body only), and 3 draws a line to x2,
            // y2.
            try
            {
                //标准化
                g.PageUnit = GraphicsUnit.Millimeter;
                // Millimetre units at scale 1 make the layout coordinates millimetres on any
                // printer.
                g.PageScale =1F;
                //标准化结束
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                string path = Application.StartupPath + "\\" + xmlname;
                xmldoc.Load(path);
                Brush bh = new SolidBrush(Color.Black);
                Pen pp = new Pen(Color.FromArgb(0, 0, 0), (0.5F));
                XmlNode headnode = xmldoc.DocumentElement.SelectSingleNode("tbhead");//头结点
                XmlNodeList childheadnodelist = headnode.ChildNodes;
                // The tbhead nodes are drawn on every page, not only the first, because this loop
                // does not check pageNo.
                for (int i = 0; i < childheadnodelist.Count; i++)
                {
                    XmlNode node = childheadnodelist.Item(i);
                    XmlNodeList valuenodelist = node.ChildNodes;
                    int valuetype = 0;
                    // A type text whose first character is not a digit counts as 0, so that node
                    // prints its fixed text.
                    if (valuenodelist.Item(0).InnerText.Length != 0)
                    {
                        if (Char.IsDigit(valuenodelist.Item(0).InnerText[0]))
                            valuetype = Convert.ToInt32(valuenodelist.Item(0).InnerText);
                    }
                    string value = valuenodelist.Item(1).InnerText;
                    string sb = valuenodelist.Item(2).InnerText;
                    int x = Convert.ToInt32(valuenodelist.Item(3).InnerText);
                    int y = Convert.ToInt32(valuenodelist.Item(4).InnerText);
                    int xx = Convert.ToInt32(valuenodelist.Item(5).InnerText);
                    int yy = Convert.ToInt32(valuenodelist.Item(6).InnerText);
                    string font = valuenodelist.Item(7).InnerText;
                    int fontsize = Convert.ToInt32(valuenodelist.Item(8).InnerText);

                    // Each node creates its own font in points from its font name and size.
                    Font ft = new Font(font, fontsize);
                    if (valuetype == 0)
                    {
                        g.DrawString(sb, ft, bh, x, y);
                    }

                    if (valuetype == 1)
                    {
                        string ss1 = null;
                        if (_valuedict != null)
                            _valuedict.TryGetValue(value, out ss1);
                       
                        g.DrawString(ss1, ft, bh, x, y);
                    }
                    if (valuetype == 3)
                    {
                        g.DrawLine(pp, x, y, xx, yy);
                    }
                }
               
                XmlNode chhigh = xmldoc.DocumentElement.SelectSingleNode("tbhigh"); //表高
                int high = Convert.ToInt32(chhigh.InnerText);
                XmlNode rownodelist = xmldoc.DocumentElement.SelectSingleNode("tbrow");  //行数
                int rowcount = Convert.ToInt32(rownodelist.FirstChild.InnerText);
                // Each body row sits tbhigh / rowcount units below the previous one, using integer
                // division: tbhigh 60 with 6 rows per page gives 10. A rowcount of 0 keeps the
                // whole tbhigh as the step.
                int rowheight = high;
                if (rowcount != 0)
                    rowheight = high / rowcount;
                XmlNode tbnode = xmldoc.DocumentElement.SelectSingleNode("tb");         //表体
                XmlNodeList tbchild = tbnode.ChildNodes;
                int drawrow = 0;
                // Page pageNo starts at table row pageNo × rowcount, so page 1 with 6 rows per
                // page begins at row 6. The loop stops at the page limit or at the end of the
                // table.
                for (int rowind = pageNo * rowcount; rowind < tb.Rows.Count && drawrow < rowcount; rowind++)
                {
                    for (int i = 0; i < tbchild.Count; i++)
                    {
                        XmlNode node = tbchild.Item(i);
                        XmlNodeList valuenodelist = node.ChildNodes;
                        int valuetype = 0;
                        if (valuenodelist.Item(0).InnerText.Length != 0)
                        {
                            if (Char.IsDigit(valuenodelist.Item(0).InnerText[0]))
                                valuetype = Convert.ToInt32(valuenodelist.Item(0).InnerText);
                        }
                        string value = valuenodelist.Item(1).InnerText;
                        string sb = valuenodelist.Item(2).InnerText;

                        int x = Convert.ToInt32(valuenodelist.Item(3).InnerText);
                        // Both ends of a line node move down with the row, so per-row separators
                        // repeat under each item.
                        int y = Convert.ToInt32(valuenodelist.Item(4).InnerText) + drawrow * rowheight;
                        int xx = Convert.ToInt32(valuenodelist.Item(5).InnerText);
                        int yy = Convert.ToInt32(valuenodelist.Item(6).InnerText) + drawrow * rowheight;
                        string font = valuenodelist.Item(7).InnerText;
                        int fontsize = Convert.ToInt32(valuenodelist.Item(8).InnerText);

                        Font ft = new Font(font, fontsize);
                        string sbv = null;
                        if (valuetype == 2)
                        {
                            if (tb != null)
                            {
                                // value names a column of the receipt table, and its content is
                                // read with Convert.ToString.
                                sbv = Convert.ToString(tb.Rows[rowind][value]);
                            }
                        }
                        if (valuetype == 1)
                        {
                            if (_valuedict != null)
                                _valuedict.TryGetValue(value, out sbv);
                        }

                        if (valuetype == 0)
                        {
                            sbv = sb;
                        }
                        if (valuetype == 3)
                        {
                            g.DrawLine(pp, x, y, xx, yy);
                        }
                        else
                        {
                            g.DrawString(sbv, ft, bh, x, y);
                        }
                    }
                    drawrow++;
                }

                // The tbbottom nodes use fixed positions, so the footer lands in the same place on
                // each page however far the body reached.
                XmlNode bottomnodelist = xmldoc.DocumentElement.SelectSingleNode("tbbottom");
                XmlNodeList botomfhild = bottomnodelist.ChildNodes;
                for (int i = 0; i < botomfhild.Count; i++)
                {
                    XmlNode node = botomfhild.Item(i);
                    XmlNodeList valuenodelist = node.ChildNodes;
                    int valuetype = 0;
                    if (valuenodelist.Item(0).InnerText.Length != 0)
                    {
                        if (Char.IsDigit(valuenodelist.Item(0).InnerText[0]))
                            valuetype = Convert.ToInt32(valuenodelist.Item(0).InnerText);
                    }
                    string value = valuenodelist.Item(1).InnerText;
                    string sb = valuenodelist.Item(2).InnerText;
                    int x = Convert.ToInt32(valuenodelist.Item(3).InnerText);
                    int y = Convert.ToInt32(valuenodelist.Item(4).InnerText);
                    int xx = Convert.ToInt32(valuenodelist.Item(5).InnerText);
                    int yy = Convert.ToInt32(valuenodelist.Item(6).InnerText);
                    string font = valuenodelist.Item(7).InnerText;
                    int fontsize = Convert.ToInt32(valuenodelist.Item(8).InnerText);

                    Font ft = new Font(font, fontsize);
                    if (valuetype == 0)
                    {
                        g.DrawString(sb, ft, bh, x, y);
                    }

                    if (valuetype == 1)
                    {
                        string ss1 = null;
                        if (_valuedict != null)
                            _valuedict.TryGetValue(value, out ss1);

                        g.DrawString(ss1, ft, bh, x, y);
                    }
                    if (valuetype == 3)
                    {
                        g.DrawLine(pp, x, y, xx, yy);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        private void pos_Load(object sender, EventArgs e)
        {
            try
            {
                label7.Text = "提示:输入条码、名称、款号、简拼码后回车 |按“空格”抹零 |按“+”打开钱箱";
                // The database connection must reach postdatalibclass and gmhyclass before
                // anything below queries them.
                postdatalibclass.con = database.con;
                // IsZJML must run before mlff is copied, because it is the call that loads mlff
                // from MLFF.
                postdatalibclass.IsZJML = IsZJML();
                postdatalibclass.MLFF = mlff;  //抹零更改
               
                gmhyclass.con = database.con;
                // The settle dialog is built once here, so it must exist before any checkout in
                // MLBC_KeyDown or startBCDlg.
                bclsdform = new BCLSDForm(postdatalibclass.con);//初始化结帐窗体
                bool applicationIsActivated;
                Mutex mt = new Mutex(true, "POS", out applicationIsActivated);
                Datelab.ForeColor = Color.FromArgb(255, 255, 255);
                // A background clock thread. Every second it Invokes a label update onto the UI
                // thread; IsBackground lets the process end without stopping it.
                th = new Thread(new ThreadStart(delegate()
                    {
                        MethodInvoker mi = new MethodInvoker(delegate()
                        {
                            Datelab.Text = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                        });
                        while (true)
                        {

                            Invoke(mi);
                            Thread.Sleep(1000);
                        }
                    }));
                th.IsBackground = true;
                th.Start();
                // Loads mlff again and discards the ML result; MLBC_KeyDown asks again on each
                // press.
                IsML();//开起抹零功能
                // Stock checking is fixed here and is not refreshed by the settings dialog.
                kccheck = IsZoceKC();
                #region 初始化当前清单表
                // IniQTLSTable prepares the bill table before IniLSDForControl clears it and binds
                // the grid. ChangGridWidth needs the columns that IniGridViewHead added.
                postdatalibclass.IniQTLSTable();
                #endregion
                IniLSDForControl();
                ChangGridWidth();
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            // Attached to panel7's Paint event. It paints a diagonal gradient with a border, then
            // a thick coloured line and a thin light line along the top edge.
            try
            {
                //顶部条
                using (LinearGradientBrush TitleLGB = new LinearGradientBrush(panel7.ClientRectangle, Color.FromArgb(139, 225, 244), Color.FromArgb(255, 255, 255), LinearGradientMode.ForwardDiagonal))
                {
                    e.Graphics.FillRectangle(TitleLGB, panel7.ClientRectangle);//背景渐变色
                    Rectangle iir = panel7.ClientRectangle;
                    e.Graphics.DrawRectangle(Pens.Linen, iir);//背景边框
                }
                Rectangle rect = panel7.ClientRectangle;
                using (Pen pen = new Pen(Color.FromArgb(9, 135, 185), 5))//ORANGE左侧色彩
                {
                    e.Graphics.DrawLine(pen, rect.Left, rect.Top + 1, rect.Right, rect.Top + 1);
                }
                using (Pen pen = new Pen(Color.FromArgb(248, 250, 255), 2))//visibleBorder背景色
                {
                    e.Graphics.DrawLine(pen, rect.Left, rect.Top + 4, rect.Right, rect.Top + 4);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 边框
        /// </summary>
        private void QSpanel_Paint(object sender, PaintEventArgs e)
        {
            // Fills a 10-pixel vertical gradient strip at the top of QSpanel and draws a 3-pixel
            // grey frame inset by one pixel, so the right and bottom edges stay inside the client
            // area.
            Rectangle ee = QSpanel.ClientRectangle;
            Rectangle rect = new Rectangle(0, 0, ee.Width, 10);
            using (LinearGradientBrush TitleLGB = new LinearGradientBrush(rect, Color.FromArgb(255, 255, 255), Color.FromArgb(240, 240, 240), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(TitleLGB, rect);//背景渐变色
                Rectangle iir = QSpanel.ClientRectangle;
                Point pointv = QSpanel.Location;
                Rectangle irect = new Rectangle(0, 0, iir.Width - 1, iir.Height - 1);
                Pen pen = new Pen(Color.FromArgb(200, 200, 200), 3);
                e.Graphics.DrawRectangle(pen, irect);//背景边框
            }
        }

        /// <summary>
        /// 界面切换效果
        /// </summary>
        private void CZSPbut_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Shared by most buttons: swaps in the hover background image. The matching
                // MouseLeave handler restores the normal image.
                Button btn = (Button)sender;
                btn.BackgroundImage = global::pos.Properties.Resources.nb2;
            }
            catch (Exception ex)
            {

            }
        }

        private void CZSPbut_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                btn.BackgroundImage = global::pos.Properties.Resources.nb1;
            }
            catch (Exception ex)
            {

            }
        }

        private void Closepanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Exits only when TCForm reports tc. The keyboard hook is removed and the database
            // closed before Application.Exit.
            TCForm tcform = new TCForm();
            tcform.ShowDialog();
            if (!tcform.tc) return;
            // Passing false with thread id 0 removes the hook that the constructor installed for
            // this window.
            SetKeyHook(false, 0, Handle);
            database.CloseCon();
            Application.Exit();
        }

        private void minpanel_MouseClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        private void Captionpanel_MouseDown(object sender, MouseEventArgs e)
        {
            // A double click toggles maximise. A single press hands the drag to Windows;
            // SendMessage returns when the move ends, and grid widths are then recalculated if the
            // window is maximised.
            if (e.Clicks == 2)
            {
                Maxpanel_MouseClick(null, null);
            }
            else
            {
                // Mouse capture must be released first, or Windows will not start the move loop
                // from this press.
                ReleaseCapture();
                SendMessage(Handle, WM_SYSCOMMAND,
                    SC_MOVE + HTCAPTION, 0);
                if (WindowState == FormWindowState.Maximized)
                {
                    ChangGridWidth();
                }
            }
        }
        private void Maxpanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                // Setting MaximizedBounds to the primary working area keeps the maximised
                // borderless window from covering the taskbar.
                MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                WindowState = FormWindowState.Maximized;
            }
            ChangGridWidth();//设置dategrid各列长度
        }

        private void panel8_MouseEnter(object sender, EventArgs e)
        {
            // Hover tint for the caption buttons panel8, panel9 and panel10, using a partly
            // transparent colour. MouseLeave sets a more transparent one.
            Panel pl = (Panel)sender;
            pl.BackColor = Color.FromArgb(90, 140, 240, 255);
        }

        private void panel8_MouseLeave(object sender, EventArgs e)
        {
            Panel pl = (Panel)sender;
            pl.BackColor = Color.FromArgb(0, 100, 100, 250);
        }
        //初始化GridView标题
        private void IniGridViewHead()
        {
            // Builds the columns by hand, and their order fixes the indices used across the form:
            // 0 spkh, 1 spmc, 2 spgg, 3 spsize, 4 SPLSJ, 5 zk, 6 dqlsj, 7 spsl, 8 xsje, 9 sm, then
            // hidden 10 kc, 11 zdlsj and 12 zp_id.
            try
            {
                Font ft = new Font("黑体", 11);
                PosSpDataGrid.ShowCellToolTips = false;

                PosSpDataGrid.ColumnHeadersDefaultCellStyle.Font = ft;
                PosSpDataGrid.DefaultCellStyle.Font = ft;
                // The grid gets the same postdatalibclass and reports back through updataprant
                // into GridHandle.
                PosSpDataGrid.postdatalibclass = postdatalibclass;
                int gridWidth = PosSpDataGrid.Width;
                PosSpDataGrid.updataprant += new HandleGrid(GridHandle);
                PosSpDataGrid.AutoGenerateColumns = false;
                PosSpDataGrid.RowHeadersWidth = 20;
                PosSpDataGrid.VirtualMode = false;
                // Full-row selection goes with the code's habit of marking a whole row as Selected
                // after each insert.
                PosSpDataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                PosSpDataGrid.DefaultCellStyle.SelectionBackColor = Color.SkyBlue;
                PosSpDataGrid.DefaultCellStyle.SelectionForeColor = Color.Black;
                PosSpDataGrid.EnableHeadersVisualStyles = false; //禁用作用于datagri的颜色样式，并且启用修改颜色的样式
                PosSpDataGrid.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 200);
                PosSpDataGrid.RowHeadersDefaultCellStyle.BackColor = Color.FromArgb(245, 245, 245);
                PosSpDataGrid.BackgroundColor = Color.White;
                PosSpDataGrid.RowTemplate.Height = 30;
                #region
                DataGridViewTextBoxColumn kh = new DataGridViewTextBoxColumn();
                kh.DataPropertyName = "spkh";
                kh.HeaderText = "款号";
                kh.Frozen = false;
                kh.ValueType = Type.GetType("System.String");
                // These widths are first guesses as fractions of the design width. ChangGridWidth
                // replaces columns 0 to 9 once the form has its real size.
                kh.Width = gridWidth * 60 / 664;
                kh.ReadOnly = true;
                kh.SortMode = DataGridViewColumnSortMode.NotSortable;//标题点击出现排序问题
                DataGridViewColumnHeaderCell ch1 = kh.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(kh);

                DataGridViewTextBoxColumn spmc = new DataGridViewTextBoxColumn();
                spmc.DataPropertyName = "spmc";
                spmc.HeaderText = "名称";
                spmc.Frozen = false;
                spmc.ValueType = Type.GetType("System.String");
                spmc.Width = gridWidth * 150 / 664;
                spmc.ReadOnly = true;
                // Sorting stays off on every column because insert results are 1-based table
                // positions used directly as Rows[ret - 1].
                spmc.SortMode = DataGridViewColumnSortMode.NotSortable;
                ch1 = spmc.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(spmc);

                DataGridViewTextBoxColumn spgg = new DataGridViewTextBoxColumn();
                spgg.DataPropertyName = "spgg";
                spgg.HeaderText = "颜色";
                spgg.Frozen = false;
                spgg.ValueType = Type.GetType("System.String");
                spgg.Width = gridWidth * 40 / 664;
                spgg.ReadOnly = true;
                spgg.SortMode = DataGridViewColumnSortMode.NotSortable;
                ch1 = spgg.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(spgg);

                DataGridViewTextBoxColumn spsize = new DataGridViewTextBoxColumn();
                spsize.DataPropertyName = "spsize";
                spsize.HeaderText = "尺码";
                spsize.Frozen = false;
                spsize.ValueType = Type.GetType("System.String");
                spsize.Width = gridWidth * 40 / 664;
                spsize.ReadOnly = true;
                spsize.SortMode = DataGridViewColumnSortMode.NotSortable;
                ch1 = spsize.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(spsize);

                DataGridViewTextBoxColumn SPLSJ = new DataGridViewTextBoxColumn();
                SPLSJ.DataPropertyName = "SPLSJ";
                SPLSJ.HeaderText = "单价";
                SPLSJ.Frozen = false;
                SPLSJ.ValueType = Type.GetType("System.String");//暂时冗余
                SPLSJ.Width = gridWidth * 50 / 664;
                SPLSJ.ReadOnly = true;
                SPLSJ.SortMode = DataGridViewColumnSortMode.NotSortable;
                // Format "f" shows two decimals for this column when its value is numeric.
                SPLSJ.DefaultCellStyle.Format = "f";
                ch1 = SPLSJ.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(SPLSJ);

                DataGridViewTextBoxColumn zk = new DataGridViewTextBoxColumn();
                zk.DataPropertyName = "zk";
                zk.HeaderText = "折扣%";
                zk.Frozen = false;
                zk.ValueType = Type.GetType("System.String");
                zk.Width = gridWidth * 50 / 664;
                // Only zk, dqlsj, spsl and xsje are editable; every other column here is
                // read-only.
                zk.ReadOnly = false;
                zk.SortMode = DataGridViewColumnSortMode.NotSortable;
                zk.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ch1 = zk.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(zk);

                DataGridViewTextBoxColumn dqlsj = new DataGridViewTextBoxColumn();
                dqlsj.DataPropertyName = "dqlsj";
                dqlsj.HeaderText = "售价";
                dqlsj.Frozen = false;
                dqlsj.ValueType = Type.GetType("System.String");
                dqlsj.Width = gridWidth * 50 / 664;
                dqlsj.ReadOnly = false; ;
                dqlsj.SortMode = DataGridViewColumnSortMode.NotSortable;
                dqlsj.DefaultCellStyle.Format = "f";
                ch1 = dqlsj.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(dqlsj);

                DataGridViewTextBoxColumn spsl = new DataGridViewTextBoxColumn();
                spsl.DataPropertyName = "spsl";
                spsl.HeaderText = "数量";
                spsl.Frozen = false;
                spsl.ValueType = Type.GetType("System.String");
                spsl.Width = gridWidth * 50 / 675;
                spsl.ReadOnly = false;
                spsl.SortMode = DataGridViewColumnSortMode.NotSortable;
                spsl.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                ch1 = spsl.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(spsl);

                DataGridViewTextBoxColumn xsje = new DataGridViewTextBoxColumn();
                xsje.DataPropertyName = "xsje";
                xsje.HeaderText = "金额";
                xsje.Frozen = false;
                xsje.ValueType = Type.GetType("System.String");//暂时冗余
                xsje.Width = gridWidth * 60 / 675;
                xsje.ReadOnly = false;
                xsje.SortMode = DataGridViewColumnSortMode.NotSortable;
                xsje.DefaultCellStyle.Format = "f";
                ch1 = xsje.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(xsje);

                DataGridViewTextBoxColumn sm = new DataGridViewTextBoxColumn();
                sm.DataPropertyName = "sm";
                sm.HeaderText = "说明";
                sm.Frozen = false;
                sm.ValueType = Type.GetType("System.String");
                sm.Width = gridWidth * 140 / 664;
                sm.ReadOnly = true;
                sm.SortMode = DataGridViewColumnSortMode.NotSortable;
                ch1 = sm.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(sm);

                DataGridViewTextBoxColumn spkc = new DataGridViewTextBoxColumn();
                // kc, zdlsj and zp_id are hidden but remain readable as Cells[10], Cells[11] and
                // Cells[12].
                spkc.DataPropertyName = "kc";
                spkc.HeaderText = "kc";
                spkc.Frozen = false;
                spkc.ValueType = Type.GetType("System.Double");//暂时冗余
                spkc.ReadOnly = true;
                spkc.Visible = false;
                ch1 = spkc.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(spkc);

                DataGridViewTextBoxColumn dqlsj1 = new DataGridViewTextBoxColumn();
                dqlsj1.DataPropertyName = "zdlsj";
                dqlsj1.HeaderText = "zdlsj";
                dqlsj1.Frozen = false;
                dqlsj1.ValueType = Type.GetType("System.Double");//暂时冗余
                dqlsj1.ReadOnly = true;
                dqlsj1.Visible = false;
                ch1 = dqlsj1.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(dqlsj1);

                DataGridViewTextBoxColumn zp_id = new DataGridViewTextBoxColumn();
                zp_id.DataPropertyName = "zp_id";
                zp_id.HeaderText = "zp_id";
                zp_id.Frozen = false;
                zp_id.ValueType = Type.GetType("System.Int32");//暂时冗余
                zp_id.ReadOnly = true;
                zp_id.Visible = false;
                ch1 = zp_id.HeaderCell;
                ch1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//标题文字居中
                PosSpDataGrid.Columns.Add(zp_id);
                #endregion
            }
            catch (Exception ex)
            {
            }
        }
        //设置datagrid各个列的长度
        private void ChangGridWidth()
        {
            // Scales columns 0 to 9 by fixed fractions of 675, applied to the grid width minus 20
            // for the scroll bar. A 695-wide grid gives a width of 675, so column 0 gets 90 and
            // column 1 gets 120.
            int width = PosSpDataGrid.Width - 20;//20为滚动条
            PosSpDataGrid.Columns[0].Width = Convert.ToInt32((double)90 / 675 * width);
            PosSpDataGrid.Columns[1].Width = Convert.ToInt32((double)120 / 675 * width);
            PosSpDataGrid.Columns[2].Width = Convert.ToInt32((double)50 / 675 * width);
            PosSpDataGrid.Columns[3].Width = Convert.ToInt32((double)50 / 675 * width);
            PosSpDataGrid.Columns[4].Width = Convert.ToInt32((double)50 / 675 * width);
            PosSpDataGrid.Columns[5].Width = Convert.ToInt32((double)50 / 675 * width);
            PosSpDataGrid.Columns[6].Width = Convert.ToInt32((double)50 / 675 * width);
            PosSpDataGrid.Columns[7].Width = Convert.ToInt32((double)60 / 675 * width);
            PosSpDataGrid.Columns[8].Width = Convert.ToInt32((double)60 / 675 * width);
            PosSpDataGrid.Columns[9].Width = Convert.ToInt32((double)90 / 675 * width);
            // Column 9 then fills whatever width is left, and never goes below 60.
            PosSpDataGrid.Columns[9].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            PosSpDataGrid.Columns[9].MinimumWidth = 60;
            // Passes the current yzdj to the grid each time the widths are set.
            PosSpDataGrid.yzdj = yzdj;
        }


        /// <summary>
        /// 获取小票号
        /// </summary>
        private string GetLsh(int ind)
        {
            try
            {
                // The bill number is eight date digits, then the DDid result padded to six digits,
                // a dash, and the employee number padded to two. DDid 57 and employee 3 give the
                // date followed by 000057-03. Any failure returns null.
                int szyid = postdatalibclass.DDid(ind);
                string qlsls = DateTime.Now.ToString("yyyyMMdd") + szyid.ToString().PadLeft(6, '0') + "-" + sz.EmployeeNo.ToString().PadLeft(2, '0');
                YGHLabel.Text = sz.EmployeeNo.ToString().PadLeft(2, '0');
                return qlsls;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public void IniLSDForControl()
        {
            try
            {
                // Starts a new bill: a new lsdh, a cleared bill table, the grid rebound to that
                // number, the mobile-order fields and totals reset, and return mode off. The
                // member is left as it is, so callers follow this with gmhyclass.iniHY and
                // SetHYCon.
                SPTMBox.Text = null;
                lsdh = GetLsh(sz.order);
                // The bill table is cleared before the grid is rebound, so the grid never shows
                // rows from the previous bill.
                postdatalibclass.ClearQTLSTable();
                PosSpDataGrid.DataSource = postdatalibclass.GetCurrentTB(lsdh);
                PosSpDataGrid.Enabled = true;
                
                sjdd_id = 0;
                xsymc = null;
                sjxsy_id = 0;
                YJlab.Text = "0.00";
                SSlab.Text = "0.00";
                JSlab.Text = "0";
                thop = false;
                ZDZKbut.Enabled = true;
                DataGridTS.Text = "按F2键修改单品数量、售价、折扣";
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 清单表空后初始化
        /// </summary>
        private void IniJJBForControl()
        {
            try
            {
                // Shows the employee number without the two-digit padding that GetLsh applies.
                YGHLabel.Text = sz.EmployeeNo;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 刷新会员控件
        /// </summary>
        private void SetHYCon()
        {
            try
            {
                // Copies the member into the labels: hyzk 0.5 shows as 50%, and cz shows with two
                // decimals. This is called after every iniHY so the labels match the member used
                // by the inserts.
                HYKHBox.Text = gmhyclass.hykh;
                HYGFlab.Text = gmhyclass.jf.ToString();
                HYZKlab.Text = (gmhyclass.hyzk * 100).ToString() + "%";
                YElab.Text = gmhyclass.cz.ToString("f");
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }
        /// <summary>
        /// 会员号回车判断
        /// </summary>
        private void HYKHBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    // A saved bill is replaced by a new one before the member changes, so the
                    // change applies to the new bill rather than the saved one.
                    if (postdatalibclass.TBState == 2)
                    {
                        IniLSDForControl(); //清空表类型=2
                    }
                    string hykh = HYKHBox.Text.Trim();
                    if (hykh.Length == 0)
                    {
                        gmhyclass.iniHY(hykh, 0, null);
                        SetHYCon();
                        SetFocer();
                        return;
                    }
                    // iniHY returns 0 for an unknown or invalid member. Any other result is passed
                    // to HYSelForm, and its chosen hy_id becomes the member.
                    int hyzt = gmhyclass.iniHY(hykh, 0, null);
                    if (hyzt == 0)
                    {
                        MessageBox.Show("会员号错误或会员为无效状态!", "提示！");
                        SetHYCon();
                        return;
                    }
                    // HYSelForm receives the iniHY result, the connection and sz.order.
                    HYSelForm hyselform = new HYSelForm(postdatalibclass.con, hyzt, sz.order);//调取会员选择窗体
                    hyselform.hykh = hykh;
                    hyselform.ShowDialog();
                    gmhyclass.iniHY(null, hyselform.hy_id, null);
                    SetHYCon();
                    // ReSetQDLSTable reprices the existing rows for the new member's discount and
                    // balance flag. Each row is then invalidated so the grid repaints the new
                    // values.
                    postdatalibclass.ReSetQDLSTable(gmhyclass.hyid, gmhyclass.hyzk, (gmhyclass.cz > 0));//修改会员折扣表
                    for (int row = 0; row < PosSpDataGrid.RowCount; row++)
                    {
                        PosSpDataGrid.InvalidateRow(row);
                    }
                    SetFocer();
                    return;
                }
                // Keys other than Enter go on to the shared function-key handler.
                e.Handled = F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }

        /// <summary>
        /// 添加会员
        /// </summary>
        private void AddHYbut_Click(object sender, EventArgs e)
        {
            try
            {
                if (postdatalibclass.TBState == 2)
                {
                    IniLSDForControl(); //清空表类型=2
                }
                HYSelForm hyselform = new HYSelForm(postdatalibclass.con, 0, sz.order);//调取会员选择窗体
                hyselform.ShowDialog();
                // The member is reloaded only when the picker returns a different id, but the rows
                // are repriced and repainted either way.
                if (hyselform.hy_id != gmhyclass.hyid)
                {
                    gmhyclass.iniHY(null, hyselform.hy_id, null);
                }
                SetHYCon();
                postdatalibclass.ReSetQDLSTable(gmhyclass.hyid, gmhyclass.hyzk, (gmhyclass.cz > 0));//修改会员折扣表
                for (int row = 0; row < PosSpDataGrid.RowCount; row++)
                {
                    PosSpDataGrid.InvalidateRow(row);
                }
                SetFocer();
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }
        /// <summary>
        /// 商品条码回车判断
        /// </summary>
        private void SPTMBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Space in an empty box starts rounding instead of typing a space. Down moves to
                // the member box.
                if (e.KeyCode == Keys.Space && string.IsNullOrEmpty(SPTMBox.Text))
                {
                    MLBC_KeyDown(e);    //抹零、保存
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.Down)
                {
                    HYKHBox.Select();
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.Return)
                {
                    string tm = SPTMBox.Text.ToString().Trim();
                    // Enter with no text and no rows has nothing to check out, so it stops with a
                    // message.
                    if (string.IsNullOrEmpty(tm) && PosSpDataGrid.Rows.Count == 0)
                    {
                        MessageBox.Show("没有商品可结账！", "提示\a");
                        SetHYCon();
                        return;
                    }
                    // A saved bill (TBState 2) is replaced by a new bill with no member before
                    // anything is added.
                    if (postdatalibclass.TBState == 2)
                    {
                        IniLSDForControl(); //清空表类型=2
                        gmhyclass.iniHY(null, 0, null);
                        SetHYCon();
                    }
                    // Enter on an empty box while a bill is open (TBState 1) is the checkout key.
                    if (string.IsNullOrEmpty(tm) && postdatalibclass.TBState == 1)
                    {
                        MLBC_KeyDown(e);    //抹零、保存
                        return;
                    }
                    int sp_id = 0;
                    double sl = 1;
                    string ty = null;
                    SPCZForm czform = new SPCZForm(postdatalibclass.con); //调取查询单品窗体
                    // GetSL looks up the typed text. A result above 1 beeps and opens the picker,
                    // and cancelling the picker (selsp_id 0) clears the box. Otherwise selsp_id is
                    // taken as found, with 0 meaning no match.
                    if (czform.GetSL(ref tm) > 1)
                    {
                        Console.Beep(3000, 200);
                        czform.ShowDialog();
                        sp_id = czform.selsp_id;
                        if (sp_id == 0)
                        {
                            SPTMBox.Text = null;
                            SPTMBox.SelectAll();
                            return;
                        }
                    }
                    else
                    {
                        sp_id = czform.selsp_id;
                    }
                    //从数据库直接搜索
                    if (sp_id == 0)
                    {
                        Console.Beep(2000, 300);
                        MessageBox.Show("此商品未加入\"商品目录\"！", "提示");
                        SPTMBox.Select();
                        SPTMBox.SelectAll();
                        SPTMBox.Focus();
                        return;
                    }
                    #region 库存检查
                    // Unlike the F12 path, this stock check also runs in return mode.
                    if (kccheck)
                    {
                        if (postdatalibclass.GetKC(sp_id) <= 0)
                        {
                            MessageBox.Show("此商品库存为0，禁止销售！");
                            return;
                        }
                    }                    
                    #endregion
                    //从电脑条码直接搜索
                    int i;
                    try
                    {
                        // In return mode the scanned item goes through InsertHHToQTTempTB, and the
                        // hint reminds the cashier about the quantity sign.
                        if (!thop)
                        {
                            // sl is fixed at 1, so each scan adds one piece. The return value is
                            // the 1-based row position.
                            i = postdatalibclass.InsertQDLSTable(sp_id, gmhyclass.hyid, sl, lsdh, sz.order, gmhyclass.hyzk, (gmhyclass.cz > 0));
                        }
                        else
                        {
                            i = postdatalibclass.InsertHHToQTTempTB(sp_id, gmhyclass.hyid, sl, lsdh, sz.order, gmhyclass.hyzk, (gmhyclass.cz > 0));
                            DataGridTS.Text = "注意:换货出库商品请将数量改为正值!";
                        }
                        //插入数据
                        if (i < 0)
                        {
                            // A negative result is reported as an item missing from the catalogue,
                            // and the box keeps its text selected.
                            Console.Beep(2000, 300);
                            MessageBox.Show("此商品未加入\"商品目录\"！", "提示");
                            SPTMBox.Select();
                            SPTMBox.SelectAll();
                            SPTMBox.Focus();
                            return;
                        }
                        // The new row is selected. The current column is kept, or column 5 is used
                        // when no cell is current.
                        PosSpDataGrid.Rows[i - 1].Selected = true;
                        if (PosSpDataGrid.CurrentCell != null)
                            PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[i - 1].Cells[PosSpDataGrid.CurrentCell.ColumnIndex];
                        else PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[i - 1].Cells[5];
                        // The new row's hidden kc value is shown in the status bar.
                        string spkc = PosSpDataGrid.Rows[i - 1].Cells[10].FormattedValue.ToString();
                        SPKCLab.Text = spkc;
                        SPTMBox.Text = null;
                        SetFocer();
                        return;
                    }
                    catch (Exception exx)
                    {
                        return;
                    }
                }
                e.Handled = F1_F12Handle(e.KeyCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }

        private void SPTMBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The '/' and '+' characters are swallowed and the box cleared instead, so they
                // never become part of a code.
                if (e.KeyChar == '/' || e.KeyChar == '+')
                {
                    if (e.KeyChar == '+')
                    {
                        SPTMBox.Select();
                        SPTMBox.SelectAll();
                        SPTMBox.Focus();
                    }
                    SPTMBox.Clear();
                    e.Handled = true;
                    return;
                }
                // Swallowing the Enter character keeps the single-line box from beeping. Enter
                // itself is handled in KeyDown.
                if (e.KeyChar == 13)
                {

                    e.Handled = true;
                    return;
                }
                e.Handled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }

        #region 结账保存
        private static void startBCDlg(object obj)
        {
            try
            {
                // The static form of the settle step, taking the form as its argument. It reads
                // the shared bclsdform, computes cash net of change, uses a default remark when
                // none is given, and calls SettlePayment. It sets ent itself only on failure,
                // since SettlePayment sets it otherwise.
                CheckoutForm pos2 = (CheckoutForm)obj;
                double yj = 0;
                Double.TryParse(pos2.YJlab.Text, out yj);
                string sm = null;
                if (!string.IsNullOrEmpty(bclsdform.Remark))
                    sm = bclsdform.Remark;
                else sm = "前台零售";
                // Cash is stored net of change.
                double zfxj = bclsdform.CashAmount - bclsdform.ChangeAmount;
                pos2.SettlePayment(bclsdform.ReceivedAmount, zfxj, bclsdform.UnionPayAmount, bclsdform.CardAmount, bclsdform.VoucherAmount, yj, bclsdform.SalesmanId, bclsdform.SalesmanCode, sm);
            }
            catch (Exception ex)
            {
                ent.Set();
            }
        }
        #endregion
        //是否是小数
        /// <summary>
        /// 判断小数
        /// </summary>
        /// <param name="ff">去尾舍入类型</param>
        internal static bool IsDec(string dec, int ff)
        {
            // Modes 0 to 2 match exactly two decimals with a nonzero last digit: 12.34 matches,
            // but 12.30 and 12.3 do not. Mode 3 needs a nonzero first decimal, so 12.34 and 12.3
            // match and 12.05 does not. Other modes return false.
            if (ff == 0 || ff == 1 || ff == 2)
            {
                return System.Text.RegularExpressions.Regex.IsMatch(dec, @"^[0-9]+\.[0-9]{1}[1-9]{1}$");
            }
            else if (ff == 3)
            {
                return System.Text.RegularExpressions.Regex.IsMatch(dec, @"^[0-9]+\.[1-9]{1}[0-9]?$");
            }
            return false;
        }
        /// <summary>
        /// 保存结账流水
        /// </summary>
        /// <param name="ss">实收</param>
        /// <param name="xjje">现金</param>
        /// <param name="ylje">银联</param>
        /// <param name="kfje">卡付</param>
        /// <param name="djj">代金券</param>
        /// <param name="ys">应收</param>
        /// <param name="xsy_id">销售员id</param>
        /// <param name="xsygh">销售员工号</param>
        /// <param name="sm">说明</param>
        public void SettlePayment(double ss, double xjje, double ylje, double kfje, double djj, double ys, int xsy_id, string xsygh, string sm)
        {
            try
            {
                int qtlsid = 0;

                // In return mode the bill is saved through THtoSPQTXSAndCKTable with 6, thdh_id
                // and no remark. A sale uses QTLStoSPQTXSAndCKTable with 2, id 0 and the remark.
                if (thop)
                {
                    qtlsid = postdatalibclass.THtoSPQTXSAndCKTable(lsdh, sz.order, gmhyclass.hyid, 6, thdh_id, ss, xjje, ylje, kfje, null, ys, djj);
                    if (qtlsid == 0) throw new Exception("结账保存失败");

                    // Either way, the returned id links a salesperson record when xsy_id is
                    // nonzero.
                    if (xsy_id != 0)
                    {
                        XSYClass xsyclass = new XSYClass();
                        xsyclass.con = postdatalibclass.con;
                        xsyclass.InsterXSYXS(xsy_id, qtlsid, ss, xsygh);
                    }
                }
                else
                {
                    qtlsid = postdatalibclass.QTLStoSPQTXSAndCKTable(lsdh, sz.order, gmhyclass.hyid, 2, 0, ss, xjje, ylje, kfje, sm, ys, djj);//出库
                    if (qtlsid == 0) throw new Exception("结账保存失败");
                    if (xsy_id != 0)
                    {
                        XSYClass xsyclass = new XSYClass();
                        xsyclass.con = postdatalibclass.con;
                        xsyclass.InsterXSYXS(xsy_id, qtlsid, ss, xsygh);
                    }
                }
                // ent is set on both success and failure, so a thread waiting on it is released
                // whatever the outcome. A failed save (id 0) is passed on to the caller, which then
                // neither prints the receipt nor clears the bill.
                ent.Set();
            }
            catch (Exception ex)
            {
                ent.Set();
                throw;
            }
        }
        private void MLBC_KeyDown(KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Space)
                {
                    // Rounding runs only while IsML is on. IsML also reloads mlff, so the mode
                    // follows the current setting.
                    if (IsML())
                    {
                        double ss = Convert.ToDouble(SSlab.Text);    // 实收
                        double nextss = 0;
                        if (mlff == 0)
                        {
                            // Mode 0 adds a cent, then rounds to tenths: 12.37 becomes
                            // round(12.38, 1) = 12.4, and 12.31 becomes 12.3. An amount that fails
                            // IsDec is left unchanged.
                            if (!IsDec(ss.ToString(), 0))    // 整数、去1位小数
                                return;
                            // 去1位小数
                            nextss = Math.Round(ss + 0.01, 1);  // 先加分
                        }
                        if (mlff == 1)
                        {
                            // Mode 1 subtracts four cents before rounding away from zero, which
                            // drops the cents: 12.37 → 12.33 → 12.3.
                            if (!IsDec(ss.ToString(), 1))    // 去2位小数
                                return;
                            nextss = Math.Round(ss - 0.04, 1, MidpointRounding.AwayFromZero); //减去分

                        }
                        if (mlff == 2)
                        {
                            // Mode 2 adds five cents and rounds away from zero, which raises the
                            // amount to the next tenth: 12.31 → 12.36 → 12.4.
                            if (!IsDec(ss.ToString(), 2))    // 去2位小数
                                return;
                            nextss = Math.Round(ss + 0.05, 1, MidpointRounding.AwayFromZero); // 加几分              

                        }

                        if (mlff == 3)
                        {
                            // Mode 3 rounds to a whole amount. With a nonzero tenths digit it goes
                            // up, so 12.34 and 12.3 → 13.
                            bool IsHave2Decimals = IsDec(ss.ToString(), 3);
                            if (IsHave2Decimals)
                            {
                                nextss = Math.Ceiling(ss);//向上取整
                            }
                            else
                            {
                                // Only a tenths digit of 0 is left here, so Convert.ToInt32 drops
                                // the cents: 12.05 → 12.
                                int ii = Convert.ToInt32(ss);   // 取整
                                nextss = ii;
                            }
                        }

                        // An amount that is already rounded ends here and marks the key as
                        // handled.
                        if (nextss == ss)
                        {
                            e.Handled = true;
                            return;
                        }
                        // ml is the amount taken off the rows: 12.37 rounded to 12.4 gives ml
                        // -0.03, so the row gains three cents.
                        double ml = Math.Round(ss - nextss, 2);
                        if (ml != 0 && PosSpDataGrid.RowCount > 0)
                        {
                            int ind = 0;
                            // The difference goes onto the last row when its zp_id is 0, and
                            // otherwise onto the first row. A last row of 5.37 becomes 5.40 in the
                            // example above.
                            if (Convert.ToInt32(PosSpDataGrid.Rows[PosSpDataGrid.RowCount - 1].Cells[12].FormattedValue) == 0)
                            {
                                ind = PosSpDataGrid.RowCount - 1;
                            }
                            double xj = Convert.ToDouble(PosSpDataGrid.Rows[ind].Cells[8].FormattedValue) - ml;
                            PosSpDataGrid.Rows[ind].Cells[8].Value = xj.ToString("f");
                            double lsxj = Convert.ToDouble(PosSpDataGrid.Rows[ind].Cells[7].FormattedValue.ToString());
                            if (lsxj != 0)
                            {
                                // The row price dqlsj is recomputed from the new amount and the
                                // quantity, with the same +0.001 rounding used elsewhere.
                                double lsjg = Math.Round(xj / lsxj + 0.001, 2);
                                PosSpDataGrid.Rows[ind].Cells[6].Value = lsjg.ToString("f");
                            }
                        }
                        FrshSSYJCon();
                        e.Handled = false;
                        return;
                    }
                }
                if (e.KeyValue == 13)   //保存
                {
                    // Enter (key value 13) starts checkout. With no rows there is nothing to
                    // settle.
                    if (PosSpDataGrid.Rows.Count == 0)
                    {
                        MessageBox.Show("没有商品可结账！", "提示\a");
                        SetFocer();
                        return;
                    }

                    // bclsdform is reused, so its salesperson and payment fields are reset each
                    // time, and the received amount starts at the current paid total.
                    bclsdform.SalesmanCode = xsymc;
                    bclsdform.SalesmanId = sjxsy_id;
                    double ss = Convert.ToDouble(SSlab.Text);    // 实收
                    bclsdform.ReceivedAmount = ss;//实收
                    bclsdform.VoucherAmount = 0;
                    bclsdform.CardAmount = 0;
                    bclsdform.UnionPayAmount = 0;
                    bclsdform.ChangeAmount = 0;
                    bclsdform.gmhyclass = gmhyclass;
                    bclsdform.ShowDialog();
                    // Mono without a window manager gives the till no focus back after a dialog.
                    SetFocer();
                    // Only DialogResultCode 1 settles the bill. Any other result leaves the bill
                    // open.
                    if (bclsdform.DialogResultCode == 1)
                    {
                        string hydb = null;
                        // With a member attached, GetHYKDL provides the hydb value used by the XML
                        // receipt.
                        if (gmhyclass.hyid != 0)
                        {
                            hydb = new HYTable() { con = postdatalibclass.con }.GetHYKDL(gmhyclass.hyid);
                        }
                        double yj = 0;
                        Double.TryParse(YJlab.Text, out yj);

                        string sm = null;
                        if (!string.IsNullOrEmpty(bclsdform.Remark))
                            sm = bclsdform.Remark;
                        else sm = "前台零售";
                        // 100 tendered with 12.60 change records 87.40 as cash.
                        double zfxj = bclsdform.CashAmount - bclsdform.ChangeAmount;
                        SettlePayment(bclsdform.ReceivedAmount, zfxj, bclsdform.UnionPayAmount, bclsdform.CardAmount, bclsdform.VoucherAmount, yj, bclsdform.SalesmanId, bclsdform.SalesmanCode, sm);
                        // The receipt struct and table are rebuilt after SettlePayment has written
                        // the bill, so they reflect what was saved.
                        postdatalibclass.IniXPST();
                        #region 小票打印
                        postdatalibclass.IniXPTB();
                        postdatalibclass.xpstruct.bcjf = postdatalibclass.GetHYBCJF();
                        postdatalibclass.xpstruct.hykh = gmhyclass.hykh;
                        postdatalibclass.xpstruct.kf = bclsdform.CardAmount.ToString("f");
                        double kye1 = bclsdform.CardAmount;
                        double kye = gmhyclass.cz - kye1;
                        postdatalibclass.xpstruct.kye = kye.ToString("f");
                        // The card balance is cz minus the card amount, and the total points are
                        // jf plus this bill's bcjf.
                        int kyjf = gmhyclass.jf + Convert.ToInt32(postdatalibclass.xpstruct.bcjf);
                        postdatalibclass.xpstruct.kyjf = kyjf.ToString();
                        postdatalibclass.xpstruct.lsdh = lsdh;
                        postdatalibclass.xpstruct.ss = SSlab.Text;
                        postdatalibclass.xpstruct.time = DateTime.Now.ToString();
                        postdatalibclass.xpstruct.xj = bclsdform.CashAmount.ToString("f");
                        postdatalibclass.xpstruct.ygh = sz.EmployeeNo;
                        postdatalibclass.xpstruct.yl = bclsdform.UnionPayAmount.ToString("f");
                        postdatalibclass.xpstruct.yj = YJlab.Text;
                        postdatalibclass.xpstruct.zl = bclsdform.ChangeAmount.ToString("f");
                        postdatalibclass.xpstruct.dj = bclsdform.VoucherAmount.ToString("f");
                        #region 无密度小票打印
                        // Clear comes first because Dictionary.Add throws on a key that is already
                        // present, which would abort the receipt on the second checkout.
                        xpvaluedict.Clear();
                        xpvaluedict.Add("ygh", sz.EmployeeNo);
                        xpvaluedict.Add("xsy", bclsdform.SalesmanCode);
                        xpvaluedict.Add("lsdh", postdatalibclass.xpstruct.lsdh);
                        xpvaluedict.Add("RQ", postdatalibclass.xpstruct.time);

                        xpvaluedict.Add("ys", YJlab.Text);
                        xpvaluedict.Add("ss", SSlab.Text);
                        xpvaluedict.Add("xj", bclsdform.CashAmount.ToString("f"));
                        xpvaluedict.Add("yl", bclsdform.UnionPayAmount.ToString("f"));
                        xpvaluedict.Add("kf", bclsdform.CardAmount.ToString("f"));
                        xpvaluedict.Add("djj", bclsdform.VoucherAmount.ToString("f"));
                        xpvaluedict.Add("zl", bclsdform.ChangeAmount.ToString("f"));
                        xpvaluedict.Add("hykh", postdatalibclass.xpstruct.hykh);
                        xpvaluedict.Add("kye", postdatalibclass.xpstruct.kye);
                        xpvaluedict.Add("bcjf", postdatalibclass.xpstruct.bcjf);
                        xpvaluedict.Add("kyjf", postdatalibclass.xpstruct.kyjf);
                        // zsl is the piece count shown in JSlab.
                        xpvaluedict.Add("hydb", hydb);
                        //总数量
                        xpvaluedict.Add("zsl", JSlab.Text);
                        
                        #endregion
                        // Printing at checkout depends on the XP setting; F4 can still reprint
                        // later.
                        if (IsXP())
                        {
                            PrintXPGrap();
                        }
                        #endregion

                        #region 清空信息
                        // The mobile order gets lsdh before IniLSDForControl replaces it with the
                        // next bill number.
                        if (sjdd_id != 0)
                        {
                            new APPVisterClass() { con = postdatalibclass.con }.UpdataLSDH(sjdd_id, lsdh);
                        }
                        sjdd_id = 0;
                        xsymc = null;
                        sjxsy_id = 0;
                        IniLSDForControl();
                        // The member is cleared after the new bill exists.
                        gmhyclass.iniHY(null, 0, lsdh);
                        SetHYCon();
                        // ent is reset so the next settle can signal it again.
                        ent.Reset();
                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch still sets ent so a waiter is released, then reports the error.
                ent.Set();
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }
        private void SSTextEdit_Enter(object sender, EventArgs e)
        {
            // Shared by both text boxes: it selects the text so the next scan or typed entry
            // replaces it, and tints the box while it has focus.
            TextBox _tb = (TextBox)sender;
            _tb.SelectAll();
            _tb.BackColor = Color.FromArgb(200, 250, 255);
        }
        private void SSTextEdit_Leave(object sender, EventArgs e)
        {
            TextBox _tb = (TextBox)sender;
            _tb.BackColor = Color.FromArgb(255, 255, 255);
        }

        #region C#截获WM_USER消息处理扫描枪输入
      
        protected override void DefWndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    // On 0x465, the characters that 0x466 collected in tmstr are moved into
                    // SPTMBox, or into HYKHBox when they start with HYBS. An Enter is then posted
                    // so that box's KeyDown handles the code as typed input.
                    case 0x465://开始
                        {
                            Control cn = GetCurrentCn();         //     获取当前活动控件
                            string tm = null;
                            // If a grid cell is being edited, the grid's OnPosDefWndProc supplies
                            // the code, which goes to SPTMBox with one Enter. Otherwise the text of
                            // the focused box is used.
                            if (PosSpDataGrid.EditingControl != null)
                            {
                                tm = PosSpDataGrid.OnPosDefWndProc();    //     是否是datagridview的编辑控件
                                if (!string.IsNullOrEmpty(tm))
                                {
                                    SPTMBox.Select();
                                    SPTMBox.Focus();
                                    SPTMBox.Text = tmstr;
                                    SPTMBox.SelectAll();
                                    PostMessage(SPTMBox.Handle, WM_KEYDOWN, 13, (int)1835009);
                                    return;
                                }
                            }
                            else
                            {
                                if (cn == null) return;
                                tm = cn.Text;
                                // Only the part before the first '.' is kept.
                                string[] strs = tm.Split(new char[1] { '.' });
                                //去除小数点
                                tm = strs[0];
                            }
                            if (string.IsNullOrEmpty(tm))//扫描条码为空
                            {
                                SPTMBox.Select();
                                SPTMBox.Focus();
                                SPTMBox.SelectAll();
                                return;
                            }
                            string strbt = null;
                            if (HYBS != null)
                            {
                                // strbt is the first HYBS.Length characters of the code. With HYBS
                                // null it stays null, and every code goes to SPTMBox.
                                if (tm.Length > HYBS.Length)
                                    strbt = tm.Substring(0, HYBS.Length);
                            }//获取扫描条码前几位
                            if (strbt != null && strbt == HYBS && HYBS != null)//输入的是会员卡号
                            {
                                if (!ActiveCn.Equals(HYKHBox))
                                {
                                    // When the scan went into another box, that box's text from
                                    // before the scan (ActiveCnOldText) is restored first.
                                    cn.Text = ActiveCnOldText;
                                    HYKHBox.Select();
                                    HYKHBox.Focus();
                                    HYKHBox.Text = tmstr;
                                    PostMessage(HYKHBox.Handle, WM_KEYDOWN, 13, (int)1835009);
                                }
                            }
                            else//输入的可能是商品条码
                            {
                                if (!ActiveCn.Equals(SPTMBox))
                                {
                                    cn.Text = ActiveCnOldText;
                                    SPTMBox.Text = tmstr;
                                    tmstr = null;
                                }
                                SPTMBox.Select();
                                SPTMBox.SelectAll();
                                SPTMBox.Focus();
                                // PostMessage queues the Enter, so SPTMBox_KeyDown runs after this
                                // handler returns, with focus already on the box.
                                PostMessage(SPTMBox.Handle, WM_KEYDOWN, 13, (int)1835009);
                            }
                            break;
                        }
                    case 0x466://进行中
                        {
                            // On 0x466, an LParam of 1 throws away what has been collected.
                            // Otherwise WParam is one character.
                            if ((Int32)m.LParam == 1)
                            {
                                tmstr = null;
                                break;
                            }
                            string asciiv = null;
                            asciiv += (char)(Int32)(Int32)m.WParam;
                            // The character is appended to tmstr only when it is an ASCII letter
                            // or digit.
                            if (Regex.IsMatch(asciiv, @"^[0-9]") || Regex.IsMatch(asciiv, @"^[A-Za-z]"))  // 商品条码
                                tmstr += (char)(Int32)m.WParam;
                            break;
                        }
                    default:
                        base.DefWndProc(ref m);
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private Control GetCurrentCn()
        {
            try
            {
                Control cn = null;
                // Returns SPTMBox or HYKHBox when one of them last had focus, and null otherwise.
                // While ActiveCn is still null the Equals call throws, and the catch returns null.
                if (ActiveCn.Equals(SPTMBox))
                {
                    cn = SPTMBox;
                    return cn;
                }
                else if (ActiveCn.Equals(HYKHBox))
                {
                    cn = HYKHBox;
                    return cn;
                }
                
                return cn;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion
        /// <summary>
        /// pos_Activated sets this when either text box gains focus.
        /// </summary>
        Control ActiveCn = null;//当前活动的控件
        /// <summary>
        /// The box's text at the moment it gained focus, used to undo scanned characters that
        /// landed in it.
        /// </summary>
        string ActiveCnOldText = null;
        /// <summary>
        /// Scan characters collected by DefWndProc on 0x466 and consumed on 0x465.
        /// </summary>
        string tmstr = null;
        private void pos_Activated(object sender, EventArgs e)
        {
            try
            {
                // Records the box and its text before any scan can type into it.
                ActiveCn = (Control)sender;
                //记录下来
                ActiveCnOldText = ActiveCn.Text;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 整单打折设置各单品金额
        /// </summary>
        private void ZDZKSet(double ss, double zk)
        {
            try
            {
                // Spreads the paid total ss over the rows whose zp_id is 0, treating zk as a
                // fraction. A row with SPLSJ 50 × spsl 2 and zk 0.8 gets xsje round(80 + 0.001, 2)
                // = 80.00, discount text 80 and dqlsj 40.00.
                double ye = ss;
                for (int i = 0; i < PosSpDataGrid.RowCount; i++)
                {
                    // A row with a nonzero zp_id keeps its amount, and its amount is not
                    // subtracted from ye.
                    if (Convert.ToInt32(PosSpDataGrid.Rows[i].Cells[12].FormattedValue.ToString()) != 0)
                    {
                        continue;
                    }
                    double yje = Convert.ToDouble(PosSpDataGrid.Rows[i].Cells[4].FormattedValue.ToString()) * Convert.ToDouble(PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString());
                    double xsje = Math.Round(yje * zk + 0.001, 2);
                    PosSpDataGrid.Rows[i].Cells[8].Value = xsje.ToString("f");
                    // The discount cell shows zk rounded to two places, times 100.
                    PosSpDataGrid.Rows[i].Cells[5].Value = (Math.Round(zk, 2) * 100).ToString();
                    double sl = Convert.ToDouble(PosSpDataGrid.Rows[i].Cells[7].FormattedValue.ToString());
                    if (sl != 0)
                    {
                        double dj = Math.Round(xsje / sl + 0.001, 2);
                        PosSpDataGrid.Rows[i].Cells[6].Value = dj.ToString("f");
                    }
                    ye -= xsje;
                }
                // Whatever the rounded row amounts leave of ss is added to the last row, so the
                // rows add up to ss. ss 100 over three rows of 33.33 leaves 0.01, which makes the
                // last row 33.34.
                if (ye != 0 && PosSpDataGrid.RowCount > 0)
                {
                    int last = PosSpDataGrid.RowCount - 1;
                    double xj = Convert.ToDouble(PosSpDataGrid.Rows[last].Cells[8].FormattedValue) + ye;
                    PosSpDataGrid.Rows[last].Cells[8].Value = xj.ToString();
                    double lsl = Convert.ToDouble(PosSpDataGrid.Rows[last].Cells[7].FormattedValue.ToString());
                    if (lsl != 0)
                    {
                        double ldj = Math.Round(xj / lsl + 0.001, 2);
                        PosSpDataGrid.Rows[last].Cells[6].Value = ldj.ToString("f");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("输入内容错误！请检查当前输入方法！", "系统提示");
            }
        }
        private void ZDZKbut_Click(object sender, EventArgs e)
        {
            try
            {
                // The button uses the same path as the Divide key, so its saved-bill check and
                // dialog are identical.
                F1_F12Handle(Keys.Divide);
            }
            catch (Exception ex)
            {
            }
        }
        private void HYKHBox_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (!mousehelp) return;
                toolTip1.SetToolTip(HYKHBox, "输入会员后请按回车确认\r注*取消本提示请进入前台设置中完成");
            }
            catch (Exception ex)
            {
            }
        }
        private void SSTextEdit_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (!mousehelp) return;
                TextBox _tb = (TextBox)sender;
                toolTip1.SetToolTip(_tb, "1、按del键删除商品表中的选择行\r2、按下F12可查找商品\r*取消本提示请进入前台设置中完成");
            }
            catch (Exception ex)
            {
            }
        }
        private void PosSpDataGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Cell tooltips and the help tooltip do not show together; cell tooltips come on
                // only when help tooltips are off.
                if (!mousehelp)
                {
                    PosSpDataGrid.ShowCellToolTips = true;
                    return;
                }
                PosSpDataGrid.ShowCellToolTips = false;
                toolTip1.SetToolTip(PosSpDataGrid, "1、按F2键进入编辑状态\r2、在列表中按上、下、左、右键可修改各单品\r数量、售价、折扣、小计。\r3、按下回车键结束修改。按del删除选择行\r注*取消本提示请进入前台设置中完成");
            }
            catch (Exception ex)
            {
            }
        }
        private void SPTMBox_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (!mousehelp) return;
                TextBox _tb = (TextBox)sender;
                toolTip1.SetToolTip(_tb, "1、按del键删除商品表中的选择行\r2、按下F12可查找商品\r*取消本提示请进入前台设置中完成");
            }
            catch (Exception ex)
            {
            }
        }
        private void KJSRbut_Click(object sender, EventArgs e)
        {
            try
            {
                // Maps each shortcut button to the key that F1_F12Handle expects, so buttons and
                // keys share one path.
                if (sender.Equals(DKQXbut))
                {
                    F1_F12Handle(Keys.Add);
                    return;
                }
                if (sender.Equals(QXbut))
                {
                    F1_F12Handle(Keys.F5);
                    return;
                }
                if (sender.Equals(GDQDbut))
                {
                    F1_F12Handle(Keys.F7);
                    return;
                }
                if (sender.Equals(THHHbut))
                {
                    F1_F12Handle(Keys.F8);
                    return;
                }
                if (sender.Equals(XPDYbut))
                {
                    F1_F12Handle(Keys.F4);
                    return;
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void THHHbut_Click(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.F8);
        }
        private void GDQDbut_Click(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.F7);
        }
        private void QTSETbut_Click(object sender, EventArgs e)
        {
            try
            {
                HelpForm helpform = new HelpForm();
                helpform.ShowDialog();
                // After the settings dialog closes, the printer, caption, drawer, display and
                // tooltip settings are reloaded. yzdj, kccheck and the IsZJML flag keep their
                // startup values.
                GetPrintName(ref printname);
                SetBT();
                IsQKLS();
                IsTMQ();
                IsKX();
                IsQX();
                mousehelp = IsToolip();
                toolTip1.ShowAlways = mousehelp;
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }
        private void CZSPbut_Click(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.F12);
        }
        private void DKQXbut_Click(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.Add);
        }
        private void QXbut_Click(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.F5);
        }
        private void pos_Enter(object sender, EventArgs e)
        {
            SetFocer();
        }
        private void DataGridTS_TextChanged(object sender, EventArgs e)
        {
        }
        private void KJSRbut_Click_1(object sender, EventArgs e)
        {
            F1_F12Handle(Keys.F4);
        }
        /// <summary>
        /// 接班
        /// </summary>
        private void JGbut_Click(object sender, EventArgs e)
        {
            try
            {
                RegisterForm registerform = new RegisterForm(database.con);
                registerform.pb = true;
                registerform.ShowDialog();
                // Cancelling keeps the current cashier.
                if (registerform.cancel)
                {
                    SetFocer();
                    return;
                }
                // The new login is stored, then a new bill number is created that carries the new
                // employee number.
                SetYGH(registerform.ygh, registerform.szymc, registerform.szyid, registerform.order);
                IniLSDForControl();
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }
        private void SCCXbut_Click(object sender, EventArgs e)
        {
            try
            {
                SalesDetailForm xsmxform = new SalesDetailForm(postdatalibclass.con);
                xsmxform.ShowDialog();
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }
        private void KQXbut_Click(object sender, EventArgs e)
        {
            try
            {
                // CKQXForm gets this form's postdatalibclass, so it works on the same connection.
                new CKQXForm() { tempposqtdatalibclas = postdatalibclass }.ShowDialog();
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }
        private void JZbut_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                btn.BackgroundImage = global::pos.Properties.Resources.jz2;
            }
            catch (Exception ex)
            {
            }
        }
        private void JZbut_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                btn.BackgroundImage = global::pos.Properties.Resources.jz1;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 结账
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs SPTMBox_KeyDown with Enter, so the checkout or item lookup finishes before
                // this returns.
                SPTMBox_KeyDown(SPTMBox, new KeyEventArgs(Keys.Return));
            }
            catch (Exception ex)
            {
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                // Adding WS_MINIMIZEBOX to the borderless form lets Windows minimise and restore
                // it from the taskbar.
                const int WS_MINIMIZEBOX = 0x00020000;
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style | WS_MINIMIZEBOX;
                return cp;
            }
        }
        /// <summary>
        /// 取手机订单
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads a mobile order into a fresh bill. Cancelling does nothing, and the order's
                // salesperson is kept for checkout.
                SJDDForm sjddform = new SJDDForm(postdatalibclass.con);
                sjddform.ShowDialog();
                if (sjddform.cancel)
                {
                    SetFocer();
                    return;
                }
                // An open or saved bill is replaced by a new one with no member before the order
                // lines are added.
                if (postdatalibclass.TBState == 1 || postdatalibclass.TBState == 2)
                {
                    IniLSDForControl();
                    gmhyclass.iniHY(null, 0, null);
                    SetHYCon();
                }
                int dd_id = sjddform.cldd_id;
                sjxsy_id = sjddform.xsy_id;
                xsymc = sjddform.xsymc;
                APPVisterClass appvister = new APPVisterClass();
                appvister.con = postdatalibclass.con;
                DataTable ddmx = appvister.GetDDMXTable(dd_id);
                // A null detail table stops here without setting sjdd_id.
                if (ddmx == null)
                {
                    MessageBox.Show("此订单没有商品！");
                    SetFocer();
                    return;
                }
                for (int i = 0; i < ddmx.Rows.Count; i++)
                {
                    int spzl_id = Convert.ToInt32(ddmx.Rows[i]["spzl_id"].ToString());
                    double sl = Convert.ToDouble(ddmx.Rows[i]["sl"].ToString());
                    double je = Convert.ToDouble(ddmx.Rows[i]["je"].ToString());
                    double dj = 0;
                    // The unit price is amount over quantity: 99.90 for 3 gives round(33.30 +
                    // 0.001, 2) = 33.30. A zero quantity keeps a price of 0.
                    if (sl != 0)
                    {
                        dj = Math.Round(je / sl + 0.001, 2);
                    }
                    // Out-of-stock lines are skipped one at a time, each with its own message, and
                    // the rest of the order still loads.
                    if (kccheck)
                    {
                        if (postdatalibclass.GetKC(spzl_id) <= 0)
                        {
                            MessageBox.Show("商品库存为0，禁止销售！");
                            continue;
                        }
                    }
                    int ret = postdatalibclass.InsertSJDDToQDLSTable(spzl_id, gmhyclass.hyid, sl, lsdh, sz.order, gmhyclass.hyzk, (gmhyclass.cz > 0), dj, yzdj);
                    // A result of 0 is reported as a price too low, and the line is not added.
                    if (ret == 0)
                    {
                        MessageBox.Show("售价过低，禁止销售！");
                    }
                    else
                    {
                        // As with scans, the result is a 1-based row position, and the new row's
                        // kc value goes to the status bar.
                        PosSpDataGrid.Rows[ret - 1].Selected = true;
                        if (PosSpDataGrid.CurrentCell != null)
                            PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[PosSpDataGrid.CurrentCell.ColumnIndex];
                        else PosSpDataGrid.CurrentCell = PosSpDataGrid.Rows[ret - 1].Cells[5];
                        string spkc = PosSpDataGrid.Rows[ret - 1].Cells[10].FormattedValue.ToString();
                        SPKCLab.Text = spkc;
                    }
                }
                // sjdd_id is set only after the lines are added, so checkout writes lsdh back to
                // this order.
                sjdd_id = dd_id;
                SetFocer();
            }
            catch (Exception ex)
            {
            }
        }

        #region Windows 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout: a borderless form whose TransparencyKey equals its BackColor, so
        /// any form area not covered by panels shows through. panel1 to panel3 act as the caption
        /// and handle MouseDown for dragging; panel8, panel9 and panel10 are close, maximise and
        /// minimise.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckoutForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.DBTlab = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Datelab = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.PosSpDataGrid = new NewDataGridView();
            this.CZSPbut = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.DataGridTS = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.AddHYbut = new System.Windows.Forms.Button();
            this.HYZKlab = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.YElab = new System.Windows.Forms.Label();
            this.HYGFlab = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.HYKHBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DKQXbut = new System.Windows.Forms.Button();
            this.KQXbut = new System.Windows.Forms.Button();
            this.JGbut = new System.Windows.Forms.Button();
            this.ZDZKbut = new System.Windows.Forms.Button();
            this.QTSETbut = new System.Windows.Forms.Button();
            this.XPDYbut = new System.Windows.Forms.Button();
            this.SCCXbut = new System.Windows.Forms.Button();
            this.THHHbut = new System.Windows.Forms.Button();
            this.GDQDbut = new System.Windows.Forms.Button();
            this.QXbut = new System.Windows.Forms.Button();
            this.QSpanel = new System.Windows.Forms.Panel();
            this.JSlab = new System.Windows.Forms.Label();
            this.SSlab = new System.Windows.Forms.Label();
            this.YJlab = new System.Windows.Forms.Label();
            this.SPTMBox = new System.Windows.Forms.TextBox();
            this.PosstatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.YGHLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.KCLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.SPKCLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PosSpDataGrid)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.QSpanel.SuspendLayout();
            this.PosstatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.DBTlab);
            this.panel1.Location = new System.Drawing.Point(78, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(819, 40);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Captionpanel_MouseDown);
            // 
            // DBTlab
            // 
            this.DBTlab.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.DBTlab.BackColor = System.Drawing.Color.Transparent;
            this.DBTlab.Font = new System.Drawing.Font("黑体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DBTlab.ForeColor = System.Drawing.Color.White;
            this.DBTlab.Location = new System.Drawing.Point(257, 5);
            this.DBTlab.Name = "DBTlab";
            this.DBTlab.Size = new System.Drawing.Size(370, 32);
            this.DBTlab.TabIndex = 0;
            this.DBTlab.Text = "收银前台";
            this.DBTlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.DBTlab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Captionpanel_MouseDown);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel2.Controls.Add(this.Datelab);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(183, 40);
            this.panel2.TabIndex = 1;
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Captionpanel_MouseDown);
            // 
            // Datelab
            // 
            this.Datelab.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Datelab.ForeColor = System.Drawing.Color.White;
            this.Datelab.Location = new System.Drawing.Point(13, 6);
            this.Datelab.Name = "Datelab";
            this.Datelab.Size = new System.Drawing.Size(147, 31);
            this.Datelab.TabIndex = 0;
            this.Datelab.Text = "label3";
            this.Datelab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.panel10);
            this.panel3.Controls.Add(this.panel9);
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Location = new System.Drawing.Point(818, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(183, 40);
            this.panel3.TabIndex = 2;
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Captionpanel_MouseDown);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.Transparent;
            this.panel10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel10.BackgroundImage")));
            this.panel10.Location = new System.Drawing.Point(100, 6);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(20, 20);
            this.panel10.TabIndex = 2;
            this.panel10.MouseLeave += new System.EventHandler(this.panel8_MouseLeave);
            this.panel10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.minpanel_MouseClick);
            this.panel10.MouseEnter += new System.EventHandler(this.panel8_MouseEnter);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.Transparent;
            this.panel9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel9.BackgroundImage")));
            this.panel9.Location = new System.Drawing.Point(126, 6);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(20, 20);
            this.panel9.TabIndex = 1;
            this.panel9.MouseLeave += new System.EventHandler(this.panel8_MouseLeave);
            this.panel9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Maxpanel_MouseClick);
            this.panel9.MouseEnter += new System.EventHandler(this.panel8_MouseEnter);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Transparent;
            this.panel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
            this.panel8.Location = new System.Drawing.Point(152, 6);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(20, 20);
            this.panel8.TabIndex = 0;
            this.panel8.MouseLeave += new System.EventHandler(this.panel8_MouseLeave);
            this.panel8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Closepanel_MouseClick);
            this.panel8.MouseEnter += new System.EventHandler(this.panel8_MouseEnter);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel4.Location = new System.Drawing.Point(0, 30);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(6, 700);
            this.panel4.TabIndex = 3;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.Location = new System.Drawing.Point(994, 30);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(6, 700);
            this.panel5.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
            this.panel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel6.Location = new System.Drawing.Point(0, 694);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1000, 6);
            this.panel6.TabIndex = 5;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(249)))), ((int)(((byte)(250)))));
            this.panel7.Controls.Add(this.PosSpDataGrid);
            this.panel7.Controls.Add(this.CZSPbut);
            this.panel7.Controls.Add(this.button1);
            this.panel7.Controls.Add(this.DataGridTS);
            this.panel7.Controls.Add(this.button2);
            this.panel7.Controls.Add(this.label7);
            this.panel7.Controls.Add(this.groupBox3);
            this.panel7.Controls.Add(this.DKQXbut);
            this.panel7.Controls.Add(this.KQXbut);
            this.panel7.Controls.Add(this.JGbut);
            this.panel7.Controls.Add(this.ZDZKbut);
            this.panel7.Controls.Add(this.QTSETbut);
            this.panel7.Controls.Add(this.XPDYbut);
            this.panel7.Controls.Add(this.SCCXbut);
            this.panel7.Controls.Add(this.THHHbut);
            this.panel7.Controls.Add(this.GDQDbut);
            this.panel7.Controls.Add(this.QXbut);
            this.panel7.Controls.Add(this.QSpanel);
            this.panel7.Controls.Add(this.SPTMBox);
            this.panel7.Controls.Add(this.PosstatusStrip);
            this.panel7.Location = new System.Drawing.Point(6, 40);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(990, 655);
            this.panel7.TabIndex = 6;
            this.panel7.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // PosSpDataGrid
            // 
            this.PosSpDataGrid.AllowUserToAddRows = false;
            this.PosSpDataGrid.AllowUserToResizeRows = false;
            this.PosSpDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PosSpDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.PosSpDataGrid.ColumnHeadersHeight = 30;
            this.PosSpDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.PosSpDataGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.PosSpDataGrid.Location = new System.Drawing.Point(-3, 3);
            this.PosSpDataGrid.MultiSelect = false;
            this.PosSpDataGrid.Name = "PosSpDataGrid";
            this.PosSpDataGrid.RowHeadersWidth = 25;
            this.PosSpDataGrid.RowTemplate.Height = 25;
            this.PosSpDataGrid.Size = new System.Drawing.Size(992, 475);
            this.PosSpDataGrid.TabIndex = 30;
            this.PosSpDataGrid.MouseEnter += new System.EventHandler(this.PosSpDataGrid_MouseEnter);
            // 
            // CZSPbut
            // 
            this.CZSPbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CZSPbut.BackColor = System.Drawing.Color.White;
            this.CZSPbut.FlatAppearance.BorderSize = 0;
            this.CZSPbut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.CZSPbut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.CZSPbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CZSPbut.Image = ((System.Drawing.Image)(resources.GetObject("CZSPbut.Image")));
            this.CZSPbut.Location = new System.Drawing.Point(176, 546);
            this.CZSPbut.Name = "CZSPbut";
            this.CZSPbut.Size = new System.Drawing.Size(23, 23);
            this.CZSPbut.TabIndex = 4;
            this.CZSPbut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CZSPbut.UseVisualStyleBackColor = false;
            this.CZSPbut.Click += new System.EventHandler(this.CZSPbut_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(205, 545);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 26);
            this.button1.TabIndex = 30;
            this.button1.Text = "结账(回车)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // DataGridTS
            // 
            this.DataGridTS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DataGridTS.AutoSize = true;
            this.DataGridTS.BackColor = System.Drawing.Color.Transparent;
            this.DataGridTS.Font = new System.Drawing.Font("黑体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DataGridTS.Location = new System.Drawing.Point(3, 492);
            this.DataGridTS.Name = "DataGridTS";
            this.DataGridTS.Size = new System.Drawing.Size(41, 12);
            this.DataGridTS.TabIndex = 35;
            this.DataGridTS.Text = "label4";
            this.DataGridTS.TextChanged += new System.EventHandler(this.DataGridTS_TextChanged);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(297, 545);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 26);
            this.button2.TabIndex = 43;
            this.button2.Text = "取手机订单";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(5, 530);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(281, 12);
            this.label7.TabIndex = 40;
            this.label7.Text = "提示：输入条码、款号、名称后按回车。按空格抹零";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.AddHYbut);
            this.groupBox3.Controls.Add(this.HYZKlab);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.YElab);
            this.groupBox3.Controls.Add(this.HYGFlab);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.HYKHBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(6, 573);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(594, 34);
            this.groupBox3.TabIndex = 39;
            this.groupBox3.TabStop = false;
            // 
            // AddHYbut
            // 
            this.AddHYbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AddHYbut.BackColor = System.Drawing.Color.White;
            this.AddHYbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AddHYbut.BackgroundImage")));
            this.AddHYbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AddHYbut.FlatAppearance.BorderSize = 0;
            this.AddHYbut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.AddHYbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddHYbut.Location = new System.Drawing.Point(221, 10);
            this.AddHYbut.Name = "AddHYbut";
            this.AddHYbut.Size = new System.Drawing.Size(22, 22);
            this.AddHYbut.TabIndex = 33;
            this.AddHYbut.UseVisualStyleBackColor = false;
            this.AddHYbut.Click += new System.EventHandler(this.AddHYbut_Click);
            // 
            // HYZKlab
            // 
            this.HYZKlab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.HYZKlab.AutoSize = true;
            this.HYZKlab.BackColor = System.Drawing.Color.Transparent;
            this.HYZKlab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HYZKlab.Location = new System.Drawing.Point(525, 13);
            this.HYZKlab.Name = "HYZKlab";
            this.HYZKlab.Size = new System.Drawing.Size(14, 14);
            this.HYZKlab.TabIndex = 17;
            this.HYZKlab.Text = "0";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(484, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 14);
            this.label6.TabIndex = 16;
            this.label6.Text = "折扣";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(355, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 14);
            this.label5.TabIndex = 15;
            this.label5.Text = "充值余额";
            // 
            // YElab
            // 
            this.YElab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.YElab.AutoSize = true;
            this.YElab.BackColor = System.Drawing.Color.Transparent;
            this.YElab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.YElab.Location = new System.Drawing.Point(424, 13);
            this.YElab.Name = "YElab";
            this.YElab.Size = new System.Drawing.Size(14, 14);
            this.YElab.TabIndex = 14;
            this.YElab.Text = "0";
            // 
            // HYGFlab
            // 
            this.HYGFlab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.HYGFlab.AutoSize = true;
            this.HYGFlab.BackColor = System.Drawing.Color.Transparent;
            this.HYGFlab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HYGFlab.Location = new System.Drawing.Point(295, 13);
            this.HYGFlab.Name = "HYGFlab";
            this.HYGFlab.Size = new System.Drawing.Size(14, 14);
            this.HYGFlab.TabIndex = 13;
            this.HYGFlab.Text = "0";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(254, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 14);
            this.label2.TabIndex = 12;
            this.label2.Text = "积分";
            // 
            // HYKHBox
            // 
            this.HYKHBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.HYKHBox.BackColor = System.Drawing.Color.White;
            this.HYKHBox.Font = new System.Drawing.Font("宋体", 11F);
            this.HYKHBox.Location = new System.Drawing.Point(127, 9);
            this.HYKHBox.Name = "HYKHBox";
            this.HYKHBox.Size = new System.Drawing.Size(117, 24);
            this.HYKHBox.TabIndex = 11;
            this.HYKHBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HYKHBox_KeyDown);
            this.HYKHBox.Leave += new System.EventHandler(this.SSTextEdit_Leave);
            this.HYKHBox.Enter += new System.EventHandler(this.SSTextEdit_Enter);
            this.HYKHBox.MouseEnter += new System.EventHandler(this.HYKHBox_MouseEnter);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(9, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 14);
            this.label1.TabIndex = 10;
            this.label1.Text = "会员卡号\\电话F3";
            // 
            // DKQXbut
            // 
            this.DKQXbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DKQXbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DKQXbut.BackgroundImage")));
            this.DKQXbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DKQXbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.DKQXbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DKQXbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DKQXbut.Location = new System.Drawing.Point(483, 545);
            this.DKQXbut.Name = "DKQXbut";
            this.DKQXbut.Size = new System.Drawing.Size(90, 26);
            this.DKQXbut.TabIndex = 27;
            this.DKQXbut.Text = "打开钱箱+";
            this.DKQXbut.UseVisualStyleBackColor = true;
            this.DKQXbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.DKQXbut.Click += new System.EventHandler(this.DKQXbut_Click);
            this.DKQXbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // KQXbut
            // 
            this.KQXbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.KQXbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KQXbut.BackgroundImage")));
            this.KQXbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.KQXbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.KQXbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.KQXbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.KQXbut.Location = new System.Drawing.Point(612, 617);
            this.KQXbut.Name = "KQXbut";
            this.KQXbut.Size = new System.Drawing.Size(90, 26);
            this.KQXbut.TabIndex = 26;
            this.KQXbut.Text = "查看钱箱";
            this.KQXbut.UseVisualStyleBackColor = true;
            this.KQXbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.KQXbut.Click += new System.EventHandler(this.KQXbut_Click);
            this.KQXbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // JGbut
            // 
            this.JGbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.JGbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("JGbut.BackgroundImage")));
            this.JGbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.JGbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.JGbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.JGbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.JGbut.Location = new System.Drawing.Point(794, 617);
            this.JGbut.Name = "JGbut";
            this.JGbut.Size = new System.Drawing.Size(90, 26);
            this.JGbut.TabIndex = 9;
            this.JGbut.Text = "接班|锁屏";
            this.JGbut.UseVisualStyleBackColor = true;
            this.JGbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.JGbut.Click += new System.EventHandler(this.JGbut_Click);
            this.JGbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // ZDZKbut
            // 
            this.ZDZKbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ZDZKbut.BackColor = System.Drawing.Color.White;
            this.ZDZKbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ZDZKbut.BackgroundImage")));
            this.ZDZKbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ZDZKbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.ZDZKbut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ZDZKbut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ZDZKbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ZDZKbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ZDZKbut.Location = new System.Drawing.Point(390, 545);
            this.ZDZKbut.Margin = new System.Windows.Forms.Padding(0);
            this.ZDZKbut.Name = "ZDZKbut";
            this.ZDZKbut.Size = new System.Drawing.Size(90, 26);
            this.ZDZKbut.TabIndex = 29;
            this.ZDZKbut.Text = "整单打折/";
            this.ZDZKbut.UseVisualStyleBackColor = false;
            this.ZDZKbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.ZDZKbut.Click += new System.EventHandler(this.ZDZKbut_Click);
            this.ZDZKbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // QTSETbut
            // 
            this.QTSETbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.QTSETbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("QTSETbut.BackgroundImage")));
            this.QTSETbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.QTSETbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.QTSETbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.QTSETbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.QTSETbut.Location = new System.Drawing.Point(884, 617);
            this.QTSETbut.Name = "QTSETbut";
            this.QTSETbut.Size = new System.Drawing.Size(90, 26);
            this.QTSETbut.TabIndex = 8;
            this.QTSETbut.Text = "前台设置";
            this.QTSETbut.UseVisualStyleBackColor = true;
            this.QTSETbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.QTSETbut.Click += new System.EventHandler(this.QTSETbut_Click);
            this.QTSETbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // XPDYbut
            // 
            this.XPDYbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.XPDYbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("XPDYbut.BackgroundImage")));
            this.XPDYbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.XPDYbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.XPDYbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.XPDYbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.XPDYbut.Location = new System.Drawing.Point(246, 617);
            this.XPDYbut.Name = "XPDYbut";
            this.XPDYbut.Size = new System.Drawing.Size(94, 26);
            this.XPDYbut.TabIndex = 25;
            this.XPDYbut.Text = "补打小票F4";
            this.XPDYbut.UseVisualStyleBackColor = true;
            this.XPDYbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.XPDYbut.Click += new System.EventHandler(this.KJSRbut_Click);
            this.XPDYbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // SCCXbut
            // 
            this.SCCXbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SCCXbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SCCXbut.BackgroundImage")));
            this.SCCXbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SCCXbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.SCCXbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SCCXbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SCCXbut.Location = new System.Drawing.Point(704, 617);
            this.SCCXbut.Name = "SCCXbut";
            this.SCCXbut.Size = new System.Drawing.Size(90, 26);
            this.SCCXbut.TabIndex = 7;
            this.SCCXbut.Text = "售出查询";
            this.SCCXbut.UseVisualStyleBackColor = true;
            this.SCCXbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.SCCXbut.Click += new System.EventHandler(this.SCCXbut_Click);
            this.SCCXbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // THHHbut
            // 
            this.THHHbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.THHHbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("THHHbut.BackgroundImage")));
            this.THHHbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.THHHbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.THHHbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.THHHbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.THHHbut.Location = new System.Drawing.Point(521, 617);
            this.THHHbut.Name = "THHHbut";
            this.THHHbut.Size = new System.Drawing.Size(90, 26);
            this.THHHbut.TabIndex = 6;
            this.THHHbut.Text = "退货换货F8";
            this.THHHbut.UseVisualStyleBackColor = true;
            this.THHHbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.THHHbut.Click += new System.EventHandler(this.THHHbut_Click);
            this.THHHbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // GDQDbut
            // 
            this.GDQDbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.GDQDbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GDQDbut.BackgroundImage")));
            this.GDQDbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.GDQDbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.GDQDbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GDQDbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GDQDbut.Location = new System.Drawing.Point(431, 617);
            this.GDQDbut.Name = "GDQDbut";
            this.GDQDbut.Size = new System.Drawing.Size(90, 26);
            this.GDQDbut.TabIndex = 5;
            this.GDQDbut.Text = "挂单取单F7";
            this.GDQDbut.UseVisualStyleBackColor = true;
            this.GDQDbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.GDQDbut.Click += new System.EventHandler(this.GDQDbut_Click);
            this.GDQDbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // QXbut
            // 
            this.QXbut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.QXbut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("QXbut.BackgroundImage")));
            this.QXbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.QXbut.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.QXbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.QXbut.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.QXbut.Location = new System.Drawing.Point(340, 617);
            this.QXbut.Name = "QXbut";
            this.QXbut.Size = new System.Drawing.Size(90, 26);
            this.QXbut.TabIndex = 4;
            this.QXbut.Text = "开始新单F5";
            this.QXbut.UseVisualStyleBackColor = true;
            this.QXbut.MouseLeave += new System.EventHandler(this.CZSPbut_MouseLeave);
            this.QXbut.Click += new System.EventHandler(this.QXbut_Click);
            this.QXbut.MouseEnter += new System.EventHandler(this.CZSPbut_MouseEnter);
            // 
            // QSpanel
            // 
            this.QSpanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.QSpanel.BackColor = System.Drawing.SystemColors.Control;
            this.QSpanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("QSpanel.BackgroundImage")));
            this.QSpanel.Controls.Add(this.JSlab);
            this.QSpanel.Controls.Add(this.SSlab);
            this.QSpanel.Controls.Add(this.YJlab);
            this.QSpanel.Location = new System.Drawing.Point(619, 505);
            this.QSpanel.Name = "QSpanel";
            this.QSpanel.Size = new System.Drawing.Size(365, 100);
            this.QSpanel.TabIndex = 0;
            // 
            // JSlab
            // 
            this.JSlab.AutoSize = true;
            this.JSlab.BackColor = System.Drawing.Color.Transparent;
            this.JSlab.Font = new System.Drawing.Font("黑体", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.JSlab.Location = new System.Drawing.Point(270, 66);
            this.JSlab.Name = "JSlab";
            this.JSlab.Size = new System.Drawing.Size(28, 29);
            this.JSlab.TabIndex = 3;
            this.JSlab.Text = "0";
            // 
            // SSlab
            // 
            this.SSlab.AutoSize = true;
            this.SSlab.BackColor = System.Drawing.Color.Transparent;
            this.SSlab.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SSlab.Location = new System.Drawing.Point(52, 14);
            this.SSlab.Name = "SSlab";
            this.SSlab.Size = new System.Drawing.Size(33, 35);
            this.SSlab.TabIndex = 1;
            this.SSlab.Text = "0";
            // 
            // YJlab
            // 
            this.YJlab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.YJlab.AutoSize = true;
            this.YJlab.BackColor = System.Drawing.Color.Transparent;
            this.YJlab.Font = new System.Drawing.Font("黑体", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.YJlab.Location = new System.Drawing.Point(57, 66);
            this.YJlab.Name = "YJlab";
            this.YJlab.Size = new System.Drawing.Size(28, 29);
            this.YJlab.TabIndex = 0;
            this.YJlab.Text = "0";
            // 
            // SPTMBox
            // 
            this.SPTMBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SPTMBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SPTMBox.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SPTMBox.Location = new System.Drawing.Point(5, 545);
            this.SPTMBox.Name = "SPTMBox";
            this.SPTMBox.Size = new System.Drawing.Size(198, 26);
            this.SPTMBox.TabIndex = 1;
            this.SPTMBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SPTMBox_KeyDown);
            this.SPTMBox.Leave += new System.EventHandler(this.SSTextEdit_Leave);
            this.SPTMBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SPTMBox_KeyPress);
            this.SPTMBox.Enter += new System.EventHandler(this.SSTextEdit_Enter);
            this.SPTMBox.MouseEnter += new System.EventHandler(this.SPTMBox_MouseEnter);
            // 
            // PosstatusStrip
            // 
            this.PosstatusStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PosstatusStrip.AutoSize = false;
            this.PosstatusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(230)))));
            this.PosstatusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.PosstatusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.PosstatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.YGHLabel,
            this.KCLab,
            this.SPKCLab});
            this.PosstatusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.PosstatusStrip.Location = new System.Drawing.Point(5, 611);
            this.PosstatusStrip.Name = "PosstatusStrip";
            this.PosstatusStrip.Size = new System.Drawing.Size(978, 40);
            this.PosstatusStrip.TabIndex = 1;
            this.PosstatusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("黑体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(250)))));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(41, 35);
            this.toolStripStatusLabel1.Text = "收银员";
            // 
            // YGHLabel
            // 
            this.YGHLabel.AutoSize = false;
            this.YGHLabel.BackColor = System.Drawing.SystemColors.Control;
            this.YGHLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.YGHLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.YGHLabel.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.YGHLabel.Name = "YGHLabel";
            this.YGHLabel.Size = new System.Drawing.Size(50, 30);
            // 
            // KCLab
            // 
            this.KCLab.AutoSize = false;
            this.KCLab.BackColor = System.Drawing.SystemColors.Control;
            this.KCLab.Font = new System.Drawing.Font("黑体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.KCLab.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(250)))));
            this.KCLab.LinkColor = System.Drawing.Color.White;
            this.KCLab.Name = "KCLab";
            this.KCLab.Size = new System.Drawing.Size(35, 35);
            this.KCLab.Text = "库存";
            // 
            // SPKCLab
            // 
            this.SPKCLab.AutoSize = false;
            this.SPKCLab.BackColor = System.Drawing.SystemColors.Control;
            this.SPKCLab.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.SPKCLab.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.SPKCLab.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SPKCLab.Name = "SPKCLab";
            this.SPKCLab.Size = new System.Drawing.Size(60, 30);
            this.SPKCLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CheckoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CheckoutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收银台";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.pos_Load);
            this.Enter += new System.EventHandler(this.pos_Enter);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PosSpDataGrid)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.QSpanel.ResumeLayout(false);
            this.QSpanel.PerformLayout();
            this.PosstatusStrip.ResumeLayout(false);
            this.PosstatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel QSpanel;
        private System.Windows.Forms.StatusStrip PosstatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel YGHLabel;
        private System.Windows.Forms.Button QXbut;
        private System.Windows.Forms.Button THHHbut;
        private System.Windows.Forms.Button GDQDbut;
        private System.Windows.Forms.Button QTSETbut;
        private System.Windows.Forms.Button SCCXbut;
        private System.Windows.Forms.Button JGbut;
        /// <summary>
        /// The member card box. Enter looks up the member, and its focus is recorded for scanner
        /// routing.
        /// </summary>
        private System.Windows.Forms.TextBox HYKHBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label YElab;
        private System.Windows.Forms.Label HYGFlab;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label HYZKlab;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button DKQXbut;
        private System.Windows.Forms.Button KQXbut;
        private System.Windows.Forms.Button XPDYbut;
        private System.Windows.Forms.Button ZDZKbut;
        /// <summary>
        /// Shows the piece count summed in FrshSSYJCon. It goes into the XML receipt as zsl.
        /// </summary>
        private System.Windows.Forms.Label JSlab;
        private System.Windows.Forms.Label SSlab;
        /// <summary>
        /// Shows the original total computed in FrshSSYJCon. It is the ys value passed to
        /// SettlePayment and printed on the receipt.
        /// </summary>
        private System.Windows.Forms.Label YJlab;
        /// <summary>
        /// A custom grid type. This form sets its updataprant event, postdatalibclass and yzdj.
        /// </summary>
        private NewDataGridView PosSpDataGrid;
        /// <summary>
        /// SetFocer returns focus here after most actions, and its KeyDown is where scans, lookups
        /// and checkout begin.
        /// </summary>
        private System.Windows.Forms.TextBox SPTMBox;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label DBTlab;
        private System.Windows.Forms.Button CZSPbut;
        private System.Windows.Forms.ToolStripStatusLabel KCLab;
        private System.Windows.Forms.ToolStripStatusLabel SPKCLab;
        private System.Windows.Forms.Button AddHYbut;
        private System.Windows.Forms.Label Datelab;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// The hint line under the grid, set by GridHandle and by the bill actions.
        /// </summary>
        private System.Windows.Forms.Label DataGridTS;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        #endregion
    }
}
