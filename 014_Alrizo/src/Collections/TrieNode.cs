using System;
using System.Collections;
using System.Collections.Generic;
using Alrizo.Data.Entity;

namespace Alrizo.Collections
{
	/// <summary>
	/// An entry in a collection.
	/// </summary>
	[Serializable]
	public class TrieNode<T> : IEnumerable<TrieNode<T>>
	{
		internal TrieNode<T> Any => any;
		internal SimpleHashtable<char, TrieNode<T>> Children => children;

		internal TrieNode(TrieNode<T> parent, char key)
		{
			this.parent = parent;
			this.key = key;
		}

		internal TrieNode(TrieNode<T> parent) : this(parent, '\0') { }

		public virtual TrieNode<T> Add(char key, bool wc)
		{
			var ret = new TrieNode<T>(this, key);
			this[key, wc] = ret;
			return ret;
		}

		/// <summary>
		/// Determines if this node is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// A node counts as non-empty only when it, its wildcard child or some child holds
				// a value; deeper descendants are not checked.
				if (this.value != null)
					return false;
				if (this.any != null && this.any.value != null)
					return false;
				if (this.children != null)
					foreach (var child in this.children)
						if (child.Value != null)
							return false;
				return true;
			}
		}

		/// <summary>
		/// Gets the parent trie node, if any.
		/// </summary>
		public TrieNode<T> Parent => parent;

		/// <summary>
		/// Gets the key of this trie node. If empty, it is an intermediate node.
		/// </summary>
		public char Char => key;

		/// <summary>
		/// Gets the key of this trie node. If empty, it is an intermediate node.
		/// </summary>
		public string Key
		{
			get
			{
				// The buffer is reused between calls so building a key does not allocate a new
				// list each time.
				var chars = _stringScratchBuffer.Value;
				if (chars == null)
					_stringScratchBuffer.Value = chars = new List<char>(16);
				chars.Clear();
				// Only the root has no parent, so its own character is never added and the key
				// covers just the path below it.
				for (var current = this; current.Parent is not null; current = current.Parent)
					chars.Add(current.Char);
				chars.Reverse();
				return new string(chars.ToArray()); 
			}
		}

		/// <summary>
		/// Gets the value stored in the node, if any.
		/// </summary>
		public T Value
		{
			get => this.value;
			set => this.value = value;
		}

		/// <summary>
		/// Obtains a subtrie for the specified key.
		/// </summary>
		public TrieNode<T> this[char key, bool wc]
		{
			get
			{
				// The wildcard child is returned only when wc is set and the node has one;
				// otherwise the wildcard character is looked up as an ordinary child.
				if (wc && this.any != null && key == CollectionConfig.TrieWildChar)
					return this.any;
				if (this.children != null)
					return this.children[key];
				return null;
			}
			set
			{
				// With wc set, the wildcard character always targets the wildcard slot, so Remove
				// with wc clears that slot and leaves any ordinary child with the same character.
				if (wc && key == CollectionConfig.TrieWildChar)
				{
					this.any = value;
					return;
				}
				if (this.children == null)
					this.children = new SimpleHashtable<char, TrieNode<T>>(2);
				this.children[key] = value;
			}
		}

		public TrieNode<T> GetOrCreate(char key, bool wc, bool create)
		{
			var ret = this[key, wc];
			if (ret != null)
				return ret;
			if (create)
				return Add(key, wc);
			return null;
		}

		/// <summary>
		/// Removes a subtrie for the specified key.
		/// </summary>
		public void Remove(char key, bool wc)
		{
			this[key, wc] = null;
		}

		internal IEnumerable<TrieNode<T>> FindAny(char key, bool wildcard, bool wildcardKey)
		{
			if (wildcard && this.any != null)
				yield return this.any;
			if (this.children != null)
			{
				// A wildcard character in the query matches every ordinary child, whereas a plain
				// character matches only its own child.
				if ((wildcard || wildcardKey) && key == CollectionConfig.TrieWildChar)
				{
					foreach (var child in children)
						if (child.Value != null)
							yield return child.Value;
				}
				else
				{
					var child = this.children[key];
					if (child != null)
						yield return child;
				}
			}
		}

		public override bool Equals(object? o)
		{
			if (o is null)
				return false;
			if (o == this)
				return true;
			if (o is not TrieNode<T>)
				return false;
			var other = (TrieNode<T>) o!;
			var key0 = this.Key;
			var key1 = other.Key;
			// Nodes compare equal when their full keys match and their values match, both counting
			// as equal when both values are null.
			if (key0 == key1 || key0?.Equals(key1) == true)
			{
				if (this.value != null)
					return this.value.Equals(other.value);
				if (other.value is null)
					return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (Key?.GetHashCode() ?? 0) ^ (this.value == null ? 0 : this.value.GetHashCode());
		}

		public IEnumerator<TrieNode<T>> GetEnumerator()
		{
			if (this.any != null)
				yield return this.any;
			if (this.children == null)
				yield break;
			foreach (var child in children)
				yield return child.Value;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		SimpleHashtable<char, TrieNode<T>>? children;
		TrieNode<T>? parent;
		T value;
		char key;
		TrieNode<T>? any;
		static ScratchBuffer<List<char>> _stringScratchBuffer = new();
	}
}
