/*
 * Loads the real Intro, MainMenu and Game scenes and checks what a user first meets. The intro
 * video hands over to the menu. The menu has text buttons and a shaking background. The game deals
 * a hand, its first click draws an attack, and Escape pauses it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroVideoEndsInTheMainMenu()
    {
        Play.Load("Intro");
        Play.Run("wait 2.5");
        // After 2.5 seconds the intro is still playing. One more second ends it in the menu.
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Play.Run("wait 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuSaysHelloWorld()
    {
        Assert.Contains("Hello world!", Play.Load("MainMenu"));
    }

    [Fact]
    public void MenuTextButtonsHighlightStartAndExit()
    {
        Play.Load("MainMenu");
        Transform start = Play.Find<Transform>("Start");
        Play.Run("point Start");
        // Pointing at a button scales it to 1.2, and pointing away sets it back to 1.
        Assert.Equal(1.2f, start.localScale.x);
        Play.Run("point Exit");
        Assert.Equal(1f, start.localScale.x);
        Assert.Equal(1.2f, Play.Find<Transform>("Exit").localScale.x);

        // Cleared first, so the assert shows that this click set it.
        Host.Quit = false;
        Play.Run("click Exit");
        Assert.True(Host.Quit);
        Play.Run("click Start");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuBackgroundShakesUntilAnimationsOff()
    {
        Play.Load("MainMenu");
        Transform pen = Play.Find<Transform>("Pen");
        Vector3 placed = new Vector3(960 + 600, 540 + 150, 0); // the canvas centre plus the pen's place on it
        HashSet<Vector3> seen = new HashSet<Vector3>();
        // Four samples half a second apart each stay within 8 units of the pen's place. More than
        // one distinct spot shows that the pen moved.
        for (int shake = 0; shake < 4; shake++)
        {
            Play.Run("wait 0.5");
            Assert.InRange(pen.position.x - placed.x, -8, 8);
            Assert.InRange(pen.position.y - placed.y, -8, 8);
            seen.Add(pen.position);
        }
        Assert.True(seen.Count > 1);

        Play.Find<MovingSpritesAroundScript>("Background").animationsOff = true;
        // One second lets the shake in progress end before the pen is checked for stillness.
        Play.Run("wait 1");
        Vector3 stopped = pen.position;
        Play.Run("wait 1");
        Assert.Equal(stopped, pen.position);
    }

    [Fact]
    public void GameDealsOneCardOfTheDeckIntoEachSlot()
    {
        Play.Load("Game");
        // A card's title is the first text under it. Three slots get three different cards from
        // the scene's four.
        string[] titles = Play.Cards.Select(card => card.gameObject.GetComponentInChildren<TMPro.TMP_Text>().text).ToArray();
        Assert.Equal(3, titles.Distinct().Count());
        Assert.All(titles, title => Assert.Contains(title, new[] { "Umbrella", "Rocket", "House", "Hammer" }));
    }

    [Fact]
    public void FirstClickOnTheBlockerDrawsAnAttack()
    {
        Play.Load("Game");
        Transform[] hand = Play.Cards;
        string printed = Play.Run("click Card(Clone)");
        // The click lands on the blocker, so no card is played and the hand is unchanged.
        Assert.True(hand.SequenceEqual(Play.Cards));
        string attack = Play.Message.Replace("The pen draws: ", "");
        Assert.Contains(attack, new[] { "Rain", "Meteor", "Anvil" });
        // Unlike a played card's sound, the attack's sound has pitch and volume left at 1.
        Assert.Equal($"sound: {attack.ToLower()}, pitch 1.00, volume 1.00", printed.Trim());
        Image image = Play.Find<Image>("AttackImage");
        Assert.Equal(new Vector2(400, 300), image.rectTransform.sizeDelta);
        Assert.Null(GameObject.Find("ClickBlocker"));
    }

    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        Play.Load("Game");
        Play.Run("key Escape");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        // A time scale of 0 is what holds the game still while paused.
        Assert.Equal(0, Time.timeScale);
        Play.Run("click Resume");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
    }
}
