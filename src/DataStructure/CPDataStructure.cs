/*
 * Serializable record of one promotion's priority, image, package, description and close-button
 * wait.
 */
using UnityEngine;

[System.Serializable]
public class CPData {
	public int CpPriority;
	public string CpimageAdress;
	public string CpGamePackage;
	public string CpDescription;
	public int CloseBtnWait;
}
