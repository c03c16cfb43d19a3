/*
 * Carries messages from Java into C#. Create wraps a managed receiver in an AndroidJavaProxy that
 * implements a Java receiver interface. When Java calls onNativeMessageReceived, the proxy turns
 * the Java list of strings and the optional byte-array payload into managed arrays and hands them
 * to NativeMessageHandler.CreateMessage.
 */
using System;
using UnityEngine;
using galrerel;

namespace miberen
{
	public class MonoPInvokeCallbackAttribute : System.Attribute
	{
		/// <summary>
		/// The constructor discards its type argument, so the attribute holds no data.
		/// </summary>
		public MonoPInvokeCallbackAttribute(Type t) { }
	}
	
	public class NativeProxy
	{
		public static object Create(INativeMessageReceiver receiver)
		{
			return new JavaProxy(receiver);
		}
		
		private class JavaProxy : AndroidJavaProxy
		{
			INativeMessageReceiver mReceiver;
			
			public JavaProxy(INativeMessageReceiver receiver) : base(new AndroidJavaClass("com.hg.framework.INativeMessageReceiver"))
			{
				mReceiver = receiver;
			}

			/// <summary>
			/// AndroidJavaProxy dispatches Java interface calls to this method by name, so the name
			/// and parameter list must match the Java side.
			/// </summary>
			void onNativeMessageReceived(int messageIdentifier, string moduleIdentifier, AndroidJavaObject messageArguments, AndroidJavaObject messageData)
			{
				string[] stringArguments = null;
				byte[] binaryArguments = null;
					
				// A null reference, or a Java null with a zero raw pointer, leaves stringArguments
				// null rather than empty.
				if(messageArguments != null && messageArguments.GetRawObject() != System.IntPtr.Zero)
				{
					int size = messageArguments.Call<int>("size");
					stringArguments = new string[size];
					
					for(int i = 0; i < size; i++)
						stringArguments[i] = messageArguments.Call<string>("get", i);
				}
				
				if(messageData != null && messageData.GetRawObject() != System.IntPtr.Zero)
				{
					int size = messageData.Call<int>("size");
					// Only a list with exactly one element is read as binary data; any other size
					// leaves binaryArguments null.
					if(size == 1)
					{
						AndroidJavaObject jObject = messageData.Call<AndroidJavaObject>("get", 0);
						binaryArguments = AndroidJNIHelper.ConvertFromJNIArray<byte[]>(jObject.GetRawObject());
						// Releases the Java reference to the element once its bytes have been
						// copied into the managed array.
						jObject.Dispose();
					}
				}
				
				NativeMessageHandler.CreateMessage(mReceiver, messageIdentifier, moduleIdentifier, stringArguments, binaryArguments);
			}
		}
	}
}
