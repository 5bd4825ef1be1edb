/*
 * Lazily created shared state holding the character, level id, ad flag and checkup flag that
 * scripts read across scenes.
 */
using UnityEngine;

public class Tk2dGameManager
{
	private static Tk2dGameManager instance;
	public int Chracter,LevelId;
	public bool isShowAd;
	public bool isCheckup = false;

	private Tk2dGameManager ()
	{}
	
	public static Tk2dGameManager Instance {
		get { 
			if (instance == null)
				instance = new Tk2dGameManager();

			return instance;
		} 
	}

	
}
