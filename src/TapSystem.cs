/*
 * Handles one tap note from activation until it is hit or expires. OnEnable stamps the spawn time
 * and starts the parent's SpecialTapAnimation if there is one. Touch, called from InputDetect,
 * grades the elapsed time against data.time, scores it and hides the note. LateUpdate turns an
 * untouched note into a Miss half a second after data.time. In tutorial mode taps always count as
 * Great and raise a TapEvent instead of scoring, and notes never expire.
 */
using UnityEngine;

public class TapSystem : MonoBehaviour
{
    public GameObject touchEffectPrefab;
    public DataTap data;
    private float spawntime;
    private bool canTap;
    private SpecialTapAnimation tapAnimation;
    public bool isOutSite;
    [SerializeField]
    public bool isTutorial;
    // Use this for initialization
    void OnEnable()
    {
        // Stamped on each enable, so a note that is enabled again later is timed from its new
        // activation.
        spawntime = Time.time;
        canTap = false;
      
        if (transform.parent)
            tapAnimation = transform.parent.gameObject.GetComponent<SpecialTapAnimation>();
    
        if (tapAnimation)
        {
            tapAnimation.enabled = true;
            tapAnimation.PlayTapAnimation();
        }
    }

    void Start()
    {
        if (data == null)
        {
            // Falls back to the parent's DataTap, which needs a parent whenever data is left
            // unset.
            data = transform.parent.gameObject.GetComponent<DataTap>();
        }
    }



    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        // Taps between data.time and data.time + 0.5 s still land in Touch as Bad; only after that
        // window does the note become a Miss.
        if (Time.time > spawntime + data.time + 0.5f && !isTutorial)
        {
            GameSetup.Instance.AddPoint(TapPoint.Miss);
            CreateTextJudment(TapPoint.Miss, transform.position);

            if (tapAnimation)
            {
                tapAnimation.StopTapAnimation();
                tapAnimation.enabled = false;
            }

            // Without an animation the whole parent is hidden; with one, only this object is.
            if (!tapAnimation)
                transform.parent.gameObject.SetActive(false);
            else
                gameObject.SetActive(false);
        }
    }

    public GameObject CreateTextJudment(TapPoint tappoint, Vector2 pos)
    {
        if (tappoint == TapPoint.Great)
        {
            GameObject obj = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.GreatText);
            obj.transform.position = pos;
            return obj;
        }
        else if (tappoint == TapPoint.Nice)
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
        return null;
    }

    private bool IsTouch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            RaycastHit2D _rayCast = Physics2D.Raycast(pos, Vector2.zero);

            if (_rayCast.collider != null && _rayCast.collider.gameObject.Equals(gameObject))
            {
                return true;
            }
        }
        return false;
    }

    public void Touch()
    {
        TapPoint tapPoint = TapPoint.Great;

        if (!isTutorial)
        {
            tapPoint = GetTapPoint(data, Time.time - spawntime);
            GameSetup.Instance.AddPoint(tapPoint);
        }
        else
        {
            EventManager.Instance.QueueEvent(new TapEvent());
        }
        
        CreateTextJudment(tapPoint ,transform.position);
        CreateEffect();

        if (tapAnimation)
        {
            tapAnimation.StopTapAnimation();
            tapAnimation.enabled = false;
        }
        if (!tapAnimation)
            transform.parent.gameObject.SetActive(false);
        else
            gameObject.SetActive(false);
    }

    public TapPoint GetTapPoint(DataTap data, float time)
    {
        // With T = data.time and t the elapsed time: Great when greatTime*T < t <= T, Nice when
        // niceTime*T < t < greatTime*T, otherwise Bad. For example, if greatTime is 0.8, niceTime
        // 0.5 and T is 1 s, then t = 0.9 is Great, 0.6 is Nice, 0.3 or 1.2 is Bad, and exactly 0.8
        // falls through to Bad.
        if (time > Setting.greatTime * data.time && time <= data.time)
        {
            return TapPoint.Great;
        }
        else if (time > Setting.niceTime * data.time && time < Setting.greatTime * data.time)
        {
            return TapPoint.Nice;
        }
        else if (time < Setting.niceTime * data.time || time > data.time)
        {
            return TapPoint.Bad;
        }
        else
        {
            return TapPoint.Bad;
        }
    }

    void CreateEffect()
    {
        // The touch effect is a fresh Instantiate at the note's position, not taken from
        // PoolingSystem.
        GameObject point = Instantiate(touchEffectPrefab);
        point.transform.position = transform.position;
    }

    private void OnMouseDown()
    {
        canTap = true;
    }

    private void OnMouseExit()
    {
        canTap = false;
    }

}
