/*
 * Holds the player's carried object and last clue, and draws the HUD each GUI pass. The HUD shows
 * the clue box once ShowIndizio has been called, the current "object to person" goal from Target,
 * and the time left truncated to whole seconds.
 */
using UnityEngine;

public class Player : MonoBehaviour
{


    public GameObject pickedObject;
    private string indizio;
    private bool messageEnabled;
    // Use this for initialization

    void Start()
    {

    }
    public void ShowIndizio(string indizio)
    {
        this.indizio = indizio;
        messageEnabled = true;
    }

    void OnGUI()
    {
        if (messageEnabled)
            GUI.Box(new Rect(20, 20, 400, 30), indizio);
        GUI.Box(new Rect(Screen.width - 420, 20, 400, 30), GameObject.FindGameObjectWithTag("Target").GetComponent<Target>().oggetto.name + " to " + GameObject.FindGameObjectWithTag("Target").GetComponent<Target>().persona.name);
        int time=(int)GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<GameManager>().CurrentTime;
        GUI.Box(new Rect(Screen.width - 420, 60, 400, 30),time.ToString());
    }
    void Update()
    {
    }

}
