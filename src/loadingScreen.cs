/*
 * Shows a full-screen image and loads "mainScene" once more than 5 seconds have passed since this
 * scene loaded.
 */
using UnityEngine;

public class loadingScreen : MonoBehaviour
{


    // Input the reference to the image
    [SerializeField]
    private Texture texture;


    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
    }
    void Update()
    {
        if (Time.timeSinceLevelLoad > 5)
        {
            Application.LoadLevel("mainScene");
        }
    }
}
