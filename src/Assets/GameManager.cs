/*
 * Keeps one lazily created shared object holding stage choice, counters and a flag.
 */
using UnityEngine;

public class GameManager
{
	private static GameManager instance;
	public int StageSelected,SaveplayerPrefs;
	public int dirtCount,foodCount;
	public bool isFromMain;

	/// <summary>
	/// Private so Instance is the only way to create it.
	/// </summary>
	private GameManager ()
	{}

	public static GameManager Instance {
		get { 
			if (instance == null)
				instance = new GameManager();

			return instance;
		} 
	}
}
