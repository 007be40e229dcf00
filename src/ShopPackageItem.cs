/*
 * Shows one item's icon and a label reading its name, " ×", then the count.
 */
using UnityEngine;

public class ShopPackageItem : MonoBehaviour
{
    [SerializeField]
    private MenuCommonIcon icon_;
    [SerializeField]
    private UILabel label_;

    public void SetData(int id, int count)
    {
        icon_.SetIcon(id, false);
        // Assigning replaces earlier text, so repeat calls don't stack.
        label_.text = Utility.GetName(id);
        label_.text += " ×";
        label_.text += count.ToString();
    }
}
