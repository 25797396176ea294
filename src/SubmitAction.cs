/*
 * Handlers for UI buttons. They play a sound effect, open or close MenuManager boxes through
 * SwitchBox, and load scenes by name. "AKI" loads only after a black camera fade and only when a
 * CameraFade component is on this object. "AKI_TITLE" loads at once.
 */
using UnityEngine;
// UI系
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SubmitAction : MonoBehaviour
{
    public enum enSCENE {
		title = 0,
		main,
		
	}
    private MenuManager manager;

    public AudioClip audioClip;
    AudioSource AudioSE;

    // Use this for initialization
    void Start()
    {
        //シーン中のMenuManagerを取得。
        GameObject Menu = GameObject.Find("MenuManager");
        if (Menu)
        {
            manager = Menu.GetComponent<MenuManager>();
        }
        AudioSE = gameObject.GetComponent<AudioSource>();
        // The clip is assigned only when both the source and the clip exist; otherwise PlaySE
        // plays whatever clip the source already holds.
        if (AudioSE && audioClip)
        {
            AudioSE.clip = audioClip;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void PlaySE()
    {
        Debug.Log("test2222");
        AudioSE.Play();

    }
    // 戻るボタン　番号に応じて戻す
    public void SwitchMenu_on(int number)
    {
        Debug.Log("Start:SwitchMenu_on" + number);
        // The button's number is passed through to choose which box to show.
        manager.SwitchBox(true, number);
        Debug.Log("End:SwitchMenu_on" + number);
    }
    public void SwitchMenu_off(int number)
    {
        Debug.Log("Start:SwitchMenu_off" + number);
        // Here the number is only logged, and SwitchBox always gets -1.
        manager.SwitchBox(false, -1);
        Debug.Log("End:SwitchMenu_off" + number);
    }
    public void SceneMove(string scene)
    {
        Debug.Log("wahoi");
        switch (scene)
        {
            case "AKI":
                CameraFade fade = transform.GetComponent<CameraFade>();
                // The CameraFade component only gates the call, because StartAlphaFade is called
                // statically; without the component, "AKI" loads nothing.
                if (fade)
                {
                    // The load is passed to the fade as a callback instead of being started right
                    // away.
                    CameraFade.StartAlphaFade(
                         Color.black,
                        false,
                        0.5f,
                        1.0f,    // Wait time
                        () => { Application.LoadLevel("AKI"); }
                    );
                }
                break;

            case "AKI_TITLE":
                Application.LoadLevel("AKI_TITLE");

                break;

            // Any other scene name is only logged.
            default:
                Debug.Log("SwitchDefault - SceneMove" + scene);
                break;
        }
    }

}
