namespace LorlaLix.testSetService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///getHelpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getHelpInfoCompletedEventHandler(object sender, getHelpInfoCompletedEventArgs e);
    
    /// <summary>
    ///getPrivacyPolicyInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getPrivacyPolicyInfoCompletedEventHandler(object sender, getPrivacyPolicyInfoCompletedEventArgs e);
    
    /// <summary>
    ///getNewVersion の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getNewVersionCompletedEventHandler(object sender, getNewVersionCompletedEventArgs e);
    
    /// <summary>
    ///getNotificationListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getNotificationListInfoCompletedEventHandler(object sender, getNotificationListInfoCompletedEventArgs e);
    
    /// <summary>
    ///deleteFeedbackAnsInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void deleteFeedbackAnsInfoCompletedEventHandler(object sender, deleteFeedbackAnsInfoCompletedEventArgs e);
    
    /// <summary>
    ///setNewVersion の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setNewVersionCompletedEventHandler(object sender, setNewVersionCompletedEventArgs e);
    
    /// <summary>
    ///setNotificationInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setNotificationInfoCompletedEventHandler(object sender, setNotificationInfoCompletedEventArgs e);
    
    /// <summary>
    ///getAllNotificationInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getAllNotificationInfoCompletedEventHandler(object sender, getAllNotificationInfoCompletedEventArgs e);
    
    /// <summary>
    ///setFeedbackInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setFeedbackInfoCompletedEventHandler(object sender, setFeedbackInfoCompletedEventArgs e);
    
    /// <summary>
    ///setFeedbackAnsInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setFeedbackAnsInfoCompletedEventHandler(object sender, setFeedbackAnsInfoCompletedEventArgs e);
    
    /// <summary>
    ///getHelpListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getHelpListInfoCompletedEventHandler(object sender, getHelpListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getFeedbackInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getFeedbackInfoCompletedEventHandler(object sender, getFeedbackInfoCompletedEventArgs e);
    
    /// <summary>
    ///getFeedbackListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getFeedbackListInfoCompletedEventHandler(object sender, getFeedbackListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getFeedbackAnsInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getFeedbackAnsInfoCompletedEventHandler(object sender, getFeedbackAnsInfoCompletedEventArgs e);
    
    /// <summary>
    ///getFeedbackAnsListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getFeedbackAnsListInfoCompletedEventHandler(object sender, getFeedbackAnsListInfoCompletedEventArgs e);
    
    /// <summary>
    ///deleteFeedbackInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void deleteFeedbackInfoCompletedEventHandler(object sender, deleteFeedbackInfoCompletedEventArgs e);
}
