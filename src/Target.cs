/*
 * Holds the current target person and object and hands out clues about them. Each clue is the
 * target's name, a joining phrase and one of two qualities. Each quality is given at most once
 * until Reset.
 */
using UnityEngine; // Unity
using Random = UnityEngine.Random; // utility per i numeri random

/// <summary>
/// Questa classe si occupa di gestire i richiami a GameObject reali
/// per consentire al Logic Engine di funzionare correttamente.
/// </summary>
public class Target : MonoBehaviour
{
    [SerializeField]
    public GameObject persona;
    [SerializeField]
    public GameObject oggetto;

    string[] indiziPersona = { " wears " , " is in the " };
    string[] indiziOggetto = { " is "," is in the " };

    bool[] indizioPersonaGiaDato = { false, false };
    bool[] indizioOggettoGiaDato = { false, false };

    public string RiceviIndizioPersona()
    {
        // While a quality is left, r is redrawn as 0 or 1 until it hits an unused one. For
        // example, once [0] has been given, only r = 1 ends the loop, yielding "Name is in the
        // Bar".
        if ( !indizioPersonaGiaDato[0] || !indizioPersonaGiaDato[1] )
        {
			int r = 0;
			do
			{
				r = Random.Range(0,2);
				Debug.Log(r);
			} while(indizioPersonaGiaDato[r]);
			
			indizioPersonaGiaDato[r] = true;
			
			People p = persona.GetComponent<People>();
			// r picks both the phrase and the quality, so r = 0 pairs " wears " with the colour
			// name and r = 1 pairs " is in the " with the room name.
			return p.Name + indiziPersona[r] + p.Quality[r];
        }
        else
        {
            return "I've nothing more to say.";
        }

    }

    public string RiceviIndizioOggetto()
    {
        if( !indizioOggettoGiaDato[0] || !indizioOggettoGiaDato[1] )
        {
            int r = 0;
			do
			{
				r = Random.Range(0,2);
				Debug.Log(r);
			} while (indizioOggettoGiaDato[r]);
			
			indizioOggettoGiaDato[r] = true;
			
			Oggetto o = oggetto.GetComponent<Oggetto>();
			return o.Name + indiziOggetto[r] + o.Quality[r];
        }
        else
        {
            return "I've nothing more to say.";
        }
            
        
    }

    /// <summary>
    /// Called by GameManager for each new quest, so both qualities of the new targets can be given
    /// again.
    /// </summary>
    public void Reset()
    {
		indizioPersonaGiaDato[0] = false;
		indizioPersonaGiaDato[1] = false;
		indizioOggettoGiaDato[0] = false;
		indizioOggettoGiaDato[1] = false;
    }
}
