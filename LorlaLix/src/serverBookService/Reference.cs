namespace LorlaLix.serverBookService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    

    /// <summary>
    ///DSBBookServiceImplService Web サービスのプロキシ クラスです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DSBBookServiceImplServiceSoapBinding", Namespace="http://impl.service.dsb/")]
    public partial class DSBBookServiceImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DSBBookServiceImplService() {
            this.Url = global::LorlaLix.ServerSetting.GetServiceUrl("DSBBookServiceImplService");
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getPageIsWebInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0) {
            object[] results = this.Invoke("getPageIsWebInfo", new object[] {
                        arg0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getBookMastInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getBookMastInfo", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getBookMastListInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg2, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg3) {
            object[] results = this.Invoke("getBookMastListInfo", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getDatailInfoByQRCode([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1) {
            object[] results = this.Invoke("getDatailInfoByQRCode", new object[] {
                        arg0,
                        arg1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getDatailItemInfoByQRCode([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1) {
            object[] results = this.Invoke("getDatailItemInfoByQRCode", new object[] {
                        arg0,
                        arg1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getBookMastListInfoByLang([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg3, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int arg4) {
            object[] results = this.Invoke("getBookMastListInfoByLang", new object[] {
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
        public string getBookReCommendInfoListByLang([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1) {
            object[] results = this.Invoke("getBookReCommendInfoListByLang", new object[] {
                        arg0,
                        arg1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getBookListInfoByBookCd([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getBookListInfoByBookCd", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getDownloadInfoList([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getDownloadInfoList", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getBookSectionListByBookCd([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("getBookSectionListByBookCd", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://impl.service.dsb/", ResponseNamespace="http://impl.service.dsb/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string countupOkiniiri([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg1, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg2) {
            object[] results = this.Invoke("countupOkiniiri", new object[] {
                        arg0,
                        arg1,
                        arg2});
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    ///downloadBookInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void downloadBookInfoCompletedEventHandler(object sender, downloadBookInfoCompletedEventArgs e);
    
    /// <summary>
    ///downloadBookInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class downloadBookInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal downloadBookInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookListInfoByBookCd の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookListInfoByBookCdCompletedEventHandler(object sender, getBookListInfoByBookCdCompletedEventArgs e);
    
    /// <summary>
    ///getBookListInfoByBookCd の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookListInfoByBookCdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookListInfoByBookCdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookReCommendInfoListByLang の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookReCommendInfoListByLangCompletedEventHandler(object sender, getBookReCommendInfoListByLangCompletedEventArgs e);
    
    /// <summary>
    ///getBookReCommendInfoListByLang の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookReCommendInfoListByLangCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookReCommendInfoListByLangCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///countupOkiniiri の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void countupOkiniiriCompletedEventHandler(object sender, countupOkiniiriCompletedEventArgs e);
    
    /// <summary>
    ///countupOkiniiri の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class countupOkiniiriCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal countupOkiniiriCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getPageIsWebInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getPageIsWebInfoCompletedEventHandler(object sender, getPageIsWebInfoCompletedEventArgs e);
    
    /// <summary>
    ///getPageIsWebInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getPageIsWebInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPageIsWebInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getDownloadInfoList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDownloadInfoListCompletedEventHandler(object sender, getDownloadInfoListCompletedEventArgs e);
    
    /// <summary>
    ///getDownloadInfoList の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getDownloadInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDownloadInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookSectionListByBookCd の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookSectionListByBookCdCompletedEventHandler(object sender, getBookSectionListByBookCdCompletedEventArgs e);
    
    /// <summary>
    ///getBookSectionListByBookCd の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookSectionListByBookCdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookSectionListByBookCdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookMastListInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastListInfoCompletedEventHandler(object sender, getBookMastListInfoCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastListInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookMastListInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookMastListInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookMastInfo の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastInfoCompletedEventHandler(object sender, getBookMastInfoCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastInfo の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookMastInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookMastInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getDatailItemInfoByQRCode の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDatailItemInfoByQRCodeCompletedEventHandler(object sender, getDatailItemInfoByQRCodeCompletedEventArgs e);
    
    /// <summary>
    ///getDatailItemInfoByQRCode の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getDatailItemInfoByQRCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDatailItemInfoByQRCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getDatailInfoByQRCode の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getDatailInfoByQRCodeCompletedEventHandler(object sender, getDatailInfoByQRCodeCompletedEventArgs e);
    
    /// <summary>
    ///getDatailInfoByQRCode の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getDatailInfoByQRCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getDatailInfoByQRCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getCountryList の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getCountryListCompletedEventHandler(object sender, getCountryListCompletedEventArgs e);
    
    /// <summary>
    ///getCountryList の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getCountryListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getCountryListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    ///getBookMastListInfoByLang の完了時に呼び出されます。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    public delegate void getBookMastListInfoByLangCompletedEventHandler(object sender, getBookMastListInfoByLangCompletedEventArgs e);
    
    /// <summary>
    ///getBookMastListInfoByLang の完了イベントのデータです。
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("VisualStudio", "8.6.8.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getBookMastListInfoByLangCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getBookMastListInfoByLangCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
