using System.Collections.Generic;
using LitJson;

public class LangManager
{
    private Dictionary<string, string> texts;

    public LangManager()
    {
        texts = JsonMapper.ToObject<Dictionary<string, string>>(ResourceHelper.LoadConfigString("lang"));
    }

    /// <summary>
    /// A key with no text is shown as it is.
    /// </summary>
    public string GetTranslation(string key)
    {
        return texts.TryGetValue(key, out string text) ? text : key;
    }
}
