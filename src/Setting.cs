/*
 * Stores the player's settings in DataManager and applies them at once. When the panel is enabled,
 * the saved sound, music and button-side states are shown on the on/off button pairs. Sound
 * effects are controlled through NGUITools.soundVolume, and music through the AudioSource on the
 * object tagged "sounds".
 */
using UnityEngine;

public class Setting : MonoBehaviour
{

    public GameObject SoundOnButton;
    public GameObject SoundOffButton;
    public GameObject MusicOnButton;
    public GameObject MusicOffButton;
    public GameObject[] LeftObjects;
    public GameObject[] RightObjects;

    void OnEnable()
    {
        if (DataManager.SoundState)			//声音是开的
        {
            SoundOnButton.SetActive(true);
            SoundOffButton.SetActive(false);
        }
        else
        {
            SoundOnButton.SetActive(false);
            SoundOffButton.SetActive(true);
        }

        if (DataManager.MusicState)
        {
            MusicOnButton.SetActive(true);
            MusicOffButton.SetActive(false);
        }
        else
        {
            MusicOnButton.SetActive(false);
            MusicOffButton.SetActive(true);
        }

        UpdateSideSprites();
    }

    //开音效
    public void SoundOn()
    {
        DataManager.SoundState = true;
        NGUITools.soundVolume = 1;
    }
    //关音效
    public void SoundOff()
    {
        DataManager.SoundState = false;
        NGUITools.soundVolume = 0;
    }
    //开音乐
    public void MusicOn()
    {
        DataManager.MusicState = true;
        // Play resumes music that MusicOff paused.
        GameObject.FindGameObjectWithTag("sounds").GetComponent<AudioSource>().Play();
    }
    //关音乐
    public void MusicOff()
    {
        DataManager.MusicState = false;
        GameObject.FindGameObjectWithTag("sounds").GetComponent<AudioSource>().Pause();
    }

    public void ClearSaveData()
    {
        // Deletes every PlayerPrefs key, not just settings, then fills in DataManager's initial
        // values again.
        PlayerPrefs.DeleteAll();
        DataManager.InitData();
    }

    public void TurnLeft()
    {
        // Sets the side flag only; the side sprites are not refreshed here, unlike in TrunSide.
        DataManager.LeftButtonIsRight = false;
    }

    public void TurnRight()
    {
        DataManager.LeftButtonIsRight = true;
    }

    public void TrunSide()
    {
        DataManager.LeftButtonIsRight = !DataManager.LeftButtonIsRight;
        UpdateSideSprites();
    }

    /// <summary>
    /// When LeftButtonIsRight is true, only RightObjects are shown; otherwise only LeftObjects are
    /// shown.
    /// </summary>
    private void UpdateSideSprites()
    {
        if (DataManager.LeftButtonIsRight)
        {
            foreach (GameObject go in LeftObjects)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in RightObjects)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject go in LeftObjects)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in RightObjects)
            {
                go.SetActive(false);
            }
        }
    }
}
