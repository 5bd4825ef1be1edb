/*
 * Serializable record of one banner's image, package, priority and refresh-time values.
 */
using UnityEngine;

[System.Serializable]
public class CpBanData {
	public string BanImageAdress;
	public string BanGamePackage;
	public int BanPriority;
	public float BanRefrestTime;
}
