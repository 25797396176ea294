/*
 * Runs one persistent full-screen fade. FadeOut or FadeIn stores a duration and a callback and
 * enables the component. Update then drives the material's _Cutoff from 1 to -1, or from -1 to 1,
 * over that time. When the goal time passes, it sets the target renderer's object active or
 * inactive, disables itself and invokes the callback. Disabling after FadeIn also switches the
 * camera off.
 */
using UnityEngine;
using System;


[RequireComponent(typeof(Camera))]
public class FadeCamera : SingletonMonoBehaviour  <FadeCamera>
{
    public MeshRenderer targetRender; // Need a Render for izimask
    [SerializeField][HideInInspector]
    private bool fadein = true;

    private float goalTime;
    private float time;

    private Material material;
    private Action action;
    private bool isRenderer;

    private static readonly string cutoff = "_Cutoff";
    private static readonly string mainTex = "_MainTex";
    private static readonly string maskTex = "_MaskTex";

    protected void Awake()
    {
        if (CheckInstance())
        {
            DontDestroyOnLoad(gameObject);
            // Caches the renderer's material once, so later SetFloat and SetTexture calls all act
            // on this one instance.
            material = targetRender.material;
        }
        else
        { 
            Destroy(gameObject); 
        }
    }

    void OnEnable()
    {
        // if enabled from disable then camera Enabled set true
        camera.enabled = true;
    }

    void OnDisable()
    {
        // if disabled from enable then camera Enabled set false
        if (!fadein)
        { 
            // Finishing a fade switches the camera off only after FadeIn, when fadein is false;
            // after FadeOut the camera stays on.
            camera.enabled = false; 
        }
    }

    void Update()
    {
        // when goal time passed fade is completed So disable rendering
        if (goalTime < Time.time)
        {
            targetRender.gameObject.SetActive(fadein);
            enabled = false;
            if (action != null)
            { action(); }
        }

        float lerp = goalTime - Time.time;
        if (fadein)
        {
            // Remaining fraction of the time, times two. With time 2 and 1 second left, wrk is 1
            // and the cutoff is 0, so the cutoff falls from 1 to -1 overall.
            var wrk = (lerp / time) * 2;
            material.SetFloat(cutoff, wrk - 1);
        }
        else
        {
            var wrk = 2 - (lerp / time) * 2;
            material.SetFloat(cutoff, wrk - 1);
        }

        if (!isRenderer)
        {
            // Runs on the first Update only, turning on the child named fadein effect; isRenderer
            // stops it being looked up again.
            Transform t = transform.FindChild("fadein effect");
            if (t)
            {
                t.GetComponent<MeshRenderer>().enabled = true;
            }
            isRenderer = true;
        }
    }

    public bool fading { get { return goalTime > Time.time; } }

    public void UpdateTexture(Texture texture)
    {
        material.SetTexture(mainTex, texture);
    }

    public void UpdateMaskTexture(Texture texture)
    {
        material.SetTexture(maskTex, texture);
    }

    public void FadeOut(float requestTime, Action act)
    {
        fadein = true;
        TimerSetup(requestTime, act);
    }

    public void FadeIn(float requestTime, Action act)
    {
        fadein = false;
        TimerSetup(requestTime, act);
    }

    private void TimerSetup(float requestTime, Action act)
    {
        targetRender.gameObject.SetActive(true);
        action = act;
        time = requestTime;
        goalTime = Time.time + time;
        enabled = true;
    }
}
