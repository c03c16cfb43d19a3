using UnityEngine;
using System.IO;
using System.Collections.Generic;

using miberen;

namespace galrerel
{
	// Platfom independent framework class. This class implements the common part of the framework.
	internal class Framework
	{
		// Access for the native code wrapper.
		private static AndroidJavaClass sFrameworkClass;
		
		/// <summary>
		/// Native messages arrive as plain ints that are cast to this enum, with share = 0 and
		/// save-to-gallery = 1. Reordering or inserting values changes which message maps to which
		/// case.
		/// </summary>
		private enum FrameworkCallbackMethods
		{
			CALLBACK_ON_SHARE_FINISHED,
			CALLBACK_ON_SAVE_TO_GALLERY_FINISHED
		}
			
		// Private class that handles the callbacks of the Java code.
		private class NativeMethodCallback : INativeMessageReceiver
		{
			/// <summary>
			/// This holds per-call state: either the temp file name of a share, or the caller's
			/// delegate for save-to-gallery. Each instance gets exactly one entry, so Add never
			/// meets a duplicate key.
			/// </summary>
			private Dictionary<string, object> mData = new Dictionary<string, object>();

			public NativeMethodCallback()
			{
			}
			
			public static NativeMethodCallback CreateShareCallback(string fileName)
			{
				NativeMethodCallback nativeCallback = new NativeMethodCallback();
				nativeCallback.mData.Add("fileName", fileName);
				
				return nativeCallback;
			}
			
			public static NativeMethodCallback CreateSaveToGalleryCallback(System.Action<bool, string> callback)
			{
				NativeMethodCallback nativeCallback = new NativeMethodCallback();
				nativeCallback.mData.Add("callback", callback);
				
				return nativeCallback;
			}
			
			public void OnNativeMessageReceived(int messageIdentifider, string moduleIdentifier, string[] messageArguments, byte[] binaryData)
			{
				// Any identifier other than 0 or 1 matches no case and is ignored.
				FrameworkCallbackMethods method = (FrameworkCallbackMethods)messageIdentifider;
				
				switch (method) {
					case FrameworkCallbackMethods.CALLBACK_ON_SHARE_FINISHED:
						object fileNameFile;
						// The entry exists only when Share was given a texture. It deletes the
						// temporary jpg once the native share reports that it finished.
						if (mData.TryGetValue("fileName", out fileNameFile)) {
							// remove the temp file
							System.IO.File.Delete((string)fileNameFile);	
						}
						break;
					case FrameworkCallbackMethods.CALLBACK_ON_SAVE_TO_GALLERY_FINISHED:
						object dataDelegate;
						if (mData.TryGetValue("callback", out dataDelegate)) {
							// This needs at least two arguments. "0" means failure and any other
							// integer means success, so {"1", path} gives (true, path).
							// Non-numeric text makes int.Parse throw.
							bool success = int.Parse(messageArguments[0]) == 0 ? false : true;
							string filePath = messageArguments[1];
							
							System.Action<bool, string> callback = dataDelegate as System.Action<bool, string>;
							callback(success, filePath);
						}
						break;
				}
			}
		}		
		
		private static bool sIsInitialized = false;
		public static void Startup()
		{
			// Repeated calls are harmless. Every native call below uses sFrameworkClass, so
			// Startup must run before them.
			if (!sIsInitialized) {
				sFrameworkClass = new AndroidJavaClass("com.hg.framework.FrameworkWrapper");
				sIsInitialized = true;
			}
		}		

		public static Platform GetPlatform () {
			return Platform.ANDROID;
		}
		
		// Returns the version number of the application.
		public static string GetVersionNumber() {
			return sFrameworkClass.CallStatic<string>("getVersionNumber");
		}
		
		// Returns the package name of the application (like "com.hg.framework.tool").
		public static string GetPackageName() {
			return sFrameworkClass.CallStatic<string>("getPackageName");
		}
		
		// Returns the SDK version of the Android device.
		public static int GetSDKVersion() {
			return sFrameworkClass.CallStatic<int>("getSDKVersion");
		}
		
		// Returns the device model name.
		public static string GetDeviceName() {
			return sFrameworkClass.CallStatic<string>("getDeviceName");
		}
		
		// Returns the vendor name of the device.
		public static string GetVendorName() {
			return sFrameworkClass.CallStatic<string>("getVendorName");
		}
		
		public static Locale GetCurrentLocale() {
			string curLocaleString = null;
			curLocaleString = sFrameworkClass.CallStatic<string>("getCurrentLocale");
			
			// This expects a string like "de_DE": characters 0-1 are the language and 3-4 the
			// country. Null or anything shorter than 5 characters falls back to Locale.US.
			if (curLocaleString != null && curLocaleString.Length >= 5) {
				string langString = curLocaleString.Substring(0, 2);
				string countryString = curLocaleString.Substring(3, 2);
		
				return new Locale(langString, countryString);
			}
			
			return Locale.US;
		}
		
