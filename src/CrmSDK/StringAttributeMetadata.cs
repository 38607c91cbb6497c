namespace AttributeMapping_SL.CrmSDK {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StringAttributeMetadata", Namespace="http://schemas.microsoft.com/xrm/2011/Metadata")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StringAttributeMetadata : AttributeMetadata {
        
        private System.Nullable<StringFormat> FormatField;
        
        private System.Nullable<ImeMode> ImeModeField;
        
        private System.Nullable<int> MaxLengthField;
        
        private string YomiOfField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<StringFormat> Format {
            get {
                return this.FormatField;
            }
            set {
                if ((this.FormatField.Equals(value) != true)) {
                    this.FormatField = value;
                    this.RaisePropertyChanged("Format");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ImeMode> ImeMode {
            get {
                return this.ImeModeField;
            }
            set {
                if ((this.ImeModeField.Equals(value) != true)) {
                    this.ImeModeField = value;
                    this.RaisePropertyChanged("ImeMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MaxLength {
            get {
                return this.MaxLengthField;
            }
            set {
                if ((this.MaxLengthField.Equals(value) != true)) {
                    this.MaxLengthField = value;
                    this.RaisePropertyChanged("MaxLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string YomiOf {
            get {
                return this.YomiOfField;
            }
            set {
                if ((object.ReferenceEquals(this.YomiOfField, value) != true)) {
                    this.YomiOfField = value;
                    this.RaisePropertyChanged("YomiOf");
                }
            }
        }
    }
}
