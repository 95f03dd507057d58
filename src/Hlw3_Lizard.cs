/*
 * Walks a lizard between the points in pos with the same cycle as the fish: turn, drift, correct
 * the heading, then tween to the target. The turn is shorter, at 0.5 s, and the speed is 1 to 1.1
 * units per second. Extra rules limit which point may follow which. On most arrivals the lizard
 * idles for 6 or 7 seconds. The Animation component found in Awake switches between the "Idel" and
 * "Move" clips.
 */
using UnityEngine;
using System.Collections;

public class Hlw3_Lizard : MonoBehaviour {
    public Vector3[] pos;
    int pos_count;

    int curIdx = 0;
    int nextIdx = 0;
    float time = 0;
    float angle = 0;

    public TweenRotation twRotate;
    Animation ani;

    bool isRotate = false;

    float speed = 1f;
    float soildLength = 0.5f;


    float rotateTime = 0.5f;

    int CurIdx {
        get {
            return curIdx;
        }
        set {
            curIdx = value >= pos_count ? 0 : value;
        }
    }
    int NextIdx {
        get {
            return nextIdx;
        }
    }

    void Awake() {
        ani = transform.GetComponent<Animation>();
    }
    void SetNextIdx() {
        int lastIdx = nextIdx;
        // The step is 1 to pos_count-1, so the target always differs from curIdx. lastIdx keeps
        // the previous target, which is where the lizard now stands.
        nextIdx = curIdx + Random.Range(1, pos_count);

        nextIdx %= pos_count;

        // Direct moves from point 0 to 2 or from 2 to 0 are sent to point 1 instead. For example,
        // last 2 and next 0 becomes 1.
        if(lastIdx == 2 && nextIdx == 0) {
            nextIdx = 1;
        } else if(lastIdx == 0 && nextIdx == 2) {
            nextIdx = 1;
        }

        // From point 1, a chosen target of 2 is swapped to 0 when the roll is 51 to 99, a little
        // under half the time.
        if(lastIdx == 1 && nextIdx == 2) {
            if(Random.Range(0, 100) > 50) {
                nextIdx = 0;
            }
        }
    }



    void Start() {
    }

    void Update() {
        if(isRotate) {
            transform.Translate(0, 0, Time.deltaTime * soildLength);
        }
    }
    void OnEnable() {
        curIdx = 0;
        pos_count = pos.Length;
        transform.localPosition = pos[curIdx];

        if(twRotate == null) {
            twRotate = gameObject.AddComponent<TweenRotation>();
        }

        StartCoroutine("MoveToPos");
    }
    void OnDisable() {
        StopAllCoroutines();
        Destroy(twRotate);
        twRotate = null;
        if(gameObject.GetComponent<TweenPosition>()) {
            Destroy(gameObject.GetComponent<TweenPosition>());
        }
    }


    IEnumerator MoveToPos() {
        Vector2 cur = new Vector2(pos[CurIdx].x,pos[CurIdx].z);
        SetNextIdx();
        Vector2 next = new Vector2(pos[NextIdx].x, pos[NextIdx].z);
        float len = Vector2.Distance(cur, next);
       
        angle = MapControl.Instance.GetAngle(next - cur);

        Vector3 myAngle = transform.localEulerAngles;
        if(myAngle.y > 180) {
            myAngle.y = myAngle.y - 360;
		}

        twRotate.from = myAngle;
        twRotate.to = new Vector3(0, angle, 0);
        twRotate.duration = rotateTime;
        twRotate.ResetToBeginning();
        twRotate.PlayForward();

        isRotate = true;
        yield return new WaitForSeconds(rotateTime);
        isRotate = false;

        Vector3 curPos = transform.localPosition;
        Vector2 re_cur = new Vector2(curPos.x, transform.localPosition.z);
        Vector2 re_next = new Vector2(pos[NextIdx].x, pos[NextIdx].z);
        float re_len = Vector2.Distance(re_cur, re_next);

        angle = MapControl.Instance.GetAngle(re_next - re_cur);
        
        myAngle = transform.localEulerAngles;
        if(myAngle.y > 180) {
            myAngle.y = myAngle.y - 360;
        }
        
        twRotate.from = myAngle;
        twRotate.to = new Vector3(0, angle, 0);
        twRotate.duration = 0.2f;
        twRotate.ResetToBeginning();
        twRotate.PlayForward();
        // A random extra of up to 0.1 varies the speed for each leg.
        float speedTmp = speed + Random.Range(0f, 0.1f);
        // Before heading to point 2, the current local y is flattened to 0.
        if(nextIdx == 2) {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        }
        TweenPosition.Begin(gameObject, (len / speedTmp), pos[NextIdx]);
        yield return new WaitForSeconds(len / speedTmp);

        // Rolls of 21 to 99 (79 of 100) trigger the idle pause. The integer Range(6, 8) gives 6 or
        // 7 seconds.
        if(Random.Range(0, 100) > 20) {
            int delayTime = Random.Range(6, 8);
            ani.Play("Idel");
            yield return new WaitForSeconds(delayTime);
            ani.Play("Move");
        }
        

        curIdx = NextIdx;
        StartCoroutine(MoveToPos());
    }
}
