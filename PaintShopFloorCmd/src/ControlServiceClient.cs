using System.ServiceModel;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IControlService")]
public interface IControlService
{
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/SendOperation", ReplyAction="http://tempuri.org/IControlService/SendOperationResponse")]
	CmdControlServiceResult SendOperation(PaintData data);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/SendOperation", ReplyAction="http://tempuri.org/IControlService/SendOperationResponse")]
	System.Threading.Tasks.Task<CmdControlServiceResult> SendOperationAsync(PaintData data);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/ReadyForCommand", ReplyAction="http://tempuri.org/IControlService/ReadyForCommandResponse")]
	bool ReadyForCommand();
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/ReadyForCommand", ReplyAction="http://tempuri.org/IControlService/ReadyForCommandResponse")]
	System.Threading.Tasks.Task<bool> ReadyForCommandAsync();
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/GetMessage", ReplyAction="http://tempuri.org/IControlService/GetMessageResponse")]
	string GetMessage(string name);
	
	[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControlService/GetMessage", ReplyAction="http://tempuri.org/IControlService/GetMessageResponse")]
	System.Threading.Tasks.Task<string> GetMessageAsync(string name);
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class ControlServiceClient : System.ServiceModel.ClientBase<IControlService>, IControlService
{
	public ControlServiceClient()
	{
	}
	
	public ControlServiceClient(string endpointConfigurationName) : 
			base(endpointConfigurationName)
	{
	}
	
	public ControlServiceClient(string endpointConfigurationName, string remoteAddress) : 
			base(endpointConfigurationName, remoteAddress)
	{
	}
	
	public ControlServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
			base(endpointConfigurationName, remoteAddress)
	{
	}
	
	public ControlServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
			base(binding, remoteAddress)
	{
	}
	
	public CmdControlServiceResult SendOperation(PaintData data)
	{
		return base.Channel.SendOperation(data);
	}
	
	public System.Threading.Tasks.Task<CmdControlServiceResult> SendOperationAsync(PaintData data)
	{
		return base.Channel.SendOperationAsync(data);
	}
	
	public bool ReadyForCommand()
	{
		return base.Channel.ReadyForCommand();
	}
	
	public System.Threading.Tasks.Task<bool> ReadyForCommandAsync()
	{
		return base.Channel.ReadyForCommandAsync();
	}
	
	public string GetMessage(string name)
	{
		return base.Channel.GetMessage(name);
	}
	
	public System.Threading.Tasks.Task<string> GetMessageAsync(string name)
	{
		return base.Channel.GetMessageAsync(name);
	}
}
