using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The game scene's set-up and quest rules, each once wrong by a slip.</summary>
public class QuestAndSpawnTests
{
    private static readonly string[] residents = { "Marco", "Matteo", "Luca", "Giovanni", "Stefano", "Jacopo", "Ciro", "Luigi" };

    private static GameManager OpenGame()
    {
        Program.Register();
        Engine.Load("mainScene");
        return GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<GameManager>();
    }

    [Fact]
    public void EachQuestFlagsExactlyTwoResidentsForEachKindOfClue()
    {
        GameManager manager = OpenGame();
        Engine.Frame();
        for (int delivery = 0; delivery < 4; delivery++)
        {
            manager.QuestComplete();
            People[] people = residents.Select(name => GameObject.Find(name).GetComponent<People>()).ToArray();
            Assert.Equal(2, people.Count(p => p.talkPersona));
            Assert.Equal(2, people.Count(p => p.talkOggetto));
        }
    }

    [Fact]
    public void ARoomHandsOutEachOfItsEightSpawnPointsOnce()
    {
        OpenGame();
        Engine.Frame();
        var room = (GameObject)Object.Instantiate(GameObject.Find("Bar"), new Vector3(100, 0, 100), Quaternion.identity);
        room.name = "Extra";
        room.GetComponent<Stanza>().Index = 99;
        RandomSpawn spawn = GameObject.FindGameObjectWithTag("ScriptHandler").GetComponent<RandomSpawn>();
        Assert.Equal(8, Enumerable.Range(0, 8).Select(_ => spawn.SpawnObject("Extra")).Distinct().Count());
    }

    [Fact]
    public void AGridOfThreeRowsAndTwoColumnsHoldsSixRooms()
    {
        GameManager manager = OpenGame();
        typeof(GameManager).GetField("roomsColumn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, 2);
        Engine.Frame();
        Assert.All(new[] { "Bar", "Cafeteria", "Living Room", "Salon", "Bedroom", "Studio" }, room => Assert.NotNull(GameObject.Find(room)));
        Assert.Null(GameObject.Find("Kitchen"));
    }
}
