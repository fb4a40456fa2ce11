namespace LorlaLix.serverYqrService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///getWordsByImg の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getWordsByImgCompletedEventHandler(object sender, getWordsByImgCompletedEventArgs e);
    
    /// <summary>
    ///getYqrByImg の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getYqrByImgCompletedEventHandler(object sender, getYqrByImgCompletedEventArgs e);
    
    /// <summary>
    ///createYqrCode の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void createYqrCodeCompletedEventHandler(object sender, createYqrCodeCompletedEventArgs e);
}
