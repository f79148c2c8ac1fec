/// <summary>
/// An int kept disguised in memory: the value is stored mixed with a random key.
/// </summary>
public class FakeInt
{
    public int key;
    public int mixed;

    public FakeInt() : this(0)
    {
    }

    public FakeInt(int value)
    {
        SetValue(value);
    }

    public int GetValue()
    {
        return mixed ^ key;
    }

    public void SetValue(int value)
    {
        key = UnityEngine.Random.Range(1, int.MaxValue);
        mixed = value ^ key;
    }

    public void SetMax(int value)
    {
        if (value > GetValue())
        {
            SetValue(value);
        }
    }

    public string GetString()
    {
        return GetValue().ToString();
    }
}
