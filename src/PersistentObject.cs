/*
 * Keeps this game object alive across scene loads from its first frame.
 */
using UnityEngine;

public class PersistentObject : MonoBehaviour
{
    private void Start ()
    {
        DontDestroyOnLoad( gameObject );
    }

    private void Update ()
    {
    }
}
