/*
 * Scene changes driven by the UI. FadeTo loads a scene by name after one frame. FadeTo2 ramps the
 * overlay image's black alpha along the curve for about one second of frame time, then loads the
 * scene by build index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Transition_scene : MonoBehaviour {

    public Image img;
    public AnimationCurve curve;

    void Start()
    {
        StartCoroutine(FadeIn());
    }

    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }
   public void FadeTo2(int scene)
    {
        StartCoroutine(FadeOut2(scene));
    }

    IEnumerator FadeIn()
    {
        yield return 0;
    }

    IEnumerator FadeOut(string scene)
    {
           yield return 0;

        SceneManager.LoadScene(scene);
    }

   IEnumerator FadeOut2(int scene)
     {
     float t = 0f;
     while (t < 1f)
         {
         t += Time.deltaTime;
        float a = curve.Evaluate(t);
         img.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }

     SceneManager.LoadScene(scene);
    }

}
