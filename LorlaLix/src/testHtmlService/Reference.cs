namespace LorlaLix.testHtmlService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///setDicInfoByKbn の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setDicInfoByKbnCompletedEventHandler(object sender, setDicInfoByKbnCompletedEventArgs e);
    
    /// <summary>
    ///getDictionaryTypes の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDictionaryTypesCompletedEventHandler(object sender, getDictionaryTypesCompletedEventArgs e);
    
    /// <summary>
    ///getDictionaryInfoByWord の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDictionaryInfoByWordCompletedEventHandler(object sender, getDictionaryInfoByWordCompletedEventArgs e);
    
    /// <summary>
    ///getTranslatorInfoBySentence の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getTranslatorInfoBySentenceCompletedEventHandler(object sender, getTranslatorInfoBySentenceCompletedEventArgs e);
}
