using System;
using BizQQSend.AppLogin.QR;
using SolbeRiaLibrary.APISdk.Utils;

namespace WeChat.Login
{
    public static class Program
    {
        // Args: captcha, then the entry ("try" for the device, anything else for the signed-in user).
        [STAThread]
        public static void Main(string[] args)
        {
            // "1" under the device code is the flag that keeps the window from showing again.
            if (RegUnit.GetSetting(HardDeviceUtils.GetDeviceCode()) == "1")
                return;

            new ChouWindow(args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : "try").ShowDialog();
        }
    }
}
