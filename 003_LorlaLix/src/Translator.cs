using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 翻訳の言語の組合せ（翻訳そのものは WebHtmlService.getTranslatorInfoByWord）
    /// </summary>
    public class Translator
    {
        private BaseController Controller;

        /// <summary>
        /// 現在の組合せ（例 TYPE_CHN_ENG）
        /// </summary>
        public TransLang TransLang { get; private set; }

        public Translator(BaseController controller)
        {
            Controller = controller;
        }

        public void SetTransLang(TransLang lang)
        {
            TransLang = lang;
        }
    }
}
