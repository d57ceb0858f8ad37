/*
 * A main menu with two screens switched by the credits flag. The menu screen has start, credits
 * and exit buttons: start loads the "loading" scene and exit quits the application. The credits
 * screen shows its own image and a back button that returns to the menu.
 */
using UnityEngine;

public class Title : MonoBehaviour
{

    [SerializeField]
    private Texture texturecrediti;

    // Input the reference to the image
    [SerializeField]
    private Texture texture;
    [SerializeField]
    private GUIStyle customback;

    [SerializeField]
    private GUIStyle Customstart;

    [SerializeField]
    private GUIStyle customexit;

    [SerializeField]
    private GUIStyle customcredits;

    /// <summary>
    /// Checked on every GUI pass, so a button click changes which screen is drawn on the next pass.
    /// </summary>
    private bool credits = false;
    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnGUI()
    {
        if (!credits)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
            // All three buttons share x = width / 7 - 50 and stack near one third, one half and
            // two thirds of the height. On a 600-pixel-high screen their tops are 140, 280 and
            // 420.
            if (GUI.Button(new Rect(Screen.width / 7 - 50, Screen.height * 1 / 3 - 60, 150, 50), string.Empty, Customstart))
            {
                Application.LoadLevel("loading");
            }
            if (GUI.Button(new Rect(Screen.width / 7 - 50, Screen.height * 1 / 2 - 20, 150, 50), string.Empty, customcredits))
            {
                credits = true;
            }
            if (GUI.Button(new Rect(Screen.width / 7 - 50, Screen.height * 2 / 3 + 20, 150, 50), string.Empty, customexit))
            {
                Application.Quit();
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texturecrediti);
            if (GUI.Button(new Rect(50, Screen.height * 6 / 7 - 30, 150, 50), string.Empty, customback))
            {
                credits = false;
            }
        }
    }
}
