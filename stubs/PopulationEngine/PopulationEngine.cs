// Stand-in for the PopulationEngine crowd add-on: a generator that spawns its crowd of NPC prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PopulationEngine
{
    /// <summary>The component every spawned NPC carries.</summary>
    public class NPCEvents : MonoBehaviour { }

    public class PopulationGenerator : MonoBehaviour
    {
        public GameObject[] npcPrefabs;
        public int populationSize = 10;
        public float spawnRadius = 10;
        readonly List<GameObject> crowd = new List<GameObject>();

        /// <summary>Replaces the current crowd with populationSize NPCs around the generator, now.</summary>
        public void StartGeneratingInstant()
        {
            crowd.ForEach(Destroy);
            crowd.Clear();
            for (int i = 0; i < populationSize && npcPrefabs.Length > 0; i++)
            {
                var offset = new Vector3(Random.Range(-spawnRadius, spawnRadius), 0, Random.Range(-spawnRadius, spawnRadius));
                var npc = Instantiate(npcPrefabs[i % npcPrefabs.Length], transform.position + offset, Quaternion.identity);
                if (npc.GetComponent<NPCEvents>() == null) npc.AddComponent<NPCEvents>();
                crowd.Add(npc);
            }
        }
    }
}
