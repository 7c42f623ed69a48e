/*
 * Pauses a running game with Escape and leaves it by Restart or by Main menu. A game started
 * afresh must still resolve a played card, and its blocker must go away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseMenuTests
{
    [Fact]
    public void PauseRestartReloadsTheGameAndItPlaysOn()
    {
        Play.Game(Scenes.Umbrella, Scenes.Rain);
        Play.Run("key Escape", "click Restart");
        Assert.NotNull(GameObject.Find("ClickBlocker"));
        Assert.Equal((3, 3), Play.Hearts);
        Assert.Equal(3, Play.Cards.Length);
        APlayedCardIsResolved();
    }

    [Fact]
    public void PauseMainMenuLeavesAndANewGamePlaysOn()
    {
        Play.Game(Scenes.Umbrella, Scenes.Rain);
        Play.Run("key Escape", "click Main menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Play.Run("click Start");
        APlayedCardIsResolved();
    }

    // Once the interaction is over, the blocker lets the next attack be drawn.
    static void APlayedCardIsResolved()
    {
        // The first blocker click draws an attack. The second comes after the card's outcome.
        Play.Run("click ClickBlocker", "click Card(Clone)", "wait 1.5", "click ClickBlocker");
        Assert.Null(GameObject.Find("ClickBlocker"));
    }
}
