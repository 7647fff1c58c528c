/*
 * Awake publishes this instance statically, giving access to the board's PlayGameController.
 */
using UnityEngine;

public class SceneManagerD : MonoBehaviour
{
    public static SceneManagerD instance;

    public PlayGameController PlayGameController;

    private void Awake()
    {
        instance = this;
    }
}