		// Returns the path to the external storage directory.
		public static string GetExternalStorageDirectory() {
			return sFrameworkClass.CallStatic<string>("getExternalStorageDirectory");
		}
		
		// Return the RAM size of the device.
		public static long GetMemorySize() {
			return sFrameworkClass.CallStatic<long>("getMemorySize");
		}
		
		// Returns true if vibrations are supported.
		public static bool IsVibraSupported() {
			return sFrameworkClass.CallStatic<bool>("isVibraSupported");
		}
		
		// Vibrates for the given number of seconds.
		public static void Vibrate(float timeInSeconds) {
			sFrameworkClass.CallStatic("vibrate", new object[] { timeInSeconds });
		}
		
		// Save the texture as an image in the Android gallery, inside a given directory.
		public static void SaveToGallery(Texture2D texture, string galleryName, string fileName, System.Action<bool, string> callbackObject) {
			// With no callback, this stays null and no message is ever created.
			INativeMessageReceiver nativeMethodCallback = null;
			if (callbackObject != null) {
				nativeMethodCallback = NativeMethodCallback.CreateSaveToGalleryCallback(callbackObject);	
			}
			
			// A null texture is reported as failure ("0", empty path) through the message handler,
			// the same route a success takes.
			if (texture == null) {
				if (callbackObject != null) {
					NativeMessageHandler.CreateMessage(nativeMethodCallback, (int)FrameworkCallbackMethods.CALLBACK_ON_SAVE_TO_GALLERY_FINISHED, string.Empty, new string[]{ "0", string.Empty });
				}
				return;
			}
			
			// Ensure the file type
			string fileNameTmp = fileName.ToLower();
			// The check runs on a lowered copy but keeps the caller's casing: "Shot.JPG" is
			// unchanged and "shot.png" becomes "shot.png.jpg".
			if (!fileNameTmp.EndsWith(".jpg") && !fileNameTmp.EndsWith(".jpeg"))
				fileName = fileName + ".jpg";
			
			// The result is <external storage>/TalriTia/<galleryName>/. The slash is added only
			// when missing, so a galleryName ending in "/" is not doubled.
			string filePath = GetExternalStorageDirectory() + "/TalriTia/" + galleryName;
			if (!filePath.EndsWith("/"))
				filePath = filePath + '/';
			
			System.IO.Directory.CreateDirectory(filePath);
			filePath += fileName;
			System.IO.File.WriteAllBytes(filePath, texture.EncodeToJPG());
				
			// This runs only after the file is fully written.
			UpdateDeviceGallery(filePath);
			
			if (callbackObject != null) {
				NativeMessageHandler.CreateMessage(nativeMethodCallback, (int)FrameworkCallbackMethods.CALLBACK_ON_SAVE_TO_GALLERY_FINISHED, string.Empty, new string[]{ "1", filePath });
			}
		}

		// Copies the given image file into the Android gallery, inside a given directory.
		public static void SaveToGallery(string inputFilePath, string galleryName, string outputFileName, System.Action<bool, string> callbackObject)
		{
			INativeMessageReceiver nativeMethodCallback = null;
			if (callbackObject != null) {
				nativeMethodCallback = NativeMethodCallback.CreateSaveToGalleryCallback(callbackObject);	
			}

			string filePath = GetExternalStorageDirectory() + "/TalriTia/" + galleryName;
			if (!filePath.EndsWith("/")) {
				filePath = filePath + '/';
			}
			
			System.IO.Directory.CreateDirectory(filePath);
			filePath += outputFileName;
			// The third argument, true, replaces an existing file of the same name. Unlike the
			// texture overload, the name gets no extension check. Copy errors throw instead of
			// reporting "0".
			System.IO.File.Copy(inputFilePath, filePath, true);
			
			UpdateDeviceGallery(filePath);
			
			if (callbackObject != null) {
				NativeMessageHandler.CreateMessage(nativeMethodCallback, (int)FrameworkCallbackMethods.CALLBACK_ON_SAVE_TO_GALLERY_FINISHED, string.Empty, new string[]{ "1", filePath });
			}
		}
		
		// Updates the gallery of the device, when a new file was saved.
		public static void UpdateDeviceGallery(string path) {
			sFrameworkClass.CallStatic("updateDeviceGallery", new object[] { path });
		}
		
		// If set to true, this setting will prevent the Android device from going into sleep mode.
		public static void SetKeepScreenOn(bool enable) {
			sFrameworkClass.CallStatic("setKeepScreenOn", new object[] { enable });
		}
		
