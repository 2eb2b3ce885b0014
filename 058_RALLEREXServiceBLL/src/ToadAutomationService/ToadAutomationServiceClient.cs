using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace RALLEREXService.BLL.ToadAutomationService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScriptIdentifier", Namespace="http://schemas.datacontract.org/2004/07/ToadComunicationService")]
    [System.SerializableAttribute()]
    public struct ScriptIdentifier : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ForceToKillField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OwnerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScriptIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceToKill {
            get {
                return this.ForceToKillField;
            }
            set {
                if ((this.ForceToKillField.Equals(value) != true)) {
                    this.ForceToKillField = value;
                    this.RaisePropertyChanged("ForceToKill");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Owner {
            get {
                return this.OwnerField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnerField, value) != true)) {
                    this.OwnerField = value;
                    this.RaisePropertyChanged("Owner");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScriptId {
            get {
                return this.ScriptIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ScriptIdField, value) != true)) {
                    this.ScriptIdField = value;
                    this.RaisePropertyChanged("ScriptId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Result", Namespace="http://schemas.datacontract.org/2004/07/ToadComunicationService")]
    [System.SerializableAttribute()]
    public struct Result : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Exception ExpField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Code {
            get {
                return this.CodeField;
            }
            set {
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Exception Exp {
            get {
                return this.ExpField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpField, value) != true)) {
                    this.ExpField = value;
                    this.RaisePropertyChanged("Exp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ToadAutomationServiceClient : System.ServiceModel.ClientBase<IToadAutomationService>, IToadAutomationService
    {

        public ToadAutomationServiceClient()
        {

        }

        public ToadAutomationServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {

        }

        public ToadAutomationServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {

        }

        public ToadAutomationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {

        }

        public ToadAutomationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {

        }

        public string ExecuteAutomationScript(string automationScriptId)
        {
            return base.Channel.ExecuteAutomationScript(automationScriptId);
        }

        public System.Threading.Tasks.Task<string> ExecuteAutomationScriptAsync(string automationScriptId)
        {
            return base.Channel.ExecuteAutomationScriptAsync(automationScriptId);
        }

        public Result DeleteScript(ScriptIdentifier scriptId)
        {
            return base.Channel.DeleteScript(scriptId);
        }

        public Task<Result> DeleteScriptAsync(ScriptIdentifier scriptId)
        {
            return base.Channel.DeleteScriptAsync(scriptId);
        }

        public Result TestAutomationWFC(ScriptIdentifier scriptId)
        {
            return base.Channel.TestAutomationWFC(scriptId);
        }

        public Task<Result> TestAutomationWFCAsync(ScriptIdentifier scriptId)
        {
            return base.Channel.TestAutomationWFCAsync(scriptId);
        }

        public Result KillRunningScript(ScriptIdentifier scriptId)
        {
            return base.Channel.KillRunningScript(scriptId);
        }

        public Task<Result> KillRunningScriptAsync(ScriptIdentifier scriptId)
        {
            return base.Channel.KillRunningScriptAsync(scriptId);
        }

        public Result IsScriptRunning(ScriptIdentifier scriptId)
        {
            return base.Channel.IsScriptRunning(scriptId);
        }

        public Task<Result> IsScriptRunningAsync(ScriptIdentifier scriptId)
        {
            return base.Channel.IsScriptRunningAsync(scriptId);
        }

        public Result GetScheduleStatus()
        {
            return base.Channel.GetScheduleStatus();
        }

        public Task<Result> GetScheduleStatusAsync()
        {
            return base.Channel.GetScheduleStatusAsync();
        }

        public Result RegenerateKey()
        {
            return base.Channel.RegenerateKey();
        }

        public Task<Result> RegenerateKeyAsync()
        {
            return base.Channel.RegenerateKeyAsync();
        }

        public Result CopyToadLog(ScriptIdentifier scriptId)
        {
            return base.Channel.CopyToadLog(scriptId);
        }

        public Task<Result> CopyToadLogAsync(ScriptIdentifier scriptId)
        {
            return base.Channel.CopyToadLogAsync(scriptId);
        }

        public Result DeleteAllToadLogs()
        {
            return base.Channel.DeleteAllToadLogs();
        }

        public Task<Result> DeleteAllToadLogsAsync()
        {
            return base.Channel.DeleteAllToadLogsAsync();
        }
    }
}
