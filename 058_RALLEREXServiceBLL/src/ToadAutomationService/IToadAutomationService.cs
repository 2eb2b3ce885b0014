namespace RALLEREXService.BLL.ToadAutomationService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ToadAutomationService.IToadAutomationService")]
    public interface IToadAutomationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/ExecuteAutomationScript", ReplyAction="http://tempuri.org/IToadAutomationService/ExecuteAutomationScriptResponse")]
        string ExecuteAutomationScript(string automationScriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/ExecuteAutomationScript", ReplyAction="http://tempuri.org/IToadAutomationService/ExecuteAutomationScriptResponse")]
        System.Threading.Tasks.Task<string> ExecuteAutomationScriptAsync(string automationScriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/DeleteScript", ReplyAction="http://tempuri.org/IToadAutomationService/DeleteScriptResponse")]
        Result DeleteScript(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/DeleteScript", ReplyAction="http://tempuri.org/IToadAutomationService/DeleteScriptResponse")]
        System.Threading.Tasks.Task<Result> DeleteScriptAsync(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/TestAutomationWFC", ReplyAction="http://tempuri.org/IToadAutomationService/TestAutomationWFCResponse")]
        Result TestAutomationWFC(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/TestAutomationWFC", ReplyAction="http://tempuri.org/IToadAutomationService/TestAutomationWFCResponse")]
        System.Threading.Tasks.Task<Result> TestAutomationWFCAsync(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/KillRunningScript", ReplyAction="http://tempuri.org/IToadAutomationService/KillRunningScriptResponse")]
        Result KillRunningScript(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/KillRunningScript", ReplyAction="http://tempuri.org/IToadAutomationService/KillRunningScriptResponse")]
        System.Threading.Tasks.Task<Result> KillRunningScriptAsync(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/IsScriptRunning", ReplyAction="http://tempuri.org/IToadAutomationService/IsScriptRunningResponse")]
        Result IsScriptRunning(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/IsScriptRunning", ReplyAction="http://tempuri.org/IToadAutomationService/IsScriptRunningResponse")]
        System.Threading.Tasks.Task<Result> IsScriptRunningAsync(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/GetScheduleStatus", ReplyAction="http://tempuri.org/IToadAutomationService/GetScheduleStatusResponse")]
        Result GetScheduleStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/GetScheduleStatus", ReplyAction="http://tempuri.org/IToadAutomationService/GetScheduleStatusResponse")]
        System.Threading.Tasks.Task<Result> GetScheduleStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/RegenerateKey", ReplyAction="http://tempuri.org/IToadAutomationService/RegenerateKeyResponse")]
        Result RegenerateKey();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/RegenerateKey", ReplyAction="http://tempuri.org/IToadAutomationService/RegenerateKeyResponse")]
        System.Threading.Tasks.Task<Result> RegenerateKeyAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/CopyToadLog", ReplyAction="http://tempuri.org/IToadAutomationService/CopyToadLogResponse")]
        Result CopyToadLog(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/CopyToadLog", ReplyAction="http://tempuri.org/IToadAutomationService/CopyToadLogResponse")]
        System.Threading.Tasks.Task<Result> CopyToadLogAsync(ScriptIdentifier scriptId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/DeleteAllToadLogs", ReplyAction="http://tempuri.org/IToadAutomationService/DeleteAllToadLogsResponse")]
        Result DeleteAllToadLogs();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToadAutomationService/DeleteAllToadLogs", ReplyAction="http://tempuri.org/IToadAutomationService/DeleteAllToadLogsResponse")]
        System.Threading.Tasks.Task<Result> DeleteAllToadLogsAsync();
    }
}
