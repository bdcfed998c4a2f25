/*
 * Shows frame time and frame rate in a hidden GUIText object, both in play mode and in the editor.
 * Update counts frames and, after each second of real time, computes the rate, writes the text and
 * resets the count. OnDisable destroys the display object.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class ShowFps : MonoBehaviour {
    private GUIText gui;

    private float updateInterval = 1.0f;
    private double lastInterval;
    private int frames = 0;

    public virtual void Start () {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
    public virtual void OnDisable () {
        if (gui != null) {
            DestroyImmediate (gui.gameObject);
        }
    }

    public virtual void Update () {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) {
            if (gui == null) {
                GameObject display = new GameObject ("FPS Display", typeof(GUIText));
                display.hideFlags = HideFlags.HideAndDontSave;
                display.transform.position = new Vector3 (0, 0, 0);
                gui = display.GetComponent<GUIText>();
                gui.pixelOffset = new Vector2 (5, 55);
            }
            // For example, 120 frames over 1.2 s gives 100 FPS and 10.0 ms. Mathf.Max below avoids
            // dividing by zero.
            float fps = (float)(frames / (timeNow - lastInterval));
            float ms = 1000.0f / Mathf.Max (fps, 0.00001f);
            gui.text = ms.ToString ("f1") + "ms " + fps.ToString ("f2") + "FPS";
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
