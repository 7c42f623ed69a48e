/*
 * Tests scripts one by one. Each test uses a small scene built by Play.Load with only the objects
 * and private fields the script needs. The scene is awake and started before the asserts run. Two
 * further checks need no scene: the script file names, and the list helpers that move cards
 * between draw, hand and discard piles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void EachBehaviourSitsInAFileOfItsName()
    {
        // Unity attaches a MonoBehaviour, or makes a ScriptableObject asset, only from a file named as its class.
        string root = Path.Combine(AppContext.BaseDirectory, "../../../..");
        // Scripts are searched in every folder whose name starts with 00, found four levels above
        // the test binaries.
        foreach (string file in Directory.GetDirectories(root, "00*").SelectMany(part => Directory.GetFiles(part, "*.cs", SearchOption.AllDirectories)))
            foreach (Match script in Regex.Matches(File.ReadAllText(file), @"class (\w+)\s*:\s*(MonoBehaviour|ScriptableObject)"))
                Assert.Equal(script.Groups[1].Value, Path.GetFileNameWithoutExtension(file));
    }

    [Fact]
    public void DeckPileHelpersMoveCardsBetweenPiles()
    {
        List<int> shuffled = Enumerable.Range(1, 10).ToList();
        ListUtilities.Shuffle(shuffled);
        // Shuffling keeps the same ten elements: sorted, they are 1 to 10 again.
        Assert.Equal(Enumerable.Range(1, 10), shuffled.OrderBy(card => card));

        List<int> draw = new List<int> { 1, 2, 3 }, hand = new List<int>(), discard = new List<int> { 4, 5 };
        ListUtilities.DrawCard(draw, hand, discard, maxCardAmount: 2);
        ListUtilities.DrawCard(draw, hand, discard, maxCardAmount: 2);
        ListUtilities.DrawCard(draw, hand, discard, maxCardAmount: 2);
        // Cards are drawn from the end of the draw pile. The first two draws take 3, then 2, and
        // the third draw adds nothing because the hand already holds its maximum of 2.
        Assert.Equal(new[] { 3, 2 }, hand);
        ListUtilities.DrawCard(draw, hand, discard, maxCardAmount: 5, drawAmount: 3);
        // Only 1 is left to draw, so 4 and 5 must come back from the discard pile to finish the
        // three draws.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, hand.OrderBy(card => card));
        Assert.Empty(draw);
        Assert.Empty(discard);

        ListUtilities.DiscardCard(3, hand, discard);
        Assert.Equal(new[] { 3 }, discard);
        // Asking for 9 discards from a hand of 4 empties the hand without failing.
        ListUtilities.RandomDiscard(hand, discard, discardAmount: 9);
        Assert.Empty(hand);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, discard.OrderBy(card => card));
    }

    [Fact]
    public void CardAttackInteractionsGivesThePairItRegisters()
    {
        CardAttackInteractions interactions = null;
        Play.Load(() => interactions = new GameObject("Interactions").AddComponent<CardAttackInteractions>());
        // The attack comes first and the card second. The scene registers the pair itself, since
        // the test adds nothing to it.
        InteractionData data = interactions.CheckCardAgainstAttack("AttackName", "CardName");
        Assert.Equal(("Test message", 0, 1), (data.Message, data.PlayerHPLost, data.EnemyHPLost));
    }

    [Fact]
    public void HealtManagerMakesTakesAndCountsHearts()
    {
        HealtManager health = null;
        Transform hearts = null;
        Play.Load(() =>
        {
            GameObject prefabs = new GameObject("Prefabs");
            // The heart template sits under an inactive parent, outside Hearts, so only hearts
            // that are made count among Hearts' children.
            prefabs.SetActive(false);
            GameObject heart = new GameObject("Heart");
            heart.transform.SetParent(prefabs.transform);
            hearts = new GameObject("Hearts").transform;
            health = hearts.gameObject.AddComponent<HealtManager>();
            Engine.Set(health, "heartsParent", hearts);
            Engine.Set(health, "heartPrefab", heart);
        });
        for (int left = 3; left > 0; left--)
        {
            Assert.Equal(left, hearts.childCount);
            Assert.False(health.IsDead());
            health.TakeDamage();
            // A frame passes so the taken heart has left Hearts before the next count.
            Host.Frame();
        }
        Assert.True(health.IsDead());
    }

    [Fact]
    public void MessageManagerIsFoundAndAppends()
    {
        Play.Load(() =>
        {
            GameObject box = new GameObject("MessageBox");
            box.AddComponent<TextMeshProUGUI>().text = "Hello";
            box.AddComponent<MessageManager>();
        });
        MessageManager.Find().AppendMessage("world");
        // Appending puts a blank line between the old text and the new.
        Assert.Equal("Hello\n\nworld", Play.Message);
    }

    [Fact]
    public void AudioManagerKeepsOneInstanceAndDelaysSounds()
    {
        AudioManager first = null, second = null;
        Play.Load(() => { first = Speaker(); second = Speaker(); });
        Assert.Same(first, AudioManager.AudioManagerInstance);
        // A second manager in the same scene is destroyed, and the first stays the instance.
        Assert.True(second == null);

        Play.Load(() => second = Speaker());
        // After a fresh load, the new scene's manager becomes the instance.
        Assert.Same(second, AudioManager.AudioManagerInstance);
        second.PlayADelayedSound(new AudioClip { name = "bell" }, 1);
        Assert.Equal("", Play.Run("wait 0.9"));
        // A delay of 1 second plays nothing by 0.9 seconds and plays the bell by 1.1.
        Assert.StartsWith("sound: bell", Play.Run("wait 0.2"));
    }

    /// <summary>
    /// A manager with its own AudioSource, set into its private mainAudioSource field.
    /// </summary>
    static AudioManager Speaker()
    {
        GameObject speaker = new GameObject("AudioManager");
        AudioManager audioManager = speaker.AddComponent<AudioManager>();
        Engine.Set(audioManager, "mainAudioSource", speaker.AddComponent<AudioSource>());
        return audioManager;
    }
}
