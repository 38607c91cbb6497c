namespace AttributeMapping_SL.CrmSDK {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/xrm/2011/Contracts/Services", ConfigurationName="CrmSDK.IOrganizationService")]
    public interface IOrganizationService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/Execute", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/ExecuteResponse")]
        System.IAsyncResult BeginExecute(OrganizationRequest request, System.AsyncCallback callback, object asyncState);
        
        OrganizationResponse EndExecute(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationRequest", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryExpression))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryByAttribute))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrganizationRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ParameterCollection Parameters { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RequestName { get; set; }
        
        public object this[string parameterName] {
            get {
                return this.Parameters[parameterName];
            }
            set {
                this.Parameters[parameterName] = value;
            }
        }
        
        public OrganizationRequest() {
            this.Parameters = new ParameterCollection();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationResponse", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityReference))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AliasedValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Money))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionSetValue))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrganizationResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ParameterCollection Results { get; set; }
        
        public object this[string parameterName] {
            get {
                return this.Results[parameterName];
            }
        }
        
        public OrganizationResponse() {
            this.Results = new ParameterCollection();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ParameterCollection", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts", ItemName="KeyValuePairOfstringanyType", KeyName="key", ValueName="value")]
    public class ParameterCollection : System.Collections.Generic.Dictionary<string, object> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryExpression", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QueryExpression {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ColumnSet ColumnSet { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<LinkEntity> LinkEntities { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<OrderExpression> Orders { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PagingInfo PageInfo { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryByAttribute", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QueryByAttribute {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<string> Attributes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ColumnSet ColumnSet { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PagingInfo PageInfo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<object> Values { get; set; }
        
        public QueryByAttribute() {
            this.Attributes = new System.Collections.ObjectModel.ObservableCollection<string>();
            this.Values = new System.Collections.ObjectModel.ObservableCollection<object>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ColumnSet", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ColumnSet {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<string> Columns { get; set; }
        
        public ColumnSet() {
            this.Columns = new System.Collections.ObjectModel.ObservableCollection<string>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderExpression", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrderExpression {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AttributeName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OrderType OrderType { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderType", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    public enum OrderType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ascending = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinkEntity", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LinkEntity {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ColumnSet Columns { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityAlias { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterExpression LinkCriteria { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkFromAttributeName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkFromEntityName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkToAttributeName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkToEntityName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterExpression", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FilterExpression {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ConditionExpression> Conditions { get; set; }
        
        public FilterExpression() {
            this.Conditions = new System.Collections.ObjectModel.ObservableCollection<ConditionExpression>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionExpression", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConditionExpression {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AttributeName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConditionOperator Operator { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<object> Values { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionOperator", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    public enum ConditionOperator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PagingInfo", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PagingInfo {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PagingCookie { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityCollection", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EntityCollection {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Entity> Entities { get; set; }
        
        public EntityCollection() {
            this.Entities = new System.Collections.ObjectModel.ObservableCollection<Entity>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Entity", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Entity {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeCollection Attributes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogicalName { get; set; }
        
        public T GetAttributeValue<T>(string attributeLogicalName) {
            if ((this.Attributes.ContainsKey(attributeLogicalName) && (this.Attributes[attributeLogicalName] != null))) {
                return ((T)(this.Attributes[attributeLogicalName]));
            }
            return default(T);
        }
        
        public Entity() {
            this.Attributes = new AttributeCollection();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AttributeCollection", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts", ItemName="KeyValuePairOfstringanyType", KeyName="key", ValueName="value")]
    public class AttributeCollection : System.Collections.Generic.Dictionary<string, object> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityReference", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EntityReference {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogicalName { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AliasedValue", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AliasedValue {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Money", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Money {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OptionSetValue", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OptionSetValue {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeMetadata", Namespace="http://schemas.microsoft.com/xrm/2011/Metadata")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AttributeMetadata : System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StringFormat", Namespace="http://schemas.microsoft.com/xrm/2011/Metadata")]
    public enum StringFormat : int {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImeMode", Namespace="http://schemas.microsoft.com/xrm/2011/Metadata")]
    public enum ImeMode : int {
    }
}
