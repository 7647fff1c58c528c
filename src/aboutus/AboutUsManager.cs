/*
 * Button handlers for the About Us screen: one runs the exit animation coroutine, one unloads the
 * scene, one opens a fixed web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace aboutus
{
    public class AboutUsManager : MonoBehaviour
    {
        public AnimationController ac;

        public void CloseSettings()
        {
            StartCoroutine(ac.Exit());
        }

        public void ExitMenu()
        {
            SceneManager.UnloadSceneAsync("AboutUs");
        }

        public void OpenLink()
        {
            Application.OpenURL("https://www.gamestudio.example/");
        }

    }
}
