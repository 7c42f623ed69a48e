/*
 * Runs the turn loop of a card duel: it picks a random enemy attack, waits for DeckManager to
 * report a played card, resolves that card against the attack's interactions, and applies damage
 * through two HealthManagers. A played card shows the click blocker and starts a coroutine that
 * shows the result text, waits half a second, deals damage and then sets canContinue. The next
 * blocker click checks both health pools and either ends the game or draws the next attack. The
 * very first blocker click only dismisses the tutorial message and draws the first attack.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public enum GameManagerState
{
    blockInput, 
    waitForPlayerResponse,
}
public class GameManager : MonoBehaviour
{
    public static event System.Action OnPickAttack;
    public static event System.Action OnGameRestarted;
    public static event System.Action OnGameOver;

    /// <summary>
    /// True until the first blocker click, which is used to leave the tutorial instead of
    /// continuing a turn.
    /// </summary>
    private bool tutorialMessage = true;


    [SerializeField] private AttackSO[] allEnemyAttacks;
    [SerializeField] private Image attackImage;
    [SerializeField] private TMP_Text messageBox;
    [SerializeField] ClickBlocker clickBlocker;
    [SerializeField] private GameObject clickToContinueBox;
    AttackSO currentAttack;
    public HealthManager PlayerHealthManager;
    public HealthManager EnemyHealthManager;
    public GameObject gameOverScreen;
    public TextMeshProUGUI gameOverTMP;
    /// <summary>
    /// Set only at the end of DoInteraction, so blocker clicks are ignored until the damage step
    /// has run.
    /// </summary>
    bool canContinue = false;

    public GameManagerState State;

    [SerializeField] private float attackImageScale;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // These events are static, so they are removed in OnDestroy; otherwise they would keep
        // calling this destroyed instance.
        ClickBlocker.BlockerClicked += BlockerWasClicked;
        DeckManager.OnCardPlayed += OnCardPlayed;
    }

    private void OnDestroy()
    {
        DeckManager.OnCardPlayed -= OnCardPlayed;
        ClickBlocker.BlockerClicked -= BlockerWasClicked;
    }

    private void BlockerWasClicked()
    {
        if (tutorialMessage)
        {
            DoNextAttack();
            State = GameManagerState.waitForPlayerResponse;
            attackImage.gameObject.SetActive(true);
            tutorialMessage = false;
            clickBlocker.gameObject.SetActive(false);
            return;
        }
        if (!canContinue) return;
        clickBlocker.gameObject.SetActive(false);
        CheckHealthAndContinue();
        canContinue = false;  
    }

    private void DoNextAttack()
    {
        PickRandomAttack();
        State = GameManagerState.waitForPlayerResponse;
        OnPickAttack?.Invoke();
    }

    // This is called when a card is played.
    IEnumerator DoInteraction(CardSO cardSO)
    {
        float shortTimeDelay = 0.5f;
        State = GameManagerState.blockInput;
        clickToContinueBox.SetActive(true);
        AttackInteraction interaction = GetInteraction(cardSO); // Can be NULL if cardSO has no interaction with that attack.

        if (interaction == null)
        {
            // Interaction not found between attack and card.
            messageBox.text = currentAttack.DefaultAttackerWinsDescription;
            
            yield return new WaitForSeconds(shortTimeDelay);
            PlayerHealthManager.TakeDamage();
        }       
        else
        {
            // Interaction was found.
            messageBox.text = interaction.EndInteractionText;
            // Let the player read the message.
            yield return new WaitForSeconds(shortTimeDelay);

            // Call based on who won the interaction.
            switch(interaction.Result)
            {
                case CardInteractionResult.PlayerWins:
                    EnemyHealthManager.TakeDamage();
                    break;
                case CardInteractionResult.EnemyWins:
                    PlayerHealthManager.TakeDamage();
                    break;
            }
        }
        canContinue = true;
    }
    private void CheckHealthAndContinue()
    {
        if (PlayerHealthManager.IsDead())
            GameOver("You've been erased!");
        else if (EnemyHealthManager.IsDead())
            GameOver("You've survived!");
        else
            DoNextAttack();
        
        // Runs after GameOver as well, so State still reads waitForPlayerResponse behind the game
        // over screen.
        State = GameManagerState.waitForPlayerResponse;
    }

    private void GameOver(string text)
    {
        gameOverTMP.text = text;
        gameOverScreen.SetActive(true);
        OnGameOver?.Invoke();
    }

    public void OnCardPlayed(CardSO cardSO)
    {
        // Shown first so later clicks land on the blocker, where BlockerWasClicked ignores them
        // until canContinue is true.
        clickBlocker.gameObject.SetActive(true);
        StartCoroutine(DoInteraction(cardSO));
    }

    private void PickRandomAttack()
    {
        // The int overload of Random.Range excludes its upper bound, e.g. with 4 attacks it
        // returns an index from 0 to 3.
        currentAttack = allEnemyAttacks[Random.Range(0, allEnemyAttacks.Length)];
        attackImage.sprite = currentAttack.AttackIllustration;
        // Sets the image to the sprite's pixel size divided by pixelsPerUnit, e.g. a 200x100
        // sprite at 100 becomes 2x1.
        attackImage.rectTransform.sizeDelta = attackImage.sprite.rect.size / attackImage.pixelsPerUnit;
        messageBox.text = "The pen draws: " + currentAttack.AttackName;
        AudioManager.AudioManagerInstance.PlaySound(currentAttack.EndInteractionSoundClip);
    }

    private AttackInteraction GetInteraction(CardSO cardSO)
    {
        foreach (AttackInteraction interaction in currentAttack.AllAttackInteractions)
        {
            // HasFlag needs every bit of the card's state set in Card, and the first match in
            // array order wins.
            if (interaction.Card.HasFlag(cardSO.StateToAdd))
            {
                return interaction;
            }
        }
        return null;
    }

    public void RestartGame()
    {
        // Listeners such as HealthManager reset before the new attack is drawn.
        OnGameRestarted?.Invoke();
        PickRandomAttack();
    }
}
