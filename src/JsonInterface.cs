/*
 * Base class for objects converted to and from JSON through a Hashtable. Subclasses write or read
 * the table, and the string methods wrap MiniJsonExtensions around that. A null table passed to
 * the constructor is skipped.
 */
using System.Collections;

public abstract class JsonInterface
{
    public JsonInterface() { }
    public JsonInterface(Hashtable hashTable)
    {
        if (hashTable != null)
        {
            FromJson(hashTable);
        }
    }

    public abstract void ToJsonObject(Hashtable hashTable);

    public abstract void FromJson(Hashtable hashTable);

    public virtual string ToJsonString()
    {
        var hashTable = new Hashtable();
        ToJsonObject(hashTable);

        return MiniJsonExtensions.toJson(hashTable); 
    }

    public virtual void FromJson(string json)
    {
        var hashTable = MiniJsonExtensions.hashtableFromJson(json);
        FromJson(hashTable);
    }
}
