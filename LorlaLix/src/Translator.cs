/*
 * Takes a controller and a TransLang pair but keeps neither, as both member bodies are empty.
 */
using CommonTool;

namespace LorlaLix
{
    /// <summary>
    /// 翻訳の言語の組合せ（翻訳そのものは WebHtmlService.getTranslatorInfoByWord）
    /// </summary>
    public class Translator
    {
        public Translator(BaseController controller)
        {
        }

        public void SetTransLang(TransLang lang)
        {
        }
    }
}
