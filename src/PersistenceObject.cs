/*
 * Gives int, string, bool and uint settings kept in PlayerData under a string key. The factory
 * picks the class by the type of the default passed. Each class reads the stored value once in its
 * constructor and hands it back from a cached field. It writes through to PlayerData only when a
 * new value differs from the cached one. Value is implemented explicitly, so callers reach it only
 * through IPersistenceObject.
 */
using System;

public interface IPersistenceObject<T>
{
    T Value { get; set; }
}                                                       

public static class PersistenceObjectFactory
{
    /// <summary>
    /// Overload resolution picks the class: a literal 5 selects the int version, 5u the uint
    /// version.
    /// </summary>
    public static IPersistenceObject<int> InstanceObject(int defValue, string key)
    {
        return new IntPersistenceObject(defValue, key);
    }

    public static IPersistenceObject<string> InstanceObject(string defValue, string key)
    {
        return new StringPersistenceObject(defValue, key);
    }

    public static IPersistenceObject<bool> InstanceObject(bool defValue, string key)
    {
        return new BoolPersistenceObject(defValue, key);
    }

    public static IPersistenceObject<uint> InstanceObject(uint defValue, string key)
    {
        return new UintPersistenceObject(defValue, key);
    }
}

/// <summary>
/// Unlike the classes below, this keeps only an in-memory value and is not returned by the factory.
/// </summary>
abstract class PersistenceObject<T> : IPersistenceObject<T>
{
    private T __value;

    public T Value
    {
        get
        {
            return __value;
        }
        set
        {
            if (!__value.Equals(value))
            {
                __value = value;
            }
        }
    }
    
    private IDataPersistence persistenceTool = null;
    
    protected abstract void Parse(string str);

}

class IntPersistenceObject : IPersistenceObject<int>
{
    /// <summary>
    /// Two objects made for the same key each cache their own copy, so a write through one is not
    /// seen in the other's Value.
    /// </summary>
    private int _value;
    private string key;
    internal IntPersistenceObject(int Default, string key)
    {
        this.key = key;
        _value = PlayerData.GetInt(key, Default);
    }

    int IPersistenceObject<int>.Value
    {
        get
        {
            return _value;
        }
        set
        {
            // Setting the value already held skips the PlayerData write.
            if (_value != value)
            {
                _value = value;
                PlayerData.SetInt(key, value);
            }
        }
    }
}

class StringPersistenceObject :  IPersistenceObject<string>
{
    private string _value;

    private string key;
    internal StringPersistenceObject(string Default, string key)
    {
        this.key = key;
        _value = PlayerData.GetString(key, Default);
    }

    string IPersistenceObject<string>.Value
    {
        get
        {
            return _value;
        }
        set
        {
            // String != compares text, so assigning an equal string built elsewhere skips the
            // write.
            if (_value != value)
            {
                _value = value;
                PlayerData.SetString(key, value);
            }
        }
    }
}

class BoolPersistenceObject : IPersistenceObject<bool>
{
    private bool _value;

    private string key;
    internal BoolPersistenceObject(bool Default, string key)
    {
        this.key = key;
        _value = PlayerData.GetBool(key, Default);
    }

    bool IPersistenceObject<bool>.Value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value != value)
            {
                _value = value;
                PlayerData.SetBool(key, value);
            }
        }
    }
}

class UintPersistenceObject : IPersistenceObject<uint>
{
    private uint _value;

    private string key;
    internal UintPersistenceObject(uint Default, string key)
    {
        this.key = key;
        _value = PlayerData.GetUint(key, Default);
    }

    uint IPersistenceObject<uint>.Value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value != value)
            {
                _value = value;
                PlayerData.SetUint(key, value);
            }
        }
    }
}
