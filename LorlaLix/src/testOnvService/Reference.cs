namespace LorlaLix.testOnvService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///getOnlinevDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevDetailInfoCompletedEventHandler(object sender, getOnlinevDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevGrpList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevGrpListInfoCompletedEventHandler(object sender, getOnlinevGrpListInfoCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevSectionInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevSectionInfoCompletedEventHandler(object sender, setOnlinevSectionInfoCompletedEventArgs e);
    
    /// <summary>
    ///setVideoFile の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setVideoFileCompletedEventHandler(object sender, setVideoFileCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevDetailInfoCompletedEventHandler(object sender, setOnlinevDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevSectionInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevSectionListInfoCompletedEventHandler(object sender, getOnlinevSectionListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevDetailInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevDetailListInfoCompletedEventHandler(object sender, getOnlinevDetailListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevGrpInfoCompletedEventHandler(object sender, getOnlinevGrpInfoCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevGrpInfoCompletedEventHandler(object sender, setOnlinevGrpInfoCompletedEventArgs e);
}
