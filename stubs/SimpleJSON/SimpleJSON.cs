// Stand-in for SimpleJSON, the outside JSON library the game carries under utils (no registry serves it).
// Written from the game's calls; parsing and text are handed to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace utils.SimpleJSON
{
	public abstract class JSONNode : IEnumerable<JSONNode>
	{
		public virtual JSONNode this[string key] {
			get { return new JSONLazy(); }
			// Writes through a missing node are dropped here, so a["x"]["y"] = v stores nothing
			// when x is absent, whereas SimpleJSON creates x.
			set { }
		}

		public virtual JSONNode this[int index] {
			get { return new JSONLazy(); }
			set { }
		}

		public virtual int Count {
			get { return 0; }
		}

		public virtual string Value {
			get { return ""; }
		}

		public virtual bool IsNumber {
			get { return false; }
		}

		public virtual bool IsArray {
			get { return false; }
		}

		public virtual int AsInt {
			get { return (int) AsDouble; }
		}

		public virtual float AsFloat {
			get { return (float) AsDouble; }
		}

		public virtual double AsDouble {
			get {
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
		}

		public virtual bool AsBool {
			get {
				bool v;
				return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value);
			}
		}

		/// <summary>
		/// A non-array gives a fresh empty array here, whereas SimpleJSON gives null.
		/// </summary>
		public virtual JSONArray AsArray {
			get { return this as JSONArray ?? new JSONArray(); }
		}

		/// <summary>
		/// Likewise, a non-object gives an empty object here, not SimpleJSON's null.
		/// </summary>
		public virtual JSONObject AsObject {
			get { return this as JSONObject ?? new JSONObject(); }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		public virtual void Add(JSONNode item)
		{
			Add(null, item);
		}

		public virtual IEnumerator<JSONNode> GetEnumerator()
		{
			yield break;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal abstract void Write(Utf8JsonWriter writer);

		public override string ToString()
		{
			using (var stream = new MemoryStream()) {
				using (var writer = new Utf8JsonWriter(stream)) {
					Write(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		bool IsMissing {
			get { return this is JSONLazy || this is JSONNull; }
		}

		/// <summary>
		/// Two distinct null or missing nodes compare unequal here, whereas SimpleJSON counts them
		/// equal; only a real null on the right matches them.
		/// </summary>
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null) {
				return ReferenceEquals(a, null) || a.IsMissing;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public static implicit operator JSONNode(string s)
		{
			return s == null ? null : new JSONString(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static implicit operator JSONNode(int n)
		{
			return new JSONNumber(n);
		}

		public static implicit operator int(JSONNode d)
		{
			return d == null ? 0 : d.AsInt;
		}

		public static implicit operator JSONNode(double n)
		{
			return new JSONNumber(n);
		}

		public static implicit operator double(JSONNode d)
		{
			return d == null ? 0 : d.AsDouble;
		}

		public static implicit operator JSONNode(bool b)
		{
			return new JSONBool(b);
		}

		public static implicit operator bool(JSONNode d)
		{
			return d != null && d.AsBool;
		}
	}

	public class JSONObject : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> _items = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string key] {
			get {
				var i = IndexOf(key);
				return i < 0 ? new JSONLazy() : _items[i].Value;
			}
			set { Add(key, value); }
		}

		/// <summary>
		/// There is no setter here, so assigning to an object by index is ignored, whereas
		/// SimpleJSON replaces that entry.
		/// </summary>
		public override JSONNode this[int index] {
			get { return index >= 0 && index < _items.Count ? _items[index].Value : new JSONLazy(); }
		}

		public override int Count {
			get { return _items.Count; }
		}

		public IEnumerable<string> Keys {
			get {
				foreach (var item in _items) {
					yield return item.Key;
				}
			}
		}

		public override void Add(string key, JSONNode item)
		{
			key = key ?? Guid.NewGuid().ToString();
			var pair = new KeyValuePair<string, JSONNode>(key, item ?? new JSONNull());
			var i = IndexOf(key);
			if (i < 0) {
				_items.Add(pair);
			} else {
				_items[i] = pair;
			}
		}

		int IndexOf(string key)
		{
			return _items.FindIndex(p => p.Key == key);
		}

		public override IEnumerator<JSONNode> GetEnumerator()
		{
			foreach (var item in _items) {
				yield return item.Value;
			}
		}

		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (var item in _items) {
				writer.WritePropertyName(item.Key);
				item.Value.Write(writer);
			}
			writer.WriteEndObject();
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> _items = new List<JSONNode>();

		public override JSONNode this[int index] {
			get { return index >= 0 && index < _items.Count ? _items[index] : new JSONLazy(); }
			set {
				if (index >= 0 && index < _items.Count) {
					_items[index] = value;
				} else {
					Add(value);
				}
			}
		}

		public override JSONNode this[string key] {
			set { Add(value); }
		}

		public override bool IsArray {
			get { return true; }
		}

		public override int Count {
			get { return _items.Count; }
		}

		public override void Add(string key, JSONNode item)
		{
			_items.Add(item ?? new JSONNull());
		}

		public override IEnumerator<JSONNode> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (var item in _items) {
				item.Write(writer);
			}
			writer.WriteEndArray();
		}
	}

	public class JSONString : JSONNode
	{
		readonly string _value;

		public JSONString(string value)
		{
			_value = value;
		}

		public override string Value {
			get { return _value; }
		}

		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteStringValue(_value);
		}
	}

	public class JSONNumber : JSONNode
	{
		readonly double _value;

		public JSONNumber(double value)
		{
			_value = value;
		}

		public override string Value {
			get { return _value.ToString("R", CultureInfo.InvariantCulture); }
		}

		public override bool IsNumber {
			get { return true; }
		}

		public override double AsDouble {
			get { return _value; }
		}

		public override bool AsBool {
			get { return _value != 0; }
		}

		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteNumberValue(_value);
		}
	}

	public class JSONBool : JSONNode
	{
		readonly bool _value;

		public JSONBool(bool value)
		{
			_value = value;
		}

		public override string Value {
			get { return _value ? "true" : "false"; }
		}

		public override bool AsBool {
			get { return _value; }
		}

		public override double AsDouble {
			get { return _value ? 1 : 0; }
		}

		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteBooleanValue(_value);
		}
	}

	/// <summary>
	/// Value is empty here, whereas SimpleJSON's JSONNull gives "null".
	/// </summary>
	public class JSONNull : JSONNode
	{
		internal override void Write(Utf8JsonWriter writer)
		{
			writer.WriteNullValue();
		}
	}

	// What a missing key or index reads as: equal to null, empty and zero.
	class JSONLazy : JSONNull
	{
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (var doc = JsonDocument.Parse(text)) {
				return From(doc.RootElement);
			}
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					var obj = new JSONObject();
					foreach (var p in e.EnumerateObject()) {
						obj.Add(p.Name, From(p.Value));
					}
					return obj;
				case JsonValueKind.Array:
					var arr = new JSONArray();
					foreach (var item in e.EnumerateArray()) {
						arr.Add(From(item));
					}
					return arr;
				case JsonValueKind.String:
					return new JSONString(e.GetString());
				case JsonValueKind.Number:
					return new JSONNumber(e.GetDouble());
				case JsonValueKind.True:
				case JsonValueKind.False:
					return new JSONBool(e.GetBoolean());
				default:
					return new JSONNull();
			}
		}
	}
}
