using UnityEngine;

/// <summary>
/// GamePlay settings: the highlight sprites of the next key to press, the screen's half width in
/// world units (posMaxX) and the factor from world to keyboard units (coefficient).
/// </summary>
public class GameParameter : MonoBehaviour
{
    public static GameParameter instance;
    public Sprite backKey;
    public Sprite whiteKey;
    public float posMaxX;
    public float coefficient;

    void Awake()
    {
        instance = this;
    }
}
