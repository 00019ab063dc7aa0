using UnityEngine;

public class ThumbCoin : MonoBehaviour{
	// 1 when the coin perk is owned: gold is then collected by itself.
	public int isObtained;
}
