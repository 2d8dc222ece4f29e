/*
 * A WPF dialog shows a web page in an embedded browser while a separate thread polls a
 * subscription-status service every four seconds until the status is 1. It then saves a "1" flag
 * under the device code and reloads the page with sk=1 and an empty Captcha. Script on the page
 * calls back through HtmlPublic, the browser's ObjectForScripting, to skip or accept the dialog.
 * Skip saves the same flag when the checkbox is ticked. Closing the window calls SolbeRia.Out and
 * aborts the polling thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Windows.Interop;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Diagnostics;
using quaravel.IntegratedMarketing.Core;

namespace WeChat.Login
{
    /// <summary>
    /// ChouWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ChouWindow : Window
    {
        /// <summary>
        /// Kept so Window_Closing can abort the polling loop.
        /// </summary>
        private Thread thread = null;
        private delegate void deleCheckResult();
        /// <summary>
        /// Raised on the polling thread, so its handler must marshal work to the UI thread.
        /// </summary>
        private event deleCheckResult CheckResult;

        /// <summary>
        /// "try" selects the device-level status query; any other value queries by the current user
        /// name.
        /// </summary>
        string BaseFrom = "";

        public ChouWindow(string sCaptcha, string basefrom)
        {
            InitializeComponent();
            BaseFrom = basefrom;
          
            // The browser border stays hidden until a page finishes loading. This swaps it in for
            // the loading text.
            this.WbBrowser.LoadCompleted += (so, se) =>
            {
                BdBrowser.Visibility = Visibility.Visible;
                this.txt_Loading.Visibility = Visibility.Hidden;
            };
            this.sCaptcha = sCaptcha;
            // Built with this window so Window.GetWindow resolves the owner that Skip and Enter
            // call back into.
            htmlPublicObj = new HtmlPublic(this);
            CheckResult += new deleCheckResult(() =>
            {
                // Dispatcher.Invoke runs setResult on the UI thread, which owns the browser
                // control, and blocks the polling thread until it finishes.
                this.Dispatcher.Invoke(new Action(setResult));
            });
            // Polling starts in the constructor, before the window is shown. The thread is not
            // marked as background, so it keeps the process alive until it ends or is aborted.
            thread = new Thread(CheckStat);
            thread.Start();
        }

        //关注状态判断
        private void CheckStat()
        {
            try
            {
                // Polls every 4 seconds until the status is 1. A failed request or no result is
                // tried again at the next poll. Any other exception ends polling silently,
                // including the ThreadAbortException raised when the window closes.
                while (true)
                {
                    SolbeRiaLibrary.APISdk.Model.UCenterOutput.OutputForWeiXinSubcribeStatu result = null;
                    try
                    {
                        if (BaseFrom == "try")
                        {
                            result = SolbeRiaLibrary.APISdk.ServiceAPI.WeiXinAPIUtil.GetDeviceWeiXinSubscribeStatus();

                        }
                        else
                        {
                            result = SolbeRiaLibrary.APISdk.ServiceAPI.WeiXinAPIUtil.GetUserWeiXinSubscribeStatus(MailSend.Other.PublicValue.SolbeRia.UserName);
                        }
                    }
                    catch
                    { }
                    if (result != null && result.SubScribeStatus == 1)
                    {
                        CheckResult(); break;
                    }

                    // With no result, the null-conditional prints an empty status.
                    Console.WriteLine(string.Format("时间{0}：当前绑定状态：{1}", DateTime.Now, result?.SubScribeStatus));
                    Thread.Sleep(4000);
                }
            }
            catch
            { }

        }


        private void setResult()
        {
            // Writes the same device-keyed flag as Skip with the checkbox ticked.
            string hardCode = SolbeRiaLibrary.APISdk.Utils.HardDeviceUtils.GetDeviceCode();
            BizQQSend.AppLogin.QR.RegUnit.SaveSetting(hardCode, "1");/*将关注状态写入注册表，不再显示该窗口*/

            this.WbBrowser.Navigate(string.Format("http://www.lucky-wheel.example/turntable.html?Captcha={0}&sk=1"
                , ""));


        }
        string sCaptcha;
        HtmlPublic htmlPublicObj = null;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before the first Navigate so the page script can reach Skip, Enter and Open_Url.
            this.WbBrowser.ObjectForScripting = htmlPublicObj;
            this.WbBrowser.Navigate(string.Format("http://www.lucky-wheel.example/turntable.html?Captcha={0}&sk=0"
                , sCaptcha));

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close, however the dialog ended, always with code 6.
            MailSend.Other.PublicValue.SolbeRia.Out(MailSend.Other.PublicValue.SolbeRia.UserName, MailSend.Other.PublicValue.SolbeRia.Password, 6);

            if (thread != null)
                thread.Abort();
        }


        //跳过
        public void Skip_CallBack()
        {
            try
            {
                // IsChecked is bool?, and == true is false for null.
                if (chk_NeverShow.IsChecked == true)
                {
                    string hardCode = SolbeRiaLibrary.APISdk.Utils.HardDeviceUtils.GetDeviceCode();
                    BizQQSend.AppLogin.QR.RegUnit.SaveSetting(hardCode, "1");/*将关注状态写入注册表，不再显示该窗口*/
                }

                // Setting DialogResult closes the window and so triggers Window_Closing. It throws
                // when the window was not opened with ShowDialog, and the catch then closes it
                // directly.
                this.DialogResult = true;
            }
            catch
            {
                this.Close();
                
            }
        }

        public void Enter_CallBack()
        {
            this.DialogResult = true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets a left-button press on any unhandled area drag the borderless window.
            this.DragMove();
        }

        private void txt_skip_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void txt_skip_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void txt_skip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            Skip_CallBack();
        }
    }
}

namespace quaravel.IntegratedMarketing.Core
{
    //H5交互
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class HtmlPublic
    {
        /// <summary>
        /// Replaced by the window that contains the placement target when the one-argument
        /// constructor is used.
        /// </summary>
        Window owner = new Window();
        public HtmlPublic(FrameworkElement placementTarget)
        {
            owner = Window.GetWindow(placementTarget); //获取窗体对象
        }

        public HtmlPublic()
        {
        }


        public void Open_Url(string url)
        {
            Uri uri;
            // Only absolute http or https addresses pass. Anything else is ignored without error.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;
            // Hands the address to the shell, which opens it in the default browser.
            Process.Start(uri.AbsoluteUri);
        }

        public void Skip()
        {
            // Script callbacks are forwarded to the owning ChouWindow's handlers.
            WeChat.Login.ChouWindow window = owner as WeChat.Login.ChouWindow;
            window.Skip_CallBack();
        }


        public void Enter()
        {
            WeChat.Login.ChouWindow window = owner as WeChat.Login.ChouWindow;
            window.Enter_CallBack();
        }
    }
}
