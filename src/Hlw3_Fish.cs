/*
 * Swims a fish through the local points in pos in an endless cycle. Each cycle picks a different
 * random target and turns toward it over rotateTime while drifting forward. It then corrects its
 * heading from where it ended up and tweens to the target at a fixed speed. OnEnable starts at
 * point 0 and adds a TweenRotation if none is set. OnDisable stops the cycle and removes the tween
 * components, so the next enable starts fresh. Headings come from MapControl.GetAngle on the x/z
 * plane.
 */
using UnityEngine;
using System.Collections;

public class Hlw3_Fish : MonoBehaviour {
    public Vector3[] pos;
    int pos_count;

    int curIdx = 0;
    int nextIdx = 0;
    float time = 0;
    float angle = 0;

    public TweenRotation twRotate;

    bool isRotate = false;

    float speed = 0.1f;
    float soildLength = 0.5f;


    float rotateTime = 2f;

    int CurIdx {
        get {
            return curIdx;
        }
        set {
            // An index at or past the end wraps back to 0.
            curIdx = value >= pos_count ? 0 : value;
        }
    }
    int NextIdx {
        get {
            return nextIdx;
        }
    }

    void SetNextIdx() {
        // The integer Random.Range excludes its max, so the step is 1 to pos_count-2. With 5
        // points and curIdx 3, a step of 3 gives 6 % 5 = 1.
        nextIdx = curIdx + Random.Range(1, pos_count - 1);

        nextIdx %= pos_count;
    }



    void Start() {
    }

    void Update() {
        if(isRotate) {
            // While turning, the fish drifts forward along its own z axis at 0.5 units per second.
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
        // Euler y comes back in 0 to 360, and values above 180 are made negative, so 350 becomes
        // -10 before the tween starts.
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

        // The drift during the turn has moved the fish, so the heading is recomputed from its
        // actual position and applied with a quick 0.2 s turn.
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

        // Travel time is the distance measured from the starting point divided by speed. At 0.1
        // units per second, a 2-unit leg takes 20 s.
        TweenPosition.Begin(gameObject, (len / speed), pos[NextIdx]);
        yield return new WaitForSeconds(len / speed);

        curIdx = NextIdx;
        // Each cycle starts the next as a new coroutine, so the loop runs until StopAllCoroutines
        // in OnDisable.
        StartCoroutine(MoveToPos());
    }
}
