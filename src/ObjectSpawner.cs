/*
 * Spawns copies of TheObject at start, as many as the saved "Options_Seagulls" setting (default
 * 40), each at random x,y within ±Area at depth Zpos, shifted by AreaOffset.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
	public GameObject TheObject;
	private GameObject objvar;
	private int Number;
	public Vector3 Area;
	public Vector3 AreaOffset;
	public float Zpos;
	void Start ()
	{
		
		Number=PlayerPrefs.GetInt("Options_Seagulls",40);
		for (int i = 0; i < Number; i++)
		{
			objvar=Instantiate(TheObject,transform.parent);
			objvar.transform.position=new Vector3(Random.Range(-Area.x,Area.x),Random.Range(-Area.y,Area.y),Zpos);
			objvar.transform.position+=AreaOffset;
		}
	}
}
