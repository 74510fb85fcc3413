using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One per scene: the scene's mode, the key sprites and scene changes. The first one to start also
/// starts the ads.
/// </summary>
public class Game_Control : MonoBehaviour
{
    public static Game_Control Instance;
    public enum Type_Mode
    {
        Play, Practice
    }
    public Type_Mode My_Mode;
    /// <summary>
    /// Released then pressed sprite for White_left, White_Mid, White_Right, White and Black.
    /// </summary>
    public Sprite[] Node_im;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (AdManager.instance == null)
        {
            AdManager.GetInstance().LoadAdmob();
        }
    }

    public void Transcene(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
