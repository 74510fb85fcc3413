using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The note counter shown in play: notes played out of the song's count.
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public static UIGamePlay instance;
    public Text Node_txt;
    private int maxNode;
    private int currentNode;

    void Awake()
    {
        instance = this;
    }

    public void SetUpMaxNode(int count)
    {
        maxNode = count;
        currentNode = 0;
        Node_txt.text = currentNode + "/" + maxNode;
    }

    public void SetUpCurrentNode()
    {
        currentNode++;
        Node_txt.text = currentNode + "/" + maxNode;
    }
}
