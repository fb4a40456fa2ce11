namespace LorlaLix.testUserService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///addQQIsExits の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void addQQIsExitsCompletedEventHandler(object sender, addQQIsExitsCompletedEventArgs e);
    
    /// <summary>
    ///getNewGPSUserList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getNewGPSUserListCompletedEventHandler(object sender, getNewGPSUserListCompletedEventArgs e);
    
    /// <summary>
    ///getBaseUserInfoForGPS の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBaseUserInfoForGPSCompletedEventHandler(object sender, getBaseUserInfoForGPSCompletedEventArgs e);
    
    /// <summary>
    ///delNewGPSUser の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void delNewGPSUserCompletedEventHandler(object sender, delNewGPSUserCompletedEventArgs e);
    
    /// <summary>
    ///getGPSInfoByUserId の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getGPSInfoByUserIdCompletedEventHandler(object sender, getGPSInfoByUserIdCompletedEventArgs e);
    
    /// <summary>
    ///getGPSUserList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getGPSUserListCompletedEventHandler(object sender, getGPSUserListCompletedEventArgs e);
}
