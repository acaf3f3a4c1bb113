/*
 * Touch button that plays the button sound and applies its own skin index through the car select
 * pane.
 */
using UnityEngine;

public class CarSkinButton : Touchable
{
    public CarSelectPane control;

    public int skinNum;

    public override void OnTouchDown()
    {
        AudioControl.instance.Play(SoundType.Button);
        control.ChangeSkinAction(skinNum);
    }
}
