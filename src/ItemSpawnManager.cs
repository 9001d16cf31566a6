using UnityEngine;

public class ItemSpawnManager : MonoBehaviour
{
    public GameObject[] itemArray;
    public Transform[] spawnSpotArray;
    public GameObject currentItem;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only one item exists at a time; a new one spawns on the first frame after the current
        // one is destroyed.
        if(currentItem == null)
        {
            SpawnItem(itemArray[Random.Range(0, itemArray.Length)], spawnSpotArray[Random.Range(0, spawnSpotArray.Length)]);
        }
    }

    void SpawnItem(GameObject item, Transform spot)
    {
        currentItem = Instantiate(item, spot.position, spot.rotation);
    }
}
