// Stand-in for Apache.NMS.ActiveMQ's command classes used by 047: a queue destination and the received messages.
using Apache.NMS;

namespace Apache.NMS.ActiveMQ.Commands
{
    public class ActiveMQQueue : IDestination
    {
        public ActiveMQQueue(string name)
        {
            PhysicalName = name;
        }

        public string PhysicalName { get; }
    }

    // A message whose body came with a content-length header (a bytes message on the broker).
    public class ActiveMQMessage : IMessage
    {
        public string NMSMessageId { get; set; }
        public byte[] Content { get; set; }
    }

    public class ActiveMQTextMessage : ActiveMQMessage, ITextMessage
    {
        public string Text { get; set; }
    }
}