		// Opens the given URL in the default browser on the device.
		public static void openURL(string url) {
			sFrameworkClass.CallStatic("openURL", new object[] { url });
		}
		
		// Opens the rate me dialog.
		public static void openRateMe(string param) {
			sFrameworkClass.CallStatic("openRateMe", new object[] { param });
		}
		
		// Share some text - with an existing image file
		public static void Share(string title, string message, string imagePath) {
			// No callback is passed, so the caller's image file is left in place.
			sFrameworkClass.CallStatic("share", new object[] { null, title, message, imagePath });
		}
		
		// Share some text - with custom image
		public static void Share(string title, string message, Texture2D texture) {
			INativeMessageReceiver nativeMethodCallback = null;
			string filePath = null;
			if (texture != null) {
				// A random name keeps concurrent shares from overwriting each other's file. The
				// file is removed only when the native side sends CALLBACK_ON_SHARE_FINISHED.
				filePath = Application.persistentDataPath + "/Framework-" + Path.GetRandomFileName() + ".jpg";
				System.IO.File.WriteAllBytes(filePath, texture.EncodeToJPG());
				nativeMethodCallback = NativeMethodCallback.CreateShareCallback(filePath);
			}
			
			sFrameworkClass.CallStatic("share", new object[] { NativeProxy.Create(nativeMethodCallback), title, message, filePath });
		}
		
		/// <summary>
		/// Live tiles do nothing here, and both size getters return Vector2.zero.
		/// </summary>
		public static void updateLiveTiles(string mediumImagePath, string largeImagePath, string smallBackgroundImage,
			string mediumBackgroundImage, string largeBackgroundImage, string appTitle, bool hasBackTitle) {
		}
		
		public static Vector2 GetMediumLiveTileSize() {
			return Vector2.zero;
		}
		
		public static Vector2 GetLargeLiveTileSize() {
			return Vector2.zero;
		}
	
		// Returns the default info dialog text.
		public static string GetDefaultInfoText(string customText) {
			string message = Language.Get("T_INFO_COPYRIGHT") + "\n";
			message += Language.Get("T_INFO_VENDOR") + "\n";
			message += Language.Get("T_APPNAME") + "\n";
			message += Language.Get("T_INFO_SUPPORT_EMAIL") + "\n";
			// The "v." prefix is looked up through Language like the lines above, and the native
			// version number is appended to it.
			message += Language.Get("v.") + GetVersionNumber() + "\n\n";
			
			if (!string.IsNullOrEmpty(customText)) {
				message += customText + "\n\n";
			}

			// Duplicate and empty macros are dropped and first-seen order is kept. Macros A, B, A
			// give A's text, a blank line, then B's text, with no separator after the last.
			List<string> disclaimerMacros = new List<string>();
			foreach (PluginDescriptor pluginDescr in PluginRegistry.GetRegisteredPlugins()) {
				string disclaimer = pluginDescr.DisclaimerMacro;
				if (!string.IsNullOrEmpty(disclaimer) && !disclaimerMacros.Contains(disclaimer))
					disclaimerMacros.Add(disclaimer);
			}
			
			bool first = true;
			foreach (string disclaimerMacro in disclaimerMacros) {
				if (!first)
					message += "\n\n";		
					
				message += Language.Get(disclaimerMacro);
				first = false;
			}
			
			return message;
		}

		// Shows a system modal dialog box (simple dialog with OK and cancel button).
		public static void DisplaySystemDialog(object callbackObject, string title, string message, string defaultButtonText, string cancelButtonText) {
			sFrameworkClass.CallStatic("displaySystemDialog", new object[]{ callbackObject, title, message, defaultButtonText, cancelButtonText });
		}
		
		// Requests the permission to plan local notifications.
		public static void RequestNotificationPermission() {
			// not supported 
		}
		
		// Schedules a local notification with the given title, message and delay, using default sound, 
		// icon and badge value (number above ios app icon).
		public static void ScheduleNotification(string title, string message, int delayInSeconds) {
			// The defaults are no sound name, icon "notification" and no badge.
			ScheduleNotification(title, message, string.Empty, "notification", false, delayInSeconds);
		}
		
		// Schedules a local notification with the given title, message, sound name, icon name, badge value and delay.
		public static void ScheduleNotification(string title, string message, string soundName, string iconName, bool displayBadge, int delayInSeconds) {
			sFrameworkClass.CallStatic("scheduleNotification", 
				new object[]{ title, message, soundName, iconName, displayBadge, delayInSeconds });
		}
		
		// Cancels all pending local notifications.
		public static void RemoveAllNotifications() {
			sFrameworkClass.CallStatic("removeAllNotifications");
		}
		
	}
}
