/*
 * Base for every guild message: an Id marked StateId and a Lifetime created in the constructor.
 */
using System;

namespace Guilds.Models.Messages
{
    public class Message : global::Parsing.INotifyingEntity, uGUI.Carousel.IData, IComparable
    {
        public Message()
        {
            Lifetime = new Lifetime();
        }

        [Guilds.Attributes.StateId]
        public Id<Message> Id { get; set; }

        public Lifetime Lifetime { get; set; }

        public override string ToString()
        {
            return GetType().Name + ":" + Id;
        }

        /// <summary>
        /// Orders by creation time; null sorts first, any non-Message throws, and equal times
        /// compare as 0 whatever the Ids.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            var other = obj as Message;
            if (other == null)
                throw new ArgumentException("Object is not a Message");
            return Lifetime.CreationTime.CompareTo(other.Lifetime.CreationTime);
        }

        /// <summary>
        /// A negative Id marks a private message and a positive one a guild message; an Id of 0 is
        /// neither.
        /// </summary>
        public bool IsPrivateMessage { get { return Id.Value < 0; } }

        public bool IsGuildMessage { get { return Id.Value > 0; } }

        public bool IsChatMessage { get { return !IsIncomingMessage; } }

        /// <summary>
        /// Decided by the runtime type's namespace, so a subclass outside
        /// Guilds.Models.Messages.Incoming counts as a chat message.
        /// </summary>
        public bool IsIncomingMessage
        {
            get { return GetType().FullName.StartsWith("Guilds.Models.Messages.Incoming"); }
        }
    }
}
