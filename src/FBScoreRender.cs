/*
 * Fills one score row's panel from its FBScoreVO when the object starts. The text fields are set
 * at once and the icon is downloaded by a coroutine. For orders up to 3, a medal fades in after a
 * delay that grows with the order. Awake hides all three medals first, so only the scheduled one
 * ever appears.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class FBScoreRender :ARender
{
	public FBScoreRender () {
	}


	public FBScoreVO scoreData{
		// Null when no data is set or the data is not an FBScoreVO, in which case Start fills
		// nothing.
		get { return data as FBScoreVO;}
	}

	void Awake () {
		transform.Find("Panel/medal1").gameObject.SetActive(false);
		transform.Find("Panel/medal2").gameObject.SetActive(false);
		transform.Find("Panel/medal3").gameObject.SetActive(false);
	}


	void Start () {

		if(scoreData != null){
			transform.Find ("Panel/nameTxt").GetComponent<Text>().text = scoreData.name;
			transform.Find ("Panel/dateTxt").GetComponent<Text>().text = scoreData.date;
			transform.Find ("Panel/scoreInfo/scoreTxt").GetComponent<Text>().text = scoreData.score.ToString();
			transform.Find ("Panel/orderTxt").GetComponent<Text>().text = scoreData.order.ToString();
			StartCoroutine(loadIcon());
			if (scoreData.order <= 3){
				// Each place adds 0.12 s: order 1 appears at 0.97 s and order 3 at 1.21 s.
				Invoke("showMedal",0.85f + scoreData.order * 0.12f);
			}
		}
	}

	void showMedal () {
		GameObject medal = transform.Find ("Panel/medal" + scoreData.order).gameObject;
		medal.SetActive(true);
		// Starts fully transparent, so the DOColor tween fades it up to white over 0.25 s.
		medal.GetComponent<Image>().color = new Color(0,0,0,0);
		medal.GetComponent<Image>().DOColor(Color.white,0.25f);
	}

	IEnumerator loadIcon(){
		WWW www = new WWW (scoreData.icon);
		yield return www;
		if(string.IsNullOrEmpty(www.error)){
			// LoadImageIntoTexture replaces the 2x2 size with the downloaded image's own size.
			Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			www.LoadImageIntoTexture(tex);
			Sprite  sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero,100);
			// Tiny images are not applied, so the icon keeps its existing sprite.
			if(tex.width <= 10 || tex.height < 10){
			}
			else{
				transform.Find ("Panel/icon").GetComponent<Image>().sprite = sprite;
			}
		}
		else{
			if(scoreData.isFBAccount){
				Debug.Log ("load fb icon error :" + www.error);
			}
			else{
				Debug.Log ("load iimg icon error :" + www.error);
			}

		}

	}
}
