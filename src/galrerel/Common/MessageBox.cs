/*
 * Shows a native system dialog with up to two buttons through Framework.DisplaySystemDialog, and
 * can route button presses back to C# actions. When either action is given, a
 * MessageBoxNativeCallback is wrapped by NativeProxy.Create and passed along. The native side
 * reports the pressed button in the first string argument: 1 for the default button and 0 for
 * cancel.
 */
using UnityEngine;
using System;

namespace galrerel
{
	public class MessageBox
	{
		public MessageBox()
		{
		}
		
		public static void Show (string title, string message)
		{
			// The one-button form uses the localized OK label and registers no callback.
			Show(title, message, Language.Get("T_INFO_OK"), null, null, null);
		}

		public static void Show (string title, string message, string buttonText, Action buttonPressed)
		{
			Show(title, message, buttonText, buttonPressed, null, null);
		}

		public static void Show (string title, string message, string defaultButtonText, Action defaultButtonAction, string cancelButtonText, Action cancelButtonAction)
		{
			object nativeCallback = null;
			
			// Without any action no proxy is created, and null is passed as the callback.
			if( (defaultButtonAction != null) || (cancelButtonAction != null) )
				nativeCallback = miberen.NativeProxy.Create(new MessageBoxNativeCallback(defaultButtonAction, cancelButtonAction));
			
			Framework.DisplaySystemDialog(nativeCallback, title, message, defaultButtonText, cancelButtonText);
		}
		
	}
	
	public class MessageBoxNativeCallback : miberen.INativeMessageReceiver
	{
		public MessageBoxNativeCallback(Action defaultAction, Action cancelAction)
		{
			mDefaultAction = defaultAction;
			mCancelAction = cancelAction;
		}
		
		public void OnNativeMessageReceived(int messageIdentifider, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
		{
			// Indexing fails if no arguments arrive; values other than 0 and 1 run no action.
			int button = System.Convert.ToInt32(messageArguments[0]);
			
			if(button == 0 && mCancelAction != null)
			{
				mCancelAction();
			}
			else if(button == 1 && mDefaultAction != null)
			{
				mDefaultAction();
			}
		}
		
		private Action mDefaultAction;
		private Action mCancelAction;
	}
}
