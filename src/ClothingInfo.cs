/*
 * Holds one clothing item's number, category, name and description in six languages, sprite,
 * colours and an optional extra object, set per item in the scene.
 */
using UnityEngine;

public class ClothingInfo : MonoBehaviour 
{
	public int ItemNum;
	public string Cat;
	public string NameENG;
	public string InfoENG;
	public string NameSWE;
	public string InfoSWE;
	public string NameFIN;
	public string InfoFIN;
	public string NameKOR;
	public string InfoKOR;
	public string NameCHI;
	public string InfoCHI;
	public string NameFRA;
	public string InfoFRA;

    public Sprite Img;

    public Color[] Col;

    public GameObject ExtraObj;


}
