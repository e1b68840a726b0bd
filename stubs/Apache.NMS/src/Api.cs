// Stand-in for the Apache.NMS messaging API: only the interfaces the Lyris sync middleware consumer (update.PlugIns.Lyris.SyncMiddleware.Consumer) uses.
// The working broker client is the Apache.NMS.ActiveMQ stand-in, which talks STOMP to an ActiveMQ broker.
using System;

namespace Apache.NMS
{
    public delegate void MessageListener(IMessage message);

    public interface IDestination
    {
    }

    public interface IMessage
    {
        string NMSMessageId { get; }
    }

    public interface ITextMessage : IMessage
    {
        string Text { get; }
    }

    public interface IMessageConsumer : IDisposable
    {
        event MessageListener Listener;
    }

    public interface ISession : IDisposable
    {
        IMessageConsumer CreateConsumer(IDestination destination);
    }

    public interface IConnection : IDisposable
    {
        void Start();
        ISession CreateSession();
    }

    public interface IConnectionFactory
    {
        Uri BrokerUri { get; set; }
        IConnection CreateConnection(string userName, string password);
    }
}
