using Welrinor;
using System.Collections.Generic;
using UnityEngine;

public class ShowRandomHost : MonoBehaviour {
    public List<GameObject> hosts;
    public Vector3[] randomPositions;

    private void Awake() {
        // An empty list is filled from the direct children.
        if ((this.hosts == null) || (this.hosts.Count == 0)) {
            foreach (Transform transform in base.transform) {
                this.hosts.Add(transform.gameObject);
            }
        }
    }

    private void OnDisable() {
        if (!((this == null) || (this.hosts == null))) {
            foreach (GameObject obj2 in this.hosts) {
                if (obj2 != null) {
                    obj2.SetActive(false);
                }
            }
        }
    }

    private void OnEnable() {
        // Hides every host, then shows one random host. The host list must not be empty.
        this.OnDisable();
        WelrinorRandom.pickRandom<GameObject>(this.hosts).SetActive(true);
        if ((this.randomPositions != null) && (this.randomPositions.Length > 0)) {
            base.transform.localPosition = WelrinorRandom.pickRandom<Vector3>(this.randomPositions);
        }
    }
}
