/*
 * Inspector-set data for one selectable car: its scene model, the material that takes the skin
 * texture, the skin textures, name, three stat values and price.
 */
using UnityEngine;

public class CarDetails : MonoBehaviour 
{
	public GameObject model;
	public Material mat;
	public Texture2D[] skins;
	public string carName;
    public float speedStat;
    public float accelStat;
    public float handlingStat;
    public int price;
}
