using System;
using System.Collections.ObjectModel;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace FenviTo
{
    /// <summary>
    /// A Silverlight client reads no reply body whose HTTP status is not 200, so this behaviour
    /// sends every fault reply with status 200 and the client can read the fault.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SilverlightFaultBehavior : Attribute, IServiceBehavior
    {
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            ServiceDebugBehavior debug = serviceDescription.Behaviors.Find<ServiceDebugBehavior>();
            bool withDetail = debug != null && debug.IncludeExceptionDetailInFaults;
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                channelDispatcher.ErrorHandlers.Add(new SilverlightFaultErrorHandler(withDetail));
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new SilverlightFaultMessageInspector());
            }
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        /// <summary>
        /// The fault's body in a message that is not marked as a fault, with HTTP status 200: Mono's
        /// host answers 500 for any reply marked as a fault, whatever its HTTP property says.
        /// </summary>
        private static Message WithStatus200(Message fault)
        {
            Message plain = Message.CreateMessage(fault.Version, fault.Headers.Action, fault.GetReaderAtBodyContents());
            plain.Headers.CopyHeadersFrom(fault);
            plain.Properties.CopyProperties(fault.Properties);
            HttpResponseMessageProperty property = new HttpResponseMessageProperty();
            property.StatusCode = HttpStatusCode.OK;
            plain.Properties[HttpResponseMessageProperty.Name] = property;
            return plain;
        }

        private class SilverlightFaultMessageInspector : IDispatchMessageInspector
        {
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                if (reply != null && reply.IsFault)
                    reply = WithStatus200(reply);
            }
        }

        /// <summary>
        /// Mono makes the fault of an operation's exception after the message inspectors have run and
        /// asks the error handlers for it first, so the fault is made here, as the host would make it.
        /// </summary>
        private class SilverlightFaultErrorHandler : IErrorHandler
        {
            private readonly bool withDetail;

            public SilverlightFaultErrorHandler(bool withDetail)
            {
                this.withDetail = withDetail;
            }

            public bool HandleError(Exception error)
            {
                return false;
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                if (fault != null)
                    return;
                FaultException faultException = error as FaultException;
                if (faultException == null)
                    faultException = withDetail
                        ? new FaultException<ExceptionDetail>(new ExceptionDetail(error), error.Message)
                        : new FaultException("The server was unable to process the request due to an internal error.");
                fault = WithStatus200(Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action));
            }
        }
    }
    /// <summary>
    /// The host factory of TorrarelService.svc. Mono's service host takes no behaviour attributes
    /// from the service class but ServiceBehavior, so this adds SilverlightFaultBehavior.
    /// </summary>
    public class TorrarelServiceHostFactory : ServiceHostFactory
    {
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            return CreateServiceHost(Type.GetType(constructorString, true), baseAddresses);
        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            ServiceHost host = base.CreateServiceHost(serviceType, baseAddresses);
            foreach (IServiceBehavior behavior in serviceType.GetCustomAttributes(typeof(SilverlightFaultBehavior), true))
                if (!host.Description.Behaviors.Contains(behavior.GetType()))
                    host.Description.Behaviors.Add(behavior);
            return host;
        }
    }
}
