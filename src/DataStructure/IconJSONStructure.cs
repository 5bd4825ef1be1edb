/*
 * Serializable record of one icon's refresh time, priority, image and package values.
 */
using UnityEngine;

[System.Serializable]
public class CpIconData {
	public float iconRefrestTime;
	public int iconPriority;
	public string iconImageAdress;
	public string iconGamePackage;
}
