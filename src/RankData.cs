/*
 * Pair of a player name and a score with public setters.
 */
using UnityEngine;

public class RankData
{
	string playerName;
	int score;
	
	public RankData(string nameTem, int scoreTem)
	{
		playerName = nameTem;
		score = scoreTem;
	}

	public string PlayerName
	{
		get{return playerName;}
		set{playerName = value;}
	}
	
	public int Score
	{
		get{return score;}
		set{score = value;}
	}
}
