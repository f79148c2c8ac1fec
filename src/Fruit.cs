using UnityEngine;

public class Fruit : MonoBehaviour
{
    /// <summary>
    /// The fruit id of the achievement data.
    /// </summary>
    public int type;
}
