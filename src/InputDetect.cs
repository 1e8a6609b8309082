/*
 * Turns screen touches into note actions each frame. Touches that begin on a collider call
 * HoldState and Touch on the object hit, and touches that end call ReleaseState. Both lists are
 * emptied at the end of Update so that nothing is handled twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InputDetect : MonoBehaviour
{
    public List<GameObject> touchObjects;
    public List<GameObject> releaseObjects;
    public Text touchCount;
    // Use this for initialization
    void Start()
    {
        touchObjects = new List<GameObject>();
        releaseObjects = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: collect first, then handle presses, then releases, all within the
        // same frame.
        GetGameObjectTouched();

        ActionTouchObject();

        ReleaseTouchObject();

        touchObjects.Clear();
        releaseObjects.Clear();
    }

    public void GetGameObjectTouched()
    {
        Touch[] touches = Input.touches;

        if (touches.Length == 0)
            return;

        touchObjects.Clear();
        for (int i = 0; i < touches.Length; i++)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(touches[i].position);
            GameObject obj = IsTouchInGameObject(pos);
            // A touch that lands on no collider is ignored; a touch has one phase, so it adds to
            // at most one list.
            if (touches[i].phase == TouchPhase.Began && obj != null)
            {
                touchObjects.Add(obj);
            }
            if (touches[i].phase == TouchPhase.Ended && obj != null)
            {
                releaseObjects.Add(obj);
            }
        }

    }




    private GameObject IsTouchInGameObject(Vector2 pos)
    {
        // A raycast with zero direction acts as a point test and reports the collider under pos,
        // if there is one.
        RaycastHit2D _rayCast = Physics2D.Raycast(pos, Vector2.zero);
        if (_rayCast.collider != null)
        {
            return _rayCast.collider.gameObject;
        }
        return null;
    }

    private void ActionTouchObject()
    {
        if (touchObjects.Count == 0)
            return;

        for (int i = 0; i < touchObjects.Count; i++)
        {
            HoldSystem hold = touchObjects[i].GetComponent<HoldSystem>();
            TapSystem tap = touchObjects[i].GetComponent<TapSystem>();

            // An object that carries both components receives both calls.
            if (hold)
            {
                hold.HoldState();
            }
            if (tap)
            {
                tap.Touch();
            }
        }

    }

    private void ReleaseTouchObject()
    {
        if (releaseObjects.Count == 0)
            return;

        for (int i = 0; i < releaseObjects.Count; i++)
        {
            HoldSystem hold = releaseObjects[i].GetComponent<HoldSystem>();

            if (hold)
            {
                hold.ReleaseState();
            }
        }

    }
}
