/*
 * Wraps a text and a severity as an IMessage. The location members return fixed values: project
 * handle -1, an empty object guid, position -1, and offset and length 0. So a message carries no
 * project, object or position of its own.
 */
using System;

using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.CAMObject
{
	#region IMessage

	#region CAMMessage
	public class CAMMessage : IMessage
	{
		private string _stMessage;
		private Severity _severity;

		public CAMMessage(string stMessage, Severity severity)
		{
			_stMessage = stMessage;
			_severity = severity;
		}

		public int ProjectHandle
		{
			get { return -1; }
		}

		public Guid ObjectGuid
		{
			get { return Guid.Empty; }
		}

		public long Position
		{
			get { return -1; }
		}

		public short PositionOffset
		{
			get { return 0; }
		}

		public short Length
		{
			get { return 0; }
		}

		public string Text
		{
			get { return _stMessage; }
		}

		public Severity Severity
		{
			get { return _severity; }
		}
	}
	#endregion

	#endregion IMessage
}
