using UnityEngine;
using System.Collections;

/// <summary>
/// Hands out free spawn points per room, marking each point used by removing it from a shared list.
/// </summary>
public class RandomSpawn : MonoBehaviour {

	private ArrayList newPosition=new ArrayList();
	private ArrayList alreadyFilled=new ArrayList();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public Vector3 SpawnObject(string room){
		// The room's Index is stored as the y of its points, so y tells which room a point belongs
		// to.
		int piano=GameObject.Find(room).GetComponent<Stanza>().Index;
		
		    // A room's points are listed once, on its first call; alreadyFilled remembers it.
		    if(!(alreadyFilled.Contains(room))){
			alreadyFilled.Add(room);
			Transform[] children= GameObject.Find(room).GetComponentsInChildren<Transform>();
			foreach(Transform thing in children) {
				
				if(thing.name.Contains("spawnZone")){
					newPosition.Add(new Vector3(thing.transform.position.x,piano,thing.transform.position.z));
					
				}
			}
			
		}
			Vector3 currentPosition;
			// Draws from the shared list until a point of this room appears; if none exist this
			// never ends.
			do{
				currentPosition=getRandomPosition();
				
			}while(currentPosition.y!=piano);
			newPosition.Remove(currentPosition);
			return currentPosition;
		}
		
		private Vector3 getRandomPosition(){
		int indice=Random.Range(0,newPosition.Count);
		return (Vector3)(newPosition[indice]);
	}

	
}
