/// <summary>
/// GameManager accepts a played card only while in waitForPlayerResponse.
/// </summary>
public enum GameManagerState { waitForPlayerResponse, blockInput }
