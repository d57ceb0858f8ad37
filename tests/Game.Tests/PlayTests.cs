/*
 * Plays the game through the host's level builders and typed commands, throwing the printed output
 * away and checking instead what the last frame drew, which level is loaded and the objects found
 * by name or tag. The engine's scene, input and level state are static and shared, so the tests
 * run one at a time and each begins by loading a level, which replaces the scene. The helpers
 * click a button by its style name, list the text of everything drawn of one kind, and reach the
 * residents, the task and the game manager.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs and the rules they rest on, through the scenes as play/ builds them and its typed commands.</summary>
public class PlayTests
{
    private static readonly string[] rooms = { "Bar", "Cafeteria", "Living Room", "Salon", "Bedroom", "Studio", "Kitchen", "Laundry Room", "Library" };
    private static readonly string[] residents = { "Marco", "Matteo", "Luca", "Giovanni", "Stefano", "Jacopo", "Ciro", "Luigi" };
    private static readonly string[] items = { "Headphones", "Lamp", "Lighter", "Bottle", "Pen", "Computer" };

    private static void Open(string level)
    {
        // Registering again only overwrites the level factories; the one frame runs every Start
        // and draws the first screen.
        Program.Register();
        Engine.Load(level);
        Engine.Frame();
    }

    private static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command, TextWriter.Null);
    }

    private static void Click(string style)
    {
        // Single throws unless exactly one button with that style name was drawn in the last
        // frame; the click lands one unit inside the button's top-left corner.
        Rect button = Engine.Drawing.Single(d => d.Kind == "button" && d.Text == style).Rect;
        Run($"click {button.x + 1} {button.y + 1}");
    }

    private static string[] Drawn(string kind)
    {
        return Engine.Drawing.Where(d => d.Kind == kind).Select(d => d.Text).ToArray();
    }

    private static People[] Residents()
    {
        // Find gives null for a name missing from the scene, so a missing resident fails here with
        // a NullReferenceException.
        return residents.Select(name => GameObject.Find(name).GetComponent<People>()).ToArray();
    }

    private static T Found<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    [Fact]
    public void TitleMenuStartsShowsCreditsAndExits()
    {
        Open("mainMenu");
        Click("credits");
        Assert.Equal(new[] { "credits" }, Drawn("texture"));
        Click("back");
        Assert.Equal(new[] { "title" }, Drawn("texture"));
        // Start moves to the loading scene, so the menu is opened again before exit is tried.
        Click("start");
        Assert.Equal("loading", Application.loadedLevelName);
        Open("mainMenu");
        Click("exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void LoadingScreenOpensTheGameAfterFiveSeconds()
    {
        Open("loading");
        // Open's frame plus 245 more leave the clock at about 4.92 seconds, short of five; 0.2
        // seconds adds ten frames and passes it.
        Run("wait 4.9");
        Assert.Equal(new[] { "loading" }, Drawn("texture"));
        Run("wait 0.2");
        Assert.Equal("mainScene", Application.loadedLevelName);
    }

    [Fact]
    public void GameSetUpFillsNineRoomsWithResidentsAndItems()
    {
        Open("mainScene");
        foreach (string room in rooms)
        {
            GameObject stanza = GameObject.Find(room);
            Assert.Equal(room, stanza.GetComponent<Stanza>().Name);
            Assert.Equal(room, stanza.GetComponentsInChildren<MeshRenderer>().Single().material.name);
        }
        foreach (string[] names in new[] { residents, items })
        {
            GameObject[] spawned = names.Select(GameObject.Find).ToArray();
            string[] Quality(GameObject thing) => thing.GetComponent<People>()?.Quality ?? thing.GetComponent<Oggetto>().Quality;
            foreach (GameObject thing in spawned)
            {
                // Quality holds the colour first and the room name second; the thing must lie 0 to
                // 20 units past its room's position on x and z.
                Vector3 room = GameObject.Find(Quality(thing)[1]).transform.position;
                Assert.Equal(new[] { thing.renderer.material.name, Quality(thing)[1] }, Quality(thing));
                Assert.Contains(Quality(thing)[0], new[] { "Red", "Green", "Blue", "Yellow" });
                Assert.InRange(thing.transform.position.x - room.x, 0, 20);
                Assert.InRange(thing.transform.position.z - room.z, 0, 20);
                Assert.True(thing.GetComponent<Rigidbody>().useGravity);
            }
            // One colour a slot: distinct colours in a room, so at most four of each kind.
            Assert.All(spawned.GroupBy(thing => Quality(thing)[1]), room => Assert.Equal(room.Count(), room.Select(thing => Quality(thing)[0]).Distinct().Count()));
        }
        Target target = Found<Target>("Target");
        Assert.Contains(target.persona.name, residents);
        Assert.Contains(target.oggetto.name, items);
        // Two residents carry a clue about the person and two about the item, and no resident
        // carries both.
        Assert.Equal(2, Residents().Count(p => p.talkPersona));
        Assert.Equal(2, Residents().Count(p => p.talkOggetto));
        Assert.DoesNotContain(Residents(), p => p.talkPersona && p.talkOggetto);
    }

    [Fact]
    public void HudShowsTheTaskAndWholeSecondsLeft()
    {
        Open("mainScene");
        Target target = Found<Target>("Target");
        // The first frame leaves just under 180 seconds, shown as 179, so only whole seconds are
        // printed.
        Assert.Equal(new[] { target.oggetto.name + " to " + target.persona.name, "179" }, Drawn("box"));
    }

    [Fact]
    public void FlaggedResidentGivesOneClueAndOthersNone()
    {
        Open("mainScene");
        // Away from every resident, Talk adds no box to the HUD's two.
        Run("press Talk");
        Assert.Equal(2, Drawn("box").Length);
        People persona = Found<Target>("Target").persona.GetComponent<People>();
        // Walking onto the resident sends it OnTriggerEnter; Talk then shows one of the two person
        // clues first, and the next Talk gets nothing more.
        Run("walk " + Residents().First(p => p.talkPersona).name, "press Talk");
        Assert.Contains(Drawn("box")[0], new[] { persona.Name + " wears " + persona.Quality[0], persona.Name + " is in the " + persona.Quality[1] });
        Run("press Talk");
        Assert.Equal("I've nothing more to say", Drawn("box")[0]);
        Run("walk " + Residents().First(p => !p.talkPersona && !p.talkOggetto).name, "press Talk");
        Assert.Equal("I've nothing more to say", Drawn("box")[0]);
    }

    [Fact]
    public void PickHidesTheItemBesideThePlayerOnly()
    {
        Open("mainScene");
        Player player = Found<Player>("Player");
        // Moving on to Marco sends the lamp OnTriggerExit, so Pick there finds nothing beside the
        // player.
        Run("walk Lamp", "walk Marco", "press Pick");
        Assert.Null(player.pickedObject);
        Run("walk Lamp", "press Pick");
        Assert.Same(GameObject.Find("Lamp"), player.pickedObject);
        Assert.False(player.pickedObject.renderer.enabled);
    }

    [Fact]
    public void DeliveringTheTargetItemSetsANewTaskWithSixtyMoreSeconds()
    {
        Open("mainScene");
        GameManager manager = Found<GameManager>("ScriptHandler");
        Target target = Found<Target>("Target");
        // A wrong item handed to Marco leaves the clock where it was.
        Run("walk " + items.First(item => item != target.oggetto.name), "press Pick", "walk Marco", "press Pick");
        Assert.InRange(manager.CurrentTime, 179, 180);
        Run("walk " + target.oggetto.name, "press Pick", "walk Marco");
        // These two calls use up the item clues, so a real clue after the delivery shows the task
        // was set anew.
        target.RiceviIndizioOggetto();
        target.RiceviIndizioOggetto();
        Run("press Pick");
        // 180 seconds plus 60 for the delivery, less the few frames run so far.
        Assert.InRange(manager.CurrentTime, 239, 240);
        Assert.NotEqual("I've nothing more to say.", target.RiceviIndizioOggetto());
    }

    [Fact]
    public void GameIsOverWhenTheTimeRunsOut()
    {
        Open("mainScene");
        // Open's frame plus 8950 more leave just under a second; two more seconds run the clock
        // out and the game-over screen is drawn.
        Run("wait 179");
        Assert.Equal("mainScene", Application.loadedLevelName);
        Run("wait 2");
        Assert.Equal(new[] { "gameover" }, Drawn("texture"));
    }

    [Fact]
    public void GameOverRestartsTheGameOrReturnsToTheMenu()
    {
        Open("gameOver");
        Click("start");
        Assert.Equal("mainScene", Application.loadedLevelName);
        Open("gameOver");
        Click("exit");
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EachQuestFlagsExactlyTwoResidentsForEachKindOfClue()
    {
        Open("mainScene");
        for (int delivery = 0; delivery < 4; delivery++)
        {
            Found<GameManager>("ScriptHandler").QuestComplete();
            Assert.Equal(2, Residents().Count(p => p.talkPersona));
            Assert.Equal(2, Residents().Count(p => p.talkOggetto));
        }
    }

    [Fact]
    public void ARoomHandsOutEachOfItsEightSpawnPointsOnce()
    {
        Open("mainScene");
        // A copy of the Bar room at (100, 0, 100), renamed and given index 99, whose eight spawn
        // zones must each come back once over eight calls.
        var room = (GameObject)Object.Instantiate(GameObject.Find("Bar"), new Vector3(100, 0, 100), Quaternion.identity);
        room.name = "Extra";
        room.GetComponent<Stanza>().Index = 99;
        RandomSpawn spawn = Found<RandomSpawn>("ScriptHandler");
        Assert.Equal(8, Enumerable.Range(0, 8).Select(_ => spawn.SpawnObject("Extra")).Distinct().Count());
    }

    [Fact]
    public void AGridOfThreeRowsAndTwoColumnsHoldsSixRooms()
    {
        Program.Register();
        // Loading without a frame leaves every Start unrun, so the column count can change before
        // the grid is built.
        Engine.Load("mainScene");
        typeof(GameManager).GetField("roomsColumn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Found<GameManager>("ScriptHandler"), 2);
        Engine.Frame();
        Assert.All(rooms.Take(6), room => Assert.NotNull(GameObject.Find(room)));
        // Three rows of two hold the first six names; Kitchen, the seventh, is not built.
        Assert.Null(GameObject.Find("Kitchen"));
    }
}
