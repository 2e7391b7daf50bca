/*
 * Draws an on-screen debug panel that reads and edits saved progress through
 * PreviewLabs.PlayerPrefs. Start loads the cleared stage number and five prologue flags into
 * fields. OnGUI draws buttons that wipe all saved keys or the AssetBundle cache, a text field and
 * toggles bound to those fields, and labels for the device ID and hash. An edit is written back
 * only when it differs from the stored value.
 */
using System.Collections;
using PreviewLabs;
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;

public class DebugPanel : Base {
    public GUISkin skin;
    private string clearedStageNumberString;
    private bool alreadySeenPrologue_01;
    private bool alreadySeenPrologue_02;
    private bool alreadySeenPrologue_03;
    private bool alreadySeenPrologue_04;
    private bool alreadySeenPrologue_05;

    /// <summary>
    /// Runs as a coroutine that ends at once. Missing keys give stage 0 and false flags, and the
    /// stage is kept as text so the text field can edit it.
    /// </summary>
    public override IEnumerator Start() {
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.one;
        clearedStageNumberString = PreviewLabs.PlayerPrefs.GetInt("clearedStageNumber", 0).ToString();
        alreadySeenPrologue_01 = PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_01", false);
        alreadySeenPrologue_02 = PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_02", false);
        alreadySeenPrologue_03 = PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_03", false);
        alreadySeenPrologue_04 = PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_04", false);
        alreadySeenPrologue_05 = PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_05", false);
        yield break;
    }

    /// <summary>
    /// Unity may call OnGUI several times per frame, so each control compares its field with the
    /// stored value and writes only when they differ.
    /// </summary>
    public void OnGUI() {
        GUI.matrix = DeviceUtil.GenerateGUIMatrix(DeviceUtil.GUIPosition.BottomLeft);
        GUI.skin = skin;

        GUIStyle style;
        // The top is -510 - 200 = -710 and the height is 700, so the box ends at y -10; where that
        // lands on screen depends on the matrix set above.
        UnityEngine.Rect screenRect = new UnityEngine.Rect(10f, -510f - 200f, 600f, 700f);
        GUI.Box(screenRect, "Debug Panel");
        GUILayout.BeginArea(screenRect);
        style = new GUIStyle(){padding = new RectOffset(30, 30, 0, 0)};
        GUILayout.BeginVertical(style);
        GUILayout.Space(80f);
        GUILayout.BeginHorizontal();
        
        if (GUILayout.Button("Reset PlayerPrefs", GUILayout.Width(480f))) {
            // Deletes every saved key, including progress, prologue flags and the device ID and
            // hash, then reads the panel's fields again as Start does, so the checks below don't
            // write the old values back.
            PreviewLabs.PlayerPrefs.DeleteAll();
            // StartCoroutine runs Start up to its yield break straight away, so the fields are
            // refreshed before the controls below are drawn.
            StartCoroutine(Start());
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        
        if (GUILayout.Button("Clear AssetBundle Cache", GUILayout.Width(480f))) {
            // Deletes the AssetBundles that Unity has cached, so later loads have to fetch them
            // again.
            Caching.CleanCache();
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUILayout.Label("Cleared Stage Number: ");
        GUILayout.FlexibleSpace();
        style = new GUIStyle(GUI.skin.GetStyle("TextField")){alignment = TextAnchor.MiddleRight, fixedWidth = 100f};
        clearedStageNumberString = GUILayout.TextField(clearedStageNumberString, style);
        int clearedStageNumber;
        // Writes only text that differs from the stored value and parses as an int. For example,
        // typing 12 stores cleared 12 and current 13, while empty or non-numeric text writes
        // nothing and stays in the field.
        if (clearedStageNumberString != PreviewLabs.PlayerPrefs.GetInt("clearedStageNumber", 0).ToString() && int.TryParse(clearedStageNumberString, out clearedStageNumber)) {
            PreviewLabs.PlayerPrefs.SetInt("clearedStageNumber", clearedStageNumber);
            PreviewLabs.PlayerPrefs.SetInt("currentStageNumber", clearedStageNumber + 1);
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.Label("Already seen prologue?");
        style = new GUIStyle();
        style.margin.left = 60;
        GUILayout.BeginHorizontal();
        // This one toggle style is shared by all five prologue toggles.
        style = new GUIStyle(GUI.skin.GetStyle("Toggle"));
        style.margin.right = 20;
        style.padding.left = 40;
        style.padding.bottom = 20;
        alreadySeenPrologue_01 = GUILayout.Toggle(alreadySeenPrologue_01, "1", style);
        if (alreadySeenPrologue_01 != PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_01", false)) {
            PreviewLabs.PlayerPrefs.SetBool("alreadySeenPrologue_01", alreadySeenPrologue_01);
        }
        alreadySeenPrologue_02 = GUILayout.Toggle(alreadySeenPrologue_02, "2", style);
        if (alreadySeenPrologue_02 != PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_02", false)) {
            PreviewLabs.PlayerPrefs.SetBool("alreadySeenPrologue_02", alreadySeenPrologue_02);
        }
        alreadySeenPrologue_03 = GUILayout.Toggle(alreadySeenPrologue_03, "3", style);
        if (alreadySeenPrologue_03 != PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_03", false)) {
            PreviewLabs.PlayerPrefs.SetBool("alreadySeenPrologue_03", alreadySeenPrologue_03);
        }
        alreadySeenPrologue_04 = GUILayout.Toggle(alreadySeenPrologue_04, "4", style);
        if (alreadySeenPrologue_04 != PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_04", false)) {
            PreviewLabs.PlayerPrefs.SetBool("alreadySeenPrologue_04", alreadySeenPrologue_04);
        }
        alreadySeenPrologue_05 = GUILayout.Toggle(alreadySeenPrologue_05, "5", style);
        if (alreadySeenPrologue_05 != PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_05", false)) {
            PreviewLabs.PlayerPrefs.SetBool("alreadySeenPrologue_05", alreadySeenPrologue_05);
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        // These labels read the stored values on every call, so they show the effect of a reset at
        // once.
        GUILayout.Label("Device ID: " + PreviewLabs.PlayerPrefs.GetInt("userDeviceId"));
        GUILayout.Space(10f);
        GUILayout.Label("Device Hash: " + PreviewLabs.PlayerPrefs.GetString("userDeviceHash"));
        
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
}
