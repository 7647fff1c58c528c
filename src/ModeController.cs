using System.Collections.Generic;
using UnityEngine;

public class ModeController : MonoBehaviour
{
    // The faces of the 28 tiles of a double-six set: 0-0, 0-1 … 0-6, 1-1 … 6-6.
    public List<Sprite> DominosSprites3;
}
