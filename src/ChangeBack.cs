/*
 * Lets the user pick a background. OnClickChangeBack shows four option sprites. Clicking one
 * copies that option's sprite name onto BackGround, and CloseWindow then hides all four options
 * again.
 */
using UnityEngine;

public class ChangeBack : MonoBehaviour {

    public UISprite sougen;
    public UISprite umi;
    public UISprite densha;
    public UISprite rouka;
    public UISprite BackGround;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickChangeBack() {
        sougen.gameObject.SetActive(true);
        umi.gameObject.SetActive(true);
        densha.gameObject.SetActive(true);
        rouka.gameObject.SetActive(true);
    }

    void CloseWindow() {
        sougen.gameObject.SetActive(false);
        umi.gameObject.SetActive(false);
        densha.gameObject.SetActive(false);
        rouka.gameObject.SetActive(false);
    }

    public void OnClickSougen() {
        // The chosen option's own sprite name becomes the background sprite, so each option sprite
        // has to show the image it stands for.
        BackGround.spriteName = sougen.spriteName;
        CloseWindow();
    }

    public void OnClickUmi() {
        BackGround.spriteName = umi.spriteName;
        CloseWindow();
    }

    public void OnClickRouka() {
        BackGround.spriteName = rouka.spriteName;
        CloseWindow();
    }

    public void OnClickDensha() {
        BackGround.spriteName = densha.spriteName;
        CloseWindow();
    }
}
