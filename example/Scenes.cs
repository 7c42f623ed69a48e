// The build list: 0 Intro, 1 MainMenu, 2 Game, each built in code with what its scene file would hold (the scene
// files and assets were not shipped): objects, positions and sizes on a 1920x1080 canvas, components and
// serialized fields. Art and sound are blank placeholders with a name and a size.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>
    /// Built once when the class is first used, so every load of Game hands DeckManager the same
    /// four CardSO objects in a new list.
    /// </summary>
    public static readonly CardSO Umbrella = Card("Umbrella", CardStates.Umbrella, "Keeps off what falls.");
    public static readonly CardSO Rocket = Card("Rocket", CardStates.Rocket, "Flies up and bursts.");
    public static readonly CardSO House = Card("House", CardStates.House, "A roof and four walls.");
    public static readonly CardSO Hammer = Card("Hammer", CardStates.Hammer, "Knocks things aside.");

    public static readonly AttackSO Rain = Attack("Rain", "The rain washes you off the page.",
        Answer(CardStates.Umbrella, CardInteractionResult.PlayerWins, "The umbrella keeps you dry, and the pen runs out of ink."),
        Answer(CardStates.House, CardInteractionResult.Draw, "You wait out the rain indoors."));
    public static readonly AttackSO Meteor = Attack("Meteor", "The meteor flattens you.",
        Answer(CardStates.Rocket, CardInteractionResult.PlayerWins, "The rocket bursts the meteor to dust."),
        Answer(CardStates.Umbrella, CardInteractionResult.EnemyWins, "The umbrella is no match for a meteor."));
    public static readonly AttackSO Anvil = Attack("Anvil", "The anvil drops on you.",
        Answer(CardStates.Hammer, CardInteractionResult.PlayerWins, "You hammer the anvil back at the pen."));

    /// <summary>
    /// The list's order is the build index, so LoadScene(0) builds Intro, and loading by name needs
    /// these exact names, as in the Game and MainMenu strings below.
    /// </summary>
    public static void Register()
    {
        Engine.scenes = new List<(string, Action)> { ("Intro", Intro), ("MainMenu", MainMenu), ("Game", Game) };
    }

    static void Intro()
    {
        // Positions are centres and RaycastAll halves the size around them, so 960,540 with 1920
        // by 1080 covers the screen from 0,0 to 1920,1080.
        GameObject video = Add("Video", null, 960, 540, 1920, 1080);
        VideoPlayer player = video.AddComponent<VideoPlayer>();
        player.clip = new VideoClip { name = "intro", length = 3 };
        // Engine.Set finds the field by name through reflection, so a misspelled name finds no
        // field and the call throws instead of leaving the field unset.
        Engine.Set(video.AddComponent<VideoScene>(), "videoPlayer", player);
    }

    static void MainMenu()
    {
        // The EventSystem's Awake makes it EventSystem.current, which Engine.Advance needs to
        // deliver pointer events; Intro builds none, so clicks there reach nothing.
        Add("EventSystem", null).AddComponent<EventSystem>();
        Transform canvas = Add("Canvas", null, 960, 540, 1920, 1080).transform;
        GameObject background = Add("Background", canvas);
        MovingSpritesAroundScript shaker = background.AddComponent<MovingSpritesAroundScript>();
        // Children sit relative to their parent: Paper at 0,0 lands on the canvas centre 960,540,
        // and Pen at 600,150 lands at 1560,690.
        Engine.Set(shaker, "animatableImages", new[] { Picture("Paper", background.transform, 0, 0, 1920, 1080), Picture("Pen", background.transform, 600, 150, 200, 600) });
        Engine.Set(shaker, "animationFrameDelay", 0.5f);
        Engine.Set(shaker, "animationShakeStrength", 8f);
        Engine.Set(shaker, "animationRotationShakeStrength", 3f);
        MainMenuButtonFunctions functions = Add("Menu", canvas).AddComponent<MainMenuButtonFunctions>();
        Engine.Set(functions, "gameSceneName", "Game");
        Buttons(functions.transform, ("Start", functions.StartGame), ("Exit", functions.ExitGame));
        Add("HelloWorld", null).AddComponent<HelloWorld>();
    }

    static void Game()
    {
        Add("EventSystem", null).AddComponent<EventSystem>();
        GameObject audio = Add("AudioManager", null);
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        foreach (string source in new[] { "mainAudioSource", "variableAudioSource", "backgroundMusicAudioSource" })
            Engine.Set(audioManager, source, audio.AddComponent<AudioSource>());
        Transform canvas = Add("Canvas", null, 960, 540, 1920, 1080).transform;
        // TogglePause and PauseMenuButtonFunctions sit on the canvas itself, so they stay active
        // while the pause menu under it is hidden.
        TogglePause pause = canvas.gameObject.AddComponent<TogglePause>();
        PauseMenuButtonFunctions pauseFunctions = canvas.gameObject.AddComponent<PauseMenuButtonFunctions>();
        Engine.Set(pauseFunctions, "mainMenuSceneName", "MainMenu");

        // Given no size, it is 0 by 0 as built, and its centre is 250 above the canvas centre, at
        // 960,790.
        Image attackImage = Add("AttackImage", canvas, 0, 250).AddComponent<Image>();
        attackImage.gameObject.SetActive(false);
        GameObject messageBox = Add("MessageBox", canvas, 0, 40, 1400, 100);
        TextMeshProUGUI message = messageBox.AddComponent<TextMeshProUGUI>();
        message.text = "Click to see what the pen draws, then answer it with a card from your hand.";
        messageBox.AddComponent<MessageManager>();
        // PlayerHearts at -780,-470 lands at 180,70 near the lower left, and EnemyHearts at
        // 780,470 lands at 1740,1010 near the upper right.
        HealthManager playerHealth = Hearts("PlayerHearts", canvas, -780, -470);
        HealthManager enemyHealth = Hearts("EnemyHearts", canvas, 780, 470);

        GameObject hand = Add("Hand", canvas, 0, -300);
        // Slot x is (slot - 2) * 320, giving -320, 0 and 320, so the three slots sit centred under
        // Hand at screen y 240.
        for (int slot = 1; slot <= 3; slot++) Add("Slot" + slot, hand.transform, (slot - 2) * 320, 0);
        GameObject prefabs = Add("Prefabs", null);
        // An inactive parent keeps the template card out of Awake, Update, raycasts and Find; the
        // card itself stays active, so a clone of it is active once placed under a live parent.
        prefabs.SetActive(false);
        Image card = Picture("Card", prefabs.transform, 0, 0, 280, 380);
        UICard uiCard = card.gameObject.AddComponent<UICard>();
        // The UICard fields point at the card's own children; Instantiate remaps such references,
        // so each clone's fields point at that clone's children.
        Engine.Set(uiCard, "cardTitle", Text("Title", card.transform, 0, 150, 260, 60, ""));
        Engine.Set(uiCard, "cardImage", Add("Illustration", card.transform, 0, 20, 240, 180).AddComponent<Image>());
        Engine.Set(uiCard, "cardDescription", Text("Description", card.transform, 0, -130, 260, 100, ""));
        DeckManager deck = Add("Deck", canvas).AddComponent<DeckManager>();
        Engine.Set(deck, "handOfCards", hand);
        Engine.Set(deck, "cardPrefab", uiCard);
        Engine.Set(deck, "cards", new List<CardSO> { Umbrella, Rocket, House, Hammer });
        Buttons(Add("ScrapButton", canvas, 780, -300).transform, ("Scrap", deck.ScrapCards));

        GameObject clickToContinue = Text("ClickToContinue", canvas, 0, -60, 600, 60, "Click to continue").gameObject;
        // RaycastAll puts later objects first, so this full-screen blocker, built after Hand and
        // the Scrap button, takes clicks ahead of them while it is active; GameOver and PauseMenu
        // come later and sit above it.
        GameObject blocker = Add("ClickBlocker", canvas, 0, 0, 1920, 1080);
        ClickBlocker clickBlocker = blocker.AddComponent<ClickBlocker>();
        Engine.Set(clickBlocker, "blockerImage", blocker.AddComponent<Image>());
        Engine.Set(clickBlocker, "clickToContinueBox", clickToContinue);

        // The Restart lambda captures this variable, not its value; the variable is assigned
        // below, before any frame runs, so a click reaches the real GameManager.
        GameManager gameManager = null;
        GameObject gameOver = Picture("GameOver", canvas, 0, 0, 1920, 1080).gameObject;
        TextMeshProUGUI gameOverText = Text("GameOverText", gameOver.transform, 0, 200, 1200, 150, "");
        Buttons(Add("GameOverMenu", gameOver.transform, 0, -50).transform,
            ("Restart", () => { gameManager.RestartGame(); gameOver.SetActive(false); }), ("Main menu", pauseFunctions.ExitToMainMenu));
        // It is hidden only after its children are built, and no Awake has run yet during the
        // build, so hiding it calls no OnDisable.
        gameOver.SetActive(false);
        GameObject pauseMenu = Picture("PauseMenu", canvas, 0, 0, 1920, 1080).gameObject;
        Buttons(Add("PauseMenuButtons", pauseMenu.transform, 0, 100).transform,
            ("Resume", pause.Toggle), ("Restart", pauseFunctions.ReStart), ("Main menu", pauseFunctions.ExitToMainMenu));
        pauseMenu.SetActive(false);
        Engine.Set(pause, "pauseMenu", pauseMenu);

        // It is added last, but AddComponent during a scene build defers Awake until the whole
        // scene is built, so the fields set below are in place before GameManager's Awake runs.
        gameManager = Add("GameManager", canvas).AddComponent<GameManager>();
        Engine.Set(gameManager, "allEnemyAttacks", new[] { Rain, Meteor, Anvil });
        Engine.Set(gameManager, "attackImage", attackImage);
        Engine.Set(gameManager, "messageBox", message);
        Engine.Set(gameManager, "clickBlocker", clickBlocker);
        Engine.Set(gameManager, "clickToContinueBox", clickToContinue);
        gameManager.PlayerHealthManager = playerHealth;
        gameManager.EnemyHealthManager = enemyHealth;
        gameManager.gameOverScreen = gameOver;
        gameManager.gameOverTMP = gameOverText;
    }

    static HealthManager Hearts(string name, Transform canvas, float x, float y)
    {
        GameObject hearts = Add(name, canvas, x, y);
        HealthManager health = hearts.AddComponent<HealthManager>();
        // Range(-1, 3) yields -1, 0 and 1, so the three 80 by 80 hearts sit at x -90, 0 and 90
        // around the object's centre.
        Engine.Set(health, "hearts", Enumerable.Range(-1, 3).Select(i => Picture("Heart", hearts.transform, i * 90, 0, 80, 80).gameObject).ToArray());
        Engine.Set(health, "maxHealth", 3);
        Engine.Set(health, "HeartPopSound", new AudioClip { name = "heart-pop" });
        return health;
    }

    // Text buttons alone under their parent, one below the other.
    static void Buttons(Transform parent, params (string text, UnityAction call)[] buttons)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Button i sits at y = -100 * i below the parent, so three buttons land at 0, -100 and
            // -200; each is 300 by 80, and its text is also its name, which Host matches.
            TextButton button = Text(buttons[i].text, parent, 0, i * -100, 300, 80, buttons[i].text).gameObject.AddComponent<TextButton>();
            UnityEvent clicked = new UnityEvent();
            clicked.AddListener(buttons[i].call);
            Engine.Set(button, "clicked", clicked);
            Engine.Set(button, "scaleAmount", 1.2f);
        }
    }

    static GameObject Add(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        // NameToLayer finds UI at index 5 of its list, so every object built here is on layer 5.
        GameObject g = new GameObject(name) { layer = LayerMask.NameToLayer("UI") };
        // SetParent keeps the world position by rewriting localPosition, but the next lines set it
        // again, so x and y end up relative to the parent's centre.
        g.transform.SetParent(parent);
        RectTransform rect = (RectTransform)g.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return g;
    }

    static Image Picture(string name, Transform parent, float x, float y, float width, float height)
    {
        Image image = Add(name, parent, x, y, width, height).AddComponent<Image>();
        image.sprite = Art(name.ToLower(), width, height);
        return image;
    }

    static TextMeshProUGUI Text(string name, Transform parent, float x, float y, float width, float height, string text)
    {
        TextMeshProUGUI tmp = Add(name, parent, x, y, width, height).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    static Sprite Art(string name, float width, float height) => new Sprite { name = name, rect = new Rect { size = new Vector2(width, height) } };

    static CardSO Card(string name, CardStates state, string description) => new CardSO
    {
        CardName = name, CardDescription = description, StateToAdd = state,
        CardIllustration = Art(name.ToLower(), 240, 180), SoundClipToPlayOnUse = new AudioClip { name = name.ToLower() }
    };

    static AttackSO Attack(string name, string defaultText, params AttackInteraction[] interactions) => new AttackSO
    {
        AttackName = name, DefaultAttackerWinsDescription = defaultText, AllAttackInteractions = interactions,
        AttackIllustration = Art(name.ToLower(), 400, 300), EndInteractionSoundClip = new AudioClip { name = name.ToLower() }
    };

    static AttackInteraction Answer(CardStates card, CardInteractionResult result, string text) =>
        new AttackInteraction { Card = card, Result = result, EndInteractionText = text };
}
