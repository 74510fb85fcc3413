/*
 * Sets the RectTransform's width so grid cells fit two per column for the given target count.
 */
using UnityEngine;
using UnityEngine.UI;

public class List_RenderSize : MonoBehaviour {
    public RectTransform rctTranform;
    public GridLayoutGroup Grip;
	public void ScaleSize(int Count_target)
    {
        Count_target += 1;
        // Integer halves: 5 targets become 6, giving 3 cells and 2 gaps plus padding.
        rctTranform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Grip.cellSize.x * (Count_target / 2) + Grip.spacing.x * (Count_target / 2 -1) + Grip.padding.left + Grip.padding.right);
    }
}
