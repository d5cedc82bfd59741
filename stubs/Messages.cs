// Stands in for the IDE host: its message view, which keeps messages per category.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Messages
{
	public enum Severity
	{
		Warning
	}

	public interface IMessage
	{
		string Text { get; }
		Severity Severity { get; }
	}

	public interface IMessageCategory
	{
		string Text { get; }
	}

	public class MessageStorage
	{
		private readonly Dictionary<IMessageCategory, List<IMessage>> _messages = new Dictionary<IMessageCategory, List<IMessage>>();

		public void ClearMessages(IMessageCategory category)
		{
			_messages.Remove(category);
		}

		public void AddMessage(IMessageCategory category, IMessage message)
		{
			List<IMessage> messages;
			if (!_messages.TryGetValue(category, out messages))
				_messages[category] = messages = new List<IMessage>();
			messages.Add(message);
		}

		public IMessage[] GetMessages(IMessageCategory category)
		{
			List<IMessage> messages;
			return _messages.TryGetValue(category, out messages) ? messages.ToArray() : new IMessage[0];
		}
	}
}
