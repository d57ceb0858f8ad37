/*
 * A clue giver and delivery point. While the player is inside its trigger, "Talk" asks for a clue
 * and "Pick" checks whether the player carries the target object, calling
 * GameManager.QuestComplete if so. talkPersona and talkOggetto are set by
 * GameManager.generateQuest and decide which kind of clue Target hands out.
 */
using UnityEngine;

public class People : MonoBehaviour
{

    [SerializeField]
    private string daconsegnare;
    /// <summary>
    /// Set after this person's first clue; nothing in this class clears it, so later talks get the
    /// fallback line.
    /// </summary>
    private bool parlato;

    private bool canTalk;
    public bool talkOggetto = false;
    public bool talkPersona = false;
    private GameObject mainPlayer;
    private Material color;
    private Stanza stanza;
    private string indizio;
    private string _name;

    public string[] Quality = new string[2];

    [SerializeField]
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }



    void Start()
    {
        mainPlayer = GameObject.Find("mainPlayer");
        color = renderer.material;

    }

    void Update()
    {
        if (Input.GetButtonDown("Talk") && canTalk == true)
        {
            parlare();
        }
        // Delivery needs the player in range and a carried object whose name matches
        // Target.oggetto.
        if (Input.GetButtonDown("Pick") && canTalk == true && consegna(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().pickedObject))
        {
            GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<GameManager>().QuestComplete();

        }

    }

    void OnTriggerEnter(Collider collider)
    {

        if (collider == GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>())

        {
            canTalk = true;

        }

    }

    void OnTriggerExit(Collider collider)
    {
        if (collider == GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>())
        {
            canTalk = false;

        }
    }
    public void parlare()
    {

        GameObject playerGo = GameObject.FindGameObjectWithTag("Player");
        Player player = playerGo.GetComponent<Player>();
        // A clue is given only on the first talk and only if generateQuest flagged this person;
        // talkPersona takes precedence if both flags are set.
        if (!parlato && (talkOggetto || talkPersona))
        {
            parlato = true;
            Target target = GameObject.FindGameObjectWithTag("Target").GetComponent<Target>();
            if (talkPersona)
                indizio = target.RiceviIndizioPersona();
            else
                indizio = target.RiceviIndizioOggetto();

            player.ShowIndizio(indizio);
        }
        else
            player.ShowIndizio("I've nothing more to say");

    }
    /// <summary>
    /// The match is by GameObject name, which Stanza sets to the object's unique name; a null
    /// carried object returns false.
    /// </summary>
    public bool consegna(GameObject trasportato)
    {
        if (trasportato != null && trasportato.name == GameObject.FindGameObjectWithTag("Target").GetComponent<Target>().oggetto.name)
            return true;
        else
            return false;
    }
    public void quest()
    {

    }



}
