/*
 * Holds one car's stats. Its lock flag lives in PlayerPrefs under the constant prefix plus the id,
 * and reads as true when no value is stored.
 */
using PreviewLabs;

public class Car
{
	public int id;
	public string name;
	public int maxLife;
	public int life;
	public int price;
	public CarLevel carLevel;
	public float maxFuel;
	public float currentFuel;
	public float maxSpeed;
	public float currentSpeed;
	public float maxSteerAngle;
	public bool Locked{
		get{
			return PlayerPrefs.GetBool(STR_CARACTIVE+id,true);
		}
		set{
			PlayerPrefs.SetBool(STR_CARACTIVE+id,value);
		}
	}
	public const 	string STR_CARACTIVE 	= "C.active";
	/// <summary>
	/// Writes the flag under both the id-based and the name-based key, then flushes it to storage.
	/// </summary>
	public void SetActive(bool active)
	{
		Locked = active;
		PlayerPrefs.SetBool (STR_CARACTIVE + name, active);
		PlayerPrefs.Flush ();
	}

}
