/*
 * Runs a hold-and-release timing bar attached to a world object. While the mouse is held, the
 * slider value rises with acceleration and slows inside a randomly placed good zone. Releasing
 * inside the zone reports success through callBack. Releasing outside the zone, or letting the
 * value reach the maximum, reports failure. Either outcome destroys the bar. For the first bar on
 * a tutorial level, input waits until a tutorial view closes.
 */
using UnityEngine;

using UnityEngine.UI;
public class DSlider : MonoBehaviour
{
    private Slider slider;
	public GameObject aniObj;
	public float slowRatio = 0.5f;
    private float minValue = 0f;
    private float maxValue = 1f;
    private GameObject goodZone;
    public float goodRatio = 0.1f;                  //十分之一
	private float _middleRatio = 0.5f;              //中间值

	private int _index;

	public System.Action<bool> callBack;

	private float _startTime = 0;

	private float _waitTime = 0;

	/// <summary>
	/// The fields are set after Instantiate but before Start runs, so Start can use targetTrans and
	/// _index.
	/// </summary>
	public static DSlider create(Transform targetTrans, int index,System.Action<bool> callBack)
	{
		GameObject prefab = Resources.Load<GameObject>("ui/DSlider");
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		DSlider rv = go.GetComponent<DSlider>();

		rv.targetTrans = targetTrans;
		rv.callBack = callBack;
		rv._index = index;
		return rv;
	}

	public Transform targetTrans;
	public Transform ballTrans;

	public Color normalColor;
	public Color successColor;

	public Transform startP;
	public Transform endP;
    void Start()
    {
		setPos();

		aniObj.SetActive(false);

        _startTime = Time.time;
        slider = GetComponentInChildren<Slider>();
        slider.value = minValue;

	
        goodZone = slider.transform.Find("goodZone").gameObject;
        // The zone's width is scaled by goodRatio, the same width isSucess tests in slider units.
        goodZone.transform.localScale = new Vector3(goodRatio, 1, 1);

		goodZone.GetComponent<UnityEngine.UI.Image >().color = normalColor;

		// The zone centre moves right with index, plus jitter. For example, index 1 gives 0.6 plus
		// a random value from -0.1 to 0.05.
		_middleRatio = _index/10.0f + 0.5f + UnityEngine.Random.Range(-0.1f,0.05f);

		goodZone.transform.localPosition = Vector3.Lerp(startP.localPosition,endP.localPosition,_middleRatio);
		
		GetComponent<Canvas>().worldCamera = Camera.main;

		checkNeedShowTuto();
    }

	private void checkNeedShowTuto()
	{
		if(GameSession.isReplay)
		{
			return;
		}

		// Only tutorial type 5 on the first bar (index 0) hides the canvas. _inTuto then stops
		// Update until the tutorial's close callback clears it.
		int tuto = LevelManager.instance.getDataByLevel(GameSession.level).tuto;

		if(tuto == 5 && _index == 0)
		{
			GetComponent<Canvas>().enabled = false;
			DribbleTutoView.create(()=>{
				_inTuto = false;
				GetComponent<Canvas>().enabled = true;
			});
			_inTuto = true;
		}
	}

	private bool _inTuto;

	private bool finished;

	private void setPos()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(targetTrans.position );
		
		Vector3 panelPos = transform.Find("Panel").GetComponent<RectTransform>().position;
		// Places the panel an eighth of the screen height above the target's screen position,
		// keeping the panel's own x.
		panelPos.y = screenPos.y + Screen.height / 8.0f;
		transform.Find("Panel").GetComponent<RectTransform>().position = panelPos;
	}


    void Update()
    {
		if(_inTuto)
			return;
        
        if(finished)
            return;

        // Input is ignored until _waitTime seconds have passed since Start.
        if(Time.time - _startTime < _waitTime)
            return;
		
		if(Input.GetMouseButtonDown(0))
		{
			_passedTime = 0;
			_isDown = true;
		}
		
		if(Input.GetMouseButton(0) && _isDown)
		{
			// Speed grows with the square of held time (6·t²). Inside the zone, both the step and
			// the time gain are scaled by slowRatio, so the bar stays there longer.
			float acceValue = _acc*_passedTime * _passedTime;
			
			float speed1 = acceValue * Time.deltaTime;
			if(isSucess())
			{
				speed1 *= slowRatio;
				_passedTime += Time.deltaTime * slowRatio;
			}
			else
			{
				_passedTime += Time.deltaTime;
			}
			
			_value += speed1;
			slider.value = _value;
			
			// Overshooting the top counts as failure right away, without waiting for release.
			if(_value >= maxValue)
			{
				finished = true;
				if(callBack != null)
				{
					callBack(false);
				}
				hide();
			}
			
			
			tick();
			aniObj.SetActive(true);
		} 
		
		// _value != 0 ignores a release before the bar has moved. _isDown requires that the press
		// began while this bar was accepting input.
		if(_value != 0 && Input.GetMouseButtonUp(0) && _isDown)
		{
			aniObj.SetActive(false);
			finished = true;
			
			if(isSucess())
			{
				if(callBack != null )
				{
					callBack(true);
				}
			}
			else
			{	if(callBack != null )
				{
					callBack(false);
				}
			}
			
			hide();
		}
	}
		
		private float _value;

		private bool _isDown;
		
		
		private void tick()
		{
		if(isSucess())
		{
			goodZone.GetComponent<UnityEngine.UI.Image >().color = successColor;
		}
		else
		{
			goodZone.GetComponent<UnityEngine.UI.Image >().color = normalColor;
		}
	}
	
	public bool isSucess()
	{
	float middleVal = _middleRatio;
		// The zone spans goodRatio around the centre. For example, a centre of 0.55 with 0.1 gives
		// 0.5 to 0.6, edges included.
		float minGoodValue = middleVal - goodRatio/2.0f;
		float maxGoodValue = middleVal + goodRatio/2.0f;
		return (slider.value >= minGoodValue && slider.value <= maxGoodValue);
	}
	
	
	private float _passedTime = 0;

	private float _acc = 6;

	void hide()
	{
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
		// Clearing callBack keeps a destroyed bar from reporting any further results.
		callBack = null;
	}
}
