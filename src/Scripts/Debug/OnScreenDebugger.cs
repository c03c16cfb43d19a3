/*
 * In debug builds, shows the last 20 log messages as GUIText lines from the top-left of the
 * screen, coloured by log type. Start builds the lines once and registers OnLog as the log
 * callback; OnLog drops the oldest message when the queue is full and rewrites every line, oldest
 * at the top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnScreenDebugger : MonoBehaviour
{		
	private const int MAX_LINES = 20;
	
	private GUIText[] lines;
	
	private Queue<MessageInfo> messages;
	
	private void Start()
	{
		if(!Debug.isDebugBuild) return;
		
		lines = new GUIText[MAX_LINES];
		messages = new Queue<MessageInfo>();
		
		for(int i = 0; i < lines.Length; i++)
		{
			GameObject go = new GameObject("Debug Line");
			lines[i] = go.AddComponent<GUIText>();
			lines[i].transform.parent = transform;
			lines[i].transform.position = new Vector3(0, 1, 0);
			lines[i].alignment = TextAlignment.Left;
			lines[i].anchor = TextAnchor.UpperLeft;
			// Each line sits 20 pixels below the previous one, starting 10 pixels in from the
			// corner.
			lines[i].pixelOffset = new Vector2(10, -10 + i * -20);
			lines[i].text = string.Empty;
		}
		
		Application.RegisterLogCallback(OnLog);
	}
	
	public void OnLog(string logMessage, string stackTrace, LogType type)
	{
		if(!Debug.isDebugBuild) return;
		
		// Dequeuing first keeps the queue at 20 entries, the number of lines, so lineIndex never
		// runs past the array.
		if(messages.Count >= MAX_LINES) messages.Dequeue();
		messages.Enqueue(new MessageInfo(logMessage, stackTrace, type));
		
		int lineIndex = 0;
		foreach(MessageInfo message in messages)
		{
			lines[lineIndex].text = message.logMessage;
			switch (message.type)
			{
				case LogType.Assert:
					lines[lineIndex].color = Color.cyan;
					break;
				case LogType.Error:
					lines[lineIndex].color = Color.red;
					break;
				case LogType.Exception:
					lines[lineIndex].color = Color.red;
					break;
				case LogType.Log:
					lines[lineIndex].color = Color.white;
					break;
				case LogType.Warning:
					lines[lineIndex].color = Color.yellow;
					break;
			}
			lineIndex++;
		}
	}
	
	private struct MessageInfo
	{
		public string logMessage;
		public string stackTrace;
		public LogType type;
		
		public MessageInfo(string logMessage, string stackTrace, LogType type)
		{
			this.logMessage = logMessage;
			this.stackTrace = stackTrace;
			this.type = type;
		}
	}
	
	
	
	// --------------
	// GUI
	
	
	private void OnGUI()
	{
	}
}
