// Stand-in for the SolbeRia user-centre SDK (the client of the maker's server) and for the
// signed-in account, neither of which can be had here. Only the members that the program calls.
// The server's record of who follows the WeChat account is the file weixin-followers.txt in the
// user's temp folder: one device code or user name a line.
using System;
using System.IO;

namespace SolbeRiaLibrary.APISdk.Model.UCenterOutput
{
    public class OutputForWeiXinSubcribeStatu
    {
        // 1 means following.
        public int SubScribeStatus { get; set; }
    }
}

namespace SolbeRiaLibrary.APISdk.Utils
{
    public static class HardDeviceUtils
    {
        public static string GetDeviceCode()
        {
            return Environment.MachineName;
        }
    }
}

namespace SolbeRiaLibrary.APISdk.ServiceAPI
{
    using SolbeRiaLibrary.APISdk.Model.UCenterOutput;
    using SolbeRiaLibrary.APISdk.Utils;

    public static class WeiXinAPIUtil
    {
        public static OutputForWeiXinSubcribeStatu GetDeviceWeiXinSubscribeStatus()
        {
            return GetStatus(HardDeviceUtils.GetDeviceCode());
        }

        public static OutputForWeiXinSubcribeStatu GetUserWeiXinSubscribeStatus(string userName)
        {
            return GetStatus(userName);
        }

        static OutputForWeiXinSubcribeStatu GetStatus(string follower)
        {
            string file = Path.Combine(Path.GetTempPath(), "weixin-followers.txt");
            bool follows = File.Exists(file) && Array.IndexOf(File.ReadAllLines(file), follower) >= 0;
            return new OutputForWeiXinSubcribeStatu { SubScribeStatus = follows ? 1 : 0 };
        }
    }
}

namespace MailSend.Other.PublicValue
{
    public static class SolbeRia
    {
        public static string UserName = Environment.UserName;
        public static string Password = "";

        public static void Out(string userName, string password, int type)
        {
            Console.WriteLine(string.Format("时间{0}：退出账号：{1}，类型：{2}", DateTime.Now, userName, type));
        }
    }
}
