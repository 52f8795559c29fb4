using System.Collections.Generic;

/// <summary>
/// Locked while any owner holds it; one owner locking twice is still one hold.
/// </summary>
public class Locker
{
    HashSet<object> _owners = new HashSet<object>();

    public bool isLocked
    {
        get { return _owners.Count > 0; }
    }

    public void Lock(object owner)
    {
        _owners.Add(owner);
    }

    public void Unlock(object owner)
    {
        _owners.Remove(owner);
    }
}
