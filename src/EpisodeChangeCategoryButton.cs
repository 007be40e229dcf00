/*
 * Button that starts the episode screen's category change coroutine when pushed, and shows or
 * hides its body object.
 */
using UnityEngine;

public class EpisodeChangeCategoryButton : MonoBehaviour
{
    [SerializeField]
    private GameObject body_;

    private void Push()
    {
        StartCoroutine(EpisodeMain.Instance.ChangeCategory());
    }

    public void SetActive(bool active)
    {
        body_.SetActive(active);
    }
}
