/*
 * Contracts for a message channel that is started and stopped: a client that sends PipeMessage
 * values and raises an event on receipt, and two server shapes that also report client connects
 * and disconnects.
 */
using System;
using System.Threading.Tasks;
using update.Lib.Web.Pipes.Shared;

namespace update.Lib.Web.Pipes.Contracts
{
    public interface ICommunication
    {
        void Start();
        void Stop();
    }

    public interface ICommunicationClient : ICommunication
    {
        /// <summary>
        /// The client send is asynchronous and yields a Task&lt;TaskResult&gt;.
        /// </summary>
        Task<TaskResult> SendMessage(PipeMessage message);
        string ClientId { get; set; }
        event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;
    }

    public interface ICommunicationInternalServer : ICommunication
    {
        string ServerId { get; }

        string ClientId { get; }

        PipeMessage Handshake { get; }
       
        Task<TaskResult> SendMessage(PipeMessage message);
        
        Task<TaskResult> SendMessage(string message);
       
        event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;
        event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;
        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;
    }

    public interface ICommunicationServer : ICommunication
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;
        event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;
        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;
        /// <summary>
        /// Unlike the client and internal server, these sends return TaskResult directly, and the
        /// string overload names the target client by its id.
        /// </summary>
        TaskResult SendMessage(string clientId,string message);
        TaskResult SendMessage(PipeMessage message);
    }
}
