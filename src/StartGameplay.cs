using UnityEngine;

public class StartGameplay : MonoBehaviour{
	// The store's trial flag; no store answers here, so it stays false.
	public bool isInTrial;
}
