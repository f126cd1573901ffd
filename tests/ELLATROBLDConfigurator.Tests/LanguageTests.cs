/*
 * Checks message lookup by key, the key itself coming back for a missing text, and SetLanguage
 * recaptioning controls on a form. Each test sets the current language first, so no test depends
 * on the language another test left behind.
 */
using System.Windows.Forms;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.Globalization;
using ELLATRO.WinControl;
using Xunit;

namespace ELLATROBLDConfigurator.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ChineseAfterZhCn()
        {
            Language.SetCurrentLanguage("zh-CN");
            Assert.Equal("错误", Language.GetMessage(AppMsgConst.MSG_ER_TITLE));
        }

        [Fact]
        public void EnglishForEnglish()
        {
            Language.SetCurrentLanguage("English");
            Assert.Equal("Error", Language.GetMessage(AppMsgConst.MSG_ER_TITLE));
        }

        [Fact]
        public void MissingTextGivesTheKey()
        {
            Language.SetCurrentLanguage("en-US");
            Assert.Equal("NoSuchKey", Language.GetMessage("NoSuchKey"));
        }

        [Fact]
        public void SetLanguageCaptionsAControlOnAForm()
        {
            Language.SetCurrentLanguage("zh-CN");
            Form form = new Form();
            form.Controls.Add(new SCLScript());
            Language.SetLanguage(form);
            // Find with true searches nested children, so it reaches the run button inside
            // SCLScript's button panel by its Name.
            Assert.Equal("运行", form.Controls.Find("sclScriptRunButton", true)[0].Text);
        }
    }
}
