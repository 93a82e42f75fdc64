/*
 * Payload types: one carries a Diplom, one carries a data service, and SimpleMessage carries a
 * kind plus text, as the parameters dialog sends through Messenger.
 */
using FillBlank.Model;
using GalaSoft.MvvmLight;

namespace FillBlank.MessageInfrastructure
{
    public class DiplomMessageCommunicator 
    {
        public FillBlank.Model.Diplom Dpl
        {
            get;
            set;
        }
    }

    public class DialogMessageCommunicator
    {
        public IDataService ServiceProxy
        {
            get;
            set;
        }
    }

    class SimpleMessage
    {
        /// <summary>
        /// Defaults to a SwitchToMain message with empty text; an object initializer can then
        /// replace Type.
        /// </summary>
        public SimpleMessage() : this(MessageType.SwitchToMain)
        {
        }

        public SimpleMessage(MessageType type) : this(type, string.Empty)
        {
        }

        public SimpleMessage(MessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        public MessageType Type { get; set; }

        public string Message { get; set; }

        public enum MessageType
        {
            SwitchToMain,
            SettingsChanged
        }
    }
}
