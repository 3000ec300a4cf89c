/*
 * Shows one randomly chosen host each time it is enabled and, when presets exist, moves itself to
 * a random local position from them; disabling hides every host.
 */
using Welrinor;
using System.Collections.Generic;
using UnityEngine;

public class ShowRandomHost : MonoBehaviour {
    public List<GameObject> hosts;
    public Vector3[] randomPositions;

    private void Awake() {
        // An empty list is filled with the direct children.
        if ((this.hosts == null) || (this.hosts.Count == 0)) {
            foreach (Transform child in transform) {
                this.hosts.Add(child.gameObject);
            }
        }
    }

    private void OnDisable() {
        if (!((this == null) || (this.hosts == null))) {
            foreach (GameObject host in this.hosts) {
                if (host != null) {
                    host.SetActive(false);
                }
            }
        }
    }

    private void OnEnable() {
        // Hiding all hosts first leaves only the newly picked one active.
        this.OnDisable();
        WelrinorRandom.pickRandom<GameObject>(this.hosts).SetActive(true);
        if ((this.randomPositions != null) && (this.randomPositions.Length > 0)) {
            transform.localPosition = WelrinorRandom.pickRandom<Vector3>(this.randomPositions);
        }
    }
}
