/*
 * Runs a marquee light over a set of sprites: a coroutine started in Start loops forever and reads
 * the state that SetRun sets. In running mode one sprite at a time is lit, stepping every 0.2 s.
 * In flicker mode all sprites blink together every 0.15 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarqueeAnim : MonoBehaviour
{
    enum State
    {
        Flicker,
        Running
    }
    public UISprite[] marquees;

    State state = State.Running;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(MarqueeAnimCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetRun(bool run)
    {
        if (run == true)
        {
            state = State.Running;
        }
        else
        {
            state = State.Flicker;
        }
    }

    IEnumerator MarqueeAnimCoroutine()
    {
        int curIndex = 0;
        bool show = false;
        while (true)
        {
            if (state == State.Running)
            {
                yield return new WaitForSeconds(0.2f);

                // Wrapping first keeps the index in range: with three sprites the lit one goes 0,
                // 1, 2, 0, and it resumes from where it stopped after a flicker spell.
                curIndex = curIndex % marquees.Length;
                for (int i = 0; i < marquees.Length; i++)
                {
                    if (curIndex == i)
                    {
                        marquees[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        marquees[i].gameObject.SetActive(false);
                    }
                }
                curIndex++;
            }
            else
            {
                yield return new WaitForSeconds(0.15f);

                for (int i = 0; i < marquees.Length; i++)
                {
                    marquees[i].gameObject.SetActive(show);
                }
                // The flag starts false, so the first flicker step hides every sprite.
                show = !show;

            }
        }
    }
}
