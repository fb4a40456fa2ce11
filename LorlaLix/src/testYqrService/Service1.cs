namespace LorlaLix.testYqrService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void createYqrCodeCompletedEventHandler(object sender, createYqrCodeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getWordsByImgCompletedEventHandler(object sender, getWordsByImgCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getYqrByImgCompletedEventHandler(object sender, getYqrByImgCompletedEventArgs e);
#pragma warning restore 1591
}
