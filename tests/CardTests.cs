/*
 * Plays single cards against single attacks in the Game scene, which Play.Game sets up with a
 * one-card deck and one attack. Each test drives the scene with click, drag and wait commands. It
 * then reads the results from the printed sound lines, the message box, the active hearts and the
 * hand slots. Waits of 1.5 seconds let a played card's heart animation finish before hearts are
 * counted.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

public class CardTests
{
    [Fact]
    public void ClickingACardPlaysIt()
    {
        Play.Game(Scenes.Umbrella, Scenes.Rain);
        Transform card = Play.Cards[0], slot = card.parent;
        // Seeding makes the played sound's pitch and volume repeat from run to run.
        Random.InitState(1);
        string volume = Regex.Match(Play.Run("click Card(Clone)"), @"sound: umbrella, pitch \S+, volume (\S+)").Groups[1].Value;
        Assert.InRange(float.Parse(volume), 0.9f, 1.1f);
        // The == test, not Assert.Null, is what sees a destroyed Unity object as gone.
        Assert.True(card == null);
        // Play.Cards asserts one card per slot, so the same slot now holds a newly dealt card.
        Assert.Same(slot, Play.Cards[0].parent);
        Assert.Equal(Scenes.Rain.AllAttackInteractions[0].EndInteractionText, Play.Message);
    }

    [Fact]
    public void DraggingACardUpPlaysItAndAShortDragPutsItBack()
    {
        Play.Game(Scenes.Umbrella, Scenes.Rain);
        Transform hand = Play.Find<Transform>("Hand"), card = Play.Cards[0];
        // A drag of 100 upward is too short to play the card, so no umbrella sound is printed.
        Assert.DoesNotContain("sound: umbrella", Play.Run("drag Card(Clone) 0 100"));
        Assert.Same(hand, card.parent.parent);
        // The card returns under its hand slot at the slot's resting offset of (0, -20).
        Assert.Equal(new Vector2(0, -20), ((RectTransform)card).anchoredPosition);

        card = Play.Cards[0];
        // A drag of 600 upward plays the card, and the slot is refilled.
        Assert.Contains("sound: umbrella", Play.Run("drag Card(Clone) 0 600"));
        Assert.True(card == null);
        Assert.Equal(3, Play.Cards.Length);
        Assert.Equal(Scenes.Rain.AllAttackInteractions[0].EndInteractionText, Play.Message);
    }

    [Fact]
    public void EachOutcomeCostsTheRightSideAHeart()
    {
        // Hearts read as (player, enemy), both starting at 3. Hammer has no interaction with Rain,
        // so the attacker's default win costs the player one: (2, 3).
        Assert.Equal((Scenes.Rain.DefaultAttackerWinsDescription, (2, 3)), Outcome(Scenes.Hammer, Scenes.Rain));
        Assert.Equal((Scenes.Rain.AllAttackInteractions[0].EndInteractionText, (3, 2)), Outcome(Scenes.Umbrella, Scenes.Rain));
        Assert.Equal((Scenes.Meteor.AllAttackInteractions[1].EndInteractionText, (2, 3)), Outcome(Scenes.Umbrella, Scenes.Meteor));
        // House against Rain costs neither side a heart.
        Assert.Equal((Scenes.Rain.AllAttackInteractions[1].EndInteractionText, (3, 3)), Outcome(Scenes.House, Scenes.Rain));
    }

    /// <summary>
    /// Returns the message and the hearts once the card's outcome has fully played out.
    /// </summary>
    static (string, (int, int)) Outcome(CardSO card, AttackSO attack)
    {
        Play.Game(card, attack);
        Play.Run("click Card(Clone)", "wait 1.5");
        return (Play.Message, Play.Hearts);
    }

    [Fact]
    public void ALostHeartPopsAtTheEndOfItsAnimation()
    {
        Play.Game(Scenes.Hammer, Scenes.Rain);
        // The third of the player's hearts, the one a lost round takes.
        Transform heart = Play.Find<Transform>("PlayerHearts").GetChild(2);
        // At 0.8 seconds the heart is still shown, grown above scale 1, and has not popped yet.
        Assert.DoesNotContain("heart-pop", Play.Run("click Card(Clone)", "wait 0.8"));
        Assert.True(heart.gameObject.activeSelf);
        Assert.True(heart.localScale.x > 1);
        // By 1.1 seconds it has popped: a sound plays, the heart is hidden, and its scale is back
        // at 1.
        Assert.Contains("sound: heart-pop", Play.Run("wait 0.3"));
        Assert.False(heart.gameObject.activeSelf);
        Assert.Equal(1, heart.localScale.x);
    }

    [Fact]
    public void TheBlockerDrawsTheNextAttackUntilOneSideHasNoHeartsLeft()
    {
        // Umbrella wins each of three rounds and empties the enemy's 3 hearts. Hammer loses each
        // round and empties the player's.
        Assert.Equal("You've survived!", GameOver(Scenes.Umbrella));
        Assert.Equal("You've been erased!", GameOver(Scenes.Hammer));
    }

    /// <summary>
    /// Each round checks that a new attack was drawn and the game is not over yet. It then plays
    /// the card, waits, and clicks the blocker to draw the next attack.
    /// </summary>
    static string GameOver(CardSO card)
    {
        Play.Game(card, Scenes.Rain);
        for (int round = 0; round < 3; round++)
        {
            Assert.Equal("The pen draws: Rain", Play.Message);
            Assert.Null(GameObject.Find("GameOver"));
            Play.Run("click Card(Clone)", "wait 1.5", "click ClickBlocker");
        }
        return Play.Find<TMP_Text>("GameOverText").text;
    }

    [Fact]
    public void RestartAfterGameOverStartsANewGame()
    {
        GameOver(Scenes.Hammer);
        Transform[] oldHand = Play.Cards;
        // One second after Restart, the new game has drawn Rain and printed its sound.
        string printed = Play.Run("click Restart", "wait 1");
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Equal((3, 3), Play.Hearts);
        Assert.All(oldHand, card => Assert.True(card == null));
        Assert.Equal(3, Play.Cards.Length);
        Assert.Equal("The pen draws: Rain", Play.Message);
        Assert.Contains("sound: rain", printed);
    }

    [Fact]
    public void ScrapDealsANewHandAndTheDeckRefills()
    {
        // The full deck of the Game scene, not Play.Game's single card.
        Play.Load("Game");
        Play.Run("click ClickBlocker", "click Scrap");
        // Scrap empties every slot at once.
        Assert.All(Play.Find<Transform>("Hand").Cast<Transform>(), slot => Assert.Equal(0, slot.childCount));
        // The deck had one card left after the first hand: the new hand runs past its end.
        Play.Run("wait 1");
        Assert.Equal(3, Play.Cards.Length);
    }
}
