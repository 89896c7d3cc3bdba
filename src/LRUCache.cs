/*
 * Keeps values keyed by K up to a capacity, evicting the least recently used. A dictionary maps
 * each key to its node in a circular doubly linked list whose front is the newest. Get and Set
 * move a hit to the front, and Set attaches new keys there and, when asked, drops the tail and
 * hands back its value. Check trims an overfilled cache later. The IDictionary members expose the
 * nodes themselves, and enumeration follows dictionary order, not recency.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/*
 * Simple Dictionary+LinkedList implementation of LRU cache. Both the Get(Key) and Set(Key,Value) operations are O(1) time.
 */
public class LRUCache<K, V> : IDictionary<K, ListNode<K, V>> where V : class
{
    private int _size;

    private int _capacity;

    private Dictionary<K, ListNode<K, V>> _dic;

    private ListNode<K, V> _linkHead;

    public LRUCache(int capacity)
    {
        /* The head node is a sentinel of the circular list: head->Next is the MRU( Most Recently Used )
         * and head->Prev is the LRU( Least Recently Used ).
         */
        _linkHead = new ListNode<K, V>(default(K),null);
        // An empty list is the sentinel linked to itself, so attaching and unlinking never meet
        // null.
        _linkHead.Next = _linkHead.Prev = _linkHead;

        _size = 0;

        _capacity = capacity;

        _dic = new Dictionary<K, ListNode<K, V>>();
    }

    public int Capacity
    {
        get
        {
            return _capacity;
        }

        set
        {
            // Lowering the capacity evicts nothing by itself; Check trims the cache down to it.
            _capacity = value;
        }
    }

    public int Count { get { return _dic.Count; } }

    public ICollection<K> Keys { get { return _dic.Keys; } }


    
    public bool IsReadOnly { get { return false; } }

    public ICollection<ListNode<K,V>> Values { get { return _dic.Values; } }

    /// <summary>
    /// Writing through this indexer replaces the node and links the new one as the most recent.
    /// </summary>
    ListNode<K,V> IDictionary<K, ListNode<K, V>>.this[K key]
    {
        get
        {
            return _dic[key];
        }

        set
        {
            // Removing first unlinks any old node before the new one goes to the front; Add alone
            // would throw for an existing key.
            Remove(key);
            Add(key, value);
        }
    }

    public V this[K key]
    {
        get
        {
            // Unlike Get, this read leaves the recency order unchanged; a missing key gives null.
            if (_dic.ContainsKey(key))
            {
                ListNode<K, V>  valueNode = _dic[key];
                return valueNode.Value;
            }

            return null;
        }
    }

    // O(1)
    public V Get(K key)
    {
        if (_dic.ContainsKey(key))
        {
            ListNode<K,V> valueNode = _dic[key];
            // A hit becomes the most recent entry, so it is evicted last.
            MoveToHead(valueNode);

            return valueNode.Value;
        }
        return null;
    }

    public V Set(K key, V value)
    {
        return Set(key, value, true);
    }

    public V Set(K key, V value,bool deleteRedundant)
    {
        ListNode<K, V> valueNode;
        V res = null;
        if (_dic.ContainsKey(key))
        {
            valueNode = _dic[key];
            valueNode.Value = value;
            MoveToHead(valueNode);

            // Updating an existing key never evicts and returns null.
            return null;
        }

        valueNode = new ListNode<K, V>(key, value);
        AttachToHead(valueNode);

        _size++;

        // Example: with capacity 2, setting A, B and then C puts C at the front and raises _size
        // to 3, so A at the tail is removed and returned. With deleteRedundant false the cache can
        // grow past capacity until Check runs.
        if (deleteRedundant && _size > _capacity)
        {
            res = RemoveLast();
            _size--;
        }

        _dic.Add(key, valueNode);

        return res;
    }

    private V RemoveLast()
    {
        ListNode<K, V> tail = _linkHead.Prev;

        RemoveFromList(tail);

        _dic.Remove(tail.Key);

        return tail.Value;
    }

    private void AttachToHead(ListNode<K, V> n)
    {
        n.Prev = _linkHead;
        n.Next = _linkHead.Next;

        _linkHead.Next.Prev = n;
        _linkHead.Next = n;
    }

    private void MoveToHead(ListNode<K, V> n)
    {
        // A node already at the front needs no relinking.
        if (n.Prev == _linkHead)
        {
            return;
        }

        RemoveFromList(n);

        AttachToHead(n);
    }

    private void RemoveFromList(ListNode<K, V> n)
    {
        // The unlinked node keeps its own Prev and Next; AttachToHead overwrites them when the
        // node is linked again.
        n.Prev.Next = n.Next;
        n.Next.Prev = n.Prev;
    }

    public List<V> Check()
    {
        List<V> list = new List<V>();
        // Compares against _dic.Count and lowers _size with each eviction.
        while (_dic.Count > _capacity)
        {
            // Evicted values come out oldest first.
            list.Add(RemoveLast());
            _size--;
        }
        return list;
    }

    public bool Remove(K key)
    {
        ListNode<K, V> valueNode;
        if (!_dic.TryGetValue(key, out valueNode))
        {
            return false;
        }
        RemoveFromList(valueNode);
        _dic.Remove(key);
        _size--;
        return true;
    }

    public bool ContainsKey(K key)
    {
        return _dic.ContainsKey(key);
    }

    public void Clear()
    {
        return;
    }


    IEnumerator IEnumerable.GetEnumerator()
    {
        return _dic.GetEnumerator();
    }

    public void Add(K key, ListNode<K, V> value)
    {
        // The dictionary insert comes first, so a duplicate key throws before the list is touched.
        _dic.Add(key, value);
        AttachToHead(value);
        _size++;
    }

    public bool TryGetValue(K key, out ListNode<K, V> value)
    {
        return _dic.TryGetValue(key, out value);
    }

    public void Add(KeyValuePair<K, ListNode<K, V>> item)
    {
        Add(item.Key, item.Value);
    }

    public bool Contains(KeyValuePair<K, ListNode<K, V>> item)
    {
        return ((ICollection<KeyValuePair<K, ListNode<K, V>>>)_dic).Contains(item);
    }

    public void CopyTo(KeyValuePair<K, ListNode<K, V>>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<K, ListNode<K, V>>>)_dic).CopyTo(array, arrayIndex);
    }

    public bool Remove(KeyValuePair<K, ListNode<K, V>> item)
    {
        return Remove(item.Key);
    }

    IEnumerator<KeyValuePair<K, ListNode<K, V>>> IEnumerable<KeyValuePair<K, ListNode<K, V>>>.GetEnumerator()
    {
        return _dic.GetEnumerator();
    }
}

/*
 * Represents a node in the double linked queue
 */
public class ListNode<K,V>
{
    public ListNode<K, V> Prev;
    public ListNode<K, V> Next;

    public V Value;
    public K Key;

    public ListNode(K key, V val)
    {
        Value = val;
        Key = key;

        Prev = null;
        Next = null;
    }
}
