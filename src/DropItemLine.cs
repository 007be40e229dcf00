/*
 * Holds a drop list caption and a count text; the int overload writes a two-digit floor caption,
 * so 3 becomes "フロア03".
 */
using UnityEngine;

public class DropItemLine : MonoBehaviour {

    [SerializeField]
    UILabel chapter_label_;

    [SerializeField]
    UILabel number_label_;

    public void SetText(string text_)
    {
        chapter_label_.text = text_;
    }

    public void SetText(int floor_number)
    {
        chapter_label_.text = string.Format("フロア{0:D2}", floor_number);
    }

    public void SetNumber(string text_)
    {
        number_label_.text = text_;
    }
}
