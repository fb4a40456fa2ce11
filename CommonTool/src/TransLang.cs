/*
 * Reversing a language pair swaps its two three-digit halves, as in TYPE_CHN_ENG 156840 and
 * TYPE_ENG_CHN 840156.
 */
namespace CommonTool
{
    /**
	 * 翻译语言
	 */
    public enum TransLang
    {
        TYPE_CHN_ENG = 156840,
        TYPE_ENG_CHN = 840156,
        TYPE_CHN_KOR = 156410,
        TYPE_KOR_CHN = 410156,
        TYPE_JPN_ENG = 392840,
        TYPE_ENG_JPN = 840392,
        TYPE_JPN_CHN = 392156,
        TYPE_CHN_JPN = 156392,
        // 読み上げ言語（1：日本語）
        JapLang = 1,
    }

}
