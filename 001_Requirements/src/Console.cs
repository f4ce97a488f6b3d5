/*
 * Keeps the last 200 logged messages in memory and draws them on each GUI pass as labels inside a
 * yellow scrolling box near the top-left corner. Log appends to the list and trims the oldest
 * entries, and OnGUI reads that same list. instance is assigned in Start, so code that reaches the
 * console through instance before then finds it unset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Console : MonoBehaviour
{
	public static Console instance;
	
	private const int TEXT_BUFFER_SIZE = 200;
	private const int TEXT_LABEL_WIDTH = 400;
	private const int TEXT_LABEL_HEIGHT = 20;
	private const int TEXT_LABEL_SPACING = 22;
	
	private List<string> textBuffer;
	
	private Vector2 scrollPosition = Vector2.zero;

	public void Start()
	{
		instance = this;
	}
	
	private void Awake()
	{
		textBuffer = new List<string>();
	}
	
	public void Log(string message)
	{
		if (textBuffer.Count >= TEXT_BUFFER_SIZE)
		{
			// At 200 entries this removes exactly one, so the list holds at most 200 messages
			// after the add.
			textBuffer.RemoveRange(0, textBuffer.Count - TEXT_BUFFER_SIZE + 1);
		}
		
		textBuffer.Add(message);
	}
	
	public void OnGUI()
	{
		GUI.backgroundColor = Color.yellow;
		
		GUI.Box(new Rect(10, 10, TEXT_LABEL_WIDTH, 200), string.Empty);
		
		// The content height is 22 pixels per message, which lets the view scroll once more than
		// about nine lines are stored.
		scrollPosition = GUI.BeginScrollView(new Rect(10, 10, TEXT_LABEL_WIDTH, 200f), scrollPosition, new Rect(0, 0, TEXT_LABEL_WIDTH, textBuffer.Count * TEXT_LABEL_SPACING));
		
		float textLabelYPos = 0;
		
		for (int i = 0; i < textBuffer.Count; i++)
		{
			GUI.Label(new Rect(0, textLabelYPos, TEXT_LABEL_WIDTH, TEXT_LABEL_HEIGHT), textBuffer[i]);
			
			textLabelYPos += TEXT_LABEL_SPACING;
		}
		
		GUI.EndScrollView();
	}
}
