using UnityEngine;

/// <summary>
/// The start: sets up Global and its managers when the scene wakes.
/// </summary>
public class ClientApp : MonoBehaviour
{
    void Awake()
    {
        TSingleton<Global>.Singleton.Init(this);
    }
}
