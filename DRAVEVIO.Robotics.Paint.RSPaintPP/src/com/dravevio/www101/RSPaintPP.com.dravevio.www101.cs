namespace DRAVEVIO.Robotics.Paint.RSPaintPP.com.dravevio.www101 {
    using System.Diagnostics;
    using System.Web.Services;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="VAServiceSoap", Namespace="http://robotics.paint.va.com/")]
    public class VAService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GenerateSprayPatternOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyLicenseKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetApplicatorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPaintGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateProcessParametersOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public VAService() {
            this.Url = global::DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.Settings.Default.DRAVEVIO_Robotics_Paint_RSPaintPP_com_dravevio_www101_VAService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GenerateSprayPatternCompletedEventHandler GenerateSprayPatternCompleted;
        
        /// <remarks/>
        public event VerifyLicenseKeyCompletedEventHandler VerifyLicenseKeyCompleted;
        
        /// <remarks/>
        public event GetApplicatorsCompletedEventHandler GetApplicatorsCompleted;
        
        /// <remarks/>
        public event GetPaintGroupsCompletedEventHandler GetPaintGroupsCompleted;
        
        /// <remarks/>
        public event GenerateProcessParametersCompletedEventHandler GenerateProcessParametersCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://robotics.paint.va.com/GenerateSprayPattern", RequestNamespace="http://robotics.paint.va.com/", ResponseNamespace="http://robotics.paint.va.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SprayPatternData GenerateSprayPattern(string licenseId, int applicator, int sprayDistance, int materialFlow, AirType air, AdditionParamType addParam, PaintType paint) {
            object[] results = this.Invoke("GenerateSprayPattern", new object[] {
                        licenseId,
                        applicator,
                        sprayDistance,
                        materialFlow,
                        air,
                        addParam,
                        paint});
            return ((SprayPatternData)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateSprayPatternAsync(string licenseId, int applicator, int sprayDistance, int materialFlow, AirType air, AdditionParamType addParam, PaintType paint) {
            this.GenerateSprayPatternAsync(licenseId, applicator, sprayDistance, materialFlow, air, addParam, paint, null);
        }
        
        /// <remarks/>
        public void GenerateSprayPatternAsync(string licenseId, int applicator, int sprayDistance, int materialFlow, AirType air, AdditionParamType addParam, PaintType paint, object userState) {
            if ((this.GenerateSprayPatternOperationCompleted == null)) {
                this.GenerateSprayPatternOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateSprayPatternOperationCompleted);
            }
            this.InvokeAsync("GenerateSprayPattern", new object[] {
                        licenseId,
                        applicator,
                        sprayDistance,
                        materialFlow,
                        air,
                        addParam,
                        paint}, this.GenerateSprayPatternOperationCompleted, userState);
        }
        
        private void OnGenerateSprayPatternOperationCompleted(object arg) {
            if ((this.GenerateSprayPatternCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateSprayPatternCompleted(this, new GenerateSprayPatternCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://robotics.paint.va.com/VerifyLicenseKey", RequestNamespace="http://robotics.paint.va.com/", ResponseNamespace="http://robotics.paint.va.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VerifyLicenseKey(string licensekey) {
            object[] results = this.Invoke("VerifyLicenseKey", new object[] {
                        licensekey});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void VerifyLicenseKeyAsync(string licensekey) {
            this.VerifyLicenseKeyAsync(licensekey, null);
        }
        
        /// <remarks/>
        public void VerifyLicenseKeyAsync(string licensekey, object userState) {
            if ((this.VerifyLicenseKeyOperationCompleted == null)) {
                this.VerifyLicenseKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerifyLicenseKeyOperationCompleted);
            }
            this.InvokeAsync("VerifyLicenseKey", new object[] {
                        licensekey}, this.VerifyLicenseKeyOperationCompleted, userState);
        }
        
        private void OnVerifyLicenseKeyOperationCompleted(object arg) {
            if ((this.VerifyLicenseKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerifyLicenseKeyCompleted(this, new VerifyLicenseKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://robotics.paint.va.com/GetApplicators", RequestNamespace="http://robotics.paint.va.com/", ResponseNamespace="http://robotics.paint.va.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetApplicators() {
            object[] results = this.Invoke("GetApplicators", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetApplicatorsAsync() {
            this.GetApplicatorsAsync(null);
        }
        
        /// <remarks/>
        public void GetApplicatorsAsync(object userState) {
            if ((this.GetApplicatorsOperationCompleted == null)) {
                this.GetApplicatorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetApplicatorsOperationCompleted);
            }
            this.InvokeAsync("GetApplicators", new object[0], this.GetApplicatorsOperationCompleted, userState);
        }
        
        private void OnGetApplicatorsOperationCompleted(object arg) {
            if ((this.GetApplicatorsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetApplicatorsCompleted(this, new GetApplicatorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://robotics.paint.va.com/GetPaintGroups", RequestNamespace="http://robotics.paint.va.com/", ResponseNamespace="http://robotics.paint.va.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetPaintGroups() {
            object[] results = this.Invoke("GetPaintGroups", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetPaintGroupsAsync() {
            this.GetPaintGroupsAsync(null);
        }
        
        /// <remarks/>
        public void GetPaintGroupsAsync(object userState) {
            if ((this.GetPaintGroupsOperationCompleted == null)) {
                this.GetPaintGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPaintGroupsOperationCompleted);
            }
            this.InvokeAsync("GetPaintGroups", new object[0], this.GetPaintGroupsOperationCompleted, userState);
        }
        
        private void OnGetPaintGroupsOperationCompleted(object arg) {
            if ((this.GetPaintGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPaintGroupsCompleted(this, new GetPaintGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://robotics.paint.va.com/GenerateProcessParameters", RequestNamespace="http://robotics.paint.va.com/", ResponseNamespace="http://robotics.paint.va.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProcessParameters GenerateProcessParameters(string licenseId, int applicator, int sprayDistance, PitchType pitch, TCPSpeedType tcpSpeed, ThicknessType thickness, PaintType paint, int atomSetPoint, int HVSetPoint) {
            object[] results = this.Invoke("GenerateProcessParameters", new object[] {
                        licenseId,
                        applicator,
                        sprayDistance,
                        pitch,
                        tcpSpeed,
                        thickness,
                        paint,
                        atomSetPoint,
                        HVSetPoint});
            return ((ProcessParameters)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateProcessParametersAsync(string licenseId, int applicator, int sprayDistance, PitchType pitch, TCPSpeedType tcpSpeed, ThicknessType thickness, PaintType paint, int atomSetPoint, int HVSetPoint) {
            this.GenerateProcessParametersAsync(licenseId, applicator, sprayDistance, pitch, tcpSpeed, thickness, paint, atomSetPoint, HVSetPoint, null);
        }
        
        /// <remarks/>
        public void GenerateProcessParametersAsync(string licenseId, int applicator, int sprayDistance, PitchType pitch, TCPSpeedType tcpSpeed, ThicknessType thickness, PaintType paint, int atomSetPoint, int HVSetPoint, object userState) {
            if ((this.GenerateProcessParametersOperationCompleted == null)) {
                this.GenerateProcessParametersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateProcessParametersOperationCompleted);
            }
            this.InvokeAsync("GenerateProcessParameters", new object[] {
                        licenseId,
                        applicator,
                        sprayDistance,
                        pitch,
                        tcpSpeed,
                        thickness,
                        paint,
                        atomSetPoint,
                        HVSetPoint}, this.GenerateProcessParametersOperationCompleted, userState);
        }
        
        private void OnGenerateProcessParametersOperationCompleted(object arg) {
            if ((this.GenerateProcessParametersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateProcessParametersCompleted(this, new GenerateProcessParametersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://robotics.paint.va.com/")]
    public class AirType {
        
        private int air1Field;
        
        private int air2Field;
        
        /// <remarks/>
        public int Air1 {
            get {
                return this.air1Field;
            }
            set {
                this.air1Field = value;
            }
        }
        
        /// <remarks/>
        public int Air2 {
            get {
                return this.air2Field;
            }
            set {
                this.air2Field = value;
            }
        }
    }
}
