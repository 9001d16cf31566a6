/*
 * When a player touches the pickup, it halts every other Player-tagged object and shows its sixth
 * child for timer seconds, then sets their speed to 25, hides that child and destroys the pickup.
 */
using UnityEngine;

public class Freeze : MonoBehaviour
{
    private GameObject[] players;
    private string executorName;
    public float timer;

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.tag == "Player")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);

            players = GameObject.FindGameObjectsWithTag("Player");
            // Players are told apart by name, so any player with the same name as the collector is
            // also left free.
            executorName = obj.gameObject.name;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].name != executorName)
                {
                    players[i].GetComponent<Players>().speed = 0;
                    players[i].transform.GetChild(5).gameObject.SetActive(true);
                }
            }

            Invoke("UnfreezePlayers", timer);
        }
    }

    void UnfreezePlayers()
    {
        for(int i = 0; i < players.Length; i++)
        {
            // A player destroyed during the freeze leaves a null entry in the saved array, and
            // that entry is skipped.
            if(players[i] != null)
            {
                if (players[i].name != executorName)
                {
                    players[i].GetComponent<Players>().speed = 25;
                    players[i].transform.GetChild(5).gameObject.SetActive(false);
                }
            }
        }
        Destroy(this.gameObject);
    }
}
