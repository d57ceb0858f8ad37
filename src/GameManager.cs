/*
 * Builds a grid of randomly chosen room prefabs, names each room and colours its signs, then
 * spreads people and objects over the rooms with per-room colours. It then picks a target person
 * and object and marks which people give clues. Start runs createRooms, initializeRooms and
 * generateQuest in that order because each step reads what the one before it built. Rooms must
 * exist before they are named, and named people and objects must exist before GameObject.Find
 * looks them up. Update counts CurrentTime down and loads "gameOver" at zero, while QuestComplete
 * starts a new quest and adds time.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    [SerializeField]
    private GameObject mainPlayer, terrain;

    [SerializeField]
    private GameObject[] prefabStanze;

    [SerializeField]
    private float roomWidth, roomHeight;

    [SerializeField]
    private int roomsRow, roomsColumn, numeroPersone, numeroOggetti;
    /// <summary>
    /// Marks the grid cells that already hold a room during createRooms; flat index i maps to cell
    /// [i % roomsRow, i / roomsRow].
    /// </summary>
    private bool[,] stanzeOccupate;
    private GameObject[,] stanze;
    [SerializeField]
    public Material[] materiali;
    [SerializeField]
    private Material[] colors;
    [SerializeField]
    public float CurrentTime = 180;
    /// <summary>
    /// Fixed at 20 slots; initializeRooms fills entries 0 to numeroPersone-1, and manoggetti is
    /// filled the same way up to numeroOggetti-1.
    /// </summary>
    private ManagerPersone[] manpersone = new ManagerPersone[20];
    private ManagerOggetti[] manoggetti = new ManagerOggetti[20];
    private string[] nomiStanze = { "Bar", "Cafeteria", "Living Room", "Salon", "Bedroom", "Studio", "Kitchen", "Laundry Room", "Library" };
    private string[] nomiOggetti = { "Headphones", "Lamp", "Lighter", "Bottle", "Pen", "Computer", "Jar", "Fire Extinguisher", "Chair", "Plant", "Stick" };
    /// <summary>
    /// Person k gets the k-th name, and that name also becomes the spawned GameObject's name, which
    /// later GameObject.Find calls rely on.
    /// </summary>
    private string[] nomiPersone = { "Marco", "Matteo", "Luca", "Giovanni", "Stefano", "Jacopo", "Ciro", "Luigi", "Mario", "Giuseppe", "Fred", "Spartaco", "Gianpiero", "Laura", "Genoeffa", "Garibalda", "Carla", "Hercules", "Luana", "Mirchetto", "Mauro", "Licia", "Mihaghy", "Cira", "foreverAlone" };

    /// <summary>
    /// Record of one placed person: its name, the room GameObject it went into and the colour
    /// material it was given.
    /// </summary>
    private class ManagerPersone
    {
        public string nome;
        public Object stanza;
        public Material materiale;
    }
    private class ManagerOggetti
    {
        public string nome;
        public Object stanza;
        public Material materiale;
    }
    void Start()
    {

        int numeroStanze = roomsRow * roomsColumn;
        stanzeOccupate = new bool[roomsRow, roomsColumn];
        stanze = new GameObject[roomsRow, roomsColumn];
        for (int i = 0; i < numeroStanze; i++)
        {
            // With roomsRow 3, i = 7 maps to row 7 % 3 = 1 and column 7 / 3 = 2.
            stanzeOccupate[i % roomsRow, i / roomsRow] = false;
        }
        createRooms();
        initializeRooms();
        generateQuest();
    }

    void Update()
    {
        CurrentTime -= Time.deltaTime;
        if (CurrentTime <= 0)
        {
            Application.LoadLevel("gameOver");
        }
    }
    void createRooms()
    {
        int numeroStanze = roomsRow * roomsColumn;

        int random = Random.Range(0, numeroStanze);
        for (int i = 0; i < numeroStanze; i++)
        {
            // Redraws until an unused cell comes up, so each pass of the outer loop fills exactly
            // one new cell and the loop ends with every cell holding a room.
            while (stanzeOccupate[random % roomsRow, random / roomsRow])
            {
                random = Random.Range(0, numeroStanze);
            }
            stanzeOccupate[random % roomsRow, random / roomsRow] = true;
            // The position comes from the cell: x is row times roomWidth and z is column times
            // roomHeight. With roomsRow 3 and both sizes 20, cell 7 sits at x 20, z 40.
            stanze[random % roomsRow, random / roomsRow] = Instantiate(prefabStanze[Random.Range(0, prefabStanze.Length)], new Vector3(random % roomsRow * roomWidth, 0, random / roomsRow * roomHeight), Quaternion.identity) as GameObject;
            stanze[random % roomsRow, random / roomsRow].transform.localEulerAngles = new Vector3(0, 0, 0);
            // Index keeps the flat cell number; RandomSpawn uses it as the y value that tags this
            // room's spawn points.
            stanze[random % roomsRow, random / roomsRow].GetComponent<Stanza>().Index = random;
        }
        // Terrain and player are placed relative to cell [0,0], which is filled once the loop
        // above has covered every cell.
        Instantiate(terrain, stanze[0, 0].transform.position + new Vector3(-500, 1, -500), Quaternion.identity);
        Instantiate(mainPlayer, new Vector3(stanze[0, 0].transform.position.x + 8, 20, stanze[0, 0].transform.position.z + 9), Quaternion.identity);
    }

    void initializeRooms()
    {
        int numeroStanze = roomsRow * roomsColumn;

        for (int i = 0; i < numeroStanze; i++)
        {
            // Names follow grid order rather than creation order, so cell i gets nomiStanze[i].
            // The transform name must match because the room is later found by this name.
            stanze[i % roomsRow, i / roomsRow].GetComponent<Stanza>().Name = nomiStanze[i];
            stanze[i % roomsRow, i / roomsRow].transform.name = nomiStanze[i];

            for (var j = 0; j < materiali.Length; j++)
            {

                // A material whose name equals the room's name is applied to every child of that
                // room whose name contains "cartello".
                if (materiali[j].name == nomiStanze[i])
                {
                    var material = materiali[j];

                    Transform[] children = GameObject.Find(nomiStanze[i]).GetComponentsInChildren<Transform>();
                    foreach (Transform thing in children)
                    {

                        if (thing.name.Contains("cartello"))
                            thing.renderer.material = material;
                    }

                }
            }
        }
        //POPOLIAMO LE STANZE CON LE PERSONE
        for (int k = 0; k < numeroPersone; k++)
        {
            int random = Random.Range(0, numeroStanze);
            Stanza buffer = stanze[random % roomsRow, random / roomsRow].GetComponent<Stanza>();

            // A room takes at most 4 people. ColoriPersone counts them and also indexes colors, so
            // the n-th person in a room gets colors[n]. When the room is full, k is decremented so
            // the same person is retried in another random room.
            if (buffer.ColoriPersone < 4)
            {
                manpersone[k] = new ManagerPersone();
                manpersone[k].stanza = stanze[random % roomsRow, random / roomsRow];
                manpersone[k].materiale = colors[buffer.ColoriPersone];
                manpersone[k].nome = nomiPersone[k];

                // AddPersona increments ColoriPersone, which is why the colour is read above
                // before this call.
                buffer.AddPersona(nomiPersone[k], colors[buffer.ColoriPersone]);
            }
            else
            {

                k--;
            }

        }
        //POPOLIAMO LE STANZE CON GLI OGGETTI
        for (int k = 0; k < numeroOggetti; k++)
        {
            int random = Random.Range(0, numeroStanze);
            Stanza buffer = stanze[random % roomsRow, random / roomsRow].GetComponent<Stanza>();
            // Objects follow the same scheme as people: up to 4 per room, a colour chosen by
            // arrival order, and a retry when the room is full.
            if (buffer.ColoriOggetti < 4)
            {
                manoggetti[k] = new ManagerOggetti();
                manoggetti[k].stanza = stanze[random % roomsRow, random / roomsRow];
                manoggetti[k].materiale = colors[buffer.ColoriOggetti];
                manoggetti[k].nome = nomiOggetti[k];
                buffer.AddOggetto(nomiOggetti[k], colors[buffer.ColoriOggetti]);
            }
            else
            {

                k--;
            }


        }
        for (int i = 0; i < numeroOggetti; i++)
        {
            Debug.Log(i);
            // Each object is found by its unique name and its Rigidbody is switched to use
            // gravity; people get the same treatment below.
            GameObject.Find(manoggetti[i].nome).GetComponent<Rigidbody>().useGravity = true;
        }
        for (int i = 0; i < numeroPersone; i++)
        {
            GameObject.Find(manpersone[i].nome).GetComponent<Rigidbody>().useGravity = true;
        }
    }

    /// <summary>
    /// Picks a random target person and object. It then gives numeroPersone / 4 people a person
    /// clue and as many different people an object clue; with 12 people that is 3 and 3. Each
    /// do-while loop redraws until it lands on someone with neither flag set, so no one gets both
    /// clue types.
    /// </summary>
    private void generateQuest()
    {

        People parl;
        for (int i = 0; i < numeroPersone; i++)
        {
            // Flags are cleared first so the redraw loops below see only this quest's assignments.
            GameObject.Find(manpersone[i].nome).GetComponent<People>().talkOggetto = false;
            GameObject.Find(manpersone[i].nome).GetComponent<People>().talkPersona = false;
        }
        Target target = GameObject.FindGameObjectWithTag("Target").GetComponent<Target>();
        // Clears the given-clue flags so both qualities of the new targets can be handed out.
        target.Reset();
        target.persona = GameObject.Find(manpersone[Random.Range(0, numeroPersone)].nome);
        target.oggetto = GameObject.Find(manoggetti[Random.Range(0, numeroOggetti)].nome);
        for (int i = 0; i < numeroPersone / 4; i++)
        {

            do
            {
                parl = GameObject.Find(manpersone[Random.Range(0, numeroPersone)].nome).GetComponent<People>();
            } while (parl.talkOggetto == true || parl.talkPersona == true);
            parl.talkPersona = true;
        }
        for (int i = 0; i < numeroPersone / 4; i++)
        {

            do
            {
                parl = GameObject.Find(manpersone[Random.Range(0, numeroPersone)].nome).GetComponent<People>();
            } while (parl.talkPersona == true || parl.talkOggetto == true);
            parl.talkOggetto = true;
        }
    }
    /// <summary>
    /// Called by People when the player hands over the target object; the new quest is drawn before
    /// the 60 bonus seconds are added.
    /// </summary>
    public void QuestComplete()
    {
        generateQuest();
        CurrentTime += 60;
    }
}
