/*
 * Draws a two-point LineRenderer that fades from startColor to transparent. Update scrolls the
 * texture every frame so the dashes move, and setPos scales the texture by length and direction.
 */
using UnityEngine;

public class DashLine : MonoBehaviour {

    private Material lineRenderMat;
    private LineRenderer _lineRender;

    public float scrollSpeed = 2f;
    private float _curretnSpd;

    private string _mainTex = "_MainTex";

    public float scaleSize = 5f;

    public Color startColor = new Color(1, 1, 1, 1);
    public Color transparentColor = new Color(1, 1, 1, 0);

    void Awake() {
        _lineRender = GetComponent<LineRenderer>();
        // Renderer.material returns this renderer's own material instance, so the offset changes
        // affect only this line.
        lineRenderMat = _lineRender.material;
    }

    void Update() {

        if (lineRenderMat != null) {
            _curretnSpd = scrollSpeed;
            // The offset is minus time times speed: at speed 2 and 3 seconds it is -6.
            Vector2 v = new Vector2(-Time.time * _curretnSpd, 0);
            lineRenderMat.SetTextureOffset(_mainTex, v);
        }
    }

    public void setPos(Vector3 p1, Vector3 p2) {

        _lineRender.SetPosition(0, p1);
        _lineRender.SetPosition(1, p2);
        _lineRender.SetColors(startColor, transparentColor);

        // The angle to the forward/back axis runs from 0 to 90, giving a ratio of 0 to 1. With
        // distance 4 and scaleSize 5, a line along z tiles 10 times and one along x tiles 20
        // times.
        float dis = Vector3.Distance(p1, p2);
        float angle1 = Vector3.Angle(p2 - p1, Vector3.forward);
        float angle2 = Vector3.Angle(p2 - p1, Vector3.back);
        float angle = Mathf.Min(Mathf.Abs(angle1), Mathf.Abs(angle2));
        float ratio = angle / 90;

		lineRenderMat.mainTextureScale = new Vector2(dis * scaleSize * 0.5f * (1 + ratio), 1);
    }

}
