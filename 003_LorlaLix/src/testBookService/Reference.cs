namespace LorlaLix.testBookService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///downloadBookInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void downloadBookInfoCompletedEventHandler(object sender, downloadBookInfoCompletedEventArgs e);
    
    /// <summary>
    ///getBookListInfoByBookCd の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookListInfoByBookCdCompletedEventHandler(object sender, getBookListInfoByBookCdCompletedEventArgs e);
    
    /// <summary>
    ///getBookReCommendInfoListByLang の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookReCommendInfoListByLangCompletedEventHandler(object sender, getBookReCommendInfoListByLangCompletedEventArgs e);
    
    /// <summary>
    ///countupOkiniiri の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void countupOkiniiriCompletedEventHandler(object sender, countupOkiniiriCompletedEventArgs e);
    
    /// <summary>
    ///getPageIsWebInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getPageIsWebInfoCompletedEventHandler(object sender, getPageIsWebInfoCompletedEventArgs e);
    
    /// <summary>
    ///getDownloadInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDownloadInfoListCompletedEventHandler(object sender, getDownloadInfoListCompletedEventArgs e);
    
    /// <summary>
    ///getBookSectionListByBookCd の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookSectionListByBookCdCompletedEventHandler(object sender, getBookSectionListByBookCdCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastListInfoCompletedEventHandler(object sender, getBookMastListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastInfoCompletedEventHandler(object sender, getBookMastInfoCompletedEventArgs e);
    
    /// <summary>
    ///getDatailItemInfoByQRCode の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDatailItemInfoByQRCodeCompletedEventHandler(object sender, getDatailItemInfoByQRCodeCompletedEventArgs e);
    
    /// <summary>
    ///getDatailInfoByQRCode の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDatailInfoByQRCodeCompletedEventHandler(object sender, getDatailInfoByQRCodeCompletedEventArgs e);
    
    /// <summary>
    ///getCountryList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getCountryListCompletedEventHandler(object sender, getCountryListCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastListInfoByLang の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastListInfoByLangCompletedEventHandler(object sender, getBookMastListInfoByLangCompletedEventArgs e);
}
