using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in holds static state: the tests run one at a time, and each loads its scene afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads scenes and drives them with the start's own commands, as a user does; returns what was printed.
static class Play
{
    // A scene of the start; setUp runs once it is built and awake, before its Start.
    public static string Load(string scene, Action setUp = null)
    {
        Time.timeScale = 1;
        Scenes.Register();
        // The first frame builds and wakes the scene, setUp then patches it, and the second frame
        // runs Start.
        return Printed(() => { UnityEngine.SceneManagement.SceneManager.LoadScene(scene); Host.Frame(); setUp?.Invoke(); Host.Frame(); });
    }

    // A scene of the test's own, built, awake and started.
    public static void Load(Action build)
    {
        // The test's build is the only scene listed, so it loads as index 0.
        Engine.scenes = new List<(string, Action)> { ("Test", build) };
        Printed(() => { UnityEngine.SceneManagement.SceneManager.LoadScene(0); Host.Frame(); Host.Frame(); });
    }

    // The Game scene with a deck of one card and one attack, past the how-to-play blocker.
    public static void Game(CardSO card, AttackSO attack)
    {
        Load("Game", () =>
        {
            // With a one-card deck, every dealt card and every refill is this card.
            Engine.Set(Find<DeckManager>("Deck"), "cards", new List<CardSO> { card });
            Engine.Set(Find<GameManager>("GameManager"), "allEnemyAttacks", new[] { attack });
        });
        Run("click ClickBlocker");
    }

    public static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Host.Run));

    static string Printed(Action action)
    {
        StringWriter printed = new StringWriter();
        // Output is captured per call, so each call returns only what it printed.
        Console.SetOut(printed);
        // As in Unity's player, an async void Start that never ends (the menu's shaking) holds nothing up.
        SynchronizationContext.SetSynchronizationContext(null);
        action();
        return printed.ToString();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Message => Find<TMP_Text>("MessageBox").text;
    public static (int player, int enemy) Hearts => (Count("PlayerHearts"), Count("EnemyHearts"));
    static int Count(string hearts) => Find<Transform>(hearts).Cast<Transform>().Count(heart => heart.gameObject.activeSelf);

    // The card in each slot of the hand, one a slot.
    public static Transform[] Cards => Find<Transform>("Hand").Cast<Transform>().Select(slot => Assert.Single(slot.Cast<Transform>())).ToArray();
}
