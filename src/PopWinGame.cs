using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup shown when a song is finished.
/// </summary>
public class PopWinGame : MonoBehaviour
{
    public Image Fill_score;

    public void SetUpFillScore(int score, int maxScore)
    {
        Fill_score.fillAmount = (float)score / maxScore;
    }
}
