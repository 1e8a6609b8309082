/*
 * Animates a bar by widening or narrowing a mask RectTransform a fixed step each frame toward
 * maxBarWidth times currentProcess, growing in Fill state and shrinking otherwise; isFill becomes
 * false when a new target is set and true once the width reaches the target.
 */
using UnityEngine;

public class ProcessBarCustom : MonoBehaviour {

	[SerializeField] private GameObject barProcess;
	[SerializeField] private GameObject _mask;
	private float maxBarWidth;
	[SerializeField] private float currentProcess;
	public ProcessbarState _state;


	private RectTransform _maskRectTransform;
	[SerializeField] private float speedIncrease = 2f;

	public bool isFill = true;



	void Awake() {

		_maskRectTransform = _mask.GetComponent<RectTransform> ();
		maxBarWidth = barProcess.GetComponent<RectTransform> ().sizeDelta.x;

	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		if (_state == ProcessbarState.Fill) {
			IncreaseProcess ();
		} 
		else {
			DecreaseProcess ();
		}
	
	}


	// INCREASE PROCESS BAR
	public void IncreaseProcess(){

		// Example: max width 200 and process 0.5 give a target of 100; at 2 per frame the width
		// grows until it passes 100, so it may end one step past.
		if (_maskRectTransform.rect.width <= (maxBarWidth * currentProcess)) {

			_maskRectTransform.sizeDelta += new Vector2 (speedIncrease, 0);
		} 

		else {
			isFill = true;	 
		}

	}
	public void DecreaseProcess(){	
	
		if (_maskRectTransform.rect.width > (maxBarWidth * currentProcess)) {

			_maskRectTransform.sizeDelta -= new Vector2 (speedIncrease, 0);
		} 

		else {

			isFill = true;	 
		}

	}

	// Process bar setter and getter //
	public void SetCurrentProcess(float percent){
		// Values outside 0 to 1 are ignored, leaving the target unchanged.
		if (percent >= 0f && percent <=1) {
			isFill = false;
			currentProcess = percent;
		}
	}
	public void ResetBar(){
		if (_state == ProcessbarState.Fill) {
			_maskRectTransform.sizeDelta = new Vector2 (0, _maskRectTransform.rect.height);
		} else {
			_maskRectTransform.sizeDelta = new Vector2 (maxBarWidth, _maskRectTransform.rect.height );

		}
	}
	public float GetCurrentProcess(){
		return this.currentProcess;
	}


}
