/*
 * Runs a click minigame with eight buttons. Each press lowers Global.mini2 and hides that button.
 * A miss resets the count to 8 and shows all eight again. Once the count is 0 or below, Update
 * sets Global.idle back to 0 and destroys this object. Global.idle is set to 1 in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class square1 : MonoBehaviour {
    
    public GameObject But1, But2,But3,But4,But5, But6,But7,But8;


    public void CirclePress1()
    {
        // A pressed button is hidden, so it can count only once; pressing all eight from 8 brings
        // the count to 0.
        Global.mini2--;
        But1.SetActive(false);
    }
    public void CirclePress2()
    {
        Global.mini2--;
        But2.SetActive(false);
    }
    public void CirclePress3()
    {
        Global.mini2--;
        But3.SetActive(false);
    }
    public void CirclePress4()
    {
        Global.mini2--;
        But4.SetActive(false);
    }
    public void CirclePress5()
    {
        Global.mini2--;
        But5.SetActive(false);
    }
    public void CirclePress6()
    {
        Global.mini2--;
        But6.SetActive(false);
    }
    public void CirclePress7()
    {
        Global.mini2--;
        But7.SetActive(false);
    }
    public void CirclePress8()
    {
        Global.mini2--;
        But8.SetActive(false);
    }
    public void MissPress()
    {
        // Resets to 8, one per button, so a miss forces a full restart of the set.
        Global.mini2 = 8;
        But1.SetActive(true);
        But2.SetActive(true);
        But3.SetActive(true);
        But4.SetActive(true);
        But5.SetActive(true);
        But6.SetActive(true);
        But7.SetActive(true);
        But8.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        // The <= 0 test also covers a count pushed below zero, and it is checked only once per
        // frame here.
        if(Global.mini2 <= 0)
        {
            Global.idle = 0;
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        Global.idle = 1;
    }
}
