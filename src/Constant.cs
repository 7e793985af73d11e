/*
 * Holds the category keys for save data; treasure collection flags are read under the treasure
 * key.
 */
using UnityEngine;

public static class Constant {
	
	public const string SAVE_CATEGORY_TREASURE = "treasure";
	public const string SAVE_CATEGORY_QUEST = "quest";
	public const string SAVE_CATEGORY_QUEST_STAR = "quest_star";
	public const string SAVE_CATEGORY_STORY = "story";
}
