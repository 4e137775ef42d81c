/*
 * Splash form that checks for a running copy through a named mutex and then passes startup to
 * startfn on its own message loop. startfn builds the checkout form, tests the database connection
 * and shows the sign-in dialog modally. It then either closes the splash or hands the signed-in
 * cashier's details to the checkout form and shows it.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace pos {
    public class StartForm : Form {
        private void StartForm_Load(object sender, EventArgs e) {
            try {
                base.TopMost = false;
                bool createdNew;
                // A false createdNew means a mutex named POS already exists elsewhere; when the
                // mutex is new, ownership is released at once and the field keeps the handle open.
                this.newMutex = new Mutex(true, "POS", out createdNew);
                if (createdNew) { this.newMutex.ReleaseMutex(); }
                else {
                    MessageBox.Show("收银程序已经在运行中!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    base.Close();
                    return;
                }
                // Start-up runs on this thread's loop: two message loops on Mono's one X connection hang.
                base.BeginInvoke(new MethodInvoker(delegate { StartForm.startfn(this); }));
            }
            catch (Exception) { }
        }

        public StartForm() { this.InitializeComponent(); }

        private static void startfn(object obj) {
            try {
                CheckoutForm pos = new CheckoutForm();
                if (!pos.database.ConnectData()) {
                    ((StartForm)obj).Invoke(new MethodInvoker(delegate {
                        MessageBox.Show("数据库连接失败!", "兴客隆提示");
                        ((StartForm)obj).Close();
                    }));
                    return;
                }

                RegisterForm register = new RegisterForm(pos.database.con);
                ((StartForm)obj).Invoke(new MethodInvoker(delegate {
                    ((StartForm)obj).Hide();
                }));
                register.ShowDialog();
                if (register.cancel)
                    ((StartForm)obj).Invoke(new MethodInvoker(delegate {
                        ((StartForm)obj).Close();
                    }));
                else {
                    pos.SetYGH(register.ygh, register.szymc, register.szyid, register.order);
                    // The checkout form shows on the splash's loop; 确定退出 ends it with Application.Exit.
                    pos.Show();
                }
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(StartForm));
            base.SuspendLayout();
            base.AutoScaleDimensions = new global::System.Drawing. SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (global::System.Drawing. Image)manager.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new global::System.Drawing. Size(400, 300);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (global::System.Drawing. Icon)manager.GetObject("$this.Icon");
            base.Name = "StartForm";
            base.Opacity = 0.9;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "StartForm";
            base.Load += new EventHandler(this.StartForm_Load);
            base.ResumeLayout(false);
        }

        private Mutex newMutex = null;
        private System.ComponentModel.IContainer components = null;
    }
}
