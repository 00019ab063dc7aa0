using UnityEngine;

/// <summary>
/// The game-over panel for a new day record.
/// </summary>
public class GameOverSharePanel : GameOverPanel{
	public override string Message(){
		return "Game Over\nNew record: you reached day " + ManagerGeneral.dayRecord;
	}
}
