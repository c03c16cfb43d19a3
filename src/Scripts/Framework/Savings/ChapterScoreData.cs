/*
 * Serializable chapter number with its score, stored as properties.
 */
using UnityEngine;

[System.Serializable]
public class ChapterScoreData{
	public int chapter{get;set;}
	public int score{get;set;}
}
