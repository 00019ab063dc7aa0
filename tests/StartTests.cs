/*
 * Starts the game with no saved data and expects the tutorial, then restarts with IsTutorialDone=1
 * and expects the day intro instead.
 */
using UnityEngine;
using Xunit;

public class StartTests{
	[Fact]
	public void StartsInTheTutorialWithNoSavedDataAndInTheDayIntroOnceItIsDone(){
		ManagerGameplay g = Game.Start();
		Game.Wait( 0.02f );
		Assert.True( g.isInTutorial );
		Assert.True( Game.Shows( "\"Tutorial 1:" ) );
		Assert.True( Game.Shows( "button ButtonNext" ) );
		
		g = Game.Start( "IsTutorialDone=1" );
		Game.Wait( 0.02f );
		Assert.False( g.isInTutorial );
		Assert.True( Game.Shows( "\"Day 1 Starting... 9" ) );
	}
}
