/*
 * A pickable item. canTake is true while the player's CharacterController is inside this object's
 * trigger, and pressing "Pick" then stores the object in Player.pickedObject. The object is hidden
 * by disabling its mesh renderer and every capsule collider on it. Quality holds its colour name
 * and room name, which Target turns into clues.
 */
using UnityEngine;

public class Oggetto : MonoBehaviour
{

    [SerializeField]
    private Material color;
    private Stanza stanza;
    
    private string _name;

    private Sprite realta;


    private bool canTake;

    /// <summary>
    /// Filled by Stanza.AddOggetto: [0] is the colour material's name and [1] is the room's name.
    /// </summary>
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
        color = renderer.material;
    }
    public void Cambiamodello()
    {
    }
    void Update()
    {
        if (Input.GetButtonDown("Pick") && canTake)
        {
            raccogliere();
        }

    }
    void raccogliere()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().pickedObject = this.gameObject;
        GetComponent<MeshRenderer>().enabled = false;
        CapsuleCollider[] coll = GetComponents<CapsuleCollider>();
        foreach (CapsuleCollider n in coll)
        {
            n.enabled = false;
        }

    }
    void OnTriggerEnter(Collider collider)
    {

        // The collider is compared against the player's CharacterController, so only the player
        // toggles canTake.
        if (collider == GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>())
        {
            canTake = true;
        }
    }
    void OnTriggerExit(Collider collider)
    {

        if (collider == GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>())
        {
            canTake = false;
        }
    }

}
