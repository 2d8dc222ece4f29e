/*
 * Checks that RegUnit reads an empty string for a never-saved key and returns a saved value, then
 * deletes that key.
 */
using System;
using BizQQSend.AppLogin.QR;
using Microsoft.VisualBasic;
using Xunit;

namespace Security.Tests
{
    public class RegUnitTests
    {
        [Fact]
        public void SavedFlagIsReadBackAndUnsavedKeyReadsEmpty()
        {
            // A new GUID key ensures no earlier run saved it.
            string key = "test-" + Guid.NewGuid().ToString("N");
            Assert.Equal("", RegUnit.GetSetting(key));

            RegUnit.SaveSetting(key, "1");
            Assert.Equal("1", RegUnit.GetSetting(key));

            Interaction.DeleteSetting("weixin", "userinfo", key);
        }
    }
}
