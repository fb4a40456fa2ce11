namespace LorlaLix.serverOnvService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///DSBOnvServiceImplService Web サービスのプロキシ クラスです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DSBOnvServiceImplServiceSoapBinding", Namespace="http://impl.service.dsb/")]
    public partial class DSBOnvServiceImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DSBOnvServiceImplService() {
            this.Url = global::LorlaLix.ServerSetting.GetServiceUrl("DSBOnvServiceImplService");
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getOnlinevGrpListInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1) {
            object[] results = this.Invoke("getOnlinevGrpListInfo", new object[] {
                        arg0,
                        arg1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getOnlinevGrpInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getOnlinevGrpInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getOnlinevDetailListInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg3) {
            object[] results = this.Invoke("getOnlinevDetailListInfo", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string setOnlinevGrpInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("setOnlinevGrpInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getOnlinevDetailInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg3, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg4) {
            object[] results = this.Invoke("getOnlinevDetailInfo", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3,
                        arg4});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string setOnlinevDetailInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("setOnlinevDetailInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getOnlinevSectionListInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getOnlinevSectionListInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string setOnlinevSectionInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("setOnlinevSectionInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    ///getOnlinevDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevDetailInfoCompletedEventHandler(object sender, getOnlinevDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevDetailInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getOnlinevDetailInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getOnlinevDetailInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getOnlinevGrpList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevGrpListInfoCompletedEventHandler(object sender, getOnlinevGrpListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevGrpListInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getOnlinevGrpListInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getOnlinevGrpListInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///setOnlinevSectionInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevSectionInfoCompletedEventHandler(object sender, setOnlinevSectionInfoCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevSectionInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class setOnlinevSectionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setOnlinevSectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///setVideoFile の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setVideoFileCompletedEventHandler(object sender, setVideoFileCompletedEventArgs e);
    
    /// <summary>
    ///setVideoFile の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class setVideoFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setVideoFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///setOnlinevDetailInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevDetailInfoCompletedEventHandler(object sender, setOnlinevDetailInfoCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevDetailInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class setOnlinevDetailInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setOnlinevDetailInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getOnlinevSectionInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevSectionListInfoCompletedEventHandler(object sender, getOnlinevSectionListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevSectionListInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getOnlinevSectionListInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getOnlinevSectionListInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getOnlinevDetailInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevDetailListInfoCompletedEventHandler(object sender, getOnlinevDetailListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevDetailListInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getOnlinevDetailListInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getOnlinevDetailListInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getOnlinevGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getOnlinevGrpInfoCompletedEventHandler(object sender, getOnlinevGrpInfoCompletedEventArgs e);
    
    /// <summary>
    ///getOnlinevGrpInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getOnlinevGrpInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getOnlinevGrpInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///setOnlinevGrpInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void setOnlinevGrpInfoCompletedEventHandler(object sender, setOnlinevGrpInfoCompletedEventArgs e);
    
    /// <summary>
    ///setOnlinevGrpInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class setOnlinevGrpInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setOnlinevGrpInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
