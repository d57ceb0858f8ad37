/*
 * One room of the grid. AddPersona and AddOggetto count the new arrival, ask RandomSpawn for a
 * free spawn point by the room's Name and instantiate the prefab in the given colour. They record
 * the colour name and the room's GameObject name as the clue qualities, and set the spawned
 * object's name.
 */
using UnityEngine;
using System.Collections;

public class Stanza : MonoBehaviour
{

    public string Name;

    [SerializeField]
    public GameObject prefabPersona, prefabOggetto;

    private ArrayList listPersone = new ArrayList(), listOggetti = new ArrayList();

    /// <summary>
    /// Counts of the people and objects placed here so far; GameManager caps each count at 4 and
    /// uses it as the colour index.
    /// </summary>
    public int ColoriOggetti, ColoriPersone;
    public int Index;

    void Start()
    {

    }

    void Update()
    {

    }

    public void AddPersona(string persona, Material color)
    {
        this.ColoriPersone++;
        Vector3 position = GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<RandomSpawn>().SpawnObject(Name);

        // The material is set on the prefab before Instantiate so the new copy is created with
        // that colour.
        prefabPersona.renderer.material = color;
        listPersone.Add(Instantiate(prefabPersona, position, Quaternion.identity));
        GameObject p = (GameObject)listPersone[listPersone.Count-1];

        p.GetComponent<People>().Quality[0] = color.name;
        p.GetComponent<People>().Quality[1] = this.name;
        p.GetComponent<People>().Name = persona;
        p.name=persona;
    }

    public void AddOggetto(string oggetto, Material color)
    {
        this.ColoriOggetti++;
        Vector3 position = GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<RandomSpawn>().SpawnObject(Name);

        prefabOggetto.renderer.material = color;
        listOggetti.Add(Instantiate(prefabOggetto, position, Quaternion.identity));
        GameObject p = (GameObject)listOggetti[listOggetti.Count - 1];

        p.GetComponent<Oggetto>().Quality[0] = color.name;
        p.GetComponent<Oggetto>().Quality[1] = this.name;
        p.GetComponent<Oggetto>().Name = oggetto;
        p.name = oggetto;
    }


}
