using System.Collections.Generic;

namespace miberen
{
	// Collects the messages of the native code and of the backends and hands them over to their receivers 
	// on the main thread, the next time ProcessMessages() is called (once per frame by the CoreFrameworkObject).
	public class NativeMessageHandler
	{
		private class NativeMessage
		{
			public INativeMessageReceiver Receiver;
			public int MessageIdentifier;
			public string ModuleIdentifier;
			public string[] MessageArguments;
			public byte[] BinaryData;
		}
		
		private static readonly object sLock = new object();
		private static Queue<NativeMessage> sMessages = new Queue<NativeMessage>();
		
		private NativeMessageHandler()
		{
		}
		
		public static void CreateMessage(INativeMessageReceiver receiver, int messageIdentifier, string moduleIdentifier, params string[] messageArguments)
		{
			CreateMessage(receiver, messageIdentifier, moduleIdentifier, messageArguments, null);
		}
		
		public static void CreateMessage(INativeMessageReceiver receiver, int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
		{
			NativeMessage message = new NativeMessage();
			message.Receiver = receiver;
			message.MessageIdentifier = messageIdentifier;
			message.ModuleIdentifier = moduleIdentifier;
			message.MessageArguments = messageArguments;
			message.BinaryData = binaryData;
			
			lock(sLock)
			{
				sMessages.Enqueue(message);
			}
		}
		
		// Delivers the messages queued before this call; messages created while delivering wait for the next call.
		public static void ProcessMessages()
		{
			int count;
			lock(sLock)
			{
				count = sMessages.Count;
			}
			
			while(count > 0)
			{
				NativeMessage message;
				lock(sLock)
				{
					message = sMessages.Dequeue();
				}
				count--;
				
				message.Receiver.OnNativeMessageReceived(message.MessageIdentifier, message.ModuleIdentifier, message.MessageArguments, message.BinaryData);
			}
		}
	}
}
