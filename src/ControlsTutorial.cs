/*
 * Shows a centered message at the top of the screen that fades in or out, and locks or frees the
 * cursor from mouse and Escape input. Other components set the text and choose the fade direction.
 */
using UnityEngine;
using ControlFreak2;

public class ControlsTutorial : MonoBehaviour
{
    private bool showMsg;
    private Rect textArea;
    private GUIStyle style;
    private Color textColor;
    private string message = string.Empty;
    int w = 550;
    int h = 100;

    void Awake()
    {
        style = new GUIStyle();
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = 36;
        style.wordWrap = true;

        textColor = Color.white;
        // Alpha starts at zero, so the label stays invisible until setShowMsg(true) starts the
        // fade in.
        textColor.a = 0;

        // The rect is centered from the screen width at wake time: on a 1920-wide screen, x =
        // (1920 - 550) / 2 = 685.
        textArea = new Rect((Screen.width - w) / 2, 0, w, h);
    }

    void Update()
    {
        // Either mouse button locks and hides the cursor, and Escape below frees it again.
        if (CF2Input.GetMouseButtonDown(0) || CF2Input.GetMouseButtonDown(1))
        {
            CFCursor.lockState = CursorLockMode.Locked;
            CFCursor.visible = false;
        }

        if (CF2Input.GetKeyDown(KeyCode.Escape))
        {
            CFCursor.lockState = CursorLockMode.None;
            CFCursor.visible = true;
        }
    }

    void OnGUI()
    {
        if (showMsg)
        {
            // The fade runs at 0.5 alpha per second, about 2 s in all. OnGUI can run more than
            // once per frame, so the step is added on the repaint alone.
            if (textColor.a <= 1 && Event.current.type == EventType.Repaint)
            {
                textColor.a += 0.5f * Time.deltaTime;
            }
        }
        else
        {
            // The fade out stops once alpha is no longer above zero, and the label is still drawn
            // each call with the faded color.
            if (textColor.a > 0 && Event.current.type == EventType.Repaint)
            {
                textColor.a -= 0.5f * Time.deltaTime;
            }
        }

        style.normal.textColor = textColor;
        GUI.Label(textArea, message, style);
    }

    /// <summary>
    /// Only sets the fade direction; OnGUI changes the alpha.
    /// </summary>
    public void setShowMsg(bool show)
    {
        showMsg = show;
    }

    public void setMessage(string msg)
    {
        message = msg;
    }
}
