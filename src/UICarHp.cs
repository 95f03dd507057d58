/*
 * Health bar for a Car: setTarget shows it and links it to the car, then each frame it follows
 * HPTransform unless unmanned.
 */
using UnityEngine;

public class UICarHp : AbstractUIHp
{
    private Car car;
    float ScreenX = 768;
    float ScreenY = 1365;
    public void setTarget(Car e)
    {

        this.gameObject.SetActive(true);
        car = e;
        e.drawHp = this;
    }
    void Start()
    {
    }
    void Update()
    {
        if (!car.isUnmanned)
        {
            OnUpdatePos(car.HPTransform);
        }
    }
}
