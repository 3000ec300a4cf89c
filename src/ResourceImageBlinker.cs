/*
 * Fills the base blinker's images from every sprite under folderPath in Resources when none are
 * assigned. Loading waits for Start; later enables reload only if images is still empty.
 */
using UnityEngine;

public class ResourceImageBlinker : ImageBlinker {
    public string folderPath;
    private bool isStarted;

    private void Initialize() {
        if (images == null || (images.Length == 0)) {
            images = Resources.LoadAll<Sprite>(this.folderPath);
        }
    }

    protected void OnDisable() {
        base.OnDisable();
    }

    protected void OnEnable() {
        base.OnEnable();
        if (this.isStarted) {
            this.Initialize();
        }
    }

    protected void Start() {
        this.isStarted = true;
        this.Initialize();
    }
}
