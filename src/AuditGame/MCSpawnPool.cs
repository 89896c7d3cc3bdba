using System.Collections.Generic;
using UnityEngine;

namespace AuditGame
{
    /// <summary>
    /// Clones of one template under one parent. A destroyed clone is only hidden and is handed out
    /// again by the next Instantiate; a new clone has the template's active state.
    /// </summary>
    public class MCSpawnPool : MonoBehaviour
    {
        private Transform template;
        private Transform parent;
        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        public void Init(Transform template, Transform parent)
        {
            this.template = template;
            this.parent = parent;
        }

        public Transform Instantiate()
        {
            Transform t;
            if (despawned.Count > 0)
            {
                t = despawned[0];
                despawned.RemoveAt(0);
                t.SetAsLastSibling();
            }
            else
            {
                t = Object.Instantiate(template.gameObject, parent).transform;
            }
            spawned.Add(t);
            return t;
        }

        public void Destroy(Transform t)
        {
            if (spawned.Remove(t))
            {
                t.gameObject.SetActive(false);
                despawned.Add(t);
            }
        }

        public void DestroyAll()
        {
            foreach (Transform t in spawned.ToArray())
            {
                Destroy(t);
            }
        }
    }
}
