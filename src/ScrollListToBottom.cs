public class ScrollListToBottom : UnityEngine.MonoBehaviour
{
    public ScrollListToBottom()
    {
    }

    private UnityEngine.Coroutine _scrollCor;

    public UnityEngine.UI.ScrollRect scrollRect;

    private void Start()
    {
        // If nothing is assigned in the inspector, this falls back to the first ScrollRect among
        // the children.
        if (this.scrollRect == null)
        {
            this.scrollRect = base.transform.GetComponentInChildren<UnityEngine.UI.ScrollRect>();
        }
    }

    public void scroll()
    {
        // Stops any running scroll so that two coroutines never drive the position at once.
        if (this._scrollCor != null)
        {
            base.StopCoroutine(this._scrollCor);
        }
        this._scrollCor = base.StartCoroutine(this.scrollToLast());
    }

    private System.Collections.IEnumerator scrollToLast()
    {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        float duration = 0.3f;
        float startTime = UnityEngine.Time.time;
        // The start position is read after the 0.1 s wait.
        float start = this.scrollRect.verticalNormalizedPosition;
        for (; ; )
        {
            yield return null;
            // t reaches 1 after 0.3 s. The last frame pins the position to exactly 0, the bottom.
            float t = (UnityEngine.Time.time - startTime) / duration;
            this.scrollRect.verticalNormalizedPosition = UnityEngine.Mathf.SmoothStep(start, 0f, t);
            if (t >= 1f)
            {
                this.scrollRect.verticalNormalizedPosition = 0f;
                break;
            }
        }
        yield break;
    }
}
