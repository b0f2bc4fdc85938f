/*
 * Popup for negotiating a pending contract, where the player sets extra salary and extra transfer
 * fee with two sliders and then confirms. create loads the prefab from Resources and stores the
 * contract and a close callback. Start then reads that contract to cap the sliders, so create's
 * assignments must happen before Start runs. confirmNegotiate gets the outcome from NegotiateUtil
 * at once and locks the controls. A coroutine then plays a 2.5-second loading bar before it shows
 * the colored result. The close callback runs when the object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NegotiatingView : MonoBehaviour
{
	////////Public Variables for All Instances//////
	//Allow the Designer to customize Resources to be used
	public Slider salarySlider;
	public Slider transerFeeSlider;
	public Text transferFeeTxt;
	public Text salaryTxt;
	public Color acceptedColor;
	public Color newContractColor;
	public Color closedColor;
	//PendingContractVO
	public PendingContractVO pvo;
	public int res =0;
	public Action onCloseHandle;
	public static NegotiatingView create (PendingContractVO pvo, Action onCloseHandle)
	{
		GameObject pre = Resources.Load<GameObject> ("ui/league/NegotiatingView");
		GameObject ins = Instantiate (pre) as GameObject;
		NegotiatingView nv = ins.GetComponent<NegotiatingView> ();
		nv.pvo = pvo;
		nv.onCloseHandle = onCloseHandle;
		return nv;
	}

	void Start ()
	{
		salarySlider.value = transerFeeSlider.value = 0f;
		// Extra salary is capped at a quarter of the current salary, rounded up, so a salary of
		// 1001 gives a maximum of 251.
		salarySlider.maxValue = Mathf.CeilToInt(pvo.contract.salary * 0.25f);
		// Extra fee is capped at half the transfer fee, truncated, so a fee of 999 gives a maximum
		// of 499.
		transerFeeSlider.maxValue = (int)(pvo.contract.transterFee * 0.5f);
		// Negotiate stays disabled until onSliderChange sees a non-zero slider.
		transform.Find ("Panel/btns/negoBtn").GetComponent<Button> ().interactable = false; 
		updateFeeTxt (0, 0);
	}


	public void confirmNegotiate ()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		int exSalary = (int)(salarySlider.value);
		int exFee =   (int)(transerFeeSlider.value);
		// The outcome is fixed here; waitForRes only delays showing it.
		res = NegotiateUtil.negotiate (pvo.team, exSalary, exFee);

		// Locks the sliders, the confirm button and the close button so the offer cannot change or
		// be resent while loading.
		transform.Find ("Panel/fee").GetComponent<CanvasGroup> ().interactable = false;
		transform.Find ("Panel/nego/loading").gameObject.SetActive (true);
		transform.Find ("Panel/btns/negoBtn").GetComponent<Button> ().interactable = false;
		transform.Find ("Panel/closeBtn").gameObject.SetActive (false);
		StartCoroutine (waitForRes ());
	}

	IEnumerator waitForRes ()
	{
		transform.Find ("Panel/nego/loading/bar").transform.DOScaleX (1, 2.5f);
		// Waits slightly longer than the 2.5-second tween so the bar finishes before the result
		// appears.
		yield return new WaitForSeconds (2.55f);
		transform.Find ("Panel/nego/loading").gameObject.SetActive (false);
		transform.Find ("Panel/nego/result").gameObject.SetActive (true);
		Color ccc = Color.black;
		// Results 1 and 2 play the success sound and 3 plays the error sound with white text; any
		// other value leaves a black background.
		if(res == 1)
		{
			ccc = acceptedColor;
			SoundManager.playSound(SoundManager.instance.right);
			transform.Find("Panel/nego/result/Text").GetComponent<Text>().color = Color.black;
		}
		if(res == 2)
		{
			ccc = newContractColor;
			SoundManager.playSound(SoundManager.instance.right);
			transform.Find("Panel/nego/result/Text").GetComponent<Text>().color = Color.black;
		}
		if(res == 3)
		{
			ccc = closedColor;
			transform.Find("Panel/nego/result/Text").GetComponent<Text>().color = Color.white;
			SoundManager.playSound(SoundManager.instance.error);
		}
		transform.Find ("Panel/nego/result").GetComponent<Image> ().color = ccc;
		// The text key is built from the result, for example "nego_res_2".
		transform.Find("Panel/nego/result/Text").GetComponent<Text>().text = LM.getText("nego_res_"+this.res);
		transform.Find ("Panel/btns/closeBtn").gameObject.SetActive (true);
		transform.Find ("Panel/btns/negoBtn").gameObject.SetActive (false);
	}


	public void onSliderChange () {
		Transform fee = transform.Find ("Panel/fee");
		// The button is enabled when at least one slider is above zero.
		if (salarySlider.value == 0 && transerFeeSlider.value == 0) {
			transform.Find("Panel/btns/negoBtn").GetComponent<Button>().interactable = false; 
		} else {
			transform.Find("Panel/btns/negoBtn").GetComponent<Button>().interactable = true;
		}

		updateFeeTxt((int)transerFeeSlider.value, (int)salarySlider.value);
		SoundManager.playSound(SoundManager.instance.btnLight);
	}

	void updateFeeTxt (int exTranserFee, int exSalary) {
		Transform fee = transform.Find ("Panel/fee");
		// A positive extra is appended in highlight color; otherwise a fee that rose from a
		// non-zero original shows as "original > current".
		if (exTranserFee > 0) {
			transferFeeTxt.text = LM.getText("transferFee")+": "+pvo.contract.transterFee.ToString()+" + "+"<color=#FFF700FF>"+exTranserFee+"</color>";
		} else {
			transferFeeTxt.text = LM.getText("transferFee")+": "+pvo.contract.transterFee.ToString();
			if(pvo.contract.transterFee > pvo.orgTransferFee && pvo.orgTransferFee != 0)
			{
				transferFeeTxt.text = LM.getText("transferFee")+": "+pvo.orgTransferFee+" > "+pvo.contract.transterFee;
			}
		}

		if (exSalary > 0) {
			salaryTxt.text = LM.getText("salary")+": "+pvo.contract.salary.ToString()+" + "+"<color=#FFF700FF>"+exSalary+"</color>";
		} else {
			salaryTxt.text = LM.getText("salary")+": "+pvo.contract.salary.ToString();
			if(pvo.contract.salary > pvo.orgSalary && pvo.orgSalary != 0)
			{
				salaryTxt.text = LM.getText("salary")+": "+pvo.orgSalary+" > "+pvo.contract.salary;
			}
		}
	}

	public void onClose(){
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		// onCloseHandle is not called here; it runs only from OnDestroy.
		GetComponentInChildren<UIZoomEffect>().hide(true);
	}

	void OnDestroy()
	{
		// The callback is optional; the field is cleared after the call to drop the reference.
		if(onCloseHandle != null)
		{
			onCloseHandle();
		}
		onCloseHandle = null;
	}
}
