/*
 * Drives a hold note through ready, holding and normal states. BeginHold opens a ready window of
 * readyTime seconds with the collider enabled. A hold started in that window, from Update's mouse
 * check or from InputDetect, awards one Great per second, and the note returns to normal after
 * holdTime more seconds. If no hold is under way when the window ends, the note shows Miss and
 * resets. isHolding and canHolding are the shared flags that stop HoldState from starting a second
 * holding coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoldSystem : MonoBehaviour
{
    public bool isHolding;
    public bool canHolding;

    public GameObject effectHold;
    public GameObject effectReady;

    public Color readyColor;
    public Color holdColor;
    public Color normalColor;

    public float readyTime;
    public float holdTime;

    private Collider2D collider;

    // Use this for initialization
    void Start()
    {
        collider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Mouse polling runs only outside the editor; in the editor only outside calls such as
        // InputDetect's reach HoldState.
        if (!Application.isEditor)
        {
            if (IsHoldingInObject())
            {
                HoldState();
            }
        }
    }

    private bool IsHoldingInObject()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            RaycastHit2D _rayCast = Physics2D.Raycast(pos, Vector2.zero);

            if (_rayCast.collider && _rayCast.collider.gameObject.Equals(gameObject))
            {
                return true;
            }
        }

        return false;
    }

    public void BeginHold()
    {
        canHolding = true;
        StartCoroutine(ReadyState());
    }

    IEnumerator ReadyState()
    {
        ChangeColor(readyColor);
        // The collider is on only between BeginHold and NormalState, so raycasts can hit the note
        // only during that span.
        collider.enabled = true;
        effectReady.SetActive(true);
        yield return new WaitForSeconds(readyTime);
        if (!isHolding)
        {
            CreateTextJudment(TapPoint.Miss,transform.position);
            NormalState();
        }
        else
        {
            yield return new WaitForSeconds(holdTime);
            // The string form is needed here because HoldState starts IEHoldState by name.
            StopCoroutine("IEHoldState");
            NormalState();
        }
    }

    public GameObject CreateTextJudment(TapPoint tappoint ,Vector2 pos)
    {
        if(tappoint == TapPoint.Great)
        {
            GameObject obj = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.GreatText);
            obj.transform.position = pos;
            return obj;
        }
        else if(tappoint == TapPoint.Nice)
        {
            GameObject obj = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.NiceText);
            obj.transform.position = pos;
            return obj;
        }
        else if (tappoint == TapPoint.Bad)
        {
            GameObject obj = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.BadText);
            obj.transform.position = pos;
            return obj;
        }
        else if (tappoint == TapPoint.Miss)
        {
            GameObject obj = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.MissText);
            obj.transform.position = pos;
            return obj;
        }
        // Only the four grades above spawn text; any other value returns null.
        return null;
    }

    private void NormalState()
    {
        effectReady.SetActive(false);
        effectHold.SetActive(false);
        ChangeColor(normalColor);
        collider.enabled = false;
        canHolding = false;
        isHolding = false;
    }

    public void HoldState()
    {
        // isHolding is set at the start of the coroutine, before any yield, so repeated calls
        // while holding start nothing.
        if (canHolding && !isHolding)
            StartCoroutine("IEHoldState");
    }

    public void ReleaseState()
    {
        Debug.Log("realse hold");
        // isHolding stays true after this, so HoldState cannot restart the ticks until NormalState
        // clears it.
        StopCoroutine("IEHoldState");
    }

    IEnumerator IEHoldState()
    {
        isHolding = true;
        effectReady.SetActive(false);
        effectHold.SetActive(true);
        ChangeColor(holdColor);

        int timeCount = 0;

        // timeCount is an int checked against a float limit; a holdTime of 2.5 gives three ticks,
        // at counts 0, 1 and 2.
        while (timeCount < holdTime)
        {
            yield return new WaitForSeconds(1);
            CreateTextJudment(TapPoint.Great, transform.position);
            GameSetup.Instance.AddPoint(TapPoint.Great);
            timeCount++;
        }
    }
    private void OnMouseUp()
    {
    }

    private void ChangeColor(Color newColor)
    {
        GetComponent<SpriteRenderer>().color = newColor;
    }
}
