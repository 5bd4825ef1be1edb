/*
 * Keeps one instance across scene loads; any later copy destroys its own game object in Awake.
 */
using UnityEngine;

public class DontDestoryObjectPopUp : MonoBehaviour {

	private static DontDestoryObjectPopUp _instance;

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else if(this != _instance)
		{
			Destroy(this.gameObject);
		}
	}

}
