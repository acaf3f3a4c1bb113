using UnityEngine;

/// <summary>
/// A car of the race or of the menu. The skins are indexed by skin number and go on the body's
/// material.
/// </summary>
public class Car : MonoBehaviour
{
	public CarModel type;
	public string playerName;

	// The car's index in the race, reported by the checkpoints. 0 is the player.
	public int id;

	public Renderer body;
	public Texture2D[] skins;
}
