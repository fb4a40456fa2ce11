namespace LorlaLix.testHwkService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///getAllHomeworkTypeList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getAllHomeworkTypeListCompletedEventHandler(object sender, getAllHomeworkTypeListCompletedEventArgs e);
    
    /// <summary>
    ///getHomeworkTypeListWithBookcd の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getHomeworkTypeListWithBookcdCompletedEventHandler(object sender, getHomeworkTypeListWithBookcdCompletedEventArgs e);
    
    /// <summary>
    ///getReciteGrpListCount の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getReciteGrpListCountCompletedEventHandler(object sender, getReciteGrpListCountCompletedEventArgs e);
    
    /// <summary>
    ///getReciteGrpList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getReciteGrpListCompletedEventHandler(object sender, getReciteGrpListCompletedEventArgs e);
    
    /// <summary>
    ///getListHomeworkTypeA の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getListHomeworkTypeACompletedEventHandler(object sender, getListHomeworkTypeACompletedEventArgs e);
    
    /// <summary>
    ///getListHomeworkTypeB の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getListHomeworkTypeBCompletedEventHandler(object sender, getListHomeworkTypeBCompletedEventArgs e);
    
    /// <summary>
    ///getListHomeworkTypeBSection の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getListHomeworkTypeBSectionCompletedEventHandler(object sender, getListHomeworkTypeBSectionCompletedEventArgs e);
    
    /// <summary>
    ///getReciteDetailInfoListCount の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getReciteDetailInfoListCountCompletedEventHandler(object sender, getReciteDetailInfoListCountCompletedEventArgs e);
    
    /// <summary>
    ///getReciteDetailInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getReciteDetailInfoListCompletedEventHandler(object sender, getReciteDetailInfoListCompletedEventArgs e);
    
    /// <summary>
    ///getBookListWithHomework の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookListWithHomeworkCompletedEventHandler(object sender, getBookListWithHomeworkCompletedEventArgs e);
    
    /// <summary>
    ///setBookHomeworkType の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setBookHomeworkTypeCompletedEventHandler(object sender, setBookHomeworkTypeCompletedEventArgs e);
    
    /// <summary>
    ///setReciteGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setReciteGrpInfoCompletedEventHandler(object sender, setReciteGrpInfoCompletedEventArgs e);
    
    /// <summary>
    ///setReciteDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setReciteDetailInfoCompletedEventHandler(object sender, setReciteDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///setHomeworkTypeB の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setHomeworkTypeBCompletedEventHandler(object sender, setHomeworkTypeBCompletedEventArgs e);
    
    /// <summary>
    ///setHomeworkTypeA の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setHomeworkTypeACompletedEventHandler(object sender, setHomeworkTypeACompletedEventArgs e);
    
    /// <summary>
    ///delReciteGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void delReciteGrpInfoCompletedEventHandler(object sender, delReciteGrpInfoCompletedEventArgs e);
    
    /// <summary>
    ///delHomeworkTypeB の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void delHomeworkTypeBCompletedEventHandler(object sender, delHomeworkTypeBCompletedEventArgs e);
    
    /// <summary>
    ///delReciteDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void delReciteDetailInfoCompletedEventHandler(object sender, delReciteDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///isHaveHomework の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void isHaveHomeworkCompletedEventHandler(object sender, isHaveHomeworkCompletedEventArgs e);
}
