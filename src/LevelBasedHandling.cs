/*
 * Unity component that, when the scene starts, switches in players chosen by the current level
 * number and places each one at the next spawn point. Later calls from bus boarding and dropping
 * events move through player indices via the switch manager, toggling dummy bus objects. Boarding
 * counts boardCount down and fades out, while dropping counts count up, capped by the starting
 * boardCount saved in total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LevelBasedHandling : MonoBehaviour
{
    public SwitchPLayerManager SPM;
    public int boardCount;
    public int dropCount;
    /// <summary>
    /// Keeps the starting boardCount so BussDropSwitch can still cap count after boarding calls
    /// have decremented boardCount.
    /// </summary>
    int total;
    public int count;
    public GameObject[] playersPosition;
    public GameObject[] dummyBusses;
    /// <summary>
    /// Advances on every SetPlayerPosition call, so spawn points are used in call order rather than
    /// by player index; level 5 places players 1, 2 and 3 at positions 0, 1 and 2.
    /// </summary>
    private int counterForPosition;
    public Camera Cam;
    void Start()
    {
        total = boardCount;

        // Levels 1 and 7, and any level without a case, switch no player here.
        switch (GameManager.Instance.CurrentLevel)

        {
            case 1:
                print("aIn case no " + GameManager.Instance.CurrentLevel);
                break;
            case 2:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 3:
                print("In case no " + GameManager.Instance.CurrentLevel);
                Fader.Instance.FadeIn(.00001f);
                SwitchPlayer(2);
                break;
            case 4:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 5:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                SwitchPlayer(3);
                print("In case no " + GameManager.Instance.CurrentLevel);
                break;
           case 6:
               print("In case no " + GameManager.Instance.CurrentLevel);
               SwitchPlayer(5);
               break;
            case 7:
                print("In case no " + GameManager.Instance.CurrentLevel);
                break;
            case 8:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 9:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 10:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 11:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                break;
            case 12:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(5);
                break;
            case 13:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                SwitchPlayer(2);
                break;
            case 14:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(1);
                break;
            case 15:
                print("In case no " + GameManager.Instance.CurrentLevel);
                SwitchPlayer(5);
                break;
            default:
                break;
        }
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);

    }
   public void SwitchPlayer(int index)
    {
        SetPlayerPosition(index);
        // The coroutine only waits inside itself, so the lines after this run straight away,
        // without a one-second delay.
        StartCoroutine("wait");
        // Level 6 passes true and uses a far clip plane of 1500, while every other level passes
        // false and uses 250.
        if(GameManager.Instance.CurrentLevel==6)
        {SPM.SwitchPlayer(index, true);
            Cam.farClipPlane=1500; }
        else
        {
            SPM.SwitchPlayer(index, false);
            Cam.farClipPlane = 250;
        }
    }
   public void SetPlayerPosition(int index)
    {
        SPM.SetPlayerPosition(index, playersPosition[counterForPosition]);
        counterForPosition++;
    }
    public void BussBoardSwitch(bool dummyactive)
    {
        // The decrement comes before use, so with boardCount 3 the first call activates
        // dummyBusses[2] and switches to player 2.
        boardCount--;
        
        if(dummyactive)
        {
            dummyBusses[boardCount].SetActive(true);
        }
        
        SPM.SwitchPlayer(boardCount, true);

        Fader.Instance.FadeOut(1);
    }

    public void BussDropSwitch(bool dummyoff)
    {
        count++;
        // With total 3, the first three calls switch to players 1, 2 and 3 and hide dummyBusses 0
        // to 2, and any later call switches to player 0.
        if (count <= total)
        {
            print("Count is" + count);
            if (dummyoff)
            {
                dummyBusses[count -1].SetActive(false);
            }        
            SPM.SwitchPlayer(count, false);
            
        }
        else {
            SPM.SwitchPlayer(0, false);
        }
    }
}
