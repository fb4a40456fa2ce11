namespace LorlaLix.serverUserService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///isHaveNickName の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void isHaveNickNameCompletedEventHandler(object sender, isHaveNickNameCompletedEventArgs e);
    
    /// <summary>
    ///getUserInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getUserInfoCompletedEventHandler(object sender, getUserInfoCompletedEventArgs e);
    
    /// <summary>
    ///setUserInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setUserInfoCompletedEventHandler(object sender, setUserInfoCompletedEventArgs e);
    
    /// <summary>
    ///setUserPassword の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setUserPasswordCompletedEventHandler(object sender, setUserPasswordCompletedEventArgs e);
    
    /// <summary>
    ///addQQIsExits の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void addQQIsExitsCompletedEventHandler(object sender, addQQIsExitsCompletedEventArgs e);
    
    /// <summary>
    ///setBaseTerminal の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setBaseTerminalCompletedEventHandler(object sender, setBaseTerminalCompletedEventArgs e);
    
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
    ///setGPSInfoByUserId の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setGPSInfoByUserIdCompletedEventHandler(object sender, setGPSInfoByUserIdCompletedEventArgs e);
    
    /// <summary>
    ///setNewGPSUser の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setNewGPSUserCompletedEventHandler(object sender, setNewGPSUserCompletedEventArgs e);
    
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
    
    /// <summary>
    ///isHaveUserId の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void isHaveUserIdCompletedEventHandler(object sender, isHaveUserIdCompletedEventArgs e);
    
    /// <summary>
    ///isHaveWord の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void isHaveWordCompletedEventHandler(object sender, isHaveWordCompletedEventArgs e);
}
