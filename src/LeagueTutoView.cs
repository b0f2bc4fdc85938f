/*
 * Opens the league tutorial from its Resources prefab, and after closing it hands over to
 * first-contract selection.
 */
using UnityEngine;
using UnityEngine.UI;
public class LeagueTutoView : MonoBehaviour
{
    public LeagueTutoView()
    {

    }

    public static LeagueTutoView create()
    {
        GameObject prefab = Resources.Load<GameObject>("ui/league/LeagueTutoView");
        var go = GameObject.Instantiate(prefab);
        return go.GetComponent<LeagueTutoView>();
    }

    public void close()
    {
        base.GetComponentInChildren<UIZoomEffect>().hide(false);
		// Waits 0.8 seconds for the zoom hide before destroying the view and opening
		// ChooseFirstContractView.
		DelayCall.call((p) =>
		{
            Destroy(this.gameObject);
            ChooseFirstContractView.create();
		}, 0.8f);
    }

    void Start()
    {


    }
}
