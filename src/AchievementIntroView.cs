/*
 * Loads the achievement intro prefab, stores an achievement id and unlock flag on the new
 * instance, and fills the name, description, icon and status text from those values when Start
 * runs. Callers should go through create so id and unlock are set before Start reads them;
 * otherwise id stays 1. onClose hides the panel through the child zoom effect.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class AchievementIntroView : MonoBehaviour {

    public Color doneColor ;
    public Color unDoneColor ;

    private int id = 1;
    private bool unlock;

    public static AchievementIntroView create(int id, bool unlock){
        GameObject prefab = Resources.Load<GameObject>("ui/league/AchievementIntroView");
        GameObject go = Instantiate<GameObject>(prefab);
        AchievementIntroView view = go.GetComponent<AchievementIntroView>();
        view.id  = id;
        view.unlock = unlock;
        return view;
    }

    // Use this for initialization
    void Start () {
        transform.Find("Panel/nameInfo/nameTxt").GetComponent<Text>().text = LM.getText("acheveName"+id);
        transform.Find("Panel/info/descTxt").GetComponent<Text>().text = LM.getText("acheveDesc"+id);


        transform.Find("Panel/info/icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("achievementicons/"+id);


        // Unlocked achievements show the completed text in doneColor, and the others show the
        // uncompleted text in unDoneColor.
        transform.Find("Panel/done/doneTxt").GetComponent<Text>().color = unlock ? doneColor : unDoneColor;
        transform.Find("Panel/done/doneTxt").GetComponent<Text>().text = unlock ? LM.getText("complete") : LM.getText("uncomplete");




    }

    public void onClose(){
        GetComponentInChildren<UIZoomEffect>().hide(true);
    }
}
