/*
 * Stores and reads string values by key in the per-user Visual Basic settings area of the
 * registry, under one fixed application and section; any exception is swallowed, and reads fall
 * back to an empty string.
 */
using Microsoft.VisualBasic;

namespace BizQQSend.AppLogin.QR
{
    public static class RegUnit
    {
        public static void SaveSetting(string key, string value)
        {
            try
            {
                Interaction.SaveSetting("weixin", "userinfo", key, value);
            }
            catch { }
        }

        public static string GetSetting(string key)
        {
            try
            {

                return Interaction.GetSetting("weixin", "userinfo", key, "");
            }
            catch
            {
                return "";
            }
        }
    }
}
