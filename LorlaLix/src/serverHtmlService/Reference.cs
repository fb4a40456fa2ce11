namespace LorlaLix.serverHtmlService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///DSBHtmlServiceImplService Web サービスのプロキシ クラスです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DSBHtmlServiceImplServiceSoapBinding", Namespace="http://impl.service.dsb/")]
    public partial class DSBHtmlServiceImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DSBHtmlServiceImplService() {
            this.Url = global::LorlaLix.ServerSetting.GetServiceUrl("DSBHtmlServiceImplService");
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getDictionaryInfoByWord([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg2) {
            object[] results = this.Invoke("getDictionaryInfoByWord", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getDictionaryTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0) {
            object[] results = this.Invoke("getDictionaryTypes", new object[] {
                        arg0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getTranslatorInfoBySentence([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg2) {
            object[] results = this.Invoke("getTranslatorInfoBySentence", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    ///setDicInfoByKbn の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setDicInfoByKbnCompletedEventHandler(object sender, setDicInfoByKbnCompletedEventArgs e);
    
    /// <summary>
    ///setDicInfoByKbn の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class setDicInfoByKbnCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setDicInfoByKbnCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    ///getDictionaryTypes の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDictionaryTypesCompletedEventHandler(object sender, getDictionaryTypesCompletedEventArgs e);
    
    /// <summary>
    ///getDictionaryTypes の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getDictionaryTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDictionaryTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    ///getTranslatorInfoBySentence の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getTranslatorInfoBySentenceCompletedEventHandler(object sender, getTranslatorInfoBySentenceCompletedEventArgs e);
    
    /// <summary>
    ///getTranslatorInfoBySentence の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getTranslatorInfoBySentenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getTranslatorInfoBySentenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
