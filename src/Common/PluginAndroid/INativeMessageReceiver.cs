/*
 * Callback for messages that NativeMessageHandler queues and delivers on the main thread.
 */
namespace miberen
{
	public interface INativeMessageReceiver
	{
		void OnNativeMessageReceived(int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData);
	}
}
