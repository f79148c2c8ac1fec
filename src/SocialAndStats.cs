using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Analytics: each event is logged with its values.
/// </summary>
public class SocialAndStats
{
    public void OnCustomEvent(string name, Dictionary<string, object> map)
    {
        Debug.Log("Event " + name + (map == null ? "" : " " + string.Join(", ", map.Select(pair => pair.Key + "=" + pair.Value))));
    }
}
