// NameGenerator: hands out dragon names from the name table (Definitions.NameTable), preferring names no dragon uses.
using System.Collections.Generic;
using System.Linq;

public class NameGenerator : INameGenerator
{
    private readonly Definitions _defs;
    private readonly Dictionary<string, int> _used = new Dictionary<string, int>();

    public NameGenerator(Definitions defs)
    {
        _defs = defs;
    }

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public bool IsNameUsed(string _name)
    {
        return !string.IsNullOrEmpty(_name) && _used.ContainsKey(_name);
    }

    /// <summary>A random unused name of the table; when all are used, a table name with the first free number after it.</summary>
    public string GenerateName(string _typeId)
    {
        List<string> names = _defs.NameTable != null ? _defs.NameTable.Names : new List<string>();
        if (names.Count == 0)
            names = new List<string> { _typeId };
        List<string> free = names.Where(n => !IsNameUsed(n)).ToList();
        if (free.Count > 0)
            return free[UnityEngine.Random.Range(0, free.Count)];
        string name = names[UnityEngine.Random.Range(0, names.Count)];
        int number = 2;
        while (IsNameUsed(name + " " + number))
            number++;
        return name + " " + number;
    }

    /// <summary>Counts one more dragon with the name; names can be shared.</summary>
    public void UseName(string _name)
    {
        if (string.IsNullOrEmpty(_name))
            return;
        int count;
        _used.TryGetValue(_name, out count);
        _used[_name] = count + 1;
    }

    public void ReleaseName(string _name)
    {
        int count;
        if (string.IsNullOrEmpty(_name) || !_used.TryGetValue(_name, out count))
            return;
        if (count > 1)
            _used[_name] = count - 1;
        else
            _used.Remove(_name);
    }
}
