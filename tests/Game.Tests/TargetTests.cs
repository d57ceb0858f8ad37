/*
 * Checks a Target built by hand, outside any scene: in each of two rounds it gives both person
 * clues and both item clues once each, in either order, then a closing line, and Reset starts the
 * round over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TargetTests
{
    [Fact]
    public void GivesEachClueOnceUntilReset()
    {
        People resident = new GameObject("Luca").AddComponent<People>();
        resident.Name = "Luca";
        resident.Quality = new[] { "Red", "Bar" };
        Oggetto item = new GameObject("Lamp").AddComponent<Oggetto>();
        item.Name = "Lamp";
        item.Quality = new[] { "Blue", "Studio" };
        Target target = new GameObject("Target").AddComponent<Target>();
        target.persona = resident.gameObject;
        target.oggetto = item.gameObject;

        for (int round = 0; round < 2; round++)
        {
            // Sorting lets the check pass whichever order the two clues come in.
            Assert.Equal(new[] { "Luca is in the Bar", "Luca wears Red" }, new[] { target.RiceviIndizioPersona(), target.RiceviIndizioPersona() }.OrderBy(c => c));
            Assert.Equal("I've nothing more to say.", target.RiceviIndizioPersona());
            Assert.Equal(new[] { "Lamp is Blue", "Lamp is in the Studio" }, new[] { target.RiceviIndizioOggetto(), target.RiceviIndizioOggetto() }.OrderBy(c => c));
            Assert.Equal("I've nothing more to say.", target.RiceviIndizioOggetto());
            target.Reset();
        }
    }
}
